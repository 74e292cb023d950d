/*
 * Shows a paged, searchable grid of unfinish-cause records. Page_Load checks the session user's
 * menu permission and ends the response when there is none, then builds PageBar from the page
 * setting and the pageIndex/selectedIndex query values. On a first request it either restores
 * saved search values into the search panel or clears them. Click handlers only set search state
 * and reset indexes. Page_PreRender runs after them, queries one page with ReLoad and binds it
 * with BindShowData. GridView1_RowDataBound gives each row a select link whose URL carries that
 * row's index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Text;

using System.Text.RegularExpressions;

using System.Transactions;

using Unity;

using MyLibrary;
using MyLibrary.Plugin;

using Core.BaseForm;
using ToolsFun;

using System.Collections;

using shareFunction01;
using ShareTable.DAO;

using tsbUnfinishCauseT.Interface;
using tsbUnfinishCauseT.Interface.Service;
using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;
using tsbUnfinishCauseT.Biz;
using tsbUnfinishCauseT.Web.ViewModels.FrmtsbUnfinishCauseT_tsbUnfinishCause;

namespace tsbUnfinishCauseT.Web.FrmtsbUnfinishCauseT_tsbUnfinishCause
{
    public partial class Default : basePage
    {
        /// <summary>
        /// Unity fills this by property injection; it must be set before Page_PreRender calls
        /// ReLoad.
        /// </summary>
        [Dependency]
        public ItsbUnfinishCauseService _tsbUnfinishCauseService { get; set; }

        #region 參數設定

        /// <summary>
        /// 檢索設定值
        /// </summary>
        public new DefaultPageSettingViewModel PageSetting { get; set; }

        /// <summary>
        /// Holds the page of records from the last ReLoad. It lives only for the current request,
        /// and BindShowData and GridView1_RowDataBound both read it.
        /// </summary>
        IEnumerable<tsbUnfinishCauseDTO> _tsbUnfinishCause;

        private bool isRefresh { get; set; }

        /// <summary>
        /// Kept in ViewState so it survives postbacks; the getter returns null until a value is
        /// stored.
        /// </summary>
        public tsbUnfinishCauseDTO Keys
        {
            get { return (ViewState["Keys"] != null) ? (tsbUnfinishCauseDTO)(ViewState["Keys"]) : default(tsbUnfinishCauseDTO); }
            set { ViewState["Keys"] = value; }
        }


        #endregion 參數設定

        /// <summary>
        /// PreRender runs after Page_Load and after button events, so a search click's reset
        /// PageIndex is already in place when the query runs.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // ReLoad must come first because it fills _tsbUnfinishCause and ItemsCount, which
            // BindShowData uses.
            ReLoad();
            BindShowData();
        }



        #region 程式事件

        protected void Page_Load(object sender, EventArgs e)
        {
            string sMnuID = Request.QueryString["MenuID"];
            short userSysNo = DBConver.ToShort(Session["default_UserSysNo"]);

            using (sysMenuBaseDAO dao = new sysMenuBaseDAO())
            {
                Mod = dao.checkMenu(sMnuID, userSysNo);
            }

            // An empty or whitespace Mod means the menu check failed, and Response.End stops the
            // page there.
            if (string.IsNullOrWhiteSpace(Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                Response.End();
            }

            hdfMenuID.Value = sMnuID;

            #region //=== 參數設定 ===

            // PageSetting is a plain property here, not ViewState-backed, so it is null on every
            // request. It is looked up by the base type's name, which for the compiled ASPX page
            // is this code-behind class.
            if (this.PageSetting == null)
            {
                this.PageSetting = WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(this.GetType().BaseType.Name);
            }

            // Paging and selection come from the query string on every request, so they travel in
            // the URL rather than in ViewState.
            PageBar = new Core.Model.PageBar()
            {
                PageSize = this.PageSetting.PageSize,

                PageIndex = StringExt.GetInt(QueryString.GetValue("pageIndex", true)),

                ItemsCount = 0,

                SelectedIndex = StringExt.GetInt(QueryString.GetValue("selectedIndex", true)),
            };

            #endregion 參數設定

            if (!Page.IsPostBack)
            {
                // The selectedIndex and WIN checks are case-sensitive, while pageindex is matched
                // case-insensitively. For example, "?MenuID=5&PageIndex=2" counts as a paging
                // return.
                if (Request.Url.Query.IndexOf("selectedIndex") > -1 || Request.Url.Query.IndexOf("WIN") > -1 || Request.Url.Query.ToLower().IndexOf("pageindex") > -1)
                {
                    //分頁切換與編輯回來, 不重設 SearchValue
                    shareFunction01.DataFunc.SetSearchValue(this.SearchValue, pnlSearch.Controls, 3);
                }
                else
                {
                    //首次進入作業功能, 重設 SearchValue
                    if (this.SearchValue != null && this.SearchValue.Count > 0 && this.PageBar.PageIndex == 0)
                        this.SearchValue.Clear();
                    else
                        shareFunction01.DataFunc.SetSearchValue(this.SearchValue, pnlSearch.Controls, 3);
                }
            }
        }

        #endregion 程式事件

        #region === 自訂方法 ===

        /// <summary>
        /// 重新讀取檢索結果值
        /// </summary>
        public void ReLoad(bool isResetIndex = false)
        {
            // Receives the total row count across all pages from the service's out parameter.
            int total_count = 0;

            //取得檢索條件值
            SearchValue = shareFunction01.DataFunc.GetSearchData(pnlSearch, DefYear.ToString());

            #region //=== 檢索資料 ===

            // Only the rows of the current page come back; total_count reports how many match
            // overall.
            _tsbUnfinishCause = _tsbUnfinishCauseService.SelectDataWithSearchByPage(SearchValue, null,
                                                             this.PageBar.PageIndex,
                                                             this.PageBar.PageSize,
                                                             out total_count);

            #endregion 檢索資料

            // Without this, the pager attributes written in BindShowData would report zero items.
            this.PageBar.ItemsCount = total_count;
        }

        /// <summary>
        /// 綁定查詢結果資料
        /// </summary>
        private void BindShowData()
        {
            // Sorts only the current page in memory: year ascending, then alias number descending.
            // It does not change which rows the service put on this page.
            var dataSource = _tsbUnfinishCause.OrderBy(data => data.tsbYear).ThenByDescending(data => data.tsbAliasNo);
            GridView1.DataSource = dataSource;
            GridView1.DataBind();

            #region //=== 分頁參數 ===

            // The paging state is rendered as HTML attributes on the pagination panel.
            divPagination.Attributes.Add("PageIndex", this.PageBar.PageIndex.ToString());
            divPagination.Attributes.Add("PageSize", this.PageBar.PageSize.ToString());
            divPagination.Attributes.Add("ItemsCount", this.PageBar.ItemsCount.ToString());
            divPagination.Attributes.Add("SelectedIndex", this.PageBar.SelectedIndex.ToString());

            #endregion 分頁參數
        }

        #endregion // === 自訂方法 ===



        #region === GridView 事件 ===

        /// <summary>
        /// 顯示明細資料
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            GridViewRow gRow = e.Row;

            // DataItem has no record for header and footer rows; data is only used inside the
            // DataRow branch below.
            tsbUnfinishCauseDTO data = (tsbUnfinishCauseDTO)gRow.DataItem;

            if (gRow.RowType == DataControlRowType.DataRow && _tsbUnfinishCause != null
                && _tsbUnfinishCause.Count() > 0)
            {
                #region //=== 選取的 Row 套用外觀 ===

                if ((gRow.RowState & DataControlRowState.Selected) == DataControlRowState.Selected) gRow.SetControlValue("hlkSelect", "V");

                #endregion // === 選取的 Row 套用外觀 ===

                //取得本頁URL
                string url = Server.HtmlDecode(Server.UrlDecode(Request.RawUrl));
                // new_url is the decoded current URL with this row's selectedIndex set.
                string new_url = "";

                #region //=== 新增選取Row的URL參數 ===
                HyperLink oHyperLink = (HyperLink)gRow.FindControl("hlkSelect");
                if (oHyperLink != null)
                {
                    //1. 檢查參數 (selectedIndex) 是否存在於 URL 中
                    Regex rgx = new Regex("selectedIndex=[^&]*");
                    // An existing selectedIndex is replaced after any "&WIN=0" is removed. For
                    // example, "Default.aspx?MenuID=5&selectedIndex=2&WIN=0" for row 4 becomes
                    // "Default.aspx?MenuID=5&selectedIndex=4".
                    if (rgx.IsMatch(url))
                    {
                        //2. 若 selectedIndex 存在於 URL 中, 更新參數值 
                        new_url = rgx.Replace(url.Replace("&WIN=0", ""), "selectedIndex=" + e.Row.RowIndex);
                    }
                    else
                    {
                        //3. 若 selectedIndex 不存在於 URL 中, 則新增參數
                        string s_url_param = url.IndexOf("?") > -1 ? "&" : "?";
                        // When the parameter is missing, it is appended with "&" or "?". For
                        // example, "Default.aspx?MenuID=5" for row 3 becomes
                        // "Default.aspx?MenuID=5&selectedIndex=3".
                        string s_param = string.Format("selectedIndex={0}", gRow.RowIndex);
                        new_url = url.Replace("&WIN=0", "") + s_url_param + s_param;
                    }

                    // On the first page, any pageIndex value in the link is forced to 0.
                    if (PageBar.PageIndex == 0)
                    {
                        Regex rgx2 = new Regex("pageIndex=[^&]*");
                        if (rgx2.IsMatch(new_url)) new_url = rgx2.Replace(new_url, "pageIndex=0");
                    }



                    oHyperLink.NavigateUrl = new_url;
                }

                // Marks the row whose index matches selectedIndex from the URL, so the selection
                // shows after navigation.
                if (this.PageBar.SelectedIndex == gRow.RowIndex) oHyperLink.Text = "V";

                #endregion // === 新增選取Row的URL參數 ===

                // The row tooltip is the cause number, an underscore and the year. For example,
                // number 12 gives "12_" followed by the year.
                StringBuilder UfCauseNo_Year = new StringBuilder();
                UfCauseNo_Year.Append(data.tsbUfCauseNo);
                UfCauseNo_Year.Append("_");
                UfCauseNo_Year.Append(data.tsbYear);
                gRow.SetControlToolTip(UfCauseNo_Year.ToString());

                //=== 各欄位資料設定區 ===
                gRow.SetControlValue("lbltsbCreateDTime", data.tsbCreateDTime.ToString(), EnumExt.ControlValueType.Text);
                gRow.SetControlValue("lbltsbModifyDTime", data.tsbModifyDTime.ToString(), EnumExt.ControlValueType.Text);
            }

        }

        #endregion // === GridView 事件 ===


        #region 檢索

        /// <summary>
        /// Only captures the search values and resets to the first page and row 0. The query itself
        /// runs later in Page_PreRender.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchValue = shareFunction01.DataFunc.GetSearchData(pnlSearch, DefYear.ToString());

                //重設索引位置
                PageBar.PageIndex = 0;
                PageBar.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                // The message uses the inner exception's text when there is one, otherwise the
                // outer exception's text.
                string sErrorMsg = "資料查詢發生錯誤！" + Environment.NewLine;
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    sErrorMsg += DBConver.ToErrorMsg(ex.Message);
                }
                else
                    sErrorMsg += DBConver.ToErrorMsg(ex.Message);

                JavaScriptExt.Alert(sErrorMsg);
                return;
            }
        }

        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Clears only the panel controls. ReLoad reads the panel again in PreRender, so the
            // grid then shows the unfiltered results.
            shareFunction01.DataFunc.ClearCtrlsData(pnlSearch.Controls, "", "", "");
        }


        #endregion 檢索
    }
}
