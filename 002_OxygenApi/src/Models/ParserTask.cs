/*
 * Describes a parsing job: its type, its name, the targets to work on, the source, and further
 * optional numeric settings. AudienceSourceController fills TypeTask, NameTask, Links, Act and
 * Limit and passes the task to ParseController.Extraction.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class ParserTask
    {
        [Required]
        [Display(Name = "Tipo de tarea", Description = "Tipo de tarea a realizar Escrapeo: extraer datos,Filtrado:filtrar usuarios")]
        public string TypeTask { get; set; }

        [Required]
        [Display(Name = "Nombre de la tarea", Description = "Nombre que tendra la tarea")]
        public string NameTask { get; set; }

        [Required]
        [Display(Name = "Username's o Identificador's", Description = "Identificador por donde realizar la tarea ids o usernames Ej:1323424,131314353,1312365 O 9876543210 O leomessi O leomessi,cristiano")]
        public string Links { get; set; }

        [Required]
        [Display(Name = "Fuente")]
        public int Act { get; set; }

        
        
        public string Spec { get; set; }
        
        /// <summary>
        /// AudienceSourceController sets Limit to 10000 when it starts a profile extraction.
        /// </summary>
        public int Limit { get; set; }

        public int Limit2 { get; set; }


        public int Pribate { get; set; }

        public int Ava { get; set; }
        public int Business { get; set; }
        /// <summary>
        /// Follower and following values are long while post values are int, so only the former can
        /// go past the int range.
        /// </summary>
        public long Followers1 { get; set; }

        public long Followers2 { get; set; }

        public long Followings1 { get; set; }

        public long Followings2 { get; set; }

        public int post1 { get; set; }

        public int post2 { get; set; }

        /// <summary>
        /// Engagement values are floats rather than whole counts.
        /// </summary>
        public float Engagement1 { get; set; }

        public float Engagement2 { get; set; }

        public int LastPost { get; set; }

    }
}
