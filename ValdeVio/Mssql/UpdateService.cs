/*
 * Upgrades an older SQL Server schema in place: for each missing table it runs the stored create
 * statement, then adds product.brandid if it is absent. Existence is tested by Answers, which runs
 * a zero-row probe and treats any failure as missing. Steps run one by one without a transaction,
 * so a failure returns false and keeps the earlier steps.
 */
using System;
using Jaldenia_IDAL;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 升级：把上一版（V3）安装的 SQL Server 数据库补成当前结构（step/jaldenia4.sql）。
    /// 上一版没有品牌和标签功能：安装程序给管理员的权限表以 database_manage 之后追加的
    /// tag_manage、brand_manage 结尾（StepService.CreateUser），ModifyProduct 的 brandId 参数排在 id 之后、
    /// brandid 列在 update 语句末尾（ProductService.ModifyProduct），这三张表也是少数没有 updatatime 列的表。
    /// 所以补上 product_brand、product_brand_desc、taglist 三张表和 product.brandid 列；
    /// 已有的表和列不动，在当前结构的数据库上再次运行也成功。
    /// </summary>
    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// 上一版缺少的表：表名与建表语句（同 jaldenia4.sql）
        /// </summary>
        private static readonly string[,] tables = {
            { "product_brand", "create table [product_brand] ([ID] int identity(1,1) primary key, [logo] nvarchar(255) default '', [update_flag] bit default 0)" },
            { "product_brand_desc", "create table [product_brand_desc] ([ID] int identity(1,1) primary key, [brandid] int null, [languageid] int null, [name] nvarchar(100) null, [ordernumber] int null)" },
            { "taglist", "create table [taglist] ([ID] int identity(1,1) primary key, [languageid] int default 0, [name] nvarchar(100) default '', [ordernumber] int default 0, [url] nvarchar(255) default '')" }
        };

        /// <summary>
        /// 数据库升级
        /// </summary>
        /// <returns>全部语句成功为 true</returns>
        public bool Update()
        {
            try
            {
                // GetLength(0) is the row count of tables; column 0 holds the name and column 1
                // the create statement.
                for (int i = 0; i < tables.GetLength(0); i++)
                {
                    // where 1=0 reads no rows but still fails if the table is missing.
                    if (!Answers("select count(*) from [" + tables[i, 0] + "] where 1=0"))
                    {
                        DBHelper.ExecuteCommand(tables[i, 1]);
                    }
                }
                // If product itself is missing, the probe fails, the alter throws and Update
                // returns false.
                if (!Answers("select [brandid] from [product] where 1=0"))
                {
                    DBHelper.ExecuteCommand("alter table [product] add [brandid] int default 0");
                    // 新加列在已有行上为 null，按默认值 0（无品牌）补上
                    DBHelper.ExecuteCommand("update [product] set [brandid]=0 where [brandid] is null");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 查询能否执行（表或列存在）
        /// </summary>
        private static bool Answers(string sqlStr)
        {
            try
            {
                // Any error counts as absent, not only a missing table or column.
                DBHelper.GetScalar(sqlStr);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
