/*
 * Maps the Netezza lexer's INT1 and TIMESPAN tokens, when asked for NzTypeAlias, to matching
 * NzTypeAlias values.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Netezza.Sql.Ast;

namespace Miberia.Netezza.Parser
{
    public class NzKeywordMapper : SqlKeywordMapperBase<NzKeywordMapper>
    {
        /// <summary>
        /// Keys pair a token kind with an enum name, so one token could map into several enums.
        /// </summary>
        protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new()
        {
            { (Tokens._INT1, nameof(NzTypeAlias)), NzTypeAlias.Int1 },
            { (Tokens._TIMESPAN, nameof(NzTypeAlias)), NzTypeAlias.Timespan },
        };

        /// <summary>
        /// A missing pair yields default(TE); a match is cast through object, so TE must be
        /// NzTypeAlias.
        /// </summary>
        public override TE GetKeyword<TE>(Token token, string? enumName)
            => TokenToKeyword.TryGetValue((token.kind, enumName), out var value)
                ? (TE)(object)value
                : default(TE);
    }
}
