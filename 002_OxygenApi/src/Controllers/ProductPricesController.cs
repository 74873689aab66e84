/*
 * Reads catalog and billing data straight from Stripe through the Stripe.net services: all
 * products, all prices, the charges of one customer and one payment method by id. Each action
 * creates its Stripe service when it runs and returns Stripe's list or object as the response.
 */
using Microsoft.AspNetCore.Mvc;
using OxygenApi.Data;
using OxygenApi.Models;
using Stripe;
using System;
using System.Collections.Generic;

namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class ProductPricesController : Controller
    {
    
            private readonly AppDContext _appDContext;

            public ProductPricesController(AppDContext appDContext)
            {
                _appDContext = appDContext;
            }


            //Desde las apis se obtienen todos los productos
            [HttpGet]
            public StripeList<Product> Get()
            {
                ProductService serviceProduct = new ProductService();
                // List with no options returns a single page of products from Stripe, not
                // necessarily the whole catalog.
                return serviceProduct.List();
            }


            //Obtenemos los movimientos del saldo por el Id del cliente
            [HttpGet]
            public StripeList<Charge> BalanceHistory()
            {
                
                // Setting Customer limits the returned charges to those of that one Stripe
                // customer.
                ChargeListOptions options = new ChargeListOptions
                {
                    //Indicamos el id del cliente
                    Customer = "cus_PLACEHOLDER"
                };
                ChargeService service = new ChargeService();




                // Like the other List calls, this returns one page of charges as Stripe's list
                // object.
                return service.List(options);
            }

            //En caso de no tener el paymentMethodId, podemos buscarlo con esta función
            [HttpGet]
            public PaymentMethod PaymentMethod()
            {
                PaymentMethodListOptions paymentMethodOptions = new PaymentMethodListOptions
                {
                    Customer = "cus_PLACEHOLDER",
                    Type = "card"
                };

                PaymentMethod paymentMethod = new PaymentMethodService().Get("pm_PLACEHOLDER");
                return paymentMethod;
            }

            //Se obtienen todos los precios
            [HttpGet]
            public StripeList<Price> GetAllPrices()
            {
                PriceService servicePrice = new PriceService();
                // Prices are also listed without options, so only the first page is returned.
                return servicePrice.List();
            }

     
    }
}
