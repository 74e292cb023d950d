/*
 * Provides create, edit, delete and query operations for unfinish-cause records by validating
 * DTOs, mapping them to and from domain entities with the static AutoMapper mapper, and passing
 * them to the injected repository. Writes run inside a TransactionScope, so a repository call that
 * throws leaves the scope uncompleted and its work is rolled back. Searches build a SQL WHERE
 * fragment from a key/value dictionary, check the caller's ORDER BY text against a pattern, and
 * page the repository's result in memory. CheckDataBeforeSave runs before each insert or update,
 * and CheckDataAfterSave runs after it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Transactions;

using AutoMapper;
using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;
using tsbUnfinishCauseT.Interface.Repository;
using tsbUnfinishCauseT.Interface.Service;

namespace tsbUnfinishCauseT.Service
{
    public class tsbUnfinishCauseService : ItsbUnfinishCauseService
    {
        /// <summary>
        /// The repository passed to the constructor does every read and write in this class.
        /// </summary>
        private ItsbUnfinishCauseRepository _tsbUnfinishCauseRepository;
        public tsbUnfinishCauseService(ItsbUnfinishCauseRepository tsbUnfinishCauseRepository)
        {
            _tsbUnfinishCauseRepository = tsbUnfinishCauseRepository;
        }

        /// <summary>
        /// Returns the repository's affected-row count, or 0 when pDataModel is null; in that case
        /// nothing is inserted, but the scope still completes.
        /// </summary>
        public int NewData(tsbUnfinishCauseDTO pDataModel)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                int AffectCount = 0;
                try
                {
                    if (pDataModel != null)
                    {
                        // Validation runs before mapping, so a failed check throws before anything
                        // reaches the repository.
                        CheckDataBeforeSave(pDataModel);//檢核資料
                        var _target = AutoMapper.Mapper.Map<tsbUnfinishCause>(pDataModel);
                        AffectCount += _tsbUnfinishCauseRepository.InsertData(_target);
                        CheckDataAfterSave(pDataModel);
                    }

                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // The bare rethrow keeps the original stack trace, and leaving the using block
                    // without Complete rolls the insert back.
                    throw;
                }
                return AffectCount;
            }
        }
        /// <summary>
        /// The old key pair finds the stored row, and the DTO supplies the values written back, so
        /// the record is read and updated inside one transaction.
        /// </summary>
        public int EditData(tsbUnfinishCauseDTO pDataModel,
                            int ptsbUfCauseNoOld,
                            int ptsbYearOld)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                int AffectCount = 0;
                try
                {
                    if (string.IsNullOrEmpty(ptsbUfCauseNoOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbUfCauseNoOld");
                    }
                    if (string.IsNullOrEmpty(ptsbYearOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbYearOld");
                    }

                    // The entity built here serves only as a key filter; FirstOrDefault takes the
                    // first match, or null when no row has this key pair.
                    var _target = _tsbUnfinishCauseRepository.SelectData(
                        new tsbUnfinishCause()
                    {
                        tsbUfCauseNo = ptsbUfCauseNoOld,
                        tsbYear = ptsbYearOld
                    }
                    ).FirstOrDefault();
                    // A null DTO or a missing row skips the update and returns 0 without an error,
                    // and the scope still completes.
                    if (pDataModel != null && _target != null)
                    {
                        CheckDataBeforeSave(pDataModel);//檢核資料
                        // This overload copies the DTO's values onto the loaded entity itself, so
                        // UpdateData saves that same tracked instance.
                        Mapper.Map<tsbUnfinishCauseDTO, tsbUnfinishCause>(pDataModel, _target);
                        AffectCount += _tsbUnfinishCauseRepository.UpdateData(_target);
                        CheckDataAfterSave(pDataModel);
                    }
                    scope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }

                return AffectCount;
            }
        }

        /// <summary>
        /// 檢查儲存資料的值是否符合儲存條件。
        /// </summary>

        public void CheckDataBeforeSave(tsbUnfinishCauseDTO pDataModel)
        {
            // The default TransactionScope joins any ambient transaction, so when NewData or
            // EditData calls this, it takes part in their transaction.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    // Messages are gathered, so one exception reports every failed check at once
                    // rather than only the first.
                    string strErrorMsg = string.Empty;
                    int index = 1;

                    if (string.IsNullOrEmpty(pDataModel.tsbUfCauseNo.ToString()))
                    {
                        // A newline goes in only after an earlier message; if both checks fail the
                        // text reads "1. ...", a newline, then "2. ...".
                        strErrorMsg += (!string.IsNullOrEmpty(strErrorMsg)) ? Environment.NewLine : string.Empty;
                        strErrorMsg += string.Format("{0}. tsbUfCauseNo不得為空！", index.ToString());
                        index++;
                    }

                    if (string.IsNullOrEmpty(pDataModel.tsbYear.ToString()))
                    {
                        strErrorMsg += (!string.IsNullOrEmpty(strErrorMsg)) ? Environment.NewLine : string.Empty;
                        strErrorMsg += string.Format("{0}. tsbYear不得為空！", index.ToString());
                        index++;
                    }
                    if (!string.IsNullOrEmpty(strErrorMsg))
                    {
                        throw new Exception(strErrorMsg);
                    }
                    scope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public void CheckDataAfterSave(tsbUnfinishCauseDTO pDataModel)
        {
        }

        /// <summary>
        /// 依指定條件獲取資料
        /// </summary>
        ///<param name="pSearchValue">查詢條件</param>
        ///<param name="pORDER">排序條件</param>
        /// <returns>回傳資料集合</returns>
        public IEnumerable<tsbUnfinishCauseDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            string strWhere = GetSearchFilterSQL(pSearchValue);
            // Validation comes before the repository call, so an unacceptable order string throws
            // before any query runs.
            CheckOrderClause(pORDER);
            var _target = _tsbUnfinishCauseRepository.SelectAnyData(string.Empty, strWhere, pORDER);
            // The total is counted before Skip and Take, so it covers all matches, not only the
            // returned page.
            pTotalCount = _target.Count();
            // pPageIndex is zero-based; index 2 with size 10 skips 20 rows and returns rows 21 to
            // 30, or fewer at the end.
            _target = _target.Skip(pPageIndex * pPageSize).Take(pPageSize);
            return Mapper.Map<IEnumerable<tsbUnfinishCauseDTO>>(_target);
        }

        /// <summary>
        /// 依指定條件獲取資料
        /// </summary>
        ///<param name="pSearchValue">查詢條件</param>
        /// <returns>回傳資料集合</returns>
        public IEnumerable<tsbUnfinishCauseDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // In this default order DESC binds only to tsbAliasNo, so tsbYear sorts ascending
            // under SQL's default.
            return SelectDataWithSearchByPage(pSearchValue, @"A.tsbYear,A.tsbAliasNo  DESC", pPageIndex, pPageSize, out  pTotalCount);
        }

        /// <summary>
        /// 依查詢條件產生篩選語法
        /// </summary>
        ///<param name="pSearchValue">查詢條件</param>
        /// <returns>回傳篩選語法</returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            string strWhere = "";
            string strKey = "";
            if (pSearchValue != null && pSearchValue.Count > 0)
            {
                strKey = "tsbYear";
                // Both the presence check and the non-empty check are needed: a key sent with an
                // empty value adds no condition.
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbYear LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbUfCauseNo";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbUfCauseNo LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbUfCauseName";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbUfCauseName LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbAliasNo";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbAliasNo LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbCreateDTime";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbCreateDTime LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbCreateUser";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbCreateUser LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbModifyDTime";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbModifyDTime LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbModifyUser";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbModifyUser LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
                strKey = "tsbType";
                if (pSearchValue.ContainsKey(strKey) && (!string.IsNullOrEmpty(pSearchValue[strKey])))
                {
                    strWhere += "AND A.tsbType LIKE " + "'%" + EscapeSqlValue(pSearchValue[strKey]) + "%' " + Environment.NewLine;
                }
            }
            return strWhere;
        }

        /// <summary>
        /// 檢查排序條件僅由欄位名稱與排序方向組成
        /// </summary>
        private void CheckOrderClause(string pORDER)
        {
            if (string.IsNullOrWhiteSpace(pORDER))
            {
                return;
            }
            // Each item is an optional table qualifier and a dot, then a column name, either bare
            // or in square brackets, then an optional ASC or DESC. Items are separated by commas,
            // and the match ignores case.
            const string strItem = @"\s*((\[\w+\]|\w+)\.)?(\[\w+\]|\w+)(\s+(ASC|DESC))?\s*";
            // The anchors make the whole string match; "A.tsbYear DESC, [tsbAliasNo]" passes,
            // while "tsbYear)" fails because ")" fits no item.
            if (!Regex.IsMatch(pORDER, "^" + strItem + "(," + strItem + ")*$", RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("pORDER");
            }
        }

        /// <summary>
        /// 將查詢值中的單引號跳脫
        /// </summary>
        private string EscapeSqlValue(string pValue)
        {
            return pValue == null ? pValue : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 獲取全部資料
        /// </summary>
        /// <returns>回傳資料集合</returns>
        public IEnumerable<tsbUnfinishCauseDTO> SelectAllData()
        {
            return Mapper.Map<IEnumerable<tsbUnfinishCauseDTO>>(_tsbUnfinishCauseRepository.SelectAnyData());
        }

        /// <summary>
        /// 依指定條件獲取資料
        /// </summary>
        /// <param name="ptsbUfCauseNo">資料編號</param>
        /// <returns>回傳資料集合</returns>
        public IEnumerable<tsbUnfinishCauseDTO> SelectDataByKeys(int ptsbUfCauseNo, int ptsbYear)
        {
            if (string.IsNullOrEmpty(ptsbUfCauseNo.ToString()))
            {
                throw new ArgumentNullException("ptsbUfCauseNo");
            }
            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }

            var _tsbUnfinishCauseDomain = _tsbUnfinishCauseRepository.SelectData(new tsbUnfinishCause()
            {
                tsbUfCauseNo = ptsbUfCauseNo,
                tsbYear = ptsbYear
            });
            return Mapper.Map<IEnumerable<tsbUnfinishCauseDTO>>(_tsbUnfinishCauseDomain);
        }

        /// <summary>
        /// 依指定條件刪除資料
        /// </summary>
        /// <param name="ptsbUfCauseNo">資料編號</param>
        /// <returns>回傳作用的資料 筆數</returns>
        public int DeleteDataByKeys(int ptsbUfCauseNo, int ptsbYear)
        {
            if (string.IsNullOrEmpty(ptsbUfCauseNo.ToString()))
            {
                throw new ArgumentNullException("ptsbUfCauseNo");
            }
            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }
            // The delete alone runs in the scope, and the value returned is the repository's
            // count, 0 when no row has this key pair.
            using (TransactionScope scope = new TransactionScope())
            {
                int AffectCount = 0;
                try
                {

                    AffectCount = _tsbUnfinishCauseRepository.DeleteData(
                        new tsbUnfinishCause()
                        {
                            tsbUfCauseNo = ptsbUfCauseNo,
                            tsbYear = ptsbYear
                        }
                    );

                    scope.Complete();
                }
                catch (Exception ex)
                {
                    throw;
                }
                return AffectCount;
            }
        }





    }
}
