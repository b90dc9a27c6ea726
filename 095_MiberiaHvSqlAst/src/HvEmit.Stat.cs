/*
 * Wraps a statement with an optional trailing semicolon. A null semicolon falls back to
 * statSemicolonDefaultValue. With that field false, Stat(s) has no semicolon, while Stat(s,
 * semicolon: true) gets a Semicolon punctuator from SqlEmit carrying the comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvStat Stat(ISqlStatement stat, bool? semicolon = null, Comments comments = default)
        {
            return CreateStat
            (
                stat: stat,
                semicolon: (semicolon ?? this.statSemicolonDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Semicolon, comments)
                    : Option<SqlPunctuator>.Empty
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvStat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
        {
            return new HvStat(stat, semicolon);
        }
    }
}
