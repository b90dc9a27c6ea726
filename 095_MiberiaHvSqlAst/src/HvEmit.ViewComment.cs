/*
 * Wraps a COMMENT node made by Comment as a view comment, beside TableComment for tables; no
 * tokens are created and no comments are taken.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvViewComment ViewComment(HvComment comment)
        {
            return CreateViewComment
            (
                comment: comment
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvViewComment CreateViewComment(HvComment comment)
        {
            return new HvViewComment(comment);
        }
    }
}
