/*
 * Represents the MAXVALUE option of a sequence generator as an immutable tree node with two
 * required children: the Maxvalue keyword and the GeneratorMaxValue node. The internal
 * constructors check both for null. The Serializer writes and reads them in the same order through
 * an unchecked constructor, and GetSlot exposes them to tree walkers as slots 0 and 1. Copy and
 * Replace rebuild nodes through SqlEmit. The Builder edits only GeneratorMaxValue, either as a
 * value or through a nested child builder, and BuildImpl turns that into a copy of the origin or a
 * new node.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class SqlMaxValueSequence : SqlSequenceGeneratorMaxValueOption
    {
        /// <summary>
        /// Keyword child. The Builder has no member for it, so every built copy keeps the origin's
        /// keyword.
        /// </summary>
        public readonly SqlKeyword Maxvalue;
        public readonly SqlSequenceGeneratorMaxValue GeneratorMaxValue;

        public const string NodeName = "MaxValueSequence";

        private static SqlMaxValueSequence.NodeFactory factory;
        private const long uniqueKey = 639276723485223598L;

        [ExcludeFromCodeCoverage]
        internal SqlMaxValueSequence(SqlKeyword maxvalue, SqlSequenceGeneratorMaxValue generatorMaxValue)
          : this(SqlMaxValueSequence.MemberValidation(maxvalue, generatorMaxValue) ? maxvalue : (SqlKeyword)null, generatorMaxValue, 0)
        {
        }

        /// <summary>
        /// Checks the members in order and names the first null one, so with both null the
        /// exception reports Maxvalue. It returns true only when both are set, so the ternary in
        /// the callers always passes maxvalue through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword maxvalue, SqlSequenceGeneratorMaxValue generatorMaxValue) { string paramName = maxvalue == null ? "Maxvalue" : (generatorMaxValue == null ? "GeneratorMaxValue" : (string)null); if (paramName != null) throw new ArgumentNullException(paramName, "SqlMaxValueSequence must not contain null members."); return true; }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the checking
        /// internal one with the same member types. CreateObject in the Serializer calls it
        /// directly, so deserialized nodes are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMaxValueSequence(SqlKeyword maxvalue, SqlSequenceGeneratorMaxValue generatorMaxValue, int __filler)
          : base(0)
        {
            this.Maxvalue = maxvalue;
            this.GeneratorMaxValue = generatorMaxValue;
        }

        [ExcludeFromCodeCoverage]
        internal SqlMaxValueSequence(SqlKeyword maxvalue, SqlSequenceGeneratorMaxValue generatorMaxValue, ref LocationInfo locationInfo)
          : this(ref locationInfo, SqlMaxValueSequence.MemberValidation(maxvalue, generatorMaxValue) ? maxvalue : (SqlKeyword)null, generatorMaxValue)
        {
        }

        /// <summary>
        /// Passes isError false, which marks a valid node that carries position information. The
        /// error constructors below set neither member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMaxValueSequence(ref LocationInfo locationInfo, SqlKeyword maxvalue, SqlSequenceGeneratorMaxValue generatorMaxValue)
          : base(ref locationInfo, false)
        {
            this.Maxvalue = maxvalue;
            this.GeneratorMaxValue = generatorMaxValue;
        }

        [ExcludeFromCodeCoverage]
        protected SqlMaxValueSequence(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMaxValueSequence(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and both members stay null.
        /// NodeFactory.CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMaxValueSequence(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMaxValueSequence(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MaxValueSequence;

        /// <summary>
        /// Index 0 fills the keyword as an Atom and index 1 the value node as an ICompound. Any
        /// other index throws, which keeps walkers inside the SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)this.Maxvalue);
            if (index == 1)
                return slot.Fill((ICompound)this.GeneratorMaxValue);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMaxValueSequence, SqlMaxValueSequence.Builder> Factory => SqlMaxValueSequence.factory ?? (SqlMaxValueSequence.factory = new SqlMaxValueSequence.NodeFactory());

        /// <summary>
        /// A null generatorMaxValue keeps the current child, so this method cannot clear it.
        /// Maxvalue always comes from this node. TrackCopy links the new node to this one before it
        /// is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMaxValueSequence Copy(SqlSequenceGeneratorMaxValue generatorMaxValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMaxValueSequence node = SqlEmit.Instance.CreateMaxValueSequence(this.Maxvalue, generatorMaxValue ?? this.GeneratorMaxValue);
            this.TrackCopy((Compound)node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children in slot order and builds a new node through
            // SqlEmit, leaving this node unchanged.
            return (Compound)SqlEmit.Instance.CreateMaxValueSequence(ctx.Apply<SqlKeyword>(this.Maxvalue), ctx.Apply<SqlSequenceGeneratorMaxValue>(this.GeneratorMaxValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMaxValueSequence, SqlMaxValueSequence.Builder>
        {
            protected override SqlMaxValueSequence CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMaxValueSequence(ref location);
            }

            protected override SqlMaxValueSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMaxValueSequence(text);
            }

            public override SqlMaxValueSequence.Builder CreateBuilder(SqlMaxValueSequence node)
            {
                return new SqlMaxValueSequence.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlMaxValueSequence>
        {
            public override long Key => SqlMaxValueSequence.uniqueKey;

            protected override void WriteChildren(SqlMaxValueSequence node, SerializerContext ctx)
            {
                // Writes the keyword first and then the value node, and must stay in step with
                // CreateObject.
                ctx.Write<SqlKeyword>(node.Maxvalue);
                ctx.Write<SqlSequenceGeneratorMaxValue>(node.GeneratorMaxValue);
            }

            protected override SqlMaxValueSequence CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields the keyword and
                // the second the value node, matching WriteChildren. The unchecked constructor
                // skips MemberValidation.
                return new SqlMaxValueSequence((SqlKeyword)ctx.Read(), (SqlSequenceGeneratorMaxValue)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMaxValueSequence>
        {
            /// <summary>
            /// Tracks the child for this builder: the property stores a value, and the builder
            /// methods below attach a nested builder to the same member.
            /// </summary>
            private BaseBuilder.Member<SqlSequenceGeneratorMaxValue> generatorMaxValue;

            public Builder(SqlMaxValueSequence origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                // Starts from the origin's child, so reading the property before any change
                // returns that child.
                this.generatorMaxValue.Value = origin.GeneratorMaxValue;
            }

            public override int TypeId => SqlConstants.MaxValueSequence;

            public SqlSequenceGeneratorMaxValue GeneratorMaxValue
            {
                get => this.generatorMaxValue.Value;
                // Null is rejected here, as the node's checking constructors would reject it too.
                // This builder is passed along to SetValue as the owner.
                set => this.generatorMaxValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "GeneratorMaxValue value can't be null."), (BaseBuilder)this);
            }

            public TBuilder GetGeneratorMaxValueBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlSequenceGeneratorMaxValue
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a builder of type TBuilder for the child through factory. It works on the
                // member field by reference, so the nested builder stays tied to this builder's
                // slot.
                return this.GetBuilder<SqlSequenceGeneratorMaxValue, TNode, TBuilder>(factory, ref this.generatorMaxValue);
            }

            public void SetGeneratorMaxValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSequenceGeneratorMaxValue
            {
                // Attaches an existing child builder, cast to the member's declared node type.
                this.generatorMaxValue.SetBuilder((IAstBuilder<SqlSequenceGeneratorMaxValue>)builder, (BaseBuilder)this);
            }

            public MemberProxy<SqlSequenceGeneratorMaxValue> GetGeneratorMaxValueSlot()
            {
                // Returns a proxy that reaches the member through a ref-returning lambda, so edits
                // made through the proxy land in this builder's field.
                return BaseBuilder.CreateMemberProxy<SqlMaxValueSequence.Builder, SqlSequenceGeneratorMaxValue>((SqlMaxValueSequence.Builder)this, (SqlMaxValueSequence.Builder builder) => ref builder.generatorMaxValue);
            }

            protected override SqlMaxValueSequence BuildImpl()
            {
                // With an origin, copies it using the member's current value; a null from GetValue
                // makes Copy keep the origin's child. Without an origin, SqlEmit builds the node
                // with the builder's comments, and an ArgumentNullException becomes the builder's
                // missing-member exception.
                if (this.Origin != null)
                    return this.Origin.Copy(this.generatorMaxValue.GetValue(), this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.MaxValueSequence(this.generatorMaxValue.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
