#nullable enable

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Keyword = Miberia.Pg.Sql.Ast.Keyword;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Base for COMMENT ON replacers: sets IsInsideComment during COMMENT so expression replacers be more precise.
    /// </summary>
    public class PgCommentOnBaseReplacer<TOutputNode> : SingleReplaceAstDelegate<SqlCommentOn, TOutputNode, PgToSnowContext>
        where TOutputNode : class, IAst
    {
        protected static SqlAsIsComment BuildAsIsComment(SqlCommentOn node)
        {
            // Keeps the source comment text and normalizes the keyword to IS.
            if (node.AsIsComment.HasValue)
                return Sql.AsIsComment(node.AsIsComment.Value.Comment, Sql.AsIsKeyword(AsIsKeywords.Is));
            // A missing comment becomes an empty string literal, so the output always has an IS
            // clause.
            return Sql.AsIsComment(Sql.LiteralExpr(Sql.Literal(string.Empty)), Sql.AsIsKeyword(AsIsKeywords.Is));
        }

        protected override void BeforeChildren(SqlCommentOn node, PgToSnowContext ctx)
        {
            // The flag is set before children are visited and cleared after, so it covers only
            // expressions inside this COMMENT ON; nested COMMENT ON statements would clear it
            // early.
            ctx.IsInsideComment = true;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCommentOn node, PgToSnowContext ctx)
        {
            ctx.IsInsideComment = false;
            base.AfterChildren(node, ctx);
        }
    }

    /// <summary>
    /// Replaces "COMMENT ON MATERIALIZED VIEW name is 'comment'" with "COMMENT ON DYNAMIC TABLE name is 'comment'"
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCommentOnMaterializedViewReplacer : PgCommentOnBaseReplacer<SfCommentOn>
    {
        protected override bool IsApplicable(SqlCommentOn node, PgToSnowContext context) =>
            node.CommentedObjectType.HasValue && node.CommentedObjectType.Value is SqlCommentOnMaterializedView;

        protected override SfCommentOn NewNode(SqlCommentOn node, PgToSnowContext ctx)
        {
            // The cast relies on IsApplicable having matched SqlCommentOnMaterializedView.
            var alt = (SqlCommentOnMaterializedView)node.CommentedObjectType.Value!;
            var dynamicTable = Sf.CommentOnDynamicTable(alt.ObjectName);
            var asIs = BuildAsIsComment(node);
            // The object name is reused unchanged; only the object kind changes to DYNAMIC TABLE.
            return Sf.CommentOn(null, true, dynamicTable, asIs);
        }
    }

    /// <summary>
    /// Sets ObjectParameters to empty when omitted; PostgreSQL allows "COMMENT ON FUNCTION name is 'x'" without parameter list
    /// but Snowflake requires "()" (e.g. for FUNCTION name(), PROCEDURE name()).
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCommentOnObjectArgTypeReplacer : PgCommentOnBaseReplacer<SfCommentOn>
    {
        /// <summary>
        /// CommentedObjectType.Value is read without a HasValue check, unlike the other replacers;
        /// SqlVariant keywords are excluded from this rewrite.
        /// </summary>
        protected override bool IsApplicable(SqlCommentOn node, PgToSnowContext context) =>
            node.CommentedObjectType.Value is SqlCommentOnRoutineArgType argType &&
            (int)argType.Keyword.Kind != (int)RoutineKeywordEnum.Routine;

        protected override SfCommentOn NewNode(SqlCommentOn node, PgToSnowContext ctx)
        {
            var argType = (SqlCommentOnRoutineArgType)node.CommentedObjectType.Value!;
            // An empty list with parentheses is supplied only when the source omitted it; an
            // existing list is kept.
            var parameterList = argType.ParameterList.HasValue
                ? argType.ParameterList.Value
                : Sql.ParameterList(true, null, true);
            var commentedObject = (ISqlCommentType)argType.Copy(null, null, parameterList, ctx);
            // Unlike BuildAsIsComment, this assumes the source always has a comment.
            var asIs = Sql.AsIsComment(node.AsIsComment!.Value.Comment, Sql.AsIsKeyword(AsIsKeywords.Is));
            return Sf.CommentOn(
                null,
                true,
                commentedObject,
                asIs);
        }
    }

    /// <summary>
    /// Builds COMMENT ON for object types that Snowflake supports (DATABASE, SEQUENCE, USER, SCHEMA, PROCEDURE, FUNCTION, TABLE).
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCommentOnObjectSupportedCaseReplacer : PgCommentOnBaseReplacer<SfCommentOn>
    {
        protected override bool IsApplicable(SqlCommentOn node, PgToSnowContext context) =>
            node.CommentedObjectType is { HasValue: true } t &&
            t.Value is PgCommentOnObject obj &&
            IsSupported(obj.Keyword.Kind);

        /// <summary>
        /// The set is rebuilt on every call; any keyword not listed here leaves COMMENT ON to other
        /// replacers.
        /// </summary>
        private static bool IsSupported(Keyword keyword) =>
            new HashSet<Keyword>
            {
                Keyword.Database,           //COMMENT ON DATABASE
                Keyword.Sequence,           //COMMENT ON SEQUENCE
                Keyword.User,               //COMMENT ON USER
                Keyword.Schema,             //COMMENT ON SCHEMA
                Keyword.Procedure,          //COMMENT ON PROCEDURE
                Keyword.Function,           //COMMENT ON FUNCTION
                Keyword.Table,              //COMMENT ON TABLE
            }.Contains(keyword);

        protected override SfCommentOn NewNode(SqlCommentOn node, PgToSnowContext ctx)
        {
            var obj = (PgCommentOnObject)node.CommentedObjectType.Value!;
            // The keyword name is built but not passed to the output.
            var surface = new List<SqlName> { Sql.SimpleName(obj.Keyword.Text) };
            var asIs = BuildAsIsComment(node);
            // The commented object node is passed through unchanged; only the wrapper becomes a
            // Snowflake COMMENT ON with a normalized IS clause.
            return Sf.CommentOn(
                null,
                true,
                node.CommentedObjectType.Value,
                asIs);
        }
    }
}
