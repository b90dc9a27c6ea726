/*
 * Marks target tables as type iceberg and supplies an Iceberg configuration of fixed literal
 * values. The private constructor means the static Instance is the only object of this class.
 */
#nullable enable

using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

public sealed class IcebergTargetProfile : TargetTypeProfile
{
    private IcebergTargetProfile()
    {
    }

    public override string TableType => "iceberg";

    /// <summary>
    /// Each call builds a new DTO, so a caller that edits the returned object does not change what
    /// later calls get.
    /// </summary>
    public override IcebergConfigDto BuildIcebergConfig() => new()
    {
        Catalog = "SNOWFLAKE",
        ExternalVolume = "<EXTERNAL_VOLUME>",
        BaseLocationPrefix = "<BASE_LOCATION_PREFIX>",
        IcebergSpec = "<ICEBERG_SPEC>",
        StorageMode = "<STORAGE_MODE>",
        LoadMode = "<LOAD_MODE>",
    };

    public static readonly IcebergTargetProfile Instance = new();
}
