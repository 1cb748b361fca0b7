/*
 * Forwards add, modify, delete and lookup calls for category description records to one shared
 * service, and turns the integer results of the write calls into booleans. The service comes from
 * JaldeniaAbstractFactory and is stored in the public static columnCategoryInfDescService field
 * when the class is first used; every method reads that field on each call. No method validates
 * input or catches exceptions, so nulls and service errors pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;


namespace PelneTro
{
    /// <summary>
    /// ColumnCategoryInfDesc管理逻辑处理类
    /// </summary>
    public class ColumnCategoryInfDescManager
    {
        //IColumnCategoryInfDescService接口的初始化对象的创建
        public static IColumnCategoryInfDescService columnCategoryInfDescService = JaldeniaAbstractFactory.ChooseFactory().CreateColumnCategoryInfDescService();

        /// <summary>
        /// 添加稿件分类描述数据对象实例到数据库中
        /// </summary> 
        /// <param name="columnCategoryInfDesc">稿件分类描述数据对象的实例</param>
        /// <returns>添加成功返回True/失败返回False</returns>
        public static bool AddColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            // A service result of 1 or more gives true; 0 or any negative value gives false, so
            // the caller cannot tell those non-positive results apart.
            return columnCategoryInfDescService.AddColumnCategoryInfDesc(columnCategoryInfDesc) > 0 ? true : false;
        }

        /// <summary>
        /// 根据各字段值，添加稿件分类描述数据到数据库中
        /// </summary>
        /// <returns>添加成功返回True/失败返回False</returns>
        public static bool AddColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber)
        {
            // Arguments go through in the same order, so swapping two parameters of the same type,
            // such as title and summary, still compiles but stores the wrong values.
            return columnCategoryInfDescService.AddColumnCategoryInfDesc(columnCategoryInfId, title, languageId, summary, description, titleMark, keywordsMark, descriptionMark, updataTime, orderNumber) > 0 ? true : false;
        }

        /// <summary>
        /// 根据稿件分类描述的Id，将稿件分类描述数据对象实例修改到数据库中
        /// </summary>
        /// <param name="columnCategoryInfDesc">稿件分类描述数据对象的实例</param>
        /// <returns>修改成功返回True/失败返回False</returns>
        public static bool ModifyColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            // The record to change is identified by the object itself; a result of 1 gives true, 0
            // gives false.
            return columnCategoryInfDescService.ModifyColumnCategoryInfDesc(columnCategoryInfDesc) > 0 ? true : false;
        }

        /// <summary>
        /// 根据稿件分类描述的Id，将各字段值修改到数据库中
        /// </summary>
        /// <param name="id">稿件分类描述的Id</param>
        /// <returns>修改成功返回True/失败返回False</returns>
        public static bool ModifyColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber, int id)
        {
            // Here the id comes last, after the ten field values, not alone as in the delete
            // overload.
            return columnCategoryInfDescService.ModifyColumnCategoryInfDesc(columnCategoryInfId, title, languageId, summary, description, titleMark, keywordsMark, descriptionMark, updataTime, orderNumber, id) > 0 ? true : false;
        }

        /// <summary>
        /// 根据稿件分类描述的Id，将稿件分类描述数据对象实例从数据库中删除
        /// </summary>
        /// <param name="columnCategoryInfDesc">稿件分类描述数据对象的实例</param>
        /// <returns>删除成功返回True/失败返回False</returns>
        public static bool DeleteColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            // An exception thrown by the service is not caught, so it reaches the caller instead
            // of becoming false.
            return columnCategoryInfDescService.DeleteColumnCategoryInfDesc(columnCategoryInfDesc) > 0 ? true : false;
        }

        /// <summary>
        /// 根据稿件分类描述的Id，将稿件分类描述数据对象实例从数据库中删除
        /// </summary>
        /// <param name="id">稿件分类描述的Id</param>
        /// <returns>删除成功返回True/失败返回False</returns>
        public static bool DeleteColumnCategoryInfDesc(int id)
        {
            // A call with 5 binds to this overload, while a call with "5" binds to the string
            // overload below.
            return columnCategoryInfDescService.DeleteColumnCategoryInfDesc(id) > 0 ? true : false;
        }


        /// <summary>
        /// 根据Id字符串列表，将稿件分类描述数据从数据库中删除
        /// </summary>
        /// <param name="columnIds">Id字符串列表</param>
        /// <returns>删除成功返回True/失败返回False</returns>
        public static bool DeleteColumnCategoryInfDesc(string columnIds)
        {
            // The id list string is handed over as is, and the service decides its format; a
            // positive result such as 3 still becomes just true.
            return columnCategoryInfDescService.DeleteColumnCategoryInfDesc(columnIds) > 0 ? true : false;
        }


        /// <summary>
        /// 根据语言Id和信息Id获取稿件分类描述
        /// </summary>
        /// <param name="languageId">语言Id</param>
        /// <param name="infId">信息Id</param>
        /// <returns>稿件分类描述数据对象实例</returns>
        public static ColumnCategoryInfDesc GetColumnCategoryInfDescByLanguageIdAndInfId(string languageId, string infId)
        {
            // Both ids are strings here, although the add and modify methods take languageId as an
            // int; a null from the service is returned unchanged.
            return columnCategoryInfDescService.GetColumnCategoryInfDescByLanguageIdAndInfId(languageId, infId);
        }

        /// <summary>
        /// 根据稿件分类标题以及语言Id获取列表
        /// </summary>
        /// <param name="title">分类标题</param>
        /// <param name="languageId">语言Id</param>
        /// <returns>稿件分类描述数据对象集合</returns>
        public static IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySearch(string title,string languageId)
        {
            return columnCategoryInfDescService.GetColumnCategoryInfDescBySearch(title, languageId);
        }

        /// <summary>
        /// 获取自定义栏目管理
        /// </summary>
        /// <returns>稿件分类描述数据对象集合</returns>
        public static IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescWithoutSeo()
        {
            return columnCategoryInfDescService.GetColumnCategoryInfDescWithoutSeo();
        }

        /// <summary>
        /// 根据InfId的字符串数组，将稿件分类描述数据对象实例从数据库中返回
        /// </summary>
        /// <param name="infIds">InfId的字符串数组</param>
        /// <param name="count">数据长度</param>
        /// <param name="languageId">语言ID</param>
        /// <returns>返回稿件分类描述数据对象实例</returns>
        public static IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescByInfIds(string infIds, int count, string languageId)
        {
            // count goes to the service unchanged, with no check for zero or negative values.
            return columnCategoryInfDescService.GetColumnCategoryInfDescByInfIds(infIds, count, languageId);
        }

        /// <summary>
        /// 分页的所有数据方法
        /// </summary>
        /// <param name="infIds">InfId的字符串数组</param>
        /// <param name="languageId">语言ID</param>
        /// <param name="page">当前页面</param>
        /// <param name="size">页面显示个数</param>
        /// <returns>返回数据对象的集合</returns>
        public static IList<ColumnCategoryInfDesc> GetPageColumnCategoryInfDescByInfIds(string infIds, string languageId,int page, int size)
        {
            // page and size are passed through without checks, so the page numbering convention is
            // set by the service.
            return columnCategoryInfDescService.GetPageColumnCategoryInfDescByInfIds(infIds, languageId, page, size);
        }
    }
}
