/*
 * Builds a SqlSequenceGeneratorSetSchemaOption from the Set and Schema keywords, both created with
 * the caller's comments. The schema name follows them, and the node keeps the parts in that order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorSetSchemaOption SequenceGeneratorSetSchemaOption(SqlName name, Comments comments = default) => CreateSequenceGeneratorSetSchemaOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments), name);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorSetSchemaOption CreateSequenceGeneratorSetSchemaOption(SqlKeyword set, SqlKeyword schema, SqlName name)
            => new SqlSequenceGeneratorSetSchemaOption(set, schema, name);
    }
}
