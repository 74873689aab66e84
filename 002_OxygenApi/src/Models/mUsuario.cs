/*
 * Identity user extended with names, language, location, and customer and Instagram data;
 * AppDContext uses it as its user type and makes Email an alternate key.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Identity;

namespace OxygenApi.Models
{
    public class mUsuario : IdentityUser
    {
        public string Nombre { get; set; }

        public string Primer_Apellido { get; set; }

        public string Segundo_Apellido { get; set; }

        public int Lenguaje { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string IdCustomer { get; set; }

        public string IdInstagram { get; set; }

        public string InstagranUser { get; set; }
        public string Cod_Audiencia { get; set; }

        /// <summary>
        /// Inverse side of the relationship mapped in AppDContext from mSubscription.mUsuario.
        /// </summary>
        public List<mSubscription> mSubscription { get; set; }

    }

}
