using System;
using System.Configuration;
using System.Data.Common;

namespace tsbUnfinishCauseT.DAT
{
    /// <summary>
    /// Data access for the serial numbers of tsbUnfinishCause, over the connection string entry that the repository is given.
    /// </summary>
    public class tsbUnfinishCauseT01
    {
        /// <summary>
        /// The next tsbUfCauseNo of the year: its largest number plus one, 1 for a year with none.
        /// </summary>
        public int getSystemNo(int tmpDefault_Year)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["tsbUnfinishCauseT"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = setting.ConnectionString;
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT COALESCE(MAX(tsbUfCauseNo), 0) + 1 FROM tsbUnfinishCause WHERE tsbYear = @tsbYear";
                    DbParameter param = cmd.CreateParameter();
                    param.ParameterName = "@tsbYear";
                    param.Value = tmpDefault_Year;
                    cmd.Parameters.Add(param);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }
    }
}
