// Stand-in for the URLRewriter HTTP module (the MSDN "URL Rewriting in ASP.NET" URLRewriter.dll),
// which the site expects but the repo does not contain. It applies the rules the office writes
// into web.config (/configuration/RewriterConfig/Rules/RewriterRule with LookFor and SendTo):
// the first rule whose LookFor regex matches the whole app-relative path rewrites the request to
// its SendTo ("~/" is the application root, $n are the regex groups).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace URLRewriter
{
    /// <summary>
    /// 一条重写规则
    /// </summary>
    public class RewriterRule
    {
        public string LookFor { get; set; }
        public string SendTo { get; set; }
    }

    /// <summary>
    /// RewriterConfig 配置节处理程序：读出 Rules 下的全部规则（按顺序）
    /// </summary>
    public class RewriterConfigSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            List<RewriterRule> rules = new List<RewriterRule>();
            foreach (XmlNode node in section.SelectNodes("Rules/RewriterRule"))
            {
                XmlNode lookFor = node.SelectSingleNode("LookFor");
                XmlNode sendTo = node.SelectSingleNode("SendTo");
                if (lookFor != null && sendTo != null)
                {
                    RewriterRule rule = new RewriterRule();
                    rule.LookFor = lookFor.InnerText;
                    rule.SendTo = sendTo.InnerText;
                    rules.Add(rule);
                }
            }
            return rules;
        }
    }

    /// <summary>
    /// 按 RewriterConfig 规则重写请求地址的 HTTP 模块
    /// </summary>
    public class ModuleRewriter : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.BeginRequest += new EventHandler(Rewrite);
        }

        public void Dispose()
        {
        }

        private void Rewrite(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            List<RewriterRule> rules = ConfigurationManager.GetSection("RewriterConfig") as List<RewriterRule>;
            if (rules == null)
            {
                return;
            }
            string appPath = context.Request.ApplicationPath;
            string path = context.Request.Path;
            foreach (RewriterRule rule in rules)
            {
                Regex regex = new Regex("^" + ResolveUrl(appPath, rule.LookFor) + "$", RegexOptions.IgnoreCase);
                if (regex.IsMatch(path))
                {
                    string sendTo = ResolveUrl(appPath, regex.Replace(path, rule.SendTo));
                    int query = sendTo.IndexOf('?');
                    if (query >= 0)
                    {
                        context.RewritePath(sendTo.Substring(0, query), string.Empty, sendTo.Substring(query + 1));
                    }
                    else
                    {
                        context.RewritePath(sendTo);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// "~/" 换成应用程序根路径
        /// </summary>
        private static string ResolveUrl(string appPath, string url)
        {
            if (url.StartsWith("~/"))
            {
                return (appPath.Length > 1 ? appPath : "") + url.Substring(1);
            }
            return url;
        }
    }
}
