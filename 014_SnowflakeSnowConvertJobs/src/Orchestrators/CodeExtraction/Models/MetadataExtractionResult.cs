/*
 * Result shapes for a metadata extraction job: the base job result with a list of per-object
 * metadata entries and a list of per-type outcomes. Each ObjectTypeExtractionResult records
 * whether its type was extracted, how many objects it yielded, and an error message that is left
 * out of the JSON when null. Only "results" must be present when deserializing.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

[ExcludeFromCodeCoverage]
public class MetadataExtractionResult : JobExecutionResultBase
{   
    [JsonProperty(PropertyName = "results", Required = Required.Always)]
    public List<ObjectMetadataDto> Results { get; set; } = [];
    [JsonProperty(PropertyName = "objectTypeExtractionResults")]
    public List<ObjectTypeExtractionResult> ObjectTypeExtractionResults { get; set; } = [];
}

[ExcludeFromCodeCoverage]
public class ObjectTypeExtractionResult
{
    [JsonProperty(PropertyName = "objectType", Required = Required.Always)]
    public required TopLevelObjectType ObjectType { get; set; }
    
    [JsonProperty(PropertyName = "extracted", Required = Required.Always)]
    public required bool Extracted { get; set; }
    
    [JsonProperty(PropertyName = "extractedCount", Required = Required.Always)]
    public required int ExtractedCount { get; set; }
    
    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }
}
