/*
 * Defines two immutable DB2 SQL syntax-tree nodes: a materialized query definition holding an
 * AS-subquery clause and a refreshable-table part, and an OF type-name clause holding the OF
 * keyword, a type name and an optional typed-table option. Each node has a serializer that writes
 * its children in slot order and reads them back in that same order through an unvalidated
 * constructor. Each also has a factory that makes error nodes and builders, and a builder that
 * collects members and produces a new node. Validating constructors reject null required members
 * before any field is set, while Copy and Replace produce new nodes through Db2Emit.Instance
 * instead of changing existing ones.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    #region Queries

    /// <summary>
    /// Node for a materialized query definition with two required children; slots, serializer, copy
    /// and builder all keep the order AsSubquery, then RefreshableTable.
    /// </summary>
    public class Db2MaterializedQueryDefinition : Db2SubqueryTableDefinition
    {
        #region Class Implementation 

        /// <summary>
        /// Slot 0. The error-node constructors never assign this or RefreshableTable, so on error
        /// nodes both stay null.
        /// </summary>
        public readonly SqlAsSubqueryClause AsSubquery;
        public readonly Db2RefreshableTable RefreshableTable;

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; its Key is this class's uniqueKey
        /// constant.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<Db2MaterializedQueryDefinition>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them in exactly this
            /// order, so adding a member means changing both methods together.
            /// </summary>
            protected override void WriteChildren(Db2MaterializedQueryDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.AsSubquery);
                ctx.Write(node.RefreshableTable);
            }

            protected override Db2MaterializedQueryDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the filler-argument constructor, which does not run MemberValidation; each
                // cast throws if the stream holds a node of another type at that position.
                return new Db2MaterializedQueryDefinition((SqlAsSubqueryClause)ctx.Read(), (Db2RefreshableTable)ctx.Read(), 0);
            }
        }

        #endregion

        #region NodeFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2MaterializedQueryDefinition, Db2MaterializedQueryDefinition.Builder>
        {
            /// <summary>
            /// The location-only constructor passes isError true to the base and assigns no child.
            /// </summary>
            protected override Db2MaterializedQueryDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new Db2MaterializedQueryDefinition(ref location);
            }

            /// <summary>
            /// The raw atom sequence goes to the base, and no child is set.
            /// </summary>
            protected override Db2MaterializedQueryDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2MaterializedQueryDefinition(text);
            }

            public override Db2MaterializedQueryDefinition.Builder CreateBuilder(Db2MaterializedQueryDefinition node)
            {
                return new Db2MaterializedQueryDefinition.Builder(node);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The conditional runs MemberValidation first, which either throws or returns true, so the
        /// default! branch is never taken and a null argument never reaches the field assignments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2MaterializedQueryDefinition(SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable)
            : this(MemberValidation(asSubquery, refreshableTable) ? asSubquery : default!, refreshableTable, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable)
        {
            // Checks run in declaration order, so when both arguments are null the exception names
            // AsSubquery only.
            string? message = (asSubquery == null) ? nameof(AsSubquery) :
            (refreshableTable == null) ? nameof(RefreshableTable) : null!;

            if (message != null)
            {
                throw new System.ArgumentNullException(message,
                    $"{nameof(Db2MaterializedQueryDefinition)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without any null check; the int parameter only tells this overload apart from
        /// the validating one with the same two node parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2MaterializedQueryDefinition(SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable, int __filler) : base(0)
        {
            this.AsSubquery = asSubquery;
            this.RefreshableTable = refreshableTable;
        }

        /// <summary>
        /// Uses the same validate-then-chain pattern, but keeps the given source location and
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2MaterializedQueryDefinition(SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(asSubquery, refreshableTable) ? asSubquery : default!, refreshableTable)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2MaterializedQueryDefinition(ref LocationInfo locationInfo, SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable)
            : base(ref locationInfo, false)
        {
            this.AsSubquery = asSubquery;
            this.RefreshableTable = refreshableTable;
        }

        [ExcludeFromCodeCoverage]
        protected Db2MaterializedQueryDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2MaterializedQueryDefinition(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2MaterializedQueryDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2MaterializedQueryDefinition(PlainAtom node) : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.MaterializedQueryDefinition; }
        }

        /// <summary>
        /// Index 0 is AsSubquery and 1 is RefreshableTable; any other index, negative ones
        /// included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.AsSubquery);
                case 1: return slot.Fill(this.RefreshableTable);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Equals the number of indexes GetSlot accepts, 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion

        #region Factory

        /// <summary>
        /// The factory is created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2MaterializedQueryDefinition, Db2MaterializedQueryDefinition.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy

        /// <summary>
        /// A null argument keeps the current child. Passing only refreshableTable, for example,
        /// yields a node with the same AsSubquery and the new table part. Db2Emit builds the
        /// result, and TrackCopy links it to this node with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2MaterializedQueryDefinition Copy(
              Miberia.AnsiSql.AST.SqlAsSubqueryClause asSubquery = null!
            , Db2RefreshableTable refreshableTable = null!
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2MaterializedQueryDefinition copy = Db2Emit.Instance.CreateMaterializedQueryDefinition(
                asSubquery ?? this.AsSubquery, refreshableTable ?? this.RefreshableTable);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from each child after the replacer context has processed it, keeping
        /// the child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateMaterializedQueryDefinition(
                ctx.Apply(this.AsSubquery), ctx.Apply(this.RefreshableTable));
        }

        #endregion

        #region Builders

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2MaterializedQueryDefinition>
        {
            /// <summary>
            /// With an origin, both members start from the origin's children, so members left
            /// untouched keep those values at build time; without an origin they start unset.
            /// </summary>
            public Builder(Db2MaterializedQueryDefinition origin = default!) : base(origin)
            {
                if (origin is not default(Db2MaterializedQueryDefinition))
                {
                    this.asSubquery.Value = origin.AsSubquery;
                    this.refreshableTable.Value = origin.RefreshableTable;
                }
            }

            public override int TypeId { get { return Db2Constants.MaterializedQueryDefinition; } }

            private Member<SqlAsSubqueryClause> asSubquery;
            public SqlAsSubqueryClause AsSubquery
            {
                get { return this.asSubquery.Value; }
                // Null is rejected here, so this setter never stores null for a required member.
                set { this.asSubquery.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(AsSubquery)} value can't be null."), this); }
            }
            /// <summary>
            /// Passes the field by reference to the base GetBuilder, so the child builder is
            /// attached to this member.
            /// </summary>
            public TBuilder GetAsSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsSubqueryClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asSubquery);
            }
            public void SetAsSubqueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsSubqueryClause
            {
                this.asSubquery.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static ref-returning lambda gives the proxy the field in this builder itself,
            /// not a copy of it.
            /// </summary>
            public MemberProxy<SqlAsSubqueryClause> GetAsSubquerySlot()
            {
                return CreateMemberProxy<Builder, SqlAsSubqueryClause>(this, static builder => ref builder.asSubquery);
            }

            private Member<Db2RefreshableTable> refreshableTable;
            public Db2RefreshableTable RefreshableTable
            {
                get { return this.refreshableTable.Value; }
                set { this.refreshableTable.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(RefreshableTable)} value can't be null."), this); }
            }
            public TBuilder GetRefreshableTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2RefreshableTable
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.refreshableTable);
            }
            /// <summary>
            /// Uses Db2RefreshableTable's own static factory, so callers get its Builder without
            /// naming a factory.
            /// </summary>
            public Db2RefreshableTable.Builder GetRefreshableTableBuilder()
            {
                return GetRefreshableTableBuilder(Db2RefreshableTable.Factory);
            }
            public void SetRefreshableTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2RefreshableTable
            {
                this.refreshableTable.SetBuilder(builder, this);
            }
            public MemberProxy<Db2RefreshableTable> GetRefreshableTableSlot()
            {
                return CreateMemberProxy<Builder, Db2RefreshableTable>(this, static builder => ref builder.refreshableTable);
            }

            /// <summary>
            /// For RefreshableTable, a pending child builder wins: it is built now and its result
            /// is used in place of the stored value. With an origin, the result is a tracked Copy
            /// of it. Without an origin, Db2Emit receives the members, and a null-argument error is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override Db2MaterializedQueryDefinition BuildImpl()
            {
                if (this.Origin is not default(Db2MaterializedQueryDefinition))
                {
                    return this.Origin.Copy(this.asSubquery.GetValue(), this.refreshableTable.Builder?.Build() ?? this.refreshableTable.Value, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.MaterializedQueryDefinition(this.asSubquery.GetValue(), this.refreshableTable.Builder?.Build() ?? this.refreshableTable.Value);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Static

        /// <summary>
        /// Name constant for this node type.
        /// </summary>
        public const string NodeName = "MaterializedQueryDefinition";
        private static NodeFactory factory = default!;
        /// <summary>
        /// Serializer key for this node type; it differs from the other node's key in this file.
        /// </summary>
        private const long uniqueKey = 639276723740228469L;

        #endregion
    }
    #endregion

    #region Tables

    #region Partitioned

    #region Nodes

    /// <summary>
    /// Node for an OF clause naming a user-defined type, with an optional typed-table option in the
    /// third slot; it reports the DB2 language services.
    /// </summary>
    public class Db2OfTypeName : SqlTableContentsSource, IDb2Ast
    {
        #region Class Implementation 

        public readonly SqlKeyword Of;
        public readonly SqlName UserDefinedTypeName;
        /// <summary>
        /// Held as an Option, so the clause can exist with or without a typed-table option; only Of
        /// and the type name are required.
        /// </summary>
        public readonly Option<Db2TypedTableOption> TypedTableOption;

        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<Db2OfTypeName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2OfTypeName node, SerializerContext ctx)
            {
                ctx.Write(node.Of);
                ctx.Write(node.UserDefinedTypeName);
                // The optional child is written by the Option itself, and CreateObject reads it
                // back with Option.Read as the third item, matching this order.
                node.TypedTableOption.Serialize(ctx);
            }

            protected override Db2OfTypeName CreateObject(SerializerContext ctx)
            {
                // The filler constructor performs no null check on Of or the type name.
                return new Db2OfTypeName((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<Db2TypedTableOption>.Read(ctx), 0);
            }
        }

        #endregion

        #region NodeFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2OfTypeName, Db2OfTypeName.Builder>
        {
            protected override Db2OfTypeName CreateErrorNode(ref LocationInfo location)
            {
                return new Db2OfTypeName(ref location);
            }

            protected override Db2OfTypeName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2OfTypeName(text);
            }

            public override Db2OfTypeName.Builder CreateBuilder(Db2OfTypeName node)
            {
                return new Db2OfTypeName.Builder(node);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only Of and UserDefinedTypeName are validated; TypedTableOption may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2OfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<Db2TypedTableOption> typedTableOption)
            : this(MemberValidation(of, userDefinedTypeName) ? of : default!, userDefinedTypeName, typedTableOption, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword of, SqlName userDefinedTypeName)
        {
            // When both are null, the exception names Of, the first one checked.
            string? message = (of == null) ? nameof(Of) :
            (userDefinedTypeName == null) ? nameof(UserDefinedTypeName) : null!;

            if (message != null)
            {
                throw new System.ArgumentNullException(message,
                    $"{nameof(Db2OfTypeName)} must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2OfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<Db2TypedTableOption> typedTableOption, int __filler) : base(0)
        {
            // The value is read and discarded. The static constructor copied it from
            // Db2LanguageServices, so that type has been initialized before any node of this type
            // is built.
            _ = InitToken;
            this.Of = of;
            this.UserDefinedTypeName = userDefinedTypeName;
            this.TypedTableOption = typedTableOption;
        }

        [ExcludeFromCodeCoverage]
        internal Db2OfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<Db2TypedTableOption> typedTableOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(of, userDefinedTypeName) ? of : default!, userDefinedTypeName, typedTableOption)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2OfTypeName(ref LocationInfo locationInfo, SqlKeyword of, SqlName userDefinedTypeName, Option<Db2TypedTableOption> typedTableOption)
            : base(ref locationInfo, false)
        {
            // Same InitToken read as in the other constructors.
            _ = InitToken;
            this.Of = of;
            this.UserDefinedTypeName = userDefinedTypeName;
            this.TypedTableOption = typedTableOption;
        }

        [ExcludeFromCodeCoverage]
        protected Db2OfTypeName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal Db2OfTypeName(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal Db2OfTypeName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected Db2OfTypeName(PlainAtom node) : base(node) { _ = InitToken; }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.OfTypeName; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Of);
                case 1: return slot.Fill(this.UserDefinedTypeName);
                // The Option fills the slot itself, so an absent typed-table option is handled
                // there, not by slot.Fill.
                case 2: return this.TypedTableOption.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion

        #region Language services

        /// <summary>
        /// Gets the language services related to this AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Every OF type-name node returns the shared DB2 language services instance.
            get { return Db2LanguageServices.Instance; }
        }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<Db2OfTypeName, Db2OfTypeName.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// There is no parameter for Of, so a copy always keeps this node's keyword. A null
        /// typedTableOption keeps the current option, while any supplied Option, even an empty one,
        /// replaces it; passing an empty Option drops the option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2OfTypeName Copy(
              SqlName userDefinedTypeName = null!
            , Option<Db2TypedTableOption>? typedTableOption = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2OfTypeName copy = Db2Emit.Instance.CreateOfTypeName(
                  this.Of
                , userDefinedTypeName ?? this.UserDefinedTypeName
                , typedTableOption is not null ? typedTableOption!.Value : this.TypedTableOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this applies the replacer context to Of as well, so a replacement can
            // change the keyword.
            return Db2Emit.Instance.CreateOfTypeName(
                  ctx.Apply(this.Of)
                , ctx.Apply(this.UserDefinedTypeName)
                , ctx.Apply(this.TypedTableOption));
        }

        #endregion

        #region Builders

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2OfTypeName>
        {
            /// <summary>
            /// Only the type name and, when present, the option are taken from the origin; the
            /// builder has no member for Of.
            /// </summary>
            public Builder(Db2OfTypeName origin = default!) : base(origin)
            {
                if (origin is not default(Db2OfTypeName))
                {
                    this.userDefinedTypeName.Value = origin.UserDefinedTypeName;
                    if (origin.TypedTableOption.HasValue)
                    {
                        this.typedTableOption.Value = origin.TypedTableOption.Value;
                    }
                }
            }

            public override int TypeId { get { return Db2Constants.OfTypeName; } }

            private Member<SqlName> userDefinedTypeName;
            public SqlName UserDefinedTypeName
            {
                get { return this.userDefinedTypeName.Value; }
                set { this.userDefinedTypeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(UserDefinedTypeName)} value can't be null."), this); }
            }
            public TBuilder GetUserDefinedTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.userDefinedTypeName);
            }
            public void SetUserDefinedTypeNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.userDefinedTypeName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetUserDefinedTypeNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.userDefinedTypeName);
            }

            private Member<Db2TypedTableOption> typedTableOption;
            public Db2TypedTableOption TypedTableOption
            {
                get { return this.typedTableOption.Value; }
                // Unlike the type-name setter, this accepts null, matching the optional slot.
                set { this.typedTableOption.SetValue(value, this); }
            }
            public TBuilder GetTypedTableOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2TypedTableOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.typedTableOption);
            }
            public void SetTypedTableOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2TypedTableOption
            {
                this.typedTableOption.SetBuilder(builder, this);
            }
            public MemberProxy<Db2TypedTableOption> GetTypedTableOptionSlot()
            {
                return CreateMemberProxy<Builder, Db2TypedTableOption>(this, static builder => ref builder.typedTableOption);
            }

            /// <summary>
            /// With an origin, the option is wrapped with Option.New and handed to Copy as an
            /// explicit value. The constructor preloaded the origin's option, so an unchanged
            /// builder still carries it over. Without an origin, Db2Emit.OfTypeName receives the
            /// type name, the option and the builder's Comments, and its null-argument error
            /// becomes a missing-member exception.
            /// </summary>
            protected override Db2OfTypeName BuildImpl()
            {
                if (this.Origin is not default(Db2OfTypeName))
                {
                    return this.Origin.Copy(this.userDefinedTypeName.GetValue(), Option.New(this.typedTableOption.Builder?.Build() ?? this.typedTableOption.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.OfTypeName(this.userDefinedTypeName.GetValue(), this.typedTableOption.Builder?.Build() ?? this.typedTableOption.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Static

        public const string NodeName = "OfTypeName";
        /// <summary>
        /// Assigned only by the static constructor; its value is discarded wherever it is read.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory = default!;
        /// <summary>
        /// Serializer key for this node type; it differs from the materialized query definition's
        /// key.
        /// </summary>
        private const long uniqueKey = 639276723740230119L;

        #endregion

        /// <summary>
        /// Runs once, before the first instance or first static member use, and reads
        /// Db2LanguageServices.InitToken, so Db2LanguageServices initializes before this type's
        /// nodes exist.
        /// </summary>
        static Db2OfTypeName()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
    }
    #endregion

    #endregion

    #endregion
}
