/*
 * Defines the immutable syntax-tree node that wraps a single literal as an expression atom. The
 * validating constructors require the literal, which is the only traversal slot and the only
 * serialized child. Copy and Replace swap it by emitting a new node through PyEmit.Instance. The
 * nested Builder stores the literal in a plain field rather than a Member, so it cannot hold a
 * child builder. It builds by copying its origin or by emitting a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST
{
    public class PySimpleLiteralExpr : PyExprAtom
    {
        public const string NodeName = "SimpleLiteralExpr";
        /// <summary>
        /// Required: the validating constructors reject null, and Copy treats a null argument as
        /// keeping this value.
        /// </summary>
        public readonly PyLiteral Literal;
        /// <summary>
        /// The validation call sits in the chained argument, so a null literal throws
        /// ArgumentNullException naming Literal before construction; the null branch of the ternary
        /// is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySimpleLiteralExpr(PyLiteral literal)
            : this(MemberValidation(literal) ? literal : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyLiteral literal)
        {
            var nullmember = (literal == null) ? "Literal" :
                             null;
            if (nullmember != null) throw new ArgumentNullException(nullmember, "PySimpleLiteralExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler int distinguishes this unchecked overload from the internal one, and the
        /// serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySimpleLiteralExpr(PyLiteral literal, int __filler)
            : base(0)
        {
            this.Literal = literal;
        }

        [ExcludeFromCodeCoverage]
        internal PySimpleLiteralExpr(PyLiteral literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literal) ? literal : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PySimpleLiteralExpr(ref LocationInfo locationInfo, PyLiteral literal)
            : base(ref locationInfo, false)
        {
            this.Literal = literal;
        }

        /// <summary>
        /// The error-node forms leave Literal null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySimpleLiteralExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PySimpleLiteralExpr(Sequence<PlainAtom> text)
            : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PySimpleLiteralExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PySimpleLiteralExpr(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.SimpleLiteralExpr; } }
        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1; every other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Literal);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySimpleLiteralExpr, Builder>
        {
            protected override PySimpleLiteralExpr CreateErrorNode (ref LocationInfo location)
            {
                return new PySimpleLiteralExpr (ref location);
            }

            protected override PySimpleLiteralExpr CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new PySimpleLiteralExpr (text);
            }

            public override Builder CreateBuilder (PySimpleLiteralExpr node)
            {
                return new Builder (node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PySimpleLiteralExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private const long uniqueKey = 636625024530459117;
        /// <summary>
        /// A null literal keeps the current one, so Copy() alone duplicates the node, and the
        /// result is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySimpleLiteralExpr Copy(PyLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateSimpleLiteralExpr(
                                      literal ?? this.Literal);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSimpleLiteralExpr(
                                      ctx.Apply(Literal));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySimpleLiteralExpr>
        {
            public override long Key { get { return PySimpleLiteralExpr.uniqueKey; } }
            protected override void WriteChildren(PySimpleLiteralExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Literal);
            }

            /// <summary>
            /// Reads the single child written by WriteChildren and skips null validation by using
            /// the filler constructor.
            /// </summary>
            protected override PySimpleLiteralExpr CreateObject(SerializerContext ctx)
            {
                var result = new PySimpleLiteralExpr((PyLiteral)ctx.Read(), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PySimpleLiteralExpr>
        {
            /// <summary>
            /// A plain field rather than a Member, so no nested builder can stand in for the
            /// literal.
            /// </summary>
            PyLiteral literal;

            public Builder(PySimpleLiteralExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId {
                get { return PyConstants.SimpleLiteralExpr; }
            }
            public PyLiteral Literal { 
                get { return literal; } 
                // Null is allowed only when there is an origin, because BuildImpl then passes it
                // to Copy, where null keeps the origin's literal. For example, Builder(node) with
                // Literal = null builds a copy that still holds node.Literal. SetModified is
                // called after every accepted assignment, including null.
                set {
                    if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Literal value can't be null.");
                    literal = value; 
                    SetModified(); 
                } 
            }

            /// <summary>
            /// Without an origin, a literal that was never set stays null, and any
            /// ArgumentNullException from the emit call is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override PySimpleLiteralExpr BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    literal, 
                    CopyTrackerToken);
                try { return PyEmit.Instance.SimpleLiteralExpr(
                    literal); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
