/*
 * Drives the office's language pages over HTTP on the shared OfficeSite fixture and checks each
 * result both in the returned page and in the [language] table through Scalar. One test takes a
 * language through insert, list, edit form, update and delete in that order. It reads the new
 * row's id from the database after the insert, so the later steps can address that row. The other
 * tests reorder two languages and switch language 2 off and back on.
 */
using System;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>The site's languages in the office (language.aspx, language_edit.aspx).</summary>
    public class OfficeLanguageTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public OfficeLanguageTests(OfficeSite office)
        {
            this.office = office;
        }

        /// <summary>
        /// Builds the alternating name/value pairs of the edit form. Only action, id and name vary;
        /// directory is always de, which lets the test find the inserted row again.
        /// </summary>
        private static string[] Fields(string action, string id, string name)
        {
            return new[] { "action", action, "language_id", id, "name", name, "directory", "de", "country", "country.png", "externallink", "", "sort_order", "3", "default_value", "0", "state", "1" };
        }

        [Fact]
        public void ALanguageIsAddedEditedAndDeleted()
        {
            Assert.Contains("value=\"insert\"", office.Site.Get("office/language_edit.aspx").Body);
            Assert.Equal("successful.aspx", office.Site.Post("office/language_edit.aspx", Fields("insert", "0", "Deutsch")).Page);
            // The insert page returns no id, so it is read back by directory 'de'. This needs no
            // other language row with that directory.
            string id = office.Scalar("select id from [language] where directory='de'").ToString();
            Assert.Contains("Deutsch", office.Site.Get("office/language.aspx?action=list").Body);
            // The edit form must come back filled with the stored name before the update is
            // posted.
            Assert.Contains("value=\"Deutsch\"", office.Site.Get("office/language_edit.aspx?language_id=" + id).Body);
            Assert.Equal("successful.aspx", office.Site.Post("office/language_edit.aspx", Fields("update", id, "German")).Page);
            Assert.Equal("German", office.Scalar("select language_name from [language] where id=" + id));
            Assert.Equal("successful.aspx", office.Site.Get("office/language.aspx?action=del&language_id=" + id).Page);
            Assert.Equal(0L, Convert.ToInt64(office.Scalar("select count(*) from [language] where id=" + id)));
        }

        [Fact]
        public void LanguagesAreReordered()
        {
            // The languageid key is repeated once per language, and each is paired with
            // sort_order[id]. Language 2 must end with ordernumber 8, and the list must show 7 in
            // language 1's box.
            Response done = office.Site.Post("office/language.aspx?action=order", "languageid", "1", "languageid", "2", "sort_order[1]", "7", "sort_order[2]", "8");
            Assert.Equal("successful.aspx", done.Page);
            Assert.Equal(8L, Convert.ToInt64(office.Scalar("select ordernumber from [language] where id=2")));
            Assert.Contains("name=\"sort_order[1]\" value=\"7\"", office.Site.Get("office/language.aspx?action=list").Body);
        }

        [Fact]
        public void ALanguageIsDisabledAndEnabled()
        {
            Assert.Equal("successful.aspx", office.Site.Get("office/language.aspx?action=state&language_id=2&value=0").Page);
            Assert.False(Convert.ToBoolean(office.Scalar("select state from [language] where id=2")));
            // While language 2 is disabled, the list offers the link that enables it again, with
            // its & written as &amp;.
            Assert.Contains("language_id=2&amp;value=1", office.Site.Get("office/language.aspx?action=list").Body);
            // Setting value=1 turns language 2 back on, so the other tests on the shared fixture
            // find it enabled.
            office.Site.Get("office/language.aspx?action=state&language_id=2&value=1");
            Assert.True(Convert.ToBoolean(office.Scalar("select state from [language] where id=2")));
        }
    }
}
