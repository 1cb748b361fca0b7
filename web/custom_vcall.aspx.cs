/*
 * Loads the site configuration and the adverts matching the query string's languageid and flag
 * into public fields on the first request. On postbacks both stay null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
public partial class custom_vcall : System.Web.UI.Page
{
    /// <summary>
    /// Null on postbacks, because only GetAdvert assigns it.
    /// </summary>
    public IList<Advert> advert = null;
    public Config config = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GetAdvert();

        }

    }

    private void GetAdvert()
    {
        string languageId = Request.QueryString["languageid"];
        string flag = Request.QueryString["flag"]; 


        config = ConfigManager.GetConfig();    
        advert = AdvertManager.GetAdvertByLanguageAndLocation(languageId,flag);

    }
}
