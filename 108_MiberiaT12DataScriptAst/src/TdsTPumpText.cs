/*
 * Represents a two-child syntax node made of a keyword and a literal expression. It follows the
 * same construction pattern as TdsTPumpNotifyMode: validating internal constructors, unvalidated
 * filler and error constructors, fixed slot order, Copy and Replace through TdsEmit, a keyed
 * serializer and a Builder. Only the literal can be changed after creation. Copy always keeps this
 * node's Text, and the Builder exposes Value alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTPumpText: TdsCompound, ITPump
    {
        public readonly TdsKeyword Text;
        public readonly TdsLiteralExpr Value;
        public const string NodeName = "TPumpText";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723739326586L;

        /// <summary>
        /// Both members are null-checked before chaining, and the first null one (Text before
        /// Value) is named in the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpText(TdsKeyword text, TdsLiteralExpr value): this(MemberValidation(text, value) ? text : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword text, TdsLiteralExpr value)
        {
            var firstNull = text is null ? nameof(Text) : value is null ? nameof(Value) : null;
            if (firstNull is object)
                throw new ArgumentNullException(firstNull, "TdsTPumpText must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler int only tells this unvalidated overload apart, and the serializer uses it to
        /// rebuild nodes without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpText(TdsKeyword text, TdsLiteralExpr value, int __filler): base(0)
        {
            Text = text;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpText(TdsKeyword text, TdsLiteralExpr value, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(text, value) ? text : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpText(ref LocationInfo locationInfo, TdsKeyword text, TdsLiteralExpr value): base(ref locationInfo, false)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// Error-node constructors leave Text and Value null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpText(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpText(Sequence<PlainAtom> text): base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpText(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpText(PlainAtom node): base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpText;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // Slot 0 is the keyword and slot 1 the literal, the same order the serializer
                // writes, and any other index throws.
                case 0: return slot.Fill(Text);
                case 1: return slot.Fill(Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsTPumpText, Builder>
        {
            protected override TdsTPumpText CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpText(ref location);
            }

            protected override TdsTPumpText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpText(text);
            }

            public override Builder CreateBuilder(TdsTPumpText node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpText, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdsTPumpText Copy(TdsLiteralExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Text cannot be replaced here because it is always taken from this node. A null value
            // keeps the current literal, and the copy is registered through TrackCopy.
            var result = TdsEmit.Instance.CreateTPumpText(this.Text, value ?? this.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, and a new node is created from the
            // results.
            return TdsEmit.Instance.CreateTPumpText(ctx.Apply(Text), ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdsTPumpText>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTPumpText node, SerializerContext ctx)
            {
                // The write order must match CreateObject, which reads the keyword first and then
                // the literal.
                ctx.Write(node.Text);
                ctx.Write(node.Value);
            }

            protected override TdsTPumpText CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpText((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdsTPumpText>
        {
            /// <summary>
            /// Holds either a node set through Value or a builder set through SetValueBuilder or
            /// GetValueBuilder, and both build paths read it with GetValue.
            /// </summary>
            private BaseBuilder.Member<TdsLiteralExpr> value;

            public Builder(TdsTPumpText origin = null) : base(origin)
            {
                if (origin is object)
                {
                    // Only Value is taken from the origin, because the Text keyword has no builder
                    // member.
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId => TdsConstants.TPumpText;
            public TdsLiteralExpr Value 
            {
                get => value.Value;
                // Null is rejected whether or not the builder has an origin, unlike the
                // NotifyKeyword setter in the TdsTPumpNotifyMode builder.
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdsLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref value);

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsLiteralExpr => value.SetBuilder(builder, this);
            public MemberProxy<TdsLiteralExpr> GetValueSlot()
            {
                // The static lambda returns a reference to this builder's member field, so the
                // proxy can read and replace it without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.value);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTPumpText BuildImpl()
            {
                if (Origin is object)
                {
                    // With an origin, Copy keeps the origin's Text and takes the resolved value.
                    return Origin.Copy(value.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the value and the builder's Comments reach the
                    // emitter. Any ArgumentNullException that results is rethrown through
                    // GetMissingMemberException.
                    return TdsEmit.Instance.TPumpText(value.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
