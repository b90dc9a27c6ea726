/*
 * These are internal enums describing file ingestion: the source technology, how a file is
 * selected, whether its path is resolved, idempotency checking, destination key naming, runtime
 * path normalization and identity scope.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal enum IngestionTechnology
{
    Ssis,
    InformaticaPowerCenter
}

internal enum IngestionSelectionKind
{
    Exact,
    Glob,
    RuntimePath
}

internal enum IngestionResolutionState
{
    Resolved,
    RequiresMapping
}

internal enum IngestionIdempotencyMode
{
    EtagThenSizeAndModifiedTime
}

internal enum IngestionDestinationKeyPolicy
{
    Basename,
    RelativeFromRoot
}

internal enum IngestionRuntimePathNormalization
{
    FilesystemHierarchy
}

internal enum IngestionIdentityScope
{
    SsisPackageConnectionManager,
    SsisProjectConnectionManager,
    InformaticaSourceDefinition
}
