/*
 * Represents a node holding a required keyword and an optional literal value. It provides slot
 * access, a factory made on first use, a serializer, copying, child replacement and a builder.
 * Internal constructors reject a null keyword, but the literal may be empty. The serializer,
 * GetSlot and Replace take the keyword first and the literal second. The Builder holds the literal
 * either as a plain value or as a nested builder, and when building it prefers the nested
 * builder's result over the stored value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLQueue : TdsCompound, IMLoadAst
    {
        public readonly TdsKeyword Queue;
        public readonly Option<TdsLiteralExpr> Value;
        public const string NodeName = "MLQueue";

        /// <summary>
        /// Validation runs in the initializer before the base constructor and throws
        /// ArgumentNullException naming Queue. When it returns, queue is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value)
        : this(MemberValidation(queue) ? queue : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword queue)
        {
            var memberWithNull
            = queue == null ? "Queue"
            : null;
            if (memberWithNull != null)
            {
                throw new ArgumentNullException(memberWithNull, "TdsMLQueue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating overload: the int only tells it apart from the validating constructor and
        /// is not used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value, int __filler)
        : base(0)
        {
            this.Queue = queue;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(queue) ? queue : null, value)
        {
        }

        /// <summary>
        /// Passing false to the base gives a normal located node. The single-argument located
        /// constructor below passes true instead, and it leaves Queue null and Value at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLQueue(ref LocationInfo locationInfo, TdsKeyword queue, Option<TdsLiteralExpr> value)
        : base(ref locationInfo, false)
        {
            this.Queue = queue;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLQueue(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLQueue(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLQueue(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLQueue(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLQueue; } }

        /// <summary>
        /// Index 0 is the keyword and index 1 is the optional literal, filled through the Option
        /// itself. Any other index throws, which matches the SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Queue);
            }
            if (index == 1)
            {
                return Value.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLQueue, Builder>
        {
            protected override TdsMLQueue CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLQueue(ref location);
            }

            protected override TdsMLQueue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLQueue(text);
            }

            public override Builder CreateBuilder(TdsMLQueue node)
            {
                return new TdsMLQueue.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLQueue, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private const long uniqueKey = 639276723739042281L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLQueue>
        {
            public override long Key
            {
                get { return TdsMLQueue.uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword, then the literal. CreateObject reads them in the same order
            /// through the non-validating constructor, so the two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(TdsMLQueue node, SerializerContext ctx)
            {
                ctx.Write(node.Queue);
                node.Value.Serialize(ctx);
            }

            protected override TdsMLQueue CreateObject(SerializerContext ctx)
            {
                return new TdsMLQueue((TdsKeyword)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsMLQueue Copy(Option<TdsLiteralExpr>? value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateMLQueue(Queue, value.HasValue ? value.Value : Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context before the node is rebuilt.
            return TdsEmit.Instance.CreateMLQueue(ctx.Apply(Queue), ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLQueue>
        {
            /// <summary>
            /// Holds either a plain literal or a nested builder for one, and BuildImpl prefers the
            /// builder.
            /// </summary>
            private BaseBuilder.Member<TdsLiteralExpr> value;

            public Builder(TdsMLQueue origin = null)
            : base(origin)
            {
                if (this.Origin != null)
                {
                    // Only a present literal is copied in from the origin; otherwise the member
                    // stays unset.
                    if (origin.Value.HasValue) { value.Value = origin.Value.Value; }
                }
            }

            public override int TypeId { get { return TdsConstants.MLQueue; } }


            public TdsLiteralExpr Value
            {
                get { return value.Value; }
                set { this.value.SetValue(value, this); }
            }

            /// <summary>
            /// Passes the member by reference to the shared GetBuilder helper, so the helper can
            /// read and update this builder's own field.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<TdsLiteralExpr> GetValueSlot()
            {
                // The static lambda returns a reference to the field, so the proxy works on this
                // builder's member rather than on a copy of it.
                return CreateMemberProxy<Builder, TdsLiteralExpr>(this, static (Builder builder) => ref builder.value);
            }

            protected override TdsMLQueue BuildImpl()
            {
                if (Origin != null)
                {
                    // If a nested builder is set, its Build result is used in place of the stored
                    // value. The outcome is wrapped with Option.New and applied to a copy of the
                    // origin, which keeps the origin's keyword.
                    return Origin.Copy(Option.New(value.Builder?.Build() ?? value.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdsEmit makes the node from the literal and the comments.
                    // An ArgumentNullException becomes the builder's missing-member exception.
                    return TdsEmit.Instance.MLQueue(value.Builder?.Build() ?? value.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
