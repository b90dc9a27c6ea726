/*
 * Adapts a DsxRecord to IEtlOrchestratorTask: the name comes from its Identifier property and the
 * type from DsxSubtypeResolver, with a placeholder string when either is null.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dsx.AST;

public class DsRecordEtlTaskWrapper(DsxRecord record) : IEtlOrchestratorTask
{
    public DsxRecord Record { get; } = record;

    public string GetName() => Record.Property("Identifier") ?? "<NOT AVAIALBLE>";

    public string GetPlatformTaskType() => DsxSubtypeResolver.Resolve(Record) ?? "<NOT AVAIALBLE>";
}
