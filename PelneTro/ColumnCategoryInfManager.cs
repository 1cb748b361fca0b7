/*
 * Column entries, with their pictures, colour and text-style flags, are created, changed, paged
 * and deleted through an IColumnCategoryInfService that the factory supplies and that every static
 * method reads from one public field. Each write returns true only when the service's integer
 * result is above zero. Several deletes and lists take id strings and pass them on untouched. The
 * two GetColumnInf overloads differ only in whether a page number and page size are forwarded as
 * well.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class ColumnCategoryInfManager
    {
        
          public static IColumnCategoryInfService columnCategoryInfService = JaldeniaAbstractFactory.ChooseFactory().CreateColumnCategoryInfService();
      
          public static bool AddColumnCategoryInf(ColumnCategoryInf columnCategoryInf){
             return columnCategoryInfService.AddColumnCategoryInf(columnCategoryInf)>0;
          
          } 
        /// <summary>
        /// The eleven values are forwarded in this order, so a swapped pair of bools such as isBold
        /// and isItclic still compiles and reaches the service swapped.
        /// </summary>
        public  static bool AddColumnCategoryInf(int columnCategoryId,string picture,string smallPic,string bigPic,bool isColor,string color,bool isUnderLine,bool isBold,bool isItclic,bool updateFlag,DateTime updataTime)
          {
              
                return   columnCategoryInfService.AddColumnCategoryInf(columnCategoryId,picture,smallPic,bigPic,isColor,color,isUnderLine,isBold,isItclic,updateFlag,updataTime)>0;
          }
        
          
          public static bool ModifyColumnCategoryInf(ColumnCategoryInf columnCategoryInf){
              
                 return    columnCategoryInfService.ModifyColumnCategoryInf(columnCategoryInf)>0;
          
          }
          public static bool ModifyColumnCategoryInf(int columnCategoryId,string picture,string smallPic,string bigPic,bool isColor,string color,bool isUnderLine,bool isBold,bool isItclic,bool updateFlag,DateTime updataTime,int id)
          { return columnCategoryInfService.ModifyColumnCategoryInf(columnCategoryId,picture,smallPic,bigPic,isColor,color,isUnderLine,isBold,isItclic,updateFlag,updataTime,id) > 0; 
            }           
          
          public static bool DeleteColumnCategoryInf(ColumnCategoryInf columnCategoryInf){
                return   columnCategoryInfService.DeleteColumnCategoryInf(columnCategoryInf)>0;
            
            }
          /// <summary>
          /// Three string-based deletes reach three different service methods: Delete takes a
          /// single id, DeleteColumnCategoryInf(string) takes a column id, and DeleteAll takes a
          /// set of entry ids, so choosing the wrong one runs a different delete.
          /// </summary>
          public static bool Delete(string id)
          { return columnCategoryInfService.Delete(id) > 0; }

          public static IList<ColumnCategoryInf> GetColumnCategoryInfByColumnid(string columnId)
          { return columnCategoryInfService.GetColumnCategoryInfByColumnid(columnId); }

          public static bool DeleteColumnCategoryInf(string columnId)
          { return columnCategoryInfService.DeleteColumnCategoryInf(columnId) > 0; }
          public static IList<ColumnCategoryInf> GetColumnInf(string columnIds)
          {
              return columnCategoryInfService.GetColumnInf(columnIds);
          }

          public static ColumnCategoryInf GetColumnCategoryInfByID(string id)
          { return columnCategoryInfService.GetColumnCategoryInfByID(id); }

          public static string GetMaxId()
          { return columnCategoryInfService.GetMaxId(); }
          /// <summary>
          /// currentPage and rowPage are forwarded unchecked, so zero or negative values reach the
          /// service as they are.
          /// </summary>
          public static IList<ColumnCategoryInf> GetColumnInf(string columnIds, int currentPage, int rowPage)
          {
              return columnCategoryInfService.GetColumnInf(columnIds, currentPage, rowPage);
          }
          public static IList<ColumnCategoryInf> GetSearch(string infIds, int currentPage, int rowPage)
          {
              return columnCategoryInfService.GetSearch(infIds, currentPage, rowPage);
          }

          public static bool DeleteAll(string infIds)
          { return columnCategoryInfService.DeleteAll(infIds) > 0; }

          public static IList<ColumnCategoryInf> GetAllColumnCategoryInf()
          {
              return columnCategoryInfService.GetAllColumnCategoryInf();
          }

          /// <summary>
          /// The where text is handed to the service unchanged.
          /// </summary>
          public static IList<ColumnCategoryInf> GetColumnCategoryInfByWhere(string where)
          {
              return columnCategoryInfService.GetColumnCategoryInfByWhere(where);
          }

          public static IList<ColumnCategoryInf> GetPageColumnCategoryInfByColumnId(string columnId, int page, int size)
          { return columnCategoryInfService.GetPageColumnCategoryInfByColumnId(columnId, page, size); }
          //修改信息的更新FLAG
          public static int ModifyColumnCategoryInfUpdateFlag()
          {
              // Unlike the write methods above, this returns the service's integer result as it is
              // instead of turning it into a bool.
              return columnCategoryInfService.ModifyColumnCategoryInfUpdateFlag();
          }
    }
}
