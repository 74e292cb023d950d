/*
 * Supplies the SQL text that GenericADORepository uses for the tsbUnfinishCause table; the
 * constructor only forwards connection details to the base. Select, delete and update filter on
 * tsbUfCauseNo and tsbYear, and a null parameter switches that filter off. SelectAnySQL, DeleteSQL
 * and UpdateSQL hand their base text and the caller's fragments to MyLibrary.DataBaseExt helpers.
 */
using Core.Repository;
using System;
using tsbUnfinishCauseT.Interface.Repository;

namespace tsbUnfinishCauseT.Repository
{
    public class tsbUnfinishCauseRepository : GenericADORepository<Domain.tsbUnfinishCause>, ItsbUnfinishCauseRepository, IDisposable
    {
        public tsbUnfinishCauseRepository(string pConnectionString, string pProviderName)
            : base(pConnectionString, pProviderName)
        {
        }
        #region sql script
        protected override string SelectSQL()
        {
            // Because of the IS NULL checks, passing only @tsbYear returns every cause of that
            // year, and passing neither returns all rows, sorted by year ascending, then alias
            // number descending.
            string sql = @"
SELECT TOP 100 PERCENT *
    FROM tsbUnfinishCause A
    WHERE 1 = 1
    --AND (A.{@Key} = @{@Key} OR {@Key} IS NULL)
	AND (A.tsbUfCauseNo = @tsbUfCauseNo OR @tsbUfCauseNo IS NULL)
AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)

    ORDER BY  A.tsbYear ,A.tsbAliasNo desc            --A.{@Key}
";

            return sql;
        }

        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            string sql = @"
SELECT TOP 100 PERCENT *
    FROM tsbUnfinishCause A
    WHERE 1 = 1
    ORDER BY  A.tsbYear , A.tsbAliasNo desc     
";

            // The base text has no filter of its own; any filtering comes only from pWHERE as
            // handled by SelectExtension.
            return MyLibrary.DataBaseExt.SelectExtension(sql, pSELECT, pWHERE, pORDER);
          }

        protected override string InsertSQL()
        {
            // The statement does not generate keys, so tsbYear and tsbUfCauseNo must come from the
            // caller's parameters.
            string sql = @"
INSERT INTO tsbUnfinishCause
    ( tsbYear,
tsbUfCauseNo,
tsbUfCauseName,
tsbAliasNo,
tsbCreateDTime,
tsbCreateUser,
tsbModifyDTime,
tsbModifyUser,
tsbType
)
VALUES
    (@tsbYear,
@tsbUfCauseNo,
@tsbUfCauseName,
@tsbAliasNo,
@tsbCreateDTime,
@tsbCreateUser,
@tsbModifyDTime,
@tsbModifyUser,
@tsbType
)
";

            return sql;
        }

        protected override string DeleteSQL(string pWHERE)
        {
            // If both key parameters are null, every row matches and the whole table is deleted.
            string sql = @"
DELETE A
    FROM tsbUnfinishCause A
    WHERE 1 = 1
	AND (A.tsbUfCauseNo = @tsbUfCauseNo OR @tsbUfCauseNo IS NULL)
AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)

";

            return MyLibrary.DataBaseExt.DeleteSqlExtension(sql, pWHERE);
        }

        protected override string UpdateSQL(string pSET, string pWHERE)
        {
            // Every column, the keys included, is overwritten from the parameters, and null key
            // parameters make the update match all rows.
            string sql = @"
UPDATE A
    SET tsbYear = @tsbYear,
tsbUfCauseNo = @tsbUfCauseNo,
tsbUfCauseName = @tsbUfCauseName,
tsbAliasNo = @tsbAliasNo,
tsbCreateDTime = @tsbCreateDTime,
tsbCreateUser = @tsbCreateUser,
tsbModifyDTime = @tsbModifyDTime,
tsbModifyUser = @tsbModifyUser,
tsbType=@tsbType

    FROM tsbUnfinishCause A
    WHERE 1 = 1
	AND (A.tsbUfCauseNo = @tsbUfCauseNo OR @tsbUfCauseNo IS NULL)
AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)

";

            return MyLibrary.DataBaseExt.UpdateSqlExtension(sql, pSET, pWHERE);
        }
        #endregion sql script
    }
}
