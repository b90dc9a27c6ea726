/*
 * Builds a SqlReferencesColumnConstraint. The public method takes the required references
 * specification first and the optional name second. The internal creator and the constructor
 * instead take the name first, wrapped by Option.New.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlReferencesColumnConstraint ReferencesColumnConstraint(SqlReferencesSpecification referencesSpecification, SqlConstraintNameDefinition nameDefinition = null) => CreateReferencesColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition), referencesSpecification);

        [ExcludeFromCodeCoverage]
        internal SqlReferencesColumnConstraint CreateReferencesColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlReferencesSpecification referencesSpecification)
            => new SqlReferencesColumnConstraint(nameDefinition, referencesSpecification);
    }
}
