/*
 * Replaces a T-SQL $PARTITION call with a searched CASE expression that reproduces the partition
 * number from the partition function's boundary values. IsApplicable asks TSqlPartitionNumberCall
 * for a proven call, keeps it only when its argument conversion matches the subclass's Conversion,
 * and turns the boundaries into literals, passing the results to NewNode in LocalContext. NewNode
 * converts the argument through ConvertArgument, emits one WHEN per boundary in list order, then
 * an ELSE for values past the last boundary.
 */
using System.Collections.Generic;
using System.Globalization;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

public abstract class TSqlPartitionNumberFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext, TSqlPartitionNumberFunctionReplacer.LocalContext>
{
    /// <summary>
    /// A call is claimed only by the replacer whose value equals the conversion recorded for that
    /// call.
    /// </summary>
    protected abstract TSqlPartitionNumberArgumentConversion Conversion { get; }

    protected abstract SqlExpr ConvertArgument(SqlExpr argument);

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        out LocalContext localCtx)
    {
        localCtx = default;

        // Rejected cases: an unproven call, another subclass's conversion, a function with one
        // fixed partition number, a NULL argument, or a boundary that cannot become a literal.
        if (!TSqlPartitionNumberCall.TryGetProvenCall(
                node,
                context,
                out var conversion,
                out var partitionFunction,
                out var partitionArgument)
            || conversion != Conversion
            || TSqlPartitionNumberCall.HasSinglePartitionNumber(partitionFunction)
            || partitionArgument.IsNullExpression()
            || !TryGetBoundaryLiterals(
                partitionFunction,
                out var boundaries))
        {
            return false;
        }

        localCtx = new LocalContext(
            boundaries,
            partitionFunction.IsRangeRight,
            TSqlPartitionNumberCall.GetNullArgumentPartitionNumber(
                partitionFunction),
            TSqlPartitionNumberCall.GetFirstValuePartitionNumber(
                partitionFunction));

        return true;
    }

    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        ref LocalContext localCtx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr originalFunctionExpr)
        {
            originalFunctionExpr.SetMigrationStatus(
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation);
        }

        var argument = ConvertArgument(
            node.ArgumentList.Arguments[0].ToRegularArgument().Expr);

        // Capacity covers the leading WHEN, one WHEN per boundary and the ELSE.
        List<SqlCaseOption> caseOptions = new(localCtx.Boundaries.Count + 2)
        {
            Sql.CaseWhen(
                Sql.NullPredicate(
                    argument,
                    Sql.NullPredicateIsNotNull()),
                Sql.LiteralExpr(
                    Sql.Literal(localCtx.NullArgumentPartitionNumber))),
        };

        // Example, RANGE LEFT with boundaries 10 and 20 and no NULL boundary: WHEN arg <= 10 THEN
        // 1, WHEN arg <= 20 THEN 2, ELSE 3; with a NULL boundary numbering starts at 2 and the
        // ELSE becomes 4.
        var partitionNumber = localCtx.FirstValuePartitionNumber;

        foreach (var boundary in localCtx.Boundaries)
        {
            caseOptions.Add(
                Sql.CaseWhen(
                    CompareToBoundary(
                        argument,
                        boundary,
                        localCtx.IsRangeRight),
                    Sql.LiteralExpr(Sql.Literal(partitionNumber))));

            partitionNumber++;
        }

        // After the loop partitionNumber is one past the last boundary's partition, the partition
        // for values above every boundary.
        caseOptions.Add(
            Sql.CaseElse(
                Sql.LiteralExpr(Sql.Literal(partitionNumber))));

        return Sql.CaseExpr(null, Sequence.Create(caseOptions));
    }

    private static bool TryGetBoundaryLiterals(
        TSqlPartitionFunctionSymbol partitionFunction,
        out List<SqlExpr> boundaries)
    {
        boundaries = new List<SqlExpr>(partitionFunction.Boundaries.Count);

        // The list follows the symbol's boundary order, which NewNode numbers consecutively; one
        // unusable value rejects the whole call.
        foreach (var literalText in partitionFunction.Boundaries)
        {
            switch (partitionFunction.ParameterKind)
            {
                case TSqlPartitionFunctionParameterKind.Integer:

                    // Only an optional sign and digits parse, in invariant culture; text such as
                    // "1,000", " 5" or a value beyond int range fails.
                    if (int.TryParse(
                            literalText,
                            NumberStyles.AllowLeadingSign,
                            CultureInfo.InvariantCulture,
                            out var integerValue))
                    {
                        boundaries.Add(
                            Sql.LiteralExpr(
                                Sql.Literal(integerValue)));
                    }
                    else
                    {
                        return false;
                    }

                    break;
                case TSqlPartitionFunctionParameterKind.Date:

                    // The raw boundary text becomes a DATE literal without being parsed here.
                    boundaries.Add(
                        Sql.DateLiteral(
                            Sql.Literal(literalText)));

                    break;
                // Other parameter kinds have no literal form, so the call is left unconverted.
                default:

                    return false;
            }
        }

        return true;
    }

    private static SqlExpr CompareToBoundary(
        SqlExpr operand,
        SqlExpr boundary,
        bool isRangeRight)
    {
        // RANGE RIGHT puts a boundary value in the partition to its right, hence strict <; RANGE
        // LEFT keeps it on the left, hence <=.
        return isRangeRight
            ? Sql.Lt(operand, boundary)
            : Sql.LtEq(operand, boundary);
    }

    /// <summary>
    /// Carries what IsApplicable computed into NewNode.
    /// </summary>
    public readonly record struct LocalContext(
        List<SqlExpr> Boundaries,
        bool IsRangeRight,
        int NullArgumentPartitionNumber,
        int FirstValuePartitionNumber);
}
