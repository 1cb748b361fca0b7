/*
 * Builds an HTML suggestion list for a search word. It fetches product descriptions for the
 * query-string language and word, then reads a template file and splits it on "<!--S-->" markers
 * into a head, a repeated row and a tail. Each product fills one row with its name split around
 * the word. The result goes into the public wordlist field, which stays empty when there are no
 * results, no template file, or fewer than three template parts.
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

        // The template is read only when results exist, so a null list leaves wordlist empty
        // without touching the file.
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


                string[] templateParts;

                templateParts = System.Text.RegularExpressions.Regex.Split(template, "<!--S-->");

                if (templateParts != null && templateParts.Length > 2)
                {

                    wordlist += templateParts[0];//模板头部分



                    string[] nameParts;

                    foreach (ProductDesc p in list)
                    {

                        // Splits the name case-insensitively on the escaped word; Escape makes
                        // characters such as '.' or '+' match literally. For name "Red Shoes" and
                        // word "shoe" the result is ["Red ", "s"], so the row shows "Red " +
                        // "shoe" + "s" with the word as typed. A name without the word yields one
                        // element, and nameParts[1] then throws IndexOutOfRangeException.
                        nameParts = System.Text.RegularExpressions.Regex.Split(p.Name, System.Text.RegularExpressions.Regex.Escape(searchWord), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        wordlist += templateParts[1].Replace("{$word_f$}", nameParts[0]).Replace("{$word$}", searchWord).Replace("{$word_b$}", nameParts[1]);


                    }

                    wordlist += templateParts[2];//模板尾部分



                }


            }



        }







    }
}
