/*
 * Reads the site configuration through ConfigManager and exposes the skin and company name. It
 * sets or clears the config's UpdateFlag by fetching the config, changing the flag and writing it
 * back.
 */
using System;
using PelneTro;
using Jaldenia_Models;

/// <summary>
/// 网站配置操作
/// </summary>
public class WebConfig
{
    public WebConfig()
    {
    }


    #region 获取网站配置属性
    /// <summary>
    /// 获得网站配置信息
    /// </summary>
    public static Config config
    {
        get
        {
            // Each access calls ConfigManager.GetConfig again, and nothing is cached here.
            return ConfigManager.GetConfig();
        }
    }
    #endregion

    #region 获取Html模版名称
    public static string GetSkin()
    {
        // Falls back to blue_2010 when there is no config or when Skin is an empty string.
        if (config != null)
        {
            if (config.Skin != "")
            {
                return config.Skin;
            }
            return "blue_2010";
        }
        return "blue_2010";
    }
    #endregion

    #region 公司名称 -获得网站公司名称
    /// <summary>
    /// 公司名称
    /// </summary>
    public static string GetCompanyName()
    {
        return config.CompanyName;
    }
    #endregion

    #region 修改网站配置信息
    /// <summary>
    /// 修改网站参数信息，仅作修改UpdateFlag字段标识更新
    /// </summary>
    public static Boolean ModifyConfig()
    {
        // Setting the flag to true marks the site as changed; ModifyConfigFalse, called from
        // make_html.Updateflag, sets it back to false.
        Config config = ConfigManager.GetConfig();
        config.UpdateFlag = true;
        return ConfigManager.ModifyConfig(config);
    }
    #endregion

    #region 更新配置信息FLAG - ModifyConfigFalse()
    /// <summary>
    /// 更新配置信息FLAG
    /// </summary>
    /// <returns>成功返回True，否则返回False</returns>
    public static Boolean ModifyConfigFalse()
    {
        Config config = ConfigManager.GetConfig();
        config.UpdateFlag = false;
        return ConfigManager.ModifyConfig(config);
    }
    #endregion
}
