/*
 * Builds a join keyword group: an optional LEFT keyword followed by a semi-or-anti keyword made by
 * SemiAntiKeyword.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvLeftSemiOrAntiJoin LeftSemiOrAntiJoin(HvSemiAntiKeyword semiAnti, bool? left = null, Comments comments = default)
        {
            // A null left falls back to leftSemiOrAntiJoinLeftDefaultValue. With the field false,
            // LeftSemiOrAntiJoin(k) has no LEFT, while LeftSemiOrAntiJoin(k, left: true) gets the
            // ANSI LEFT keyword carrying the comments.
            return CreateLeftSemiOrAntiJoin
            (
                left: (left ?? this.leftSemiOrAntiJoinLeftDefaultValue) ? 
                    SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Left, comments) 
                    : Option<SqlKeyword>.Empty,
                semiAnti: semiAnti
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLeftSemiOrAntiJoin CreateLeftSemiOrAntiJoin(Option<SqlKeyword> left, HvSemiAntiKeyword semiAnti)
        {
            return new HvLeftSemiOrAntiJoin
            (
                left: left, 
                semiAnti: semiAnti
            );
        }
    }
}
