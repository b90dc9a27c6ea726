using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models
{
    /// <summary>
    /// Type, name and parameters are Required.Always, so JSON missing any of them fails to
    /// deserialize. Parameters must be present even for non-callable objects, though an empty array
    /// is accepted. Type is read and written as the enum name, not its number.
    /// </summary>
    public class ObjectMetadataDto
    {
        /// <summary>
        /// The type of the object, such as Table, View, Function, Procedure, etc.
        /// </summary>
        [JsonProperty("type", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public required TopLevelObjectType Type { get; set; }

        /// <summary>
        /// The name of the object.
        /// </summary>
        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The database where the object resides, if applicable.
        /// </summary>
        [JsonProperty("parentDatabase", Required = Required.Default)]
        public string? ParentDatabase { get; set; }

        /// <summary>
        /// The schema where the object resides, if applicable.
        /// </summary>
        [JsonProperty("parentSchema", Required = Required.Default)]
        public string? ParentSchema { get; set; }

        /// <summary>
        /// The parameters of the function or procedure, including their data types.
        /// </summary>
        [JsonProperty("parameters", Required = Required.Always)]
        public string[] Parameters { get; set; } = Array.Empty<string>();

        /// <summary>
        /// Brackets the database and schema parts but leaves the name unbracketed. A null, empty or
        /// whitespace part is dropped along with its dot, so db "d", schema "s", name "t" gives
        /// [d].[s].t, and a bare name gives just t.
        /// </summary>
        public string PrettyPrintName()
        {
            var databasePart = string.IsNullOrWhiteSpace(ParentDatabase) ? string.Empty : $"[{ParentDatabase}].";
            var schemaPart = string.IsNullOrWhiteSpace(ParentSchema) ? string.Empty : $"[{ParentSchema}].";  
            return $"{databasePart}{schemaPart}{Name}";
        }    
            
        
    }
}
