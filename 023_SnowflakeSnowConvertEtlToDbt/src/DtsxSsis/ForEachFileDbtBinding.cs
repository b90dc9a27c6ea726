/*
 * Immutable record holding a file loop's retrieve mode, mapped variable, subfolder flag, container
 * reference and stage path.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

internal sealed record ForEachFileDbtBinding(
    RetrieveFileNameMode RetrieveMode,
    string MappedVariable,
    bool TraverseSubfolders,
    string ContainerRefId,
    string StagePath);
