/*
 * Serves growth statistics for one client by combining three services. The audience evolution
 * service builds the base model, the client service supplies the follower count and sign-up date,
 * and the fan service counts or lists fans gained or lost since that date. Every fan action looks
 * up the sign-up date first because the fan queries are measured from it.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using OxygenApi.Data;
using OxygenApi.Models;
using OxygenApi.Services;
using RestSharp;
using System;
using System.Collections.Generic;
namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class EvolucionController : Controller
    {
        private readonly ClientService _ClientService;
        private readonly IClientFanService _ClientFanService;
        private readonly ClientAudienceEvoService _ClientAudienceEvoService;
        private IConfiguration _configuration;
        public EvolucionController(ClientService clientService, IClientFanService clientFanService, ClientAudienceEvoService clientAudienceEvoService, IConfiguration configuration)
        {
            _ClientService = clientService;
            _ClientFanService = clientFanService;
            _ClientAudienceEvoService = clientAudienceEvoService;
            _configuration = configuration;
        }
        [HttpGet]
        public ActionResult<mEvolucionCrecimiento> GetEvolucionCrecimiento(string user_id)
        {
            try
            {
                // A null model means the evolution service does not know the client, so the other
                // services are never called.
                var returnModel = _ClientAudienceEvoService.Evolucion_Crecimiento(user_id);
                if (returnModel == null)
                {
                    return BadRequest("Cliente Incorrecto");
                }
                returnModel.CantidadSeguidores = _ClientService.Get_ClienteBy_Id(user_id).info.client_count_followers;
                var fechainsertcliente = _ClientService.GetFechaInscripcion(user_id);
                returnModel.NuevosSeguidores = _ClientFanService.Cantidad_Fans_Nuevos(user_id, fechainsertcliente);
                return returnModel;
            }
            catch (Exception ex)
            {
                // That text is the message LINQ's First or Single give on an empty sequence, so a
                // missing client inside the services is reported as a bad client. Any other
                // failure is rethrown as a plain Exception that keeps only the message.
                if (ex.Message == "Sequence contains no elements")
                {
                    return BadRequest("Cliente Incorrecto");
                }
                throw new Exception(ex.Message);
            }
        }



        [HttpGet]
        public ActionResult Fans_Nuevos(string clientid)
        {
            try
            {
                DateTime fechainsertcliente = _ClientService.GetFechaInscripcion(clientid);
                List<mListadoEstadisticaFans> Lista = _ClientFanService.Fans_Nuevos(clientid, fechainsertcliente);
                // An empty list is reported as 400 rather than an empty 200 list. Fans_Perdidos
                // below follows the same rule and also turns any exception into 400 with its
                // message.
                if (Lista.Count == 0)
                {
                    return BadRequest("El Cliente " + clientid + ", no tiene fans nuevos");
                }
                return Ok(Lista);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet]
        public ActionResult Fans_Perdidos(string clientid)
        {
            try
            {
                DateTime fechainsertcliente = _ClientService.GetFechaInscripcion(clientid);
                List<mListadoEstadisticaFans> Lista = _ClientFanService.Fans_Perdidos(clientid, fechainsertcliente);

                if (Lista.Count == 0)
                {
                    return BadRequest("El Cliente " + clientid + ", no tiene Fans Perdidos");
                }
                return Ok(Lista);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
