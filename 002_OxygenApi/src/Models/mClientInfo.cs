/*
 * Maps the profile JSON by its shape: the counts sit inside the edge_Followed_By and edge_Follow
 * objects, and each post sits at edges[i].node. So a follower count is read as
 * edge_Followed_By.count, and a post as edge_owner_to_timeline_media.edges[i].node.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    /// <summary>
    /// An Instagram user as its profile JSON gives it.
    /// </summary>
    public class mClientInfo
    {
        public string id { get; set; }
        public bool is_private { get; set; }
        public string profile_pic_url { get; set; }
        public Cantidad edge_Followed_By { get; set; }
        public Cantidad edge_Follow { get; set; }
        public Timeline edge_owner_to_timeline_media { get; set; }

        public class Cantidad
        {
            public int count { get; set; }
        }
        public class Timeline
        {
            public List<Edge> edges { get; set; }
        }
        public class Edge
        {
            public UserPost node { get; set; }
        }
    }
}
