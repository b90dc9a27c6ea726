/*
 * Models a JavaScript for-in loop as a syntax tree node with seven children in source order: for
 * keyword, left paren, iteration expression, in keyword, collection expression, right paren and
 * body. The internal constructors check every child for null before chaining to protected
 * constructors that only store the fields. GetSlot, SlotCount and the nested Serializer all use
 * that same child order. Copy and Replace build new nodes through JSEmit.Instance.CreateForIn. The
 * nested Builder gathers the three replaceable children and builds either a copy of its origin or
 * a new node through JSEmit.Instance.ForIn.
 */
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Adds the iteration expression, the in keyword and the collection expression to the for
    /// keyword, parentheses and body that the base class stores.
    /// </summary>
    public class JSForIn : JSBaseFor
    {
        [AfterAttribute("Lpar")]
        public readonly JSExpr IterationExpr;
        public readonly JSKeyword In;
        public readonly JSExpr CollectionExpr;
        public const string NodeName = "ForIn";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal JSForIn(JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
            : this(JSForIn.MemberValidation(@for, lpar, iterationExpr, @in, collectionExpr, rpar, body) ? @for : null, lpar, iterationExpr, @in, collectionExpr, rpar, body, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
        {
            // Children are checked in source order and the first null one is named. For example,
            // if lpar and body are both null, the exception names "Lpar".
            string propertyName = @for == null ? "For" : lpar == null ? "Lpar" : iterationExpr == null ? "IterationExpr" : @in == null ? "In" : collectionExpr == null ? "CollectionExpr" : rpar == null ? "Rpar" : body == null ? "Body" : null;
            if (propertyName != null) throw new ArgumentNullException(propertyName, "JSForIn must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler is never read. It only makes this signature differ from the internal validating
        /// one. The serializer uses this overload, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSForIn(JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body, int __filler)
            : base(@for, lpar, rpar, body, 0)
        {
            IterationExpr = iterationExpr;
            In = @in;
            CollectionExpr = collectionExpr;
        }

        /// <summary>
        /// Validates in the same way as the other internal constructor and then hands the location
        /// info to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSForIn(JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body, ref LocationInfo locationInfo)
            : this(ref locationInfo, JSForIn.MemberValidation(@for, lpar, iterationExpr, @in, collectionExpr, rpar, body) ? @for : null, lpar, iterationExpr, @in, collectionExpr, rpar, body)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSForIn(ref LocationInfo locationInfo, JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
            : base(ref locationInfo, @for, lpar, rpar, body)
        {
            IterationExpr = iterationExpr;
            In = @in;
            CollectionExpr = collectionExpr;
        }

        /// <summary>
        /// Error constructor: IterationExpr, In and CollectionExpr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSForIn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds a node from raw text. The three fields declared here stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSForIn(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes isError as true, so this is the location-only error node that NodeFactory
        /// creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSForIn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSForIn(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.ForIn; } }

        /// <summary>
        /// Indices 0 to 6 follow source order and must agree with SlotCount and with
        /// Serializer.WriteChildren. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(IterationExpr);
                case 3: return slot.Fill(In);
                case 4: return slot.Fill(CollectionExpr);
                case 5: return slot.Fill(Rpar);
                case 6: return slot.Fill(Body);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        [ExcludeFromCodeCoverage]
        public static Factory<JSForIn, Builder> Factory { get { return JSForIn.factory ?? (JSForIn.factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSForIn, Builder>
        {
            protected override JSForIn CreateErrorNode(ref LocationInfo location) { return new JSForIn(ref location); }

            protected override JSForIn CreateErrorNode(Sequence<PlainAtom> text) { return new JSForIn(text); }

            public override Builder CreateBuilder(JSForIn node) { return new Builder(node); }
        }

        /// <summary>
        /// Lets code written against JSBaseFor swap only the body. Every other child is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSBaseFor CopyBaseFor(JSStat body, ICopyTrackerTokenSource trackerTokenSource) { return Copy(body: body, trackerTokenSource: trackerTokenSource); }

        /// <summary>
        /// Each null argument keeps the current child, so Copy cannot clear a member. For, Lpar, In
        /// and Rpar are reused unchanged. The copy is registered with TrackCopy before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSForIn Copy(JSExpr iterationExpr = null, JSExpr collectionExpr = null, JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSForIn copy = JSEmit.Instance.CreateForIn(For, Lpar, iterationExpr ?? IterationExpr, In, collectionExpr ?? CollectionExpr, Rpar, body ?? Body);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply with its declared type, and the results make a fresh
        /// node in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return JSEmit.Instance.CreateForIn(ctx.Apply<JSKeyword>(For), ctx.Apply<JSPunctuator>(Lpar), ctx.Apply<JSExpr>(IterationExpr), ctx.Apply<JSKeyword>(In), ctx.Apply<JSExpr>(CollectionExpr), ctx.Apply<JSPunctuator>(Rpar), ctx.Apply<JSStat>(Body)); }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSForIn>
        {
            /// <summary>
            /// Reports the fixed uniqueKey constant declared on the outer class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the seven casts in CreateObject, or the reads will hit
            /// the wrong types.
            /// </summary>
            protected override void WriteChildren(JSForIn node, SerializerContext ctx)
            {
                ctx.Write<JSKeyword>(node.For);
                ctx.Write<JSPunctuator>(node.Lpar);
                ctx.Write<JSExpr>(node.IterationExpr);
                ctx.Write<JSKeyword>(node.In);
                ctx.Write<JSExpr>(node.CollectionExpr);
                ctx.Write<JSPunctuator>(node.Rpar);
                ctx.Write<JSStat>(node.Body);
            }

            protected override JSForIn CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so no null check runs and no location info is
                // attached.
                JSForIn node = new JSForIn((JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), (JSExpr)ctx.Read(), (JSKeyword)ctx.Read(), (JSExpr)ctx.Read(), (JSPunctuator)ctx.Read(), (JSStat)ctx.Read(), 0);
                return node;
            }
        }

        private const long uniqueKey = 635931956085884012L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSForIn>
        {
            /// <summary>
            /// Only these three children can be changed. The keywords and punctuators come from the
            /// origin through Copy or from JSEmit.ForIn.
            /// </summary>
            private Member<JSExpr> iterationExpr;
            private Member<JSExpr> collectionExpr;
            private Member<JSStat> body;

            public Builder(JSForIn origin = null) : base(origin)
            {
                // Without an origin, all three members start unset.
                if (origin != null)
                {
                    iterationExpr.Value = origin.IterationExpr;
                    collectionExpr.Value = origin.CollectionExpr;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId { get { return JSConstants.ForIn; } }

            /// <summary>
            /// The setter rejects null with an ArgumentNullException that names the member. The
            /// getter reads the stored value directly.
            /// </summary>
            public JSExpr IterationExpr { get { return iterationExpr.Value; } set { iterationExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IterationExpr value can't be null."), this); } }

            public TBuilder GetIterationExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the iterationExpr member by reference, so the base GetBuilder works on
                // this builder's own field rather than a copy.
                return ((IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref iterationExpr);
            }

            public void SetIterationExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                // Sets a nested builder in place of a direct value for this member.
                iterationExpr.SetBuilder(builder, this);
            }

            public MemberProxy<JSExpr> GetIterationExprSlot()
            {
                // The lambda returns the field by reference, so the proxy reaches the builder's
                // live member storage.
                return CreateMemberProxy(this, (builder) => ref builder.iterationExpr);
            }

            public JSExpr CollectionExpr { get { return collectionExpr.Value; } set { collectionExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CollectionExpr value can't be null."), this); } }

            public TBuilder GetCollectionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the collectionExpr member by reference, so the base GetBuilder works on
                // this builder's own field rather than a copy.
                return ((IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref collectionExpr);
            }

            public void SetCollectionExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                // Sets a nested builder in place of a direct value for the collection expression.
                collectionExpr.SetBuilder(builder, this);
            }

            public MemberProxy<JSExpr> GetCollectionExprSlot()
            {
                // The lambda returns the collectionExpr field by reference, so the proxy works on
                // the builder's live storage.
                return CreateMemberProxy(this, (builder) => ref builder.collectionExpr);
            }

            public JSStat Body { get { return body.Value; } set { body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); } }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSStat
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the body member by reference, so the base GetBuilder works on this
                // builder's own field rather than a copy.
                return ((IBaseBuilder)this).GetBuilder<JSStat, TNode, TBuilder>(factory, ref body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSStat
            {
                // Sets a nested builder in place of a direct value for the body.
                body.SetBuilder(builder, this);
            }

            public MemberProxy<JSStat> GetBodySlot()
            {
                // The lambda returns the body field by reference, so the proxy works on the
                // builder's live storage.
                return CreateMemberProxy(this, (builder) => ref builder.body);
            }

            protected override JSForIn BuildImpl()
            {
                // With an origin, any member that GetValue returns as null falls back to the
                // origin's child through the ?? in Copy. CopyTrackerToken links the copy to the
                // origin.
                if (Origin != null) return Origin.Copy(iterationExpr.GetValue(), collectionExpr.GetValue(), body.GetValue(), CopyTrackerToken);
                else
                {
                    try
                    {
                        // Without an origin, JSEmit.ForIn supplies the keywords and punctuation
                        // and attaches the collected Comments.
                        return JSEmit.Instance.ForIn(iterationExpr.GetValue(), collectionExpr.GetValue(), body.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null child surfaces as ArgumentNullException and is turned into the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
