using Xunit;

namespace Jaldenia.Tests
{
    public class OfficeLoginTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public OfficeLoginTests(OfficeSite office)
        {
            this.office = office;
        }

        [Fact]
        public void TheInstallersAdministratorLogsIn()
        {
            Response login = office.Login("admin", "secret");
            Assert.Contains("main.aspx", login.Body);
            Assert.Equal("error.aspx", office.Login("admin", "wrong").Page);
        }
    }
}
