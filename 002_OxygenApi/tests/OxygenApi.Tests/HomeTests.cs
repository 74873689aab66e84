/*
 * Checks that the home, privacy and error pages each answer with success and contain a known piece
 * of their view, using a fresh client per case.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class HomeTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public HomeTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        [Theory]
        [InlineData("/", "Grow your Instagram audience")]
        [InlineData("/Home/Privacy", "<h1>Privacy</h1>")]
        [InlineData("/Home/Error", "Request ID")]
        public async Task HomeScreensRenderTheirViews(string url, string expected)
        {
            var response = await factory.CreateClient().GetAsync(url);

            // EnsureSuccessStatusCode throws on any non-2xx status, so the error page must also
            // answer with success.
            response.EnsureSuccessStatusCode();
            Assert.Contains(expected, await response.Content.ReadAsStringAsync());
        }
    }
}
