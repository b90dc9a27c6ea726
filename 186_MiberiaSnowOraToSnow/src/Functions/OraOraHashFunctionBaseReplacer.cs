/*
 * Shared base for the ORA_HASH replacers. It keys them all on ORA_HASH, excludes user-defined
 * functions with that name, builds the HASH call and the ABS/MOD bucket wrapper, and attaches the
 * functional-difference marker. Each subclass picks its case by argument count in IsApplicable,
 * calls the builders in NewNode, and then calls ReportFunctionalDifference on the finished node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.Functions;

public abstract class OraOraHashFunctionBaseReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    protected override object SelectionKey => "ORA_HASH";

    protected static bool IsBuiltInCall(SqlFunctionExpr node, OraToSnowContext context)
    {
        return !OraUdfTransformationService.IsUserDefinedFunctionCall(node, context);
    }

    /// <summary>
    /// Each expression becomes one positional argument in the order given, so HASH(input, seed)
    /// keeps the seed second.
    /// </summary>
    protected static SqlFunctionExpr BuildHashCall(params SqlExpr[] hashedArguments)
    {
        var arguments = new SqlArgumentBase[hashedArguments.Length];
        for (var i = 0; i < hashedArguments.Length; i++)
        {
            arguments[i] = Sql.Argument(hashedArguments[i]);
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"HASH"), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// ABS keeps the hash non-negative, so MOD returns 0 through maxBucket. maxBucket + 1 is
    /// emitted as an expression rather than folded, so a non-literal bound also works.
    /// </summary>
    protected static SqlExpr BuildBucketedExpression(SqlFunctionExpr hashCall, SqlExpr maxBucket)
    {
        var absoluteHash = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"ABS"), Sql.ArgumentList(Sql.Argument(hashCall)));
        var boundedDomain = Sql.Plus(maxBucket, Sql.SignedNumericLiteral(Sql.Literal(1)));
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"MOD"), Sql.ArgumentList(Sql.Argument(absoluteHash), Sql.Argument(boundedDomain)));
    }

    /// <summary>
    /// Call this on the finished replacement, because the warning is attached to result. The
    /// migration status goes on the original call only when the context holds it as a function
    /// expression.
    /// </summary>
    protected void ReportFunctionalDifference(SqlExpr result, OraToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.Functional, CommentPos.Below);
        if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
        {
            AssessmentDecorations.SetMigrationStatus(originalFunction, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }
    }
}
