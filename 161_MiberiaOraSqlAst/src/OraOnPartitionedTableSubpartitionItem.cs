/*
 * Represents a subpartition item as an immutable syntax-tree node with three members: a
 * Subpartition keyword, an optional Ident and a PartitionDescription. The internal constructors
 * reject a null Subpartition or PartitionDescription before any field is set, while the serializer
 * rebuilds nodes through an unvalidated protected constructor. GetSlot, the serializer and Replace
 * all walk the members in the same order: Subpartition, Ident, PartitionDescription. The nested
 * Builder edits only Ident and PartitionDescription, and either copies its origin node through
 * Copy, which keeps the origin's Subpartition, or asks OraEmit for a new node. A NodeFactory,
 * created on first use, supplies error nodes and builders.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Only the Subpartition keyword is declared here; Ident and PartitionDescription come from the
    /// base class and are passed to its constructors.
    /// </summary>
    public class OraOnPartitionedTableSubpartitionItem:OraOnPartitionedTableItem
    {
        [FirstAttribute]
        public readonly OraKeyword Subpartition;

        public const string NodeName = "OnPartitionedTableSubpartitionItem";
        /// <summary>
        /// Validation runs inside the constructor-chain argument, so a null member throws before
        /// the base constructor or any field assignment runs; when MemberValidation returns, it
        /// returns true, so the ternary always passes subpartition through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableSubpartitionItem(OraKeyword subpartition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription)
            : this(MemberValidation(subpartition, partitionDescription) ? subpartition : default, ident, partitionDescription, 0)
        {
        }

        /// <summary>
        /// Members are checked in order and only the first null is reported: with both subpartition
        /// and partitionDescription null, the exception names Subpartition. Ident is an Option and
        /// is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword subpartition, OraOnPartitionedTableItemDescription partitionDescription) 
        {
            var parameter =
                subpartition is null ? nameof(Subpartition) :
                partitionDescription is null ? nameof(PartitionDescription) :
                null;

            if (parameter is not null) {
                throw new System.ArgumentNullException(parameter, $"{nameof(OraOnPartitionedTableSubpartitionItem)} must not contain null members.");
            }

            return true;
        }


        /// <summary>
        /// The unused int parameter only gives this unvalidated constructor a signature distinct
        /// from the validating internal one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableSubpartitionItem(OraKeyword subpartition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription, int __filler) :base(ident, partitionDescription, default)
        {
            this.Subpartition = subpartition;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, then forwards to the protected
        /// constructor that takes locationInfo first, which keeps the two signatures apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableSubpartitionItem(OraKeyword subpartition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription, ref LocationInfo locationInfo) :this(ref locationInfo, MemberValidation(subpartition, partitionDescription) ? subpartition : default, ident, partitionDescription)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableSubpartitionItem(ref LocationInfo locationInfo, OraKeyword subpartition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription) :base(ref locationInfo, ident, partitionDescription)
        {
            this.Subpartition = subpartition;
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableSubpartitionItem(ref LocationInfo locationInfo, bool isError) :base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOnPartitionedTableSubpartitionItem(Sequence<PlainAtom> text) :base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError as true to the base, and
        /// NodeFactory.CreateErrorNode uses it together with the text-based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnPartitionedTableSubpartitionItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableSubpartitionItem(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.OnPartitionedTableSubpartitionItem;
            }
        }

        /// <summary>
        /// Slot indices follow the member order that the serializer and Replace also use, and Ident
        /// fills through its Option. Any index outside 0 to 2, for example 3, throws, so SlotCount
        /// must stay 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Subpartition);
                case 1: return this.Ident.Fill(ref slot);
                case 2: return slot.Fill(this.PartitionDescription);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Set on the first access of Factory and reused afterwards.
        /// </summary>
        static Factory<OraOnPartitionedTableSubpartitionItem, OraOnPartitionedTableSubpartitionItem.Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraOnPartitionedTableSubpartitionItem, OraOnPartitionedTableSubpartitionItem.Builder> Factory { get {return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraOnPartitionedTableSubpartitionItem, OraOnPartitionedTableSubpartitionItem.Builder>
        {
            protected override OraOnPartitionedTableSubpartitionItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraOnPartitionedTableSubpartitionItem(ref location);
            }

            protected override OraOnPartitionedTableSubpartitionItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOnPartitionedTableSubpartitionItem(text);
            }

            public override OraOnPartitionedTableSubpartitionItem.Builder CreateBuilder(OraOnPartitionedTableSubpartitionItem node)
            {
                return new OraOnPartitionedTableSubpartitionItem.Builder(node);
            }
        }
        const long uniqueKey = 639276723779922253L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnPartitionedTableSubpartitionItem>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject (Subpartition, Ident,
            /// PartitionDescription), because CreateObject casts each value by position.
            /// </summary>
            protected override void WriteChildren(OraOnPartitionedTableSubpartitionItem node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Subpartition);
                node.Ident.Serialize(ctx);
                ctx.Write<OraOnPartitionedTableItemDescription>(node.PartitionDescription);
            }

            /// <summary>
            /// Uses the unvalidated filler constructor, so deserialized members get no null check
            /// here.
            /// </summary>
            protected override OraOnPartitionedTableSubpartitionItem CreateObject(SerializerContext ctx)
            {
                return new OraOnPartitionedTableSubpartitionItem((OraKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraOnPartitionedTableItemDescription)ctx.Read(), 0);
            }
        }
        #region builder
        /// <summary>
        /// Holds only Ident and PartitionDescription, so Subpartition cannot be set through the
        /// builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnPartitionedTableSubpartitionItem>
        {
            Member<SqlName> ident;
            Member<OraOnPartitionedTableItemDescription> partitionDescription;

            public Builder(OraOnPartitionedTableSubpartitionItem origin = default) : base(origin)
            {
                // ident is assigned only when the origin's Option has a value; otherwise the
                // member keeps its initial state.
                if (origin != null)
                {
                    if (origin.Ident.HasValue)
                    {
                        this.ident.Value = origin.Ident.Value;
                    }

                    this.partitionDescription.Value = origin.PartitionDescription;
                }
            }

            public override int TypeId { get { return OraConstants.OnPartitionedTableSubpartitionItem; } }

            public SqlName Ident { get { return this.ident.Value; } set { this.ident.SetValue(value, this); } }

            public TBuilder GetIdentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.ident);
            }

            public void SetIdentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.ident.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetIdentSlot() {
                return CreateMemberProxy(this, static builder => ref builder.ident);
            }

            /// <summary>
            /// Null is rejected at assignment, unlike the Ident setter, which has no null check.
            /// </summary>
            public OraOnPartitionedTableItemDescription PartitionDescription { get { return this.partitionDescription.Value; } set { this.partitionDescription.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(PartitionDescription)} value can't be null."), this); } }

            public TBuilder GetPartitionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOnPartitionedTableItemDescription where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.partitionDescription);
            }

            public OraOnPartitionedTableItemDescription.Builder GetPartitionDescriptionBuilder() {
                return this.GetPartitionDescriptionBuilder<OraOnPartitionedTableItemDescription, OraOnPartitionedTableItemDescription.Builder>(OraOnPartitionedTableItemDescription.Factory);
            }

            public void SetPartitionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOnPartitionedTableItemDescription {
                this.partitionDescription.SetBuilder(builder, this);
            }

            public MemberProxy<OraOnPartitionedTableItemDescription> GetPartitionDescriptionSlot() {
                return CreateMemberProxy(this, static builder => ref builder.partitionDescription);
            }

            /// <summary>
            /// With an origin, each member prefers its nested builder's result over its stored
            /// value. Ident is always wrapped by Option.New, so Copy replaces the origin's Ident
            /// instead of keeping it, while Subpartition is kept from the origin.
            /// </summary>
            protected override OraOnPartitionedTableSubpartitionItem BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(Option.New(this.ident.Builder?.Build() ?? this.ident.Value), this.partitionDescription.Builder?.Build() ?? this.partitionDescription.Value, this.CopyTrackerToken);
                }

                // Without an origin, OraEmit gets Ident, PartitionDescription and the builder's
                // Comments; an ArgumentNullException for a missing member is turned into the
                // builder's missing-member exception.
                try {
                    return OraEmit.Instance.OnPartitionedTableSubpartitionItem((this.ident.Builder?.Build() ?? this.ident.Value), this.partitionDescription.Builder?.Build() ?? this.partitionDescription.Value, this.Comments);
                }
                catch (System.ArgumentNullException missingMemberException) {
                    throw this.GetMissingMemberException(missingMemberException);
                }
            }
        }
        #endregion
        /// <summary>
        /// Lets base-class code that copies an OraOnPartitionedTableItem get this subtype back by
        /// forwarding to the typed Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraOnPartitionedTableItem CopyOnPartitionedTableItem(Option<SqlName>? ident, OraOnPartitionedTableItemDescription partitionDescription, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(ident, partitionDescription, trackerTokenSource);
        }

        /// <summary>
        /// A null ident Nullable keeps the current Ident, while any supplied Option replaces it; a
        /// null partitionDescription keeps the current one, so Copy() with no arguments reproduces
        /// all three members. Subpartition always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPartitionedTableSubpartitionItem Copy(Option<SqlName>? ident = default, OraOnPartitionedTableItemDescription partitionDescription = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateOnPartitionedTableSubpartitionItem(this.Subpartition, ident.HasValue ? ident.Value : this.Ident, partitionDescription ?? this.PartitionDescription);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to each member in slot order and builds a new node from the results.
            return OraEmit.Instance.CreateOnPartitionedTableSubpartitionItem(ctx.Apply(this.Subpartition), ctx.Apply(this.Ident), ctx.Apply(this.PartitionDescription));
        }
    }
}
