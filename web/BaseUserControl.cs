using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using Jaldenia_Models;
using PelneTro;

/// <summary>
/// 前台用户控件基类：与 BasePage 使用相同的当前语言、地址和公司信息
/// </summary>
public class BaseUserControl : System.Web.UI.UserControl
{
    /// <summary>
    /// 清除缓存数据（控件本身不缓存，语言提示文件缓存由 BasePage 清除）
    /// </summary>
    public static void ClearData()
    {
        BasePage.ClearData();
    }

    /// <summary>
    /// 当前语言的网站主路径（末尾没有 /）
    /// </summary>
    protected string Baseurl
    {
        get { return BasePage.GetBaseurl(); }
    }

    /// <summary>
    /// 网站配置（与页面的 config 相同，每次请求只读一次）
    /// </summary>
    protected Config config
    {
        get { return BasePage.CurrentConfig; }
    }

    /// <summary>
    /// 网站根地址（末尾没有 /）
    /// </summary>
    protected string SiteRoot
    {
        get { return BasePage.SiteRoot; }
    }

    /// <summary>
    /// 当前语言的提示信息（与页面的 Language_xml 相同）
    /// </summary>
    protected XmlDocument Language_xml
    {
        get { return BasePage.LanguageXml(); }
    }

    /// <summary>
    /// 当前语言
    /// </summary>
    protected Language language
    {
        get { return BasePage.CurrentLanguage; }
    }

    /// <summary>
    /// 公司信息：company 和 companyDesc，不返回 null
    /// </summary>
    protected Hashtable GetCompany()
    {
        return BasePage.Company();
    }

    /// <summary>
    /// 当前语言排在第一位的联系人，可能为 null
    /// </summary>
    protected LinkMan GetLinkMan()
    {
        return LinkManManager.GetTopLinkMan(language.Id.ToString());
    }

    /// <summary>
    /// 当前语言的标签
    /// </summary>
    protected IList<TagList> GetAllTagList()
    {
        return TagListManager.GetTagListByLanguageId(language.Id.ToString());
    }

    /// <summary>
    /// 品牌：brandDesc（当前语言）和对应顺序的 brand
    /// </summary>
    protected Hashtable GetProductBrandDesc()
    {
        List<ProductBrand> brands = new List<ProductBrand>();
        List<ProductBrandDesc> descs = new List<ProductBrandDesc>();
        IList<ProductBrandDesc> list = ProductBrandDescManager.GetBrandDescByLanguageId(language.Id);
        if (list != null)
        {
            foreach (ProductBrandDesc desc in list)
            {
                ProductBrand brand = ProductBrandManager.GetProductBrandById(desc.BrandId.ToString());
                if (brand != null)
                {
                    brands.Add(brand);
                    descs.Add(desc);
                }
            }
        }
        Hashtable table = new Hashtable();
        table["brand"] = brands;
        table["brandDesc"] = descs;
        return table;
    }

    /// <summary>
    /// 左侧子栏目 HTML（li 项）：所在顶级栏目的子栏目，当前栏目加 class="current"
    /// </summary>
    protected string GetLeftChildColumnCategory(string columnId)
    {
        return BasePage.GetColumnItems(BasePage.GetTopColumnId(columnId), columnId);
    }

    /// <summary>
    /// 产品分类树 HTML（嵌套 ul）
    /// </summary>
    protected string GetFatherCategory()
    {
        return BasePage.GetCategoryTree("0");
    }

    /// <summary>
    /// 主导航 HTML（li 项），columnId 为当前顶级栏目
    /// </summary>
    protected string GetColumnCategory(string columnId)
    {
        return BasePage.GetColumnItems("0", columnId);
    }
}
