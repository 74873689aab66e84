using Microsoft.Extensions.Configuration;
using System;

namespace OxygenApi.Utiles
{
    /// <summary>
    /// Settings for the static database classes, which get no IConfiguration: appsettings.json
    /// overridden by environment variables (ConnectionStrings__DefaultConnection), as the host reads them.
    /// </summary>
    public static class UtilBD
    {
        private static readonly IConfiguration configuration = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json", optional: true)
            .AddEnvironmentVariables()
            .Build();

        public static string GetKeyAppsettingsjson(string key)
        {
            return configuration[key];
        }
    }
}
