/*
 * Receives a batch of proxy strings and stores each one through TareasBD, returning how many
 * inserts reported success. Each entry is split into credentials and address, tagged with the
 * batch's country, task limit and priority task, and passed to Insertar_Proxy one at a time.
 */
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json;
using OxygenApi.ApiDb;
using OxygenApi.Models;
using OxygenApi.Services;
using RestSharp;
using System;
using System.Net.Http;

namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class InstaApiController : ControllerBase
    {
        private RestClient client;
        private RestRequest request;
        private TareasBD tareasBd;
        private Models.Clients clients;
        private readonly IOptions<TiempoEnvioSMS> _tiempo;
        private ClientsController clientcontroller;


        private readonly ClientService _ClientService;
        private readonly IClientFanService _ClientFanService;
        public InstaApiController(IClientFanService clientFanService, ClientService clientService, IOptions<TiempoEnvioSMS> tiempo)
        {
            client = new RestClient();
            clients = new Models.Clients();
            client.Timeout = 1000;
            tareasBd = new TareasBD();

            _ClientFanService = clientFanService;
            _ClientService = clientService;
            _tiempo = tiempo;
        }
        #region Instagram API


        [HttpPost]
        public int insertar_proxys(mProxyInsert proxys)
        {
            var prx = new mProxy();

            int count = 0;

            foreach (var proxy in proxys.Proxys)
            {
                string[] datoProxy = proxy.Split(":");

                prx.UsernameProxy = datoProxy[0];
                prx.PassProxy = datoProxy[1];
                prx.AddressProxy = "http://" + datoProxy[2] + ":" + datoProxy[3];
                prx.Pais = proxys.Pais;
                prx.Max_task = proxys.Max_task;
                prx.TareaPrioridad = proxys.Tarea;
                var resultado = tareasBd.Insertar_Proxy(prx);
                // Only a VALOR of "1" counts as a successful insert; any other result is skipped
                // without error.
                if (resultado.VALOR.Equals("1")) count++;
            }

            return count;
        }
        #endregion
    }
}
