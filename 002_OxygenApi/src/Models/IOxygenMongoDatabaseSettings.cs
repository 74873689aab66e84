/*
 * Settings contract for a MongoDB connection: a connection string, a database name and the names
 * of six collections, all as read-write strings.
 */
namespace OxygenApi.Models
{
    public interface IOxygenMongoDatabaseSettings
    {
        string AudienceCollectionName { get; set; }
        string ClientCollectionName { get; set; }
        string FansCollectionName { get; set; }
        string ClientsFansCollectionName { get; set; }
        string ParserIMTaskCollectionName { get; set; }
        string ConnectionString { get; set; }
        string DatabaseName { get; set; }
        string ClientAudienceEvoCollectionName { get; set; }
    }
}
