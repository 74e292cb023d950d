// Stand-in for the maker's SQL helpers (MyLibrary.DataBaseExt), which can't be had: they merge a
// caller's select list, WHERE clauses (each beginning with AND) and ORDER BY into a base statement.
// An empty part leaves the statement as it is.
using System.Text.RegularExpressions;

namespace MyLibrary
{
    public static class DataBaseExt
    {
        public static string SelectExtension(string pSql, string pSELECT, string pWHERE, string pORDER)
        {
            Match order = Regex.Match(pSql, @"\bORDER\s+BY\b", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            string head = order.Success ? pSql.Substring(0, order.Index) : pSql;
            string tail = order.Success ? pSql.Substring(order.Index) : string.Empty;
            if (!string.IsNullOrWhiteSpace(pSELECT)) head = new Regex(@"\*").Replace(head, pSELECT, 1);
            head = AppendWhere(head, pWHERE);
            if (!string.IsNullOrWhiteSpace(pORDER)) tail = "ORDER BY " + pORDER;
            return head + tail;
        }

        public static string DeleteSqlExtension(string pSql, string pWHERE)
        {
            return AppendWhere(pSql, pWHERE);
        }

        public static string UpdateSqlExtension(string pSql, string pSET, string pWHERE)
        {
            if (!string.IsNullOrWhiteSpace(pSET)) pSql = new Regex(@"\bSET\b", RegexOptions.IgnoreCase).Replace(pSql, "SET " + pSET + ",", 1);
            return AppendWhere(pSql, pWHERE);
        }

        private static string AppendWhere(string pSql, string pWHERE)
        {
            return string.IsNullOrWhiteSpace(pWHERE) ? pSql : pSql.TrimEnd() + "\n    " + pWHERE.Trim() + "\n";
        }
    }
}
