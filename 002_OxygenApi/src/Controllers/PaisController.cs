/*
 * Exposes create, read, update and delete over the Paises table through the injected EF Core
 * context. Get returns every row or one row by key, and GetAbreviatura matches on the Abreviatura
 * column. Create and Edit persist a posted entity after model validation, and Delete removes the
 * first row whose Nombre matches. Every action works on the same context field, so changes reach
 * the database only when SaveChangesAsync runs. Most failures are rethrown as a plain Exception
 * that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using OxygenApi.Data;
using OxygenApi.Models;

namespace OxygenApi.Controllers
{
    /// <summary>
    /// Because [action] is part of the template, each action name becomes a path segment, as in
    /// api/pais/get or api/pais/getabreviatura.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class PaisController : ControllerBase
    {
        public readonly AppDContext context;

        public PaisController(AppDContext context)
        {
            this.context = context;
        }


        //api/pais/get
        [HttpGet]
        public async Task<IActionResult> Get(int? id)
        {
            try
            {
                // A request without an id query value returns the full list. That list is read
                // with the synchronous ToList, while the single-row lookup uses FindAsync.
                if (id == null)
                {
                    List<Paises> paises = context.Paises.ToList();
                    return Ok(paises);
                }
                else
                {
                    // FindAsync searches by primary key and checks entities the context already
                    // tracks before it queries the database.
                    Paises pais = await context.Paises.FindAsync(id);
                    if (pais == null)
                    {
                        return NotFound($"El Pais con Id: {id}, no existe");
                    }
                    return Ok(pais);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        [HttpGet]
        public ActionResult<List<Paises>> GetAbreviatura(string abreviatura)
        {

            try
            {
                // Only null is rejected here; an empty string goes on to the query and simply
                // finds no row.
                if (abreviatura == null)
                {
                    return NotFound("La Abreviatura no puede ser vacia");
                }
                // Only the first match is returned, so if several rows share an abbreviation the
                // others never show up.
                var result = context.Paises.Where(x => x.Abreviatura.Equals(abreviatura)).FirstOrDefault();

                if (result != null)
                {
                    return Ok(result);
                }
                return NotFound("El pais con Abreviatura: " + abreviatura + ", no existe");

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        [HttpPost]
        [ActionName("Create")]
        public async Task<IActionResult> Create(Paises pais)
        {
            try
            {

                if (ModelState.IsValid)
                {
                    context.Add(pais);
                    await context.SaveChangesAsync();
                    return Ok(pais);
                }

                // The response body is the collection of model state entries, each listing its own
                // validation errors.
                return BadRequest(ModelState.Values);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }


        }

        [HttpPut]
        [ActionName("Edit")]
        public async Task<IActionResult> Edit(int id, [Bind("ID,Abreviatura,Nombre,Foto")] Paises pais)
        {
            // The id in the route must equal the ID in the body; a mismatch answers 404, not 400.
            if (id != pais.ID)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                // Marking the whole entity Modified makes SaveChanges write every mapped column
                // from the posted object, without loading the stored row first.
                context.Entry(pais).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                try
                {
                    await context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // A concurrency failure becomes 404 only if the row no longer exists;
                    // otherwise the original exception propagates unchanged.
                    if (!PaisExists(pais.ID))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return NoContent();


        }
        private bool PaisExists(int id)
        {
            // Any is translated into an existence query, so no entity is loaded or tracked.
            return context.Paises.Any(e => e.ID == id);
        }


        /// <summary>
        /// The {nombre} template is appended to the controller route, so the name is the last path
        /// segment, as in api/pais/delete/Chile.
        /// </summary>
        [HttpDelete("{nombre}")]
        [ActionName("Delete")]
        public async Task<IActionResult> Delete(string nombre)
        {
            try
            {
                // Rows are matched by Nombre, not by ID; when names repeat, only the first
                // matching row is removed.
                Paises pais = context.Paises.Where(x => x.Nombre == nombre).FirstOrDefault();
                if (pais == null)
                {
                    return NotFound(nombre);
                }
                context.Paises.Remove(pais);
                await context.SaveChangesAsync();
                return Ok($"El Pais: {pais.Nombre}, ha sido eliminado");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
    }
}
