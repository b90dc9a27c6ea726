using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

public static class ToJsCommentUtils
{
    /// <summary>
    /// Receives a SQL node and comments it by adding an ewi comment in javascript. Also adds the node
    /// comments in SQL format into the new javascript node
    /// </summary>
    /// <param name="node">The SQL node to comment out (aka make an empty node in Javascript)</param>
    public static void CommentOutJsNodeWithEwi(this ICompound node, IBuilderSlot target, IssueName issueName, ISqlTransformContext ctx, params string[] formatForOutputParams)
    {
        var jsNode = GenerateEmptyStatWithEwi(node, issueName, ctx, formatForOutputParams);
        target.Add(jsNode);
    }

    /// <summary>
    /// Replaces the SQL node with an empty JavaScript statement carrying the original SQL as a
    /// block comment, its original comments and an issue warning.
    /// </summary>
    public static ICompound GenerateEmptyStatWithEwi(ICompound node, IssueName issueName, ISqlTransformContext ctx, params string[] formatForOutputParams)
    {
        /*
            This must be done before PrettyPrint because we don't keep track
            of the unparsed comments's tokens, but their source location are preserved.
        */
        var comments = node.CopyNodeComments(EmbeddedCommentsBehavior.All);

        var jsNode = JSEmit.Instance.EmptyStat();
        List<string> lines =
        [
            " " + MarkerCommentFilter.StripMarkerSubstrings(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, decorated: ctx.ItemInstance)) + " "
        ];
        jsNode = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(lines, jsNode)
            .AddOriginalComments(comments);
        // The warning goes ahead of the start, above the commented-out SQL.
        ctx.EwiManager.AddEwiDecoration(jsNode, node, ctx, issueName, CommentPos.Above, formatForOutputParams);
        return jsNode;
    }

    public static void AddJsErrorExpression(ICompound node, IBuilderSlot target, JSExpr defaultExpression,  IssueName issueName, ToJsContext ctx, params string[] formatForOutputParams)
    {
        var jsQueryDataAccess = GetJsErrorExpression(node, defaultExpression, issueName, ctx, formatForOutputParams);
        target.Add(jsQueryDataAccess);
    }
    /// <summary>
    /// Like GenerateEmptyStatWithEwi, but keeps a usable fallback expression and puts the SQL
    /// comment to its right.
    /// </summary>
    public static JSExpr GetJsErrorExpression(ICompound node, JSExpr defaultExpression, IssueName issueName, IToJsContext ctx, params string[] formatForOutputParams)
    {
        var comments = node.CopyNodeComments(EmbeddedCommentsBehavior.All);
        // Trimmed before padding so exactly one space surrounds the inline SQL.
        var sqlNodeString = " " + MarkerCommentFilter.StripMarkerSubstrings(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, decorated: ctx.ItemInstance)).Trim() + " ";
        defaultExpression = defaultExpression
            .ApplyBlockCommentToSqlNodeRight(sqlNodeString)
            .AddOriginalComments(comments);
        // The warning is placed ahead of the expression after an empty line.
        ctx.EwiManager.AddEwiDecoration(defaultExpression, node, ctx, issueName, CommentPos.Above, formatForOutputParams);
        return defaultExpression;
    }
}
