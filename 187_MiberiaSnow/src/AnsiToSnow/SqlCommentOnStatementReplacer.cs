/*
 * Rewrites COMMENT ON statements for the Snowflake output. When the commented object is a TABLE,
 * it emits ALTER TABLE name SET COMMENT = <comment>. Any other object keeps the COMMENT ON ... IS
 * <comment> form. While the statement's children are visited, IsInsideComment stays set on the
 * shared context, and it is cleared afterwards.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class SqlCommentOnStatementReplacer : TopLevelQueryReplaceAstDelegate<SqlCommentOn, ICompound, ToSnowContext>
{

    protected override void BeforeChildren(SqlCommentOn node, ToSnowContext ctx)
    {
        ctx.IsInsideComment = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlCommentOn node, ToSnowContext ctx)
    {
        ctx.IsInsideComment = false;
        base.AfterChildren(node, ctx);
    }

    protected override ICompound NewNode(SqlCommentOn node, ToSnowContext ctx)
    {
        // A statement with no comment text gets an empty string literal, so both output forms
        // still carry a value.
        var comment = node.AsIsComment.HasValue
            ? node.AsIsComment.Value.Comment
            : Sql.LiteralExpr(Sql.Literal((LiteralValue)string.Empty));

        // The keyword is trimmed and compared without regard to case, so " table" also takes the
        // ALTER TABLE path.
        if (node.CommentedObjectType.HasValue
            && node.CommentedObjectType.Value is SqlObjectName objectType
            && objectType.Keyword.Text.Trim().Equals("TABLE", StringComparison.OrdinalIgnoreCase))
        {
            var alterSetObjectProperties = Sf.AlterSetObjectProperties(properties: new List<SqlNameExprValue>
                {
                    Sql.NameExprValue(
                        name: Sql.SimpleName(Sql.Ident("COMMENT")),
                        equal: true,
                        value: comment)
                });

            return Sf.AlterTable(
                name: objectType.ObjectName,
                alterAction: alterSetObjectProperties);
        }

        // Non-table objects keep their original object type and get the comment after an IS
        // keyword.
        var asIsComment = Sql.AsIsComment(
            comment,
            Sql.AsIsKeyword(AsIsKeywords.Is));

        return Sf.CommentOn(
            asIsComment: asIsComment,
            on: true,
            commentedObjectType: node.CommentedObjectType.Value);
    }
}
