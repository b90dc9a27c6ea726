/*
 * Builds a SqlSequenceGeneratorRenameOption from the Rename and To keywords, both created with the
 * caller's comments. The new name follows them, and the node keeps the parts in that order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorRenameOption SequenceGeneratorRenameOption(SqlName name, Comments comments = default) => CreateSequenceGeneratorRenameOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), name);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorRenameOption CreateSequenceGeneratorRenameOption(SqlKeyword rename, SqlKeyword to, SqlName name)
            => new SqlSequenceGeneratorRenameOption(rename, to, name);
    }
}
