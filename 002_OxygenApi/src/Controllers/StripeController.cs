/*
 * Connects application users to Stripe billing. CreateCustomer creates a Stripe customer and
 * stores its id on the user found by the same email. CustomerPortal and CreateSession later send
 * that IdCustomer back to Stripe. CreateSession maps a local numeric price key to Stripe's price
 * id through the mPrices table, then opens a subscription checkout whose return URLs lead back to
 * this controller's views. checkout builds the product page by attaching each product's prices
 * from the database.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using OxygenApi.Data;
using OxygenApi.Models;
using Stripe;
using Stripe.Checkout;

namespace OxygenApi.Controllers
{
    /// <summary>
    /// With only [action] in the route, these actions sit at the site root, as in /CreateSession or
    /// /checkout.
    /// </summary>
    [Route("[action]")]
    [ApiController]
    public class StripeController : Controller
    {

        private Microsoft.Extensions.Configuration.IConfiguration _configuration;
        private readonly UserManager<mUsuario> gestionUsuarios;
        private readonly AppDContext _appDContext;
       


        public StripeController(Microsoft.Extensions.Configuration.IConfiguration configuration, UserManager<mUsuario> gestionUsuarios, AppDContext appDContext)
        {
            _appDContext = appDContext;
            _configuration = configuration;
            this.gestionUsuarios = gestionUsuarios;
        }
      

        [HttpPost]
        public async Task<IdentityResult> CreateCustomer(mCustomerRequest newcustomer)
        {

            //Aqui definimos los datos del cliente mediante una "clase" de stripe, los capturamos de nuestro formulario
            CustomerCreateOptions options = new CustomerCreateOptions()
            {
                Name = newcustomer.Name,
                Email = newcustomer.Email,
                Phone = newcustomer.PhoneNumber
            };


            //Create the service for request. 
            //Creación del servicio para realizar la petición
            CustomerService service = new CustomerService();


            //Esperamos el objeto Customer con el Id

            Customer customer = service.Create(options);

            //retorna un objeto customer con los parametros que mandegamos en options y el Id en la base de datos de stripe una vez registrado.

            
           

            mUsuario usuario;

            // The user is matched by the same email that was sent to Stripe, which links the
            // Identity record to the new customer.
            usuario = await gestionUsuarios.FindByEmailAsync(newcustomer.Email);

            usuario.IdCustomer = customer.Id;
            // UpdateAsync saves IdCustomer, and the IdentityResult tells the caller whether the
            // save succeeded or lists the errors.
            return await gestionUsuarios.UpdateAsync(usuario);
        }

        //Este metodo mediante el Id del usuario genera una sesion 
        //y lo dirige hacia un portal de control mediante una redireccion

        [HttpPost]
        public void CustomerPortal([FromForm]mUsuario usuario)
        {
            // A billing portal session is created for the posted user's IdCustomer, so that field
            // must already hold a Stripe customer id.
            var options = new Stripe.BillingPortal.SessionCreateOptions
            {
                Customer = usuario.IdCustomer,
            };
            var service = new Stripe.BillingPortal.SessionService();
            var session = service.Create(options);


            // The action returns void, so this redirect to the Stripe-hosted portal URL is the
            // whole response.
            Response.Redirect(session.Url);
        }

        //Vista del portal
        [HttpGet]
        public IActionResult CustomerPortal()
        {
            return View();
        }
        //Vista del balance
        [HttpGet]
        public IActionResult WalletPay()
        {
            return View();
        }

        //Metodo para crear la sesión de pago

        [HttpPost]
        public async Task<IActionResult> CreateSession(mCheckSubscribcion subs)
        {

            // The configured Domain is put in front of both return paths, which match the
            // checkoutsuccesscshtml and checkoutcancel actions below under the root route.
            var domain = _configuration["Domain"];

            //Buscamos el priceId de la base de datos, porque en el frontend solo se guarda el id que es formato numerico
            //y en Stripe, el id del price debe ser de tipo alfanumerico

            mPrices price = await _appDContext.mPrices.FindAsync(subs.idPrice);

            // The session is a card-only subscription checkout for the given customer, with a
            // single line item of quantity 1.
            var options = new SessionCreateOptions
            {

                Customer=subs.IdCustomer,
                SuccessUrl = domain + "/checkoutsuccesscshtml",
                CancelUrl = domain + "/checkoutcancel",
                AllowedPaymentMethodTypes = new List<string>
                {
                    "card",
                },
                Mode = "subscription",
                LineItems = new List<SessionLineItemOptions>
                {
                    new SessionLineItemOptions
                    {
                       Price= price.mPricesId,
                        Quantity = 1,
                    },
                },
            };
            try
            {
                var service = new SessionService();

                Session session = await service.CreateAsync(options);
                // Only the session id is sent back, as JSON shaped like { id }.
                return Json(new { id = session.Id });

            }
            catch (StripeException ex)
            {
                // Only StripeException is caught: its error message is written to the console and
                // the exception message is returned with 400. Any other exception propagates.
                Console.WriteLine(ex.StripeError.Message);
                return BadRequest(ex.Message);
            }
        }

        [HttpGet]
        public ActionResult checkoutcancel()
        {
            return View();
        }

        [HttpGet]
        public ActionResult checkoutsuccesscshtml()
        {
            
            return View();
        }

        [HttpGet]

        //Este metodo trae todos los productos y precios disponibles

        public ActionResult checkout()
        {
            var dbProducts = _appDContext.mProducts;
            var dbPrices = _appDContext.mPrices;

            List<mProducts> productslist = new List<mProducts>();

            List<mPrices> priceslist = new List<mPrices>();

            // Enumerating each DbSet runs one query that loads the entire table. Products and
            // prices are then matched in memory.
            foreach (mProducts productitem in dbProducts)
            {
                productslist.Add(productitem);
            }

            foreach (mPrices priceItem in dbPrices)
            {
                priceslist.Add(priceItem);
            }

            for (int i = 0; i < productslist.Count; i++)
            {
                // Each product gets every price whose mProductsId equals its own, and a product
                // without prices gets an empty list. For example, with products 1 and 2 and prices
                // only for 1, product 2's list is empty.
                productslist[i].mPrices = priceslist.FindAll(x => x.mProductsId == productslist[i].mProductsId);
            }


            //Retornamos la lista de productos, en la cual hay una propiedad que es una lista con los precios de cada producto
            return View(productslist);

        }

    }
}
