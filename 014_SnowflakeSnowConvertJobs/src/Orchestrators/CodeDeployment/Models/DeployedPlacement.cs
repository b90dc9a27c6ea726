namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// Where a deployed object stands: its database and schema. Either half may be null.
/// </summary>
public sealed record DeployedPlacement(string? Database, string? Schema);
