/*
 * Post data with its creation timestamp, like and comment counts and the users who liked it; each
 * count sits inside a small nested object that matches JSON shaped as {"count": n}.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class UserPost
    {
        /// <summary>
        /// The timestamp is kept as a long integer, not a DateTime.
        /// </summary>
        public long taken_at_timestamp { get; set; }

        public CantLike edge_liked_by { get; set; }

        public CantComment edge_media_to_comment { get; set; }

        //usuarios que dieron like al post
        public List<string> likers { get; set; }

        public class CantLike
        {
            public int count { get; set; }

        }
        public class CantComment
        {
            public int count { get; set; }

        }


    }
}
