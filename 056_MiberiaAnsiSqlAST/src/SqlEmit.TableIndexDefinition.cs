/*
 * Builds a SqlTableIndexDefinition from a table name, an optional opening parenthesis, a
 * comma-separated list of index elements and an optional closing parenthesis.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// Lpar and rpar are each resolved against their own default field,
        /// tableIndexDefinitionLparDefaultValue and tableIndexDefinitionRparDefaultValue, so one
        /// bracket can be present without the other. A null element list becomes
        /// Sequence&lt;SqlIndexElement, SqlComma&gt;.Empty, and both punctuators share the
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTableIndexDefinition TableIndexDefinition(SqlName tableName, bool? lpar = null, Sequence<SqlIndexElement, SqlComma> elementList = null, bool? rpar = null, Comments comments = default) => CreateTableIndexDefinition(tableName, (lpar ?? tableIndexDefinitionLparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, elementList ?? Sequence<SqlIndexElement, SqlComma>.Empty, (rpar ?? tableIndexDefinitionRparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

        [ExcludeFromCodeCoverage]
        internal SqlTableIndexDefinition CreateTableIndexDefinition(SqlName tableName, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar)
            => new SqlTableIndexDefinition(tableName, lpar, elementList, rpar);
    }
}
