// Stand-in for the maker's page base class (Core.BaseForm.basePage) and its pager model
// (Core.Model.PageBar), which can't be had: only the members this module's pages use.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using ToolsFun;

namespace Core.Model
{
    [Serializable]
    public class PageBar
    {
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public int ItemsCount { get; set; }
        public int SelectedIndex { get; set; }
    }
}

namespace Core.BaseForm
{
    public enum PageFormStatus
    {
        add,
        edit,
        view
    }

    public class basePage : Page
    {
        /// <summary>
        /// The mode that the menu rights give this page.
        /// </summary>
        public string Mod { get; set; }

        public Core.Model.PageBar PageBar { get; set; }

        /// <summary>
        /// The page's search values, kept in Session for that page, so paging and coming back keep the search.
        /// </summary>
        public Dictionary<string, string> SearchValue
        {
            get { return Session["SearchValue_" + Request.Path] as Dictionary<string, string>; }
            set { Session["SearchValue_" + Request.Path] = value; }
        }

        /// <summary>
        /// The working year of the signed-in user.
        /// </summary>
        public int DefYear
        {
            get { return DBConver.ToShort(Session["default_Year"]); }
        }

        public NameValueCollection QueryString
        {
            get { return Request.QueryString; }
        }

        /// <summary>
        /// From the formStatus query value; add when it is absent.
        /// </summary>
        public PageFormStatus FormStatus
        {
            get
            {
                PageFormStatus status;
                Enum.TryParse(Request.QueryString["formStatus"], true, out status);
                return status;
            }
        }
    }
}
