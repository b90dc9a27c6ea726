/*
 * Represents one list-partition entry of a partitioned table as an immutable syntax-tree node: a
 * partition keyword, an optional name, a required list-values clause, an optional partition
 * description and optional external data properties. The internal constructors check the two
 * required members and then chain to protected constructors that only assign fields. Serialization
 * and error recovery call the protected or error constructors directly. GetSlot, the Serializer
 * and Replace all walk the five members in the same declared order. The nested Builder collects
 * member values or nested builders, then makes a node by copying its origin node or, when it has
 * none, through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Slots 0 to 4 map to the five fields below in declaration order; Partition and
    /// ListValuesClause are required, and the other three are wrapped in Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
public class OraListPartitionItem : OraCompound
    {
        /// <summary>
        /// Required. Copy has no parameter for it, so copies, including those a Builder with an
        /// origin makes, keep the origin's keyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;
        public readonly Option<Miberia.AnsiSql.AST.SqlName> PartitionName;
        public readonly OraListValuesClause ListValuesClause;
        public readonly Option<OraTablePartitionDescription> PartitionDescription;
        public readonly Option<OraExternalDataProps> DataProps;

        #region Factory
        
        public const string NodeName = "ListPartitionItem";


        #endregion

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null Partition or ListValuesClause
        /// throws before any field is set; the ternary only passes partition through once
        /// validation has returned true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListPartitionItem(
            Miberia.AnsiSql.AST.SqlKeyword partition,
            Option<Miberia.AnsiSql.AST.SqlName> partitionName,
            OraListValuesClause listValuesClause,
            Option<OraTablePartitionDescription> partitionDescription,
            Option<OraExternalDataProps> dataProps
        )
          : this(
              MemberValidation(partition, listValuesClause) ? partition : null,
              partitionName,
              listValuesClause,
              partitionDescription,
              dataProps,
              0
            )
        {
        }
        
        /// <summary>
        /// Reports the first null required member, checking Partition before ListValuesClause, so
        /// with both null the exception names "Partition", and with only the clause null it names
        /// "ListValuesClause". Optional members are not checked. It returns true so it can sit
        /// inside a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword partition,
            OraListValuesClause listValuesClause
        ){
            string failedArg = partition == null ? "Partition" :
                        listValuesClause == null ? "ListValuesClause" :
                        null;
            if( failedArg != null ) {
                throw new ArgumentNullException(failedArg, "OraListPartitionItem must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns members without validation; the trailing int only gives this overload a
        /// signature distinct from the validating internal constructor and is otherwise unused. The
        /// Serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraListPartitionItem(
            Miberia.AnsiSql.AST.SqlKeyword partition,
            Option<Miberia.AnsiSql.AST.SqlName> partitionName,
            OraListValuesClause listValuesClause,
            Option<OraTablePartitionDescription> partitionDescription,
            Option<OraExternalDataProps> dataProps,
            int __filler
        )
          : base(0)
        {
            Partition = partition;
            PartitionName = partitionName;
            ListValuesClause = listValuesClause;
            PartitionDescription = partitionDescription;
            DataProps = dataProps;
        }

        /// <summary>
        /// Same validation as the constructor without location, then chains to the protected
        /// location-aware constructor, which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListPartitionItem(
            Miberia.AnsiSql.AST.SqlKeyword partition,
            Option<Miberia.AnsiSql.AST.SqlName> partitionName,
            OraListValuesClause listValuesClause,
            Option<OraTablePartitionDescription> partitionDescription,
            Option<OraExternalDataProps> dataProps,
            ref LocationInfo locationInfo
        )
        : this(
            ref locationInfo,
            MemberValidation(partition, listValuesClause) ? partition : null,
            partitionName,
            listValuesClause,
            partitionDescription,
            dataProps
            )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraListPartitionItem(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword partition,
            Option<Miberia.AnsiSql.AST.SqlName> partitionName,
            OraListValuesClause listValuesClause,
            Option<OraTablePartitionDescription> partitionDescription,
            Option<OraExternalDataProps> dataProps
        )
          : base(ref locationInfo, false)
        {
            Partition = partition;
            PartitionName = partitionName;
            ListValuesClause = listValuesClause;
            PartitionDescription = partitionDescription;
            DataProps = dataProps;
        }

        /// <summary>
        /// For derived error nodes: members stay at their default values and isError goes to the
        /// base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraListPartitionItem(
            ref LocationInfo locationInfo,
            bool isError
        )
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, used by NodeFactory.CreateErrorNode; every member keeps
        /// its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraListPartitionItem(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the base error flag, and all members keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraListPartitionItem(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraListPartitionItem(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ListPartitionItem;

        /// <summary>
        /// Maps a slot index to a member in declaration order; optional members fill through their
        /// Option. Any index outside 0 to 4 throws ArgumentException, so SlotCount and these cases
        /// must change together if members are added or removed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                
                case 0:
                    return slot.Fill(Partition);
                
                case 1:
                    return PartitionName.Fill(ref slot);
                
                case 2:
                    return slot.Fill(ListValuesClause);
                
                case 3:
                    return PartitionDescription.Fill(ref slot);
                
                case 4:
                    return DataProps.Fill(ref slot);
                
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #region NodeFactory

        /// <summary>
        /// Created on first access and cached in the static field below; it makes error nodes and
        /// Builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraListPartitionItem, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument means keep the current member, so a copy cannot clear ListValuesClause,
        /// and an optional member is replaced only when a non-null Option is passed. Partition is
        /// always carried over. For example, Copy(dataProps: someOption) keeps the name, clause and
        /// description and swaps only DataProps. The new node comes from OraEmit and is then
        /// registered through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraListPartitionItem Copy(
            Option<Miberia.AnsiSql.AST.SqlName>? partitionName = null,
            OraListValuesClause listValuesClause = null,
            Option<OraTablePartitionDescription>? partitionDescription = null,
            Option<OraExternalDataProps>? dataProps = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            OraListPartitionItem copy = OraEmit.Instance.CreateListPartitionItem(
                Partition,
                partitionName ?? PartitionName,
                listValuesClause ?? ListValuesClause,
                partitionDescription ?? PartitionDescription,
                dataProps ?? DataProps
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run over every member, Partition included; unlike Copy
        /// it does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateListPartitionItem(
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Partition),
                ctx.Apply<Miberia.AnsiSql.AST.SqlName>(PartitionName),
                ctx.Apply<OraListValuesClause>(ListValuesClause),
                ctx.Apply<OraTablePartitionDescription>(PartitionDescription),
                ctx.Apply<OraExternalDataProps>(DataProps)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraListPartitionItem, Builder>
        {
            protected override OraListPartitionItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraListPartitionItem(ref location);
            }

            protected override OraListPartitionItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraListPartitionItem(text);
            }

            public override Builder CreateBuilder(OraListPartitionItem node)
            {
                return new Builder(node);
            }
        }
        
        private static NodeFactory factory = null;
        #endregion

        #region Serialization
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraListPartitionItem>
        {

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes members in declaration order; CreateObject reads them back in the same order,
            /// so the two must change together.
            /// </summary>
            protected override void WriteChildren(OraListPartitionItem node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                node.PartitionName.Serialize(ctx);
                ctx.Write(node.ListValuesClause);
                node.PartitionDescription.Serialize(ctx);
                node.DataProps.Serialize(ctx);
            }

            protected override OraListPartitionItem CreateObject(SerializerContext ctx)
            {
                // Reads in the order WriteChildren wrote and calls the protected constructor,
                // which skips MemberValidation.
                return new OraListPartitionItem((SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), (OraListValuesClause)ctx.Read(), Option<OraTablePartitionDescription>.Read(ctx), Option<OraExternalDataProps>.Read(ctx), 0);
            }
        }
        private const long uniqueKey = 639276723778832543;
        #endregion

        #region Builder
        /// <summary>
        /// Mutable counterpart of the node. Each member holds either a plain value or a nested
        /// builder, and at build time a nested builder, when present, wins over the value. The
        /// keyword has no member here: copies keep the origin's keyword, and
        /// OraEmit.ListPartitionItem receives none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraListPartitionItem>
        {
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> partitionName;
            private BaseBuilder.Member<OraListValuesClause> listValuesClause;
            private BaseBuilder.Member<OraTablePartitionDescription> partitionDescription;
            private BaseBuilder.Member<OraExternalDataProps> dataProps;

            /// <summary>
            /// Seeds members from origin; an optional member that origin lacks leaves the builder
            /// member unset.
            /// </summary>
            public Builder(OraListPartitionItem origin = null) : base(origin)
            {
                // The following code will be executed only if origin is not null
                if(origin != null) {
                    if (origin.PartitionName.HasValue) {
                        this.partitionName.Value = origin.PartitionName.Value;
                    }
                    this.listValuesClause.Value = origin.ListValuesClause;
                    if (origin.PartitionDescription.HasValue) {
                        this.partitionDescription.Value = origin.PartitionDescription.Value;
                    }
                    if (origin.DataProps.HasValue) {
                        this.dataProps.Value = origin.DataProps.Value;
                    }
                }
            }
            
            public override int TypeId => OraConstants.ListPartitionItem;
            
            /// <summary>
            /// The setter accepts null, unlike ListValuesClause, whose setter throws.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName PartitionName {
                get {
                    return partitionName.Value;
                }
                set {
                    this.partitionName.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Hands the member to the base builder's GetBuilder by ref, together with the factory
            /// used to make a nested builder of the requested type.
            /// </summary>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: Miberia.AnsiSql.AST.SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref partitionName);
            }

            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: Miberia.AnsiSql.AST.SqlName
            {
                this.partitionName.SetBuilder(builder, this);
            }
               
            /// <summary>
            /// The static ref-returning lambda lets the proxy reach this builder's field without
            /// capturing any state.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPartitionNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, static (builder) => ref builder.partitionName);
            }
            public OraListValuesClause ListValuesClause {
                get {
                    return listValuesClause.Value;
                }
                set {
                    // Rejects null, so this required member can be left unset but never set to
                    // null.
                    if(value == null) throw new ArgumentNullException("value", "ListValuesClause value can't be null.");
                    this.listValuesClause.SetValue(value, this);
                }
            }
            
            public TBuilder GetListValuesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraListValuesClause
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref listValuesClause);
            }

            /// <summary>
            /// Convenience overload that uses the default OraListValuesClause.Factory;
            /// PartitionName and DataProps have only the generic form.
            /// </summary>
            public OraListValuesClause.Builder GetListValuesClauseBuilder()
            {
                            return GetListValuesClauseBuilder<OraListValuesClause, OraListValuesClause.Builder>(OraListValuesClause.Factory);
            }
            
            public void SetListValuesClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: OraListValuesClause
            {
                this.listValuesClause.SetBuilder(builder, this);
            }
               
            public MemberProxy<OraListValuesClause> GetListValuesClauseSlot()
            {
                return CreateMemberProxy<Builder, OraListValuesClause>(this, static (builder) => ref builder.listValuesClause);
            }
            public OraTablePartitionDescription PartitionDescription {
                get {
                    return partitionDescription.Value;
                }
                set {
                    this.partitionDescription.SetValue(value, this);
                }
            }
            
            public TBuilder GetPartitionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraTablePartitionDescription
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref partitionDescription);
            }

            /// <summary>
            /// Convenience overload that uses the default OraTablePartitionDescription.Factory.
            /// </summary>
            public OraTablePartitionDescription.Builder GetPartitionDescriptionBuilder()
            {
                            return GetPartitionDescriptionBuilder<OraTablePartitionDescription, OraTablePartitionDescription.Builder>(OraTablePartitionDescription.Factory);
            }
            
            public void SetPartitionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: OraTablePartitionDescription
            {
                this.partitionDescription.SetBuilder(builder, this);
            }
               
            public MemberProxy<OraTablePartitionDescription> GetPartitionDescriptionSlot()
            {
                return CreateMemberProxy<Builder, OraTablePartitionDescription>(this, static (builder) => ref builder.partitionDescription);
            }
            public OraExternalDataProps DataProps {
                get {
                    return dataProps.Value;
                }
                set {
                    this.dataProps.SetValue(value, this);
                }
            }
            
            public TBuilder GetDataPropsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraExternalDataProps
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dataProps);
            }
            
            public void SetDataPropsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: OraExternalDataProps
            {
                this.dataProps.SetBuilder(builder, this);
            }
               
            public MemberProxy<OraExternalDataProps> GetDataPropsSlot()
            {
                return CreateMemberProxy<Builder, OraExternalDataProps>(this, static (builder) => ref builder.dataProps);
            }
            /// <summary>
            /// With an origin it builds through Origin.Copy. Each optional member is passed
            /// explicitly, so its value comes from this builder, which the constructor seeded from
            /// the origin, and the copy is tracked with the builder's token. Without an origin,
            /// OraEmit gets the clause first, then the optional members and the builder's Comments.
            /// </summary>
            protected override OraListPartitionItem BuildImpl()
            {
                if(Origin != null) {
                    return Origin.Copy(

                        Option.New<Miberia.AnsiSql.AST.SqlName>(this.partitionName.Builder?.Build() ?? this.partitionName.Value),
                         this.listValuesClause.GetValue(),
                        Option.New<OraTablePartitionDescription>(this.partitionDescription.Builder?.Build() ?? this.partitionDescription.Value),
                        Option.New<OraExternalDataProps>(this.dataProps.Builder?.Build() ?? this.dataProps.Value),
                        base.CopyTrackerToken
                        );
                }

                // Only this path turns an ArgumentNullException from OraEmit into the exception
                // made by GetMissingMemberException; on the origin path such an exception passes
                // through unchanged.
                try {
                    return OraEmit.Instance.ListPartitionItem(

                        this.listValuesClause.GetValue(),
                        this.partitionName.Builder?.Build() ?? this.partitionName.Value,
                         this.partitionDescription.Builder?.Build() ?? this.partitionDescription.Value,
                         this.dataProps.Builder?.Build() ?? this.dataProps.Value,
                         this.Comments
                    );
                }
                catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
