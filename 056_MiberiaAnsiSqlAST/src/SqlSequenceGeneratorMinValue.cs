/*
 * Models a sequence generator minimum-value node that wraps exactly one SqlSignedNumericLiteral.
 * The checked constructors reject a null literal, while the Serializer uses the unchecked filler
 * overload. Copy works one level down: it copies the inner literal with a new sign or literal and
 * wraps the result in a fresh node from SqlEmit. Its Builder keeps the member in a Member wrapper,
 * so the value can be set directly, replaced by a child builder, or reached through a proxy slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlSequenceGeneratorMinValue : SqlCompound
    {

        public readonly SqlSignedNumericLiteral Value;
        public const string NodeName = "SequenceGeneratorMinValue";

        /// <summary>
        /// Created lazily by the Factory property and shared by every caller.
        /// </summary>
        static Factory<SqlSequenceGeneratorMinValue, Builder> factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723485246450L;

        /// <summary>
        /// MemberValidation throws on null and otherwise returns true, so value is always the
        /// argument stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorMinValue(SqlSignedNumericLiteral value) : this(MemberValidation(value) ? value : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSignedNumericLiteral value)
        {
            string error =  value == null ? "Value" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error,"SqlSequenceGeneratorMinValue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is unused and only tells this overload apart from the checked internal
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValue(SqlSignedNumericLiteral value, int __filler) : base(0)
        {

            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorMinValue(SqlSignedNumericLiteral value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValue(ref LocationInfo locationInfo, SqlSignedNumericLiteral value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorMinValue(Sequence<PlainAtom> text) : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorMinValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValue(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {
                return SqlConstants.SequenceGeneratorMinValue;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The literal is cast to ICompound before filling the slot. It is the only child,
                // which matches SlotCount 1.
                case 0: return slot.Fill((ICompound)Value);
                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSequenceGeneratorMinValue, Builder> Factory
        {
            get{
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorMinValue Copy(Option<SqlSign>? sign = null, SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The sign, literal and token source are forwarded to the inner literal's Copy, so
            // null arguments fall back to whatever that method keeps. The clone is then tracked
            // against this node with the same token source.
            var clone = SqlEmit.Instance.CreateSequenceGeneratorMinValue(Value.Copy(sign, literal, trackerTokenSource)); 
            TrackCopy(clone, trackerTokenSource);

            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may swap the literal, and the result is wrapped in a new node.
            return SqlEmit.Instance.CreateSequenceGeneratorMinValue(ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSequenceGeneratorMinValue, Builder>
        {
            protected override SqlSequenceGeneratorMinValue CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSequenceGeneratorMinValue(ref location);
            }

            protected override SqlSequenceGeneratorMinValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSequenceGeneratorMinValue(text);
            }

            public override Builder CreateBuilder(SqlSequenceGeneratorMinValue node)
            {
                return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSequenceGeneratorMinValue>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSequenceGeneratorMinValue node, SerializerContext ctx)
            {
                ctx.Write(node.Value);
            }

            protected override SqlSequenceGeneratorMinValue CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren and stores it without the
                // null check.
                return new SqlSequenceGeneratorMinValue((SqlSignedNumericLiteral)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorMinValue>
        {
            /// <summary>
            /// Holds either a plain value or a child builder; GetValue in BuildImpl resolves it to
            /// one literal.
            /// </summary>
            Member<SqlSignedNumericLiteral> value;

            public Builder(SqlSequenceGeneratorMinValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin. Unlike the other builders here, BuildImpl
                    // never calls Origin.Copy, so the origin matters only through this seed.
                    value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get {
                    return SqlConstants.SequenceGeneratorMinValue;
                }
            }

            public SqlSignedNumericLiteral Value
            {
                get { return value.Value; }
                // Null is always rejected here, whether or not the builder has an origin.
                set { this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value),"Value value can't be null."), this); }
            }

            /// <summary>
            /// Replaces the member Value with the builder provided. Only if the builder was not requested before.
            /// </summary>
            /// <param name="factory">Factory used to build the node. If none is provided and the node is a copy, the node used is the origin node of the member.</param>
            /// <returns>If the member was requested, Value builder. Else, null.</returns>
            public TBuilder GetValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlSignedNumericLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }

            /// <summary>
            /// Makes the member Value to use the builder provided when built.
            /// </summary>
            /// <param name="builder"> Builder to be used to build the member Value. </param>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSignedNumericLiteral
            {
                value.SetBuilder(builder, this);
            }

            /// <summary>
            /// Retruns a proxy object that allows to build the member Value.
            /// </summary>
            public MemberProxy<SqlSignedNumericLiteral> GetValueSlot()
            {
                // A static local function that returns the field by reference, so the proxy reads
                // and writes the builder's own member rather than a copy of it.
                [ExcludeFromCodeCoverage]
                static ref Member<SqlSignedNumericLiteral> Accessor(Builder builder) {
                    return ref builder.value;
                }
                return CreateMemberProxy(this, (MemberAccessor<SqlSignedNumericLiteral,Builder>)Accessor);
            }

            protected override SqlSequenceGeneratorMinValue BuildImpl()
            {
                try
                {
                    // GetValue yields the set value or the child builder's result; a null
                    // surfacing from SqlEmit is turned into the missing-member exception.
                    return SqlEmit.Instance.SequenceGeneratorMinValue(value.GetValue());
                }
                catch(ArgumentNullException err)
                {
                    throw GetMissingMemberException(err);
                }
            }
        }

    }    
}
