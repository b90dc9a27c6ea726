using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// Objects assigned to one target catalog of a package.
/// </summary>
/// <param name="Catalog">Target catalog for this slice.</param>
/// <param name="Objects">Object names assigned to this catalog.</param>
public sealed record EtlPackageCatalog(
    [property: JsonProperty(PropertyName = "catalog")] string Catalog,
    [property: JsonProperty(PropertyName = "objects")] IReadOnlyList<string> Objects);
