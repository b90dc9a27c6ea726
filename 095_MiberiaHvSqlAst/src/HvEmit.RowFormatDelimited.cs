/*
 * Builds a DELIMITED row format from the dialect DELIMITED keyword and a list of delimited
 * options. The keyword comes from Instance.Keyword with the caller's comments. A null
 * delimitedBody becomes an empty sequence, so RowFormatDelimited() holds the keyword alone.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRowFormatDelimited RowFormatDelimited(Sequence<HvRowFormatDelimitedOption>? delimitedBody = null, Comments comments = default)
        {
            return CreateRowFormatDelimited
            (
                delimited: Instance.Keyword(Ast.Keyword.Delimited, comments),
                delimitedBody: delimitedBody is null ? Sequence<HvRowFormatDelimitedOption>.Empty : delimitedBody
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRowFormatDelimited CreateRowFormatDelimited(HvKeyword delimited, Sequence<HvRowFormatDelimitedOption> delimitedBody)
        {
            return new HvRowFormatDelimited
            (
                delimited: delimited,
                delimitedBody: delimitedBody
            );
        }
    }
}
