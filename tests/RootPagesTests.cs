/*
 * Requests the root pages that the public pages call on the installed site shared by this class,
 * and checks their effects in the database and in generated files. These are the advert slot
 * scripts, the visit beacon, the product click counter and the search suggestions. Each test first
 * checks that a theme page or script points at the root page, and then calls that page directly.
 */
using System;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>The site-root pages the public pages call: adverts, visit beacon, click count, suggestions.</summary>
    public class RootPagesTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public RootPagesTests(OfficeSite office)
        {
            this.office = office;
        }

        [Fact]
        public void AdvertScriptsShowTheSlotsAdverts()
        {
            // The banner slot answer uses the bcastr.swf player and writes image_xml_banner.xml
            // with the slot's advert files; a slot with no adverts shows the prompt instead.
            Response slides = office.Site.Get("vcall.aspx?languageid=1&flag=banner");
            Assert.Contains("bcastr.swf", slides.Body);
            Assert.Contains("upload/adfile/", System.IO.File.ReadAllText(office.Site.PathOf("image_xml_banner.xml")));
            Assert.Contains("请登陆后台添加广告!", office.Site.Get("vcall.aspx?languageid=1&flag=none").Body);
            Assert.Contains("upload/adfile/", office.Site.Get("custom_vcall.aspx?languageid=2&flag=banner").Body);
        }

        [Fact]
        public void TheBeaconStoresAVisitWithTheSearchWord()
        {
            Assert.Contains("src=\"/js/statistics.js\"", office.Site.Get("themes/default/index.aspx").Body);
            Assert.Contains("statistic.aspx", office.Site.Get("js/statistics.js").Body);
            // The q parameter of the referring search address is stored as the search word of the
            // visit.
            office.Site.Get("statistic.aspx?referer=" + Uri.EscapeDataString("http://www.google.com/search?q=camera&hl=en")
                + "&pageurl=" + Uri.EscapeDataString(office.Site.BaseUrl + "index.html") + "&firsttime=a&lasttime=b&timezone=8");
            Assert.Equal("camera", office.Scalar("select search_text from [statistics] where domain='www.google.com'"));
            office.Site.Get("statistic.aspx?referer=" + Uri.EscapeDataString("http://www.bing.com/") + "&pageurl=" + Uri.EscapeDataString(office.Site.BaseUrl));
            // A referer with no query still stores one visit row; no other test in the class sends
            // a visit from that domain.
            Assert.Equal(1L, Convert.ToInt64(office.Scalar("select count(*) from [statistics] where domain='www.bing.com'")));
        }

        [Fact]
        public void AProductViewCountsAClick()
        {
            object id = office.Scalar("select min(productid) from product_desc");
            long before = Convert.ToInt64(office.Scalar("select clicknum from product where ID=" + id));
            // The product page links to the click counter for its own ID, and one call adds
            // exactly 1 to clicknum.
            Assert.Contains("/product_clicknum.aspx?id=" + id + "\"", office.Site.Get("themes/default/product-show.aspx?id=" + id).Body);
            office.Site.Get("product_clicknum.aspx?id=" + id);
            Assert.Equal(before + 1, Convert.ToInt64(office.Scalar("select clicknum from product where ID=" + id)));
        }

        [Fact]
        public void SuggestionsMarkTheWordInAnyCase()
        {
            Assert.Contains("/suggestwordList.aspx?language=2&amp;searchWord=", office.Site.Get("themes/default/index.aspx?dir=en").Body);
            // The matched word is wrapped in b tags inside the suggested name.
            Assert.Contains("Canon Digital <b>camera</b>", office.Site.Get("suggestwordList.aspx?language=2&searchWord=camera").Body);
        }
    }
}
