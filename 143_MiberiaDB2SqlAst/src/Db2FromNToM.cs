/*
 * Represents a partition range as an immutable AST node: a required first partition-number
 * expression, then an optional TO keyword and an optional second expression. The node can be
 * constructed directly, deserialized by the Serializer, or produced through Copy, Replace and the
 * Builder, which go through Db2Emit.Instance. Generic tree code reads the children as three
 * indexed slots in the order PartitionNumber1, To, PartitionNumber2, and the serializer uses the
 * same order. The Builder stores the two expressions in Member fields, so each can hold either a
 * value or a nested builder, and those nested builders are resolved only when BuildImpl runs.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    public class Db2FromNToM : Db2Compound
    {
        /// <summary>
        /// The required first expression, checked for null by the validating constructors. It is
        /// slot 0.
        /// </summary>
        public readonly SqlExpr PartitionNumber1;
        /// <summary>
        /// Optional TO keyword, slot 1. It is independent of PartitionNumber2 here, because no
        /// constructor requires the two to be present together.
        /// </summary>
        public readonly Option<SqlKeyword> To;
        public readonly Option<SqlExpr> PartitionNumber2;
        public const string NodeName = "FromNToM";

        /// <summary>
        /// MemberValidation throws or returns true, so partitionNumber1 is always forwarded. Only
        /// partitionNumber1 is checked. The two Option members are passed through unchecked.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Node is internal and will never be passed.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Factory is private scoped, and upper case field name is used by sake of compatibility.")]
        [ExcludeFromCodeCoverage]
        internal Db2FromNToM(SqlExpr partitionNumber1, Option<SqlKeyword> to, Option<SqlExpr> partitionNumber2)
            : this(MemberValidation(partitionNumber1) ? partitionNumber1 : null, to, partitionNumber2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr partitionNumber1)
        {
            // PartitionNumber1 is the only required member, so this is the only name that can be
            // reported.
            string parameter = partitionNumber1 == null ? "PartitionNumber1" : null;
            if (parameter != null)
            {
                throw new System.ArgumentNullException(parameter, $"{nameof(Db2FromNToM)} must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one. It assigns the
        /// members without null checks, and Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2FromNToM(SqlExpr partitionNumber1, Option<SqlKeyword> to, Option<SqlExpr> partitionNumber2, int __filler)
            : base(0)
        {
            this.PartitionNumber1 = partitionNumber1;
            this.To = to;
            this.PartitionNumber2 = partitionNumber2;
        }

        /// <summary>
        /// Does the same validation as the first constructor and also records the source location,
        /// chaining to the overload that passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2FromNToM(SqlExpr partitionNumber1, Option<SqlKeyword> to, Option<SqlExpr> partitionNumber2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partitionNumber1) ? partitionNumber1 : null, to, partitionNumber2)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Node is internal and will never be passed.")]
        [ExcludeFromCodeCoverage]
        protected Db2FromNToM(ref LocationInfo locationInfo, SqlExpr partitionNumber1, Option<SqlKeyword> to, Option<SqlExpr> partitionNumber2)
            : base(ref locationInfo, false)
        {
            this.PartitionNumber1 = partitionNumber1;
            this.To = to;
            this.PartitionNumber2 = partitionNumber2;
        }

        /// <summary>
        /// Assigns no members, so all three keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2FromNToM(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2FromNToM(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Makes an error node at a location by passing isError true. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2FromNToM(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2FromNToM(PlainAtom node)
            : base(node)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "These methods will not modify their object state.")]
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.FromNToM;

        /// <summary>
        /// The slot indexes are 0 PartitionNumber1, 1 To, 2 PartitionNumber2. The two optional
        /// members fill through their Option.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "These methods will not modify their object state.")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.PartitionNumber1);
                case 1: return this.To.Fill(ref slot);
                case 2: return this.PartitionNumber2.Fill(ref slot);
            }

            // Any index outside 0 to 2 throws ArgumentException.
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// This value must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Factory is used to instantiate Db2FromNToM related nodes during parsing and transformation phases.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1304:NonPrivateReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Factory needs to be accessible.")]
        [ExcludeFromCodeCoverage]
        public static Factory<Db2FromNToM, Db2FromNToM.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2FromNToM, Db2FromNToM.Builder>
        {
            protected override Db2FromNToM CreateErrorNode(ref LocationInfo location)
            {
                return new Db2FromNToM(ref location);
            }

            protected override Db2FromNToM CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2FromNToM(text);
            }

            public override Builder CreateBuilder(Db2FromNToM node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Backing field for the Factory property, which creates it on first read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2FromNToM>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order PartitionNumber1, To, PartitionNumber2 must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2FromNToM node, SerializerContext ctx)
            {
                ctx.Write(node.PartitionNumber1);
                node.To.Serialize(ctx);
                node.PartitionNumber2.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in the written order and uses the non-validating
            /// constructor.
            /// </summary>
            protected override Db2FromNToM CreateObject(SerializerContext ctx)
            {
                return new Db2FromNToM(
                    (SqlExpr)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlExpr>.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276723740781421L;

        /// <summary>
        /// Instances of Db2FromNToM are immutable and can only be created
        /// via its builder. See <see cref="Copy"/> for partial modifications on the AST structure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2FromNToM Copy(
            SqlExpr partitionNumber1 = null,
            bool? to = null,
            Option<SqlExpr>? partitionNumber2 = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left at its default keeps the current member. A non-null
            // partitionNumber1 replaces the first expression. For to, true sets the TO keyword and
            // false clears it. Any supplied partitionNumber2 Option replaces the second member as
            // given.
            var copy = Db2Emit.Instance.CreateFromNToM(
                partitionNumber1 ?? this.PartitionNumber1,
                to.HasValue ? to.Value ? Miberia.AnsiSql.AST.Keyword.To : Option.Empty : this.To,
                partitionNumber2.HasValue ? partitionNumber2.Value : this.PartitionNumber2);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from ctx.Apply of each of the three children, kept in slot order.
            return Db2Emit.Instance.CreateFromNToM(
                ctx.Apply(this.PartitionNumber1),
                ctx.Apply(this.To),
                ctx.Apply(this.PartitionNumber2));
        }
        /// <summary>
        /// Db2FromNToM Builder.
        /// </summary>
        /// <remarks>
        /// A Builder can be constructed from an existing node or from scratch by specifying
        /// its constructor parameters. Builders can also be created from the factory methods
        /// and specify required fields via its property setters. Required fields can be created
        /// on demand when needed. The final object is built invoking the <see cref="IBuilder{T}.Build"/> method.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2FromNToM>
        {
            public override int TypeId => Db2Constants.FromNToM;

            /// <summary>
            /// Holds either a finished expression or a nested builder for the first partition
            /// number.
            /// </summary>
            private Member<SqlExpr> partitionNumber1;
            public SqlExpr PartitionNumber1
            {
                get
                {
                    return this.partitionNumber1.Value;
                }

                set
                {
                    // The setter rejects null with ArgumentNullException because PartitionNumber1
                    // is required. PartitionNumber2 has no such check.
                    this.partitionNumber1.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.PartitionNumber1)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns the nested builder made by the given factory for this member through
            /// GetBuilder, so callers can edit the expression in place.
            /// </summary>
            public TBuilder GetPartitionNumber1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.partitionNumber1);
            }

            public void SetPartitionNumber1Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.partitionNumber1.SetBuilder(builder, this);
            }

            /// <summary>
            /// The MemberProxy reaches the field through a ref-returning lambda, so writes through
            /// the proxy land in this builder's own member.
            /// </summary>
            public MemberProxy<SqlExpr> GetPartitionNumber1Slot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, member => ref member.partitionNumber1);
            }

            /// <summary>
            /// Null means "not set". On the Copy path, a null value keeps the origin's To.
            /// </summary>
            private System.Nullable<bool> to;
            public bool? To
            {
                get
                {
                    return this.to;
                }

                set
                {
                    this.to = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Optional second expression. Its setter accepts null.
            /// </summary>
            private Member<SqlExpr> partitionNumber2;
            public SqlExpr PartitionNumber2
            {
                get
                {
                    return this.partitionNumber2.Value;
                }

                set
                {
                    this.partitionNumber2.SetValue(value, this);
                }
            }

            public TBuilder GetPartitionNumber2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.partitionNumber2);
            }

            public void SetPartitionNumber2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.partitionNumber2.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetPartitionNumber2Slot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, member => ref member.partitionNumber2);
            }

            /// <summary>
            /// The Builder is seeded from the origin. The first expression is always copied. To is
            /// set to true only when the origin has TO, and otherwise stays null. The second
            /// expression is copied only when the origin has one.
            /// </summary>
            public Builder(Db2FromNToM origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.partitionNumber1.Value = origin.PartitionNumber1;
                    if (origin.To.HasValue)
                    {
                        this.to = origin.To.HasValue;
                    }

                    if (origin.PartitionNumber2.HasValue)
                    {
                        this.partitionNumber2.Value = origin.PartitionNumber2.Value;
                    }
                }
            }

            protected override Db2FromNToM BuildImpl()
            {
                // The second member is always passed to Copy, so the origin's PartitionNumber2 is
                // replaced by the builder's current state. That state is the nested builder's
                // Build result when one is attached, and otherwise the stored value, wrapped by
                // Option.New.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.partitionNumber1.GetValue(),
                        this.to,
                        Option.New(this.partitionNumber2.Builder?.Build() ?? this.partitionNumber2.Value),
                        this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, Db2Emit builds the node from the resolved members and the
                    // builder's Comments. The second expression again comes from its nested
                    // builder when one is set.
                    return Db2Emit.Instance.FromNToM(
                        this.partitionNumber1.GetValue(),
                        this.to,
                        this.partitionNumber2.Builder?.Build() ?? this.partitionNumber2.Value,
                        Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
