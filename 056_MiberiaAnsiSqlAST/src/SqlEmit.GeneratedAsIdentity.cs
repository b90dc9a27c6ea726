/*
 * Builds the identity form of a generated clause body. It uses the Aas and Identity keywords, both
 * created with the caller's comments, plus an optional group of sequence generator options wrapped
 * by Option.New.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlGeneratedAsIdentity GeneratedAsIdentity(SqlCommonSequenceGeneratorOptions commonSequence = null, Comments comments = default) => CreateGeneratedAsIdentity(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Identity, comments), Option.New<SqlCommonSequenceGeneratorOptions>(commonSequence));

        [ExcludeFromCodeCoverage]
        internal SqlGeneratedAsIdentity CreateGeneratedAsIdentity(SqlKeyword aas, SqlKeyword identity, Option<SqlCommonSequenceGeneratorOptions> commonSequence)
            => new SqlGeneratedAsIdentity(aas, identity, commonSequence);
    }
}
