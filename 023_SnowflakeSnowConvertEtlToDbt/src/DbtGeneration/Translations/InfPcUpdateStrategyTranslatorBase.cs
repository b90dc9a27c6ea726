using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Base class with shared helpers for InfPc update strategy translation.
/// </summary>
public abstract class InfPcUpdateStrategyTranslatorBase
{
    /// <summary>Target alias in MERGE body.</summary>
    public const string TargetAlias = "tgt";

    /// <summary>Source alias in MERGE body.</summary>
    public const string SourceAlias = "src";

    /// <summary>
    /// Kind used for the TRUE literal produced when an AND chain has no predicates.
    /// </summary>
    private const LiteralKind BooleanLiteralKind = (LiteralKind)5;

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// True when the operations include both insert and update.
    /// </summary>
    public static bool IsControlColumnDispatch(
        UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations)
    {
        // Both flags are required; an expression with only one of insert or update returns false.
        return operations.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Insert)
               && operations.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update);
    }

    /// <summary>Primary-key column names from a target's input port list.</summary>
    public static List<string> PrimaryKeyColumnNames(TargetTransformation transformation)
    {
        // Order follows the target's input ports, so key columns come out in port order.
        return transformation.InputColumns
            .Where(c => c.IsPrimaryKey)
            .Select(c => c.Name)
            .ToList();
    }

    /// <summary>Non-primary-key column names from a target's input port list.</summary>
    public static List<string> NonPrimaryKeyColumnNames(TargetTransformation transformation)
    {
        return transformation.InputColumns
            .Where(c => !c.IsPrimaryKey)
            .Select(c => c.Name)
            .ToList();
    }

    /// <summary>
    /// The key columns as the target's incoming model names them, for a DELETE hook that reads that model.
    /// </summary>
    public static string SourceKeyList(TargetTransformation transformation, IEnumerable<string> keyColumns, IEtlIrToDbtContext ctx)
    {
        var incomingNode = ctx.GetIncomingEntity(transformation);
        return string.Join(", ", keyColumns.Select(key =>
        {
            var column = transformation.Columns.FirstOrDefault(c => c.Name == key);
            return column == null
                ? key
                : EtlSourceDataCteBuilder.ResolveSourceColumnName(ctx, transformation, column, incomingNode);
        }));
    }

    /// <summary>alias.column AST.</summary>
    public static SqlExpr QualifiedName(string alias, string column)
    {
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(Sql.Ident(alias)),
            Sql.SingleNameExpr(Sql.Ident(column)));
    }

    /// <summary>AND-chains a list of predicates, folding to TRUE when empty.</summary>
    public static SqlExpr BuildAndPredicate(IEnumerable<SqlExpr> predicates)
    {
        SqlExpr? combined = null;
        foreach (var predicate in predicates)
        {
            // Predicates are folded left to right: for a, b, c the result is ((a AND b) AND c).
            combined = combined is null ? predicate : Sql.And(combined, predicate);
        }

        // An empty list yields TRUE, so a join or match condition built from no key columns
        // matches every row.
        return combined ?? Sql.LiteralExpr(Sql.Literal("TRUE", BooleanLiteralKind));
    }
}
