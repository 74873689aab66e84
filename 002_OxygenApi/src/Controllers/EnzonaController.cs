/*
 * Records a payment as a subscription and stores plain text messages, both through the shared
 * database context. CrearSubscripcion looks up the price and the user, builds an active
 * subscription whose period spans price.interval_count months from now, saves it and returns an
 * empty 200 body. InsertMessage saves one message row and echoes its text back.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using OxygenApi.Data;
using OxygenApi.Models;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class EnzonaController : ControllerBase
    {
        private IConfiguration _configuration;
        private readonly UserManager<mUsuario> gestionUsuarios;
        private readonly AppDContext _appDContext;

        public EnzonaController(IConfiguration configuration, UserManager<mUsuario> gestionUsuarios, AppDContext appDContext)
        {
            _appDContext = appDContext;
            _configuration = configuration;
            this.gestionUsuarios = gestionUsuarios;
        }
        [HttpPost]
        public async Task<ActionResult<string>> CrearSubscripcion(mPagoEnzona pago)
        {
            var price = await _appDContext.mPrices.FindAsync(pago.idPrices);

            var user = await gestionUsuarios.FindByIdAsync(pago.UserId);

            // Both end dates add interval_count months to the same moment, so a price with
            // interval_count 3 started on the 10th of a month ends on the 10th three months later.
            // If idPrices or UserId matches nothing, price or user is null and the property reads
            // here throw before anything is saved.
            var subscrip = new mSubscription
            {
                id = Guid.NewGuid().ToString(),
                StartDate = DateTime.Now,
                Endedat = DateTime.Now.AddMonths(price.interval_count),
                CurrentPeriodStart = DateTime.Now,
                CurrentPeriodEnd = DateTime.Now.AddMonths(price.interval_count),
                Status = "active",
                mUsuario = user,
                Prices = price,
                Created = DateTime.Now,
                IdCustomer = user.IdCustomer
            };

            await _appDContext.mSubscription.AddAsync(subscrip);


            await _appDContext.SaveChangesAsync();

            return Ok(string.Empty);
        }

        [HttpGet]
        public string InsertMessage(string message)
        {
            var msj = new mMensaje()
            {
                Message = message
            };

            _appDContext.Mensajes.Add(msj);
            _appDContext.SaveChanges();

            return "Mensaje " + msj.Message + " resivido correctamente";

        }
    }
}
