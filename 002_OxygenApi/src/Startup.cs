/*
 * Sets up the web app's services and its request pipeline. The host calls ConfigureServices first.
 * It binds the settings sections, registers the MongoDB services as singletons and the
 * database-bound services as scoped, adds the PostgreSQL Identity store, bearer and Google
 * sign-in, and MVC with Newtonsoft JSON, then sets the global Stripe client. Configure then
 * prepares the database and builds the middleware chain.
 */
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using OxygenApi.Data;
using OxygenApi.Models;
using OxygenApi.Services;

namespace OxygenApi
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.Configure<OxygenMongoDatabaseSettings>(Configuration.GetSection(nameof(OxygenMongoDatabaseSettings)));
            // Hands out the bound options value as IOxygenMongoDatabaseSettings, the type the
            // Mongo services' constructors take, resolved once for the app's lifetime.
            services.AddSingleton<IOxygenMongoDatabaseSettings>(sp => sp.GetRequiredService<IOptions<OxygenMongoDatabaseSettings>>().Value);
            services.Configure<TiempoEnvioSMS>(Configuration.GetSection(nameof(TiempoEnvioSMS)));

            // The code writes local DateTime values (DateTime.Now) as an Oracle TIMESTAMP takes them.
            System.AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

            services.AddSingleton<ParserService>();
            services.AddSingleton<IClientFanService, ClientFanService>();
            services.AddSingleton<ClientAudienceEvoService>();
            services.AddSingleton<AudienceSourceService>();
            services.AddSingleton<IDownloadImageService, DownloadImageService>();
            // ClientService reads the Identity users through AppDContext, so it and what takes it are scoped.
            services.AddScoped<ClientService>();
            services.AddScoped<UniversalFansServices>();

            services.AddDbContext<AppDContext>(options => options.UseNpgsql(Configuration.GetConnectionString("DefaultConnection")));
            services.AddIdentity<mUsuario, IdentityRole>()
                .AddEntityFrameworkStores<AppDContext>()
                .AddDefaultTokenProviders();

            // AddAuthentication() names no default scheme here, so the cookie scheme that
            // AddIdentity sets stays the default. Bearer and Google act only where a scheme is
            // asked for by name.
            services.AddAuthentication()
                .AddJwtBearer(options =>
                {
                    // Tokens must be signed with the UTF-8 bytes of AuthSettings:Key, and the
                    // lifetime is checked by default. The issuer and audience are not compared.
                    options.TokenValidationParameters = new TokenValidationParameters
                    {
                        ValidateIssuer = false,
                        ValidateAudience = false,
                        ValidateIssuerSigningKey = true,
                        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(Configuration["AuthSettings:Key"]))
                    };
                })
                .AddGoogle(options =>
                {
                    options.ClientId = Configuration["Authentication:Google:ClientId"];
                    options.ClientSecret = Configuration["Authentication:Google:ClientSecret"];
                    // The paths are appended directly, so each Urls: base must end with a slash.
                    options.AuthorizationEndpoint = Configuration["Urls:GoogleAccounts"] + "o/oauth2/v2/auth";
                    options.TokenEndpoint = Configuration["Urls:GoogleOAuth"] + "token";
                    options.UserInformationEndpoint = Configuration["Urls:Google"] + "oauth2/v3/userinfo";
                    options.ClaimActions.MapJsonKey("email_verified", "email_verified");
                    // The correlation cookie is marked Secure only on https requests. Lax lets it
                    // travel on the top-level redirect back from Google.
                    options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                    options.CorrelationCookie.SameSite = SameSiteMode.Lax;
                });

            services.AddControllersWithViews().AddNewtonsoftJson();

            // Sets one static Stripe client with the secret key and API base from configuration;
            // Stripe services created later use it.
            Stripe.StripeConfiguration.StripeClient = new Stripe.StripeClient(Configuration["Stripe:SecretKey"], apiBase: Configuration["Urls:Stripe"]);
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, AppDContext context)
        {
            // EnsureCreated builds the schema from the model only when the database is absent, so
            // the scripts below always run against an existing schema.
            context.Database.EnsureCreated();
            var connection = context.Database.GetDbConnection();
            connection.Open();
            // Every .sql file in the db folder beside the content root runs on each start, sorted
            // by path, so 01_a.sql runs before 02_b.sql. Each script must therefore tolerate
            // running again.
            foreach (var file in Directory.GetFiles(Path.Combine(env.ContentRootPath, "..", "db"), "*.sql").OrderBy(f => f))
            {
                using var command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(file);
                command.ExecuteNonQuery();
            }
            connection.Close();

            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Home/Error");
            }
            app.UseStaticFiles();

            // Routing must come before authentication and authorization so they see the chosen
            // endpoint, and all of them must come before UseEndpoints, which runs it.
            app.UseRouting();

            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller=Home}/{action=Index}/{id?}");
            });
        }
    }
}
