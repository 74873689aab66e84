/*
 * Reads and writes the audience-source collection in MongoDB. The constructor opens the client,
 * the database and the collection named in the settings once, and every method uses that one
 * collection handle.
 */
using MongoDB.Driver;
using OxygenApi.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OxygenApi.Services
{
    public class AudienceSourceService
    {
        private readonly IMongoCollection<AudienceSource> _audienceSources;

        public AudienceSourceService(IOxygenMongoDatabaseSettings settings)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _audienceSources = database.GetCollection<AudienceSource>(settings.AudienceCollectionName);
        }

        /// <summary>
        /// A filter that is always true returns every document.
        /// </summary>
        public List<AudienceSource> Get() =>
            _audienceSources.Find(audience => true).ToList();

        public List<AudienceSource> Get(string username) =>
            _audienceSources.Find(audience => audience.username == username).ToList();

        public AudienceSource Create(AudienceSource audienceSource)
        {
            _audienceSources.InsertOne(audienceSource);
            return audienceSource;
        }

        /// <summary>
        /// Applies the update to the document with that Id; when nothing matches, nothing changes.
        /// </summary>
        public void Updates(string id, UpdateDefinition<AudienceSource> updatedefinition) =>
            _audienceSources.UpdateOne(audience => audience.Id == id, updatedefinition);

        //Tag principal de la fuente de audiencia con este id de instagram
        public async Task<string> GetTag(string user_igid)
        {
            // Takes the first source with this Instagram id and returns the tag text of its
            // main_tag.
            var audience = await _audienceSources.Find(audience => audience.user_igid == user_igid).FirstOrDefaultAsync();
            return audience.main_tag.tag;
        }
    }
}
