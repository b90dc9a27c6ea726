/*
 * Converts a COMMENT ON whose target resolves to a materialized view into a Snowflake COMMENT ON
 * that targets a dynamic table with the same object name. The replacer runs at high priority. Its
 * comment is built by BuildAsIsComment from the base replacer. It applies only when the symbol
 * resolver returns a materialized view symbol for the object name.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.PgToSnow;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCommentOnViewReplacer : PgCommentOnBaseReplacer<SfCommentOn>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Only applies when the commented object resolves to a materialized view.
        /// </summary>
        protected override bool IsApplicable(SqlCommentOn node, PgToSnowContext context) 
            => node.CommentedObjectType.HasValue &&
                node.CommentedObjectType.Value is PgCommentOnObject commentOnObject && 
                context.SymbolResolver.GetSymbol<IMaterializedViewSymbol>(commentOnObject.ObjectName) is not null;

        protected override SfCommentOn NewNode(SqlCommentOn node, PgToSnowContext ctx)
        {
            // The cast and the null-forgiving access rely on IsApplicable, which has already
            // required a PgCommentOnObject value.
            var commentOnTarget = (PgCommentOnObject)node.CommentedObjectType!.Value;
            // The object name is reused unchanged as the dynamic table name.
            var temporarilyViewCommented = Sf.CommentOnDynamicTable(commentOnTarget.ObjectName);
            var asIsComment = BuildAsIsComment(node);

            return Sf.CommentOn(commentedObjectType: temporarilyViewCommented, asIsComment: asIsComment);
        }
    }
}
