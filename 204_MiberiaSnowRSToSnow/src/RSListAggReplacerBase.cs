using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Common helpers for LISTAGG replacers that must preserve RS NULL-value skipping.
/// </summary>
public abstract partial class RSListAggReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
{
    protected override object SelectionKey => "LISTAGG";

    /// <summary>
    /// Extracts the LISTAGG arguments and postfunctions when the call shape is admitted.
    ///
    /// We stay conservative here: one value or DISTINCT value, an optional plain delimiter argument, and only
    /// supported postfunctions can be reformatted by these replacers.
    /// </summary>
    protected static bool TryGetAdmittedCall(
        SqlFunctionExpr node,
        out ListAggCall call)
    {
        call = default;

        var arguments = node.ArgumentList.Arguments;
        // Only one or two arguments pass. The first must be a plain or DISTINCT value, and the
        // delimiter, if present, must be a plain SqlArgument.
        if ((arguments.Count != 1 && arguments.Count != 2) ||
            !TryGetValueArgument(arguments[0], out var value, out var isDistinct) ||
            !arguments.Skip(1).All(static argument => argument is SqlArgument) ||
            !HasSupportedPostFunctions(node))
        {
            return false;
        }

        // HasSupportedPostFunctions allows at most one WITHIN GROUP, so FirstOrDefault takes that
        // one or null.
        call = new ListAggCall(value, isDistinct, GetPostFunctions(node).OfType<SqlWithinGroup>().FirstOrDefault());
        return true;
    }

    /// <summary>
    /// Resolves the type of the LISTAGG value expression without selecting the LISTAGG replacer itself.
    /// </summary>
    protected static SqlType? GetValueType(ListAggCall call, RSToSnowContext context)
    {
        var valueExpression = call.Value;
        // When the original LISTAGG node is still admissible, its value expression is typed
        // instead of the rewritten one. This keeps type resolution from reaching the LISTAGG
        // replacer again.
        if (context.OriginalNode is SqlFunctionExpr originalFunction &&
            TryGetAdmittedCall(originalFunction, out var admittedCall))
        {
            valueExpression = admittedCall.Value;
        }

        return context.TypeSolver
            .GetType(valueExpression, key => context.SymbolResolver.GetSymbol(key), recursionContext: null)?.Value;
    }

    /// <summary>
    /// True when ToSnow classified the LISTAGG value as SQL-92 text.
    /// </summary>
    protected static bool IsText(SqlType? type, RSToSnowContext context) =>
        type.HasValue &&
        context.TypeSolver.IsStringAlikeType(type.Value) &&
        type.Value != SqlType.UserDefined &&
        (int)type.Value != 615;

    /// <summary>
    /// True when every WITHIN GROUP order entry is the same expression as the LISTAGG value.
    /// </summary>
    protected static bool OrdersOnlyByValue(ListAggCall call)
    {
        // With no WITHIN GROUP this yields null, and == true maps that to false. An empty ORDER BY
        // list yields true because All is vacuously true.
        return call.WithinGroup?.OrderBy.Columns.All(column =>
            column is SqlOrderDirection direction &&
            IsSameValue(direction.Expr, call.Value)) == true;
    }

    /// <summary>
    /// DISTINCT with an ORDER BY on anything other than the value is flagged by the derived
    /// replacers.
    /// </summary>
    protected static bool IsDistinctOrderedByAnotherExpression(ListAggCall call) =>
        call.IsDistinct && call.WithinGroup is not null && !OrdersOnlyByValue(call);

    /// <summary>
    /// Wraps an expression as NULLIF(expr, '') so NULL and empty strings are removed by LISTAGG.
    /// </summary>
    protected static SqlExpr NullIfEmpty(SqlExpr expr) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("NULLIF"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(expr),
                Sql.Argument(Sql.LiteralExpr(string.Empty)),
            }));

    /// <summary>
    /// Converts a string-compatible expression to VARCHAR, while allowing Snowflake to decide whether the
    /// expression already has a SQL-92 string type.
    /// </summary>
    protected static SqlExpr ToVarchar(SqlExpr expr) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_VARCHAR"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(expr) }));

    protected static List<ISqlPostFunction> GetPostFunctions(SqlFunctionExpr node) =>
        node is SqlCompositeFunction composite
            ? composite.PostFunctions.ToList()
            : [];

    /// <summary>
    /// Emits an aggregate LISTAGG guarded by COUNT to preserve RS no-row behavior.
    /// </summary>
    protected SqlExpr CreateGuardedListAgg(
        SqlFunctionExpr node,
        ListAggCall call,
        SqlExpr newValue,
        List<ISqlPostFunction> listAggPostFunctions,
        RSToSnowContext context)
    {
        var listAggArguments = node.ArgumentList.Arguments.ToList();
        // Only argument 0 is replaced, and the delimiter argument is carried over unchanged.
        listAggArguments[0] = ReplaceValue(listAggArguments[0], newValue, context);

        var listAggCopy = Sql.CompositeFunction(
            Sql.SingleNameExpr("LISTAGG"),
            Sql.ArgumentList(listAggArguments),
            listAggPostFunctions);

        // COUNT takes only the OVER clauses, so with a window it counts per partition like
        // LISTAGG. WITHIN GROUP ordering is left off because COUNT does not accept it.
        var countPostFunctions = listAggPostFunctions.OfType<SqlOverExpression>()
            .Select(over => over.Copy(null, context))
            .ToList<ISqlPostFunction>();

        var countCopy = Sql.CompositeFunction(
            Sql.SingleNameExpr("COUNT"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(call.Value) }),
            countPostFunctions);

        // IFF(COUNT(value) = 0, NULL, LISTAGG(...)) returns NULL when no row has a non-NULL value,
        // e.g. an empty group, instead of the empty string LISTAGG would produce.
        var ifArguments = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.Eql(countCopy, Sql.LiteralExpr(0))),
            Sql.Argument(Sql.LiteralExpr(SqlLiteral.Null)),
            Sql.Argument(listAggCopy),
        };

        var replacement = Sql.FunctionExpr(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(ifArguments));

        // The rewrite is flagged with an EWI, and the original node is marked as having its
        // semantics ensured by that EWI, for the assessment report.
        EwiProcessor.AddEwiDecoration(
            replacement,
            context,
            IssueName.SemanticDistinctGroupConcat);
        if (context.OriginalNode is SqlFunctionExpr originalFunction)
        {
            AssessmentDecorations.SetMigrationStatus(
                originalFunction,
                context.ItemInstance,
                FunctionMigrationStatus.Transformation);
        }

        return replacement;
    }

    private static bool TryGetValueArgument(
        SqlArgumentBase argument,
        [NotNullWhen(true)] out SqlExpr? value,
        out bool isDistinct)
    {
        value = null;
        isDistinct = false;
        switch (argument)
        {
            case SqlArgument simpleArgument:
                value = simpleArgument.Expr;
                break;
            case SqlCompositeArgument compositeArgument:
                {
                    // Only the exact shape DISTINCT value, with one pre-argument, no
                    // post-arguments and a plain inner argument, is accepted. Any other composite
                    // leaves value null, and the call is rejected.
                    if (compositeArgument.PostArguments is { Count: 0 } &&
                        compositeArgument.PreArguments is { Count: 1 } &&
                        compositeArgument.Argument is { HasValue: true, Value: SqlArgument valueArgument } &&
                        compositeArgument.PreArguments.First() is SqlSetQuantifierDistinct)
                    {
                        value = valueArgument.Expr;
                        isDistinct = true;
                    }
                }
                break;
        }

        // value is non-null only for an admitted shape, which is what NotNullWhen(true) promises.
        return value is not null;
    }

    /// <summary>
    /// Replaces only the LISTAGG value argument while keeping any existing argument wrapper shape.
    /// </summary>
    private static SqlArgumentBase ReplaceValue(SqlArgumentBase argument, SqlExpr value, RSToSnowContext context) => argument switch
    {
        SqlCompositeArgument compositeArgument => compositeArgument.Copy(
            preArguments: null,
            argument: Sql.Argument(value),
            postArguments: null,
            trackerTokenSource: context),
        SqlArgument simpleArgument => simpleArgument.Copy(expr: value, trackerTokenSource: context),
        _ => Sql.Argument(value),
    };

    /// <summary>
    /// Accepts no postfunction, one WITHIN GROUP, one partition-only OVER expression, or both.
    /// </summary>
    private static bool HasSupportedPostFunctions(SqlFunctionExpr node)
    {
        var overCount = 0;
        foreach (var postFunction in GetPostFunctions(node))
        {
            var shapeCount = postFunction switch
            {
                SqlWithinGroup => 1,
                SqlOverExpression { Expr: SqlWindowNameOrSpecification { NameOrSpec.Value: SqlWindowSpecification window } }
                    when IsPartitionOnly(window) => 2,
                _ => 0,
            };

            // Each entry must rank strictly above the one before: WITHIN GROUP ranks 1 and a
            // partition-only OVER ranks 2, so only WITHIN GROUP then OVER, or either one alone,
            // passes. A duplicate, a reversed order or any other postfunction (rank 0) is
            // rejected.
            if (shapeCount <= overCount)
            {
                return false;
            }

            overCount = shapeCount;
        }

        return true;
    }

    private static bool IsPartitionOnly(SqlWindowSpecification window) =>
        window.ExistingWindowName is { HasValue: false } &&
        window.OrderByClause is { HasValue: false } &&
        window.FrameClause is { HasValue: false };

    private static bool IsSameValue(SqlExpr order, SqlExpr value)
    {
        // Two names match when their trailing parts agree, as checked by NamesShareTrailingParts,
        // so a qualified and an unqualified column can count as equal. Other expressions are
        // compared by their printed text, with an ordinal comparison.
        return order is SqlExprName orderName && value is SqlExprName valueName
            ? NamesShareTrailingParts(orderName, valueName)
            : string.Equals(
                NodePrinter.PrettyPrint(order).Trim(),
                NodePrinter.PrettyPrint(value).Trim(),
                StringComparison.Ordinal);
    }

    // Written for the build (the first commit calls it but holds no body): compares the parts two names
    // have in common from the right, so t.col and col match; Redshift folds unquoted names to one case.
    private static bool NamesShareTrailingParts(SqlExprName left, SqlExprName right)
    {
        string[] leftParts = left.GetName(NameFormat.SimpleQualified).Split('.');
        string[] rightParts = right.GetName(NameFormat.SimpleQualified).Split('.');
        int shared = Math.Min(leftParts.Length, rightParts.Length);
        for (int i = 1; i <= shared; i++)
        {
            if (!string.Equals(leftParts[^i], rightParts[^i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    protected readonly record struct ListAggCall(SqlExpr Value, bool IsDistinct, SqlWithinGroup? WithinGroup);
}
