/*
 * Serves the pages and JSON for managing audience sources: listing and showing stored sources, a
 * confirm step that fills a submitted source with the Instagram profile's picture, follower count
 * and id, and a create step that stores the source and starts an extraction task for its username.
 * Industry and sub-industry choices come from TagsBD, and the form's numeric industry id is
 * swapped for its name before confirmation. The work is passed to the injected services and to
 * InstaApiController and ParseController instances built in the constructor from those same
 * services.
 */
using Microsoft.AspNetCore.Mvc;
using OxygenApi.Models;
using OxygenApi.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System.IO;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using System.Text.Json;
using MongoDB.Driver;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Logging;
using OxygenApi.ApiDb;
using static OxygenApi.Controllers.AudienceSourceController;
using OxygenApi.Enum;
using Newtonsoft.Json;
using RestSharp;
using Microsoft.AspNetCore.Mvc.Rendering;
using RestSharp.Authenticators;

namespace OxygenApi.Controllers
{
     /// <summary>
     /// With the [action] route, each action is reached at the site root under its own method name,
     /// and ApiExplorerSettings keeps these endpoints out of the generated API description.
     /// </summary>
     [Route("[action]")]
    [ApiController]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class AudienceSourceController : Controller
    {

        private InstaApiController instaApi;
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly IDownloadImageService _downloadImageService;
        private ParseController parseController;
        private readonly AudienceSourceService _audienceSourceService;
        private readonly IClientFanService _ClientFanService;
        private readonly ParserService _parserService;
        private readonly UniversalFansServices _universalfansservices;
        private readonly ClientService _ClientService;
        private readonly IOptions<TiempoEnvioSMS> _tiempo;
        IConfiguration _configuration;
        /// <summary>
        /// A TagsBD is created with each controller instance and supplies the industry and
        /// sub-industry lists.
        /// </summary>
        TagsBD tagsbd = new TagsBD();
        public AudienceSourceController(AudienceSourceService audienceSourceService, ClientService clientService, IOptions<TiempoEnvioSMS> tiempo, IClientFanService clientFanService, UniversalFansServices universalfansservice,
           ParserService parserService, IConfiguration configuration, IWebHostEnvironment hostEnvironment, IDownloadImageService downloadImageService)
        {
            _audienceSourceService = audienceSourceService;
            _hostingEnvironment = hostEnvironment;
            _configuration = configuration;
            _parserService = parserService;
            _universalfansservices = universalfansservice;
            _ClientFanService = clientFanService;
            _tiempo = tiempo;
            _ClientService = clientService;
            // Both helper controllers are built by hand rather than resolved from DI, so they get
            // exactly the services passed in here; the fields they read must already be assigned
            // above.
            instaApi = new InstaApiController(_ClientFanService, clientService, tiempo);
            parseController = new ParseController(_parserService, _universalfansservices, _configuration, _audienceSourceService, _ClientFanService, _ClientService);
            _downloadImageService = downloadImageService;
        }


        [HttpGet]
        public ActionResult<List<AudienceSource>> Get() =>
            _audienceSourceService.Get();

        [HttpGet]
        public ActionResult<List<AudienceSource>> GetAudienceSource(string id)
        {



            var audiencesource = _audienceSourceService.Get(id);
            // Only a null result yields 404; an empty list is returned as a normal response.
            if (audiencesource == null)
            {
                return NotFound();
            }
            return audiencesource;
        }

        [HttpPost]
        public async Task<ActionResult<AudienceSource>> Create([FromForm] AudienceSource audienceSource)
        {
            var response = _audienceSourceService.Create(audienceSource);
            // After the source is stored, an extraction task named after the username is passed to
            // ParseController.Extraction with a cap of 10000; for example, username "abc" gives
            // task "abc_Extraction" with Links "abc".
            ParserTask doc = new ParserTask()
            {
                NameTask = audienceSource.username + "_Extraction",
                Limit = 10000,
                Act = 1,
                Links = audienceSource.username,
                TypeTask = "p1"
            };
            JsonResult task = parseController.Extraction(doc);
            ViewBag.Extraccion = task.Value;
            // The browser is sent back to the empty AudienceSource form.
            return RedirectToAction("AudienceSource");
        }

        [HttpPost]
        public async Task<ActionResult<AudienceSource>> CreateConfirm([FromForm] AudienceSource audienceSource)
        {
            // The form posts the industry as a numeric id, so main_tag.industry must hold the id
            // of a listed industry; it is matched against the TagsBD list and replaced by that
            // industry's name.
            List<mIndustria> industrias = tagsbd.Get_INDUSTRIAS();

            var industria = industrias.Find(delegate (mIndustria x)
            {
                return x.id == Convert.ToInt32(audienceSource.main_tag.industry);
            });

            audienceSource.main_tag.industry = industria.nombre;

            // The username is rejected if it holds characters that are invalid in a file name,
            // because it becomes the name of the downloaded picture and part of the avatar path; a
            // null username passes this check.
            if (audienceSource.username != null && audienceSource.username.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return BadRequest();
            }

            // The profile lookup supplies the picture URL, follower count and Instagram id that
            // are copied onto the model below.
            InstagramInfo clientinfo = await _ClientService.CheckUser(audienceSource.username);

            await _downloadImageService.Download(clientinfo.graphql.user.profile_pic_url, audienceSource.username);

            // The avatar path is built from the same username given to Download; for example,
            // "abc" gives "/abc.jpg".
            audienceSource.Avatar = "/" + audienceSource.username + ".jpg";

            audienceSource.followers_count = clientinfo.graphql.user.edge_Followed_By.count;

            audienceSource.user_igid = clientinfo.graphql.user.id;

            // Nothing is stored here; the filled model is only rendered in the confirm view.
            return View(audienceSource);
        }


        [HttpGet]
        public IActionResult AudienceSource()
        {

            // The industry list fills the form's industry choices.
            ViewBag.industrias = tagsbd.Get_INDUSTRIAS();

            return View();
        }

        [HttpGet]
        public IActionResult AudienceSourceList()
        {
            List<AudienceSource> lstaudience = _audienceSourceService.Get();

            return View(lstaudience);
        }

        [HttpGet]
        public IActionResult AudienceSourceDetails(string username)
        {
            List<AudienceSource> lstaudience = _audienceSourceService.Get(username);
            // Get(username) returns a list; an empty one gives 404, and otherwise only its first
            // entry is shown.
            if (lstaudience.Count == 0)
            {
                return NotFound();
            }

            return View(lstaudience[0]);
        }


        [HttpGet]
        public JsonResult GetSubIndustrias(string industria)
        {
            // Convert.ToInt32 turns a null id into 0 and throws FormatException on non-numeric
            // text.
            int industriaId = Convert.ToInt32(industria);

            List<mSubIndustria> lstsubindustrias = tagsbd.Get_SUB_INDUSTRIAS_BY_INDUSTRIAS(industriaId);

            // Each option uses the sub-industry name as both its value and its text, so the client
            // posts names, not ids, as the sub-industry.
            return Json(new SelectList(lstsubindustrias, "nombre", "nombre"));
        }

    }
}
