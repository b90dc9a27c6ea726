/*
 * Two overloads build a Comments value by starting from its default value and calling Add with the
 * four placement lists: above, left, right and below. The second overload also passes atomText.
 * Every list is optional, and the result is what the other factories in this class take as their
 * comments argument.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public Comments Comments
        (
            Sequence<IComment>? above = null,
            Sequence<IComment>? left = null,
            Sequence<IComment>? right = null,
            Sequence<IComment>? below = null
        )
        {
            Comments comments = default;
            return comments.Add(above, left, right, below);
        }
        [ExcludeFromCodeCoverage]
        public Comments Comments
        (
            string atomText,
            Sequence<IComment>? above = null,
            Sequence<IComment>? left = null,
            Sequence<IComment>? right = null,
            Sequence<IComment>? below = null
        )
        {
            Comments comments = default;
            return comments.Add(atomText, above, left, right, below);
        }

    }
}
