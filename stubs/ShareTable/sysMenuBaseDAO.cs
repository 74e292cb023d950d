// Stand-in for the larger system's menu rights (ShareTable.DAO.sysMenuBaseDAO and
// DB.SystemData.DAT.SysDataDT), which can't be had: they look the menu up in the stand-in tables
// sysMenu and sysMenuUser (stubs/sysMenu.sql) of the module's own database.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace DB.SystemData.DAT
{
    public static class SysDataDT
    {
        /// <summary>
        /// The menu's row (PK_MnuNo, mnuID, mnuMode); for a menu that the user, when given, may not open,
        /// a row whose fields are empty.
        /// </summary>
        public static DataRow GetMenuModeDT(string pMnuID, object pUsrSysNo)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["tsbUnfinishCauseT"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
            var table = new DataTable();
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = setting.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = @"SELECT M.PK_MnuNo, M.mnuID, M.mnuMode FROM sysMenu M
WHERE M.mnuID = @mnuID
AND (@usrSysNo IS NULL OR EXISTS (SELECT 1 FROM sysMenuUser U WHERE U.PK_MnuNo = M.PK_MnuNo AND U.usrSysNo = @usrSysNo))";
                AddParameter(cmd, "@mnuID", pMnuID);
                AddParameter(cmd, "@usrSysNo", pUsrSysNo);
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                adapter.Fill(table);
            }
            return table.Rows.Count > 0 ? table.Rows[0] : table.NewRow();
        }

        private static void AddParameter(DbCommand pCommand, string pName, object pValue)
        {
            DbParameter param = pCommand.CreateParameter();
            param.ParameterName = pName;
            param.Value = pValue ?? DBNull.Value;
            pCommand.Parameters.Add(param);
        }
    }
}

namespace ShareTable.DAO
{
    public class sysMenuBaseDAO : IDisposable
    {
        /// <summary>
        /// The mod part of the menu's mode ("…&amp;mod=X"), or empty when the user may not open the menu.
        /// </summary>
        public string checkMenu(string pMnuID, short pUsrSysNo)
        {
            string mode = DB.SystemData.DAT.SysDataDT.GetMenuModeDT(pMnuID, pUsrSysNo)["mnuMode"] + "";
            string mod = mode.Split('&').FirstOrDefault(x => x.StartsWith("mod="));
            return mod == null ? string.Empty : mod.Substring(4);
        }

        public void Dispose()
        {
        }
    }
}
