/*
 * Rewrites an XMLFOREST call into a string concatenation with one IFF fragment per argument, each
 * fragment wrapping the argument in literal tags named by its AS alias. NewNode reads the alias
 * names from the original arguments and takes the expressions for the new tree from two separate
 * copies of the argument list. If any argument lacks an alias, or there are no arguments, the call
 * is left unchanged and flagged as not transformed. A built result is flagged for review.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraXmlForestReplacer
    : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    private const string FunctionName = "XMLFOREST";

    protected override object SelectionKey => FunctionName;

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var args = node.ArgumentList.Arguments;
        // Two copies, so the predicate and the fragment each own distinct nodes. The copies keep
        // argument order, so index i matches args[i].
        var valueArgs = node.ArgumentList.Copy(null, ctx).Arguments;
        var aliasArgs = node.ArgumentList.Copy(null, ctx).Arguments;

        List<SqlExpr> parts = new List<SqlExpr>();

        // Each argument becomes <alias>value</alias>. Arguments without an
        // AS alias (element name inferred from a column) are not transformed.

        for (int i = 0; i < args.Count; i++)
        {
            // Always expect XML element naming, hence the CompositeArgument.
            if (!(args[i] is SqlCompositeArgument comp
                 && FunctionArgumentUtils.GetFirstPostArgumentOfType<SqlAsNamePostArgument>(comp)
                    is { } element))
            {
                // A single argument without an alias aborts the whole call, and the parts built so
                // far are discarded.
                EwiProcessor.AddEwiDecoration(
                    node, ctx, IssueName.FunctionNoTransformWithName, default(CommentPos), FunctionName);
                return node;
            }

            var elementName = LiteralEmitterUtils.RemoveQuotes(
                element.Name.GetName(NameFormat.CanonicalName));

            var valueExpr = FunctionArgumentUtils.GetExpression(valueArgs[i]);
            var aliasExpr = FunctionArgumentUtils.GetExpression(aliasArgs[i]);

            var notNull = Sql.NullPredicate(
                valueExpr, Sql.NullPredicateIsNotNull());

            // The element name is a literal; the value comes from its own copy.
            var frag = Sql.Concatenation(
                        Sql.Concatenation(
                            Sql.LiteralExpr($"<{elementName}>"),
                            aliasExpr),
                        Sql.LiteralExpr($"</{elementName}>"));

            parts.Add(OraXmlFunctionCallBuilder.Call(
                "IFF", notNull, Sql.LiteralExpr(""), frag));
        }

        // This is reached only when there are zero arguments, because any failing argument has
        // already returned.
        if (parts.Count == 0)
        {
            EwiProcessor.AddEwiDecoration(
                node, ctx, IssueName.FunctionNoTransformWithName, default(CommentPos), FunctionName);
            return node;
        }

        // Aggregate folds from the left, so parts a, b and c become ((a||b)||c). It throws on an
        // empty list, which is why the check above is needed.
        var concatenated = parts.Aggregate(
            (left, right) => Sql.Concatenation(left, right));

        EwiProcessor.AddEwiDecoration(
            concatenated, ctx, IssueName.FuncXmlforestTransformMay);

        return concatenated;
    }
}
