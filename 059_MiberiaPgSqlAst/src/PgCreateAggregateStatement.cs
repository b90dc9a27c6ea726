/*
 * Defines the syntax-tree node for a PostgreSQL CREATE AGGREGATE statement, holding the CREATE
 * keyword, an optional OR REPLACE, the AGGREGATE keyword, the name, and optional argument-list and
 * option clauses. The node is immutable. New trees are made through PgEmit, through Copy, or
 * through the nested Builder, which either copies an origin node or emits a new statement.
 * GetSlot, the Serializer and Replace each visit the six members in the same fixed order, so that
 * order has to stay aligned across all three. Error nodes built from a location or raw text leave
 * every member unset.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgCreateAggregateStatement : SqlDataDefinitionLanguage, IPgAst, IScriptTopLevelElement
    {
        public readonly SqlKeyword Create;
        public readonly Option<SqlOrReplace> OrReplace;
        public readonly PgKeyword Aggregate;
        public readonly SqlName Name;
        public readonly Option<PgAggregateArgumentListClause> ArgumentList;
        public readonly Option<PgAggregateOptionClause> AggregateOptions;

        public ISqlName GetName()
        {
            return Name;
        }

        public ElementKind GetElementKind()
        {
            return ElementKind.Aggregate;
        }

        public const string NodeName = "CreateAggregateStatement";

        static readonly Nil InitToken = PgLanguageServices.InitToken;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal PgCreateAggregateStatement(SqlKeyword create, Option<SqlOrReplace> orReplace, PgKeyword aggregate, SqlName name, Option<PgAggregateArgumentListClause> argumentList, Option<PgAggregateOptionClause> aggregateOptions) : this(MemberValidation(create, aggregate, name) ? create : null, orReplace, aggregate, name, argumentList, aggregateOptions, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, PgKeyword aggregate, SqlName name)
        {
            // Only the first null among Create, Aggregate and Name is reported, checked in that
            // order; with both create and name null the exception names "Create". The three Option
            // members are never checked here.
            var param = create == null ? "Create" : aggregate == null ? "Aggregate" : name == null ? "Name" : null;
            // A non-null param means a required member was missing.
            if (param != null)
                throw new ArgumentNullException(param, "PgCreateAggregateStatement must not contain null members.");
            // Returning true lets the calling constructors place this check inside their argument
            // list, so it runs before the chained constructor assigns anything.
            return true;
        }


        /// <summary>
        /// Does no null checks of its own; the trailing int only makes this signature differ from
        /// the internal one, and the Serializer reaches this overload by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateAggregateStatement(SqlKeyword create, Option<SqlOrReplace> orReplace, PgKeyword aggregate, SqlName name, Option<PgAggregateArgumentListClause> argumentList, Option<PgAggregateOptionClause> aggregateOptions, int __filler) : base(0)
        {
            // Reading this static field forces the class's static initializer, which reads
            // PgLanguageServices.InitToken, to run before any node is built.
            _ = InitToken;

            this.Create = create;
            this.OrReplace = orReplace;
            this.Aggregate = aggregate;
            this.Name = name;
            this.ArgumentList = argumentList;
            this.AggregateOptions = aggregateOptions;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the node also records the given
        /// source location and is built with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateAggregateStatement(SqlKeyword create, Option<SqlOrReplace> orReplace, PgKeyword aggregate, SqlName name, Option<PgAggregateArgumentListClause> argumentList, Option<PgAggregateOptionClause> aggregateOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, aggregate, name) ? create : null, orReplace, aggregate, name, argumentList, aggregateOptions) { }

        [ExcludeFromCodeCoverage]
        protected PgCreateAggregateStatement(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, PgKeyword aggregate, SqlName name, Option<PgAggregateArgumentListClause> argumentList, Option<PgAggregateOptionClause> aggregateOptions) : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Create = create;
            this.OrReplace = orReplace;
            this.Aggregate = aggregate;
            this.Name = name;
            this.ArgumentList = argumentList;
            this.AggregateOptions = aggregateOptions;
        }

        /// <summary>
        /// Builds a node with no members set, marked as an error only if isError is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateAggregateStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text; every member stays null or empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateAggregateStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true for the error flag, so this is the location-only error node used by
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateAggregateStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgCreateAggregateStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Compound Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type id shared with Builder.TypeId so a built node and its builder agree on the node
            // kind.
            get { return PgConstants.CreateAggregateStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the field order; optional members fill through their Option, and
            // any index from 6 upward throws.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return OrReplace.Fill(ref slot);
                case 2: return slot.Fill(Aggregate);
                case 3: return slot.Fill(Name);
                case 4: return ArgumentList.Fill(ref slot);
                case 5: return AggregateOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 6; }
        }
        #endregion

        #region Factory
        /// <summary>
        /// Created lazily on first access to Factory and not synchronized, so concurrent first
        /// reads may each create one; the last assignment is the one kept.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgCreateAggregateStatement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgCreateAggregateStatement, Builder>
        {
            /// <summary>
            /// Used when parsing fails at a known location; the result carries no members.
            /// </summary>
            protected override PgCreateAggregateStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgCreateAggregateStatement(ref location);
            }

            protected override PgCreateAggregateStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCreateAggregateStatement(text);
            }

            public override Builder CreateBuilder(PgCreateAggregateStatement node)
            {
                return new Builder(node);
            }

        }
        #endregion

        #region Copy
        /// <summary>
        /// A null argument keeps this node's current value, while a supplied Option, even one
        /// without a value, replaces it. Create and Aggregate are always taken from this node
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgCreateAggregateStatement Copy(Option<SqlOrReplace>? orReplace = null, SqlName name = null, Option<PgAggregateArgumentListClause>? argumentList = null, Option<PgAggregateOptionClause>? aggregateOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The node is rebuilt through PgEmit rather than a constructor, so whatever checks
            // PgEmit applies also run on copies.
            var result = PgEmit.Instance.CreateCreateAggregateStatement(this.Create, orReplace ?? OrReplace, this.Aggregate, name ?? Name, argumentList ?? ArgumentList, aggregateOptions ?? AggregateOptions);
            // Links the copy to this node through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the six members goes through ctx.Apply in slot order, and the replacement is
            // rebuilt through PgEmit.
            return PgEmit.Instance.CreateCreateAggregateStatement(ctx.Apply(this.Create), ctx.Apply(this.OrReplace), ctx.Apply(this.Aggregate), ctx.Apply(this.Name), ctx.Apply(this.ArgumentList), ctx.Apply(this.AggregateOptions));
        }

        #region Serializer
        /// <summary>
        /// Identifies this node kind in serialized data, so it must stay unique among serializers.
        /// </summary>
        const long uniqueKey = 639276723731672188L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCreateAggregateStatement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PgCreateAggregateStatement node, SerializerContext ctx)
            {
                // Writes members in slot order; CreateObject reads them back in exactly this
                // order, so changing one without the other misreads the stream.
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                ctx.Write(node.Aggregate);
                ctx.Write(node.Name);
                node.ArgumentList.Serialize(ctx);
                node.AggregateOptions.Serialize(ctx);
            }

            protected override PgCreateAggregateStatement CreateObject(SerializerContext ctx)
            {
                // The overload ending in 0 skips MemberValidation, so stored data with null
                // required members is read back without throwing.
                return new PgCreateAggregateStatement((SqlKeyword)ctx.Read(), Option<SqlOrReplace>.Read(ctx), (PgKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<PgAggregateArgumentListClause>.Read(ctx), Option<PgAggregateOptionClause>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PgCreateAggregateStatement>
        {
            /// <summary>
            /// Create and Aggregate have no builder fields; BuildImpl reuses them from Origin or
            /// leaves them to PgEmit.
            /// </summary>
            Member<SqlOrReplace> orReplace;
            Member<SqlName> name;
            Member<PgAggregateArgumentListClause> argumentList;
            Member<PgAggregateOptionClause> aggregateOptions;

            public Builder(PgCreateAggregateStatement origin = null) : base(origin)
            {
                // Name is copied unconditionally; the optional members are copied only when
                // present, so an absent member stays unset in the builder.
                if (origin != null)
                {
                    if (origin.OrReplace.HasValue)
                        this.orReplace.Value = origin.OrReplace.Value;
                    this.name.Value = origin.Name;
                    if (origin.ArgumentList.HasValue)
                        this.argumentList.Value = origin.ArgumentList.Value;
                    if (origin.AggregateOptions.HasValue)
                        this.aggregateOptions.Value = origin.AggregateOptions.Value;
                }
            }

            public override int TypeId { get { return PgConstants.CreateAggregateStatement; } }

            [ExcludeFromCodeCoverage]
            public SqlOrReplace OrReplace { get { return orReplace.Value; } set { orReplace.SetValue(value, this); } }

            [ExcludeFromCodeCoverage]
            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref orReplace);
            }

            [ExcludeFromCodeCoverage]
            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace
            {
                orReplace.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.orReplace);
            }

            /// <summary>
            /// Rejects null directly, so a missing Name can only surface at build time if it was
            /// never set.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SqlName Name { get { return name.Value; } set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); } }

            [ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            [ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member storage instead of a copy.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            [ExcludeFromCodeCoverage]
            public PgAggregateArgumentListClause ArgumentList { get { return argumentList.Value; } set { argumentList.SetValue(value, this); } }

            [ExcludeFromCodeCoverage]
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgAggregateArgumentListClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref argumentList);
            }

            [ExcludeFromCodeCoverage]
            public PgAggregateArgumentListClause.Builder GetArgumentListBuilder()
            {
                // Convenience overload that uses the clause type's default Factory.
                return GetArgumentListBuilder(PgAggregateArgumentListClause.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgAggregateArgumentListClause
            {
                argumentList.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<PgAggregateArgumentListClause> GetArgumentListSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.argumentList);
            }

            [ExcludeFromCodeCoverage]
            public PgAggregateOptionClause AggregateOptions { get { return aggregateOptions.Value; } set { aggregateOptions.SetValue(value, this); } }

            [ExcludeFromCodeCoverage]
            public TBuilder GetAggregateOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgAggregateOptionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref aggregateOptions);
            }

            [ExcludeFromCodeCoverage]
            public PgAggregateOptionClause.Builder GetAggregateOptionsBuilder()
            {
                // Convenience overload that uses the clause type's default Factory.
                return GetAggregateOptionsBuilder(PgAggregateOptionClause.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetAggregateOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgAggregateOptionClause
            {
                aggregateOptions.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<PgAggregateOptionClause> GetAggregateOptionsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.aggregateOptions);
            }

            protected override PgCreateAggregateStatement BuildImpl()
            {
                // With an origin, the result is a Copy of it, keeping its Create and Aggregate
                // keywords and tracking the copy with this builder's token.
                if (Origin != null)
                {
                    // For each optional member a child builder wins over a directly set value; if
                    // neither exists, Option.New receives whatever the member holds. If
                    // name.GetValue() is null, Copy keeps the origin's Name.
                    return Origin.Copy(Option.New(this.orReplace.Builder?.Build() ?? orReplace.Value), name.GetValue(), Option.New(this.argumentList.Builder?.Build() ?? argumentList.Value), Option.New(this.aggregateOptions.Builder?.Build() ?? aggregateOptions.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, PgEmit builds a fresh statement, supplying the keywords
                    // itself and attaching the builder's Comments.
                    return PgEmit.Instance.CreateAggregateStatement(name.GetValue(), this.orReplace.Builder?.Build() ?? orReplace.Value, this.argumentList.Builder?.Build() ?? argumentList.Value, this.aggregateOptions.Builder?.Build() ?? aggregateOptions.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member reported by PgEmit is turned into the builder's
                    // missing-member exception; the origin branch above has no such translation.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
