// Stand-in for the maker's web helpers (MyLibrary), which can't be had: messages and scripts to the
// browser, page settings, conversions and JSON (handed on to Newtonsoft.Json).
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;

namespace MyLibrary
{
    public static class WebMsgFun
    {
        /// <summary>
        /// Writes the message into the response as an alert.
        /// </summary>
        public static void Show(string pMessage)
        {
            HttpContext.Current.Response.Write("<script>alert(" + HttpUtility.JavaScriptStringEncode(pMessage, true) + ");</script>" + HttpUtility.HtmlEncode(pMessage));
        }
    }

    public static class JavaScriptExt
    {
        public static void Alert(string pMessage)
        {
            RegisterStartupJS("alert", "alert(" + HttpUtility.JavaScriptStringEncode(pMessage, true) + ");");
        }

        public static void RegisterStartupJS(string pKey, string pScript)
        {
            Page page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterStartupScript(typeof(JavaScriptExt), pKey, pScript, true);
        }
    }

    public static class WebPage
    {
        /// <summary>
        /// The larger system keeps settings by page name; here every page gets the model's defaults.
        /// </summary>
        public static T GetPageSettingsByModel<T>(string pPageName) where T : new()
        {
            return new T();
        }
    }

    public static class StringExt
    {
        /// <summary>
        /// 0 for an empty or non-numeric value.
        /// </summary>
        public static int GetInt(string pValue)
        {
            int value;
            return int.TryParse(pValue, out value) ? value : 0;
        }

        public static string GetValue(this NameValueCollection pValues, string pName, bool pIgnoreCase)
        {
            StringComparison comparison = pIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string key = pValues.AllKeys.FirstOrDefault(k => string.Equals(k, pName, comparison));
            return key == null ? null : pValues[key];
        }
    }

    public static class JsonConvertExt
    {
        public static T GetDeserializeData<T>(string pJson)
        {
            return JsonConvert.DeserializeObject<T>(pJson);
        }
    }

    public static class EnumExt
    {
        /// <summary>
        /// Whether a list control is set by its item's value or by its text.
        /// </summary>
        public enum ControlValueType
        {
            Value,
            Text
        }
    }
}
