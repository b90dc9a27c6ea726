using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Converts <c>XMLELEMENT('name', XMLATTRIBUTES(...), content…)</c> to a
/// string concatenation that wraps the element name in literal tags and inserts the
/// content and attributes inline.
/// </summary>
/// <remarks>
/// <para>
/// Snowflake has no literal functional equivalent, so the closest
/// representation builds the XML text as a string.
/// </para>
/// <para>
/// Two strategies, selected by argument shape:
/// </para>
/// <list type="bullet">
///   <item><b>one content argument after the name</b> (no attributes): just wrap in
///   <c>'&lt;name&gt;'</c> ... <c>'&lt;/name&gt;'</c>, with the content
///   coalesced to <c>''</c> so a NULL content yields the empty-element form
///   <c>&lt;name&gt;&lt;/name&gt;</c>.</item>
///   <item><b>XMLATTRIBUTES plus optional content</b>: emit the
///   open tag, one conditional fragment per attribute, the optional content,
///   then the close tag. Each attribute contributes <c>' name="value"'</c>
///   and is omitted when its value is NULL.</item>
/// </list>
/// <para>
/// Both results are flagged for review; any other shape is left unchanged
/// and flagged as not transformed.
/// </para>
/// </remarks>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraXmlElementReplacer
    : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    private const string FunctionName = "XMLELEMENT";
    private const string XmlAttributes = "XMLATTRIBUTES";

    protected override object SelectionKey => FunctionName;

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var args = node.ArgumentList.Arguments;
        // Only a plain name as the first argument can be written into literal tags. A computed
        // name falls through to the not-transformed path below.
        if (args.Count >= 2 && args[0] is SqlArgument elementNameArg
            && elementNameArg.Expr is SqlExprName elementName)
        {
            // Quotes are stripped so the name appears bare inside the tags. For example, "emp"
            // becomes <emp>.
            var tagName = LiteralEmitterUtils.RemoveQuotes(
                elementName.GetName(NameFormat.CanonicalName));

            // XMLATTRIBUTES is recognized only as the second argument, and its name is matched
            // case-insensitively.
            if (FunctionArgumentUtils.GetExpression(args[1]) is SqlFunctionExpr contentFunc
                && FunctionArgumentUtils.CompareFunctionName(contentFunc, XmlAttributes, StringComparison.OrdinalIgnoreCase))
            {
                var replacement = BuildWithAttributes(node, ctx, tagName, contentFunc);
                // A null result means the attribute shape is unsupported. There is no else here,
                // so control reaches the not-transformed decoration at the end.
                if (replacement != null)
                {
                    EwiProcessor.AddEwiDecoration(
                        replacement, ctx, IssueName.FuncXmlelementAttributesOrContent);
                    return replacement;
                }
            }
            else if (args.Count == 2 && args[1] is SqlArgument)
            {
                // The content is taken from a copy of the argument list so the new tree never
                // shares a node with the original call.
                var content = FunctionArgumentUtils.GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[1]);
                // For example, XMLELEMENT("emp", ename) becomes '<emp>' || COALESCE(CAST(ename AS
                // VARCHAR), '') || '</emp>'.
                var replacement = Sql.Concatenation(
                    Sql.Concatenation(Sql.LiteralExpr($"<{tagName}>"), CoalesceToString(content)),
                    Sql.LiteralExpr($"</{tagName}>"));
                EwiProcessor.AddEwiDecoration(
                    replacement, ctx, IssueName.FuncXmlelementAttributesOrContent);
                return replacement;
            }
        }

        // Parameterized names (XMLELEMENT(name_expr, ...)), unknown shapes,
        // or anything else we cannot safely translate.
        EwiProcessor.AddEwiDecoration(
            node, ctx, IssueName.FunctionNoTransformWithName, default(CommentPos), FunctionName);
        return node;
    }

    /// <summary>
    /// Builds the concatenation for <c>XMLELEMENT(name, XMLATTRIBUTES(...), …)</c>.
    /// Returns null on any structural mismatch so the caller can fall through
    /// to the unsupported path.
    /// </summary>
    private SqlExpr BuildWithAttributes(
        SqlFunctionExpr node, OraToSnowContext ctx, string tagName, SqlFunctionExpr attributes)
    {
        // The original arguments are only read, to find the AS aliases. The nodes placed in the
        // new tree come from the copies below.
        var attrArgs = attributes.ArgumentList.Arguments;

        // XMLATTRIBUTES is itself a function call; reach into its arg list
        // and copy it twice so each use in the new tree is independent.
        var valueArgs = (FunctionArgumentUtils
            .GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[1])
            as SqlFunctionExpr)?.ArgumentList.Arguments;
        var aliasArgs = (FunctionArgumentUtils
            .GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[1])
            as SqlFunctionExpr)?.ArgumentList.Arguments;
        // An empty XMLATTRIBUTES() returns null, so the caller flags the whole call as not
        // transformed.
        if (valueArgs == null || aliasArgs == null || attrArgs.Count == 0)
            return null;

        // The open tag is left without '>' so the attribute fragments can follow it before the tag
        // is closed.
        List<SqlExpr> parts = new List<SqlExpr> { Sql.LiteralExpr($"<{tagName}") };

        // Each attribute writes ' name="value"', but the whole attribute is
        // omitted when the value is NULL (XMLELEMENT skips NULL attributes).
        for (int i = 0; i < attrArgs.Count; i++)
        {
            // Every XMLATTRIBUTES argument needs an AS alias; anything else is unsupported.
            if (!(attrArgs[i] is SqlCompositeArgument comp
                  && FunctionArgumentUtils.GetFirstPostArgumentOfType<SqlAsNamePostArgument>(comp)
                     is { } asAlias))
                return null;

            // The attribute name comes from the AS alias, not from the value expression.
            var attrName = LiteralEmitterUtils.RemoveQuotes(
                asAlias.Name.GetName(NameFormat.CanonicalName));
            // valueArgs, aliasArgs and attrArgs are copies of the same list, so index i refers to
            // the same attribute in all three.
            var valueExpr = FunctionArgumentUtils.GetExpression(valueArgs[i]);

            var notNull = Sql.NullPredicate(
                valueExpr, Sql.NullPredicateIsNotNull());

            // The attribute name is a literal; the value can be any expression.
            var attrFragment = Sql.Concatenation(
                Sql.Concatenation(
                    Sql.LiteralExpr($" {attrName}=\""),
                    FunctionArgumentUtils.GetExpression(aliasArgs[i])),
                Sql.LiteralExpr("\""));

            parts.Add(OraXmlFunctionCallBuilder.Call(
                "IFF", notNull, Sql.LiteralExpr(""), attrFragment));
        }

        parts.Add(Sql.LiteralExpr(">"));

        // Optional XMLELEMENT(name, XMLATTRIBUTES(...), content); NULL content
        // becomes an empty string.
        parts.Add(node.ArgumentList.Arguments.Count >= 3
            ? CoalesceToString(FunctionArgumentUtils.GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[2]))
            : Sql.LiteralExpr(string.Empty));

        parts.Add(Sql.LiteralExpr($"</{tagName}>"));

        // Aggregate folds from the left, as ((a || b) || c) || .... The list always holds at least
        // the open tag, so it is never empty here.
        return parts.Aggregate(
            (left, right) => Sql.Concatenation(left, right));
    }

    /// <summary>
    /// Wraps a value expression in <c>COALESCE(CAST(... AS VARCHAR), '')</c> so
    /// Oracle's NULL semantics survive concatenation in Snowflake — Snowflake
    /// concatenation propagates NULL, while Oracle treats NULL content as empty.
    /// </summary>
    private SqlExpr CoalesceToString(SqlExpr value)
    {
        // The value is cast first so that non-string content can be coalesced with the '' literal.
        var asVarchar = Sql.ExplicitCast(value, Sf.StringType());
        return OraXmlFunctionCallBuilder.Call(
            "COALESCE", asVarchar, Sql.LiteralExpr(""));
    }
}
