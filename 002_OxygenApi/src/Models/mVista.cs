/*
 * Container for a view's elements and texts.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mVista
    {
        /// <summary>
        /// Both lists start empty, so a new instance never has null lists, though the public
        /// setters can still replace them.
        /// </summary>
        public mVista()
        {
            Elementos = new List<mElemento>();
            Textos = new List<mTexto>();
        }

        public List<mElemento> Elementos { get; set; }

        public List<mTexto> Textos { get; set; }
    }
}
