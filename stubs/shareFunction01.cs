// Stand-in for the maker's search-panel helpers (shareFunction01.DataFunc), which can't be had: the
// search controls are named "qry" plus the field they filter.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace shareFunction01
{
    public static class DataFunc
    {
        private const string Prefix = "qry";

        /// <summary>
        /// Each qry control's value under its id without the prefix, and the given year as tsbYear.
        /// </summary>
        public static Dictionary<string, string> GetSearchData(Control pPanel, string pYear)
        {
            var values = new Dictionary<string, string>();
            foreach (Control control in pPanel.Controls)
            {
                if (control.ID != null && control.ID.StartsWith(Prefix) && control is ITextControl)
                    values[control.ID.Substring(Prefix.Length)] = ((ITextControl)control).Text;
            }
            values["tsbYear"] = pYear;
            return values;
        }

        /// <summary>
        /// Puts the values back into the controls whose id, less its first pPrefixLength characters, they are kept under.
        /// </summary>
        public static void SetSearchValue(Dictionary<string, string> pValues, ControlCollection pControls, int pPrefixLength)
        {
            if (pValues == null) return;
            foreach (Control control in pControls)
            {
                string value;
                if (control.ID != null && control.ID.Length > pPrefixLength && control is ITextControl
                    && pValues.TryGetValue(control.ID.Substring(pPrefixLength), out value))
                    ((ITextControl)control).Text = value;
            }
        }

        /// <summary>
        /// Empties every text box and list among the controls, except those whose ids are given.
        /// </summary>
        public static void ClearCtrlsData(ControlCollection pControls, params string[] pSkipIDs)
        {
            foreach (Control control in pControls)
            {
                if (pSkipIDs.Contains(control.ID)) continue;
                if (control is ListControl) ((ListControl)control).ClearSelection();
                else if (control is TextBox) ((TextBox)control).Text = string.Empty;
            }
        }
    }
}
