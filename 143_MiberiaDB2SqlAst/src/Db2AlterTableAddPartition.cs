#pragma warning disable 162, 219, 414

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Db2AlterTableAddPartition is used to represent addition of a partition in a range-clustered table.
    /// </summary>
    public class Db2AlterTableAddPartition : SqlAlterTableAction, IDb2Ast
    {
        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723739966867L;

        static Db2AlterTableAddPartition()
        {
            // InitToken ties this type's static initialization to Db2LanguageServices. The
            // constructors read it so that initialization cannot be skipped.
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableAddPartition, Builder>
        {
            /// <summary>
            /// Error nodes carry only location or raw text, and all member fields are left null.
            /// </summary>
            protected override Db2AlterTableAddPartition CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableAddPartition(ref location);
            }

            protected override Db2AlterTableAddPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableAddPartition(text);
            }
            public override Builder CreateBuilder(Db2AlterTableAddPartition node)
            {
                return new Builder(node);
            }
        };

        /// <summary>
        /// The factory object to build instances of Db2AlterTableAddPartition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2AlterTableAddPartition, Builder> Factory
        {
            // The factory is created lazily on first access. The assignment is not synchronized,
            // so concurrent first calls may each create an instance.
            get {return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Node for of (unique) values: ADD, PARTITION, <boundary specification>,
        ///        [ <new partition clause> | <partition properties> | <new partition clause>
        ///                                                          <partition properties>].
        /// </summary>
        /// <param name="add">
        /// keyword ADD.
        /// </param>
        /// <param name="partition">
        /// keyword PARTITION.
        /// </param>
        /// <param name="partitionName">
        /// [optional] new partition.
        /// </param>
        /// <param name="boundarySpec">
        /// boundary specification.
        /// </param>
        /// <param name="partitionProperties">
        /// [optional] partition properties.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddPartition
            (SqlKeyword add
            ,SqlKeyword partition
            ,Option<SqlName> partitionName
            ,Db2BoundarySpec boundarySpec
            ,Option<Db2PartitionProperty> partitionProperties)
            : this(MemberValidation(add, partition, boundarySpec) ? add : null, partition, partitionName, boundarySpec, partitionProperties, 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation
            (SqlKeyword add
            ,SqlKeyword partition
            ,Db2BoundarySpec boundarySpec)
        {
            // Only the first null member found is reported, checked in the order Add, Partition,
            // BoundarySpec. Optional members are Options and are never checked here.
            String whatsNull =
                (add == null) ? "Add" :
                (partition == null) ? "Partition" :
                (boundarySpec == null) ? "BoundarySpec" :
                null;
            if (whatsNull != null) throw new ArgumentNullException(whatsNull, $"Db2AlterTableAddPartition must not contain null members.");
            return true;
        }

        /// <summary>
        /// This overload skips validation. The int parameter only distinguishes it from the
        /// validating constructor with the same member list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableAddPartition
            (SqlKeyword add
            ,SqlKeyword partition
            ,Option<SqlName> partitionName
            ,Db2BoundarySpec boundarySpec
            ,Option<Db2PartitionProperty> partitionProperties
            ,int __filler)
            : base(0)
        {
            // Reading InitToken forces the static constructor to run, which initializes
            // Db2LanguageServices before any instance exists.
            _ = InitToken; // must use token - in case it is optimized away
            this.Add = add;
            this.Partition = partition;
            this.PartitionName = partitionName;
            this.BoundarySpec = boundarySpec;
            this.PartitionProperties = partitionProperties;
        }
		
        public readonly SqlKeyword Add;
        public readonly SqlKeyword Partition;
        public readonly Option<SqlName> PartitionName;
        public readonly Db2BoundarySpec BoundarySpec;
        public readonly Option<Db2PartitionProperty> PartitionProperties;
        public const string NodeName = "AlterTableAddPartition";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddPartition
            (SqlKeyword add
            ,SqlKeyword partition
            ,Option<SqlName> partitionName
            ,Db2BoundarySpec boundarySpec
            ,Option<Db2PartitionProperty> partitionProperties
            ,ref LocationInfo locationInfo) :
            this(ref locationInfo
            ,MemberValidation(add, partition, boundarySpec) ? add : null
            , partition
            ,partitionName
            ,boundarySpec
            ,partitionProperties)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableAddPartition
            (ref LocationInfo locationInfo
            ,SqlKeyword add
            ,SqlKeyword partition
            ,Option<SqlName> partitionName
            ,Db2BoundarySpec boundarySpec
            ,Option<Db2PartitionProperty> partitionProperties)
            : base(ref locationInfo, false) 
        {
            _ = InitToken; // must use token - in case it is optimized away
            this.Add = add;
            this.Partition = partition;
            this.PartitionName = partitionName;
            this.BoundarySpec = boundarySpec;
            this.PartitionProperties = partitionProperties;
        }
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableAddPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) 
        {
            _ = InitToken; // must use token - in case it is optimized away
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddPartition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken; // must use token - in case it is optimized away
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddPartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken; // must use token - in case it is optimized away
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableAddPartition(PlainAtom node)
            : base(node)
        {
            _ = InitToken; // must use token - in case it is optimized away
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.AlterTableAddPartition; } }
        /// <summary>
        /// Slot indexes 0 to 4 follow the declaration order of the members and must match
        /// SlotCount. Optional members fill the slot through their Option, so an absent value still
        /// occupies its index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Add);
                case 1: return slot.Fill(this.Partition);
                case 2: return this.PartitionName.Fill(ref slot);
                case 3: return slot.Fill(this.BoundarySpec);
                case 4: return this.PartitionProperties.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Return a copy of this Db2AlterTableAddPartition.
        /// Optionally omitting subtrees or substituting subtrees.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddPartition Copy(
            Option<SqlName>? partitionName = null,
            Db2BoundarySpec boundarySpec = null,
            Option<Db2PartitionProperty>? partitionProperties = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null for an optional argument keeps this node's value. Passing an Option
            // without a value clears it, since only a nullable with no value falls back. Add and
            // Partition are always carried over unchanged.
            var result = Db2Emit.Instance.CreateAlterTableAddPartition(this.Add, this.Partition, partitionName != null ? partitionName.Value : this.PartitionName, boundarySpec ?? this.BoundarySpec, partitionProperties != null ? partitionProperties.Value : this.PartitionProperties);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the keywords, passes through the replacer context. Because
            // the emit call validates them, a replacement that yields a null required member
            // throws.
            return Db2Emit.Instance.CreateAlterTableAddPartition(ctx.Apply(this.Add), ctx.Apply(this.Partition), ctx.Apply(this.PartitionName), ctx.Apply(this.BoundarySpec), ctx.Apply(this.PartitionProperties));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return global::Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;}}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : Compound.CompoundSerializer<Db2AlterTableAddPartition>{
            /// <summary>
            /// The key identifies this node type in the serialized stream. It must stay unique and
            /// stable, or previously written data can no longer be matched to this serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Children are written in slot order. Optional members serialize through Option so
            /// that absence round-trips. Changing this order breaks CreateObject and any data
            /// already stored.
            /// </summary>
            protected override void WriteChildren(Db2AlterTableAddPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.Partition);
                node.PartitionName.Serialize(ctx);
                ctx.Write(node.BoundarySpec);
                node.PartitionProperties.Serialize(ctx);
            }
            protected override Db2AlterTableAddPartition CreateObject(SerializerContext ctx)
            {
                // Reads must follow the same order and shapes as WriteChildren: two keywords, an
                // Option, the boundary, then an Option. The filler overload is used, so
                // deserialized children are not null-checked.
                return new Db2AlterTableAddPartition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (Db2BoundarySpec)ctx.Read(), Option<Db2PartitionProperty>.Read(ctx), 0);
            }
        }

        //==============================================
        // Standard Members unique to B10
        //==============================================
        #region Standard Members unique to B10
        /// <summary>
        /// This class is used to construct new Db2AlterTableAddPartition instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableAddPartition>
        {
            private BaseBuilder.Member<SqlName> partitionName;
            private BaseBuilder.Member<Db2BoundarySpec> boundarySpec;
            private BaseBuilder.Member<Db2PartitionProperty> partitionProperties;

            /// <summary>
            /// Keywords are not copied into the builder. When there is an origin, they come from
            /// the origin at build time. Otherwise the emit call supplies them.
            /// </summary>
            public Builder(Db2AlterTableAddPartition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Optional members are stored only when present, so an absent value stays
                    // unset rather than holding null.
                    if (origin.PartitionName.HasValue) this.partitionName.Value = origin.PartitionName.Value;
                    // BoundarySpec is required, so it is copied without a presence check.
                    this.boundarySpec.Value = origin.BoundarySpec;
                    if (origin.PartitionProperties.HasValue) this.partitionProperties.Value = origin.PartitionProperties.Value;
                }
            }
            public override int TypeId { get { return Db2Constants.AlterTableAddPartition; } }
            

            /// <summary>
            /// Optional Ast child PartitionName.
            /// Note PartitionName refers to the <new partition clause>'s <partition name>.
            /// </summary>
            public SqlName PartitionName
			{
                get {
                    return this.partitionName.Value;
                }
                set {
                    this.partitionName.SetValue(value, this);
                }
            }


            /// <summary>
            /// Get the builder for the optional child PartitionName.
            /// If null create it using builderFactory method upon request.
            /// </summary>
            /// <param name="factory">
            /// Supplies a builder factory method.
            /// </param>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This reuses the existing child builder, or creates one through the factory, and
                // stores it in the member so that BuildImpl will build it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.partitionName);
            }
            /// <summary>
            /// Assign a builder for the child PartitionName
            /// Note current builder (if any) is discarded.
            /// </summary>
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.partitionName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get the Member slot of the optional node PartitionName.
            /// Use this method to get a covariant (read and write) slot of the optional node PartitionName.
            /// Throws <see cref="System.ArgumentNullException"/> if not OverrideOrPresent.
            /// </summary>
            public MemberProxy<SqlName> GetPartitionNameSlot()
            {
                // The proxy reads and writes the member field by reference, so changes made
                // through it affect this builder directly.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.partitionName);
            }
            // Required Ast child BoundarySpec.




            /// <summary>
            /// Required Ast child BoundarySpec.
            /// Note BoundarySpec refers to the <boundary specification>.
            /// </summary>
            public Db2BoundarySpec BoundarySpec
			{
                get {
                    return this.boundarySpec.Value;
                }
                set {
                    // Null is rejected here because BoundarySpec is required. The optional setters
                    // below accept null, which clears the value.
                    if (value == null) throw new ArgumentNullException(nameof(value), "BoundarySpec value can't be null.");
                    this.boundarySpec.SetValue(value, this);
                }
            }


            /// <summary>
            /// Get the builder for the required child BoundarySpec.
            /// If null create it using builderFactory method upon request.
            /// </summary>
            /// <param name="factory">
            /// Supplies a builder factory method.
            /// </param>
            public TBuilder GetBoundarySpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2BoundarySpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2BoundarySpec, TNode, TBuilder>(factory, ref this.boundarySpec);
            }
            /// <summary>
            /// Get the builder for the required child BoundarySpec.
            /// If null create it using the factory method7 Db2BoundarySpec.Factory.
            /// </summary>
            public Db2BoundarySpec.Builder GetBoundarySpecBuilder()
            {
                // This uses the default Db2BoundarySpec factory when no specific node subtype is
                // needed.
                return GetBoundarySpecBuilder(Db2BoundarySpec.Factory);
            }
            /// <summary>
            /// Assign a builder for the child BoundarySpec
            /// Note current builder (if any) is discarded.
            /// </summary>
            public void SetBoundarySpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2BoundarySpec
            {
                this.boundarySpec.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get the Member slot of the required node BoundarySpec.
            /// Use this method to get a covariant (read and write) slot of the required node BoundarySpec.
            /// </summary>
            public MemberProxy<Db2BoundarySpec> GetBoundarySpecSlot()
            {
                return CreateMemberProxy<Builder, Db2BoundarySpec>(this, b => ref b.boundarySpec);
            }
            /// <summary>
            /// Optional Ast child PartitionProperties.
            /// Note PartitionProperties refers to the <partition properties>.
            /// </summary>
            public Db2PartitionProperty PartitionProperties
			{
                get {
                    return this.partitionProperties.Value;
                }
                set {
                    this.partitionProperties.SetValue(value, this);
                }
            }


            /// <summary>
            /// Get the builder for the optional child PartitionProperties.
            /// If null create it using builderFactory method upon request.
            /// </summary>
            /// <param name="factory">
            /// Supplies a builder factory method.
            /// </param>
            public TBuilder GetPartitionPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2PartitionProperty where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2PartitionProperty, TNode, TBuilder>(factory, ref this.partitionProperties);
            }

            /// <summary>
            /// Assign a builder for the child PartitionProperties
            /// Note current builder (if any) is discarded.
            /// </summary>
            public void SetPartitionPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2PartitionProperty
            {
                this.partitionProperties.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get the Member slot of the optional node PartitionProperties.
            /// Use this method to get a covariant (read and write) slot of the optional node PartitionProperties.
            /// Throws <see cref="System.ArgumentNullException"/> if not OverrideOrPresent.
            /// </summary>
            public MemberProxy<Db2PartitionProperty> GetPartitionPropertiesSlot()
            {
                return CreateMemberProxy<Builder, Db2PartitionProperty>(this, b => ref b.partitionProperties);
            }

            /// <summary>
            /// Return the constructed Db2AlterTableAddPartition.
            /// </summary>
            protected override Db2AlterTableAddPartition BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The builder state is merged into a copy of the origin. A child builder, when
                    // present, takes priority over a directly set value. Without one, the stored
                    // value is used, and a null value wraps into an empty Option.
                    return this.Origin.Copy(
                        Option.New(this.partitionName.Builder?.Build() ?? this.partitionName.Value),
                        this.boundarySpec.GetValue(),
                        Option.New(this.partitionProperties.Builder?.Build() ?? this.partitionProperties.Value),
						this.CopyTrackerToken
                        );
                }
                else
                {
                    // With no origin the node is emitted from the members alone. The emit call
                    // supplies the keywords itself and receives the builder's comments. A missing
                    // BoundarySpec surfaces as an ArgumentNullException, which is rethrown as a
                    // missing-member error.
                    try { return Db2Emit.Instance.AlterTableAddPartition(this.boundarySpec.GetValue(), this.partitionName.Builder?.Build() ?? this.partitionName.Value, this.partitionProperties.Builder?.Build() ?? this.partitionProperties.Value, this.Comments); }
                    catch (ArgumentNullException exc){throw GetMissingMemberException(exc);}
                }
            }
        }
        #endregion
    }
}
