namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

/// <summary>
/// Immutable relational landing table identity.
/// <see cref="RelationalLandingSchemaOrigin" /> records where Database and Schema came from.
/// </summary>
public sealed record RelationalLandingIdentity(
    string Database,
    string Schema,
    string Table,
    RelationalLandingSchemaOrigin SchemaOrigin = RelationalLandingSchemaOrigin.EtlColumns);

/// <summary>
/// Database manifest contract listing the relational objects together with the ingestion configuration status and
/// landing DDL validation errors.
/// </summary>
public sealed record RelationalObjectContract(
    string SchemaVersion,
    IReadOnlyList<RelationalObject> Objects,
    DatabaseIngestionConfigurationStatus IngestionConfiguration = null,
    IReadOnlyList<string> LandingDdlValidationErrors = null)
{
    /// <summary>
    /// Every contract from Create carries this value, so changing it changes the version written in
    /// every new manifest.
    /// </summary>
    public const string CurrentSchemaVersion = "1.0";
    public const string DefaultFileName = "database-manifest.json";
    public const string ArtifactsFolderName = "database-ingestion";

    /// <summary>
    /// Objects is passed as is, and IngestionConfiguration and LandingDdlValidationErrors stay
    /// null, so a manifest built here carries only the schema version and the object list.
    /// </summary>
    public static RelationalObjectContract Create(IReadOnlyList<RelationalObject> objects)
        => new RelationalObjectContract(CurrentSchemaVersion, objects);
}
