/*
 * Contract for a service over mClientFan records: create, read, update and remove, plus counts and
 * lists named for new and lost fans, each keyed by a client id and a DateTime. Updates takes a
 * whole mClientFan, while UpdateClientfans takes a MongoDB driver UpdateDefinition, which lets an
 * implementation change selected fields of a stored record. Remove is overloaded to take either a
 * record or its id. Get has an overload with no argument and one that takes a userid.
 */
using OxygenApi.Models;
using System;
using System.Collections.Generic;

namespace OxygenApi.Services
{
    public interface IClientFanService
    {
        void addempathy(Empatylevel empatylevel, string id);
        int Cantidad_Fans_Nuevos(string clientid, DateTime inscripcion);
        int Cantidad_Fans_Perdidos(string clientid, DateTime inscripcion);
        mClientFan Create(mClientFan fan);
        List<mListadoEstadisticaFans> Fans_Nuevos(string clientid, DateTime inscripcion);
        List<mListadoEstadisticaFans> Fans_Perdidos(string clientid, DateTime inscripcion);
        List<mClientFan> Get();
        List<mClientFan> Get(string userid);
        List<mClientFan> GetEngagement(string clientid);
        List<string> GetidClientFanByFollowed(string clientid);
        List<mClientFan> GetPurificador(string clientid);
        List<mClientFan> Get_ClientFans(string clientid);
        void Remove(mClientFan fan);
        void Remove(string id);
        List<mClientFan> Send_Message(string clientid);
        /// <summary>
        /// The caller builds the update definition, so the fields changed and their new values are
        /// decided outside the service.
        /// </summary>
        void UpdateClientfans(string id, MongoDB.Driver.UpdateDefinition<mClientFan> updatedefinition);
        void Updates(string id, mClientFan fan);
    }
}
