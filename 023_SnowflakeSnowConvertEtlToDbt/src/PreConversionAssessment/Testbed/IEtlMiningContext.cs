/*
 * Declares what the testbed mining code needs from a source ETL platform: the mined object's
 * identity, embedded-SQL and expression parsing, a lineage graph, type mapping, and per-node
 * resolution of connections, file layouts, filters, insert targets and table names. Many members
 * have default bodies returning empty lists, null or the values passed in, so an implementer
 * overrides only what its platform supports. ResolveEmbeddedQuery and ResolvePortBinding both use
 * ResolveRunQuery first, so overriding that member changes both.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

public interface IEtlMiningContext
{
    public string MiningObjectKey { get; }

    public string MiningObjectDisplayId { get; }

    public string MiningObjectType { get; }

    public IEtlEmbeddedSqlParser EmbeddedSql { get; }

    /// <summary>
    /// Default is an empty frozen set, meaning no function is treated as a null replacement.
    /// </summary>
    public IReadOnlySet<string> NullReplacementFunctions => FrozenSet<string>.Empty;

    public IReadOnlyList<IEtlMiningDefinitionScope> DefinitionScopes { get; }

    public IDecomposableExpr ParseCondition(string expressionText);

    public EtlDataFlowGraph LineageGraph { get; }

    public EtlMiningSourceColumn ResolveSourceColumn(EtlMiningLink source);

    public string MapToSnowflakeType(string rawType);

    public EtlMiningSourceConnection ResolveConnection(IEtlCompound node);

    public EtlExcelSheet ResolveExcelSheet(IEtlMiningSchemaSource source) => null;

    public IReadOnlyList<EtlMiningConsumerRead> ResolveConsumerReads(IEtlCompound node) => [];

    public TestbedColumnConsumerType ResolveConsumerType(IEtlMiningComponent component, IEtlMiningPort port) => null;

    public IReadOnlyList<EtlMiningSourceQuery> ResolveSourceQueries(IEtlCompound node) => [];

    public string ResolveRunQuery(IEtlCompound component) => null;

    /// <summary>
    /// The source's own embedded query is used only when ResolveRunQuery gives null.
    /// </summary>
    public string ResolveEmbeddedQuery(IEtlMiningSchemaSource source) =>
        ResolveRunQuery(source) ?? source.GetMiningEmbeddedQuery();

    public EtlMiningPortBinding ResolvePortBinding(IEtlMiningSchemaSource source, IEtlMiningPort port)
    {
        var query = ResolveRunQuery(source);
        // A run query wins only when the port also has a non-empty name; with a null or empty port
        // name the source's own binding is kept even if a run query exists.
        return query is null || port.GetMiningPortName() is not { Length: > 0 } portName
            ? source.GetMiningPortBinding(port)
            : new EtlMiningPortBinding(null, query, portName);
    }

    public EtlMiningExpression ParseExpression(string expressionText);

    public IValueExpressionShape ParseValueExpression(string expressionText);

    public IEtlJoinLineage JoinLineage { get; }

    /// <summary>
    /// Only a destination of Table kind with a non-empty table name yields a target, carrying its
    /// consumed columns; anything else gives null.
    /// </summary>
    public EtlMiningInsertTarget ResolveInsertTarget(IEtlMiningComponent component) =>
        component is IEtlMiningDestination destination
            && destination.GetMiningDestinationKind() == EtlMiningSourceKind.Table
            && destination.GetMiningDestinationTable() is { Length: > 0 } table
                ? new EtlMiningInsertTarget(table, destination.GetMiningConsumedColumns())
                : null;

    public string StringDataType { get; }

    public string IntegerDataType { get; }

    public string DecimalDataType { get; }

    public SqlSymbolKeyFactory EmbeddedSqlKeyFactory { get; }

    public TestbedFlatFileLayout ResolveFileLayout(IEtlMiningSchemaSource source);

    public IReadOnlyList<EtlMiningFilterRelation> ResolveFilterRelations(
        IEtlMiningComponent component,
        string filteredTable);

    /// <summary>
    /// The default keeps the declared name unchanged; the one-argument overload below passes the
    /// table's Source-purpose name into it.
    /// </summary>
    public string ResolveMinedTableName(IEtlCompound table, string declaredName) => declaredName;

    public string ResolveMinedTableName(IEtlMiningTable table) =>
        ResolveMinedTableName(table, table.GetMiningTableName(EtlMiningTablePurpose.Source));

    public IReadOnlyList<SqlExpr> ResolveJoinConditionFilters(string query) => [];
}
