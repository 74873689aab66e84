/*
 * Handles account registration and sign-in for two kinds of caller: web forms, which get Razor
 * views and redirects, and mobile JSON clients, which get an mLoginResponse carrying a signed JWT.
 * Every flow resolves an mUsuario through the Identity UserManager, signs it in with
 * SignInManager, and builds the same token: Email and NameIdentifier claims, HMAC-SHA256 with the
 * AuthSettings:Key secret, 30 days' lifetime. Mobile registration also checks the submitted
 * profile through ClientService and stores a Clients record before it creates the Identity user.
 * External sign-in goes through a Google access-token check, or through the SignInManager
 * challenge/callback pair ending in ExternalLoginCallback.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using OxygenApi.Data;
using OxygenApi.Models;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Net.Http;
using OxygenApi.ApiDb;
using Stripe;
using OxygenApi.Services;
using OxygenApi.Enum;
using Stripe.Reporting;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.IO;
using Telegram.Bot;
using SignInResult = Microsoft.AspNetCore.Identity.SignInResult;

namespace OxygenApi.Controllers {
    /// <summary>
    /// The [action] template puts each action at its own method name, so both Login overloads share
    /// one path and are told apart by HTTP verb. Method-level Route attributes further down are
    /// combined with this template.
    /// </summary>
    [Route("[action]")]
    [ApiController]
    public class LoginController : Controller {
        /// <summary>
        /// Identity store for mUsuario: email and user-name lookups, creation with or without a
        /// password, and linking external logins.
        /// </summary>
        private UserManager<mUsuario> gestionUsuarios;
        /// <summary>
        /// Checks passwords and issues the cookie sign-in that runs alongside the JWT handed to
        /// mobile clients.
        /// </summary>
        private readonly SignInManager<mUsuario> gestionLogin;
        /// <summary>
        /// Reads Instagram-side profile data and keeps the Clients records that RegistrarMovil
        /// creates, and removes again when the Identity user cannot be made.
        /// </summary>
        private readonly ClientService _clientService;
        private IConfiguration _configuration;
        private StripeController stripe;
        private TelegramBotClient botClient;
        private readonly AppDContext _appDContext;
        /// <summary>
        /// Source of the language list that the registration view shows in ViewBag.Lenguajes.
        /// </summary>
        private TagsBD lengbd = new TagsBD();

        /// <summary>
        /// The dependency-injection container supplies these services. The Stripe controller and
        /// the bot client are built by hand here, once for each controller instance.
        /// </summary>
        public LoginController(UserManager<mUsuario> gestionUsuarios, SignInManager<mUsuario> gestionLogin, IConfiguration configuration,AppDContext appDContext,ClientService clientService)
        {
            this.gestionUsuarios = gestionUsuarios;
            this.gestionLogin = gestionLogin;
            _appDContext = appDContext;
            _configuration = configuration;
            // The controller is made directly from the same configuration, user manager and
            // context, not resolved from the container.
            stripe = new StripeController(_configuration,gestionUsuarios,_appDContext);
            _clientService = clientService;
            // The bot client takes its token from the AccesToken key and its server address from
            // Urls:Telegram. RegistrarMovil uses it to post admin notices to the ChannelId
            // channel.
            botClient = new TelegramBotClient(new TelegramBotClientOptions(_configuration["AccesToken"], _configuration["Urls:Telegram"]));
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<ActionResult> Login(string returnurl)
        {
           // The login view gets the return URL together with every registered external
           // authentication scheme, so it can show one button for each provider.
           return View(new mLoginModel { UrlRetorno = returnurl, LoginExternos = (await gestionLogin.GetExternalAuthenticationSchemesAsync()).ToList() });
        }

        [HttpGet]
        [AllowAnonymous]
        public ActionResult Registrar()
        {
            // ViewBag does not survive between requests, so every path that renders the Registrar
            // view fills the language list again first.
            ViewBag.Lenguajes = lengbd.Get_Lenguajes();
            return View();
        }


        /// <summary>
        /// Web registration. On success the user is signed in by cookie and sent to AudienceSource.
        /// On any failure the form comes back with model errors.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<ActionResult> Registrar([FromForm]mRegistro registro)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    mUsuario usuario = new mUsuario { UserName = registro.UserName, Email = registro.Email ,Nombre = registro.Nombre,Primer_Apellido = registro.Primer_Apellido,Segundo_Apellido = registro.Segundo_Apellido, PhoneNumber = registro.Phone_Number,Country = registro.Country,City = registro.City,Lenguaje = registro.Lenguaje};

                    mUsuario existe_user;
                    // The email is checked before CreateAsync so the common duplicate case gives a
                    // clear message. A duplicate that slips past this check between lookup and
                    // insert is handled in the catch block.
                    existe_user = await gestionUsuarios.FindByEmailAsync(registro.Email);
                    if (existe_user != null)
                    {
                        ModelState.AddModelError(string.Empty, "This Email already exists");
                        ViewBag.Lenguajes = lengbd.Get_Lenguajes();
                        return View(registro);
                    }

                    // CreateAsync hashes the password and applies the Identity password and user
                    // rules. Each rule that fails comes back in result.Errors.
                    IdentityResult result = await gestionUsuarios.CreateAsync(usuario, registro.Password);
                    if (result.Succeeded)
                    {
                        // The second argument is isPersistent false, so the sign-in cookie lasts
                        // only for the browser session.
                        await gestionLogin.SignInAsync(usuario, false);
                        // AQUI ES DONDE SE DEFINE EL TOKEN.....

                        var claims = new[]
                        {
                            new Claim(JwtRegisteredClaimNames.Email, registro.Email),
                            new Claim(ClaimTypes.NameIdentifier, usuario.Id)
                        };

                        // The signing key is the UTF-8 bytes of the AuthSettings:Key configuration
                        // value. The token can only be validated with that same value.
                        var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                        // The expiry is 30 days after the server's local clock at issue time.
                        var token = new JwtSecurityToken(
                            expires: DateTime.Now.AddDays(30),
                            claims: claims,
                            signingCredentials: new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256)
                        );

                        var _token = new JwtSecurityTokenHandler().WriteToken(token);

                        return RedirectToAction("AudienceSource","AudienceSource");

                    }
                    else
                    {
                        // Each Identity error becomes a form-level model error, so all failed
                        // rules show together on the page.
                        foreach (IdentityError error in result.Errors)
                        {
                            ModelState.AddModelError(String.Empty, error.Description);
                        }
                    }
                }
                ViewBag.Lenguajes = lengbd.Get_Lenguajes();
                return View(registro);            
            }catch(Exception e)
            {
                // The inner exception message must match, character for character, the fixed
                // database text for a unique-constraint breach on the users' email index. Any
                // other exception only re-renders the form, with no message added.
                if (e.InnerException != null && e.InnerException.Message.Equals("ORA-00001: unique constraint (APIINST.AK_AspNetUsers_Email) violated\nORA-06512: at line 3"))
                {
                    ModelState.AddModelError(string.Empty, "This Email already exists");
                }
                ViewBag.Lenguajes = lengbd.Get_Lenguajes();
                return View(registro);
            }
        }

        /// <summary>
        /// Mobile registration with a JSON body. It returns an mLoginResponse with a token, or
        /// BadRequest with a reason. Unlike the web form, it also requires a public profile in
        /// InstaUserName and writes a Clients record.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<IActionResult> RegistrarMovil([FromBody]mRegistro registro)
        {
            try
            {
                // The response object is built early but is filled in only on the success path.
                mLoginResponse tokenlogin = new mLoginResponse();
                if (ModelState.IsValid)
                {
                    mUsuario usuario = new mUsuario { UserName = registro.UserName, Email = registro.Email,Lenguaje = registro.Lenguaje, Nombre = registro.Nombre, Primer_Apellido = registro.Primer_Apellido, Segundo_Apellido = registro.Segundo_Apellido, PhoneNumber = registro.Phone_Number, Country = registro.Country, InstagranUser = registro.InstaUserName};
                    mUsuario existe_user;
                    existe_user = await gestionUsuarios.FindByEmailAsync(registro.Email);
                    if (existe_user != null)
                    {
                        ModelState.AddModelError(string.Empty, "This Email already exists");
                        return BadRequest(registro);
                    }

                    // The profile lookup runs synchronously. A null graphql section means no
                    // profile was found, and the request stops before anything is stored.
                    var clientinfo = _clientService.CheckUser(usuario.InstagranUser).Result;
                    if (clientinfo.graphql == null)
                    {
                        return BadRequest($"El usuario {usuario.InstagranUser} no existe");
                    }
                    else
                    {
                        // Profiles with more than 100000 followers are refused and the admin
                        // channel is told. For example, 100001 followers is rejected, while
                        // exactly 100000 passes on to the next check.
                        if(clientinfo.graphql.user.edge_Followed_By.count > 100000)
                        {
                            await botClient.SendMessage($"{_configuration["ChannelId"]}",_configuration["MensajesAdmin:ErrorUserMay100k"] + ": Usuario: " + usuario.InstagranUser + " " + DateTime.Now.ToString());
                            return BadRequest(_configuration["MensajesAdmin:ErrorUserMay100k"]);
                        }
                        // Private profiles are refused as well, and the channel is told before the
                        // error is returned.
                        if (clientinfo.graphql.user.is_private)
                        {
                            await botClient.SendMessage($"{_configuration["ChannelId"]}", $"El usuario {usuario.InstagranUser} es privado.");
                            return BadRequest($"El usuario {usuario.InstagranUser} es privado"); 
                        }

                        // A non-null result means a client record already exists for this profile
                        // name, so a second account for the same profile is refused.
                        var CheckUser = _clientService.CheckInstagramName(usuario.InstagranUser);
                        if (CheckUser != null)
                        {
                            return BadRequest("Este usuario de instagram ya existe");
                        }

                        // The client record copies the follower and following counts from the
                        // lookup, is dated with today's date only, and starts its audience status
                        // at NoProcesado with empty tags.
                        var client = new Clients()
                        {
                            info = new infoClient
                            {
                                id = clientinfo.graphql.user.id,
                                client_count_followers = clientinfo.graphql.user.edge_Followed_By.count,
                                client_count_followings = clientinfo.graphql.user.edge_Follow.count,
                                country = registro.Country,
                                phone = registro.Phone_Number,
                                username = registro.InstaUserName,
                                name = registro.Nombre,
                                email = registro.Email

                            },
                            FechaIngreso = DateTime.Now.Date,
                            audience_status = new mClientAudienceStatus
                            {
                                status = AudienceSourceStatus.NoProcesado
                            },
                            tags = new Tags()

                        };

                        // The client record is written before the Identity user exists. A null Id
                        // on the returned record means the write failed, and the request stops
                        // there.
                        var clientestado = _clientService.Create(client);
                        if (clientestado.Id == null)
                        {
                            return BadRequest("Hemos tenido problemas para registrarte en nuestro sistema, por favor inténtalo más tarde");
                        }

                        // The Identity user keeps the profile id, so LoginMovil can return
                        // IdInstagram later without a second lookup.
                        usuario.IdInstagram = clientinfo.graphql.user.id;

                        // A null password here would create a user with no password. The mobile
                        // flow always passes the submitted one.
                        IdentityResult result = await gestionUsuarios.CreateAsync(usuario, registro.Password);
                        if (result.Succeeded)
                        {
                            await gestionLogin.SignInAsync(usuario, false);
                            // AQUI ES DONDE SE DEFINE EL TOKEN.....

                            var claims = new[]
                            {
                                new Claim(JwtRegisteredClaimNames.Email, registro.Email),
                                new Claim(ClaimTypes.NameIdentifier, usuario.Id)
                            };

                            var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                            var token = new JwtSecurityToken(
                                expires: DateTime.Now.AddDays(30),
                                claims: claims,
                                signingCredentials: new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256)
                            );

                            var _token = new JwtSecurityTokenHandler().WriteToken(token);

                            // The mobile response carries the token itself, plus the profile and
                            // user identifiers the app needs afterwards.
                            tokenlogin.AuthToken = _token;
                            tokenlogin.InstagramUser = registro.InstaUserName;
                            tokenlogin.IdInstagram = clientinfo.graphql.user.id;
                            tokenlogin.id = usuario.Id;
                            tokenlogin.UserEmail = registro.Email;
                            // ValidTo is read back from the token's exp claim and is in UTC,
                            // whereas expiry was set from local time.
                            tokenlogin.DateExpire = token.ValidTo;
                            tokenlogin.Name = usuario.Nombre;

                            return Ok(tokenlogin);

                        }
                        else
                        {
                            // If Identity rejects the user, the client record made above is
                            // removed, so the two stores do not hold a client without an account.
                            _clientService.Remove(clientestado.Id);
                            return BadRequest(result.Errors);
                        }
                    }
                }
                // Reached only when model binding or validation failed. The submitted body is
                // echoed back.
                return BadRequest(registro);
            }
            catch (Exception e)
            {
                // The same fixed duplicate-email text as in the web flow is matched here. The
                // response body is the submitted registration in every case.
                if (e.InnerException != null && e.InnerException.Message.Equals("ORA-00001: unique constraint (APIINST.AK_AspNetUsers_Email) violated\nORA-06512: at line 3"))
                {
                    ModelState.AddModelError(string.Empty, "This Email already exists");

                }
                ViewBag.Lenguajes = lengbd.Get_Lenguajes();
                return BadRequest(registro);
            }
        }

        /// <summary>
        /// Web login. The UsernameEmail field is treated as an email if it looks like one, and as a
        /// user name otherwise. Both branches verify the password and redirect to AudienceSource.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<ActionResult> Login([FromForm] mLoginModel login)
        {
            if (ModelState.IsValid)
            {
                if (Regex.IsMatch(login.UsernameEmail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    mUsuario u = await gestionUsuarios.FindByEmailAsync(login.UsernameEmail);
                    if (u == null)
                    {
                        ModelState.AddModelError(string.Empty, "El email no existe");
                        return View(login);
                    }
                    SignInResult result;

                    // isPersistent true keeps the cookie across browser sessions. lockoutOnFailure
                    // false means wrong passwords never add up toward a lockout.
                    result = await gestionLogin.PasswordSignInAsync(u, login.Password, true, false);
                    if (!result.Succeeded)
                    {
                        ModelState.AddModelError(string.Empty, "Contraseña incorrecta");
                        return View(login);
                    }

                    var claims = new[]
                        {
                            new Claim(JwtRegisteredClaimNames.Email, u.Email),
                            new Claim(ClaimTypes.NameIdentifier, u.Id)
                        };

                    var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                    var token = new JwtSecurityToken(
                        expires: DateTime.Now.AddDays(30),
                        claims: claims,
                        signingCredentials: new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256)
                    );

                    var _token = new JwtSecurityTokenHandler().WriteToken(token);

                    return RedirectToAction("AudienceSource", "AudienceSource");

                }

                mUsuario user;
                // Reached only when the input does not look like an email address.
                user = await gestionUsuarios.FindByNameAsync(login.UsernameEmail);
                if(user == null)
                {
                    ModelState.AddModelError(string.Empty, "El usuario no existe");
                    return View(login);
                }
                SignInResult result2;
                result2 = await gestionLogin.PasswordSignInAsync(user, login.Password, true, false);
                if (!result2.Succeeded)
                {
                    ModelState.AddModelError(string.Empty, "Contraseña incorrecta");
                    return View(login);
                }

                // In the user-name branch the Email claim carries the user name, not the stored
                // email.
                var claims2 = new[]
                        {
                            new Claim(JwtRegisteredClaimNames.Email, user.UserName),
                            new Claim(ClaimTypes.NameIdentifier, user.Id)
                        };

                var securityKey2 = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                var token2 = new JwtSecurityToken(
                    expires: DateTime.Now.AddDays(30),
                    claims: claims2,
                    signingCredentials: new SigningCredentials(securityKey2, SecurityAlgorithms.HmacSha256)
                );

                var _token2 = new JwtSecurityTokenHandler().WriteToken(token2);

                return RedirectToAction("AudienceSource", "AudienceSource");

            }
            return View(login);
        }


        /// <summary>
        /// Mobile login. It resolves the user the same way as the web form, but answers in JSON: a
        /// token response on success, or a BadRequest with a short message.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<ActionResult> LoginMovil([FromBody] mLoginRequest login)
        {
            
            mLoginResponse tokenlogin = new mLoginResponse();
            // The placeholder instance is always replaced by a lookup result, or the method
            // returns first.
            mUsuario user = new mUsuario();
            if (ModelState.IsValid)
            {
                // The same email-shape test as the web login picks email lookup or user-name
                // lookup.
                if (Regex.IsMatch(login.UsernameEmail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    user = await gestionUsuarios.FindByEmailAsync(login.UsernameEmail);
                    if (user == null)
                    {
                        return BadRequest("El email no existe");
                    }              
                }
                else
                {
                    user = await gestionUsuarios.FindByNameAsync(login.UsernameEmail);
                    if (user == null)
                    {
                        return BadRequest("El usuario no existe");
                    }
                }

                
                SignInResult result;
                // A cookie sign-in is still issued to mobile callers. The JWT below is the
                // credential they receive in the body.
                result = await gestionLogin.PasswordSignInAsync(user, login.Password, true, false);
                if (!result.Succeeded)
                {
                    return BadRequest("Contraseña incorrecta");
                }

                // Unlike the web user-name branch, the Email claim here always holds the stored
                // email, whichever field was used to log in.
                var claims = new[]
                        {
                            new Claim(JwtRegisteredClaimNames.Email, user.Email),
                            new Claim(ClaimTypes.NameIdentifier, user.Id)
                        };

                var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                var token = new JwtSecurityToken(
                    expires: DateTime.Now.AddDays(30),
                    claims: claims,
                    signingCredentials: new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256)
                );

                var jwt = new JwtSecurityTokenHandler().WriteToken(token);
                tokenlogin.AuthToken = jwt;
                tokenlogin.InstagramUser = user.InstagranUser;
                tokenlogin.UserEmail = user.Email;
                tokenlogin.IdInstagram = user.IdInstagram;
                tokenlogin.DateExpire = token.ValidTo;
                tokenlogin.Name = user.Nombre;
                tokenlogin.id = user.Id;
                return Ok(tokenlogin);

            }
            // Invalid model state returns the request body as received.
            return BadRequest(login);
        }

        /// <summary>
        /// Starts a web external login. The antiforgery check needs the token from the login form,
        /// and the provider name must match a registered authentication scheme.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult LoginExterno([FromForm] string proveedor, string returnurl)
        {
            // The provider redirects back to ExternalLoginCallback, and returnurl is carried along
            // as a query value.
            var redirectUrl = Url.Action(nameof(ExternalLoginCallback), new { returnUrl = returnurl });
            var properties = gestionLogin.ConfigureExternalAuthenticationProperties(proveedor, redirectUrl);
            // ChallengeResult hands control to the named scheme's handler, which redirects the
            // browser to the provider.
            return new ChallengeResult(proveedor, properties);
        }

        /// <summary>
        /// The same challenge as LoginExterno, but with no antiforgery check, and provider and
        /// return URL come from a JSON body.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public IActionResult LoginExternoMovil([FromBody]mLoginExterno loginext)
        {
            var redirectUrl = Url.Action(nameof(ExternalLoginCallback), new { returnUrl = loginext.returnurl });
            var properties = gestionLogin.ConfigureExternalAuthenticationProperties(loginext.proveedor, redirectUrl);
            return new ChallengeResult(loginext.proveedor, properties);

        }

        /// <summary>
        /// Mobile sign-in with a Google access token. The token is checked against the tokeninfo
        /// endpoint, the user is found or created by the verified email, and a JWT response is
        /// returned.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public async Task<IActionResult> ExternalLogin(string AccessToken)
        {
            mLoginResponse tokenlogin = new mLoginResponse();
            
            
            var httpclient = new HttpClient();
            // A null AccessToken becomes an empty query value, which the endpoint answers with a
            // failure status, so the request is rejected.
            var response = await httpclient.GetAsync(_configuration["Urls:Google"] + "oauth2/v3/tokeninfo?access_token=" + Uri.EscapeDataString(AccessToken ?? string.Empty));
            if (!response.IsSuccessStatusCode)
            {
                
                return BadRequest("Token invalido");
            }
            var tokenInfoJson = await response.Content.ReadAsStringAsync();
            GoogleApiTokenInfo googleApiTokenInfo = JsonConvert.DeserializeObject<GoogleApiTokenInfo>(tokenInfoJson);
            


                // Convert.ToInt32 turns a missing expires_in into 0, which is rejected here. A
                // non-numeric value throws instead.
                if (Convert.ToInt32(googleApiTokenInfo.expires_in) <= 0)
                {
                    return BadRequest("El token ha expirado");
                }
                // The token must be issued for this application's configured client id, and it
                // must report a verified email. Otherwise it is refused.
                if (googleApiTokenInfo.aud != _configuration["Authentication:Google:ClientId"] || !Convert.ToBoolean(googleApiTokenInfo.emailverified))
                {
                    return BadRequest("Token invalido");
                }


                // The lookup blocks on Result. Email is the only key that links a Google account
                // to an existing user.
                var user = gestionUsuarios.FindByEmailAsync(googleApiTokenInfo.email).Result;
                
                IdentityResult result;
                if (user == null)
                {
                    // New users get the email as their user name and no password, so they can only
                    // come back through external sign-in.
                    user = new mUsuario() { Email = googleApiTokenInfo.email, UserName = googleApiTokenInfo.email, EmailConfirmed = Convert.ToBoolean(googleApiTokenInfo.emailverified) };
                    result = await gestionUsuarios.CreateAsync(user);
                    if (!result.Succeeded)
                    {
                        return BadRequest(result.Errors);
                    }
                    // Session-only cookie sign-in, matching the one for returning users below.
                    await gestionLogin.SignInAsync(user, false);

                    var claims = new[]
                      {
                            new Claim(JwtRegisteredClaimNames.Email, user.Email),
                            new Claim(ClaimTypes.NameIdentifier,user.Id)
                      };

                    var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                    var token = new JwtSecurityToken(
                        expires: DateTime.Now.AddDays(30),
                        claims: claims,
                        signingCredentials: new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256)
                    );

                    var _token = new JwtSecurityTokenHandler().WriteToken(token);
                    tokenlogin.AuthToken = _token;
                    // A user created here has no profile data yet, so the response uses
                    // placeholder text and a null profile id.
                    tokenlogin.InstagramUser = "No registrado";
                    tokenlogin.UserEmail = user.Email;
                    tokenlogin.IdInstagram = null;
                    tokenlogin.DateExpire = token.ValidTo;
                    tokenlogin.Name = "No registrado";
                    tokenlogin.id = user.Id;
                    return Ok(tokenlogin);
                }

                // An existing user is signed in without any password check, on the strength of the
                // verified email alone.
                await gestionLogin.SignInAsync(user, false);

                var claims2 = new[]
                      {
                            new Claim(JwtRegisteredClaimNames.Email, user.Email),
                            new Claim(ClaimTypes.NameIdentifier,user.Id)
                      };

                var securityKey2 = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthSettings:Key"]));

                var token2 = new JwtSecurityToken(
                    expires: DateTime.Now.AddDays(30),
                    claims: claims2,
                    signingCredentials: new SigningCredentials(securityKey2, SecurityAlgorithms.HmacSha256)
                );

                var _token2 = new JwtSecurityTokenHandler().WriteToken(token2);
                tokenlogin.AuthToken = _token2;
                tokenlogin.InstagramUser = user.InstagranUser;
                tokenlogin.UserEmail = user.Email;
                tokenlogin.IdInstagram = user.IdInstagram;
                tokenlogin.DateExpire = token2.ValidTo;
                tokenlogin.Name = user.Nombre;
                tokenlogin.id = user.Id;
                
                return Ok(tokenlogin);

            }
            /// <summary>
            /// Provider callback for LoginExterno and LoginExternoMovil. It reads the external
            /// login info that the middleware stored and signs in, creating or linking a local user
            /// when needed.
            /// </summary>
            [AllowAnonymous]
            [HttpGet]
            [Route("signin-google")]
            [Route("signin-facebook")]
            public async Task<ActionResult> ExternalLoginCallback(string returnUrl = null, string remoteError = null)
            {
                Console.WriteLine("EntreAqui");
                // With no return URL, the user goes to the AudienceSource page.
                returnUrl = returnUrl ?? Url.Content("~/AudienceSource");
                Console.WriteLine(returnUrl);
                // Every error path re-renders the Login view, so its model needs the scheme list
                // again.
                var loginmodel = new mLoginModel() { UrlRetorno = returnUrl, LoginExternos = (await gestionLogin.GetExternalAuthenticationSchemesAsync()).ToList() };


                // remoteError is set when the provider itself reported a failure on its redirect
                // back.
                if (remoteError != null)
                {
                    ModelState.AddModelError(string.Empty, "Error en el proveedor externo: " + remoteError);
                    return View("Login", loginmodel);
                }


                // A null result means no external login info could be read for this request, for
                // example when the callback is opened directly.
                var info = await gestionLogin.GetExternalLoginInfoAsync();
                if (info == null)
                {
                    ModelState.AddModelError(string.Empty, "Error cargando informacion");
                    return View("Login", loginmodel);
                }
                SignInResult result;

                // The final true skips two-factor checks. Success means this provider key is
                // already linked to a local user.
                result = await gestionLogin.ExternalLoginSignInAsync(info.LoginProvider, info.ProviderKey, false, true);
                if (result.Succeeded)
                {
                    return LocalRedirect(returnUrl);
                }

                else
                {
                    // Without an email claim there is no way to match or create a local user, so
                    // the flow ends on the error view.
                    var email = info.Principal.FindFirstValue(ClaimTypes.Email);
                    if (email != null)
                    {
                        // A brand-new user is created without a verified-email check. An existing
                        // user with the same email is linked only if the provider sets
                        // email_verified.
                        var user = await gestionUsuarios.FindByEmailAsync(email);
                        if (user == null)
                        {
                            user = new mUsuario() { UserName = email, Email = email };
                            IdentityResult resultado;
                            resultado = await gestionUsuarios.CreateAsync(user);
                            if (!resultado.Succeeded)
                            {
                                foreach (IdentityError error in resultado.Errors)
                                {
                                    ModelState.AddModelError(string.Empty, error.Description);
                                }
                                return View("Login", loginmodel);
                            }
                        }
                        else if (!Convert.ToBoolean(info.Principal.FindFirstValue("email_verified")))
                        {
                            // Convert.ToBoolean gives false for a missing email_verified claim, so
                            // existing accounts are not linked unless the provider states that the
                            // email is verified.
                            ModelState.AddModelError(string.Empty, "El proveedor externo no ha verificado el email " + email);
                            return View("Login", loginmodel);
                        }
                        // After linking, the provider key matches in ExternalLoginSignInAsync, so
                        // later visits succeed at the first step.
                        await gestionUsuarios.AddLoginAsync(user, info);
                        await gestionLogin.SignInAsync(user, false);
                        return LocalRedirect(returnUrl);
                    }

                    // Shown when the provider gives no email claim.
                    ViewBag.ErrorTitle = "Email no encontrado";
                    ViewBag.ErrorMessage = "Contacta con soporte@mail.example";
                    return View("Error");
                }
            }
        }
    }
