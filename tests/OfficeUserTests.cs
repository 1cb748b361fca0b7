/*
 * Creates office users through user_edit.aspx and checks their permissions, edits and deletion on
 * the installed site shared by this class. Add logs in as the administrator before each insert and
 * returns the new user's ID read from the user table. The tests log in as other users to check
 * what those users may open, and then log the administrator back in, because the shared site keeps
 * one session in its cookies.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Administrators and their permissions (user.aspx, user_edit.aspx, user_power.aspx).</summary>
    public class OfficeUserTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public OfficeUserTests(OfficeSite office)
        {
            this.office = office;
        }

        private string Add(string name)
        {
            // Logging in as admin first makes the insert run with the administrator's cookies,
            // even after another test ended logged in as someone else.
            office.Login("admin", "secret");
            Response added = office.Site.Post("office/user_edit.aspx", "action", "insert", "user_name", name, "password", "pw1", "name", "Ed", "tel", "123", "user_email", name + "@example.com");
            Assert.Equal("successful.aspx", added.Page);
            return office.Scalar("select id from [user] where loginname='" + name + "'").ToString();
        }

        [Fact]
        public void AnAdministratorWithSomePermissionsIsRefusedTheOthers()
        {
            string id = Add("editor");
            // A second insert with an existing user name is refused.
            Assert.Equal("error.aspx", office.Site.Post("office/user_edit.aspx", "action", "insert", "user_name", "editor", "password", "x").Page);
            Assert.Contains("user_power.aspx?action=permission&user_id=" + id, office.Site.Get("office/user.aspx?action=list").Body);
            // Each permission is a separate power_list field, so two are posted here and every
            // other power stays off.
            Response saved = office.Site.Post("office/user_power.aspx", "action", "power", "user_id", id, "power_list", "language_manage", "power_list", "tag_manage");
            Assert.Equal("successful.aspx", saved.Page);
            string powers = office.Site.Get("office/user_power.aspx?action=permission&user_id=" + id).Body;
            Assert.Contains("value=\"language_manage\" checked", powers);
            Assert.DoesNotContain("value=\"user_manage\" checked", powers);

            // From here on the site's cookies belong to editor: the language page opens, and the
            // user pages are refused.
            Assert.Contains("main.aspx", office.Login("editor", "pw1").Body);
            Assert.Equal("language.aspx", office.Site.Get("office/language.aspx?action=list").Page);
            Assert.Equal("error.aspx", office.Site.Get("office/user_edit.aspx?action=add").Page);
            Assert.Equal("error.aspx", office.Site.Get("office/user_power.aspx?action=permission&user_id=" + id).Page);
            // The administrator's session is restored for the other tests of the class.
            office.Login("admin", "secret");
        }

        [Fact]
        public void AnAdministratorIsEditedAndDeleted()
        {
            string id = Add("writer");
            string form = office.Site.Get("office/user_edit.aspx?action=edit&user_id=" + id).Body;
            Assert.Contains("value=\"writer@example.com\"", form);
            // The edit form carries the stored password in password_txt. Posting it back with an
            // empty password keeps pw1, which the writer2 login below proves; a non-empty
            // password, as in the second update, replaces it with pw2.
            string cipher = Regex.Match(form, "name=\"password_txt\" value=\"([^\"]*)\"").Groups[1].Value;
            Response kept = office.Site.Post("office/user_edit.aspx", "action", "update", "userId", id, "user_name", "writer2", "password", "", "password_txt", cipher, "name", "W", "tel", "9", "user_email", "w@example.com");
            Assert.Equal("successful.aspx", kept.Page);
            Assert.Contains("main.aspx", office.Login("writer2", "pw1").Body);
            office.Login("admin", "secret");
            office.Site.Post("office/user_edit.aspx", "action", "update", "userId", id, "user_name", "writer2", "password", "pw2", "password_txt", cipher, "name", "W", "tel", "9", "user_email", "w@example.com");
            Assert.Contains("main.aspx", office.Login("writer2", "pw2").Body);
            office.Login("admin", "secret");

            Assert.Equal("successful.aspx", office.Site.Get("office/user.aspx?action=del&user_id=" + id).Page);
            // The count is converted to long so the comparison works whatever integer type the
            // provider returns.
            Assert.Equal(0L, System.Convert.ToInt64(office.Scalar("select count(*) from [user] where id=" + id)));
        }
    }
}
