/*
 * Builds a check column constraint from an optional constraint name, a Check keyword and an
 * optional check body. The public method prepares the pieces, and the internal creator passes them
 * to the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// Both optional arguments go through Option.New. The Check keyword, which carries the
        /// comments, sits between the name and the body in the constructor's argument order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCheckColumnConstraint CheckColumnConstraint(SqlConstraintNameDefinition nameDefinition = null, SqlCheckBody body = null, Comments comments = default) => CreateCheckColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments), Option.New<SqlCheckBody>(body));

        [ExcludeFromCodeCoverage]
        internal SqlCheckColumnConstraint CreateCheckColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<SqlCheckBody> body)
            => new SqlCheckColumnConstraint(nameDefinition, check, body);
    }
}
