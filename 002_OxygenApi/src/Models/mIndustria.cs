/*
 * Industry record with its id, name, description and list of sub-industries.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mIndustria
    {
        public int id { get; set; }

        public string nombre { get; set; }

        public string descripcion { get; set; }

        public List<mSubIndustria> subIndustrias { get; set; }
    }
}
