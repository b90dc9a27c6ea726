/*
 * Defines an immutable syntax-tree node for an Oracle range partition description with five
 * children, kept in a fixed order: a keyword, an optional name, a required range values clause and
 * two optional parts. The public constructors check the two required members first and then chain
 * to a protected constructor that stores all five; other constructors build error nodes that hold
 * no members. GetSlot, the Serializer and the Builder all use the same child order, and the
 * Serializer reads nodes back through a constructor that skips the null check. Copy, Replace and
 * Builder.BuildImpl all create their new node through OraEmit.Instance rather than calling a
 * constructor.
 */
namespace Miberia.Ora.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class OraRangePartitionDesc : OraCompound {
        /// <summary>
        /// Required: MemberValidation rejects a null keyword before any field is assigned.
        /// </summary>
        public readonly SqlKeyword Partition;
        /// <summary>
        /// May hold no value; GetSlot and the Serializer go through the Option's own Fill and
        /// Serialize calls instead of handling it directly.
        /// </summary>
        public readonly Option<SqlName> PartitionName;
        /// <summary>
        /// Required, like Partition; the Builder's setter also rejects null for it.
        /// </summary>
        public readonly OraRangeValuesClause RangeValuesClause;
        public readonly Option<OraTablePartitionDescription> TablePartitionDesc;
        public readonly Option<OraPartitionDescOptions> RangePartitionDescOptions;
        public const string NodeName = "RangePartitionDesc";
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static OraRangePartitionDesc.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const Int64 uniqueKey = 639276723778847005;

        /// <summary>
        /// MemberValidation runs inside the chained argument list, so it throws before any field is
        /// set; it otherwise returns true, so the ternary always passes partition through, and the
        /// trailing default picks the Int32 filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRangePartitionDesc(SqlKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDesc, Option<OraPartitionDescOptions> rangePartitionDescOptions) :
                this(
                    MemberValidation(partition, rangeValuesClause) ? partition : default,
                    partitionName,
                    rangeValuesClause,
                    tablePartitionDesc,
                    rangePartitionDescOptions,
                    default
                ) { }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword partition, OraRangeValuesClause rangeValuesClause) {
            // Reports only the first null member in declaration order, so when both arguments are
            // null the exception names "Partition" and not "RangeValuesClause".
            var nullMember =
                    partition == default ? "Partition" :
                    rangeValuesClause == default ? "RangeValuesClause" :
                    default;
            if (nullMember != default)
                throw new ArgumentNullException(nullMember, "OraRangePartitionDesc must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler parameter only sets this overload apart from the internal one with the same
        /// first five parameters; its value is never read. No validation happens here, which lets
        /// Serializer.CreateObject pass deserialized members straight through with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangePartitionDesc(SqlKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDesc, Option<OraPartitionDescOptions> rangePartitionDescOptions, Int32 __filler):
                base(0) {
            Partition = partition;
            PartitionName = partitionName;
            RangeValuesClause = rangeValuesClause;
            TablePartitionDesc = tablePartitionDesc;
            RangePartitionDescOptions = rangePartitionDescOptions;
        }

        /// <summary>
        /// Same check-then-store pattern as the first constructor, but it also passes a source
        /// location through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRangePartitionDesc(SqlKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDesc, Option<OraPartitionDescOptions> rangePartitionDescOptions, ref LocationInfo locationInfo) :
                this(
                        ref locationInfo,
                        MemberValidation(partition, rangeValuesClause) ? partition : default,
                        partitionName,
                        rangeValuesClause,
                        tablePartitionDesc,
                        rangePartitionDescOptions
                    ) { }

        /// <summary>
        /// Passes false as the error flag, so a node built here counts as valid, unlike the flag of
        /// true in the location-only error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangePartitionDesc(ref LocationInfo locationInfo, SqlKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDesc, Option<OraPartitionDescOptions> rangePartitionDescOptions) : base(ref locationInfo, false) {
            Partition = partition;
            PartitionName = partitionName;
            RangeValuesClause = rangeValuesClause;
            TablePartitionDesc = tablePartitionDesc;
            RangePartitionDescOptions = rangePartitionDescOptions;
        }

        [ExcludeFromCodeCoverage]
        protected OraRangePartitionDesc(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; all five member fields keep
        /// their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRangePartitionDesc(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses it for error nodes at a location, with
        /// all members left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRangePartitionDesc(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraRangePartitionDesc(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => OraConstants.RangePartitionDesc;

        /// <summary>
        /// Maps child positions 0 to 4 in the same order as the Serializer. Required members are
        /// filled directly, while optional ones fill through their Option. Any other index,
        /// including negative ones, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Partition);
                case 1: return PartitionName.Fill(ref slot);
                case 2: return slot.Fill(RangeValuesClause);
                case 3: return TablePartitionDesc.Fill(ref slot);
                case 4: return RangePartitionDescOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles, or traversal would ask for an index that
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<OraRangePartitionDesc, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The nullable Option parameters separate "not given" (null, keep the current value) from
        /// a given Option, which may be empty and so clear the member. For example,
        /// Copy(partitionName: an Option with no value) drops the name and keeps the rest. A null
        /// rangeValuesClause keeps the current clause through ??. Partition cannot be changed here
        /// and is always carried over. The new node is registered with TrackCopy before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRangePartitionDesc Copy(Option<SqlName>? partitionName = default, OraRangeValuesClause rangeValuesClause = default, Option<OraTablePartitionDescription>? tablePartitionDesc = default, Option<OraPartitionDescOptions>? rangePartitionDescOptions = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            var ret = OraEmit.Instance.CreateRangePartitionDesc(Partition, partitionName.HasValue ? partitionName.Value : PartitionName, rangeValuesClause ?? RangeValuesClause, tablePartitionDesc.HasValue ? tablePartitionDesc.Value : TablePartitionDesc, rangePartitionDescOptions.HasValue ? rangePartitionDescOptions.Value : RangePartitionDescOptions);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Unlike Copy, this runs every member through the context, including the Partition
        /// keyword, and then rebuilds the node through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateRangePartitionDesc(ctx.Apply(Partition), ctx.Apply(PartitionName), ctx.Apply(RangeValuesClause), ctx.Apply(TablePartitionDesc), ctx.Apply(RangePartitionDescOptions));
        }

        /// <summary>
        /// Supplies error nodes through the two error constructors and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRangePartitionDesc, OraRangePartitionDesc.Builder> {
            protected override OraRangePartitionDesc CreateErrorNode(ref LocationInfo location) {
                return new OraRangePartitionDesc(ref location);
            }

            protected override OraRangePartitionDesc CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRangePartitionDesc(text);
            }

            public override OraRangePartitionDesc.Builder CreateBuilder(OraRangePartitionDesc node) {
                return new OraRangePartitionDesc.Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, which lets a composition container find
        /// it by its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRangePartitionDesc> {
            public override Int64 Key => OraRangePartitionDesc.uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly: keyword,
            /// name option, clause, then the two options.
            /// </summary>
            protected override void WriteChildren(OraRangePartitionDesc node, SerializerContext ctx) {
                ctx.Write(node.Partition);
                node.PartitionName.Serialize(ctx);
                ctx.Write(node.RangeValuesClause);
                node.TablePartitionDesc.Serialize(ctx);
                node.RangePartitionDescOptions.Serialize(ctx);
            }

            protected override OraRangePartitionDesc CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so a stream with a null keyword or clause produces
                // a node without raising the constructor's ArgumentNullException.
                return new OraRangePartitionDesc((SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraRangeValuesClause)ctx.Read(), Option<OraTablePartitionDescription>.Read(ctx), Option<OraPartitionDescOptions>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Holds a mutable member for every child except the Partition keyword. That keyword comes
        /// only from Origin, through Copy, and is not passed when building from scratch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRangePartitionDesc> {
            private Member<SqlName> partitionName;
            private Member<OraRangeValuesClause> rangeValuesClause;
            private Member<OraTablePartitionDescription> tablePartitionDesc;
            private Member<OraPartitionDescOptions> rangePartitionDescOptions;

            /// <summary>
            /// Optional members are copied only when the origin's Option has a value, so members
            /// the origin lacks stay unset in the builder.
            /// </summary>
            public Builder(OraRangePartitionDesc origin = default) : base(origin) {
                if (origin != default) {
                    if (origin.PartitionName.HasValue) partitionName.Value = origin.PartitionName.Value;
                    rangeValuesClause.Value = origin.RangeValuesClause;
                    if (origin.TablePartitionDesc.HasValue) tablePartitionDesc.Value = origin.TablePartitionDesc.Value;
                    if (origin.RangePartitionDescOptions.HasValue) rangePartitionDescOptions.Value = origin.RangePartitionDescOptions.Value;
                }
            }

            public override Int32 TypeId => OraConstants.RangePartitionDesc;

            public SqlName PartitionName {
                get { return partitionName.Value; }
                set { partitionName.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a child builder stored in the member. When BuildImpl runs, the result of a
            /// child builder's Build takes precedence over any value set through the property.
            /// </summary>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref partitionName); }
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { partitionName.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetPartitionNameSlot()
                    => CreateMemberProxy(this, x => ref x.partitionName);

            public OraRangeValuesClause RangeValuesClause {
                get { return rangeValuesClause.Value; }
                // Unlike the optional members, this setter rejects null right away rather than
                // waiting until BuildImpl.
                set { rangeValuesClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RangeValuesClause value can't be null."), this); }
            }

            public TBuilder GetRangeValuesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRangeValuesClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref rangeValuesClause); }
            public OraRangeValuesClause.Builder GetRangeValuesClauseBuilder() => GetRangeValuesClauseBuilder(OraRangeValuesClause.Factory);
            public void SetRangeValuesClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRangeValuesClause { rangeValuesClause.SetBuilder(builder, this); }
            public MemberProxy<OraRangeValuesClause> GetRangeValuesClauseSlot()
                    => CreateMemberProxy(this, x => ref x.rangeValuesClause);

            public OraTablePartitionDescription TablePartitionDesc {
                get { return tablePartitionDesc.Value; }
                set { tablePartitionDesc.SetValue(value, this); }
            }

            public TBuilder GetTablePartitionDescBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTablePartitionDescription where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref tablePartitionDesc); }
            public OraTablePartitionDescription.Builder GetTablePartitionDescBuilder() => GetTablePartitionDescBuilder(OraTablePartitionDescription.Factory);
            public void SetTablePartitionDescBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTablePartitionDescription { tablePartitionDesc.SetBuilder(builder, this); }
            public MemberProxy<OraTablePartitionDescription> GetTablePartitionDescSlot()
                    => CreateMemberProxy(this, x => ref x.tablePartitionDesc);

            public OraPartitionDescOptions RangePartitionDescOptions {
                get { return rangePartitionDescOptions.Value; }
                set { rangePartitionDescOptions.SetValue(value, this); }
            }

            public TBuilder GetRangePartitionDescOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitionDescOptions where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref rangePartitionDescOptions); }
            public OraPartitionDescOptions.Builder GetRangePartitionDescOptionsBuilder() => GetRangePartitionDescOptionsBuilder(OraPartitionDescOptions.Factory);
            public void SetRangePartitionDescOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPartitionDescOptions { rangePartitionDescOptions.SetBuilder(builder, this); }
            public MemberProxy<OraPartitionDescOptions> GetRangePartitionDescOptionsSlot()
                    => CreateMemberProxy(this, x => ref x.rangePartitionDescOptions);

            /// <summary>
            /// For every member, the child builder's result wins over the stored value. When the
            /// builder came from a node, it goes through Copy, which keeps the origin's keyword.
            /// Each optional member is wrapped with Option.New, so each one is passed as a given
            /// value and replaces the origin's value, not kept through a null argument.
            /// </summary>
            protected override OraRangePartitionDesc BuildImpl() {
                if (Origin != default)
                    return Origin.Copy(Option.New(partitionName.Builder?.Build() ?? partitionName.Value), rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value, Option.New(tablePartitionDesc.Builder?.Build() ?? tablePartitionDesc.Value), Option.New(rangePartitionDescOptions.Builder?.Build() ?? rangePartitionDescOptions.Value), CopyTrackerToken);

                // Without an origin, the node is created from the builder's members and Comments.
                // An ArgumentNullException raised during creation, for example when no range
                // values clause was ever set, is turned into the exception from
                // GetMissingMemberException.
                try {
                    return OraEmit.Instance.RangePartitionDesc(partitionName.Builder?.Build() ?? partitionName.Value, rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value, tablePartitionDesc.Builder?.Build() ?? tablePartitionDesc.Value, rangePartitionDescOptions.Builder?.Build() ?? rangePartitionDescOptions.Value, Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
