/*
 * Models a JavaScript for-of loop as an immutable syntax node with seven children: the for
 * keyword, left parenthesis, iteration expression, of keyword, collection expression, right
 * parenthesis and body. The internal constructors reject null members before handing off to
 * protected constructors, which store the three for-of fields and pass the shared loop parts to
 * JSBaseFor. Error-node constructors skip that check. GetSlot, SlotCount and the serializer all
 * use the same fixed child order. Nodes are never changed in place: Copy, Replace and the nested
 * Builder each produce a new node through JSEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

namespace Zenletia.JavaScript.AST 
{
    public class JSForOf : JSBaseFor
    {
        /// <summary>
        /// The After attribute places this member after Lpar, which the base class holds. This
        /// matches slot order, where IterationExpr sits at index 2, right after Lpar at index 1.
        /// </summary>
        [After("Lpar")]
        public readonly JSExpr IterationExpr;
        public readonly JSKeyword Of;
        public readonly JSExpr CollectionExpr;

        public const string NodeName = "ForOf";

        internal JSForOf(JSKeyword @for,
            JSPunctuator @lpar,
            JSExpr @iterationExpr,
            JSKeyword @of,
            JSExpr @collectionExpr,
            JSPunctuator @rpar,
            JSStat @body)
            : this(MemberValidation(@for, @lpar, @iterationExpr, @of, @collectionExpr, @rpar, @body) ? @for : null,
                @lpar,
                @iterationExpr,
                @of,
                @collectionExpr,
                @rpar,
                @body,
                0)
        {
        }

        private static bool MemberValidation(JSKeyword @for,
            JSPunctuator @lpar,
            JSExpr @iterationExpr,
            JSKeyword @of,
            JSExpr @collectionExpr,
            JSPunctuator @rpar,
            JSStat @body)
        {
            // The checks run in slot order, so only the earliest null member is reported. For
            // example, if both Of and Body are null, the exception names "Of".
            string memberName = @for == null ? "For" :
                @lpar == null ? "Lpar" :
                @iterationExpr == null ? "IterationExpr" :
                @of == null ? "Of" :
                @collectionExpr == null ? "CollectionExpr" :
                @rpar == null ? "Rpar" :
                @body == null ? "Body" :
                null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "JSForOf must not contain null members.");

            return true;
        }

        /// <summary>
        /// The __filler argument is ignored; it only gives this overload a different signature from
        /// the validating internal constructor. No null checks happen here, so the serializer's
        /// CreateObject can rebuild a node from exactly what was stored.
        /// </summary>
        protected JSForOf(JSKeyword @for,
            JSPunctuator @lpar,
            JSExpr @iterationExpr,
            JSKeyword @of,
            JSExpr @collectionExpr,
            JSPunctuator @rpar,
            JSStat @body, int __filler)
            : base(@for,
            @lpar,
            @rpar,
            @body,                   0)
        {
            this.IterationExpr = @iterationExpr;
            this.Of = @of;
            this.CollectionExpr = @collectionExpr;
        }

        /// <summary>
        /// This is the location-aware twin of the validating constructor. It validates first, then
        /// forwards the location by reference to the protected overload, which passes it on to
        /// JSBaseFor.
        /// </summary>
        internal JSForOf(JSKeyword @for,
            JSPunctuator @lpar,
            JSExpr @iterationExpr,
            JSKeyword @of,
            JSExpr @collectionExpr,
            JSPunctuator @rpar,
            JSStat @body,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(@for, @lpar, @iterationExpr, @of, @collectionExpr, @rpar, @body) ? @for : null,
                @lpar,
                @iterationExpr,
                @of,
                @collectionExpr,
                @rpar,
                @body)
        {
        }

        /// <summary>
        /// Assigns fields without validation; the base class receives the location along with the
        /// shared loop parts.
        /// </summary>
        protected JSForOf(ref LocationInfo locationInfo,
            JSKeyword @for,
            JSPunctuator @lpar,
            JSExpr @iterationExpr,
            JSKeyword @of,
            JSExpr @collectionExpr,
            JSPunctuator @rpar,
            JSStat @body)
            : base(ref locationInfo,
            @for,
            @lpar,
            @rpar,
            @body)
        {
            this.IterationExpr = @iterationExpr;
            this.Of = @of;
            this.CollectionExpr = @collectionExpr;
        }

        /// <summary>
        /// Builds an error node: the base class records the error, and IterationExpr, Of and
        /// CollectionExpr stay null.
        /// </summary>
        protected JSForOf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal JSForOf(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Always creates an error node, whatever the location describes. NodeFactory uses this for
        /// its error nodes.
        /// </summary>
        protected internal JSForOf(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        protected JSForOf(PlainAtom node) : base(node) { }

        protected override int AstType { get { return JSConstants.ForOf; } }

        /// <summary>
        /// Indices 0 through 6 follow source order. Any other index throws ArgumentException. This
        /// mapping must stay consistent with SlotCount and with the order used by WriteChildren.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case  0: return slot.Fill(this.@For);
                case  1: return slot.Fill(this.@Lpar);
                case  2: return slot.Fill(this.@IterationExpr);
                case  3: return slot.Fill(this.@Of);
                case  4: return slot.Fill(this.@CollectionExpr);
                case  5: return slot.Fill(this.@Rpar);
                case  6: return slot.Fill(this.@Body);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 7; } }

        /// <summary>
        /// The factory is created on first access to the Factory property and cached afterwards.
        /// </summary>
        static Factory<JSForOf, Builder> factory;
        public static Factory<JSForOf, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        class NodeFactory : Factory<JSForOf, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads route to the error-node constructors, so factory-made
            /// error nodes skip member validation.
            /// </summary>
            protected override JSForOf CreateErrorNode(ref LocationInfo location)
            {
                return new JSForOf(ref location);
            }

            protected override JSForOf CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSForOf(text);
            }

            public override Builder CreateBuilder(JSForOf node)
            {
                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSForOf>
        {
            private const long uniqueKey = 637515937192293733L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order. CreateObject reads them back in the same
            /// sequence, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(JSForOf node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.@For);
                ctx.Write(node.@Lpar);
                ctx.Write(node.@IterationExpr);
                ctx.Write(node.@Of);
                ctx.Write(node.@CollectionExpr);
                ctx.Write(node.@Rpar);
                ctx.Write(node.@Body);
            }

            protected override JSForOf CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Each value read is cast to the type expected at that position. The 0 picks the
                // non-validating constructor, so null children round-trip as they were written.
                JSForOf newNode = new JSForOf((JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), (JSExpr)ctx.Read(), (JSKeyword)ctx.Read(), (JSExpr)ctx.Read(), (JSPunctuator)ctx.Read(), (JSStat)ctx.Read(), 0);
                return newNode;
            }
        }

        /// <summary>
        /// Keeps the iteration and collection expressions and replaces only the body. Passing null
        /// tells Copy to keep the existing value.
        /// </summary>
        protected override JSBaseFor CopyBaseFor(JSStat body, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, null, body, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep the current child", so Copy can never clear a member. The
        /// for, Lpar, Of and Rpar tokens are always reused from this node. The new node comes from
        /// JSEmit, and TrackCopy records it against the tracker source, if one is given.
        /// </summary>
        public JSForOf Copy(JSExpr iterationExpr = null, JSExpr collectionExpr = null, JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = JSEmit.Instance.CreateForOf(this.For, this.Lpar, iterationExpr ?? this.IterationExpr, this.Of, collectionExpr ?? this.CollectionExpr, this.Rpar, body ?? this.Body);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Passes every one of the seven children, tokens included, through the replacer context,
        /// then builds a fresh node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JSEmit.Instance.CreateForOf(ctx.Apply(this.For), ctx.Apply(this.Lpar), ctx.Apply(this.IterationExpr), ctx.Apply(this.Of), ctx.Apply(this.CollectionExpr), ctx.Apply(this.Rpar), ctx.Apply(this.Body));
        }

        public class Builder : CompoundBuilder<JSForOf>
        {
            /// <summary>
            /// Only the three non-token children are editable here. Tokens come either from Origin
            /// during Copy or from JSEmit.ForOf.
            /// </summary>
            Member<JSExpr> iterationExpr;
            Member<JSExpr> collectionExpr;
            Member<JSStat> body;

            /// <summary>
            /// When an origin is given, the builder starts from that node's current children, so
            /// unchanged members carry over when it is built.
            /// </summary>
            public Builder(JSForOf origin = null)
                : base(origin)
            {
                if (origin != null) {
                    iterationExpr.Value = origin.IterationExpr;
                    collectionExpr.Value = origin.CollectionExpr;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId { get { return JSConstants.ForOf; } }

            public JSExpr IterationExpr {
                get { return iterationExpr.Value; }
                // A null assignment throws immediately instead of failing later in BuildImpl.
                set { iterationExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "IterationExpr value can't be null."), this); }
            }
            public TBuilder GetIterationExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by reference so the shared builder logic can read and update
                // this member slot directly.
                return ((IBaseBuilder)this).GetBuilder(factory, ref iterationExpr);
            }

            public void SetIterationExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                iterationExpr.SetBuilder(builder, this);
            }
            public MemberProxy<JSExpr> GetIterationExprSlot() {
                return CreateMemberProxy(this, GetIterationExprSlotAccessor);
            }
            /// <summary>
            /// This static ref accessor lets the member proxy reach this field on whichever builder
            /// it is handed. The same pattern is repeated for CollectionExpr and Body.
            /// </summary>
            private static ref Member<JSExpr> GetIterationExprSlotAccessor(Builder builder) {
                return ref builder.iterationExpr;
            }

            public JSExpr CollectionExpr {
                get { return collectionExpr.Value; }
                set { collectionExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "CollectionExpr value can't be null."), this); }
            }
            public TBuilder GetCollectionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This works the same way as the IterationExpr builder accessor, but for the
                // collection slot.
                return ((IBaseBuilder)this).GetBuilder(factory, ref collectionExpr);
            }

            public void SetCollectionExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                collectionExpr.SetBuilder(builder, this);
            }
            public MemberProxy<JSExpr> GetCollectionExprSlot() {
                return CreateMemberProxy(this, GetCollectionExprSlotAccessor);
            }
            private static ref Member<JSExpr> GetCollectionExprSlotAccessor(Builder builder) {
                return ref builder.collectionExpr;
            }

            public JSStat Body {
                get { return body.Value; }
                // Body follows the same null rule as the other two members.
                set { body.SetValue(value ?? throw new System.ArgumentNullException("value", "Body value can't be null."), this); }
            }
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSStat
            {
                body.SetBuilder(builder, this);
            }
            public MemberProxy<JSStat> GetBodySlot() {
                return CreateMemberProxy(this, GetBodySlotAccessor);
            }
            private static ref Member<JSStat> GetBodySlotAccessor(Builder builder) {
                return ref builder.body;
            }

            #region BaseBuilder 
            /// <summary>
            /// With an origin, the builder copies it: members left unset come back null from
            /// GetValue, and Copy keeps the origin's values for them.
            /// </summary>
            protected override JSForOf BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.iterationExpr.GetValue(),
                        this.collectionExpr.GetValue(),
                        this.body.GetValue(),
                        this.CopyTrackerToken);

                try
                {
                    // Without an origin, JSEmit builds the node from the three children and the
                    // builder's Comments.
                    return JSEmit.Instance.ForOf(
                        this.iterationExpr.GetValue(),
                        this.collectionExpr.GetValue(),
                        this.body.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // An ArgumentNullException from a missing child is converted into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ane);
                }
            }
            #endregion
        }
    }
}
