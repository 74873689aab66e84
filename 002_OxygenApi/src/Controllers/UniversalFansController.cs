/*
 * Serves fan records through UniversalFansServices, whose updates are MongoDB UpdateDefinition
 * builders, and runs maintenance on them. AsignacionTags asks AudienceSourceService for a tag for
 * each audience_source that has none yet, then marks the fan busy. GetFanToExpancion resolves a
 * user through Identity and returns fans chosen by that user's Cod_Audiencia and InstagranUser.
 * DesactivarExpancion and FreeUser pass their input straight to ExpancionBd and the fan service.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OxygenApi.ApiDb;
using OxygenApi.Data;
using OxygenApi.Enum;
using OxygenApi.Models;
using OxygenApi.Services;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class UniversalFansController : ControllerBase
    {
        private readonly UniversalFansServices _universalFansService;
        private readonly AudienceSourceService _AudienceSourceService;
        private readonly UserManager<mUsuario> _gestionUser;
        private readonly AppDContext _appDContext;
        private ExpancionBd expancionBd;
        public UniversalFansController(UniversalFansServices universalFansServices, AudienceSourceService audienceSourceService, AppDContext appDContext, UserManager<mUsuario> gestionUser)
        {
            _appDContext = appDContext;
            _universalFansService = universalFansServices;
            _AudienceSourceService = audienceSourceService;
            expancionBd = new ExpancionBd();
            _gestionUser = gestionUser;
        }

        [HttpGet]
        public ActionResult<List<UniversalFans>> Get()
        {


            return _universalFansService.Get();



        }
        [HttpGet]
        public ActionResult<List<UniversalFans>> GetFansbyName(string name)
        {
            var fan = _universalFansService.Get(name);

            // Only a null result gives 404; an empty list is returned with 200.
            if (fan == null)
            {
                return NotFound();
            }

            return fan;
        }


        [HttpPost]
        public string AsignacionTags()
        {
            var countfans = 0;
            var difcountfans = 0;
            List<UniversalFans> fans = _universalFansService.GetFanToUpdateTags();
            for (int i = 0; i < fans.Count; i++)
            {
                // The gap between the two list lengths is treated as the number of sources still
                // without a tag. For example, 5 sources and 3 tags give 2, so tags are fetched for
                // the sources at indexes 4 and 3. A gap of zero or less skips the loop.
                difcountfans = fans[i].audience_source.Count - fans[i].sub_industry.Count;
                for (int e = 0; e < difcountfans; e++)
                {
                    Task<string> subtag = _AudienceSourceService.GetTag(fans[i].audience_source[fans[i].audience_source.Count - (e + 1)]);
                    // Reading .Result blocks until each tag lookup finishes, so the lookups run
                    // one after another.
                    fans[i].sub_industry.Add(subtag.Result);
                }
                fans[i].update_at = DateTime.Now;
                // Only update_at, status and sub_industry are written; status is set to
                // FanStatus.busy and sub_industry gets the extended list.
                UpdateDefinition<UniversalFans> updatefans = Builders<UniversalFans>.Update.Set(u => u.update_at, DateTime.Now)
                                                                                            .Set(u => u.status, FanStatus.busy)
                                                                                            .Set(p => p.sub_industry, fans[i].sub_industry);
                _universalFansService.UpdateFans(fans[i].Id, updatefans);
                countfans++;
            }



            // The count is one per fan returned by GetFanToUpdateTags, including fans that needed
            // no new tag.
            return $"Se actualizaron {countfans} fans";

        }



        [HttpPost]
        public ActionResult<UniversalFans> Create(UniversalFans fans)
        {

            return _universalFansService.Create(fans);

        }


        [HttpPost]
        public async Task<IActionResult> GetFanToExpancion(mUsuario userequest)
        {
            try
            {

                var dbSubscription = _appDContext.mSubscription;

                mUsuario user = await _gestionUser.FindByIdAsync(userequest.Id);
                // No Identity user with the posted Id gives 404.
                if (user == null)
                {
                    return NotFound();
                }


                var result = _appDContext.mSubscription.Where(a => a.IdCustomer == user.IdCustomer);

                mSubscription subscription = new mSubscription();

                foreach (var item in result)
                {
                    subscription = item;


                }

                // Fans are selected with the stored user's Cod_Audiencia and InstagranUser, not
                // with the values in the posted object.
                List<UniversalFans> fans = _universalFansService.GetFanToExpancion(user.Cod_Audiencia, user.InstagranUser);
                return Ok(fans);


            }

            catch (HttpRequestException e)
            {

                // Both catch branches return a ProblemDetails response carrying the exception
                // message.
                return Problem(e.Message);
            }
            catch (Exception ex)
            {

                return Problem(ex.Message);
            }
        }

        [HttpPost]
        public mResultadoBd DesactivarExpancion(mExpancion expancion)
        {
            try
            {
                // flg_act is forced to 0 before the call, so this action always deactivates,
                // whatever value the client sent.
                expancion.flg_act = 0;
                return expancionBd.ActDesctExpancion(expancion);
            }
            catch (Exception)
            {
                throw;
            }
        } 

        [HttpPost]
        public List<string> FreeUser(List<Int64> ListUser)
        {
            try
            {
                // The list of ids goes to the fan service as it is, and the strings the service
                // returns are the response.
                return _universalFansService.FreeUser(ListUser);
               
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
    }
}
