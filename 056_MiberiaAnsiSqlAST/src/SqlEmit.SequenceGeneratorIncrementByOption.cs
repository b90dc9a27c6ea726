/*
 * Builds a SqlSequenceGeneratorIncrementByOption in three parts: an Increment keyword, an optional
 * By keyword and the increment value node. The public method decides whether By is present.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// The Increment keyword is always built. By is built only when by is true, or when by is
        /// null and the field sequenceGeneratorIncrementByOptionByDefaultValue is true; otherwise
        /// Option&lt;SqlKeyword&gt;.Empty is passed. Both keywords receive the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorIncrementByOption SequenceGeneratorIncrementByOption(SqlSequenceGeneratorIncrement generatorIncrement, bool? by = null, Comments comments = default) => CreateSequenceGeneratorIncrementByOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Increment, comments), (by ?? sequenceGeneratorIncrementByOptionByDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments) : Option<SqlKeyword>.Empty, generatorIncrement);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorIncrementByOption CreateSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, SqlSequenceGeneratorIncrement generatorIncrement)
            => new SqlSequenceGeneratorIncrementByOption(increment, by, generatorIncrement);
    }
}
