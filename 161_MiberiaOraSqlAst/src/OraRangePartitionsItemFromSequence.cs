/*
 * Defines an immutable syntax-tree node for one range partition item: a required keyword, an
 * optional name, a required range values clause and two optional trailing parts. The public
 * constructors check the two required members before assigning anything, while the `__filler` and
 * location constructors assign without checks. `GetSlot`, the serializer and the builder all visit
 * the five members in the same fixed order: keyword, name, values clause, description, external
 * properties. New instances come from `OraEmit.Instance`, either through `Copy` and `Replace` on
 * an existing node or through `Builder.BuildImpl`.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node whose children are read positionally through `GetSlot`/`SlotCount`, so the member order
    /// here is part of its contract with the serializer and builders.
    /// </summary>
    public class OraRangePartitionsItemFromSequence : OraCompound
    {
        /// <summary>
        /// Required; never null on a node built through the validating constructors.
        /// </summary>
        public readonly OraKeyword Partition;
        /// <summary>
        /// Optional name; an `Option` without a value means the item has no name.
        /// </summary>
        public readonly Option<SqlName> PartitionName;
        /// <summary>
        /// Required; null is rejected by `MemberValidation` and by the builder setter.
        /// </summary>
        public readonly OraRangeValuesClause RangeValuesClause;
        public readonly Option<OraTablePartitionDescription> TablePartitionDescription;
        public readonly Option<OraExternalDataProps> ExternalParSubpartDataProps;
        public const string NodeName = "RangePartitionsItemFromSequence";
        /// <summary>
        /// Filled on first read of `Factory` and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through `Serializer.Key`.
        /// </summary>
        const long uniqueKey = 639276723778871134L;
        /// <summary>
        /// `MemberValidation` runs inside the argument list, so it throws before any base
        /// constructor runs. It either throws or returns true, so the ternary always passes
        /// `partition` on. The trailing 0 only selects the non-validating overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraRangePartitionsItemFromSequence(OraKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDescription, Option<OraExternalDataProps> externalParSubpartDataProps) : 
        this(MemberValidation(partition, rangeValuesClause) ? partition : null, partitionName, rangeValuesClause, tablePartitionDescription, externalParSubpartDataProps, 0)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        static bool MemberValidation(OraKeyword partition, OraRangeValuesClause rangeValuesClause)
        {
            // Checked in order, so when both required members are null the exception names
            // `Partition`.
            var argumentName =
            partition == null ? "Partition" :
            rangeValuesClause == null ? "RangeValuesClause" :
            null;
            // The parameter name in the exception is the member name (for example
            // "RangeValuesClause"), not the constructor parameter's name.
            if (argumentName != null) throw new global::System.ArgumentNullException(argumentName, $"{nameof(OraRangePartitionsItemFromSequence)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns members without null checks; the validating constructor and
        /// `Serializer.CreateObject` both end here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraRangePartitionsItemFromSequence(OraKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDescription, Option<OraExternalDataProps> externalParSubpartDataProps, int __filler) : 
        base(0)
        {
            Partition = partition;
            PartitionName = partitionName;
            RangeValuesClause = rangeValuesClause;
            TablePartitionDescription = tablePartitionDescription;
            ExternalParSubpartDataProps = externalParSubpartDataProps;
        }
        /// <summary>
        /// Same validation trick as the first constructor, but also carries source location into
        /// the base node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraRangePartitionsItemFromSequence(OraKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDescription, Option<OraExternalDataProps> externalParSubpartDataProps, ref LocationInfo locationInfo) : 
        this(ref locationInfo, MemberValidation(partition, rangeValuesClause) ? partition : null, partitionName, rangeValuesClause, tablePartitionDescription, externalParSubpartDataProps)
        {
        }
        /// <summary>
        /// Passes `false` as the error flag, so a node built with location here is a normal node,
        /// not an error node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraRangePartitionsItemFromSequence(ref LocationInfo locationInfo, OraKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDescription, Option<OraExternalDataProps> externalParSubpartDataProps) : 
        base(ref locationInfo, false)
        {
            Partition = partition;
            PartitionName = partitionName;
            RangeValuesClause = rangeValuesClause;
            TablePartitionDescription = tablePartitionDescription;
            ExternalParSubpartDataProps = externalParSubpartDataProps;
        }
        /// <summary>
        /// Leaves every member at its default, with the error flag taken from the caller.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraRangePartitionsItemFromSequence(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Used by `NodeFactory` to make an error node from raw text; all five members keep their
        /// defaults.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraRangePartitionsItemFromSequence(Sequence<PlainAtom> text) : 
        base(text)
        {
        }
        /// <summary>
        /// Used by `NodeFactory` for an error node at a location; the members stay unset, so
        /// `Partition` and `RangeValuesClause` are null here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraRangePartitionsItemFromSequence(ref LocationInfo locationInfo) : 
        base(ref locationInfo, isError: true)
        {
        }
        /// <summary>
        /// Builds the node from a single atom through the base class; no members are assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraRangePartitionsItemFromSequence(PlainAtom node) :
        base(node)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType { get => OraConstants.RangePartitionsItemFromSequence; }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index must lie in 0..4. Required members fill the slot directly, optional ones
            // through `Option.Fill`. The order must match `SlotCount` and the serializer.
            switch (index)
            {
                case 0:
                    return slot.Fill(Partition);
                case 1:
                    return PartitionName.Fill(ref slot);
                case 2:
                    return slot.Fill(RangeValuesClause);
                case 3:
                    return TablePartitionDescription.Fill(ref slot);
                case 4:
                    return ExternalParSubpartDataProps.Fill(ref slot);
                default:
                    // Any index outside 0..4 ends here.
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in `GetSlot`.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get => 5; }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<OraRangePartitionsItemFromSequence, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        /// <summary>
        /// `Partition` is always taken from this node and cannot be replaced. A nullable `Option?`
        /// left null keeps the current value, while passing an `Option` with no value clears that
        /// member. A null `rangeValuesClause` keeps the current clause, so the required clause
        /// cannot be removed this way.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OraRangePartitionsItemFromSequence Copy(Option<SqlName>? partitionName = null, OraRangeValuesClause rangeValuesClause = null, Option<OraTablePartitionDescription>? tablePartitionDescription = null, Option<OraExternalDataProps>? externalParSubpartDataProps = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateRangePartitionsItemFromSequence(Partition, partitionName.HasValue ? partitionName.Value : PartitionName, rangeValuesClause ?? RangeValuesClause, tablePartitionDescription.HasValue ? tablePartitionDescription.Value : TablePartitionDescription, externalParSubpartDataProps.HasValue ? externalParSubpartDataProps.Value : ExternalParSubpartDataProps);
            // Links the new node to this one through the given token source before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Each member, optional ones included, goes through `ctx.Apply`, and a fresh node is
        /// always built from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateRangePartitionsItemFromSequence(ctx.Apply(Partition), ctx.Apply(PartitionName), ctx.Apply(RangeValuesClause), ctx.Apply(TablePartitionDescription), ctx.Apply(ExternalParSubpartDataProps));
        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery behind `Factory`.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        class NodeFactory : Factory<OraRangePartitionsItemFromSequence, Builder>
        {
            protected override OraRangePartitionsItemFromSequence CreateErrorNode(ref LocationInfo location) => new OraRangePartitionsItemFromSequence(ref location);
            protected override OraRangePartitionsItemFromSequence CreateErrorNode(Sequence<PlainAtom> text) => new OraRangePartitionsItemFromSequence(text);
            public override Builder CreateBuilder(OraRangePartitionsItemFromSequence node) => new Builder(node);
        }
        /// <summary>
        /// Exported through MEF as a serializer delegate, so it is found by composition rather than
        /// by a direct reference.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraRangePartitionsItemFromSequence>
        {
            public override long Key { get => uniqueKey; }
            /// <summary>
            /// Writes in slot order; `CreateObject` reads back in the same order, so the two
            /// methods must be changed together.
            /// </summary>
            protected override void WriteChildren(OraRangePartitionsItemFromSequence node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                node.PartitionName.Serialize(ctx);
                ctx.Write(node.RangeValuesClause);
                node.TablePartitionDescription.Serialize(ctx);
                node.ExternalParSubpartDataProps.Serialize(ctx);
            }
            /// <summary>
            /// Uses the non-validating `__filler` constructor, so null members in the stream are
            /// not rejected here.
            /// </summary>
            protected override OraRangePartitionsItemFromSequence CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) =>
            new OraRangePartitionsItemFromSequence((OraKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraRangeValuesClause)ctx.Read(), Option<OraTablePartitionDescription>.Read(ctx), Option<OraExternalDataProps>.Read(ctx), 0);
        }
        /// <summary>
        /// Mutable counterpart of the node. It has no field for `Partition`; when built from an
        /// origin, the origin's keyword is kept through `Copy`.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<OraRangePartitionsItemFromSequence>
        {
            Member<SqlName> partitionName;
            Member<OraRangeValuesClause> rangeValuesClause;
            Member<OraTablePartitionDescription> tablePartitionDescription;
            Member<OraExternalDataProps> externalParSubpartDataProps;
            /// <summary>
            /// Copies the origin's members. Optional ones are copied only when present, so absent
            /// ones stay unset in the builder.
            /// </summary>
            public Builder(OraRangePartitionsItemFromSequence origin = null) :
            base(origin)
            {
                if (origin != null)
                {
                    if (origin.PartitionName.HasValue) partitionName.Value = origin.PartitionName.Value;
                    rangeValuesClause.Value = origin.RangeValuesClause;
                    if (origin.TablePartitionDescription.HasValue) tablePartitionDescription.Value = origin.TablePartitionDescription.Value;
                    if (origin.ExternalParSubpartDataProps.HasValue) externalParSubpartDataProps.Value = origin.ExternalParSubpartDataProps.Value;
                }
            }
            public override int TypeId { get => OraConstants.RangePartitionsItemFromSequence; }
            /// <summary>
            /// Unlike `RangeValuesClause`, this setter accepts null.
            /// </summary>
            public SqlName PartitionName { get => partitionName.Value; set => partitionName.SetValue(value, this); }
            /// <summary>
            /// Returns a nested builder for the name, which `BuildImpl` later prefers over a plain
            /// value.
            /// </summary>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref partitionName);
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => partitionName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetPartitionNameSlot() => CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.partitionName);
            /// <summary>
            /// Null is refused at once, so the required clause cannot be cleared through the
            /// builder.
            /// </summary>
            public OraRangeValuesClause RangeValuesClause { get => rangeValuesClause.Value; set => rangeValuesClause.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(RangeValuesClause)} value can't be null."), this); }
            public TBuilder GetRangeValuesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRangeValuesClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref rangeValuesClause);
            public OraRangeValuesClause.Builder GetRangeValuesClauseBuilder() => GetRangeValuesClauseBuilder<OraRangeValuesClause, OraRangeValuesClause.Builder>(OraRangeValuesClause.Factory);
            public void SetRangeValuesClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRangeValuesClause => rangeValuesClause.SetBuilder(builder, this);
            public MemberProxy<OraRangeValuesClause> GetRangeValuesClauseSlot() => CreateMemberProxy<Builder, OraRangeValuesClause>(this, builder => ref builder.rangeValuesClause);
            /// <summary>
            /// Optional member; null is accepted.
            /// </summary>
            public OraTablePartitionDescription TablePartitionDescription { get => tablePartitionDescription.Value; set => tablePartitionDescription.SetValue(value, this); }
            public TBuilder GetTablePartitionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTablePartitionDescription where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref tablePartitionDescription);
            public OraTablePartitionDescription.Builder GetTablePartitionDescriptionBuilder() => GetTablePartitionDescriptionBuilder<OraTablePartitionDescription, OraTablePartitionDescription.Builder>(OraTablePartitionDescription.Factory);
            public void SetTablePartitionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTablePartitionDescription => tablePartitionDescription.SetBuilder(builder, this);
            public MemberProxy<OraTablePartitionDescription> GetTablePartitionDescriptionSlot() => CreateMemberProxy<Builder, OraTablePartitionDescription>(this, builder => ref builder.tablePartitionDescription);
            /// <summary>
            /// Optional member; null is accepted, and it has no parameterless builder getter like
            /// the description and values clause do.
            /// </summary>
            public OraExternalDataProps ExternalParSubpartDataProps { get => externalParSubpartDataProps.Value; set => externalParSubpartDataProps.SetValue(value, this); }
            public TBuilder GetExternalParSubpartDataPropsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraExternalDataProps where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref externalParSubpartDataProps);
            public void SetExternalParSubpartDataPropsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraExternalDataProps => externalParSubpartDataProps.SetBuilder(builder, this);
            public MemberProxy<OraExternalDataProps> GetExternalParSubpartDataPropsSlot() => CreateMemberProxy<Builder, OraExternalDataProps>(this, builder => ref builder.externalParSubpartDataProps);
            /// <summary>
            /// For each member, a nested builder, when one is set, is built and takes precedence
            /// over the plain value.
            /// </summary>
            protected override OraRangePartitionsItemFromSequence BuildImpl()
            {
                // With an origin, the node is produced through `Copy`, which keeps the origin's
                // `Partition` keyword and tracks the copy with `CopyTrackerToken`.
                if (Origin != null)
                {
                    return Origin.Copy(Option.New(partitionName.Builder?.Build() ?? partitionName.Value), rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value, Option.New(tablePartitionDescription.Builder?.Build() ?? tablePartitionDescription.Value), Option.New(externalParSubpartDataProps.Builder?.Build() ?? externalParSubpartDataProps.Value), trackerTokenSource: CopyTrackerToken);
                }
                // Without an origin, the emitter builds the node from the builder's members and
                // its `Comments`.
                try
                {
                    return OraEmit.Instance.RangePartitionsItemFromSequence(partitionName.Builder?.Build() ?? partitionName.Value, rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value, tablePartitionDescription.Builder?.Build() ?? tablePartitionDescription.Value, externalParSubpartDataProps.Builder?.Build() ?? externalParSubpartDataProps.Value, Comments);
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // An `ArgumentNullException` from a missing required member, such as an unset
                    // range values clause, is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
