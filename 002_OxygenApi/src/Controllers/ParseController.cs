/*
 * Drives extraction jobs on an external parser site over HTTP and records their progress through
 * ParserService. Extraction sends a create request built from a ParserTask and stores the reply
 * when its status is ok. Check later asks the site for a job's status by tid and writes tid_status
 * back. InsertResult and InsertResultClientFans fetch a job's result text, split it into lines and
 * pass them to UniversalFansServices or ClientService, together with an audience name cut from the
 * task name. PushExtraction turns a stored task into a new extraction request, and every parser
 * call builds its URL from the configuration keys Urls:Parser and ParserIM.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using MongoDB.Driver;
using OxygenApi.Models;
using OxygenApi.Services;
using RestSharp;

namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class ParseController : Controller
    {
        private readonly ParserService _parserService;
        private readonly UniversalFansServices _universalfans;
        private readonly IClientFanService _clientfanservices;
        private readonly ClientService _clientservices;

        private readonly AudienceSourceService _audienceSourceService;
        private Microsoft.Extensions.Configuration.IConfiguration _configuration;
        public ParseController(ParserService parserService, UniversalFansServices universalFansServices, Microsoft.Extensions.Configuration.IConfiguration configuration, AudienceSourceService audienceSourceService, IClientFanService clientfanservices, ClientService clientService)
        {
            _parserService = parserService;
            _configuration = configuration;
            _clientfanservices = clientfanservices;
            _universalfans = universalFansServices;
            _audienceSourceService = audienceSourceService;
            _clientservices = clientService;
        }
        [HttpGet]
        public IActionResult Extraction()
        {


            return View();

        }

        [HttpGet]
        public IActionResult List()
        {
            var responseExtractParse = _parserService.Get();
            // The List view receives whatever ParserService.Get() returns.
            return View(responseExtractParse);


        }
        [HttpPost]
        public JsonResult Extraction(ParserTask task)
        {
            var clienthttp = new RestClient();
            var request = new RestRequest();
            var responseExtractParse = new mResponseExtractParse();

            // TypeTask, NameTask and Links go through Uri.EscapeDataString, so spaces, & or =
            // inside them can't break the query string. Act and Limit are inserted unescaped, and
            // spec is always 1,2.
            clienthttp = new RestClient($"{_configuration["Urls:Parser"]}api.php?key={_configuration["ParserIM"]}" +
                $"&mode=create&type={Uri.EscapeDataString(task.TypeTask)}&name={Uri.EscapeDataString(task.NameTask)}&links={Uri.EscapeDataString(task.Links)}&act={task.Act}&spec=1,2&limit={task.Limit}");
            request = new RestRequest(Method.GET);
            request.AddHeader("Content-Type", "application/json");
            // Execute blocks the request thread until the parser site answers.
            var response = clienthttp.Execute(request);
            responseExtractParse = Newtonsoft.Json.JsonConvert.DeserializeObject<mResponseExtractParse>(response.Content);
            // The null-conditional check means a body that deserializes to null, or any status
            // other than ok, is returned to the caller without being stored.
            if (responseExtractParse?.status == "ok")
            {
                _parserService.Create(responseExtractParse, task.NameTask);

            }
            return Json(responseExtractParse);
        }

        //desde las apis
        [HttpGet]
        public mResponseExtractParse Get(string id)
        {
            try
            {
                return _parserService.Get(id);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        [HttpPut]
        public void Update(string id, UpdateDefinition<mResponseExtractParse> task)
        {
            try
            {
                _parserService.Updates(id, task);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        [HttpGet]
        public IActionResult Check([FromHeader] mResponseExtractParse task)
        {
            var clienthttp = new RestClient();
            var request = new RestRequest();
            var responseExtractParse = new mResponseExtractParse();

            // mode=status asks the site only for the job's current state, identified by the
            // caller's tid.
            clienthttp = new RestClient($"{_configuration["Urls:Parser"]}api.php?key={_configuration["ParserIM"]}" +
                $"&mode=status&tid={task.tid}");

            request = new RestRequest(Method.GET);
            request.AddHeader("Content-Type", "application/json");
            var response = clienthttp.Execute(request);
            responseExtractParse = Newtonsoft.Json.JsonConvert.DeserializeObject<mResponseExtractParse>(response.Content);
            responseExtractParse.tid = task.tid;
            // Only tid_status from the status reply is written back, and the stored task is found
            // by the caller's tid.
            UpdateDefinition<mResponseExtractParse> upTask = Builders<mResponseExtractParse>.Update
                                                                            .Set(u => u.tid_status, responseExtractParse.tid_status);

            _parserService.Updates(task.tid, upTask);
            // The redirect shows the List view again, so the refreshed status can be seen.
            return RedirectToAction("List");


        }

        [HttpPost]
        public async Task<IActionResult> InsertResult(mResponseExtractParse task)
        {
            try
            {
                var clienthttp = new RestClient();
                var request = new RestRequest();
                var responseExtractParse = new mResponseExtractParse();


                clienthttp = new RestClient($"{_configuration["Urls:Parser"]}api.php?key={_configuration["ParserIM"]}" +
                    $"&mode=result&tid={task.tid}");

                request = new RestRequest(Method.GET);
                request.AddHeader("Content-Type", "application/json");
                var response = clienthttp.Execute(request);
                var res = response.Content;
                // The result body holds one user per line. A trailing newline leaves an empty last
                // element, which is passed on with the rest.
                string[] usuarios = res.Split('\n');
                var audiencetask = _parserService.Get(task.tid);
                // Splitting on "_Extraction" leaves the audience base name first; for example, the
                // name "brand_Extraction" gives ["brand", ""].
                string[] audiencename = audiencetask.name.Split("_Extraction");
                UpdateDefinition<mResponseExtractParse> upTask = Builders<mResponseExtractParse>.Update
                                                                    .Set(u => u.tid_status, "Insertando Resultado");
                // The stored status reads "Insertando Resultado" before insertion begins, so the
                // record shows work in progress while the background task runs.
                _parserService.Updates(audiencetask.tid, upTask);


                // The insertion runs on a task that is started and not awaited. The response
                // returns at once, and exceptions inside the task never reach this action's catch.
                Task inserExtractioUsers = new Task(() =>
                  {
                      _universalfans.insertextraction(usuarios, audiencename, task);

                  }


                    );
                inserExtractioUsers.Start();

                return Ok("Insertando Resultados");
            }
            catch (Exception)
            {

                throw;
            }

        }


        [HttpGet]
        public async Task<IActionResult> PushExtraction()
        {
            // The new request reuses the stored task's name prefix before the first underscore;
            // for example, a name of brand_old gives NameTask brand_Extraction and Links brand.
            var parserTask = _parserService.Get("limit3");
            // Crea la tarea en el sitio de Parser para comenzar la extraccion
            ParserTask requestCreate = new ParserTask
            {
                NameTask = parserTask.name.Split("_")[0] + "_Extraction",
                Limit = 10000,
                Act = 1,
                Links = parserTask.name.Split("_")[0],
                TypeTask = "p1"
            };

            // The source record is deleted before the new request is sent, so it is gone whatever
            // the parser site replies.
            _parserService.Removebymongo(parserTask.Id);

            // The POST action is called directly as a method, and the Value of the JsonResult it
            // returns holds the parser reply object.
            var result = Extraction(requestCreate);


            return Ok(result.Value);
        }

        //recibimos resultado de extraccion de ClientFans
        [HttpPost]
        public async Task<IActionResult> InsertResultClientFans(mResponseExtractParse task)
        {
            var clienthttp = new RestClient();
            var request = new RestRequest();
            var responseExtractParse = new mResponseExtractParse();


            clienthttp = new RestClient($"{_configuration["Urls:Parser"]}api.php?key={_configuration["ParserIM"]}" +
                $"&mode=result&tid={task.tid}");

            request = new RestRequest(Method.GET);
            request.AddHeader("Content-Type", "application/json");
            var response = clienthttp.Execute(request);
            var res = response.Content;
            string[] usuarios = res.Split('\n');
            // Here the audience name comes from the posted task's name, split on
            // "_ExtractionClients", rather than from the stored record.
            string[] audiencename = task.name.Split("_ExtractionClients");

            // Insertion is awaited, so the status below is written only after ClientService has
            // finished.
            await _clientservices.insertextraction(usuarios,audiencename, task);
            UpdateDefinition<mResponseExtractParse> upTask = Builders<mResponseExtractParse>.Update
                                                                            .Set(u => u.tid_status, "Insertando Resultado");
            _parserService.Updates(task.tid, upTask);

            return Ok("List");
        }
    }
}
