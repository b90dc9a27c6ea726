using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

/// <summary>
/// PRE assessment context shell. It provides the AST source builder and the ETL
/// mining surface shared by the tool-specific contexts.
/// </summary>
public abstract class EtlPreConversionAssessmentContext : SearchContext, IEtlPreConversionAssessmentContext
{
    protected EtlPreConversionAssessmentContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    public required AstSourceBuilder ItemInstance { get; init; }

    public required string ParentFilePath { get; init; }

    public IAnsiSymbolResolver? SymbolResolver { get; init; }

    /// <summary>
    /// Falls back to the shared factory instance when no symbol resolver is supplied.
    /// </summary>
    public SqlSymbolKeyFactory EmbeddedSqlKeyFactory => SymbolResolver?.KeyFactory ?? SqlSymbolKeyFactory.Instance;

    public IEtlSqlProcessor? SqlProcessor { get; init; }

    private IEtlEmbeddedSqlParser? embeddedSqlParser;
    /// <summary>
    /// Built lazily on first use and then cached, so SqlProcessor and the dialect are read only
    /// once.
    /// </summary>
    public IEtlEmbeddedSqlParser EmbeddedSql => embeddedSqlParser ??= new EtlEmbeddedSqlParser(SqlProcessor, EmbeddedSqlDialect);

    /// <summary>
    /// Vendor dialect plugin for the embedded-SQL recursion: its variable-resolution pass runs
    /// before each embedded statement is parsed. Null when embedded SQL is resolved without a
    /// dialect preparation (the Informatica environment, for example). Overridable so a future
    /// consumer names its dialect without re-implementing this context.
    /// </summary>
    protected virtual IEtlEmbeddedSqlDialect? EmbeddedSqlDialect => null;

    /// <summary>
    /// The lineage graph of the enclosing mining flow, rebuilt when the context enters a new
    /// flow. Null outside a mining flow - the graph is a <em>view</em> of a flow, so there is
    /// nothing to project without one.
    /// </summary>
    public EtlDataFlowGraph? LineageGraph
    {
        get
        {
            var scope = MiningLineageScope;
            if (scope is null) return null;

            // The cached graph is reused only while it was built for the same scope object;
            // entering a different flow rebuilds it.
            if (lineageGraph is null || !ReferenceEquals(lineageGraph.Flow, scope))
                lineageGraph = new EtlDataFlowGraph(scope);

            return lineageGraph;
        }
    }

    private EtlDataFlowGraph? lineageGraph;

    /// <summary>
    /// The nearest enclosing lineage scope, or null outside any mining context. Contexts that
    /// do not run the mining pipeline never push one, so this stays null for them.
    /// </summary>
    protected IEtlMiningLineageScope? MiningLineageScope
    {
        get
        {
            // Scopes are searched from the most recently entered, so the innermost lineage scope
            // wins.
            for (var i = miningScopes.Count - 1; i >= 0; i--)
                if (miningScopes[i] is IEtlMiningLineageScope scope)
                    return scope;

            return null;
        }
    }

    /// <summary>
    /// The enclosing definition contexts, nearest first: a macro's body nests a definition
    /// inside its flow, and a statement consults its own definition's port map before the
    /// flow's - an every-definition bind name aliases ACROSS definitions, and a dataflow
    /// boundary port is per-definition.
    /// </summary>
    public IReadOnlyList<IEtlMiningDefinitionScope> DefinitionScopes
    {
        get
        {
            // Without a lineage scope no definition scopes are reported, even if some are on the
            // stack.
            if (MiningLineageScope is null) return [];

            List<IEtlMiningDefinitionScope> definitions = [];
            // Walked backwards so the list is nearest first, the order statements consult port
            // maps in.
            for (var i = miningScopes.Count - 1; i >= 0; i--)
                if (miningScopes[i] is IEtlMiningDefinitionScope definition)
                    definitions.Add(definition);

            return definitions;
        }
    }

    public abstract IValueExpressionShape? ParseValueExpression(string expressionText);

    /// <summary>
    /// Describes <paramref name="expressionText"/> tool-agnostically: the tool's grammar
    /// produces a shape the facts are derived from. Parse failures propagate like any
    /// other parse of the surface.
    /// </summary>
    public EtlMiningExpression ParseExpression(string expressionText) =>
        EtlMiningExpressions.Derive(ParseValueExpression(expressionText));

    internal void EnterMiningScope(IEtlMiningScope scope) => miningScopes.Add(scope);

    internal void ExitMiningScope(IEtlMiningScope scope)
    {
        // Removes the last occurrence, so re-entering the same scope unwinds innermost first; an
        // unknown scope is ignored.
        var index = miningScopes.LastIndexOf(scope);
        if (index >= 0) miningScopes.RemoveAt(index);
    }

    private readonly List<IEtlMiningScope> miningScopes = [];

    /// <summary>
    /// The join lineage over this context's scopes: declared or walked origins resolved
    /// through the ports (PRE-JOINLINEAGE-1). Null outside a mining context.
    /// </summary>
    public IEtlJoinLineage? JoinLineage
    {
        get
        {
            // Only contexts that also implement IEtlMiningContext offer join lineage.
            if (this is not IEtlMiningContext miningContext) return null;

            // The declared lineage is created anew on each read, while the walked one below is
            // cached per flow.
            if (JoinKeyOrigins == EtlJoinKeyOrigins.Declared)
                return new EtlJoinLineage(new EtlDeclaredPortOriginResolver(MiningLineageScope, miningContext), EmbeddedSql);

            var services = FlowServices;
            if (services is null) return null;

            // The walked lineage is rebuilt only when the flow services point at a different flow
            // object.
            if (walkedJoinLineage is null || !ReferenceEquals(walkedJoinLineageFlow, services.Flow))
            {
                // The dialect's Prepare runs before each walked statement when a dialect exists;
                // otherwise no preparation is applied.
                var prepare = EmbeddedSqlDialect is { } dialect
                    ? new Func<string, string>(dialect.Prepare)
                    : null;

                var resolver = EtlWalkedPortOriginResolver.ForDataFlow(miningContext, services, prepare);
                walkedJoinLineage = new EtlJoinLineage(resolver, EmbeddedSql);
                walkedJoinLineageFlow = services.Flow;
            }

            return walkedJoinLineage;
        }
    }

    private IEtlMiningFlow? walkedJoinLineageFlow;
    private EtlJoinLineage? walkedJoinLineage;

    /// <summary>
    /// Which join-origin readings this surface offers: declared keys only (DSX) or
    /// declared, algorithm-applied and walked kinds origin-resolved through the walker
    /// (INF) - PRE-JOINLINEAGE-1.
    /// </summary>
    protected virtual EtlJoinKeyOrigins JoinKeyOrigins => EtlJoinKeyOrigins.Declared;

    /// <summary>
    /// The walker services for contexts that run the mining pipeline. Null when the surface
    /// offers no walker services: the declared-only join lineage then has nothing to reach.
    /// </summary>
    protected virtual IEtlMiningFlowServices? FlowServices => null;
}
