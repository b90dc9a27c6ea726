/*
 * Builds a SqlNullColumnConstraint in this order: an optional constraint name, an optional not
 * node, then the Null keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// Both the name and the not node go through Option.New. Only the Null keyword is created
        /// here, so the comments are passed to it alone and not to a caller-supplied not node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNullColumnConstraint NullColumnConstraint(SqlConstraintNameDefinition nameDefinition = null, SqlNotKeywordBase not = null, Comments comments = default) => CreateNullColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition), Option.New<SqlNotKeywordBase>(not), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNullColumnConstraint CreateNullColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> not, SqlKeyword @null)
            => new SqlNullColumnConstraint(nameDefinition, not, @null);
    }
}
