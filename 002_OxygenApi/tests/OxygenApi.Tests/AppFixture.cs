using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OxygenApi.Tests
{
    /// <summary>
    /// The program over its real start, against the PostgreSQL database and the stand-ins that
    /// scripts/test.sh started. One instance for all tests; each test makes its own data.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<WebApplicationFactory<Program>>
    {
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
    }
}
