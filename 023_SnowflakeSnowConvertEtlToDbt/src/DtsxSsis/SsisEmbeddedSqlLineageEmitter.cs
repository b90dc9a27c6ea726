using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// SSIS implementation of <see cref="IEmbeddedSqlLineageEmitter"/>. Walks the package's
/// canonical model tree via <see cref="SsisEmbeddedSqlEnumerator"/> and emits one
/// fragment per SQL-bearing control-flow executable (Execute SQL and Bulk Insert tasks)
/// and per read statement a data-flow pipeline executes (OLE DB Source, ADO.NET Source,
/// OLE DB Command, dataflow-managed host components).
/// </summary>
[Export(typeof(IEmbeddedSqlLineageEmitter))]
public class SsisEmbeddedSqlLineageEmitter : IEmbeddedSqlLineageEmitter
{
    /// <summary>
    /// This is stored as nullable because the enumerator accepts a null service and then skips the
    /// service fallback.
    /// </summary>
    private readonly ISsisConnectionManagerService? cmService;

    [ImportingConstructor]
    public SsisEmbeddedSqlLineageEmitter(ISsisConnectionManagerService cmService)
    {
        this.cmService = cmService;
    }

    public bool CanEmit(IAstSource source) => source is DtsxSource;

    public IEnumerable<EmbeddedSqlFragment> EnumerateEmbeddedSql(IAstSource source, bool isParseAndAssess = true)
    {
        // Sources that are not dtsx produce an empty sequence instead of an exception.
        if (source is not DtsxSource dtsxSource) yield break;

        // The isParseAndAssess flag is passed as includeControlFlow, so false limits output to
        // pipeline and indirect Execute SQL fragments.
        foreach (var fragment in SsisEmbeddedSqlEnumerator.Enumerate(dtsxSource, cmService, isParseAndAssess))
            yield return fragment;
    }
}
