/*
 * Reads and writes product_brand_desc rows (brand, language, name, order number) through DBHelper.
 * Every read goes through GetProductBrandDescBySql, which maps rows field by field and returns
 * null on any error. Id arguments given as strings pass through ToIdList before being joined into
 * the SQL text, while inserts and updates use typed SqlParameters. Each public method catches its
 * own exceptions and signals failure with null, -1 or 0 rather than throwing.
 */
using System;
using System.Collections.Generic;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data.SqlClient;
using System.Data;

namespace ValdeVio
{
    namespace Mssql
    {
     /// <summary>
     /// The class has no fields, so its methods share no state between calls.
     /// </summary>
     public   class ProductBrandDescService:IProductBrandDescService
        {


            #region IProductBrandDescService 成员

            /// <summary>
            /// 获得品牌描述列表
            /// </summary>
            /// <param name="sqlStr">sql语句</param>
            /// <returns></returns>
          public   IList<Jaldenia_Models.ProductBrandDesc> GetProductBrandDescBySql(string sqlStr)
                {
                   // The list is created before the query runs, so a null table or a table with no
                   // rows returns it empty rather than null.
                   IList<Jaldenia_Models.ProductBrandDesc> list = new List<Jaldenia_Models.ProductBrandDesc>();
               
                    try
                    {
                        // No parameters are bound here; callers put their values directly into
                        // sqlStr.
                        DataTable dt = DBHelper.GetDataSet(sqlStr);                    
                       
                       if(dt!=null&&dt.Rows.Count>0)
                          foreach (DataRow row in dt.Rows)
                           { 
                                Jaldenia_Models.ProductBrandDesc model = new Jaldenia_Models.ProductBrandDesc();
                                try
                                {
                                    // Convert.ToInt16 only accepts values from -32768 to 32767.
                                    // For example, an ID of 40000 throws OverflowException, which
                                    // is swallowed, and the property keeps its default. The same
                                    // applies to languageid, brandid and ordernumber.
                                    model.Id = Convert.ToInt16(row["ID"]);
                                }
                                catch { }
                                try
                                {
                                    model.LanguageId= Convert.ToInt16(row["languageid"]);
                                }
                                catch { }
                                try
                                {
                                    model.BrandId = Convert.ToInt16(row["brandid"]);
                                }
                                catch { }
                                 try
                                {
                                     model.Name = row["name"].ToString();
                                }
                                catch { }
                                  try
                                {
                                    model.OrderNumber= Convert.ToInt16(row["ordernumber"]);
                                }
                                catch { }

                                // The row is added even if every field failed to convert.
                                list.Add(model);
                      
                           }
                      
                        return list;
                    }
                    catch (Exception)
                    {
                        // Any failure in the query or the loop gives null, which is distinct from
                        // the empty list returned when nothing matches.
                        return null;
                    }
               
                }


            /// <summary>
            /// 获得品牌信息
            /// </summary>
            /// <param name="id">ID</param>
            /// <returns></returns>
          public   Jaldenia_Models.ProductBrandDesc GetProductBrandDescById(string id)
          {
              try
              {
                  // ToIdList turns " 7 " into "7". A null or non-numeric id throws before the
                  // query runs and ends in the catch, which returns null.
                  string sqlStr = "select * from [product_brand_desc] where [ID]=" + ToIdList(id);
                  // A missing row makes [0] throw, and so does a null list from the reader; both
                  // end as null.
                  return this.GetProductBrandDescBySql(sqlStr)[0];
              }
              catch (Exception)
              {
                  return null;
              }
          }

          /// <summary>
          /// 添加产品品牌描述信息
          /// </summary>
          /// <param name="productBrandDesc">产品品牌信息</param>
          /// <returns></returns>
          public int AddProductBrandDesc(Jaldenia_Models.ProductBrandDesc productBrandDesc)
          {
              try
              {
                  string sqlStr = "insert into [product_brand_desc]([brandid],[languageid],[name],[ordernumber])values(@brandid,@languageid,@name,@ordernumber)";

                  // Each parameter is created with an explicit SqlDbType and then given its value
                  // by index, so the array order must match these assignments.
                  SqlParameter[] paras ={
                                            new SqlParameter("@brandid",SqlDbType.Int),
                                            new SqlParameter("@languageid",SqlDbType.Int),
                                            new SqlParameter("@name",SqlDbType.VarChar),
                                            new SqlParameter("@ordernumber",SqlDbType.Int)
                                        };
                  paras[0].Value = productBrandDesc.BrandId;
                  paras[1].Value = productBrandDesc.LanguageId;
                  paras[2].Value =productBrandDesc.Name;
                  paras[3].Value =productBrandDesc.OrderNumber;
                  // Returns what DBHelper.ExecuteCommand reports; any exception becomes -1.
                  return  DBHelper.ExecuteCommand(sqlStr,paras);
              }
              catch
              {
                  return -1;
              }
          }



          /// <summary>
          /// 修改产品品牌描述信息
          /// </summary>
          /// <param name="productBrandDesc">产品品牌信息</param>
          /// <returns></returns>
         public int ModifyProductBrandDesc(Jaldenia_Models.ProductBrandDesc productBrandDesc)
          {
              try
              {
                  string sqlStr = "update [product_brand_desc] set [brandid]=@brandid,[languageid]=@languageid,[name]=@name,[ordernumber]=@ordernumber where [ID]=@ID";
                  // @ID comes last and is used only in the WHERE clause; paras[4] takes the
                  // entity's Id.
                  SqlParameter[] paras ={
                                            new SqlParameter("@brandid",SqlDbType.Int),
                                            new SqlParameter("@languageid",SqlDbType.Int),
                                            new SqlParameter("@name",SqlDbType.VarChar),
                                            new SqlParameter("@ordernumber",SqlDbType.Int),
                                            new SqlParameter("@ID",SqlDbType.Int)
                                        };
                  paras[0].Value = productBrandDesc.BrandId;
                  paras[1].Value =productBrandDesc.LanguageId;
                  paras[2].Value = productBrandDesc.Name;
                  paras[3].Value = productBrandDesc.OrderNumber;
                  paras[4].Value = productBrandDesc.Id;

                      // Returns the count from DBHelper.ExecuteCommand, or -1 if the update
                      // throws.
                      return DBHelper.ExecuteCommand(sqlStr, paras);
              }
              catch (Exception)
              {
                  return -1;
              }
             
          }



          /// <summary>
          /// 删除产品品牌描述信息
          /// </summary>
          /// <param name="ids">产品品牌描述IDS</param>
          /// <returns></returns>
         public int DeleteProductBrandDesc(string ids)
          {
              try
              {
                  // ids is a comma-separated list. For example, " 3, 7" becomes "in (3,7)". An
                  // empty string or an item such as "x" makes ToIdList throw, so nothing is
                  // deleted and the method returns -1.
                  string sqlStr = "delete from [product_brand_desc] where [ID] in (" + ToIdList(ids) + ")";
                  return DBHelper.ExecuteCommand(sqlStr);
              }
              catch (Exception)
              {
                  return -1;
              }
          }     
          
          /// <summary>
            /// 根据品牌ID以及语言ID获得品牌描述
            /// </summary>
            /// <param name="bid">品牌ID</param>
            /// <param name="languageId">语言ID</param>
            /// <returns></returns>
            public  Jaldenia_Models.ProductBrandDesc GetBrandDescByBidAndLanguageId(string bid, string languageId)
            {
                try
                {
                    // Both arguments go through ToIdList, so a non-numeric brand or language id
                    // ends in the catch and returns null.
                    string sqlStr = "select * from [product_brand_desc] where [brandid]=" + ToIdList(bid) + " and [languageid]=" + ToIdList(languageId);
                    // Only the first matching row is returned; no match gives null.
                    return GetProductBrandDescBySql(sqlStr)[0];
                }
                catch(Exception)
                {
                    return null;
                }
  
        }

            /// <summary>
            /// Returns the highest ordernumber in the table, or 0 when it cannot be read.
            /// </summary>
            public  int GetMaxOrderNumber()
            {
                string sqlStr = "select max(ordernumber) from [product_brand_desc]";
                try
                {
                   object result= DBHelper.GetScalar(sqlStr);
                   // A null result becomes "0", which converts to 0. A DBNull value, or a maximum
                   // above 32767, makes Convert.ToInt16 throw, and the catch below returns 0.
                   return Convert.ToInt16(result == null ? "0" : result); 
                }
                catch (Exception)
                {
                    return 0;
                }

            }

            /// <summary>
            /// 根据语言ID获得品牌描述列表
            /// </summary>
            /// <param name="languageId">语言ID</param>
            /// <returns></returns>
            public   IList<Jaldenia_Models.ProductBrandDesc> GetBrandDescByLanguageId(int languageId)
            {
                // languageId is an int, so joining it into the SQL text adds only digits; the rows
                // come back with the highest order number first.
                string sqlStr = "select * from [product_brand_desc] where [languageid]=" + languageId + " order by ordernumber desc";
                try
                {
                    return this.GetProductBrandDescBySql(sqlStr);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// 根据品牌ID删除品牌描述
            /// </summary>
            /// <param name="brandId">品牌Id</param>
            /// <returns></returns>
           public  int DeleteBrandDescByBrandId(string brandId)
            {
                try
                {
                   // A non-numeric brandId throws inside ToIdList before the delete runs, and the
                   // method returns -1.
                   string sqlStr = "delete from [product_brand_desc] where [brandid]=" + ToIdList(brandId);
                   // The affected-row count is converted with Convert.ToInt16, so a count above
                   // 32767 throws and also returns -1.
                   return Convert.ToInt16(DBHelper.ExecuteCommand(sqlStr));
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        #endregion

            /// <summary>
            /// Splits on commas, trims each item, parses it as a long and joins the results again;
            /// for example "  12 , 034" becomes "12,34". The output therefore holds only digits,
            /// minus signs and commas. A null input, an empty item or a non-numeric item throws,
            /// and each caller turns that exception into its failure value.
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
