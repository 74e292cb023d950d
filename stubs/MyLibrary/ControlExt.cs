// Stand-in for the maker's control extensions (MyLibrary.Plugin), which can't be had: they set and
// read controls found by id, and copy a form's values into a model by prefix plus property name.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyLibrary.Plugin
{
    public static class ControlExt
    {
        private static readonly string[] Prefixes = { "txt", "ddl", "lab", "lbl", "hdf" };

        public static void SetControlValue(this Control pContainer, string pID, string pValue,
                                           EnumExt.ControlValueType pType = EnumExt.ControlValueType.Value)
        {
            Control control = pContainer.FindControl(pID);
            ListControl list = control as ListControl;
            if (list != null)
            {
                ListItem item = pType == EnumExt.ControlValueType.Text ? list.Items.FindByText(pValue) : list.Items.FindByValue(pValue);
                list.ClearSelection();
                if (item != null) item.Selected = true;
            }
            else if (control is ITextControl) ((ITextControl)control).Text = pValue;
            else if (control is HyperLink) ((HyperLink)control).Text = pValue;
            else if (control is HiddenField) ((HiddenField)control).Value = pValue;
        }

        public static void SetControlToolTip(this WebControl pControl, string pToolTip)
        {
            pControl.ToolTip = pToolTip;
        }

        public static void SetControlVisible(this Control pContainer, string pID, bool pVisible)
        {
            pContainer.FindControl(pID).Visible = pVisible;
        }

        /// <summary>
        /// Enables or disables every web control inside the container.
        /// </summary>
        public static void SetControlsEnable(this Control pContainer, bool pEnable)
        {
            foreach (Control control in pContainer.Controls)
            {
                if (control is WebControl) ((WebControl)control).Enabled = pEnable;
                control.SetControlsEnable(pEnable);
            }
        }

        /// <summary>
        /// Fills each property of the model from the control named by a prefix plus the property's name;
        /// an empty value leaves the property as it is.
        /// </summary>
        public static void GetControlsValue(this Control pContainer, object pModel)
        {
            foreach (var prop in pModel.GetType().GetProperties())
            {
                foreach (string prefix in Prefixes)
                {
                    Control control = pContainer.FindControl(prefix + prop.Name);
                    string value = control is HiddenField ? ((HiddenField)control).Value
                                 : control is ITextControl ? ((ITextControl)control).Text : null;
                    if (string.IsNullOrEmpty(value)) continue;
                    Type type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    prop.SetValue(pModel, Convert.ChangeType(value, type));
                    break;
                }
            }
        }
    }
}
