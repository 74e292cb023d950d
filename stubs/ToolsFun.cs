// Stand-in for the maker's conversion helpers (ToolsFun.DBConver), which can't be had.
namespace ToolsFun
{
    public static class DBConver
    {
        /// <summary>
        /// 0 for null or a value that is not a number.
        /// </summary>
        public static short ToShort(object pValue)
        {
            short value;
            return short.TryParse(pValue + "", out value) ? value : (short)0;
        }

        /// <summary>
        /// The message of a failed statement, on one line.
        /// </summary>
        public static string ToErrorMsg(string pMessage)
        {
            return (pMessage ?? string.Empty).Replace("\r", " ").Replace("\n", " ").Trim();
        }
    }
}
