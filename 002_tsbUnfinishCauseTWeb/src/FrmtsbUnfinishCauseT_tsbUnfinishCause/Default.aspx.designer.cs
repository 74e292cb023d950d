namespace tsbUnfinishCauseT.Web.FrmtsbUnfinishCauseT_tsbUnfinishCause
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Panel pnlSearch;

        protected global::System.Web.UI.WebControls.TextBox qrytsbAliasNo;

        protected global::System.Web.UI.WebControls.DropDownList qrytsbType;

        protected global::System.Web.UI.WebControls.TextBox qrytsbUfCauseName;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnSearchClear;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfMenuID;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.Panel divPagination;
    }
}
