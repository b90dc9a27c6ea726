using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using SclTypeFunctionArgTypes = Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

using SmaContext;

public static class NodeUtils
{
    private const string Whitespace = " ";

    public static string GetLine(AstLocatorToken locatorToken, ISclAst node) => node.GetLine(locatorToken);

    /// <summary>
    /// Widens to the enclosing reference-capable ancestor, narrows to the tail's sub-expression,
    /// then prints a comment-free copy on one line. If the cleaned node is not a compound, the
    /// original node is printed instead.
    /// </summary>
    public static string GetStatement(IPySclContext ctx, ISclAst node)
    {
        var parentNode = GetParentReference(ctx, node);
        var fullStatement = GetSubExpr(parentNode, node);
        var cleanNode = GetNodeWoComments(fullStatement) as ISclCompound;
        return Print(cleanNode ?? node as ISclCompound, false);
    }

    /// <summary>
    /// Retrieves the root node from the context hierarchy that represents a reference-capable construct
    /// (imports, expression bases, expressions, types, or definitions) that contains the given AST node.
    /// </summary>
    /// <param name="ctx">The conversion context containing the parent hierarchy.</param>
    /// <param name="node">The AST node for which to find the parent reference.</param>
    /// <returns>
    /// The root-most ancestor that is an import, expression base, expression, type, or definition;
    /// otherwise returns the node itself if it's a compound, or null if no suitable parent is found.
    /// </returns>
    private static ISclCompound GetParentReference(IPySclContext ctx, ISclAst node)
    {
        // If there are no parents, or the node is itself reference-capable, the node is used.
        // Otherwise the first matching entry of ctx.Parents wins. The result is null when nothing
        // matches or the node is not a compound.
        return ctx.Parents.Any() && !IsParentReference(node)
                ? ctx.Parents.FirstOrDefault(x => IsParentReference(x as ISclAst)) as ISclCompound
                : node as ISclCompound;
    }

    /// <summary>
    /// Descend from a parent node to its child child expression/tail based on the provided node.
    /// Handles <see cref="ISclSimpleExprBase"/> case by extracting the sub-expression
    /// corresponding to tail expressions (<see cref="SclTailExprDotId"/> and <see cref="SclTailCallFunction"/>).
    /// If no sub-expression is found, returns the original parent node.
    /// </summary>
    /// <param name="parent"> this node wil be descended if it is a <see cref="ISclSimpleExprBase"/></param>
    /// <param name="node"> this node is used to find the child node if the <see cref="ISclSimpleExprBase"/> is </param>
    /// <returns></returns>
    private static ISclCompound GetSubExpr(ISclCompound parent, ISclAst node)
    {
        // Only SclSimpleExprBase is narrowed. A null SubExpr falls back to the parent.
        if (parent is SclSimpleExprBase baseExpr)
        {
            parent = node switch
            {
                SclTailExprDotId n      => baseExpr.SubExpr(n) ?? parent,
                SclTailCallFunction n   => baseExpr.SubExpr(n) ?? parent,
                _                       => parent
            };
        }
        return parent;
    }

    private static bool IsParentReference(ISclAst node)
    {
        if (node is SclImport ||
            node is SclSimpleExprBase ||
            node is SclExpr ||
            node is SclType ||
            node is SclDef)
            return true;

        return false;
    }

    private static ISclAst GetNodeWoComments(ISclAst node)
    {
        // Comments are pruned from a copy rather than from node itself. Types not listed below
        // come back unchanged, comments included.
        var source = node;
        switch (node)
        {
            case SclImport s:
                 source = s.Copy(null, null).PruneComments();
                 break;
            case SclSimpleExprBase se:
                 source = se.Copy(null, null).PruneComments();
                 break;

            case SclExpr e:
                 source = e.Copy(null, null).PruneComments();
                 break;

            case SclTypeFunctionArgTypes t:
                 source = t.Copy(null, null, null).PruneComments();
                 break;

            case SclTypeInfixType t:
                source = t.Copy(null, null, null).PruneComments();
                break;

            case SclDefPatVarDef d:
                source = d.Copy(null, null).PruneComments();
                break;

            case SclDefFunDef d:
                source = d.Copy(null, null).PruneComments();
                break;

            case SclDefTypeDef d:
                source = d.Copy(null, null).PruneComments();
                break;

            case SclDefTmplDef d:
                source = d.Copy(null, null).PruneComments();
                break;

            default:
                break;
        }

        return source;
    }

    public static string Print(ICompound node, bool force = false)
    {
        var sw = new StringWriter();
        // The very large maxLineSize keeps the printer from wrapping long statements.
        PrettyPrinterOptions options = PrettyPrinterOptions.Spaced(
            numIndentSpaces: 3,
            numContinuationIndentSpaces: 3,
            eol: null,
            forcePrettying: force,
            unused: null,
            maxLineLength: 150000,
            unused2: null
        );
        SclPrettyPrinter.Instance.Print(node, sw, options, null, default);
        sw.Close();

        // "\r\n" is replaced first so that it becomes one space, not two: "a\r\nb" gives "a b".
        return sw.ToString().Replace("\r\n", Whitespace).Replace("\n", Whitespace).Replace("\r", Whitespace);
    }

    private static readonly Regex WhitespaceRegex = new Regex("\\s+", RegexOptions.Compiled);
    /// <summary>
    /// All whitespace is removed, then quotes are trimmed from both ends: "' '" gives "''", then
    /// "", so the result is true. expr must not be null, because Regex.Replace rejects null input.
    /// </summary>
    public static bool IsEmptyLiteral(string expr) => string.IsNullOrWhiteSpace(WhitespaceRegex.Replace(expr, string.Empty).Trim('\"', '\''));
}
