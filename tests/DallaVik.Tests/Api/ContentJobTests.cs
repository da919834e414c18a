// Content the business layer fetches on demand (articles, content pages, the appointment guide),
// through the app's IoC, against the API stand-in.
using System.IO;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using Xunit;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Api
{
    [Collection("App")]
    public class ContentJobTests
    {
        [Fact]
        public async Task An_article_is_read_and_kept_for_offline()
        {
            await NewMember();
            var articles = TestApp.Resolve<IArticlesService>();

            var article = await articles.GetArticle(1101);

            Assert.Equal("Sleeping well", article.Title);
            Assert.Contains("dallavik://1102", article.PageContent);
            Assert.True(articles.IsStoredLocally(1101));
        }

        [Fact]
        public async Task A_content_page_is_fetched_by_its_node_id()
        {
            Initialize();

            var page = await TestApp.Resolve<IGridContentService>().GetGridPageAsync("1002");

            Assert.Equal("Privacy policy", page.Title);
            Assert.Contains("dallavik://1001", page.PageContent);
        }

        [Fact]
        public async Task The_appointment_guide_is_downloaded_as_a_pdf()
        {
            await NewMember();
            var done = new TaskCompletionSource<string>();

            TestApp.Resolve<IAppointmentsService>().DownloadAppointmentGuide(done.SetResult);

            var path = await done.Task.WaitAsync(System.TimeSpan.FromSeconds(10));
            Assert.EndsWith("appointment_guide.pdf", path);
            Assert.StartsWith("%PDF-", File.ReadAllText(path));
        }
    }
}
