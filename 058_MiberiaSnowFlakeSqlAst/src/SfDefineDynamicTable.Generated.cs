/*
 * Holds a parsed DEFINE DYNAMIC TABLE statement as an immutable syntax node with seven children in
 * a fixed order: three keyword tokens, a name, a sequence of table options, the Aas keyword and a
 * view query. The internal constructors check that no child is null and then pass through to
 * protected constructors that only assign fields. The error and text constructors build nodes
 * whose children stay unset. GetSlot, the serializer and Replace all walk the children in the same
 * order. Builder edits the name, options and query, then either copies an origin node through Copy
 * or emits a new node through SfEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "This is a grammar compliant class set.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1649:File name should match first type name", Justification = "This is a grammar compliant class set.")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "This is a grammar compliant class set.")]
    public class SfDefineDynamicTable : SqlDataDefinitionLanguage
    {
        /// <summary>
        /// Slot 0. It is the only child typed as SfKeyword; the other keyword children use the
        /// shared SqlKeyword type.
        /// </summary>
        public readonly SfKeyword Define;

        public readonly SqlKeyword Dynamic;

        public readonly SqlKeyword Table;

        public readonly SqlName Name;

        /// <summary>
        /// Slot 4. Unlike the single-node children, this sequence fills its own slot and serializes
        /// itself.
        /// </summary>
        public readonly Sequence<ISqlCreateTableOption> DynamicTableOptions;

        /// <summary>
        /// Slot 5, the keyword token that separates the options from the query.
        /// </summary>
        public readonly SqlKeyword Aas;

        public readonly SqlViewQuery QueryExpression;

        public const string NodeName = "DefineDynamicTable";

        /// <summary>
        /// Every constructor reads this field, so the static constructor has run, and has copied
        /// SfLanguageServices.InitToken, before any instance exists.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as the serializer Key to identify this node type in serialized data; changing
        /// it breaks reading of data already written.
        /// </summary>
        private const long uniqueKey = 639314067891452271L;

        static SfDefineDynamicTable()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// A constructor initializer cannot run statements first, so the null check is placed
        /// inside an argument expression. MemberValidation either throws or returns true, which
        /// means define always passes through unchanged. The trailing 0 selects the protected
        /// overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineDynamicTable(
            SfKeyword define, 
            SqlKeyword dynamic, 
            SqlKeyword table, 
            SqlName name, 
            Sequence<ISqlCreateTableOption> dynamicTableOptions, 
            SqlKeyword aas, 
            SqlViewQuery queryExpression
        )
            : this(
                MemberValidation(
                    define, 
                    dynamic, 
                    table, 
                    name, 
                    dynamicTableOptions, 
                    aas, 
                    queryExpression) ? define : null, 
                dynamic, 
                table, 
                name, 
                dynamicTableOptions, 
                aas, 
                queryExpression,
                0)
        {
        }

        /// <summary>
        /// Returns true when every member is non-null and otherwise throws ArgumentNullException.
        /// Members are checked in slot order, so only the first null one is reported: with table
        /// and aas both null, ParamName is "Table".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SfKeyword define, 
            SqlKeyword dynamic, 
            SqlKeyword table, 
            SqlName name, 
            Sequence<ISqlCreateTableOption> dynamicTableOptions, 
            SqlKeyword aas, 
            SqlViewQuery queryExpression)
        {
            var nullName = define == null ? "Define" : (dynamic == null ? "Dynamic" : (table == null ? "Table" : (name == null ? "Name" : (dynamicTableOptions == null ? "DynamicTableOptions" : (aas == null ? "Aas" : (queryExpression == null ? "QueryExpression" : null))))));
            if (nullName != null)
            {
                throw new ArgumentNullException(nullName, "SfDefineDynamicTable must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. The serializer calls this overload directly,
        /// so deserialized children are not validated. __filler exists only to give this overload a
        /// different signature from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineDynamicTable(
            SfKeyword define, 
            SqlKeyword dynamic, 
            SqlKeyword table, 
            SqlName name, 
            Sequence<ISqlCreateTableOption> dynamicTableOptions, 
            SqlKeyword aas, 
            SqlViewQuery queryExpression,
            int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Define = define;
            this.Dynamic = dynamic;
            this.Table = table;
            this.Name = name;
            this.DynamicTableOptions = dynamicTableOptions;
            this.Aas = aas;
            this.QueryExpression = queryExpression;
        }

        /// <summary>
        /// Same validation trick as the constructor above, but forwards the source location to the
        /// location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineDynamicTable(
            SfKeyword define, 
            SqlKeyword dynamic, 
            SqlKeyword table, 
            SqlName name, 
            Sequence<ISqlCreateTableOption> dynamicTableOptions, 
            SqlKeyword aas, 
            SqlViewQuery queryExpression, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(
                    define, 
                    dynamic, 
                    table, 
                    name, 
                    dynamicTableOptions, 
                    aas, 
                    queryExpression) ? define : null, 
                dynamic, 
                table, 
                name, 
                dynamicTableOptions, 
                aas, 
                queryExpression)
        {
        }

        /// <summary>
        /// Passes false as the base error flag: a node built here is a normal node that carries
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineDynamicTable(
            ref LocationInfo locationInfo, 
            SfKeyword define, 
            SqlKeyword dynamic, 
            SqlKeyword table, 
            SqlName name, 
            Sequence<ISqlCreateTableOption> dynamicTableOptions, 
            SqlKeyword aas, 
            SqlViewQuery queryExpression
        )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Define = define;
            this.Dynamic = dynamic;
            this.Table = table;
            this.Name = name;
            this.DynamicTableOptions = dynamicTableOptions;
            this.Aas = aas;
            this.QueryExpression = queryExpression;
        }

        /// <summary>
        /// Only sets the error flag from isError; all seven child fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineDynamicTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds the node from raw text atoms instead of children, so every child field stays
        /// null. NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineDynamicTable(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always creates an error node at the given location, with no children;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineDynamicTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom; as with the other non-child constructors, the child fields
        /// remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineDynamicTable(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DefineDynamicTable;

        /// <summary>
        /// Maps a child index to its member and returns what the fill call returns. Indexes 0 to 6
        /// follow the field order, and index 4 delegates to the sequence's own Fill. Any other
        /// index, such as 7, throws ArgumentException. The case count must stay equal to SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Define);
                case 1:
                    return slot.Fill(this.Dynamic);
                case 2:
                    return slot.Fill(this.Table);
                case 3:
                    return slot.Fill(this.Name);
                case 4:
                    return this.DynamicTableOptions.Fill(ref slot);
                case 5:
                    return slot.Fill(this.Aas);
                case 6:
                    return slot.Fill(this.QueryExpression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot, which is indexes 0 to 6.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        // -----------------------------------------------------------
        // AST Node Factory
        // -----------------------------------------------------------

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created the first time this property is read and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDefineDynamicTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates a detached, but structurally exact, copy of this <see cref="SfDefineDynamicTable"/> object, with the specified changes.
        /// </summary>
        /// <param name="name">The name of the new node to replace <see cref="SfDefineDynamicTable.Name"/>, or null to keep the original node.</param>
        /// <param name="dynamicTableOptions">The sequenece to replace <see cref="SfDefineDynamicTable.DynamicTableOptions"/>, or null to keep the original sequence.</param>
        /// <param name="queryExpression">The query expression of the new node to replace <see cref="SfDefineDynamicTable.QueryExpression"/>, or null to keep the original node.</param>
        /// <returns>A detached, but structurally exact, copy of this <see cref="SfDefineDynamicTable"/> object, with the specified changes.</returns>
        [ExcludeFromCodeCoverage]
        public SfDefineDynamicTable Copy(
            SqlName name = null, 
            Sequence<ISqlCreateTableOption> dynamicTableOptions = null, 
            SqlViewQuery queryExpression = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Name, DynamicTableOptions and QueryExpression can change; the four keyword
            // tokens are taken from this node. Because null means "keep the original", a copy can
            // never clear a member. The node is created through SfEmit, not through a constructor.
            var copy = SfEmit.Instance.CreateDefineDynamicTable(
                this.Define, 
                this.Dynamic, 
                this.Table, 
                name ?? this.Name, 
                dynamicTableOptions ?? this.DynamicTableOptions, 
                this.Aas, 
                queryExpression ?? this.QueryExpression);
            // Links the new copy to this node, using the caller's token source when one is given.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs ctx.Apply on every child in slot order, including the keyword tokens, and emits a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDefineDynamicTable(
                ctx.Apply(this.Define),
                ctx.Apply(this.Dynamic),
                ctx.Apply(this.Table),
                ctx.Apply(this.Name),
                ctx.Apply(this.DynamicTableOptions),
                ctx.Apply(this.Aas),
                ctx.Apply(this.QueryExpression)
            );
        }

        /// <summary>
        /// Supplies error nodes, for a location or for raw text, and a Builder seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDefineDynamicTable, Builder>
        {
            protected override SfDefineDynamicTable CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefineDynamicTable(ref location);
            }

            protected override SfDefineDynamicTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefineDynamicTable(text);
            }

            public override Builder CreateBuilder(SfDefineDynamicTable node)
            {
                return new Builder(node);
            }
        }

        // -----------------------------------------------------------
        // Serialization
        // -----------------------------------------------------------

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDefineDynamicTable>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject and the slot order in
            /// GetSlot. Any change has to be made in all three places.
            /// </summary>
            protected override void WriteChildren(SfDefineDynamicTable node, SerializerContext ctx)
            {
                ctx.Write(node.Define);
                ctx.Write(node.Dynamic);
                ctx.Write(node.Table);
                ctx.Write(node.Name);
                // The options sequence writes itself; CreateObject reads it back with
                // Sequence.Read at the same position.
                node.DynamicTableOptions.Serialize(ctx);
                ctx.Write(node.Aas);
                ctx.Write(node.QueryExpression);
            }

            protected override SfDefineDynamicTable CreateObject(SerializerContext ctx)
            {
                // Uses the protected overload with the 0 filler, so the deserialized children skip
                // MemberValidation.
                return new SfDefineDynamicTable(
                    (SfKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Sequence<ISqlCreateTableOption>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlViewQuery)ctx.Read(),
                    0
                );
            }
        }

        // -----------------------------------------------------------
        // AST Builder
        // -----------------------------------------------------------
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDefineDynamicTable>
        {
            /// <summary>
            /// Member wrappers can hold either a finished node or a nested builder for that child,
            /// set through the Get and Set builder methods.
            /// </summary>
            private Member<SqlName> name;
            /// <summary>
            /// The options are kept as a finished sequence and can also have a lazily created
            /// builder. When a builder exists, its output takes precedence in BuildImpl.
            /// </summary>
            private Sequence<ISqlCreateTableOption> dynamicTableOptions;
            private SequenceBuilder<ISqlCreateTableOption> dynamicTableOptionsBuilder;
            private Member<SqlViewQuery> queryExpression;

            /// <summary>
            /// Without an origin the builder starts empty. With one, only the three editable
            /// members are preloaded, because Copy reuses the keyword tokens.
            /// </summary>
            public Builder(SfDefineDynamicTable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.dynamicTableOptions = origin.DynamicTableOptions;
                    this.queryExpression.Value = origin.QueryExpression;
                }
            }

            public override int TypeId => SfConstants.DefineDynamicTable;

            public SqlName Name
            {
                get { return this.name.Value; }
                set
                {
                    // Null is rejected here, so a member can be cleared only by leaving it unset
                    // on a builder that has no origin.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a nested builder for the name slot from the given factory, so the name can be
            /// edited in place rather than replaced.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the name member field
            /// directly on this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, (builder) => ref builder.name);
            }

            public SequenceBuilder<ISqlCreateTableOption> DynamicTableOptionsBuilder
            {
                get
                {
                    // Created from the current sequence on first access and cached until the
                    // DynamicTableOptions setter discards it.
                    return this.dynamicTableOptionsBuilder ?? (this.dynamicTableOptionsBuilder = this.CreateSequenceBuilder(this.dynamicTableOptions));
                }
            }

            public Sequence<ISqlCreateTableOption> DynamicTableOptions
            {
                get
                {
                    return this.dynamicTableOptions;
                }

                set
                {
                    // Replacing the sequence marks the builder as modified and drops any options
                    // builder, so edits made through an older builder are not applied by
                    // BuildImpl.
                    this.dynamicTableOptions = value;
                    this.SetModified();
                    this.dynamicTableOptionsBuilder = null;
                }
            }

            public SqlViewQuery QueryExpression
            {
                get { return this.queryExpression.Value; }
                set
                {
                    this.queryExpression.SetValue(value ?? throw new ArgumentNullException("value", "QueryExpression value can't be null."), this);
                }
            }

            public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlViewQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.queryExpression);
            }

            public void SetQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlViewQuery
            {
                this.queryExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlViewQuery> GetQueryExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlViewQuery>(this, (builder) => ref builder.queryExpression);
            }

            protected override SfDefineDynamicTable BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is built through Copy, so any editable member
                    // passed as null keeps the origin's value and the keyword tokens are reused.
                    return this.Origin.Copy(this.name.GetValue(), this.dynamicTableOptionsBuilder?.Build() ?? this.dynamicTableOptions, this.queryExpression.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, SfEmit.DefineDynamicTable receives the query before the
                    // options, which differs from the field order, along with the builder's
                    // comments.
                    return SfEmit.Instance.DefineDynamicTable(this.name.GetValue(), this.queryExpression.GetValue(), this.dynamicTableOptionsBuilder?.Build() ?? this.dynamicTableOptions, this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // A null member reported by SfEmit is turned into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
