/*
 * Represents a bracketed JavaScript array literal as an immutable syntax-tree node holding an
 * opening bracket, a comma-separated expression sequence and a closing bracket. Public
 * construction runs a null check on all three members before storing them, while the serializer's
 * read path and the error-node factory use constructors that skip it. GetSlot and SlotCount expose
 * the three children by index, and Replace and the serializer visit them in that same bracket,
 * sequence, bracket order. The nested Builder edits only the expression sequence; brackets come
 * from the origin node when one exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSArrayLiteral : JSExpr
    {
        public readonly JSPunctuator Lbracket;
        public readonly Sequence<JSExpr,JSComma> Exprs;
        public readonly JSPunctuator Rbracket;
        public const string NodeName = "ArrayLiteral";
        static NodeFactory factory;
        const long uniqueKey = 635931956083697510L;

        public override Precedence Precedence => Precedence.Atomic;

        /// <summary>
        /// The validation call sits inside the constructor initializer because no statement can run
        /// before `this(...)`; it either throws or returns true, so lbracket is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSArrayLiteral(JSPunctuator lbracket, Sequence<JSExpr,JSComma> exprs, JSPunctuator rbracket)
            : this (MemberValidation(lbracket, exprs, rbracket) ? lbracket : null, exprs, rbracket, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(JSPunctuator lbracket, Sequence<JSExpr,JSComma> exprs, JSPunctuator rbracket)
        {
            // Members are checked in declaration order, so only the first null one is named: with
            // both exprs and rbracket null, the exception names "Exprs".
            var isNull = lbracket == null ? "Lbracket" : exprs == null ? "Exprs" : rbracket == null ? "Rbracket" : null;
            if (isNull != null) throw new ArgumentNullException(isNull, "JSArrayLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one, letting
        /// the serializer build a node without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSArrayLiteral(JSPunctuator lbracket, Sequence<JSExpr,JSComma> exprs, JSPunctuator rbracket, int __filler)
            : base (0)
        {
            Lbracket = lbracket;
            Exprs = exprs;
            Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        internal JSArrayLiteral(JSPunctuator lbracket, Sequence<JSExpr,JSComma> exprs, JSPunctuator rbracket, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(lbracket, exprs, rbracket) ? lbracket : null, exprs, rbracket)
        {

        }

        [ExcludeFromCodeCoverage]
        protected JSArrayLiteral(ref LocationInfo locationInfo, JSPunctuator lbracket, Sequence<JSExpr,JSComma> exprs, JSPunctuator rbracket)
           : base (ref locationInfo, false)
        {
            Lbracket = lbracket;
            Exprs = exprs;
            Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        protected JSArrayLiteral(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JSArrayLiteral(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JSArrayLiteral(ref LocationInfo locationInfo)
           : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSArrayLiteral(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.ArrayLiteral;

        /// <summary>
        /// Indices 0 to 2 must agree with SlotCount; the sequence fills the slot itself instead of
        /// being passed to slot.Fill as one node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbracket);
                case 1: return Exprs.Fill(ref slot);
                case 2: return slot.Fill(Rbracket);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSArrayLiteral, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the expression sequence can be swapped; both brackets are taken from this node, and
        /// a null argument keeps the current Exprs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSArrayLiteral Copy(Sequence<JSExpr,JSComma> exprs = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = JSEmit.Instance.CreateArrayLiteral(Lbracket, (exprs ?? Exprs), Rbracket);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateArrayLiteral(
            ctx.Apply(Lbracket), 
            ctx.Apply(Exprs), 
            ctx.Apply(Rbracket));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSArrayLiteral, Builder>
        {
            protected override JSArrayLiteral CreateErrorNode(ref LocationInfo location) => new JSArrayLiteral(ref location);
            protected override JSArrayLiteral CreateErrorNode(Sequence<PlainAtom> text) => new JSArrayLiteral(text);

            public override Builder CreateBuilder(JSArrayLiteral node) => new Builder(node);
        }

        /// <summary>
        /// The serializer is exported for composition and identified by the node's fixed key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSArrayLiteral>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(JSArrayLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                node.Exprs.Serialize(ctx);
                ctx.Write(node.Rbracket);
            }

            protected override JSArrayLiteral CreateObject(SerializerContext ctx)
            {
                var node = new JSArrayLiteral(
                    (JSPunctuator)ctx.Read(), 
                    Sequence<JSExpr,JSComma>.Read(ctx), 
                    (JSPunctuator)ctx.Read(), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSArrayLiteral>
        {
            Sequence<JSExpr,JSComma> exprs;
            SequenceBuilder<JSExpr,JSComma> exprsBuilder;
            /// <summary>
            /// With an origin, the builder starts from its expressions; without one, exprs stays
            /// null until set.
            /// </summary>
            public Builder(JSArrayLiteral? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    exprs = origin.Exprs;
                }
            }
            public override int TypeId => AST.JSConstants.ArrayLiteral;
            /// <summary>
            /// The sequence builder is created once, seeded with the current exprs, and reused on
            /// later calls.
            /// </summary>
            public SequenceBuilder<JSExpr,JSComma> ExprsBuilder => exprsBuilder = 
                exprsBuilder ?? CreateSequenceBuilder(exprs); //recycle
            public Sequence<JSExpr,JSComma> Exprs
            {
                get => exprs;
                set
                {
                    exprs = value;
                    SetModified();
                    // Dropping the builder keeps a stale sequence builder from overriding the
                    // value just assigned when BuildImpl runs.
                    exprsBuilder = null; // discard Builder
                }
            }
            /// <summary>
            /// A pending sequence builder wins over the stored exprs; with an origin the result is
            /// a copy keeping its brackets, otherwise a new literal carrying the builder's
            /// comments.
            /// </summary>
            protected override JSArrayLiteral BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        exprsBuilder?.Build() ?? exprs, 
                        CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.ArrayLiteral(
                        exprsBuilder?.Build() ?? exprs,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reported during emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
