/*
 * Defines the immutable syntax-tree node for a WITH STORAGE LIFECYCLE POLICY table option: an
 * optional WITH keyword, three more keywords, a policy name, ON, and a column-name list. Generic
 * tree walkers reach the seven children by slot index, where the optional WITH fills its own slot.
 * Serializer writes the children in slot order and rebuilds them in the same order through the
 * protected constructor that takes a filler argument. Copy and Replace produce changed nodes
 * through SfEmit. The nested Builder edits only the WITH flag, the policy name and the column
 * list; its nullable flag lets a copy keep, add or drop WITH.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// All children are readonly; only With may be absent, the other six are expected to be
    /// present.
    /// </summary>
    public class SfWithStorageLifecyclePolicy : SfCompound, ISqlCreateTableOption
    {
        /// <summary>
        /// Held as an Option so the leading WITH keyword can be missing while the remaining clause
        /// stays intact.
        /// </summary>
        public readonly Option<SqlKeyword> With;
        public readonly SfKeyword Storage;
        public readonly SfKeyword Lifecycle;
        public readonly SqlKeyword Policy;
        public readonly SqlName PolicyName;
        public readonly SqlKeyword On;
        public readonly SqlColumnNameList ColumnNames;

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return SfConstants.WithStorageLifecyclePolicy; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                // The optional With fills the slot through the Option itself, because it may be
                // empty; every other index hands its child straight to slot.Fill. Index 6 is the
                // last, matching SlotCount of 7.
                case 0: return With.Fill(ref slot);
                case 1: return slot.Fill(Storage);
                case 2: return slot.Fill(Lifecycle);
                case 3: return slot.Fill(Policy);
                case 4: return slot.Fill(PolicyName);
                case 5: return slot.Fill(On);
                case 6: return slot.Fill(ColumnNames);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        public const String NodeName = "WithStorageLifecyclePolicy";

        /// <summary>
        /// Checks the six required children in declaration order and throws naming the first null
        /// one; for example, with Policy and On both null it names "Policy". With is not checked
        /// because absence is a valid Option state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ddl", Justification = "There is no better word than 'ddl'")]
        private static Boolean MemberValidation(
            SfKeyword storage,
            SfKeyword lifecycle,
            SqlKeyword policy,
            SqlName policyName,
            SqlKeyword on,
            SqlColumnNameList columnNames)
        {
            var paramName =
                storage == null ? "Storage" :
                lifecycle == null ? "Lifecycle" :
                policy == null ? "Policy" :
                policyName == null ? "PolicyName" :
                on == null ? "On" :
                columnNames == null ? "ColumnNames" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "SfWithStorageLifecyclePolicy must not contain null members.");

            return true;
        }

        /// <summary>
        /// Chains to the protected constructor that stores the arguments as given; the trailing 0
        /// only selects that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithStorageLifecyclePolicy(Option<SqlKeyword> with, SfKeyword storage, SfKeyword lifecycle, SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames) : this(with, storage, lifecycle, policy, policyName, on, columnNames, 0) { }

        /// <summary>
        /// Stores the same children and passes the source location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithStorageLifecyclePolicy(Option<SqlKeyword> with, SfKeyword storage, SfKeyword lifecycle, SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames, ref LocationInfo locationInfo) : this(ref locationInfo, with, storage, lifecycle, policy, policyName, on, columnNames) { }

        [ExcludeFromCodeCoverage]
        protected SfWithStorageLifecyclePolicy(
            Option<SqlKeyword> with,
            SfKeyword storage,
            SfKeyword lifecycle,
            SqlKeyword policy,
            SqlName policyName,
            SqlKeyword on,
            SqlColumnNameList columnNames,
            int __filler)
            : base(0)
        {
            this.With = with;
            this.Storage = storage;
            this.Lifecycle = lifecycle;
            this.Policy = policy;
            this.PolicyName = policyName;
            this.On = on;
            this.ColumnNames = columnNames;
        }

        [ExcludeFromCodeCoverage]
        protected SfWithStorageLifecyclePolicy(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> with,
            SfKeyword storage,
            SfKeyword lifecycle,
            SqlKeyword policy,
            SqlName policyName,
            SqlKeyword on,
            SqlColumnNameList columnNames)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.Storage = storage;
            this.Lifecycle = lifecycle;
            this.Policy = policy;
            this.PolicyName = policyName;
            this.On = on;
            this.ColumnNames = columnNames;
        }

        /// <summary>
        /// The error-node constructors set none of the seven fields, so they keep their default
        /// values; the overload taking only a location always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithStorageLifecyclePolicy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfWithStorageLifecyclePolicy(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SfWithStorageLifecyclePolicy(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfWithStorageLifecyclePolicy(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        public static Factory<SfWithStorageLifecyclePolicy, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The nullable with chooses among three outcomes: null keeps this.With, true puts in the
        /// WITH keyword, false makes it Option.Empty. For example, Copy(with: false) drops WITH and
        /// keeps every other child. Storage, Lifecycle, Policy and On are always copied as they
        /// are; null policyName or columnNames keep the current ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithStorageLifecyclePolicy Copy(
            bool? with = null,
            SqlName policyName = null,
            SqlColumnNameList columnNames = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nested conditional first asks whether a choice was made (HasValue), then which
            // one (Value), and only falls back to the existing With when none was made.
            var newNode = SfEmit.Instance.CreateWithStorageLifecyclePolicy(
                with.HasValue ? with.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty : this.With,
                this.Storage,
                this.Lifecycle,
                this.Policy,
                policyName ?? this.PolicyName,
                this.On,
                columnNames ?? this.ColumnNames);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the optional With included, is passed through ctx.Apply and a new node
            // is emitted in slot order.
            return SfEmit.Instance.CreateWithStorageLifecyclePolicy(
                ctx.Apply(this.With),
                ctx.Apply(this.Storage),
                ctx.Apply(this.Lifecycle),
                ctx.Apply(this.Policy),
                ctx.Apply(this.PolicyName),
                ctx.Apply(this.On),
                ctx.Apply(this.ColumnNames));
        }

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724022762248L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfWithStorageLifecyclePolicy, Builder>
        {
            /// <summary>
            /// Error nodes are built either from a source location or from raw text, so they carry
            /// no children.
            /// </summary>
            protected override SfWithStorageLifecyclePolicy CreateErrorNode(ref LocationInfo location)
            {
                return new SfWithStorageLifecyclePolicy(ref location);
            }

            protected override SfWithStorageLifecyclePolicy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfWithStorageLifecyclePolicy(text);
            }

            public override Builder CreateBuilder(SfWithStorageLifecyclePolicy node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfWithStorageLifecyclePolicy>
        {
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// With is written through the Option's own Serialize so an empty value round-trips;
            /// the order here must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(SfWithStorageLifecyclePolicy node, SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                ctx.Write(node.Storage);
                ctx.Write(node.Lifecycle);
                ctx.Write(node.Policy);
                ctx.Write(node.PolicyName);
                ctx.Write(node.On);
                ctx.Write(node.ColumnNames);
            }

            /// <summary>
            /// Reads With first through Option&lt;SqlKeyword&gt;.Read, then casts the six required
            /// children in slot order, and uses the unvalidated constructor.
            /// </summary>
            protected override SfWithStorageLifecyclePolicy CreateObject(SerializerContext ctx)
            {
                return new SfWithStorageLifecyclePolicy(
                    Option<SqlKeyword>.Read(ctx),
                    (SfKeyword)ctx.Read(),
                    (SfKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlColumnNameList)ctx.Read(),
                    default(int));
            }
        }

        /// <summary>
        /// Represents a builder for <see cref="SfWithStorageLifecyclePolicy"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfWithStorageLifecyclePolicy>
        {
            /// <summary>
            /// Tri-state: null means leave With as it is when copying an origin, true adds WITH and
            /// false removes it.
            /// </summary>
            private Boolean? @with;
            private Member<SqlName> policyName;
            private Member<SqlColumnNameList> columnNames;

            /// <summary>
            /// Initializes a new instance of the Builder class. <br/>
            /// </summary>
            public Builder(SfWithStorageLifecyclePolicy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only an origin that has WITH sets the flag, to true; an origin without it
                    // leaves the flag null rather than false, and BuildImpl then keeps the
                    // origin's empty With.
                    if (origin.With.HasValue) this.@with = origin.With.HasValue;
                    this.policyName.Value = origin.PolicyName;
                    this.columnNames.Value = origin.ColumnNames;
                }
            }

            /// <summary>
            /// Retrieves the node type id.
            /// </summary>
            public override Int32 TypeId { get { return SfConstants.WithStorageLifecyclePolicy; } }

            /// <summary>
            /// The setter marks the builder as modified even when the value is unchanged or null.
            /// </summary>
            public Boolean? With { get { return @with; } set { @with = value; SetModified(); } }

            public SqlName PolicyName
            {
                get { return policyName.Value; }
                // Null is refused at once, before the member is touched.
                set { policyName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PolicyName value can't be null."), this); }
            }

            public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the policy name, created through the given factory
                // and bound to this member.
                return GetBuilder(factory, ref policyName);
            }

            public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                policyName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetPolicyNameSlot()
            {
                return CreateMemberProxy(this, s => ref s.policyName);
            }

            public SqlColumnNameList ColumnNames
            {
                get { return columnNames.Value; }
                set { columnNames.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnNames value can't be null."), this); }
            }

            public TBuilder GetColumnNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnNames);
            }

            /// <summary>
            /// Convenience overload that uses the standard SqlColumnNameList factory.
            /// </summary>
            public SqlColumnNameList.Builder GetColumnNamesBuilder()
            {
                return GetColumnNamesBuilder(SqlColumnNameList.Factory);
            }

            public void SetColumnNamesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameList
            {
                columnNames.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetColumnNamesSlot()
            {
                return CreateMemberProxy(this, s => ref s.columnNames);
            }

            /// <summary>
            /// For the column list, an attached child builder takes precedence: its Build result is
            /// used, and only when no builder is attached does the stored Value apply. The policy
            /// name goes through GetValue instead.
            /// </summary>
            protected override SfWithStorageLifecyclePolicy BuildImpl()
            {
                if (Origin != null)
                {
                    // Passing @with through unchanged means a null flag keeps the origin's With,
                    // as Copy does for a null argument.
                    return Origin.Copy(
                        this.@with,
                        this.policyName.GetValue(),
                        this.columnNames.Builder?.Build() ?? this.columnNames.Value,
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // SfEmit takes its arguments in a different order from the node's fields:
                        // policy name first, then the WITH flag, columns and comments. Any
                        // ArgumentNullException it throws is rethrown as the exception built by
                        // GetMissingMemberException.
                        return SfEmit.Instance.WithStorageLifecyclePolicy(
                            this.policyName.GetValue(),
                            this.@with,
                            this.columnNames.Builder?.Build() ?? this.columnNames.Value,
                            this.Comments);
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }
    }
}
