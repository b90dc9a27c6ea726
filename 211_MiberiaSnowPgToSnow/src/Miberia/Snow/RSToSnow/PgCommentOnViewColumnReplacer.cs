/*
 * Turns a column-level COMMENT ON statement into a Snowflake ALTER VIEW statement, but only when
 * the object's qualified name points to a view that is not materialized. IsApplicable checks the
 * Column keyword first and then looks up the name's left part in the context's symbol resolver.
 * NewNode splits the same qualified name into view and column parts. It then wraps the column in
 * an ALTER COLUMN action that carries a COMMENT clause.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCommentOnViewColumnReplacer : PgCommentOnBaseReplacer<SqlAlterViewStatement>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)1000;

        protected override bool IsApplicable(SqlCommentOn node, PgToSnowContext context)
        {
            // The && short-circuits, so the symbol lookup only runs for column comments.
            return IsCommentOnColumn(node) && IsReferencingView(node, context);
        }

        protected override SqlAlterViewStatement NewNode(SqlCommentOn node, PgToSnowContext ctx)
        {
            (ISqlName viewName, ISqlName columnName) = GetNames(node);
            
            SfAlterColumn alterColumn = Sf.AlterColumn(
                Sql.AlterModifyKeyword(AlterModify.Alter),
                columnName,
                Sf.CommentClause(GetCommentLiteral(node))
            );

            var result = Sql.AlterViewStatement(viewName as SqlName, alterColumn);
            return result;
        }


        private bool IsReferencingView(SqlCommentOn node, PgToSnowContext context)
        {
            // Only a qualified object name can say which view the column belongs to, so any other
            // name shape is rejected here.
            if (node.CommentedObjectType.HasValue && node.CommentedObjectType.Value is PgCommentOnObject { ObjectName: ISqlQualifiedName qualifiedName })
            {
                // The key is built from the left part in simple-qualified form, which is the same
                // part GetNames later uses as the view name.
                ISymbolKey key = SymbolKeyFactory.CreateKey(qualifiedName.GetLeftPart().GetName(NameFormat.SimpleQualified));
                // A symbol that is missing or is not a view yields false, and the `and not`
                // pattern also turns away materialized views.
                return context.SymbolResolver.GetSymbol(key) is IViewSymbol symbol and not IMaterializedViewSymbol;
            }
            return false;
        }

        private bool IsCommentOnColumn(SqlCommentOn node)
        {
            if(node.CommentedObjectType.HasValue && node.CommentedObjectType.Value is PgCommentOnObject pgCommentOn)
            {
                return pgCommentOn.Keyword.Kind == Miberia.Pg.Sql.Ast.Keyword.Column;
            }
            return false;
        }

        private (ISqlName viewName, ISqlName columnName) GetNames(SqlCommentOn node)
        {
            if (node.CommentedObjectType.HasValue
                && node.CommentedObjectType.Value is PgCommentOnObject 
                    { 
                        ObjectName: ISqlQualifiedName qualifiedName
                    })
            {

                return (qualifiedName.GetLeftPart(), qualifiedName.GetRightPart());
            }
            // IsReferencingView already rejects nodes without a qualified name, so a node that
            // passed IsApplicable does not reach this throw.
            throw new Exception("COMMENT ON COLUMN statement must use a qualified name. Please review the code.");
        }

        private static SqlLiteralExpr GetCommentLiteral(SqlCommentOn node)
        {
            if(node.AsIsComment.HasValue)
            {
                return node.AsIsComment.Value.Comment;
            }
            // When there is no AS IS comment, the COMMENT clause gets an empty string literal
            // instead.
            return Sql.LiteralExpr(Sql.Literal((Miberia.AnsiSql.AST.LiteralValue)(string.Empty)));
        }
    }
}
