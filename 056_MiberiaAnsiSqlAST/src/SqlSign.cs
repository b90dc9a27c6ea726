/*
 * Defines the abstract base for sign nodes, holding a single Operator child. Subclasses supply the
 * concrete node and implement CopySign. The filler and location constructors store Operator
 * without a null check, and the others create nodes with it unset.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlSign : SqlCompound
    {
        /// <summary>
        /// Member for the <see cref="Operator"/> property.
        /// </summary>
        public readonly SqlOperator Operator;

        /// <summary>
        /// The unused int only separates this overload from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSign(
              SqlOperator @operator
            , int __filler
            ) : base(0)
        {
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSign(
              ref LocationInfo locationInfo
            , SqlOperator @operator
            ) : base(ref locationInfo, false)
        {
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSign(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSign(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSign(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSign(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Node name for serialized representation.
        /// </summary>
        public const string NodeName = "Sign";

        /// <summary>
        /// Copy forwards to this hook, so each subclass decides how it copies itself and tracks the
        /// copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SqlSign CopySign(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Copies this tree and substitutes the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSign Copy(
              Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            return CopySign(
                    trackerTokenSource
                    );
        }

    }
}
