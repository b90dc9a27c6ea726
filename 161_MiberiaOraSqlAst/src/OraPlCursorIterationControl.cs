/*
 * Builds and handles a syntax-tree node with one required child, an `OraPlIterationValue`, stored
 * in the read-only `Value` field. The internal constructors check that child for null and then
 * hand off to protected constructors that store it. The error-node constructors never set it.
 * `GetSlot` and `SlotCount` expose the child at index 0 for generic traversal. `Copy` and
 * `Replace` build new nodes through `OraEmit`, and `Serializer` writes and reads the single child
 * in matching order. `Builder` holds a mutable member that `BuildImpl` turns into a node, either
 * by copying its origin or by emitting a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCursorIterationControl : OraPlIterationControl
    {
        /// <summary>
        /// The only child. It is left unset in nodes made by the error-node constructors, which
        /// never assign it.
        /// </summary>
        public readonly OraPlIterationValue Value;

        public const string NodeName = "PlCursorIterationControl";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as `Serializer.Key` to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780505875L;

        /// <summary>
        /// `MemberValidation` runs inside the initializer, so the null check happens before
        /// chaining. It either throws or returns true, so `value` always passes through unchanged.
        /// The trailing 0 selects the protected filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorIterationControl(OraPlIterationValue value)
            : this(
            MemberValidation(value)? value : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlIterationValue value)
        {
            // With a single member, `firstNull` is either "Value" or default, and only "Value"
            // leads to the throw.
            string firstNull = value == null ? "Value" :
            default;

            if (firstNull != default)
                throw new ArgumentNullException(firstNull, "OraPlCursorIterationControl must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter keeps this signature apart from the internal one. No validation
        /// happens here, which is why `CreateObject` can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorIterationControl(OraPlIterationValue value, int __filler)
            : base(0)
        {
            Value = value;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also carries source location
        /// into the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorIterationControl(OraPlIterationValue value, ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(value)? value : default)
        {
        }

        /// <summary>
        /// Passing false marks a normal node with location info, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorIterationControl(ref LocationInfo locationInfo, OraPlIterationValue value) : base(ref locationInfo, false)
        {
            Value = value;
        }


        /// <summary>
        /// The caller chooses the error flag, and `Value` stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorIterationControl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorIterationControl(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location: true marks it as an error and no child is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorIterationControl(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraPlCursorIterationControl(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlCursorIterationControl;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, and any other index throws. Keep this in step with
            // `SlotCount`.
            switch (index)
            {
                case 0: return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCursorIterationControl, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null `value` keeps the current child, so `Copy` cannot clear it. `TrackCopy` links the
        /// new node to `trackerTokenSource`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCursorIterationControl Copy(OraPlIterationValue value = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var r = OraEmit.Instance.CreatePlCursorIterationControl(
                value ?? Value
                );
            TrackCopy(r, trackerTokenSource);

            return r;

        }

        /// <summary>
        /// Rebuilds the node with the context applied to its child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlCursorIterationControl(

                value: ctx.Apply(Value)
                );
        }


        /// <summary>
        /// Supplies error nodes in both forms, location-based or text-based, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCursorIterationControl, Builder>
        {
            protected override OraPlCursorIterationControl CreateErrorNode(ref LocationInfo location) => new OraPlCursorIterationControl(ref location);

            protected override OraPlCursorIterationControl CreateErrorNode(Sequence<PlainAtom> text) => new OraPlCursorIterationControl(text);

            public override Builder CreateBuilder(OraPlCursorIterationControl node) => new Builder(node);
        }


        /// <summary>
        /// Exported as an `ISerializerDelegate`. The write order in `WriteChildren` must match the
        /// read order in `CreateObject`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCursorIterationControl>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlCursorIterationControl node, SerializerContext ctx)
            {
                ctx.Write(node.Value);
            }

            protected override OraPlCursorIterationControl CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a child read back as null is stored without a
                // check.
                return new OraPlCursorIterationControl(
                    (OraPlIterationValue)ctx.Read(),
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCursorIterationControl>
        {
            /// <summary>
            /// Holds either a finished node or a nested builder set through `SetValueBuilder`.
            /// </summary>
            private Member<OraPlIterationValue> value;

            public Builder(OraPlCursorIterationControl origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member with the origin's child, so an untouched builder reproduces
                    // it.
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => OraConstants.PlCursorIterationControl;
            /// <summary>
            /// Null is rejected here, so this setter can never clear the member.
            /// </summary>
            public OraPlIterationValue Value { get => value.Value; set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this); }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlIterationValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraPlIterationValue, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlIterationValue
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlIterationValue> GetValueSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.value);
            }
            protected override OraPlCursorIterationControl BuildImpl()
            {
                // `Copy` treats null as "keep", so on this path an unset member falls back to the
                // origin's child.
                if (Origin != null) return Origin.Copy(value.GetValue(), CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.PlCursorIterationControl(
                   value.GetValue()
               );
                }
                catch(ArgumentNullException ex)
                {
                    // Any `ArgumentNullException` from emitting is rethrown as this builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
