/*
 * Reads and writes rows of the Access columncategory table through DBHelper, building each SQL
 * statement as text and mapping result rows into ColumnCategory objects. Every list or single-row
 * query goes through GetColumnCategoryBySql, which fills each property in its own try, so a
 * missing or unconvertible column leaves only that property at its default. The insert and update
 * methods write numbers and booleans directly into the SQL text, escape the two text columns with
 * EscapeSql, and pass the update time as an OleDb parameter cut to whole seconds. Ids that arrive
 * as strings pass through ToIdList, which turns each comma-separated part into a parsed number
 * before it is joined into the SQL. Query methods turn failures into null or "", the insert,
 * update and by-id delete methods log and rethrow, and the by-parent delete and the update-flag
 * reset return -1.
 */
using System;
using System.Collections.Generic;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data.OleDb;
using System.Data;

namespace ValdeVio
{
    namespace Access
    {
   public  class ColumnCategoryService:IColumnCategoryService
    {
        #region IColumnCategoryService 成员
        /// <summary>
            /// 获得栏目模块列表
            /// </summary>
            /// <param name="sqlStr">sql语句</param>
            /// <returns>栏目模块列表</returns>
            public  IList<ColumnCategory> GetColumnCategoryBySql(string sqlStr)
            {
                IList<Jaldenia_Models.ColumnCategory> list = new List<ColumnCategory>();
                try
                {
                  
                    // The SQL string runs exactly as the caller built it, so any filtering or
                    // escaping must already be done before it reaches this method.
                    DataTable dt = DBHelper.GetDataSet(sqlStr);
                   
                        foreach (DataRow row in dt.Rows)
                        {
                            ColumnCategory model = new ColumnCategory();
                            try
                            {
                                // If the query did not select cate_type, or the value is DBNull,
                                // Convert throws and the empty catch leaves CateType at 0. For
                                // example, a query that selects only flag still yields a row with
                                // Id 0, State false and UpdataTime DateTime.MinValue.
                                model.CateType = Convert.ToInt32(row["cate_type"]);
                            }
                            catch { }
                            try
                            {
                                // A DBNull flag turns into an empty string through ToString, not
                                // null, so callers comparing Flag to null never match a database
                                // NULL.
                                model.Flag = row["flag"].ToString();
                            }
                            catch { }
                            try
                            {
                                // Id is left at 0 when the column is absent, so code that later
                                // updates or deletes using this object's Id would target ID 0.
                                model.Id = Convert.ToInt32(row["ID"]);
                            }
                            catch { }
                            try
                            {
                                model.ManageLink = row["manage_link"].ToString();
                            }
                            catch { }
                            try
                            {
                                model.ParentId = Convert.ToInt32(row["parentid"]);
                            }
                            catch { }
                            try
                            {
                                // The state column is read as a boolean. It is the same column
                                // that the hard-coded queries below filter with [state]=true.
                                model.State = Convert.ToBoolean(row["state"]);
                            }
                            catch { }
                            try
                            {
                                model.Type = Convert.ToInt32(row["type"]);
                            }
                            catch { }
                            try
                            {
                                model.UpdataTime = Convert.ToDateTime (row["updatatime"]);
                            }
                            catch { }
                            try
                            {
                                model.UpdateFlag = Convert.ToBoolean(row["update_flag"]);
                            }
                            catch { }

                            list.Add(model);
                        }
                    
                    // An empty table gives an empty list, not null. Null only appears from the
                    // wrapping methods, which catch the exception thrown below.
                    return list;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // The message is logged before the rethrow. Each public reader that calls this
                    // method decides for itself whether a failure becomes null.
                    throw e;
                }
            }

            /// <summary>
            /// 添加栏目信息
            /// </summary>
            /// <param name="columnCategory">栏目信息</param>
            /// <returns></returns>
            public  int AddColumnCategory(ColumnCategory columnCategory)
            {
                // Placeholders 0 to 6 come from the object. State and UpdateFlag are written as
                // True or False, which Access SQL accepts as boolean literals. Only manage_link
                // and flag are quoted, and both are escaped first.
                string sqlStr = string.Format("insert into [columncategory]([parentid],[cate_type],[state],[type],[manage_link],[flag],[update_flag],[updatatime])values({0},{1},{2},{3},'{4}','{5}',{6},@updatatime)", columnCategory.ParentId, columnCategory.CateType, columnCategory.State, columnCategory.Type, EscapeSql(columnCategory.ManageLink), EscapeSql(columnCategory.Flag), columnCategory.UpdateFlag);
                int  result;
                try
                {
                    // The subtraction removes the part of the time below one second. For example,
                    // 12:30:45.678 has 6,780,000 ticks past the second, so the stored value
                    // becomes 12:30:45.000.
                    result=DBHelper.ExecuteCommand(sqlStr, new OleDbParameter("@updatatime", columnCategory.UpdataTime.AddTicks(-columnCategory.UpdataTime.Ticks % TimeSpan.TicksPerSecond)));
                }
                catch (Exception e)
                {
                    // Because the catch always rethrows, the -1 is never seen by the caller. The
                    // caller receives either the affected row count or the exception.
                    result = -1;
                    Console.WriteLine(e.Message);
                   throw e;
                }
                return result;
           }
           /// <summary>
            /// 添加栏目信息
            /// </summary>
            /// <param name="parentId">父id</param>
            /// <param name="state">状态</param>
            /// <param name="updataTime">更新时间</param>
            /// <returns></returns>
          public   int AddColumnCategory(int parentId, int cateType, bool state, int type, string manageLink, string flag, bool updateFlag, DateTime updataTime)
            {
                // This builds the same statement as the object overload, from separate arguments.
                // A column added to one overload has to be added to the other as well.
                string sqlStr = string.Format("insert into [columncategory]([parentid],[cate_type],[state],[type],[manage_link],[flag],[update_flag],[updatatime])values({0},{1},{2},{3},'{4}','{5}',{6},@updatatime)", parentId, cateType, state, type, EscapeSql(manageLink), EscapeSql(flag), updateFlag);
                int result;
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr, new OleDbParameter("@updatatime", updataTime.AddTicks(-updataTime.Ticks % TimeSpan.TicksPerSecond)));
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
            /// 修改栏目信息
            /// </summary>
            /// <param name="columnCategory">栏目信息</param>
            /// <returns></returns>
            public  int ModifyColumnCategory(ColumnCategory columnCategory)
            {
                // Every column is rewritten by ID, so the object must carry all its current
                // values. An Id that matches no row changes nothing, and the method returns 0.
                string sqlStr = string.Format("update [columncategory] set [parentid]={0},[cate_type]={1},[state]={2},[type]={3},[manage_link]='{4}',[flag]='{5}',[update_flag]={6},[updatatime]=@updatatime where [ID]={7}", columnCategory.ParentId, columnCategory.CateType, columnCategory.State, columnCategory.Type, EscapeSql(columnCategory.ManageLink), EscapeSql(columnCategory.Flag), columnCategory.UpdateFlag, columnCategory.Id);
                int result;
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr, new OleDbParameter("@updatatime", columnCategory.UpdataTime.AddTicks(-columnCategory.UpdataTime.Ticks % TimeSpan.TicksPerSecond)));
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
            /// 修改栏目信息
            /// </summary>
            /// <returns></returns>
           public   int ModifyColumnCategory(int parentId, int cateType, bool state, int type, string manageLink, string flag, bool updateFlag, DateTime updataTime,int id)
            {
                // The id is the last argument and fills placeholder 7 in the where clause. The
                // argument order must follow the placeholders.
                string sqlStr = string.Format("update [columncategory] set [parentid]={0},[cate_type]={1},[state]={2},[type]={3},[manage_link]='{4}',[flag]='{5}',[update_flag]={6},[updatatime]=@updatatime where [ID]={7}", parentId, cateType, state, type, EscapeSql(manageLink), EscapeSql(flag), updateFlag,id);
                int result;
                try
                {
                    result = DBHelper.ExecuteCommand(sqlStr, new OleDbParameter("@updatatime", updataTime.AddTicks(-updataTime.Ticks % TimeSpan.TicksPerSecond)));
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
            /// 删除栏目
            /// </summary>
            /// <param name="columnCategory">栏目描述</param>
            /// <returns></returns>
           public  int DeleteColumnCategory(ColumnCategory columnCategory)
            {
                int  result;
                // Only Id is read from the object, so an object built from a partial query still
                // deletes the right row as long as its Id was filled.
                string sqlStr = string.Format("delete from [columncategory] where [ID]={0}", columnCategory.Id);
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
            /// 删除栏目
            /// </summary>
            /// <param name="id">栏目ID</param>
            /// <returns></returns>
           public  int DeleteColumnCategory(int id)
            {
                int result;
                string sqlStr = string.Format("delete from [columncategory] where [ID]={0}", id);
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
            /// 根据父ID获得栏目列表
            /// </summary>
            /// <param name="parentId">父Id</param>
            /// <param name="strWhere">要附加到sql语句末尾的筛选条件</param>
            /// <returns>栏目信息列表</returns>
          public   IList<ColumnCategory> GetColumnCategoryByParentId(string parentId, string strWhere)
            {
                try
                {
                    // strWhere is inserted unchanged before the parentid test, so it must be a
                    // complete condition. A null or empty strWhere leaves "where  and", which
                    // fails and comes back as null. ToIdList rejects a non-numeric parentId, and
                    // that also comes back as null.
                    string sqlStr = "select * from [columncategory] where " + strWhere + " and [parentid]=" + ToIdList(parentId) + " order by [ID]";
                    return GetColumnCategoryBySql(sqlStr);
                }
                catch
                {
                    return null;
                }
            }
     

            /// <summary>
            /// 根据栏目ID获得栏目信息
            /// </summary>
            /// <param name="id">栏目Id</param>
            /// <returns></returns>
           public   Jaldenia_Models.ColumnCategory GetColumnCategoryByID(int id)
            {
                string sqlStr = "select * from [columncategory] where [ID]=" + id;
                try
                {
                    // An empty result makes [0] throw, so a missing ID and a database failure both
                    // return null.
                    return GetColumnCategoryBySql(sqlStr)[0];
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// 获得栏目列表
            /// </summary>
            /// <returns></returns>
           public   IList<ColumnCategory> GetColumnCategoryByFlag()
            {
                // Returns only enabled top-level columns, leaving out the three fixed page flags
                // listed in the not-in clause.
                string sqlStr = "select * from [columncategory] where [state]=true and parentid=0 and flag not in('index.html','products-1.html','inquiry.aspx') order by [ID]";
                try
                {
                    return GetColumnCategoryBySql(sqlStr);
                }
                catch (Exception)
                {
                    return null;
                }
            }

          /// <summary>
          /// 获得最大ID栏目ID
          /// </summary>
          /// <returns></returns>
          public   string GetMaxId()
          {
              string sqlStr = "select max([ID]) from [columncategory]";
              try
              {
                  // Any failure, including a scalar that cannot be read, returns "". Callers must
                  // handle an empty string as well as a numeric id.
                  return DBHelper.GetScalar(sqlStr).ToString();
              }
              catch (Exception)
              {
                  return "";
              }
          }
          /// <summary>
            /// 根据flag获得栏目
            /// </summary>
            /// <returns></returns>
            public  ColumnCategory GetColumnCategoryByFlag(string flag)
            {
                // The flag is escaped because it is quoted text. When several rows share a flag,
                // [0] takes the first row returned, and no order is set.
                string sqlStr = "select * from [columncategory] where [flag]='" + EscapeSql(flag) + "'";
                try
                {
                    return GetColumnCategoryBySql(sqlStr)[0];
                }
                catch (Exception)
                {
                    return null;
                }
            }


            /// <summary>
            /// 根据栏目ID获得其Flag
            /// </summary>
            /// <param name="id">栏目ID</param>
            /// <returns></returns>
           public   string GetFlagById(string id)
            {
                try
                {
                    // The id passes through ToIdList, so text that is not numeric throws before
                    // any query runs, and the catch returns "".
                    string sqlStr = "select [flag] from  [columncategory] where [ID]=" + ToIdList(id);
                    return DBHelper.GetScalar(sqlStr).ToString();
                }
                catch (Exception)
                {
                    return "";
                }
            }


            /// <summary>
            /// 根据父ID获得栏目列表
            /// </summary>
            /// <param name="parentId">父Id</param>
        
            /// <returns>栏目信息列表</returns>
          public  IList<ColumnCategory> GetColumnCategoryByParentId(string parentId)
            {
                try
                {
                    // Uses the same enabled-state and excluded-flag filter as the parameterless
                    // GetColumnCategoryByFlag, but for any parent instead of only 0.
                    string sqlStr = "select * from [columncategory] where [state]=true and [parentid]=" + ToIdList(parentId) + " and [flag] not in('index.html','products-1.html','inquiry.aspx') order by [ID]";
                    return GetColumnCategoryBySql(sqlStr);
                }
                catch (Exception )
                {
                       return null;
                }
            }


            /// <summary>
            /// 根据父ID删除栏目信息
            /// </summary>
            /// <param name="pid"></param>
            /// <returns></returns>
          public  int DeleteColumnCategoryByPid(string pid)
            {
                try
                {
                    // Because the ids go into in(...), pid can be a list. For example, "3, 7"
                    // becomes "3,7" and removes the direct children of both. Rows further down the
                    // tree are not touched.
                    string sqlStr = "delete from [columncategory] where [parentid] in(" + ToIdList(pid) + ")";
                    return DBHelper.ExecuteCommand(sqlStr);
                }
                catch (Exception)
                {
                    return -1;
                }
            }
           /// <summary>
            /// 根据栏目ID获得栏目列表
            /// </summary>
            /// <param name="ids"></param>
            /// <returns>栏目列表</returns>
          public   IList<Jaldenia_Models.ColumnCategory> GetColumnCategoryByIds(string ids)
            {
                try
                {
                    // For example, "5, 2,9" becomes "5,2,9", and the rows come back sorted by ID,
                    // not in the order they were given.
                    string sqlStr = "select * from [columncategory] where [ID] in(" + ToIdList(ids) + ") order by [ID]";
                    return GetColumnCategoryBySql(sqlStr);
                }
                catch (Exception)
                {
                    return null;
                }
            }

          /// <summary>
            /// 获得栏目列表
            /// </summary>
            /// <returns></returns>
         public   IList<Jaldenia_Models.ColumnCategory> GetAllColumnCategory()
            {
                // No filter and no ordering, so the row order is whatever the database returns.
                string sqlStr = "select * from columncategory";

                try
                {
                    return GetColumnCategoryBySql(sqlStr);
                }
                catch (Exception)
                {
                    return null;
                }
            }

         /// <summary>
            /// 获得栏目列表
            /// </summary>
            /// <returns></returns>
          public   IList<Jaldenia_Models.ColumnCategory> GetColumnCategoryByWhere(string where)
            {
                string sqlStr = "select * from columncategory";
                // The where text is appended raw and without escaping. A null or empty value
                // returns all rows.
                if (!string.IsNullOrEmpty(where))
                {
                    sqlStr += " where " + where;
                }

                try
                {
                    return GetColumnCategoryBySql(sqlStr);
                }
                catch (Exception)
                {
                    return null;
                }
            }
          /// <summary>
            /// 根据ID查询获得该类以及父类栏目信息
            /// </summary>
            /// <param name="id"></param>
            /// <returns></returns>
          public   IList<Jaldenia_Models.ColumnCategory> GetFatherColumnCategoryById(string id)
          {
              try
              {
                  string sqlStr = "select * from columncategory where [ID]=" + ToIdList(id);
                  IList<Jaldenia_Models.ColumnCategory> result = GetColumnCategoryBySql(sqlStr);
                  // GetColumnCategoryBySql returns a list or throws, so this check always passes.
                  // An unknown id instead fails at result[0] and ends in the catch as null.
                  if (result != null)
                  {
                      if (result[0].ParentId != 0)
                      {
                          // Only element [0] of the recursive result, the direct parent, is
                          // appended, so the list holds at most two items. For example, if 12 has
                          // parent 5 and 5 has parent 1, the result is [12, 5]. If the parent row
                          // is missing, the recursive call returns null, indexing it throws, and
                          // the whole call returns null.
                          result.Add(this.GetFatherColumnCategoryById(result[0].ParentId.ToString())[0]);
                      }
                  }
                  return result;
              }
              catch (Exception)
              {
                  return null;
              }
          }
          /// <summary>
            /// 修改栏目更新标识
            /// </summary>
            /// <returns></returns>
            public  int ModifyColumnCategoryUpdateFlag()
            {
                // Clears update_flag on every row at once and returns the number of rows changed.
                string sqlStr = "update columncategory set update_flag=0";
                try
                {
                    return DBHelper.ExecuteCommand(sqlStr);
                }
                catch (Exception)
                {
                    return -1;
                }
            }

            #endregion

            private static string EscapeSql(string value)
            {
                // Doubling each single quote keeps the text inside its quoted literal, so it's
                // becomes it''s. A null value formats as nothing, which stores an empty string.
                return value == null ? null : value.Replace("'", "''");
            }

            /// <summary>
            /// Turns a comma-separated id string into a list that holds only numbers. For example,
            /// "12, 7" becomes "12,7".
            /// </summary>
            private static string ToIdList(string ids)
            {
                string[] parts = ids.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    // long.Parse throws FormatException for any part that is not a whole number,
                    // including the empty part in "3,". A null ids argument fails at Split. The
                    // callers catch both cases and return null, "" or -1.
                    parts[i] = long.Parse(parts[i].Trim()).ToString();
                }
                return string.Join(",", parts);
            }
        }

    }
}
