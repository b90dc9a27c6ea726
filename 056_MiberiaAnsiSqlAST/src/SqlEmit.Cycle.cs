/*
 * Builds a SqlCycle from a Cycle keyword and an optional preceding No keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// A null no falls back to the field cycleNoDefaultValue. When the result is true a No
        /// keyword is built; otherwise Option&lt;SqlKeyword&gt;.Empty is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCycle Cycle(bool? no = null, Comments comments = default) => CreateCycle((no ?? cycleNoDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cycle, comments));

        [ExcludeFromCodeCoverage]
        internal SqlCycle CreateCycle(Option<SqlKeyword> no, SqlKeyword cycle)
            => new SqlCycle(no, cycle);
    }
}
