/*
 * Rewrites array and multi-value function calls in the SQL AST during Dr->Snow translation. Each
 * class is exported as an IExtensibleAstDelegate under "Dr->Snow" and is picked by the function
 * names returned from its selection keys. NewNode receives a matching SqlFunctionExpr and returns
 * its replacement. Most replacements come from node.Copy with a new name and argument list, and
 * some get an EWI decoration through EwiProcessor when the result may behave differently. Calls
 * that are missing required arguments are usually returned unchanged.
 */
namespace Miberia.Snow.DrToSnow
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.Common;
    using AstSql = Miberia.AnsiSql.AST;

    using Miberia.Snow.Issues;

    /// <summary>
    /// Handles ARRAY_CONTAINS and MV_CONTAINS. In both output forms the source's second argument is
    /// moved to the first position.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArrayContainsReplacer : SingleReplaceAstDelegate<AstSql.SqlFunctionExpr, AstSql.SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return ["ARRAY_CONTAINS", "MV_CONTAINS"];
        }

        protected override AstSql.SqlExpr NewNode(AstSql.SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // With fewer than two arguments the node is returned as is, with no decoration.
            if (node.ArgumentList.Arguments.Count < 2)
            {
                return node;
            }

            var valueArg = node.ArgumentList.Arguments[0];
            var listArg = node.ArgumentList.Arguments[1];

            // An array literal or an ARRAY_CONSTRUCT call as the second argument gets a plain
            // swap, and the result is flagged with an EWI.
            if (IsArrayValued(listArg.GetExpression()))
            {
                var swapped = node.Copy(
                    Sql.SingleNameExpr("ARRAY_CONTAINS"),
                    Sql.ArgumentList([listArg, valueArg]),
                    ctx);

                EwiProcessor.AddEwiDecoration(swapped, ctx, IssueName.ArrayContainsForeignActionDr);

                return swapped;
            }

            // Any other second argument is cast to VARIANT and placed first, without an EWI. For
            // example, ARRAY_CONTAINS(x, col) becomes ARRAY_CONTAINS(CAST(col AS VARIANT), x).
            var castValue = Sql.Argument(Sql.ExplicitCast(listArg.GetExpression(), Sql.VariantType()));
            return node.Copy(Sql.SingleNameExpr("ARRAY_CONTAINS"), Sql.ArgumentList([castValue, valueArg]), ctx);
        }

        private static bool IsArrayValued(AstSql.SqlExpr? expression)
        {
            // The ARRAY_CONSTRUCT check ignores case, so array_construct(...) is also treated as
            // array-valued.
            return expression is AstSql.SqlArrayExpression ||
                   expression is AstSql.SqlFunctionExpr e && e.GetFunctionName().Equals("ARRAY_CONSTRUCT", StringComparison.OrdinalIgnoreCase);
        }
    }

    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArrayFunctionRenameReplacer : SingleReplaceAstDelegate<AstSql.SqlFunctionExpr, AstSql.SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Maps source names to target names. Lookups use OrdinalIgnoreCase, so the case of the
        /// source name does not matter. Some entries map a name to itself, and those calls are
        /// still rebuilt through Copy.
        /// </summary>
        private static readonly System.Collections.Immutable.ImmutableDictionary<string, string> Renames =
            System.Collections.Immutable.ImmutableDictionary.CreateRange(StringComparer.OrdinalIgnoreCase,
                new Dictionary<string, string>
                {
                    ["ARRAY_LENGTH"] = "ARRAY_SIZE",
                    ["ARRAY_OVERLAP"] = "ARRAYS_OVERLAP",
                    ["ARRAY_CONCAT"] = "ARRAY_CAT",
                    ["ARRAY_OFFSET"] = "GET",
                    ["ARRAY_APPEND"] = "ARRAY_APPEND",
                    ["ARRAY_TO_STRING"] = "ARRAY_TO_STRING",
                    ["MV_LENGTH"] = "ARRAY_SIZE",
                    ["MV_OVERLAP"] = "ARRAYS_OVERLAP",
                    ["MV_TO_STRING"] = "ARRAY_TO_STRING",
                    ["STRING_TO_MV"] = "SPLIT",
                    ["MV_APPEND"] = "ARRAY_APPEND",
                    ["MV_CONCAT"] = "ARRAY_CAT",
                    ["MV_OFFSET"] = "GET"
                });

        /// <summary>
        /// The selection keys are derived once from the Renames keys, so adding an entry here also
        /// makes this delegate fire for that name.
        /// </summary>
        private static readonly object[] SelectionKeys = Renames.Keys.ToArray<object>();

        protected override object[] GetSelectionKeys()
        {
            return SelectionKeys;
        }

        protected override AstSql.SqlExpr NewNode(AstSql.SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // The name from FunctionArgumentUtils is tried first and the node name second, each
            // with RemoveMultipleQuotes applied. If neither is a key, the node is returned
            // unchanged.
            var name = FunctionArgumentUtils.GetFunctionName(node).RemoveMultipleQuotes();
            if (!Renames.TryGetValue(name, out var newName))
            {
                var nodeName = node.GetNodeName().RemoveMultipleQuotes();
                if (!Renames.TryGetValue(nodeName, out newName))
                {
                    return node;
                }
            }

            return node.Copy(
                Sql.SingleNameExpr(newName),
                default(AstSql.SqlArgumentList)!,
                ctx);
        }
    }

    /// <summary>
    /// Turns ARRAY_ORDINAL and MV_ORDINAL into GET(array, ordinal - 1). For example,
    /// ARRAY_ORDINAL(a, 3) becomes GET(a, 3 - 1), which reads index 2.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArrayOrdinalReplacer : SingleReplaceAstDelegate<AstSql.SqlFunctionExpr, AstSql.SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return ["ARRAY_ORDINAL", "MV_ORDINAL"];
        }

        protected override AstSql.SqlExpr NewNode(AstSql.SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // The node is left unchanged if it has fewer than two arguments or if the second
            // argument has no expression.
            if (node.ArgumentList.Arguments.Count < 2 || node.ArgumentList.Arguments[1].GetExpression() is not { } ordinalExpr)
            {
                return node;
            }

            var arrayArg = node.ArgumentList.Arguments[0];
            var minusOne = Sql.Argument(Sql.Minus(ordinalExpr, Sql.SignedNumericLiteral(1)));

            // Only the first two arguments are carried into the new GET call.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("GET"),
                Sql.ArgumentList([arrayArg, minusOne]));
        }
    }

    /// <summary>
    /// Rewrites ARRAY_PREPEND and MV_PREPEND by swapping their first two arguments. Any arguments
    /// after the second are dropped.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArrayPrependReplacer : SingleReplaceAstDelegate<AstSql.SqlFunctionExpr, AstSql.SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return ["ARRAY_PREPEND", "MV_PREPEND"];
        }

        protected override AstSql.SqlExpr NewNode(AstSql.SqlFunctionExpr node, DrToSnowContext ctx)
        {
            if (node.ArgumentList.Arguments.Count < 2)
            {
                return node;
            }

            var first = node.ArgumentList.Arguments[0];
            var second = node.ArgumentList.Arguments[1];

            return node.Copy(
                Sql.SingleNameExpr("ARRAY_PREPEND"),
                Sql.ArgumentList([second, first]),
                ctx);
        }
    }

    /// <summary>
    /// Gives a two-argument slice an explicit end of ARRAY_SIZE(array). For example, ARRAY_SLICE(a,
    /// 1) becomes ARRAY_SLICE(a, 1, ARRAY_SIZE(a)).
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArraySliceReplacer : SingleReplaceAstDelegate<AstSql.SqlFunctionExpr, AstSql.SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return ["ARRAY_SLICE", "MV_SLICE"];
        }

        protected override AstSql.SqlExpr NewNode(AstSql.SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // Any argument count other than two, or a missing array expression, only renames the
            // call to ARRAY_SLICE.
            if (node.ArgumentList.Arguments.Count != 2 || node.ArgumentList.Copy(null, ctx).Arguments[0].GetExpression() is not { } arrayExpr)
            {
                return node.Copy(Sql.SingleNameExpr("ARRAY_SLICE"), default(AstSql.SqlArgumentList)!, ctx);
            }

            var copiedNode = node.Copy(
                Sql.SingleNameExpr("ARRAY_SLICE"),
                Sql.ArgumentList([node.ArgumentList.Arguments[0], node.ArgumentList.Arguments[1], Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_SIZE"), Sql.ArgumentList([Sql.Argument(arrayExpr)])))]),
                ctx);

            // The EWI is added only when the start value can be judged from literals alone.
            if (IsStaticallyOutOfRangeStart(arrayExpr, node.ArgumentList.Arguments[1].GetExpression()))
            {
                EwiProcessor.AddEwiDecoration(copiedNode, ctx, IssueName.ArraySliceZeroBasedDr);
            }

            return copiedNode;
        }

        private static bool IsStaticallyOutOfRangeStart(AstSql.SqlExpr arrayExpr, AstSql.SqlExpr? startExpr)
        {
            // A negated numeric literal, such as -(2), counts as out of range.
            if (startExpr is AstSql.SqlNegate { Expr: AstSql.SqlSignedNumericLiteral })
            {
                return true;
            }

            // A start that is not an integer literal cannot be judged, so no warning is raised.
            if (startExpr is not AstSql.SqlSignedNumericLiteral signedLiteral ||
                !int.TryParse(signedLiteral.Literal.Text, out var startValue))
            {
                return false;
            }

            // A literal carrying a minus sign is treated the same way as a negated literal.
            if (signedLiteral.Sign is { HasValue: true, Value: AstSql.SqlMinusOperator })
            {
                return true;
            }

            // Start 3 on a three-element array literal gives 3 >= 3, which is true. Array
            // expressions that are not literals never trigger this check.
            return arrayExpr is AstSql.SqlArrayExpression arrayLiteral && startValue >= arrayLiteral.ArrayElements.Count;
        }
    }

    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArrayToMvReplacer : SingleReplaceAstDelegate<AstSql.SqlFunctionExpr, AstSql.SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Selects a single name, ARRAY_TO_MV.
        /// </summary>
        protected override object SelectionKey => "ARRAY_TO_MV";

        protected override AstSql.SqlExpr NewNode(AstSql.SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // The replacement comes entirely from DrSqlHelper.UnwrapUnaryFunction, given the node
            // and the function name.
            return DrSqlHelper.UnwrapUnaryFunction(node, "ARRAY_TO_MV");
        }
    }
}
