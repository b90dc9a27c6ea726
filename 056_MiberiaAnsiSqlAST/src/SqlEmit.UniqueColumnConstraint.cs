/*
 * Builds a SqlUniqueColumnConstraint. The public method takes the required unique specification
 * first and the optional name second. The internal creator and the constructor instead take the
 * name first, wrapped by Option.New.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlUniqueColumnConstraint UniqueColumnConstraint(SqlUniqueSpecification unique, SqlConstraintNameDefinition nameDefinition = null) => CreateUniqueColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition), unique);

        [ExcludeFromCodeCoverage]
        internal SqlUniqueColumnConstraint CreateUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique)
            => new SqlUniqueColumnConstraint(nameDefinition, unique);
    }
}
