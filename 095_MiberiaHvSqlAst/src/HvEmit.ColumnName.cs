/*
 * Pairs a column name with a comment clause wrapped by Option.New. No tokens are created and no
 * comments parameter is taken, so the public method only forwards to the constructor through
 * CreateColumnName.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvColumnName ColumnName(SqlName name, SqlCommentClause? comment = null)
        {
            return CreateColumnName
            (
                name: name,
                comment: Option.New(comment)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvColumnName CreateColumnName(SqlName name, Option<SqlCommentClause> comment)
        {
            return new HvColumnName(name, comment);
        }
    }
}
