/*
 * Represents an AST node that wraps a single signed numeric literal as its Value. It has
 * validating internal constructors, unchecked storing constructors, error-node constructors, one
 * child slot, a serializer and a builder. Copy reshapes the inner literal instead of replacing it.
 * The builder always emits a new node through SqlEmit, even when it started from an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Provides a ANSI SQL SqlSequenceGeneratorMaxValue node implementation.
    /// </summary>
    public class SqlSequenceGeneratorMaxValue : SqlCompound
    {
        /// <summary>
        /// Member of SqlSequenceGeneratorMaxValue.
        /// </summary>
        public readonly SqlSignedNumericLiteral Value;

        /// <summary>
        /// Node reference name used in serialization and reflection contexts.
        /// </summary>
        public const string NodeName = "SequenceGeneratorMaxValue";

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485244570L;

        /// <summary>
        /// MemberValidation throws on a null value and otherwise returns true, so value itself is
        /// what reaches the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorMaxValue(SqlSignedNumericLiteral value) :
            this(MemberValidation(value)? value : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSignedNumericLiteral value)
        {
            // Value is the only member checked, so any exception thrown here names Value.
            string nullMember = value == null? $"{nameof(Value)}" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(SqlSequenceGeneratorMaxValue)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores value without a check. The __filler argument is ignored and only separates this
        /// overload; the serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValue(SqlSignedNumericLiteral value, int __filler) : base(0)
        {
            Value = value;
        }

        /// <summary>
        /// Runs the same null check, then records the location with false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorMaxValue(SqlSignedNumericLiteral value, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(value)? value : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValue(ref LocationInfo locationInfo, SqlSignedNumericLiteral value) :
            base(ref locationInfo, false)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorMaxValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this overload, which marks the node as an error and
        /// leaves Value null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorMaxValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValue(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SequenceGeneratorMaxValue;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only slot 0 exists, matching a SlotCount of 1; any other index throws.
            if (index == 0)
                return slot.Fill(Value);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Builder Factory that works as a SqlSequenceGeneratorMaxValue node generator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlSequenceGeneratorMaxValue, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSequenceGeneratorMaxValue, Builder>
        {
            protected override SqlSequenceGeneratorMaxValue CreateErrorNode(ref LocationInfo location) => new SqlSequenceGeneratorMaxValue(ref location);
            protected override SqlSequenceGeneratorMaxValue CreateErrorNode(Sequence<PlainAtom> text) => new SqlSequenceGeneratorMaxValue(text);
            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlSequenceGeneratorMaxValue node) => new Builder(node);
        }

        /// <summary>
        /// Allows SqlSequenceGeneratorMaxValue nodes to create modified copies of itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorMaxValue Copy(
            System.Nullable<Option<SqlSign>> sign = default,
            SqlLiteral literal = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The sign and literal arguments go to Value.Copy, and the copied literal is wrapped
            // in a new node. The same token source is handed to both Value.Copy and TrackCopy. No
            // parameter accepts a whole SqlSignedNumericLiteral, so Value can only be reshaped
            // here, not swapped.
            var newNode = SqlEmit.Instance.CreateSequenceGeneratorMaxValue(Value.Copy(sign, literal, trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The single child is passed through the replacer context and a new node is emitted
            // around the result.
            return SqlEmit.Instance.CreateSequenceGeneratorMaxValue(ctx.Apply(Value));
        }

        /// <summary>
        /// SqlSequenceGeneratorMaxValue serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSequenceGeneratorMaxValue>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SqlSequenceGeneratorMaxValue node, SerializerContext ctx)
            {
                // A single child is written, and CreateObject reads it back in the same position.
                ctx.Write(node.Value);
            }
            /// <summary>
            /// Uses the __filler constructor, so no null check runs when reading.
            /// </summary>
            protected override SqlSequenceGeneratorMaxValue CreateObject(SerializerContext ctx) => new SqlSequenceGeneratorMaxValue((SqlSignedNumericLiteral)ctx.Read(), 0);
        }

        /// <summary>
        /// SqlSequenceGeneratorMaxValue builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorMaxValue>
        {
            /// <summary>
            /// Holds either the literal value or a nested builder for it, filled from the origin in
            /// the constructor.
            /// </summary>
            BaseBuilder.Member<SqlSignedNumericLiteral> value;

            /// <summary>
            /// Creates a new SqlSequenceGeneratorMaxValue builder instance.
            /// </summary>
            public Builder(SqlSequenceGeneratorMaxValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => SqlConstants.SequenceGeneratorMaxValue;

            /// <summary>
            /// Gets or sets the value of the SqlSequenceGeneratorMaxValue node Value member.
            /// </summary>
            public SqlSignedNumericLiteral Value
            {
                get => value.Value;
                set
                {
                    // Inside the setter, value is the incoming argument, so this.value names the
                    // field. A null value is refused with ArgumentNullException.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Value)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Get the builder for the Value member using the given factory.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSignedNumericLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref value);

            /// <summary>
            /// Set the builder for the Value member.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSignedNumericLiteral
                => value.SetBuilder(builder, this);

            /// <summary>
            /// Get the <see cref="MemberProxy{TMemberNode}"/> for the Value member.
            /// </summary>
            public MemberProxy<SqlSignedNumericLiteral> GetValueSlot()
               => CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, b => ref b.value);

            /// <inheritdoc/>
            protected override SqlSequenceGeneratorMaxValue BuildImpl()
            {
                // There is no Origin branch here: an existing node's Value was copied in the
                // constructor, so the result is always a newly emitted node.
                try
                {
                    return SqlEmit.Instance.SequenceGeneratorMaxValue(value.GetValue());
                }
                catch(ArgumentNullException aNE)
                {
                    // An ArgumentNullException from a missing Value becomes the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(aNE);
                }
            }
        }

    }
}
