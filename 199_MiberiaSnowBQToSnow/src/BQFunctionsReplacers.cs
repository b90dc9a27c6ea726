/*
 * Rewrites BQ geography and session function calls into Snow form, each class handling the one
 * function name given by its SelectionKey and exported under "BQ->Snow". Each NewNode either
 * returns the incoming node untouched or builds a copy with trimmed arguments or a new name, then
 * attaches EWI decorations to flag partial support or changed meaning. Copies pass ctx as tracker
 * token source, and some replacers also mark ctx.OriginalNode with a Transformation migration
 * status when it is a function expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStBufferReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ST_BUFFER";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            // Calls with two or fewer arguments are left as they are and only flagged as partially
            // supported; the semantic-difference flag applies only when arguments are dropped.
            if (args.Count <= 2)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SnowSupportedFunctionWithPartialSupportEwi);
                return node;
            }

            // Keeps the first two arguments and drops every later one, e.g. ST_BUFFER(g, 10, x)
            // becomes ST_BUFFER(g, 10).
            var newArgs = Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>() { args[0], args[1] });
            var newNode = node.Copy(argumentList: newArgs, trackerTokenSource: ctx);

            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.SnowSupportedFunctionWithSemanticDifferenceEwi);

            return newNode;
        }
    }

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStCentroidReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ST_CENTROID";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The name is rebuilt with the same text, so the output differs from the input only in
            // being a tracked copy carrying the decoration below.
            SqlFunctionExpr newNode = node.Copy(
                name: Sql.SingleNameExpr(Sql.Ident("ST_CENTROID")),
                trackerTokenSource: ctx
            );
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.GeographySqrtSupportedPartiallyEwi);

            // The migration status goes on the original node from ctx, not on the copy, and is
            // skipped when that original is not a function expression.
            if (ctx.OriginalNode is SqlFunctionExpr original)
            {
                original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }
            return newNode;
        }
    }

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStDistanceReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ST_DISTANCE";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            // Two-argument calls pass through with no decoration and no status change.
            if (args.Count <= 2)
            {
                return node;
            }

            var newArgs = Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>() { args[0], args[1] });
            var newNode = node.Copy(argumentList: newArgs, trackerTokenSource: ctx);

            // Only a literal false third argument is dropped silently: ST_DISTANCE(a, b, FALSE)
            // becomes ST_DISTANCE(a, b) with no EWI, while ST_DISTANCE(a, b, TRUE) or a column in
            // that slot gives the same call plus the not-supported EWI.
            if (!BQSpheroidArgumentHelper.IsLiteralFalse(args[2]))
            {
                if (ctx.OriginalNode is SqlFunctionExpr original)
                {
                    // The EWI is added only inside the original-node check, so a non-function
                    // original yields the trimmed call with no flag at all.
                    EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.StDistanceUseSpheroidNotSupported);
                    original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                }
            }

            return newNode;
        }
    }

    public abstract class BQStGeogFromGeoJsonBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected abstract string TargetFunctionName { get; }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Any second argument makes the call unsupported, so it is flagged and returned
            // unrenamed; only single-argument calls get TargetFunctionName.
            if (node.ArgumentList.Arguments.Count > 1)
            {
                var nodeWith2Args = node;
                EwiProcessor.AddEwiDecoration(nodeWith2Args, ctx, IssueName.StGeogfromGeojsonWith2ArgumentsNotSupported);
                return nodeWith2Args;
            }

            var newNode = node.Copy(
                name: Sql.SingleNameExpr(Sql.Ident(TargetFunctionName)),
                trackerTokenSource: ctx
            );
            return newNode;
        }
    }

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStGeogFromGeoJsonReplacer : BQStGeogFromGeoJsonBaseReplacer
    {
        protected override object SelectionKey => "ST_GEOGFROMGEOJSON";

        protected override string TargetFunctionName => "TO_GEOGRAPHY";
    }

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStLengthReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ST_LENGTH";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            // Mirrors the distance replacer shifted by one: the geography is argument 0 and the
            // flag checked is argument 1.
            if (args.Count <= 1)
            {
                return node;
            }

            // ST_LENGTH(g, TRUE) becomes ST_LENGTH(g) with the spheroid EWI; ST_LENGTH(g, FALSE)
            // becomes ST_LENGTH(g) unflagged.
            var newArgs = Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>() { args[0] });
            var newNode = node.Copy(argumentList: newArgs, trackerTokenSource: ctx);

            if (!BQSpheroidArgumentHelper.IsLiteralFalse(args[1]))
            {
                if (ctx.OriginalNode is SqlFunctionExpr original)
                {
                    EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.StLengthUseSpheroidNotSupported);
                    original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                }
            }

            return newNode;
        }
    }

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStMakeLineReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ST_MAKELINE";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
             var args = node.ArgumentList.Arguments;
             // Calls with zero or three or more arguments get false here.
             return args.Count == 1 || args.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Both branches return the node unchanged; only the single-argument form gains the
            // not-supported EWI, and the two-argument form passes through undecorated.
            if (node.ArgumentList.Arguments.Count == 1)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.StMakelineWithOneArgumentNotSupported);
                return node;
            }
            return node;
        }
    }

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSessionUserFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "SESSION_USER";

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Builds a fresh node instead of copying, so any arguments of the original call are
            // not carried over and no tracker token source is passed.
            var newNode = Sql.FunctionExpr(
                name: Sql.SingleNameExpr(Sql.Ident("CURRENT_USER")),
                argumentList: null
                );
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.SnowCurrentUserFunctionParenthesesEwi);
            return newNode;
        }
    }
}
