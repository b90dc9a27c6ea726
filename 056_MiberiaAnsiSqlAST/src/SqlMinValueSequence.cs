/*
 * Represents the MINVALUE option of a sequence generator as an immutable tree node with two
 * required children: the Minvalue keyword and the MinValue node. The internal constructors reject
 * null members. The Serializer stores the keyword and then the value, and restores them through an
 * unchecked constructor, while GetSlot exposes them as slots 0 and 1. Copy and Replace rebuild
 * through SqlEmit. The Builder changes only MinValue, as a value or a nested builder, and
 * BuildImpl turns that into a copy of the origin or a new node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlMinValueSequence : SqlSequenceGeneratorMinValueOption
    {
        /// <summary>
        /// The two fields differ only in case: Minvalue is the keyword Atom and MinValue is the
        /// value node. The Builder can change only MinValue.
        /// </summary>
        public readonly SqlKeyword Minvalue;
        public readonly SqlSequenceGeneratorMinValue MinValue;

        public const string NodeName = "MinValueSequence";

        private static SqlMinValueSequence.NodeFactory factory;
        private const long uniqueKey = 639276723485225187L;

        [ExcludeFromCodeCoverage]
        internal SqlMinValueSequence(SqlKeyword minvalue, SqlSequenceGeneratorMinValue minValue)
          : this(SqlMinValueSequence.MemberValidation(minvalue, minValue) ? minvalue : (SqlKeyword)null, minValue, 0)
        {
        }

        /// <summary>
        /// Tests minvalue before minValue and reports the first null one by name, so with both null
        /// the message names Minvalue. It either throws or returns true, so callers always receive
        /// the original minvalue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword minvalue, SqlSequenceGeneratorMinValue minValue) { string paramName = minvalue == null ? "Minvalue" : (minValue == null ? "MinValue" : (string)null); if (paramName != null) throw new ArgumentNullException(paramName, "SqlMinValueSequence must not contain null members."); return true; }

        /// <summary>
        /// The int parameter is unused and only picks this unchecked overload over the internal
        /// one. CreateObject uses it, so restored nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMinValueSequence(SqlKeyword minvalue, SqlSequenceGeneratorMinValue minValue, int __filler)
          : base(0)
        {
            this.Minvalue = minvalue;
            this.MinValue = minValue;
        }

        [ExcludeFromCodeCoverage]
        internal SqlMinValueSequence(SqlKeyword minvalue, SqlSequenceGeneratorMinValue minValue, ref LocationInfo locationInfo)
          : this(ref locationInfo, SqlMinValueSequence.MemberValidation(minvalue, minValue) ? minvalue : (SqlKeyword)null, minValue)
        {
        }

        /// <summary>
        /// Gives the base isError false: this node is valid and keeps position information. The
        /// error-node constructors below set no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMinValueSequence(ref LocationInfo locationInfo, SqlKeyword minvalue, SqlSequenceGeneratorMinValue minValue)
          : base(ref locationInfo, false)
        {
            this.Minvalue = minvalue;
            this.MinValue = minValue;
        }

        [ExcludeFromCodeCoverage]
        protected SqlMinValueSequence(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMinValueSequence(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and both members stay null.
        /// NodeFactory.CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMinValueSequence(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMinValueSequence(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MinValueSequence;

        /// <summary>
        /// Slot 0 is the keyword as an Atom and slot 1 the value node as an ICompound. Other
        /// indices throw, in step with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)this.Minvalue);
            if (index == 1)
                return slot.Fill((ICompound)this.MinValue);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMinValueSequence, SqlMinValueSequence.Builder> Factory => SqlMinValueSequence.factory ?? (SqlMinValueSequence.factory = new SqlMinValueSequence.NodeFactory());

        /// <summary>
        /// Passing null keeps the existing MinValue, so a copy never loses its child through this
        /// method. The keyword is always reused. TrackCopy records the relation with
        /// trackerTokenSource before the node is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMinValueSequence Copy(SqlSequenceGeneratorMinValue minValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMinValueSequence node = SqlEmit.Instance.CreateMinValueSequence(this.Minvalue, minValue ?? this.MinValue);
            this.TrackCopy((Compound)node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children in slot order and builds a new node through
            // SqlEmit, leaving this node unchanged.
            return (Compound)SqlEmit.Instance.CreateMinValueSequence(ctx.Apply<SqlKeyword>(this.Minvalue), ctx.Apply<SqlSequenceGeneratorMinValue>(this.MinValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMinValueSequence, SqlMinValueSequence.Builder>
        {
            protected override SqlMinValueSequence CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMinValueSequence(ref location);
            }

            protected override SqlMinValueSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMinValueSequence(text);
            }

            public override SqlMinValueSequence.Builder CreateBuilder(SqlMinValueSequence node)
            {
                return new SqlMinValueSequence.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlMinValueSequence>
        {
            public override long Key => SqlMinValueSequence.uniqueKey;

            protected override void WriteChildren(SqlMinValueSequence node, SerializerContext ctx)
            {
                // The keyword comes first and the value second, the order CreateObject relies on
                // when reading.
                ctx.Write<SqlKeyword>(node.Minvalue);
                ctx.Write<SqlSequenceGeneratorMinValue>(node.MinValue);
            }

            protected override SqlMinValueSequence CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads arrive as keyword and then
                // value, the same order WriteChildren used. Null validation is skipped through the
                // unchecked constructor.
                return new SqlMinValueSequence((SqlKeyword)ctx.Read(), (SqlSequenceGeneratorMinValue)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMinValueSequence>
        {
            /// <summary>
            /// Member slot for the child value; the property assigns it directly, and the builder
            /// methods below attach a nested builder to it.
            /// </summary>
            private BaseBuilder.Member<SqlSequenceGeneratorMinValue> minValue;

            public Builder(SqlMinValueSequence origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                // Seeds the member from the origin, so the property returns the existing child
                // until it is changed.
                this.minValue.Value = origin.MinValue;
            }

            public override int TypeId => SqlConstants.MinValueSequence;

            public SqlSequenceGeneratorMinValue MinValue
            {
                get => this.minValue.Value;
                // Rejects null up front, since building a node with a null MinValue would fail in
                // MemberValidation anyway. This builder is passed to SetValue as the owner.
                set => this.minValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MinValue value can't be null."), (BaseBuilder)this);
            }

            public TBuilder GetMinValueBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlSequenceGeneratorMinValue
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Uses factory to get a typed nested builder for the child and binds it to the
                // member field by reference.
                return this.GetBuilder<SqlSequenceGeneratorMinValue, TNode, TBuilder>(factory, ref this.minValue);
            }

            public void SetMinValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSequenceGeneratorMinValue
            {
                // Attaches an already existing child builder, cast to the member's declared node
                // type.
                this.minValue.SetBuilder((IAstBuilder<SqlSequenceGeneratorMinValue>)builder, (BaseBuilder)this);
            }

            public MemberProxy<SqlSequenceGeneratorMinValue> GetMinValueSlot()
            {
                // The proxy reads and writes the member through a ref-returning lambda, so changes
                // made through it land in this builder's field.
                return BaseBuilder.CreateMemberProxy<SqlMinValueSequence.Builder, SqlSequenceGeneratorMinValue>((SqlMinValueSequence.Builder)this, (SqlMinValueSequence.Builder builder) => ref builder.minValue);
            }

            protected override SqlMinValueSequence BuildImpl()
            {
                // With an origin, Copy receives the member's current value, and a null value keeps
                // the origin's MinValue. Without an origin, SqlEmit creates the node with the
                // builder's comments, and an ArgumentNullException becomes the builder's
                // missing-member exception.
                if (this.Origin != null)
                    return this.Origin.Copy(this.minValue.GetValue(), this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.MinValueSequence(this.minValue.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
