/*
 * Holds an immutable syntax node with four children: a keyword, two punctuators and a literal
 * expression between them. The public-facing constructors check every child for null before
 * storing it, while the serializer rebuilds nodes through an overload that skips that check.
 * GetSlot, WriteChildren and CreateObject all walk the children in one order, UsingExtension,
 * Lpar, Literal, Rpar, so slot indexes and the stream layout line up. Copy, Replace and the nested
 * Builder never change a node; each makes a new one through TdsEmit, and only Literal can be
 * swapped by Copy or the Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node with four children: a keyword, two punctuators and a literal expression between them.
    /// The public-facing constructors null-check every child, while the serializer rebuilds nodes
    /// through an overload that skips that check. Only Literal can be swapped by Copy or the
    /// Builder.
    /// </summary>
    public class TdsTptUsingExtension : TdsCompound, ITptAst
    {
        public readonly TdsKeyword UsingExtension;
        public readonly TdsPunctuator Lpar;
        public readonly TdsLiteralExpr Literal;
        public readonly TdsPunctuator Rpar;

        public const string NodeName = "TptUsingExtension";

        /// <summary>
        /// Created on first access to the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        private const long uniqueKey = 639276723739306731L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// usingExtension, and the null check runs before any child is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptUsingExtension(TdsKeyword usingExtension, TdsPunctuator lpar, TdsLiteralExpr literal, TdsPunctuator rpar)
            : this(
                MemberValidation(usingExtension, lpar, literal, rpar) ? usingExtension : null,
                lpar,
                literal,
                rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword usingExtension, TdsPunctuator lpar, TdsLiteralExpr literal, TdsPunctuator rpar)
        {
            // Names only the first null child, checked as UsingExtension, Lpar, Literal, Rpar.
            // Example: with Lpar and Rpar both null, the exception names "Lpar".
            string member = usingExtension == null ? "UsingExtension" : lpar == null ? "Lpar" : literal == null ? "Literal" : rpar == null ? "Rpar" : null;
            if (member != null)
                throw new ArgumentNullException(member, "TdsTptUsingExtension must not contain null members.");

            return true;
        }

        /// <summary>
        /// No null check. The int only sets this overload apart; CreateObject passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUsingExtension(
                TdsKeyword usingExtension,
                TdsPunctuator lpar,
                TdsLiteralExpr literal,
                TdsPunctuator rpar,
                int __filler)
            : base(0)
        {
            this.UsingExtension = usingExtension;
            this.Lpar = lpar;
            this.Literal = literal;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates like the first constructor, then keeps the source location and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptUsingExtension(TdsKeyword usingExtension, TdsPunctuator lpar, TdsLiteralExpr literal, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(usingExtension, lpar, literal, rpar) ? usingExtension : null,
                lpar,
                literal,
                rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUsingExtension(ref LocationInfo locationInfo, TdsKeyword usingExtension, TdsPunctuator lpar, TdsLiteralExpr literal, TdsPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.UsingExtension = usingExtension;
            this.Lpar = lpar;
            this.Literal = literal;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUsingExtension(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text with every child null; NodeFactory builds error nodes with this
        /// and the location-only constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptUsingExtension(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUsingExtension(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUsingExtension(PlainAtom node) : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptUsingExtension; }
        }

        /// <summary>
        /// Indexes 0 to 3 match the write order in WriteChildren. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.UsingExtension);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.Literal);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot handles.
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptUsingExtension, Builder>
        {
            protected override TdsTptUsingExtension CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptUsingExtension(ref location);
            }

            protected override TdsTptUsingExtension CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptUsingExtension(text);
            }

            public override TdsTptUsingExtension.Builder CreateBuilder(TdsTptUsingExtension node)
            {
                return new TdsTptUsingExtension.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptUsingExtension>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Reads in CreateObject must follow this exact order.
            /// </summary>
            protected override void WriteChildren(TdsTptUsingExtension node, SerializerContext ctx)
            {
                ctx.Write(node.UsingExtension);
                ctx.Write(node.Lpar);
                ctx.Write(node.Literal);
                ctx.Write(node.Rpar);
            }

            protected override TdsTptUsingExtension CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the four Read calls consume the stream
                // in write order. Each is cast to its child type and stored without a null check.
                return new TdsTptUsingExtension((TdsKeyword)ctx.Read(), (TdsPunctuator)ctx.Read(), (TdsLiteralExpr)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
            }
        }

        // Factory object
        public static Factory<TdsTptUsingExtension, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }


        /// <summary>
        /// Both punctuators and the keyword always come from this node. A null literal keeps the
        /// current Literal. Example: Copy() returns a new node whose four children are the same as
        /// this one's. TrackCopy then receives the copy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptUsingExtension Copy(TdsLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateTptUsingExtension(this.UsingExtension, this.Lpar, literal == null ? this.Literal : literal, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every child, punctuators included, passes through the context before the node is
        /// rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptUsingExtension(ctx.Apply(this.UsingExtension), ctx.Apply(this.Lpar), ctx.Apply(this.Literal), ctx.Apply(this.Rpar));
        }

        // Builder object
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptUsingExtension>
        {
            /// <summary>
            /// A Member that can hold either a finished value or a builder. It is seeded from
            /// origin and resolved by GetValue in BuildImpl.
            /// </summary>
            private Member<TdsLiteralExpr> literal;
            
            public Builder(TdsTptUsingExtension origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.literal.Value = origin.Literal;
                }
            }
            
            public override int TypeId => TdsConstants.TptUsingExtension;

            public TdsLiteralExpr Literal
            {
                get { return this.literal.Value; }
                set 
                { 
                    // Unlike the character clause's builder, null is refused even when an origin
                    // exists.
                    this.literal.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Literal value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a typed builder for the literal from the given factory through the shared
            /// Member field, so later edits show up when BuildImpl calls GetValue.
            /// </summary>
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.literal);
            }

            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
            {
                // Stores a builder in place of a value; its result is taken when the node is
                // built.
                this.literal.SetBuilder(builder, this);
            }

            public MemberProxy<TdsLiteralExpr> GetLiteralSlot()
            {
                // The proxy reaches the field by reference through the lambda, so writes through
                // it change this builder's literal member.
                return CreateMemberProxy<Builder, TdsLiteralExpr>(this, (Builder builder) => ref builder.literal);
            }

            protected override TdsTptUsingExtension BuildImpl()
            {  
                // With an origin, only the literal is passed to Copy; the other three children
                // come from the origin.
                if (Origin != null) return Origin.Copy(literal.GetValue(), CopyTrackerToken);
                // Without an origin, only the literal and Comments reach TdsEmit. An
                // ArgumentNullException for a missing literal is rethrown as the exception from
                // GetMissingMemberException.
                try { return TdsEmit.Instance.TptUsingExtension(
                    literal.GetValue(),
                     Comments
                    ); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }
    }
}
