/*
 * Represents an AST node that holds an Increment keyword, an optional By keyword and a sequence
 * generator increment, and handles its construction, child enumeration, copying, replacement,
 * serialization and building. The internal constructors check the two required members for null
 * before the protected constructors store them, while the error-node constructors leave every
 * member unset. GetSlot exposes the three children by index in the same order that the serializer
 * writes and reads them. The nested Builder tracks only the By flag and the GeneratorIncrement. It
 * either copies its origin node through Copy or asks SqlEmit for a fresh node, turning null-member
 * errors into the builder's missing-member exception.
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
    /// Provides a ANSI SQL SqlSequenceGeneratorIncrementByOption node implementation.
    /// </summary>
    public class SqlSequenceGeneratorIncrementByOption : SqlBasicSequenceGeneratorOption
    {
        /// <summary>
        /// Text value of SqlSequenceGeneratorIncrementByOption node.
        /// </summary>
        public readonly SqlKeyword Increment;

        /// <summary>
        /// Text value of SqlSequenceGeneratorIncrementByOption node.
        /// </summary>
        public readonly Option<SqlKeyword> By;

        /// <summary>
        /// Member of SqlSequenceGeneratorIncrementByOption.
        /// </summary>
        public readonly SqlSequenceGeneratorIncrement GeneratorIncrement;

        /// <summary>
        /// Node reference name used in serialization and reflection contexts.
        /// </summary>
        public const string NodeName = "SequenceGeneratorIncrementByOption";

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485243036L;

        /// <summary>
        /// MemberValidation either throws or returns true, so increment is always the value that
        /// reaches the storing constructor. The check sits inside the chained-constructor argument
        /// because that is where it can run before the fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, SqlSequenceGeneratorIncrement generatorIncrement) :
            this(MemberValidation(increment, generatorIncrement)? increment : null, by, generatorIncrement, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword increment, SqlSequenceGeneratorIncrement generatorIncrement)
        {
            // Only the first null member is reported, and Increment is checked before
            // GeneratorIncrement; By is an Option and is not checked. Example: if both are null,
            // the ArgumentNullException carries the parameter name Increment.
            string nullMember = increment == null? $"{nameof(Increment)}" : generatorIncrement == null? $"{nameof(GeneratorIncrement)}" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(SqlSequenceGeneratorIncrementByOption)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without any check. The __filler argument is ignored and only
        /// separates this overload from the validating one with the same first three parameters;
        /// the serializer's CreateObject calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, SqlSequenceGeneratorIncrement generatorIncrement, int __filler) : base(0)
        {
            Increment = increment;
            By = by;
            GeneratorIncrement = generatorIncrement;
        }

        /// <summary>
        /// Runs the same null check as the first constructor, but also records the source location
        /// and passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, SqlSequenceGeneratorIncrement generatorIncrement, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(increment, generatorIncrement)? increment : null, by, generatorIncrement)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrementByOption(ref LocationInfo locationInfo, SqlKeyword increment, Option<SqlKeyword> by, SqlSequenceGeneratorIncrement generatorIncrement) :
            base(ref locationInfo, false)
        {
            Increment = increment;
            By = by;
            GeneratorIncrement = generatorIncrement;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrementByOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Increment and GeneratorIncrement stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorIncrementByOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this overload, which passes true as the error flag and
        /// leaves all three members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorIncrementByOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrementByOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SequenceGeneratorIncrementByOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 Increment, 1 By, 2 GeneratorIncrement, and it must stay in step with
            // SlotCount and the serializer's write order. By fills its slot through its own Option
            // method, and any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Increment);
                case 1:
                    return By.Fill(ref slot);
                case 2:
                    return slot.Fill(GeneratorIncrement);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Builder Factory that works as a SqlSequenceGeneratorIncrementByOption node generator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlSequenceGeneratorIncrementByOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSequenceGeneratorIncrementByOption, Builder>
        {
            protected override SqlSequenceGeneratorIncrementByOption CreateErrorNode(ref LocationInfo location) => new SqlSequenceGeneratorIncrementByOption(ref location);
            protected override SqlSequenceGeneratorIncrementByOption CreateErrorNode(Sequence<PlainAtom> text) => new SqlSequenceGeneratorIncrementByOption(text);
            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlSequenceGeneratorIncrementByOption node) => new Builder(node);
        }

        /// <summary>
        /// Allows SqlSequenceGeneratorIncrementByOption nodes to create modified copies of itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorIncrementByOption Copy(
            bool? by = default,
            SqlSequenceGeneratorIncrement generatorIncrement = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // by works as a three-way switch: null keeps the current By, true inserts the By
            // keyword, and false leaves it out. A null generatorIncrement keeps the current one,
            // and Increment is always carried over. Example: Copy(by: false) on a node that has By
            // yields a node without it but with the same GeneratorIncrement.
            var newNode = SqlEmit.Instance.CreateSequenceGeneratorIncrementByOption(Increment, by.HasValue? by.Value? (Option<SqlKeyword>)Keyword.By : Option.Empty : By, generatorIncrement ?? GeneratorIncrement);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a new node is emitted from the
            // results; the readonly fields of this node stay as they were.
            return SqlEmit.Instance.CreateSequenceGeneratorIncrementByOption(ctx.Apply(Increment), ctx.Apply(By), ctx.Apply(GeneratorIncrement));
        }

        /// <summary>
        /// SqlSequenceGeneratorIncrementByOption serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSequenceGeneratorIncrementByOption>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SqlSequenceGeneratorIncrementByOption node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: Increment, By,
                // GeneratorIncrement.
                ctx.Write(node.Increment);
                node.By.Serialize(ctx);
                ctx.Write(node.GeneratorIncrement);
            }
            /// <summary>
            /// Reads the children in the same order and calls the __filler constructor, so no null
            /// check runs on this path.
            /// </summary>
            protected override SqlSequenceGeneratorIncrementByOption CreateObject(SerializerContext ctx) => new SqlSequenceGeneratorIncrementByOption((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlSequenceGeneratorIncrement)ctx.Read(), 0);
        }

        /// <summary>
        /// SqlSequenceGeneratorIncrementByOption builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorIncrementByOption>
        {
            /// <summary>
            /// null means the builder keeps the By of its origin, or leaves it unset for a new
            /// node; true and false carry the same meaning as in Copy.
            /// </summary>
            private bool? by;
            BaseBuilder.Member<SqlSequenceGeneratorIncrement> generatorIncrement;

            /// <summary>
            /// Creates a new SqlSequenceGeneratorIncrementByOption builder instance.
            /// </summary>
            public Builder(SqlSequenceGeneratorIncrementByOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Inside this branch origin.By.HasValue is true, so by becomes true. An origin
                    // without By leaves by null, which Copy treats as keeping the empty By.
                    if (origin.By.HasValue)
                        by = origin.By.HasValue;
                    generatorIncrement.Value = origin.GeneratorIncrement;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => SqlConstants.SequenceGeneratorIncrementByOption;

            /// <summary>
            /// Gets or sets the value of the SqlSequenceGeneratorIncrementByOption node Text member.
            /// </summary>
            public bool? By
            {
                get => by;
                set
                {
                    by = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the value of the SqlSequenceGeneratorIncrementByOption node Member member.
            /// </summary>
            public SqlSequenceGeneratorIncrement GeneratorIncrement
            {
                get => generatorIncrement.Value;
                set
                {
                    // A null value is refused with ArgumentNullException; a non-null value is
                    // stored through the member wrapper together with this builder.
                    generatorIncrement.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(GeneratorIncrement)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Get the builder for the GeneratorIncrement member using the given factory.
            /// </summary>
            public TBuilder GetGeneratorIncrementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSequenceGeneratorIncrement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref generatorIncrement);

            /// <summary>
            /// Set the builder for the GeneratorIncrement member.
            /// </summary>
            public void SetGeneratorIncrementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSequenceGeneratorIncrement
                => generatorIncrement.SetBuilder(builder, this);

            /// <summary>
            /// Get the <see cref="MemberProxy{TMemberNode}"/> for the GeneratorIncrement member.
            /// </summary>
            public MemberProxy<SqlSequenceGeneratorIncrement> GetGeneratorIncrementSlot()
               => CreateMemberProxy<Builder, SqlSequenceGeneratorIncrement>(this, b => ref b.generatorIncrement);

            /// <inheritdoc/>
            protected override SqlSequenceGeneratorIncrementByOption BuildImpl()
            {
                // With an origin node, the result is a Copy that keeps the origin's Increment and
                // passes the builder's copy-tracker token. by and the member value follow Copy's
                // rule that null means keep.
                if (Origin != null)
                    return Origin.Copy(by, generatorIncrement.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter builds a fresh node from the increment, the
                    // By flag and the builder's comments; the builder passes no Increment keyword.
                    return SqlEmit.Instance.SequenceGeneratorIncrementByOption(generatorIncrement.GetValue(), by, Comments);
                }
                catch(ArgumentNullException aNE)
                {
                    // Only this path converts an ArgumentNullException into the builder's
                    // missing-member exception; the Copy path above does not.
                    throw GetMissingMemberException(aNE);
                }
            }
        }

    }
}
