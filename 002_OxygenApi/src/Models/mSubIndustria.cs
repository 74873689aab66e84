/*
 * Sub-industry with an id and a name; JsonIgnore keeps the parent industry out of Newtonsoft JSON,
 * which avoids looping back through that industry's sub-industry list.
 */
using Newtonsoft.Json;

namespace OxygenApi.Models
{
    public class mSubIndustria
    {

        public int id { get; set; }

        public string nombre { get; set; }

        [JsonIgnore]
        public mIndustria mIndustria { get; set; }

    }
}
