/*
 * Exposes HTTP endpoints that register and update client accounts and manage per-client background
 * tasks. Registration checks an Instagram profile through ClientService, updates the matching
 * Identity user, downloads the profile picture and stores a Clients document. Later edits keep the
 * Identity user and the stored client document in step, saving the Identity user first and the
 * client store second. Purification and engagement tasks get a comma-separated UserList of fan ids
 * and are passed to PurificacionBd or EngagementBD, which insert, update, activate or deactivate
 * them by a flag. The activate endpoints call the insert endpoints directly when no task exists
 * yet, and a profile endpoint merges Identity data, the first subscription row found and the
 * stored client document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using MongoDB.Bson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OxygenApi.ApiDb;
using OxygenApi.Data;
using OxygenApi.Enum;
using OxygenApi.Models;
using OxygenApi.Services;
using RestSharp;
using Telegram.Bot;

namespace OxygenApi.Controllers
{
    /// <summary>
    /// Every action is reached at api/Clients/{action name}, so renaming a public method changes
    /// its URL.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class ClientsController : ControllerBase
    {
        private readonly ClientService _ClientService;
        private readonly IClientFanService _ClientFanService;
        private UserManager<mUsuario> gestionUsuarios;
        /// <summary>
        /// PurificacionBd, EngagementBD and masSendingBD are created with new in the constructor
        /// rather than injected, so each controller instance holds its own.
        /// </summary>
        private PurificacionBd PurificacionBd;
        private EngagementBD EngagementBD;
        private MasSendingBD masSendingBD; 
        private ParserService _parserService;
        /// <summary>
        /// ParseController and StripeController are built by hand from this controller's own
        /// services rather than received from the container.
        /// </summary>
        private ParseController _parsecontroller;
        private IConfiguration _configuration;
        private IDownloadImageService _downloadImageService;
        private readonly AudienceSourceService _audienceSourceService;
        /// <summary>
        /// botClient posts notices to the channel named by the ChannelId setting; its token and
        /// base URL come from the AccesToken and Urls:Telegram settings.
        /// </summary>
        private readonly TelegramBotClient botClient;
        private readonly UniversalFansServices _universalfans;
        private readonly RestClient client;
        private readonly RestRequest request;
        private StripeController stripe;
        private readonly AppDContext _appDContext;
        private readonly IOptions<TiempoEnvioSMS> tiempo;
        public ClientsController(ClientService clientService, 
                                 IClientFanService clientFanService, 
                                 IOptions<TiempoEnvioSMS> time, 
                                 ParserService parserService, 
                                 UniversalFansServices universalFansServices, 
                                 IConfiguration configuration, 
                                 AudienceSourceService audienceSourceService, 
                                 UserManager<mUsuario> gestionUsuarios, 
                                 AppDContext appDContext, 
                                 IDownloadImageService downloadImageService)
        {
            _ClientService = clientService;
            _parserService = parserService;
            this.gestionUsuarios = gestionUsuarios;
            _audienceSourceService = audienceSourceService;
            _configuration = configuration;
            _universalfans = universalFansServices;
            _ClientFanService = clientFanService;
            PurificacionBd = new PurificacionBd();
            EngagementBD = new EngagementBD();
            client = new RestClient();
            _appDContext = appDContext;
            request = new RestRequest();
            masSendingBD = new MasSendingBD();
            // ParseController receives the services only after they are assigned above, so this
            // line must stay after those assignments.
            _parsecontroller = new ParseController(_parserService, _universalfans, _configuration,_audienceSourceService, _ClientFanService, _ClientService);
            botClient = new TelegramBotClient(new TelegramBotClientOptions(_configuration["AccesToken"], _configuration["Urls:Telegram"]));
            tiempo = time;
            stripe = new StripeController(_configuration, gestionUsuarios, _appDContext);
            _downloadImageService = downloadImageService;
        }

        
        
        /// <summary>
        /// Returns every client document from ClientService with no filtering.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> Get()
        {
            var _Cliente = await _ClientService.Get();
            return Ok(_Cliente);
        }

        /// <summary>
        /// A missing id returns all clients, the same as Get; otherwise the client for that id is
        /// returned.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetClients(string id)
        {
            if(id != null)
            {
                var _Cliente = await _ClientService.Get(id);
                return Ok(_Cliente);
            }
            else
            {
                var _Cliente = await _ClientService.Get();
                return Ok(_Cliente);
            }
        }
        /// <summary>
        /// Returns all fan records from the fan service synchronously.
        /// </summary>
        [HttpGet]
        public ActionResult<List<mClientFan>> Get1()
        {
            return _ClientFanService.Get();
        }
        /// <summary>
        /// Blocks on the lookup's Result and answers 404 when no client has that username.
        /// </summary>
        [HttpGet]
        public ActionResult<Clients> GetClientsbyName(string name)
        {
            var _Cliente = _ClientService.Get_ClienteBy_Username(name).Result;

            if (_Cliente == null)
            {
                return NotFound();
            }
            return _Cliente;
        }
        /// <summary>
        /// Passes the body straight to ClientService.Create and returns whatever it gives back.
        /// </summary>
        [HttpPost]
        public ActionResult<Clients> Create(Clients clients)
        {
            return _ClientService.Create(clients);
        }
        
        /// <summary>
        /// Updates the fan record by its own Id. Any exception becomes a bare 500 Problem response,
        /// and success returns an empty 200.
        /// </summary>
        [HttpPost]
        public ActionResult<Clients> Updatefanclient(mClientFan clients)
        {
            try
            {
                _ClientFanService.Updates(clients.Id, clients);
            }
            catch (Exception)
            {
                return Problem();
            }
            

            return Ok();
        }

        /// <summary>
        /// Builds and stores a purification task. An id_purificador of 0 means a new task: the fans
        /// from GetPurificador(PK) are joined by their user_igid, for example ids 11 and 22 give
        /// "11,22", and the task is inserted. Any other id updates the task, taking the user list
        /// from ListUser or, when that list is empty, from the fans again. Failures come back as a
        /// Problem response carrying the exception message.
        /// </summary>
        [HttpPost]
        [ApiExplorerSettings(IgnoreApi = true)]
        public ActionResult<mResultadoBd> Purificador(mPurificador purificador)
        {
            try
            {
              mResultadoBd _mResultadoBd = new mResultadoBd();
               
                if (purificador.id_purificador == 0)
                {
                List<mClientFan> mClienteFan =_ClientFanService.GetPurificador(purificador.PK);
                string UserLIst = string.Empty;

                for (int i = 0; i < mClienteFan.Count; i++)
                {
                  UserLIst +=mClienteFan[i].user_igid +","; 
                }
                // TrimEnd removes the trailing comma; with no fans the list stays an empty string.
                string ulist = UserLIst.TrimEnd(',');
                purificador.UserList = ulist;
                    _mResultadoBd = PurificacionBd.insertarTareasPurificacion(purificador);
                }
                else
                {
                    string users = string.Empty;
                    string ulist = string.Empty;

                    if (purificador.ListUser.Count == 0)
                    {

                         List<mClientFan> mClienteFan =_ClientFanService.GetPurificador(purificador.PK);

                      
                        for (int i = 0; i < mClienteFan.Count; i++)
                        {
                        users +=mClienteFan[i].user_igid +","; 
                        }
                        // This check keeps Remove from running on an empty string when PK has no
                        // fans, leaving ulist empty.
                        if (!string.IsNullOrEmpty(users))
                        {
                            ulist = users.Remove(users.Count() - 1);
                        }
                        
                    }
                    else
                    {

                         for (int i = 0; i < purificador.ListUser.Count; i++)
                    {
                        users += purificador.ListUser[i].ToString() +",";
                    }
                    // ListUser has at least one item in this branch, so removing the last
                    // character drops exactly the trailing comma.
                    ulist = users.Remove(users.Count() - 1);
                    }
                    purificador.UserList = ulist;
                    _mResultadoBd = PurificacionBd.UpdateTareaPurificacion(purificador);
                }
                return _mResultadoBd;
            }
            catch (HttpRequestException  httpRequestException)
            {
                return Problem(httpRequestException.Message);
            }
            catch (Exception exception)
            {
                return Problem(exception.Message);
            }
        }
        /// <summary>
        /// Reads the same fan list a purification task would use, without storing anything.
        /// </summary>
        [HttpPost] // Devuelve una lista de fans para purifaicion
        [ApiExplorerSettings(IgnoreApi = true)]
        public ActionResult<List<mClientFan>> Get_Inactivos_to_Purificador(mPurificador purificador)
        {
            try
            {
                List<mClientFan> mClienteFan = _ClientFanService.GetPurificador(purificador.PK);

                return Ok(mClienteFan);
            }
            catch (HttpRequestException httpRequestException)
            {
                return Problem(httpRequestException.Message);
            }
            catch (Exception exception)
            {
                return Problem(exception.Message);
            }
        }

        /// <summary>
        /// Same shape as Purificador for engagement tasks: id 0 inserts with fans from
        /// GetEngagement(PK), and any other id joins ListUser, sets flg_est to 1 and updates.
        /// </summary>
        [HttpPost] // Inserta una Tarea De Engagement
        [ApiExplorerSettings(IgnoreApi = true)]
        public ActionResult<mResultadoBd> Engagement(mEngagement engagement)
        {
            try
            {
                mResultadoBd _mResultadoBd = new mResultadoBd();

                if (engagement.id_engagement == 0)
                {
                    List<mClientFan> mClienteFan = _ClientFanService.GetEngagement(engagement.PK);
                    string UserLIst = string.Empty;

                    for (int i = 0; i < mClienteFan.Count; i++)
                    {
                        UserLIst += mClienteFan[i].user_igid + ",";
                    }
                    string ulist = UserLIst.TrimEnd(',');
                    engagement.UserList = ulist;
                    _mResultadoBd = EngagementBD.insertarTareasEngagement(engagement);
                }
                else
                {
                    string users = string.Empty;

                    for (int i = 0; i < engagement.ListUser.Count; i++)
                    {
                        users += engagement.ListUser[i].ToString() + ",";
                    }
                    // Remove drops the trailing comma left by the loop; ListUser 5 and 9 gives
                    // "5,9," and then "5,9".
                    string ulist = users.Remove(users.Count() - 1);
                    engagement.UserList = ulist;
                    engagement.flg_est = 1;
                    _mResultadoBd = EngagementBD.UpdateTareasEngagement(engagement);
                }
                return _mResultadoBd;
            }
            catch (HttpRequestException httpRequestException)
            {
                return Problem(httpRequestException.Message);
            }
            catch (Exception exception)
            {
                return Problem(exception.Message);
            }
        }

        /// <summary>
        /// Returns the fan list that GetEngagement would feed into a new engagement task.
        /// </summary>
        [HttpPost] // Devuelve una lista de fans para engagement
        [ApiExplorerSettings(IgnoreApi = true)]
        public ActionResult<List<mClientFan>> Get_Fans_to_Engagement(mEngagement engagement)
        {
            try
            {
                List<mClientFan> mClienteFan = _ClientFanService.GetEngagement(engagement.PK);

                return Ok(mClienteFan);
            }
            catch (HttpRequestException httpRequestException)
            {
                return Problem(httpRequestException.Message);
            }
            catch (Exception exception)
            {
                return Problem(exception.Message);
            }
        }


        /// <summary>
        /// Registers an Instagram account for an existing Identity user. The profile is fetched
        /// first and rejected, with a channel notice, when it has more than 100000 followers
        /// (exactly 100000 passes) or is private. The Identity user found by Email then takes the
        /// form fields and the Instagram id, the profile picture is downloaded, and a Clients
        /// document with status NoProcesado and upper-cased tags is created. The response body is
        /// the Instagram id.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> CheckUser([FromBody] mInstagramRegister Username)
        {
           // Sets TLS 1.2 process-wide for ServicePointManager-based connections before the
           // outbound calls.
           System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
           Task<Telegram.Bot.Types.User> userbot = botClient.GetMe();
             
            
             // Blocks on Result, so the rest of this method waits for the Instagram lookup to
             // finish.
             InstagramInfo clientinfo = _ClientService.CheckUser(Username.InstagramUser).Result;

             if (clientinfo.graphql.user.edge_Followed_By.count>100000 )
             {
                 await botClient.SendMessage(_configuration["ChannelId"], _configuration["MensajesAdmin:ErrorUserMay100k"] + ": Usuario: " +Username.InstagramUser +" " +DateTime.Now);
                 return BadRequest(_configuration["MensajesAdmin:ErrorUserMay100k"]);
             }

             if (clientinfo.graphql.user.is_private == true)
             {
                 await botClient.SendMessage(_configuration["ChannelId"], "El usuario "+ Username.InstagramUser +" es privado." );
                 return BadRequest("El usuario "+ Username.InstagramUser +" es privado");
             }
             
      
            // The Identity user must already exist; this endpoint never creates one.
            var usuario = await gestionUsuarios.FindByEmailAsync(Username.Email);
            if (usuario == null)
            {
                return BadRequest("El usuario no existe en nuestro sistema, Registrese");
            }

            usuario.InstagranUser = Username.InstagramUser;
            usuario.City = Username.City;
            usuario.Country = Username.Country;
            usuario.Nombre = Username.Name;
            usuario.PhoneNumber = Username.PhoneNumber;
            usuario.Lenguaje = Username.Lenguaje;
            usuario.IdInstagram = clientinfo.graphql.user.id;
            // Cod_Audiencia takes the same upper-cased tag string that is stored below as
            // tags.tag.
            usuario.Cod_Audiencia  = Username.GetTags().ToUpper();
            

            // The Identity user is saved before the client document is created, so a later failure
            // leaves this update in place.
            IdentityResult res = await gestionUsuarios.UpdateAsync(usuario);
            if (!res.Succeeded)
            {
                return BadRequest(res.Errors);
            }

            bool resultadoDownloadImage = await _downloadImageService.Download(clientinfo.graphql.user.profile_pic_url,Username.InstagramUser);

            // PictureProfile stores only "/{username}.jpg"; getPerfil prefixes it with the
            // DomainImages setting to build the full picture address. FechaIngreso keeps only the
            // date part.
            Clients clients = new Clients
            {
                audience_status = new mClientAudienceStatus
                {
                    status = AudienceSourceStatus.NoProcesado
                },
                info = new infoClient
                {
                    client_count_followers = clientinfo.graphql.user.edge_Followed_By.count,
                    client_count_followings = clientinfo.graphql.user.edge_Follow.count,
                    PictureProfile ="/"+ Username.InstagramUser + ".jpg" ,
                    username = Username.InstagramUser,
                    id = clientinfo.graphql.user.id,
                    email = Username.Email
                },
                tags = new Models.Tags
                {
                    country = Username.Country.ToUpper(),
                    country_target = Username.CountryTarget.ToUpper(),
                    industry = Username.Industry.ToUpper(),
                    sub_industry = Username.SubIndustry.ToUpper(),
                    tag = Username.GetTags().ToUpper()
                },
                FechaIngreso = DateTime.Now.Date
            };
            
            // An Id still null after Create is treated as a failed insert.
            var clienteCreado = _ClientService.Create(clients);

            if (clienteCreado.Id == null)
            {
                return BadRequest("Error al insertar informacion de instagram, por favor intentelo de nuevo o contacte con la administracion") ;
            }

                        
            return Ok(usuario.IdInstagram);


        }

        /// <summary>
        /// Computes empathy as a percentage: the posts the fan liked, divided by the number of
        /// posts up to and including the last one the fan liked. With ten posts where the fan liked
        /// indices 1, 4 and 7, ultimoPost is 7, so 3 / 8 * 100 gives 37.5. A missing client or a
        /// fan with no likes gives 0.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public decimal GetEmpatia(mEmpatia mempatia)
        {
            var cliente = _ClientService.Get(mempatia.clientid);
            decimal empatia;
            empatia = 0;
            if (cliente.Result != null)
            {
                    // FindLastIndex returns -1 when the fan liked no post; that ends the method
                    // with 0 and keeps the divisor below from being zero.
                    var ultimoPost = cliente.Result.posts.FindLastIndex(x => x.likers.Exists(y => y == mempatia.fansid));
                    if (ultimoPost == -1)
                    {
                        return empatia;
                    }
                    var likesCount = cliente.Result.posts.FindAll(x => x.likers.Exists(y => y == mempatia.fansid));
                    decimal numeroPorLikesCount = Convert.ToDecimal(likesCount.Count);
                    // Adding 1 turns the zero-based index into a count of posts, so the divisor is
                    // at least 1 here.
                    decimal ultimoPostCount = Convert.ToDecimal(ultimoPost + 1);
                    empatia = numeroPorLikesCount / ultimoPostCount * 100;
            }
            else
            {

                return empatia;
            }




            return empatia;
        }

        /// <summary>
        /// Sets industry, sub-industry and target country for the user found by Id. The client
        /// document is found by the user's Instagram username and updated through UpdateIndustria
        /// first. The Identity user then gets Cod_Audiencia from the model's string form and is
        /// saved whatever that update returned. A false result from the client update is reported
        /// only after the Identity save.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Insert_Cod_Aud(mCodAudRequest codaudinsert)
        {
            
            mUsuario user = await gestionUsuarios.FindByIdAsync(codaudinsert.Id);
            ChangeIndustriaModel cambioindustria = new ChangeIndustriaModel
            {
                Industria = codaudinsert.Industria,
                SubIndustria = codaudinsert.SubIndustria,
                Pais =  codaudinsert.CountryTarget
            };
            if(user == null)
            {
                return BadRequest("El usuario no existe en nuestro sistema, Registrese");
            }

            var client = _ClientService.Get_ClienteBy_Username(user.InstagranUser);
            
            // The null-conditional covers both a missing client and a client whose Id is null.
            if(client.Result?.Id == null)
            {
                return BadRequest("Ese usuario de instagram no existe en nuestro sistema, verifíquelo") ;
            }
            var insercod = _ClientService.UpdateIndustria(client.Result.info.id,cambioindustria);

            user.Cod_Audiencia = cambioindustria.ToString(); 
            var res = await gestionUsuarios.UpdateAsync(user);
            if (res.Succeeded)
            {
                // SaveChangesAsync runs only when the Identity update succeeded.
                await _appDContext.SaveChangesAsync();
            }
            if (!insercod)
            {
                return BadRequest("No se insertaron las industrias, intente más tarde");
            }
            return Ok("Industrias insertadas correctamente");
        }



        /// <summary>
        /// Writes flg_act 0 through EngagementBD; exceptions are rethrown with their original
        /// stack.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public mResultadoBd DesacTivarEngagement(mEngagement engagement)
        {
            try
            {
                engagement.flg_act = 0;
                return EngagementBD.ActDesctEngagement(engagement);
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Same as the engagement deactivation, for a mass-message task, using FLG_Act.
        /// </summary>
        [HttpPost]
        public mResultadoBd DesacTivarMensajesMass(mMasSending mensajes)
        {
            try
            {
                mensajes.FLG_Act = 0;
                return masSendingBD.ActDesctMensajeMas(mensajes);
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Deactivates the purification task by writing flg_act 0.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public mResultadoBd DesacTivarPurificacion(mPurificador purificador)
        {
            try
            {
                purificador.flg_act = 0;
                return PurificacionBd.ActDesctPurificacion(purificador);
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Activates the purification task for PK. An inactive task is switched to flg_act 1, an
        /// active one returns ID_ERROR "1" with a message, and a missing one is created by calling
        /// Purificador directly. Any exception is replaced by a generic one, which drops the
        /// original message.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public mResultadoBd ActivarTareaPurificacion(mPurificador purificador)
        {
            try
            {
                mResultadoBd _mResultadoBd = new mResultadoBd();
                mPurificador purificadorencontrado = PurificacionBd.Get_tarea_purificacionByClientId(purificador.PK);
                if (purificadorencontrado != null)
                {
                    if (purificadorencontrado.flg_act != 1)
                    {
                        purificador.flg_act = 1;
                        _mResultadoBd = PurificacionBd.ActDesctPurificacion(purificador);
                    }
                    else
                    {
                        _mResultadoBd.DES_ERROR = "la tarea ya se encuentra activa";
                        _mResultadoBd.ID_ERROR = "1";
                    }
                }
                else
                {
                    // Value is null when Purificador returned a Problem result, so this method
                    // then returns null.
                    _mResultadoBd = Purificador(purificador).Value;
                }
                return _mResultadoBd;
            }
            catch (Exception)
            {
                
                throw new Exception("No se pudo activar la tarea, pruebe mas tarde o consulte a soporte");
            }
        }

        /// <summary>
        /// Follows the same steps as the purification activation. A missing task is created through
        /// Engagement, and the original exception message is kept at the start of the new one.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public mResultadoBd ActivarTareaEngagement(mEngagement engagement)
        {
            try
            {
                mResultadoBd _mResultadoBd = new mResultadoBd();
                mEngagement engagementencontrado = EngagementBD.Get_Tarea_Engagement_by_Id(engagement.PK);
                if (engagementencontrado != null)
                {
                    if (engagementencontrado.flg_act != 1)
                    {
                        engagement.flg_act = 1;
                        _mResultadoBd = EngagementBD.ActDesctEngagement(engagement);
                    }
                    else
                    {
                        _mResultadoBd.DES_ERROR = "la tarea ya se encuentra activa";
                        _mResultadoBd.ID_ERROR = "1";
                    }
                }
                else
                {
                    // flg_est is set before the call, so a newly inserted task carries it; the
                    // update branch in Engagement sets it as well.
                    engagement.flg_est = 1;
                    _mResultadoBd = Engagement(engagement).Value;
                }
                return _mResultadoBd;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message+ "----No se pudo activar la tarea, pruebe mas tarde o consulte a soporte");
            }
        }
        
        /// <summary>
        /// Updates name, surnames, Instagram username and phone for the user found by Email.
        /// ModificoCuenta reports through bandera whether anything differs, and the request is
        /// refused when nothing does. After the Identity save, the client document is updated only
        /// when the Instagram username changed, keyed by the stored IdInstagram. An invalid model
        /// state returns the model state values.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UpdateCuenta(ChangeCuentaModel cuenta)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    var user = await gestionUsuarios.FindByEmailAsync(cuenta.Email);
                    if (user != null)
                    {
                        var bandera = false;
                        // The previous username is read first because ModificoCuenta changes user
                        // itself, not a copy.
                        var instagramanterior = user.InstagranUser;
                        mUsuario usuario_modificado = ModificoCuenta(user, cuenta,ref bandera);
                        if (bandera)
                        {
                            var res = await gestionUsuarios.UpdateAsync(usuario_modificado);
                            if (res.Succeeded)
                            {
                                if (instagramanterior != cuenta.InstaUserName)
                                {
                                    if (_ClientService.UpdateCliente(usuario_modificado.IdInstagram, cuenta))
                                    {
                                        return Ok("Cuenta Actualizado correctamente");
                                    }
                                    return BadRequest("No fue posible actualizar el cliente en la BD de Mongo");
                                }
                                return Ok("Cuenta Actualizado correctamente");
                            }
                            else
                            {
                                return BadRequest(res.Errors);
                            }
                        }
                        else
                        {
                            return BadRequest("No modifico ningun elemento");
                        }
                    }
                    else
                    {
                        return BadRequest("El Email: " + cuenta.Email + ", no esta asociado a un usuario");
                    }
                }
                return BadRequest(ModelState.Values);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

            /// <summary>
            /// Compares each field with the stored value and copies the new one when they differ,
            /// setting bandera. Names are upper-cased when written but compared as sent, so a
            /// stored "ABC" against a sent "Abc" counts as a change. A null Nombre or
            /// Primer_Apellido that differs from the stored value throws on ToUpper;
            /// Segundo_Apellido may be null.
            /// </summary>
            private mUsuario ModificoCuenta(mUsuario mUsuario, ChangeCuentaModel cuenta,ref bool bandera)
            {
                if (mUsuario.Nombre != cuenta.Nombre)
                {
                    mUsuario.Nombre = cuenta.Nombre.ToUpper();
                    bandera = true;
                }
                if (mUsuario.Primer_Apellido != cuenta.Primer_Apellido)
                {
                    mUsuario.Primer_Apellido = cuenta.Primer_Apellido.ToUpper();
                    bandera = true;
                }
                if (mUsuario.Segundo_Apellido != cuenta.Segundo_Apellido)
                {
                    mUsuario.Segundo_Apellido = cuenta.Segundo_Apellido?.ToUpper();
                    bandera = true;
                }
                if (mUsuario.InstagranUser != cuenta.InstaUserName)
                {
                    mUsuario.InstagranUser = cuenta.InstaUserName;
                    bandera = true;
                }
                if (mUsuario.PhoneNumber != cuenta.Telefono)
                {
                    mUsuario.PhoneNumber = cuenta.Telefono;
                    bandera = true;
                }
               
                return mUsuario;
            }
        /// <summary>
        /// Changes industry, sub-industry and optionally country in both Cod_Audiencia and the
        /// client document. Cod_Audiencia is read as parts joined by underscores; when Pais is
        /// empty the stored country part is kept, so "A_B_C" with Industria "x" and SubIndustria
        /// "y" becomes "X_Y_C". With Pais given, the model's string form is stored instead. The
        /// client document is updated only after the Identity save succeeds.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UpdateIndustria(ChangeIndustriaModel industria)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    var user = await gestionUsuarios.FindByEmailAsync(industria.Email);
                    if (user != null)
                    {
                        // Fewer than three parts can make the index reads below throw, and the
                        // catch rethrows that as a new Exception with the same message.
                        string[] tags = user.Cod_Audiencia.Split("_");
                        if(ModificoIndustria(tags,industria))
                        {
                            string codaud = string.IsNullOrEmpty(industria.Pais)? (industria.Industria+"_"+ industria.SubIndustria+"_"+ tags[2]).ToUpper()  : industria.ToString();
                            user.Cod_Audiencia = codaud;
                            var res = await gestionUsuarios.UpdateAsync(user);
                            if (res.Succeeded)
                            {
                                if (_ClientService.UpdateIndustria(user.IdInstagram, industria))
                                {
                                    return Ok("Cuenta Actualizada correctamente");
                                }
                                return BadRequest("No fue posible actualizar el cliente en la BD de Mongo");
                            }
                            return BadRequest(res.Errors);
                        }
                       return BadRequest("No modifico ningun elemento");
                    }
                    else
                    {
                        return BadRequest("El Email: "+industria.Email+ ", no esta asociado a un usuario");
                    }
                }
                return BadRequest(ModelState.Values);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Returns true when industry or sub-industry differs from the stored parts, or when Pais
        /// is not null and differs from the third part. Comparisons are ordinal and case-sensitive.
        /// An empty Pais is not null, so it is still compared against tags[2] and counts as a
        /// change there.
        /// </summary>
        private bool ModificoIndustria(string[] tags, ChangeIndustriaModel industria)
        {
            bool bandera = false;
            if(tags[0] != industria.Industria)
            {
                bandera = true;
            }
            if(tags[1]!= industria.SubIndustria)
            {
                bandera = true;
            }
            if(industria.Pais != null)
            {
                if(tags[2] != industria.Pais)
                {
                    bandera = true;
                }
            }

            return bandera;
        }
        
        /// <summary>
        /// Builds the profile view for the Identity user with this id. Subscription fields come
        /// from the first mSubscription row for the user, with its Prices loaded; with none, amount
        /// and count are 0 and expiry is the current time. Client fields are filled only when a
        /// client document matches the Instagram username. Any exception returns 400 with its
        /// message.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> getPerfil(string id)
        {
            try
            {
                if(id != null)
                {
                    var user = await gestionUsuarios.FindByIdAsync(id);
                    if(user != null)
                    {
                        mPerfil perfil = new mPerfil
                        {
                            UserName = user.InstagranUser,
                            id_insta = user.IdInstagram,
                            Nombre = user.Nombre +" "+ user.Primer_Apellido + " " + user.Segundo_Apellido,
                            phonenumber = user.PhoneNumber
                        };
                        
                        var subs = await _appDContext.mSubscription.Where(x => x.mUsuario.Id == id).Include(x => x.Prices).FirstOrDefaultAsync();
                        if(subs != null)
                        {
                            perfil.montosubs = subs.Prices.unit_amount;
                            perfil.intervalpayments = subs.Prices.interval;
                            perfil.intervalpaymentscount = subs.Prices.interval_count;
                            // Endedat is used when set; otherwise the current period end is shown,
                            // cut to its date.
                            perfil.ExpireSubs = (subs.Endedat ?? subs.CurrentPeriodEnd).Date;
                        }
                        else
                        {
                            perfil.montosubs = 0;
                            perfil.intervalpayments = "Sin subscripcion";
                            perfil.intervalpaymentscount = 0;
                            perfil.ExpireSubs = DateTime.Now;
                        }
                        var client = _ClientService.Get_ClienteBy_Username(user.InstagranUser).Result;
                        if(client != null)
                        {
                            perfil.Followers = client.info.client_count_followers;
                            perfil.industria = client.tags.industry;
                            perfil.subindustria = client.tags.sub_industry;
                            // PictureProfile already begins with "/", so DomainImages is joined to
                            // it without adding one.
                            perfil.ProfilePicture = _configuration["DomainImages"] + client.info.PictureProfile;
                            perfil.Email = client.info.email;
                        }
                        return Ok(perfil);
                    }
                    return BadRequest("No existe el usuario");
                }
                return BadRequest("id nulo");
                
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
