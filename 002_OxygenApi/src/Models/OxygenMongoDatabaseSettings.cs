/*
 * Settings for reaching the MongoDB database: the connection string, the database name and the
 * names of its collections.
 */
namespace OxygenApi.Models
{
    public class OxygenMongoDatabaseSettings : IOxygenMongoDatabaseSettings
    {
        public string AudienceCollectionName { get; set; }
        public string ClientCollectionName { get; set; }
        public string FansCollectionName { get; set; }
        public string ClientsFansCollectionName { get; set; }
        public string ParserIMTaskCollectionName { get; set; }
        /// <summary>
        /// ConnectionString and DatabaseName pick the server and the database; each CollectionName
        /// value names a collection inside that database.
        /// </summary>
        public string ConnectionString { get; set; }
        public string DatabaseName { get; set; }
        public string ClientAudienceEvoCollectionName { get; set; }
       
    }
}
