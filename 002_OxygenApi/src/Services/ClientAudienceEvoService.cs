/*
 * Stores and reads per-user audience growth documents in a MongoDB collection, each holding a
 * fans_evo list of dated daily fan counts. The constructor opens the collection named in the
 * settings, and the CRUD methods match documents by Id or by user_id. Evolucion_Crecimiento reads
 * a user's first document and derives average daily and monthly gains plus a list of entries.
 * Update_Fans_Evo finds a user's document and appends one entry through the Updates overload that
 * takes an update definition.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;


namespace OxygenApi.Services
{
    public class ClientAudienceEvoService
    {
        private readonly IMongoCollection<mClientAudienceEvo> _clientAudienceEvos;

        /// <summary>
        /// Each service instance builds its own MongoClient from the settings' connection string,
        /// database name and collection name.
        /// </summary>
        public ClientAudienceEvoService(IOxygenMongoDatabaseSettings settings)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _clientAudienceEvos = database.GetCollection<mClientAudienceEvo>(settings.ClientAudienceEvoCollectionName);

        }

        /// <summary>
        /// The filter is always true, so this returns every document in the collection.
        /// </summary>
        public List<mClientAudienceEvo> Get() =>
            _clientAudienceEvos.Find(client => true).ToList();

        public List<mClientAudienceEvo> Get(string userid)
        {
            try
            {
                return _clientAudienceEvos.Find(fan => fan.user_id.Equals(userid)).ToList();
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the same instance it was given, after inserting it.
        /// </summary>
        public mClientAudienceEvo Create(mClientAudienceEvo fan)
        {
            _clientAudienceEvos.InsertOne(fan);
            return fan;
        }

        #region Método Update
        /// <summary>
        /// ReplaceOne swaps the whole stored document whose Id matches for evo, so fields missing
        /// from evo are not kept.
        /// </summary>
        public void Updates(string id, mClientAudienceEvo evo)
        {
            _clientAudienceEvos.ReplaceOne(x => x.Id == id, evo);
        }

        /// <summary>
        /// Applies only the operators in the definition to the document whose Id matches;
        /// Update_Fans_Evo uses this overload to push a new entry.
        /// </summary>
        public void Updates(string id, UpdateDefinition<mClientAudienceEvo> updatedefinition)
        {
            _clientAudienceEvos.UpdateOne(x => x.Id == id, updatedefinition);
        }

        #endregion

        /// <summary>
        /// Only client.Id is used to find the document to delete.
        /// </summary>
        public void Remove(mClientAudienceEvo client) =>
            _clientAudienceEvos.DeleteOne(fan => fan.Id == client.Id);

        public void Remove(string id) =>
            _clientAudienceEvos.DeleteOne(fan => fan.Id == id);


        /// <summary>
        /// Returns an object with default values when the user has no document; otherwise only the
        /// first matching document is used.
        /// </summary>
        public mEvolucionCrecimiento Evolucion_Crecimiento(string user_id)
        {
            try
            {
                mEvolucionCrecimiento evo = new mEvolucionCrecimiento();
                var datos = Get(user_id).FirstOrDefault();
                if (datos != null)
                {
                    // Average, Min and Last throw on an empty fans_evo; the catch below rethrows
                    // with the message only.
                    evo.AvgSeguidoresDiarios = datos.fans_evo.Average(x => x.cant_fans_dia);
                    var UltimoRegistro = datos.fans_evo.OrderBy(x => x.fecha).Last();
                    var PrimeraFechaGrabada = datos.fans_evo.Min(x => x.fecha);
                    // Whole calendar months between the oldest and the newest entry, the span of the
                    // data, ignoring days: month 11 of one year to month 3 of the next gives
                    // (3 - 11) + 12 * 1 = 4.
                    int MesesDiferencia = Math.Abs((UltimoRegistro.fecha.Month - PrimeraFechaGrabada.Month) + 12 * (UltimoRegistro.fecha.Year - PrimeraFechaGrabada.Year));
                    if (MesesDiferencia > 0)
                    {
                        var Suma = datos.fans_evo.Sum(x => x.cant_fans_dia);
                        // For example, a sum of 120 over a span of 4 months gives 30.
                        evo.AvgSeguidoresMensuales = (double)Suma / MesesDiferencia;
                    }
                    else
                    {
                        // All entries are in one month, so that month's gains are the average.
                        evo.AvgSeguidoresMensuales = datos.fans_evo.Sum(x => x.cant_fans_dia);
                    }

                    // Below 60 entries the document's own list is handed back unchanged, in stored
                    // order.
                    if (datos.fans_evo.Count < 60)
                    {
                        evo.Listado = datos.fans_evo;
                    }
                    else
                    {
                        // Larger lists are copied newest first, stopping once count passes 60.
                        var ordenado = datos.fans_evo.OrderByDescending(x => x.fecha);
                        int count = 0;
                        foreach (var o in ordenado)
                        {
                            if (count > 60) { break; }
                            evo.Listado.Add(o);
                            count++;
                        }
                    }

                }

                return evo;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        public void Update_Fans_Evo(mFansEvolucion registro, string cliente_id)
        {
            try
            {
                // Matches on user_id and keeps only each document's Id; an empty result makes
                // coincidencias[0] throw, and only the first match gets the new entry appended to
                // fans_evo.
                var coincidencias = _clientAudienceEvos.Aggregate()
                    .Project(x => new { id = x.Id, IsTrue = x.user_id.Equals(cliente_id) })
                    .Match(x => x.IsTrue)
                    .ToList();
                // Push appends registro to the end of fans_evo without touching the other entries.
                var Datos = Builders<mClientAudienceEvo>.Update.Push(u => u.fans_evo, registro);
                Updates(coincidencias[0].id, Datos);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
