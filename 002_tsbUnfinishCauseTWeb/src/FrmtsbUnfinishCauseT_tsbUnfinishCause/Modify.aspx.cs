/*
 * Shows one record in FormView1 for adding, editing, viewing or deleting, inside a window opened
 * by a parent page. On the first request Page_Load checks the menu and reads the mod setting, and
 * InitAllKeys reads the record's keys from JSON in the query string into ViewState. Page_PreRender
 * then loads either the stored record or an empty one, and FormView1_DataBound fills in the year
 * and the next number for a new record. Save and delete run the service call inside a
 * TransactionScope. On success, a script alerts the user, reloads the parent page and closes the
 * window. KeysOld identifies the stored row to edit or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.Common;

using System.Web.UI.HtmlControls;


using System.Transactions;

using DB.SystemData.DAT;

using MyLibrary;
using MyLibrary.Plugin;

using Core.BaseForm;
using Unity;
using tsbUnfinishCauseT.Interface;
using tsbUnfinishCauseT.Interface.Service;
using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;
using tsbUnfinishCauseT.Web.ViewModels.FrmtsbUnfinishCauseT_tsbUnfinishCause;
using tsbUnfinishCauseT.Biz;

namespace tsbUnfinishCauseT.Web.FrmtsbUnfinishCauseT_tsbUnfinishCause
{
    public partial class Modify : basePage
    {
        /// <summary>
        /// Unity fills this by property injection before the service is used in ReLoad or the
        /// button handlers.
        /// </summary>
        [Dependency]
        public ItsbUnfinishCauseService _tsbUnfinishCauseService { get; set; }

        #region 參數設定

        /// <summary>
        /// Set only by ReLoad, which runs on the first request, so it stays null on postbacks.
        /// </summary>
        tsbUnfinishCauseDTO _tsbUnfinishCause;

        /// <summary>
        /// Value of the Mod.
        /// </summary>
        public new string Mod
        {
            // Hides the base Mod and keeps the value in ViewState, so the setting parsed on the
            // first request survives postbacks.
            get { return (ViewState["Mod"] != null) ? (string)(ViewState["Mod"]) : default(string); }
            set { ViewState["Mod"] = value; }
        }

        /// <summary>
        /// 頁面所顯示資料的鍵值
        /// </summary>
        public tsbUnfinishCause Keys
        {
            get { return (ViewState["Keys"] != null) ? (tsbUnfinishCause)(ViewState["Keys"]) : default(tsbUnfinishCause); }
            set { ViewState["Keys"] = value; }
        }

        /// <summary>
        /// 頁面所顯示資料的鍵值
        /// </summary>
        public tsbUnfinishCause KeysOld
        {
            // Deserialized from the same JSON as Keys. It holds the original keys that EditData
            // and DeleteDataByKeys use to find the stored row.
            get { return (ViewState["KeysOld"] != null) ? (tsbUnfinishCause)(ViewState["KeysOld"]) : default(tsbUnfinishCause); }
            set { ViewState["KeysOld"] = value; }
        }

        /// <summary>
        /// Stays 0 unless Page_PreInit can parse the session year.
        /// </summary>
        public int default_Year = 0;

        /// <summary>
        /// 頁面設定
        /// </summary>
        public new ModifyPageSettingViewModel PageSetting
        {
            // Kept in ViewState, so the settings lookup in Page_Load runs only while this is still
            // null.
            get { return (ViewState["PageSetting"] != null) ? (ModifyPageSettingViewModel)(ViewState["PageSetting"]) : default(ModifyPageSettingViewModel); }
            set { ViewState["PageSetting"] = value; }
        }

        #endregion 參數設定

        protected void Page_PreInit(object sender, EventArgs e)
        {
            //增加年度屬性
            try
            {
                // If the session value is missing or not a number, the exception is swallowed and
                // default_Year stays 0.
                default_Year = int.Parse(Session["default_Year"].ToString());
            }
            catch
            {
            }

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs only on the first request; postbacks skip it.
            if (!Page.IsPostBack)
            {
                var sMnuID = Request.QueryString["MenuID"];

                if (sMnuID != null)
                {
                    var data = SysDataDT.GetMenuModeDT(sMnuID, null);

                    // Adding "" turns a null PK_MnuNo into an empty string, so a missing menu row
                    // is treated as no permission.
                    if (string.IsNullOrEmpty(data["PK_MnuNo"] + ""))
                    {
                        WebMsgFun.Show("您沒有權限進入此單元A。");
                        Response.End();
                    }
                    else
                    {
                        // mnuMode is split on '&'. The first segment containing "mod" supplies the
                        // value after '='. For example, "a=1&mod=x" sets Mod to "x".
                        var modeList = data["mnuMode"].ToString().Split('&');
                        var modSetting = modeList.Where(x => x.Contains("mod")).ToList()[0];
                        if (modSetting.Length > 0) this.Mod = modSetting.Split('=')[1];
                    }
                }
                else
                {
                    WebMsgFun.Show("您沒有權限進入此單元B。");
                    Response.End();
                }
            }
            // Runs on every request, before Page_PreRender reads Keys, so Keys and KeysOld are
            // never null there.
            InitAllKeys();
            #region //=== 參數設定 ===

            if (this.PageSetting == null)
            {
                this.PageSetting = WebPage.GetPageSettingsByModel<ModifyPageSettingViewModel>(this.GetType().BaseType.Name);
            }
            #endregion 參數設定
            // formStatus1 is read on every request; the value "Delete" makes SetControlsVisible
            // show the delete button in view mode.
            sFormStatus1 = Request.QueryString["formStatus1"];

        }
        private string sFormStatus1 = "";

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // The record is bound only once. On postbacks, FormView1 keeps its posted values
            // through its own state.
            if (!Page.IsPostBack)
            {
                // View mode loads the stored record just like edit mode. Any other status is
                // treated as adding a new record.
                if (this.FormStatus == PageFormStatus.edit || this.FormStatus == PageFormStatus.view)
                {
                    ActionForEdit();  //編輯模式
                }
                else
                {
                    ActionForNew();   //新增模式
                }
            }

            // Controls are editable only in edit or add mode, so view mode is read-only.
            SetControlsEnable(this.FormStatus == PageFormStatus.edit || this.FormStatus == PageFormStatus.add);
            SetControlsVisible();
        }

        #region === 自訂方法 ===

        private void InitAllKeys()
        {
            Keys = (Keys == null) ? new tsbUnfinishCause() : Keys;
            KeysOld = (KeysOld == null) ? new tsbUnfinishCause() : KeysOld;

            if (!Page.IsPostBack)
            {
                // Deserializing twice gives two separate objects, so changing Keys leaves KeysOld
                // holding the original keys.
                string sKeys = this.QueryString.GetValue("Keys", true);
                if (!string.IsNullOrEmpty(sKeys))
                {
                    this.Keys = JsonConvertExt.GetDeserializeData<tsbUnfinishCause>(sKeys);
                    this.KeysOld = JsonConvertExt.GetDeserializeData<tsbUnfinishCause>(sKeys);
                }
            }
        }

        /// <summary>
        /// 新增模式
        /// </summary>
        public void ActionForNew()
        {
            ReLoad();
        }

        /// <summary>
        /// 編輯模式
        /// </summary>
        public void ActionForEdit()
        {
            ReLoad(Keys);
        }

        /// <summary>
        /// 讀取明細資料
        /// </summary>
        public void ReLoad(tsbUnfinishCauseT.Domain.tsbUnfinishCause pKeys = null)
        {
            // With no keys, an empty DTO is bound so the FormView still renders one blank item.
            if (pKeys == null)
            {
                _tsbUnfinishCause = new tsbUnfinishCauseDTO();
            }
            else
            {
                // If no row matches, FirstOrDefault gives null; FormView1_DataBound checks for
                // that.
                _tsbUnfinishCause = _tsbUnfinishCauseService.SelectDataByKeys(pKeys.tsbUfCauseNo, pKeys.tsbYear).FirstOrDefault();
            }
            // The single record is wrapped in a one-item list because FormView binds to a
            // collection.
            FormView1.DataSource = new List<tsbUnfinishCauseDTO>() { _tsbUnfinishCause };
            FormView1.DataBind();
        }

        /// <summary>
        /// 取得輸入的明細資料
        /// </summary>
        /// <returns></returns>
        public tsbUnfinishCauseDTO GetData()
        {
            tsbUnfinishCauseDTO data = new tsbUnfinishCauseDTO();

            #region //===== 取得 Controls 輸入的值 =====

            FormView1.GetControlsValue(data);

            #region //=== 【新增模式】需額外處理的特別資料欄位 ===


            if (this.FormStatus == PageFormStatus.add)
            {
                // In add mode, the year and number come from the label and from the alias
                // textbox's ToolTip set in FormView1_DataBound, not from typed text. A parse
                // failure throws into btnSave_Click's catch.
                data.tsbYear = int.Parse(((Label)FormView1.FindControl("labtsbYear")).Text);
                data.tsbUfCauseNo = int.Parse(((TextBox)FormView1.FindControl("txttsbAliasNo")).ToolTip);
                // Creation time and user are stamped only for new records.
                data.tsbCreateDTime = DateTime.Now;
                data.tsbCreateUser = Session["login_UserName"].ToString();
            }

            #endregion // === 【新增模式】需額外處理的特別資料欄位 ===

            #region //=== 【共用】 需額外處理的特別資料欄位 ===

            // The modification stamp is set on every save, in both add and edit mode.
            data.tsbModifyDTime = DateTime.Now;
            data.tsbModifyUser = Session["login_UserName"].ToString();

            #endregion // === 【共用】需額外處理的特別資料欄位 ===

            #endregion //===== 取得 Controls 輸入的值 =====

            return data;
        }

        /// <summary>
        /// 設定 form1 內 Controls 顯示的外觀
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetControlsEnable(Boolean isEnable)
        {
            #region //=== FormView1 ===

            FormView1.SetControlsEnable(isEnable);

            #endregion //=== FormView1 ===
        }


        /// <summary>
        /// Edit and add modes show only Save. Other modes show only Delete when formStatus1 is
        /// exactly "Delete", and otherwise show neither button.
        /// </summary>
        private void SetControlsVisible()
        {
            //== Panel1 ===
            if (this.FormStatus == PageFormStatus.edit || this.FormStatus == PageFormStatus.add)
            {
                Panel1.SetControlVisible("btnSave", true);
                Panel1.SetControlVisible("btnDelete", false);
            }
            else
            {
                if (sFormStatus1 == "Delete")
                {
                    Panel1.SetControlVisible("btnDelete", true);
                    Panel1.SetControlVisible("btnSave", false);
                }
                else
                {
                    Panel1.SetControlVisible("btnDelete", false);
                    Panel1.SetControlVisible("btnSave", false);
                }
            }
        }
        #endregion // === 自訂方法 ===

        #region === FormView 事件 ===

        /// <summary>
        /// 新增模式時, 依查詢結果建立初始值
        /// </summary>
        protected void FormView1_DataBound(object sender, EventArgs e)
        {
            // A record that was not found leaves _tsbUnfinishCause null, and then nothing is set.
            // The alias ToolTip is cleared first, so only add mode carries a next number.
            if (_tsbUnfinishCause != null)
            {
                ((TextBox)FormView1.FindControl("txttsbAliasNo")).ToolTip = "";
                //================================
                if (this.FormStatus == PageFormStatus.add)
                {
                    //查詢下一個流水號
                    String sNextAliasNo = new tsbUnfinishCauseTBase01().getSystemNo(int.Parse(Session["default_Year"].ToString())).ToString();
                    ((TextBox)FormView1.FindControl("txttsbAliasNo")).ToolTip = sNextAliasNo;
                    // In add mode the year label is taken from the session year, and GetData later
                    // parses it back into tsbYear.
                    FormView1.SetControlValue("labtsbYear", Session["default_Year"].ToString());
                }
                else
                {
                    // In other modes, the dropdown is set from the stored tsbType.
                    FormView1.SetControlValue("ddltsbType", _tsbUnfinishCause.tsbType.ToString());
                }
            }
        }

        /// <summary>
        /// 儲存
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // If anything throws before Complete, disposing the scope rolls back the service call.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    //取得本次輸入之資料
                    tsbUnfinishCauseDTO data = GetData();

                    if (this.FormStatus == PageFormStatus.add)
                    {
                        #region //=== 新增資料 ===

                        _tsbUnfinishCauseService.NewData(data);

                        #endregion //=== 新增資料 ===
                    }
                    else if (this.FormStatus == PageFormStatus.edit)
                    {
                        #region //=== 修改資料 ===

                        // The original keys locate the stored row, so the key values in data can
                        // differ from it.
                        _tsbUnfinishCauseService.EditData(data, KeysOld.tsbUfCauseNo, KeysOld.tsbYear);

                        #endregion //=== 修改資料 ===
                    }


                    scope.Complete();

                    // The 50 ms delay lets the alert run after the page loads; the script then
                    // reloads the parent page and closes its Kendo window.
                    string sScript = @"
setTimeout(function(){
    alert('資料更新成功！');
    parent.location.href = parent.location.href;
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";

                    JavaScriptExt.RegisterStartupJS("save", sScript);

                }
                catch (Exception ex)
                {
                    string exMsg = ex.Message;
                    // Messages are collected innermost first. For example, outer "A" with inner
                    // "B" becomes "B", a newline, then "A".
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        exMsg = ex.Message + Environment.NewLine + exMsg;
                    }

                    JavaScriptExt.Alert(exMsg);
                }
            }
        }

        /// <summary>
        /// 刪除
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    #region== 刪除資料 ==

                    // Deletes by the original keys saved when the page first loaded.
                    _tsbUnfinishCauseService.DeleteDataByKeys(KeysOld.tsbUfCauseNo, KeysOld.tsbYear);

                    #endregion

                    string sScript = @"
setTimeout(function(){
    alert('刪除成功！');
    parent.location.href = parent.location.href;
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";

                    // The script is registered before Complete; both run only if the delete did
                    // not throw.
                    JavaScriptExt.RegisterStartupJS("delete", sScript);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Same innermost-first message chain as in btnSave_Click.
                    string exMsg = ex.Message;
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        exMsg = ex.Message + Environment.NewLine + exMsg;
                    }

                    JavaScriptExt.Alert(exMsg);
                }
            }
        }

        #endregion // === FormView 事件 ===
    }
}
