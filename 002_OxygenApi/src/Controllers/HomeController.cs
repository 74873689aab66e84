/*
 * Serves the MVC view pages. Error builds its view model from the current Activity id, falling
 * back to the request trace identifier, and its response cache attribute stops the error page from
 * being stored.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OxygenApi.Models;
using System.Diagnostics;

namespace OxygenApi.Controllers
{
    public class HomeController : Controller
    {
        private readonly ILogger<HomeController> _logger;

        public HomeController(ILogger<HomeController> logger)
        {
            _logger = logger;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Privacy()
        {
            return View();
        }

        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
