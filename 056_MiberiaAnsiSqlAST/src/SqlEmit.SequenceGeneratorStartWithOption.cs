/*
 * Builds a SqlSequenceGeneratorStartWithOption in three parts: the Startt keyword, an optional
 * With keyword and the start value node. Both keywords are created with the same comments.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// With is added only when with is true, or when with is null and the field
        /// sequenceGeneratorStartWithOptionWithDefaultValue is true. For example, with: false gives
        /// Startt followed directly by the value, with Option&lt;SqlKeyword&gt;.Empty in between.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorStartWithOption SequenceGeneratorStartWithOption(SqlSequenceGeneratorStartValue generatorValue, bool? with = null, Comments comments = default) => CreateSequenceGeneratorStartWithOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Startt, comments), (with ?? sequenceGeneratorStartWithOptionWithDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, generatorValue);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorStartWithOption CreateSequenceGeneratorStartWithOption(SqlKeyword startt, Option<SqlKeyword> with, SqlSequenceGeneratorStartValue generatorValue)
            => new SqlSequenceGeneratorStartWithOption(startt, with, generatorValue);
    }
}
