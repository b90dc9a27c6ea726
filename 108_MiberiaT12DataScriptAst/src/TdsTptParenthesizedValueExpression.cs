/*
 * Represents a value expression in parentheses as an immutable syntax node whose three children,
 * left parenthesis, expression and right parenthesis, are all required. The internal constructors
 * validate all three before any field is set, while the deserializer uses an unchecked
 * constructor. GetSlot exposes the children by index to tree walkers. Copy and Replace create new
 * nodes through the shared TdsEmit instance, and the exported Serializer writes the children and
 * reads them back in one fixed order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsTptParenthesizedValueExpression : TdsExpr, ITptAst
    {
        public readonly TdsPunctuator Lpar;
        public readonly TdsTptValueExpression ValueExpression;
        public readonly TdsPunctuator Rpar;

        public const string NodeName = "TptParenthesizedValueExpression";

        // Factory
        private static NodeFactory factory;


        /// <summary>
        /// Reported as the Serializer's Key below.
        /// </summary>
        const long uniqueKey = 639276723739244813;
        #region Constructors

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal TdsTptParenthesizedValueExpression(TdsPunctuator lpar, TdsTptValueExpression valueExpression, TdsPunctuator rpar)
            : this(MemberValidation(lpar, valueExpression, rpar) ? lpar : null, valueExpression, rpar, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsPunctuator lpar, TdsTptValueExpression valueExpression, TdsPunctuator rpar)
        {
            // Checks in order Lpar, ValueExpression, Rpar and names only the first null. For
            // example, with a non-null lpar and a null expression, the exception names
            // ValueExpression even if rpar is also null.
            var exParam = lpar is null ? "Lpar" : valueExpression is null ? "ValueExpression" : rpar is null ? "Rpar" : null;
            if (exParam != null) throw new ArgumentNullException(exParam, "TdsTptParenthesizedValueExpression must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedValueExpression(TdsPunctuator lpar, TdsTptValueExpression valueExpression, TdsPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.ValueExpression = valueExpression;
            this.Rpar = rpar;

        }

        [ExcludeFromCodeCoverage]
        internal TdsTptParenthesizedValueExpression(TdsPunctuator lpar, TdsTptValueExpression valueExpression, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, valueExpression, rpar) ? lpar : null, valueExpression, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedValueExpression(ref LocationInfo locationInfo, TdsPunctuator lpar, TdsTptValueExpression valueExpression, TdsPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Lpar = lpar;
            this.ValueExpression = valueExpression;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedValueExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion

        #region Error Constructors

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptParenthesizedValueExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node from a location alone, with isError true and no children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptParenthesizedValueExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedValueExpression(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Class Members

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptParenthesizedValueExpression;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {

                case 0:

                    return slot.Fill((Atom)Lpar);

                case 1:

                    // The expression is a compound node, so it is filled as ICompound, while the
                    // punctuators are filled as Atom.
                    return slot.Fill((ICompound)ValueExpression);

                case 2:

                    return slot.Fill((Atom)Rpar);

                default:

                    // Only indexes 0 to 2 are valid, which matches SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Replacing

        #endregion

        #region Factory

        // Return factory
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptParenthesizedValueExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public TdsTptParenthesizedValueExpression Copy(TdsTptValueExpression valueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps the current expression, so Copy cannot remove the child. For
            // example, Copy() repeats all three children, and Copy(e) swaps in e. Both parentheses
            // are always reused.
            var ret = TdsEmit.Instance.CreateTptParenthesizedValueExpression(Lpar, valueExpression == null ? ValueExpression : valueExpression, Rpar);
            // Records the new node as a copy of this one through the token source.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is built from the
            // results.
            return TdsEmit.Instance.CreateTptParenthesizedValueExpression(ctx.Apply(Lpar), ctx.Apply(ValueExpression), ctx.Apply(Rpar));
        }
        #endregion

        #region Factory class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptParenthesizedValueExpression, Builder>
        {
            /// <summary>
            /// Error nodes built here have no children assigned.
            /// </summary>
            protected override TdsTptParenthesizedValueExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptParenthesizedValueExpression(ref location);
            }

            protected override TdsTptParenthesizedValueExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptParenthesizedValueExpression(text);
            }

            public override Builder CreateBuilder(TdsTptParenthesizedValueExpression node) => new Builder(node);
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptParenthesizedValueExpression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptParenthesizedValueExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The expression is written directly because it is never absent, unlike the
                // optional child of the table-name node.
                ctx.Write(node.ValueExpression);
                ctx.Write(node.Rpar);
            }

            protected override TdsTptParenthesizedValueExpression CreateObject(SerializerContext ctx)
            {
                // Reads the children in the same order WriteChildren wrote them. The unchecked
                // constructor means null children read back are not rejected; a cast fails if a
                // stored child has another type.
                return new TdsTptParenthesizedValueExpression(
                    (TdsPunctuator)ctx.Read(),
                    (TdsTptValueExpression)ctx.Read(),
                    (TdsPunctuator)ctx.Read(), 0);
            }
        }

        #endregion
    }
}
