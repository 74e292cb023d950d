/*
 * Settings for the list page. The constructor sets PageSize to 10, which Default uses as PageBar's
 * row count per page.
 */
using System;

using ShareTable;

namespace tsbUnfinishCauseT.Web.ViewModels.FrmtsbUnfinishCauseT_tsbUnfinishCause
{
    [Serializable]
    public class DefaultPageSettingViewModel
    {
        #region 預設值

        /// <summary>
        /// 建構子
        /// </summary>
        public DefaultPageSettingViewModel()
        {
            this.PageSize = 10;//一頁顯示的筆數
        }

        #endregion

        /// <summary>
        /// 一頁顯示的筆數
        /// </summary>
        public int PageSize { get; set; }

    }
}
