/*
 * Serializable settings type with no members. Modify stores an instance in ViewState.
 */
using System;

using ShareTable;

namespace tsbUnfinishCauseT.Web.ViewModels.FrmtsbUnfinishCauseT_tsbUnfinishCause
{
    [Serializable]
    public class ModifyPageSettingViewModel
    {
        #region 預設值

        /// <summary>
        /// 建構子
        /// </summary>
        public ModifyPageSettingViewModel()
        {
        }

        #endregion
    }
}
