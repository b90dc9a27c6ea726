/*
 * Builds a parenthesized list of common sequence generator options. The Lpar and Rpar punctuators
 * come from Instance.Punctuator, and a null option list is replaced with the empty sequence.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// The same comments value is passed to both the opening and the closing punctuator. The
        /// option list is never handed on as null along this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCommonSequenceGeneratorOptions CommonSequenceGeneratorOptions(Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption = null, Comments comments = default) => CreateCommonSequenceGeneratorOptions(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), commonSequenceOption ?? Sequence<ISqlCommonSequenceGeneratorOption>.Empty, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal SqlCommonSequenceGeneratorOptions CreateCommonSequenceGeneratorOptions(SqlPunctuator lpar, Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, SqlPunctuator rpar)
            => new SqlCommonSequenceGeneratorOptions(lpar, commonSequenceOption, rpar);
    }
}
