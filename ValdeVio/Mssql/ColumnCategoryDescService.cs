/*
 * Moves rows of the columncategory_desc table to and from ColumnCategoryDesc models through the
 * DBHelper class. Every read builds SELECT text and hands it to GetColumnCategoryDescBySql, which
 * turns each returned row into a model. Writes build INSERT, UPDATE or DELETE text and return what
 * DBHelper.ExecuteCommand reports. Text values are inlined after EscapeSql, comma-separated id
 * strings after ToIdList, and the update time travels as the @updatatime parameter. The class
 * holds no state, and errors are handled two ways: the row mapper and the model or int-keyed
 * writes print the message and rethrow, while the string-keyed lookups and delete swallow failures
 * and return null, "" or -1.
 */
using System;
using System.Collections.Generic;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.SqlClient;


namespace ValdeVio
{
    namespace Mssql
    {
        /// <summary>
        /// Has no fields, so one instance can serve any number of calls; every method works only
        /// from its arguments.
        /// </summary>
        public class ColumnCategoryDescService : IColumnCategoryDescService
        {
        
        #region 实现接口
           /// <summary>
            /// 获得栏目描述列表
            /// </summary>
            /// <param name="sqlStr">sql语句</param>
            /// <returns></returns>
            public  IList<Jaldenia_Models.ColumnCategoryDesc> GetColumnCategoryDescBySql(string sqlStr)
            {
                // The list is built up front, so a query that returns no rows yields an empty list
                // rather than null.
                IList<Jaldenia_Models.ColumnCategoryDesc> list = new List<Jaldenia_Models.ColumnCategoryDesc>();
                try
                {

                    // The whole result set is loaded into a DataTable before any mapping starts.
                    DataTable dt = DBHelper.GetDataSet(sqlStr);
                    
                    foreach (DataRow row in dt.Rows)
                        {
                            // Each property is read in its own try block. When the query did not
                            // select a column, DataRow throws ArgumentException, and when a number
                            // or date column holds DBNull, the Convert call throws. Either way
                            // only that property keeps its default and the row is still added. For
                            // example, GetColumnCategoryDesc selects only name and
                            // columncategoryid, so Description stays unset while Name and
                            // ColumnCategoryId are filled.
                            Jaldenia_Models.ColumnCategoryDesc model = new Jaldenia_Models.ColumnCategoryDesc();
                            try
                            {
                                model.ColumnCategoryId = Convert.ToInt32(row["columncategoryid"]);
                            }
                            catch { }
                            try
                            {
                                // For text columns, DBNull.ToString() gives an empty string, so a
                                // NULL description becomes "" instead of null.
                                model.Description = row["description"].ToString();
                            }
                            catch { }
                            try
                            {
                                model.DescriptionMark = row["descriptionmark"].ToString();
                            }
                            catch { }
                            try
                            {
                                model.ExternalLinks = row["externallinks"].ToString();
                            }
                            catch { }
                            try
                            {
                                model.Id = Convert.ToInt32 (row["ID"]);
                            }
                            catch { }
                            try
                            {
                                model.KeyWordsMark = row["keywordsmark"].ToString();
                            }
                            catch { }
                            try
                            {
                                model.LanguageId = Convert.ToInt32(row["languageid"]);
                            }
                            catch { }
                            try
                            {
                                model.Name = row["name"].ToString();
                            }
                            catch { }
                            try
                            {
                                // OrderNumber is a double, so fractional sort keys such as 2.5
                                // survive the round trip.
                                model.OrderNumber = Convert.ToDouble(row["ordernumber"]);
                            }
                            catch { }
                            try
                            {
                                model.TitleMark = row["titlemark"].ToString();
                            }
                            catch { }
                            try
                            {
                                model.UpdataTime = Convert.ToDateTime(row["updatatime"]);
                            }
                            catch { }
                            list.Add(model);
                        }
                    
                    return list;
                }
                catch (Exception e)
                {
                    // The message goes to the console and the exception is rethrown. Callers still
                    // see the failure, and the string-keyed lookups below turn it into null.
                    Console.WriteLine(e.Message);
                    throw e;
                }
            }

            /// <summary>
            /// 添加栏目信息
            /// </summary>
            /// <param name="columnCategoryDesc">栏目描述信息</param>
            /// <returns></returns>
            public  int AddColumnCategoryDesc(Jaldenia_Models.ColumnCategoryDesc columnCategoryDesc)
            {
                // Integer and double fields are formatted straight into the statement. Text fields
                // are quoted after EscapeSql doubles their apostrophes, so a name of O'Neil is
                // written as 'O''Neil'. Only the timestamp is a real SQL parameter, so its value
                // is never turned into text.
                string sqlStr = string.Format("insert into columncategory_desc(columncategoryid,languageid,externallinks,[name],description,ordernumber,titlemark,keywordsmark,descriptionmark,updatatime)values({0},{1},'{2}','{3}','{4}',{5},'{6}','{7}','{8}',@updatatime)", columnCategoryDesc.ColumnCategoryId, columnCategoryDesc.LanguageId, EscapeSql(columnCategoryDesc.ExternalLinks), EscapeSql(columnCategoryDesc.Name), EscapeSql(columnCategoryDesc.Description), columnCategoryDesc.OrderNumber,EscapeSql(columnCategoryDesc.TitleMark),EscapeSql(columnCategoryDesc.KeyWordsMark),EscapeSql(columnCategoryDesc.DescriptionMark));
                int  result;
                try
                {
                    // The return value is whatever DBHelper.ExecuteCommand reports; callers get it
                    // unchanged.
                    result=DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", columnCategoryDesc.UpdataTime));
                }
                catch (Exception e)
                {
                    result = -1;
                    Console.WriteLine(e.Message);
                   throw e;
                }
                return result;
           }
           /// <summary>
            /// 添加栏目信息
            /// </summary>
            /// <param name="externalLinks">外部链接</param>
            /// <param name="name">名称</param>
            /// <param name="orderNumber">排序id</param>
            /// <param name="updataTime">更新时间</param>
            /// <returns></returns>
          public  int AddColumnCategoryDesc(int  columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime)
            {
                // Builds the same statement as the model overload, but from separate arguments. If
                // the column list changes, both overloads must change together.
                string sqlStr = string.Format("insert into columncategory_desc(columncategoryid,languageid,externallinks,[name],description,ordernumber,titlemark,keywordsmark,descriptionmark,updatatime)values({0},{1},'{2}','{3}','{4}',{5},'{6}','{7}','{8}',@updatatime)", columnCategoryId, languageId, EscapeSql(externalLinks), EscapeSql(name), EscapeSql(description), orderNumber, EscapeSql(titleMark), EscapeSql(keywordsMark), EscapeSql(descriptionMark));
                int result;
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", updataTime));
                }
                catch (Exception e)
                {
                    result = -1;
                    Console.WriteLine(e.Message);
                    throw e;
                }
                return result;
            }

            /// <summary>
            /// 修改栏目描述信息
            /// </summary>
            /// <param name="columnCategoryDesc">栏目信息</param>
            /// <returns></returns>
            public  int ModifyColumnCategoryDesc(Jaldenia_Models.ColumnCategoryDesc columnCategoryDesc)
            {
                // Every column is overwritten, including columncategoryid and languageid, so the
                // model must be fully populated. Unset fields will clear the stored values. The
                // row is chosen only by the model's Id.
                string sqlStr = string.Format("update columncategory_desc set columncategoryid={0},languageid={1},externallinks='{2}',[name]='{3}',description='{4}',ordernumber={5},titlemark='{6}',keywordsmark='{7}',descriptionmark='{8}',updatatime=@updatatime where ID={9}", columnCategoryDesc.ColumnCategoryId, columnCategoryDesc.LanguageId, EscapeSql(columnCategoryDesc.ExternalLinks), EscapeSql(columnCategoryDesc.Name), EscapeSql(columnCategoryDesc.Description), columnCategoryDesc.OrderNumber, EscapeSql(columnCategoryDesc.TitleMark), EscapeSql(columnCategoryDesc.KeyWordsMark), EscapeSql(columnCategoryDesc.DescriptionMark), columnCategoryDesc.Id);
                int result;
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", columnCategoryDesc.UpdataTime));
                }
                catch (Exception e)
                {
                    result = -1;
                    Console.WriteLine(e.Message);
                    throw e;
                }
                return result;

            }


            /// <summary>
            /// 修改栏目描述信息
            /// </summary>
            /// <returns></returns>
          public   int ModifyColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime,int id)
            {
                // Parameter order matches the model overload's placeholders, with id last as {9}.
                // A swapped argument silently updates the wrong row or column.
                string sqlStr = string.Format("update columncategory_desc set columncategoryid={0},languageid={1},externallinks='{2}',[name]='{3}',description='{4}',ordernumber={5},titlemark='{6}',keywordsmark='{7}',descriptionmark='{8}',updatatime=@updatatime where ID={9}",columnCategoryId, languageId, EscapeSql(externalLinks), EscapeSql(name), EscapeSql(description), orderNumber, EscapeSql(titleMark), EscapeSql(keywordsMark), EscapeSql(descriptionMark), id);
                int result;
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", updataTime));
                }
                catch (Exception e)
                {
                    result = -1;
                    Console.WriteLine(e.Message);
                    throw e;
                }
                return result;
            }


            /// <summary>
            /// 删除栏目描述
            /// </summary>
            /// <param name="columnCategoryDesc">栏目描述</param>
            /// <returns></returns>
           public  int DeleteColumnCategoryDesc(Jaldenia_Models.ColumnCategoryDesc columnCategoryDesc)
            {
                int  result;
                // Only the Id of the model is used; all its other properties are ignored.
                string sqlStr = string.Format("delete columncategory_desc where ID={0}", columnCategoryDesc.Id);
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr);
                }
                catch (Exception e)
                {
                    result = -1;
                    Console.WriteLine(e.Message);
                    throw e;
                }
                return result;
            }

            /// <summary>
            /// 删除栏目描述
            /// </summary>
            /// <param name="id">栏目描述ID</param>
            /// <returns></returns>
           public  int DeleteColumnCategoryDesc(int id)
            {
                int result;
                // The id is an int, so the formatted text is always a plain number.
                string sqlStr = string.Format("delete columncategory_desc where ID={0}", id);
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr);
                }
                catch (Exception e)
                {
                    result = -1;
                    Console.WriteLine(e.Message);
                    throw e;
                }
                return result;
            }

           /// <summary>
           /// 获得栏目信息列表
           /// </summary>
           /// <param name="columnCategoryIds">要获得信息的id,用,隔开</param>
           /// <param name="languageId">语言ID</param>
           /// <returns></returns>
           public IList<Jaldenia_Models.ColumnCategoryDesc> GetColumnCategoryDesc(string columnCategoryIds,string languageId)
           {
               try
               {
                    // Selects only name and columncategoryid, so the returned models carry just
                    // those two values. Results are sorted by ordernumber. ToIdList turns " 3, 07
                    // " into "3,7" for the IN list. Any non-numeric id makes the parse throw, and
                    // the catch then returns null rather than an empty list.
                    string sqlStr = "select name,columncategoryid from columncategory_desc where columncategoryid in (" + ToIdList(columnCategoryIds) + ") and languageid=" + ToIdList(languageId) + " order by ordernumber asc";
                    return GetColumnCategoryDescBySql(sqlStr);
               }
               catch
               {
                   // Callers must check for null. It covers a bad id string and a database failure
                   // alike.
                   return null;
               }
           }

           /// <summary>
            /// 根据栏目id获得栏目描述
            /// </summary>
            /// <param name="columnCategoryId">栏目id</param>
            /// <param name="languageId">语言描述</param>
            /// <returns></returns>
          public   Jaldenia_Models.ColumnCategoryDesc GetColumnCategoryDescByColumnCategoryId(string columnCategoryId, string languageId)
          {
              try
              {
                  // Selects all columns, so the returned model is fully filled. When more than one
                  // row matches, the lowest ordernumber wins.
                  string sqlStr = "select * from columncategory_desc where columncategoryid =" + ToIdList(columnCategoryId) + " and languageid=" + ToIdList(languageId) + " order by ordernumber asc";
                  // Indexing [0] on an empty list throws ArgumentOutOfRangeException, which the
                  // catch turns into null. "Not found" and "query failed" therefore look the same.
                  return GetColumnCategoryDescBySql(sqlStr)[0];
              }
              catch (Exception)
              {
                  return null;
              }

          }
          /// <summary>
           /// 获得最大排序号
           /// </summary>
           /// <returns></returns>
          public   string GetMaxOrderNumber()
          {
              string sqlStr = "select max(ordernumber) from columncategory_desc";

              try
              {
                  // Any exception from the scalar query or from calling ToString yields ""
                  // instead, so callers must handle an empty string before parsing the result as a
                  // number.
                  return DBHelper.GetScalar(sqlStr).ToString();
              }
              catch (Exception)
              {
                  return "";
              }
          }


          /// <summary>
          /// 根据栏目名称获得栏目描述
          /// </summary>
          /// <param name="name"></param>
          /// <param name="columnCategoryId"></param>
          /// <returns></returns>
          public   Jaldenia_Models.ColumnCategoryDesc GetColumnCategoryDescByName(string name, string columnCategoryId)
          {
              // Finds a row with this exact name whose category differs from the given one. The
              // category id is compared as a quoted string. The first such row is returned, or
              // null if there is none.
              string sqlStr = "select * from columncategory_desc where name='" + EscapeSql(name) + "' and columncategoryid!='" + EscapeSql(columnCategoryId) + "'";

              try
              {
                  return GetColumnCategoryDescBySql(sqlStr)[0];
              }
              catch (Exception)
              {
                  return null;
              }

          }


          /// <summary>
          /// 删除栏目描述
          /// </summary>
          /// <param name="columnCategoryId">栏目ID,用,隔开</param>
          /// <returns></returns>
          public int DeleteColumnCategoryDesc(string columnCategoryId)
          {
              try
              {
                  // Accepts a list such as "4,9" and removes the rows for every listed category in
                  // one statement.
                  string sqlStr = "delete from columncategory_desc where columncategoryid in(" + ToIdList(columnCategoryId) + ")";
                  return DBHelper.ExecuteCommand(sqlStr);
              }
              catch (Exception)
              {
                  // Unlike the int and model overloads, this delete never rethrows. A malformed id
                  // list or a database error both come back as -1, and nothing is printed.
                  return -1;
              }
          }
          /// <summary>
          /// 获得描述不完整的栏目描述
          /// </summary>
          /// <returns></returns>
          public   IList<Jaldenia_Models.ColumnCategoryDesc> GetColumnCategoryDescWithoutSeo()
          {
              // Matches rows where any of the three mark columns is NULL or empty ("like ''"
              // matches only the empty string). Grouping by columncategoryid returns one row per
              // category even if several languages are incomplete. Only ColumnCategoryId is filled
              // in each returned model.
              string sqlStr = "select columncategoryid from columncategory_desc where titlemark is null or keywordsmark is null or descriptionmark is null or titlemark like '' or keywordsmark like '' or descriptionmark like '' group by columncategoryid";
              try
              {
                  return this.GetColumnCategoryDescBySql(sqlStr);
              }
              catch (Exception)
              {
                  return null;
              }
          }
        #endregion

          /// <summary>
          /// A null value stays null, so string.Format leaves the placeholder empty and the
          /// statement gets '' in that column.
          /// </summary>
          private static string EscapeSql(string value)
          {
              return value == null ? null : value.Replace("'", "''");
          }

          /// <summary>
          /// Splits on commas, trims each piece and reparses it as a long. Leading zeros and spaces
          /// are dropped, for example " 5,010" becomes "5,10". An empty piece, as in "1,,2", or any
          /// non-numeric piece makes long.Parse throw. A null argument throws when Split is called.
          /// </summary>
          private static string ToIdList(string ids)
          {
              string[] parts = ids.Split(',');
              for (int i = 0; i < parts.Length; i++)
              {
                  parts[i] = long.Parse(parts[i].Trim()).ToString();
              }
              return string.Join(",", parts);
          }
        }
    }


}
