/*
 * Manages industries and their sub-industries as REST actions over the database context, reached
 * as api/Industria/{action}. Names are stored upper-cased on create and edit, and every lookup by
 * name compares upper-cased values, so matching ignores case. Before deleting, the delete actions
 * ask ClientService whether a client still uses the industry or sub-industry name, and they refuse
 * while it does. Most actions wrap their work in try blocks that rethrow any failure as a plain
 * Exception carrying only the message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using OxygenApi.Data;
using OxygenApi.Models;
using OxygenApi.Services;

namespace OxygenApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class IndustriaController : ControllerBase
    {
        public AppDContext context;
        private readonly ClientService _ClientService;

        public IndustriaController(AppDContext context, ClientService ClientService)
        {
            this.context = context;
            _ClientService = ClientService;
        }
        /// <summary>
        /// A missing id returns every industry with its sub-industries eagerly loaded. An id with
        /// no match gives 404 rather than an empty result.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Get(int? id)
        {
            
            try
            {
                // si no me entra un id, devuelvo todos los registros
                  if (id == null)
                  {
                     var all = context.mIndustria.Include(x => x.subIndustrias).ToList();
                      return Ok(all);
                  }

                mIndustria industria = await context.mIndustria.Include(x => x.subIndustrias).Where(x => x.id == id).FirstOrDefaultAsync();

           
                if (industria == null)
                {
                    return NotFound(string.Format("La Industria con Id: {0}, no existe", id));
                }

                return Ok(industria);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
        [HttpPost]
        public async Task<IActionResult> CreateIndustria([Bind("Nombre,Descripcion,SubIndustrias")] IndustriaModel industria)
        {
            try
            {

                if(ModelState.IsValid){
                    // Names are upper-cased here so that the case-insensitive lookups in
                    // ExisteSubIndustria and the delete actions find them. A null Nombre or
                    // Descripcion throws at ToUpper and is rethrown by the catch below.
                    mIndustria mindustria = new mIndustria
                    {
                        nombre = industria.Nombre.ToUpper(),
                        descripcion = industria.Descripcion.ToUpper(),
                    };
                    if(industria.SubIndustrias != null){

                        var lSubIndustrias = new System.Collections.Generic.List<mSubIndustria>();

                        foreach (var sub in industria.SubIndustrias)
                        {
                            // Each sub-industry points back to the new industry through its
                            // navigation property, so the single Add and SaveChangesAsync below
                            // insert the industry and all its sub-industries together, with EF
                            // filling in the foreign keys.
                            mSubIndustria subIndustria = new mSubIndustria
                            {
                                nombre = sub.Nombre.ToUpper(),
                                mIndustria = mindustria
                            };
                            lSubIndustrias.Add(subIndustria);
                        }

                        mindustria.subIndustrias = lSubIndustrias;
                    }
                    
                    context.Add(mindustria);
                    await context.SaveChangesAsync();
                    // The response echoes the request model, not the saved entity, so the
                    // generated ids are not returned.
                    return Ok(industria);
                }
                return BadRequest(ModelState.Values);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        [HttpPost]
        public async Task<IActionResult> CreateSubIndustria(int idindustria, string nombreSubindustria)
        {
            try
            {
                var industria = context.mIndustria.Where(x => x.id == idindustria).FirstOrDefault();

                if (industria != null)
                {
                    // Name uniqueness is checked across all industries, not just this one. Adding
                    // 'acero' under any industry fails if 'ACERO' already exists anywhere.
                    if (!ExisteSubIndustria(nombreSubindustria))
                    {
                        var subIndustria = new mSubIndustria
                        {
                            nombre = nombreSubindustria.ToUpper(),
                            mIndustria = industria
                        };
                        context.mSubIndustria.Add(subIndustria);
                        await context.SaveChangesAsync();
                        
                        // Unlike CreateIndustria, this returns the saved entity, whose id
                        // SaveChangesAsync has filled in.
                        return Ok(subIndustria);
                    }

                    return BadRequest("Ya existe una subIndustria con el Nombre: "+nombreSubindustria+".");
                }
                return BadRequest(string.Format("No existe el id: {0}.",idindustria));
            }
            catch (Exception ex)
            {
                
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Compares upper-cased names, so a stored 'ACERO' and an incoming 'Acero' count as the
        /// same.
        /// </summary>
        private bool ExisteSubIndustria(string nombre)
        {
            return context.mSubIndustria.Any(x => x.nombre.ToUpper() == nombre.ToUpper());
        }

        [HttpPut]
        [ActionName("EditIndustria")]
        public async Task<IActionResult> EditIndustria(int idindustria, [Bind("Nombre,Descripcion")] IndustriaModel industria)
        {
            // Existence is checked first because the update below is built on a new detached
            // object, so a missing row would otherwise surface only when saving.
            var existe = context.mIndustria.Any(x => x.id == idindustria);

            if (existe && ModelState.IsValid)
            {
                mIndustria mindustria = new mIndustria
                {
                    id = idindustria,
                    nombre = industria.Nombre.ToUpper(),
                    descripcion = industria.Descripcion.ToUpper(),

                };

                // Marking a detached object Modified makes EF write every mapped column of the row
                // from this object. Any column later added to mIndustria must be set here too, or
                // it is written as its default value.
                context.Entry(mindustria).State = EntityState.Modified;

                try
                {
                    await context.SaveChangesAsync();
                    return Ok(industria);
                }
                catch (DbUpdateConcurrencyException)
                {
                    // A concurrency error means no row was updated. If the row was deleted after
                    // the existence check, the caller gets 404; otherwise the error propagates.
                    if (!context.mIndustria.Any(x => x.id == idindustria))
                    {
                        return NotFound();
                    }
                    throw;
                }
                catch (Exception ex)
                {

                    throw new Exception(ex.Message);
                }


            }

            else
            {
                // An unknown id and an invalid model both end here, and the response body is just
                // the id.
                return BadRequest(idindustria);
            }
        }
                [HttpPut]
        [ActionName("EditSubIndustria")]
        public async Task<IActionResult> EditSubIndustria(int idsubIndustria, [Bind("Nombre")] SubIndustriaModel subindustria)
        {
            // Same pattern as EditIndustria: existence and model state are checked first, and a
            // missing id or an invalid model gives 400 with the id.
            var existe = context.mSubIndustria.Any(x => x.id == idsubIndustria);

            if (existe && ModelState.IsValid)
            {
                mSubIndustria msubindustria = new mSubIndustria
                {
                    id = idsubIndustria,
                    nombre = subindustria.Nombre.ToUpper(),

                };
                // Attach, plus marking only nombre as modified, makes the UPDATE touch that single
                // column, so the sub-industry's link to its industry stays as stored.
                context.Attach(msubindustria);
                context.Entry(msubindustria).Property(x => x.nombre).IsModified = true;

                try
                {
                    await context.SaveChangesAsync();
                    return Ok(subindustria);
                }
                catch (DbUpdateConcurrencyException)
                {
                    if (!context.mSubIndustria.Any(x => x.id == idsubIndustria))
                    {
                        return NotFound();
                    }
                    throw;
                }
                catch (Exception ex)
                {

                    throw new Exception(ex.Message);
                }


            }

            else
            {
                return BadRequest(idsubIndustria);
            }
        }
        private bool PaisExists(int id)
        {
            return context.Paises.Any(e => e.ID == id);
        }

        /// <summary>
        /// The template appends the name to the action route, giving DELETE
        /// api/Industria/DeleteIndustria/{nombre}.
        /// </summary>
        [HttpDelete("{nombre}")]
        [ActionName("DeleteIndustria")]
        public async Task<IActionResult> DeleteIndustria(string nombre)
        {
            try
            {
                // Matches without regard to case. If several industries upper-case to the same
                // name, only the first one found is considered.
                var mindustria = context.mIndustria.Where(x => x.nombre.ToUpper() == nombre.ToUpper()).FirstOrDefault();
                if (mindustria == null)
                {
                    return NotFound("No existe una industria con el nombre: " + nombre);
                }
                else
                {
                    // The delete goes ahead only when BuscarIndustria returns false. True yields
                    // 400, saying the industry is assigned to a client.
                    var resultado = _ClientService.BuscarIndustria(nombre);

                    if (resultado == false)
                    {
                        context.mIndustria.Remove(mindustria);
                        await context.SaveChangesAsync();

                        return Ok("La industria: " + nombre + ", ha sido eliminada");
                    }
                    return BadRequest("No se puede eliminar la industria: " + nombre + ", pq esta asignada a un cliente");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// This overload has no route template, so it answers DELETE
        /// api/Industria/DeleteSubIndustria with idindustria and nombresubindutria taken from the
        /// query string. The overload below takes the name as a path segment instead.
        /// </summary>
        [HttpDelete]
        [ActionName("DeleteSubIndustria")]
        public async Task<IActionResult> DeleteSubIndustria(int idindustria, string nombresubindutria)
        {
            try
            {
                
                var mindustria = context.mIndustria.Where(x => x.id == idindustria).FirstOrDefault();

                if(mindustria == null){
                    return NotFound(string.Format("No existe una industria con el id: {0}",idindustria));
                }

                // The name is matched within the given industry, but the usage check below goes by
                // name alone.
                var msubindustria = context.mSubIndustria.Where(x => x.nombre.ToUpper() == nombresubindutria.ToUpper() && x.mIndustria.id == idindustria).FirstOrDefault();

                if (msubindustria == null)
                {
                    return NotFound("No existe el Nombre de la sub-industria: "+nombresubindutria);
                }
                else
                {
                    var resultado = _ClientService.BuscarSubIndustria(nombresubindutria);

                    if (resultado == false)
                    {
                        context.mSubIndustria.Remove(msubindustria);
                        await context.SaveChangesAsync();

                        return Ok("La Sub-industria: " + nombresubindutria + ", ha sido eliminada");
                    }
                    return BadRequest("No se puede eliminar la Sub-industria: " + nombresubindutria + ", pq esta asignada a un cliente");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        [HttpDelete("{nombre}")]
        [ActionName("DeleteSubIndustria")]
        public async Task<IActionResult> DeleteSubIndustria(string nombre)
        {
            try
            {
                // Without an industry id, this takes the first sub-industry whose name matches
                // under any industry.
                var msubindustria = context.mSubIndustria.Where(x => x.nombre.ToUpper() == nombre.ToUpper()).FirstOrDefault();
                if (msubindustria == null)
                {
                    return NotFound("No existe una Sub-industria con el nombre: " + nombre);
                }
                else
                {
                    var resultado = _ClientService.BuscarSubIndustria(nombre);

                    if (resultado == false)
                    {
                        context.mSubIndustria.Remove(msubindustria);
                        await context.SaveChangesAsync();

                        return Ok("La sub-industria: " + nombre + ", ha sido eliminada");
                    }
                    return BadRequest("No se puede eliminar la sub-industria: " + nombre + ", pq esta asignada a un cliente");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }    
}
