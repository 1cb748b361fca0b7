using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text.RegularExpressions;
using Jaldenia_Models;
using PelneTro;
public partial class suggestwordList : System.Web.UI.Page
{
    public string wordlist;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GetWordList();
        }
    }














    private void GetWordList()
    {

        string languageId = Request.QueryString["language"];
        string searchWord = Request.QueryString["searchWord"];



        IList<ProductDesc> list = ProductDescManager.GetProductDescByWords(languageId, searchWord);


        wordlist = "";

        if (list != null)
        {
            if (File.Exists(Server.MapPath("~") + "\\templates\\SuggestwordList.html"))
            {
                FileStream fs;
                fs = File.Open(Server.MapPath("~") + "\\templates\\SuggestwordList.html", FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader sr = new StreamReader(fs);
                string template;
                template = sr.ReadToEnd();
                sr.Close();
                fs.Close();


                string[] tempArray;

                tempArray = System.Text.RegularExpressions.Regex.Split(template, "<!--S-->");

                if (tempArray != null && tempArray.Length > 2)
                {

                    wordlist += tempArray[0];//模板头部分



                    string[] tempArray1;

                    foreach (ProductDesc p in list)
                    {

                        tempArray1 = System.Text.RegularExpressions.Regex.Split(p.Name, System.Text.RegularExpressions.Regex.Escape(searchWord), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        wordlist += tempArray[1].Replace("{$word_f$}", tempArray1[0]).Replace("{$word$}", searchWord).Replace("{$word_b$}", tempArray1[1]);


                    }

                    wordlist += tempArray[2];//模板尾部分



                }


            }



        }







    }
}
