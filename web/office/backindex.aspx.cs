/*
 * Builds the back-office dashboard shown after login. Page_Load sends requests that fail the
 * use_id cookie login check back to index.aspx with a script redirect and ends the response. On
 * the first request it sets nowTime to a Chinese date and weekday line, and Product and Inquiry
 * append HTML table rows with product and inquiry counts to proCount and inqCount. LoadContent
 * then splices the username cookie, nowTime, inqCount and proCount into one large HTML string for
 * the right-hand area, so it gives full panels only after Page_Load has filled those fields in the
 * same request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
public partial class office_backindex : System.Web.UI.Page
{
    protected string verTime;
    /// <summary>
    /// HTML rows for the inquiry panel, appended by Inquiry; the field starts null, and string
    /// concatenation treats null as empty, so the first += works.
    /// </summary>
    protected string inqCount;
    /// <summary>
    /// HTML rows for the product panel, appended by Product in the same way as inqCount.
    /// </summary>
    protected string proCount;
    /// <summary>
    /// Greeting with the current date and weekday, set on the first request and placed in the
    /// header by LoadContent.
    /// </summary>
    protected string nowTime;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check runs on every request, postbacks included, before any field is filled.
        if (!Common.IsLogin(Request.Cookies["use_id"]))
        {
            Response.Write("<script>window.location='index.aspx'</script>");
            // Response.End aborts the rest of the request, so no dashboard markup is sent after
            // the redirect script.
            Response.End();
            return;
        }
        if (!IsPostBack)
        {
            // In the custom format, yyyy, MM and dd become the year, two-digit month and two-digit
            // day, and the Chinese characters are copied literally; &nbsp; entities space out the
            // weekday and the trailing smiley.
            nowTime = System.DateTime.Now.ToString("今天是yyyy年MM月dd日") + "&nbsp;" + GetWeek() + "&nbsp;:-)";
            // Fields are per request, so the counts are queried again on each first load; on
            // postbacks they stay null and LoadContent renders the panels without count rows.
            Product();
            Inquiry();
        }
    }

    private string GetWeek()
    {
        // DayOfWeek.ToString gives the English enum name regardless of the server culture, so
        // matching lower-cased English names gives the same Chinese weekday label on any locale.
        string week = System.DateTime.Now.DayOfWeek.ToString();
        switch (week.ToLower())
        {
            case "monday":
                return "星期一";
            case "tuesday":
                return "星期二";
            case "wednesday":
                return "星期三";
            case "thursday":
                return "星期四";
            case "friday":
                return "星期五";
            case "saturday":
                return "星期六";
            case "sunday":
                return "星期天";
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns the whole right-hand dashboard as one HTML string: a header with the username cookie
    /// value and nowTime, the inquiry and product count panels, a traffic panel whose range select
    /// calls getSalesChart on change, and a newcomer guide. It reads
    /// Request.Cookies["username"].Value, so it expects that cookie on the request.
    /// </summary>
    protected string LoadContent()
    {
        return @"<div class=""BodyRight""><div class=""RightTop""><table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0""><tr><td width=""100%"" height=""44"" class=""welcome"">
            <table border=""0"" cellspacing=""0"" cellpadding=""0""><tr><td style=""padding-left:20px;""><table border=""0"" cellspacing=""0"" cellpadding=""0"" class=""RightTop""><tr><td><h1 style=""float:left;"">"
                      + Request.Cookies["username"].Value + @"</h1><span id=""date"" style=""float:left;margin-top:1px;font-size:14px;""></span><span style=""float:left;font-size:14px;padding-right:50px;"">&nbsp;" + nowTime + @"</span>系统更新日期：2011年2月20日</td></tr>
            </table>
        </td></tr></table></td></tr></table></div><div class=""Clear""></div><div class=""HomeTile"">
	<table width=""750"" border=""0"" cellpadding=""0"" cellspacing=""0""><tr><td width=""493"" valign=""top"">
		<table width=""493"" border=""0"" cellspacing=""0"" cellpadding=""0"">
			<tr>
				<td width=""242"" valign=""top"" class=""line"">
					<table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0"">
						<tr>
							<td height=""25"" class=""h1title""><h1>客户咨询信息</h1></td>
						</tr>
						" + inqCount + @"
						
					</table>
				</td>
				<td width=""5"">&nbsp;</td>
				<td width=""242"" valign=""top"" class=""line"">
					<table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0"">
						<tr>
							<td height=""25"" class=""h1title""><h1>产品统计信息</h1></td>
						</tr>
						" + proCount + @"
					</table>
				</td>
			</tr>
		</table>
		<table border=""0"" cellpadding=""0"" cellspacing=""0"" width=""492"">
			<tr>
				<td>
					<div class=""flow"">
						<div class=""flow_title"">
							<div class=""flow_title1 left"">流量统计信息&nbsp;(<b class='greenfont'><a href='statistics.aspx?action=list'>关键词统计</a></b>)&nbsp;(<b class='redfont'><a href='onekey_optimize.aspx?action=start'>一键优化</a></b>)</div>
							<div class=""flow_title2 right""><b>范围选择</b>
								<select id=""range"" onchange=""getSalesChart(this.value)"" style=""margin: 2px 3px 0 0;"">
								<option value=""day"">按天</option>
								<option value=""week"">按周</option>
								<option value=""month"" selected=""selected"">按月</option>
								<option value=""year"">按年</option>
								</select>
							</div>
						</div>
						<div style=""font-family: Arial, Helvetica, sans-serif;font-size: 12px;"">
						<div id=""report"" style=""width:450px; height:150px;text-align:center;margin-left:20px;padding-top:5px; padding-bottom:5px;""></div>
						</div>
					</div>
				</td>
			</tr>
		</table>
		<table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0"">
		<tr>
		<td height=""10""></td>
		</tr>
		<tr>
		<td>
		<table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0"">
		<tr>
		<td width=""87%"" style=""line-height:20px;"">&nbsp;&nbsp;全国服务热线：<strong>400-000-0000</strong>您有任何关于我们服务的<a href=""mailto:service@vendor.example"">意见或建议</a>,请随时联系我们<br /></td>
		</tr>
		</table>
		</td>
		</tr>
		</table>
		</td>
	<td width=""5""></td>
	<td width=""251"" valign=""top"">
	<table border=""0"" cellpadding=""0"" cellspacing=""0"" width=""250"">
			<tr>
				<td>
					<div class=""rrow"">
						<div id=""login"" class=""login"">
							<h2>新手向导</h2>
							<ul>
								<li id=""btype1"" class=""hoverli""><span class=""yhzc"" id=""yhzc"" href=""setting.aspx"" title=""后台介绍"">后台介绍</span><span class=""hysj"" href="""" title=""网站设置"">网站设置</span>
								<div class=""block"" style=""background:url(images/step1.gif) 73px 15px no-repeat; *padding:5px 10px; line-height:16px; padding-right:118px;"">本系统后台分为三大版块：<br /> <b>头部导航：</b><br />导航菜单与前台导航菜单相对应，这里统称为栏目。<br /><b>左侧栏目：</b><br />辅助栏目，主要为系统加强管理。<br /><b>右侧主要区域：</b><br />添加内容的主要操作区域。<br /></div>
									<div><b>第一步：</b><a href=""setting.aspx"">网站设置</a>是您使用NITC效益型平台的开始。<br />
									<img src=""images/step2.gif"" alt="""" style=""margin:5px 0;"" />
									<br /><b>基本设置：</b>修改首页地址及网站基本参数。<br /><b>图片设置：</b>修改添加的图片大小或水印。<br /><b>邮件设置：</b>选择您的空间所使用的系统。<br /><b>站点地图：</b>可直接默认设置。<br /></div>
								</li>
								<li id=""btype2""><span class=""fbxx"" href=""#"" target=""_blank"" title=""公司介绍"">公司介绍</span><span class=""gstg"" href=""#"" target=""_blank"" title=""其它管理"">其它管理</span>
								<div style=""background:url(images/step3.gif) 178px 15px no-repeat; *padding:5px 10px; padding-right:95px;""><b>第二步：</b>您可以在<a href=""company.aspx"">公司介绍</a>栏目中上传公司的标志(LOGO)，添加公司的相关信息及公司简介。<br /><b>注意：</b>每个右侧主要区域为编辑或者添加页面时，在最底下有 [页面优化设置]，您可以用鼠标经过<img src=""images/help/help.gif"">来查看所添加内容的意义。</div><div><b>第三步：</b>其它管理为网站的 [<a href=""channel_category.aspx?action=list"">栏目管理</a>] [<a href=""advert.aspx?action=list"">广告管理</a>] [<a href=""firendlink.aspx?action=list"">友情链接</a>] [<a href=""services.aspx?action=online"">增值服务</a>]等管理，让网站可以更加的完善。
								<br /><img src=""images/step4.gif"" alt="""" style=""margin:-18px 0 0 0; margin-left:20px;"" /></div>
								</li>
								<li id=""btype3""><span class=""xzmj"" href=""#"" target=""_blank"" title=""添加产品"">添加产品</span><span class=""bzzx"" href=""#"" target=""_blank"" title=""生成页面"">生成页面</span>
									<div><b>第四步：</b><a href=""product_edit.aspx?action=add"">添加产品</a>前您需要<a href=""category_edit.aspx?action=add"">添加产品分类</a>，产品描述越详细，网站的询盘会越有效哦。<br />
									<img src=""images/step5.gif"" alt="""" style=""margin:0; margin-left:20px;"" />
									</div>
									<div><b>第五步：</b>最后您可以<a href=""make_html.aspx?action=start"">生成营销页面</a>。每次添加或者修改过后台的内容，最后都需要点击此按钮，将更新的内容发布到前台，这样您的客户就可以查看您的网站所有信息。<br />
									<a href=""make_html.aspx?action=start""><img src=""images/step6.gif"" alt="""" border=""0"" style=""margin:10px 0 0 0;"" /></a></div>
								</li>
							</ul>
						</div>
						<script src=""js/login_main.js"" type=""text/javascript""></script>
					</div>
                          <div class=""promise"">
                                   <a href=""http://www.vendor.example"" target=""_blank""><img src=""http://www.vendor.example/v3/images/promise_1.jpg"" border=""0"" /></a>
                              </div></tr></table>
	</td></tr>
	</table></div></div>";
    }

    /// <summary>
    /// 咨询信息
    /// </summary>
    private void Inquiry()
    {
        // Each row is a label plus a linked count span; Product reuses the same span classes M, G
        // and Y in the same order.
        inqCount += "<tr><td height='18'class='maintdbg'><p>总咨询信息</p><a href='inquiry.aspx'><span class='M' style='cursor:pointer;'>";
        // An empty condition counts every inquiry; the manager is called twice, once to test for
        // null, shown as 0, and once to take Count.
        inqCount += PelneTro.ConsultManager.GetConsultByWhere("") == null ? "0" : PelneTro.ConsultManager.GetConsultByWhere("").Count.ToString();
        inqCount += "</span></a></td></tr>";
        inqCount += "<tr><td height='18' class='maintdbg'><p>今日咨询信息</p><a href='inquiry.aspx?condition=day'><span class='G' style='cursor:pointer;'>";
        // The today window uses the server's local date, from 00:00:00 to 23:59:59 on updatatime,
        // and is built again for the second call; the link passes condition=day.
        inqCount += PelneTro.ConsultManager.GetConsultByWhere("updatatime between '" + System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00' and '" + System.DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59'") == null ? "0" : PelneTro.ConsultManager.GetConsultByWhere("updatatime between '" + System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00' and '" + System.DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59'").Count.ToString();
        inqCount += "</span></a></td></tr>";
        inqCount += "<tr><td height='18' class='maintdbg'><p>未查看信息</p><a href='inquiry.aspx?condition=none'><span class='Y' style='cursor:pointer;'>";
        // state=0 feeds the row labelled as unviewed, whose link passes condition=none.
        inqCount += PelneTro.ConsultManager.GetConsultByWhere("state=0") == null ? "0" : PelneTro.ConsultManager.GetConsultByWhere("state=0").Count.ToString();
        inqCount += "</span></a></td></tr>";
    }


    /// <summary>
    /// 产品统计信息
    /// </summary>
    private void Product()
    {
        // Same label-plus-count pattern as Inquiry, against products; an empty condition counts
        // all of them, linked to the product list.
        proCount += "<tr><td height='18'class='maintdbg'><p>商品总数量</p><a href='product.aspx?action=list'><span class='M' style='cursor:pointer;'>";
        proCount += PelneTro.ProductManager.GetProductByWhere("") == null ? "0" : PelneTro.ProductManager.GetProductByWhere("").Count.ToString(); 
        proCount += "</span></a></td></tr>";
        proCount += "<tr><td height='18' class='maintdbg'><p>推荐产品数量</p><a href='product.aspx?actionform=where&featured_product=1'><span class='G' style='cursor:pointer;'>";
        // SQL charindex returns 0 when the character is absent, so >=1 and >0 select the same
        // products: those whose state text contains 2. The row links to the featured_product=1
        // filter.
        proCount += PelneTro.ProductManager.GetProductByWhere("charindex('2',state)>=1") == null ? "0" : PelneTro.ProductManager.GetProductByWhere("charindex('2',state)>0").Count.ToString();
        proCount += "</span></a></td></tr>";
        proCount += "<tr><td height='18' class='maintdbg'><p>新产品数量</p><a href='product.aspx?actionform=where&new_product=1'><span class='Y' style='cursor:pointer;'>";
        // Likewise for state text containing 1, linked to the new_product=1 filter.
        proCount += PelneTro.ProductManager.GetProductByWhere("charindex('1',state)>=1") == null ? "0" : PelneTro.ProductManager.GetProductByWhere("charindex('1',state)>0").Count.ToString();
        proCount += "</span></a></td></tr>";
    }
}
