/*
 * Rewrites single-argument ISNUMERIC calls found in a Snowflake Scripting UDF, in an inline SQL
 * UDF body, or under a function pattern targeting a SQL function. An abstract base resolves the
 * argument's T-SQL type and builds CASE WHEN ... IS NOT NULL THEN 1 ELSE 0 END expressions. Four
 * exported subclasses split the work by source type. A bit or boolean argument is cast to VARCHAR
 * and wrapped in TO_VARCHAR and TRY_TO_NUMERIC. FLOAT and REAL only get a null test. Other
 * resolved non-string types, and an untyped NULL literal, go through TO_VARCHAR and
 * TRY_TO_NUMERIC. Their applicability conditions never overlap.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public abstract class TSqlIsNumericInScalarUdfBaseReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.ReplaceHelperPriority;

    protected override object SelectionKey => "ISNUMERIC";

    protected static bool IsScalarUdfCall(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if ((context.IsUdfUseInSnowScriptUDF || context.ShouldEmitInlineSqlUdfBody ||
             context.FunctionPattern?.Pattern == FunctionTargetTransformation.ToSqlFunction)
            && node.ArgumentList.Arguments.Count == 1)
        {
            return FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression() is not null;
        }

        return false;
    }

    /// <summary>
    /// Both this and IsSourceNonString return false when no type resolves, so an unresolved
    /// argument is neither string nor non-string and only IsSourceNull can pick it up.
    /// </summary>
    protected static bool IsSourceString(SqlFunctionExpr node, TSqlToSnowContext context) =>
        GetSourceType(node, context) is { } source && source.Value.IsString();

    protected static bool IsSourceNonString(SqlFunctionExpr node, TSqlToSnowContext context) =>
        GetSourceType(node, context) is { } source && !source.Value.IsString();

    /// <summary>
    /// A null type fails the property pattern, so unresolved arguments never count as Boolean/Bit
    /// or as Float/Real.
    /// </summary>
    protected static bool IsSourceBit(SqlFunctionExpr node, TSqlToSnowContext context) =>
        GetSourceType(node, context) is { Value: SqlType.Boolean or SqlType.Bit };

    protected static bool IsSourceApproximateNumeric(SqlFunctionExpr node, TSqlToSnowContext context) =>
        GetSourceType(node, context) is { Value: SqlType.Float or SqlType.Real };

    /// <summary>
    /// Fires only when no type resolves and the argument is a null expression, which keeps it
    /// disjoint from the non-string case, since that case needs a resolved type.
    /// </summary>
    protected static bool IsSourceNull(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (GetSourceType(node, context) is not null)
            return false;

        var source = GetSourceArgument(node, context);
        return source is not null && ExpressionUtils.IsNullExpression(source);
    }

    /// <summary>
    /// Marks the original call as transformed, then yields CASE WHEN TRY_TO_NUMERIC(arg) IS NOT
    /// NULL THEN 1 ELSE 0 END, so the result stays an integer 1 or 0.
    /// </summary>
    protected static SqlExpr BuildResult(SqlArgumentBase tryToNumericArgument, TSqlToSnowContext context)
    {
        if (context.OriginalNode is SqlFunctionExpr originalNode)
        {
            originalNode.SetMigrationStatus(context.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        var tryToNumeric = Sql.FunctionExpr(
            Sql.SingleNameExpr("TRY_TO_NUMERIC"),
            Sql.ArgumentList(new List<SqlArgumentBase> { tryToNumericArgument }));

        var condition = Sql.NullPredicate(tryToNumeric, Sql.NullPredicateIsNotNull());
        return Sql.CaseExpr(
            expr: null,
            Sequence.Create(new List<SqlCaseOption>
            {
                Sql.CaseWhen(condition, Sql.SignedNumericLiteral(1)),
                Sql.CaseElse(Sql.SignedNumericLiteral(0))
            }));
    }

    /// <summary>
    /// Skips TRY_TO_NUMERIC because FLOAT/REAL input is already numeric: the result is 1 when the
    /// argument is not null, else 0, so a null float variable yields 0.
    /// </summary>
    protected static SqlExpr BuildAlreadyNumericResult(SqlExpr argument, TSqlToSnowContext context)
    {
        if (context.OriginalNode is SqlFunctionExpr originalNode)
        {
            originalNode.SetMigrationStatus(context.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        var condition = Sql.NullPredicate(argument, Sql.NullPredicateIsNotNull());
        return Sql.CaseExpr(
            expr: null,
            Sequence.Create(new List<SqlCaseOption>
            {
                Sql.CaseWhen(condition, Sql.SignedNumericLiteral(1)),
                Sql.CaseElse(Sql.SignedNumericLiteral(0))
            }));
    }

    /// <summary>
    /// Converts the argument to text first so TRY_TO_NUMERIC receives a string, then lets
    /// BuildResult set the migration status and build the CASE.
    /// </summary>
    protected static SqlExpr BuildStringResult(SqlArgumentBase argument, TSqlToSnowContext context)
    {
        var toVarchar = Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_VARCHAR"),
            Sql.ArgumentList(new List<SqlArgumentBase> { argument }));

        return BuildResult(Sql.Argument(toVarchar), context);
    }

    /// <summary>
    /// Types the argument through TSqlTypeSolver, using the context's symbol resolver to look up
    /// names; returns null when there is no argument.
    /// </summary>
    private static SqlSymbolType? GetSourceType(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var source = GetSourceArgument(node, context);
        return source is null
            ? null
            : TSqlTypeSolver.Instance.GetType(source, key => context.SymbolResolver.GetSymbol(key));
    }

    private static SqlExpr? GetSourceArgument(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Reads the argument from context.OriginalNode when that is a function call, otherwise
        // from node, so type checks may look at a different tree than the one NewNode rewrites.
        var sourceNode = context.OriginalNode as SqlFunctionExpr ?? node;
        return FunctionArgumentUtils.GetArgumentAt(sourceNode, 0)?.GetExpression();
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNumericBitInScalarUdfReplacer : TSqlIsNumericInScalarUdfBaseReplacer
{
    public override PriorityLevel SCPriority => PriorityLevel.PositionHelpersPriority;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        IsScalarUdfCall(node, context) && IsSourceBit(node, context);

    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Builds TRY_TO_NUMERIC(TO_VARCHAR(CAST(x AS VARCHAR))) inside the CASE, or returns null
        // when the argument expression is missing.
        var source = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
        if (source is null)
            return null;

        var cast = Sql.CastSpecification(
            Sql.CastOperand(source),
            Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))));

        return BuildStringResult(Sql.Argument(cast), context);
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNumericFloatInScalarUdfReplacer : TSqlIsNumericInScalarUdfBaseReplacer
{
    public override PriorityLevel SCPriority => PriorityLevel.PositionHelpersPriority;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        IsScalarUdfCall(node, context) && IsSourceApproximateNumeric(node, context);

    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Passes the expression itself, not the argument wrapper, because
        // BuildAlreadyNumericResult tests the value directly with IS NOT NULL.
        var source = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
        return source is null ? null : BuildAlreadyNumericResult(source, context);
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNumericNonStringInScalarUdfReplacer : TSqlIsNumericInScalarUdfBaseReplacer
{
    /// <summary>
    /// The two exclusions leave bit/boolean and FLOAT/REAL inputs to their own subclasses; e.g. an
    /// INT argument lands here and becomes TRY_TO_NUMERIC(TO_VARCHAR(arg)).
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        IsScalarUdfCall(node, context)
        && IsSourceNonString(node, context)
        && !IsSourceBit(node, context)
        && !IsSourceApproximateNumeric(node, context);

    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Passes the whole argument node rather than its expression, since BuildStringResult takes
        // a SqlArgumentBase.
        var source = FunctionArgumentUtils.GetArgumentAt(node, 0);
        return source is null ? null : BuildStringResult(source, context);
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNumericNullInScalarUdfReplacer : TSqlIsNumericInScalarUdfBaseReplacer
{
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        IsScalarUdfCall(node, context) && IsSourceNull(node, context);

    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // A NULL literal becomes TRY_TO_NUMERIC(TO_VARCHAR(NULL)), which is null, so the CASE
        // yields 0.
        var source = FunctionArgumentUtils.GetArgumentAt(node, 0);
        return source is null ? null : BuildStringResult(source, context);
    }
}
