/*
 * Builds a SqlColumnConstraint from an optional constraint name. CreateColumnConstraint picks one
 * of two constructor overloads depending on whether that option holds a value.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlColumnConstraint ColumnConstraint(SqlConstraintNameDefinition nameDefinition = null) => CreateColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition));

        [ExcludeFromCodeCoverage]
        internal SqlColumnConstraint CreateColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition)
        {
            if (nameDefinition.HasValue)
            {
                return new SqlColumnConstraint(nameDefinition);
            }
            else
            {
                // Only the empty-name case uses the overload that takes a LocationInfo. It
                // receives a default LocationInfo passed by reference.
                var locationInfo = default(LocationInfo);
                return new SqlColumnConstraint(nameDefinition, ref locationInfo);
            }
        }
    }
}
