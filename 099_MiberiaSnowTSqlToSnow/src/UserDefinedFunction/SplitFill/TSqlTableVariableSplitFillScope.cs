/*
 * Turns reads of table variables filled by splitting a delimited list into Snowflake array
 * expressions, but only for functions whose pattern folds into an expression. For pairs the
 * pattern's declarations and inserts by index into fill descriptions and rejects the whole scope
 * if any pair fails. ReadsMembers and ReadsAggregate let callers test a node, and Members and
 * JoinedList build its replacement. An EXISTS membership test becomes an overlap test, and an
 * aggregating subquery becomes a joined string. Both rest on Elements, which splits the list and
 * casts each element to VARCHAR using a lambda parameter name chosen not to clash with names in
 * the function.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfSplitFill;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System;
using static Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion.TSqlIfConversionEmitter;
using System.Linq;
using System.Collections.Generic;
namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SplitFill;
/// <summary>
/// Rewrites reads of table variables filled by splitting a delimited list
/// as Snowflake array expressions.
/// </summary>
public sealed class TSqlTableVariableSplitFillScope
{
    private TSqlTableVariableSplitFillScope(
        IReadOnlyList<TSqlTableVariableSplitFill> fills,
        TSqlFunctionToSqlContext context)
    {
        this.fills = fills;
        this.context = context;
        // The constructor is reached only from For after the pattern check, so FunctionPattern is
        // non-null here.
        elementParameter = ChooseElementParameter(context.FunctionPattern!);
        // The set is ordinal, and duplicate variable names collapse into one entry.
        VariableNames = fills
            .Select(fill => fill.VariableName)
            .ToHashSet(StringComparer.Ordinal);
    }

    public IReadOnlySet<string> VariableNames { get; }

    public static TSqlTableVariableSplitFillScope? For(TSqlFunctionToSqlContext context)
    {
        var pattern = context.FunctionPattern;
        if (pattern is not { FoldsIntoExpression: true })
        {
            return null;
        }

        var declarations = pattern.SplitFillDeclarations;
        var inserts = pattern.SplitFillInserts;
        // Declarations and inserts are paired by position, so their counts must match. An empty or
        // missing list means there is nothing to rewrite.
        if (declarations is not { Count: > 0 } ||
            inserts is null ||
            declarations.Count != inserts.Count)
        {
            return null;
        }

        var fills = new List<TSqlTableVariableSplitFill>();
        for (var index = 0; index < declarations.Count; index++)
        {
            var fill = TSqlTableVariableSplitFill.Read(declarations[index], inserts[index]);
            // A single unreadable pair rejects the whole scope; no partial scope is built.
            if (fill is null)
            {
                return null;
            }

            fills.Add(fill);
        }

        return new TSqlTableVariableSplitFillScope(fills, context);
    }

    public bool ReadsMembers(SqlExistsPredicate exists)
        => TSqlTableVariableSplitFill.FindMembersRead(exists, fills) is not null;

    public bool ReadsAggregate(SqlSubQuery subQuery)
        => TSqlTableVariableSplitFill.FindAggregateRead(subQuery, fills) is not null;

    public SqlExpr? Members(SqlExistsPredicate exists)
    {
        if (TSqlTableVariableSplitFill.FindMembersRead(exists, fills) is not (var fill, var values))
        {
            return null;
        }

        // For values 1 and 2, the result is COALESCE(ARRAYS_OVERLAP(TRANSFORM(SPLIT(list, sep), x
        // -> x cast to VARCHAR), ARRAY_CONSTRUCT(1, 2)), FALSE).
        var members = Call("ARRAY_CONSTRUCT", values.Select(Convert).ToArray());
        var overlaps = Call("ARRAYS_OVERLAP", Elements(fill), members);
        // ARRAYS_OVERLAP gives NULL when an argument is NULL, for example a NULL list, and
        // COALESCE turns that into FALSE so the predicate stays boolean.
        return Call("COALESCE", overlaps, Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
    }

    public SqlExpr? JoinedList(SqlSubQuery subQuery)
    {
        if (TSqlTableVariableSplitFill.FindAggregateRead(subQuery, fills) is not (var fill, var aggregate))
        {
            return null;
        }

        var sortArguments = new List<SqlExpr> { Elements(fill) };
        // ARRAY_SORT's second argument is its ascending flag, so passing FALSE sorts descending;
        // without it the sort is ascending.
        if (aggregate.Descending)
        {
            sortArguments.Add(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
        }

        var sorted = Call("ARRAY_SORT", sortArguments.ToArray());
        return Call("ARRAY_TO_STRING", sorted, Convert(aggregate.Separator));
    }

    private SqlExpr Elements(TSqlTableVariableSplitFill fill)
    {
        // The list and separator go through the same Snowflake conversion as other expressions
        // before SPLIT.
        var split = Call("SPLIT", Convert(fill.List), Convert(fill.Separator));
        var typeAlias = Sql.TypeAliasKeyword(SqlTypeAlias.Varchar, default);
        var dataType = Sql.SimpleDataType(typeAlias, null);
        var cast = Sql.ExplicitCast(
            Sql.SingleNameExpr(elementParameter),
            dataType,
            default);
        var lambda = Sf.LambdaArrowExpression(
            Sql.SingleNameExpr(elementParameter),
            cast,
            default);
        return Call("TRANSFORM", split, lambda);
    }

    /// <summary>
    /// Reserved names are the normalized parameter names and body identifiers. If x is taken, the
    /// candidate becomes xx, then xxx, until its normalized form is free.
    /// </summary>
    private static string ChooseElementParameter(FunctionPatternInfo pattern)
    {
        var reserved = pattern.ParameterNames
            .Concat(pattern.BodyIdentifiers)
            .Select(TSqlParameterNameUtils.Normalize)
            .ToHashSet(StringComparer.Ordinal);

        var candidate = ElementParameter;
        while (reserved.Contains(TSqlParameterNameUtils.Normalize(candidate)))
        {
            candidate = "x" + candidate;
        }

        return candidate;
    }

    private SqlExpr Convert(SqlExpr value)
    {
        IAst candidate = value;
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref candidate, context);
        // When the transformation yields a non-expression, the original value is kept.
        return candidate is SqlExpr transformed ? transformed : value;
    }

    private const string ElementParameter = "x";
    private readonly IReadOnlyList<TSqlTableVariableSplitFill> fills;
    private readonly TSqlFunctionToSqlContext context;
    private readonly string elementParameter;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
}
