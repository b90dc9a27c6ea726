/*
 * Defines immutable syntax-tree nodes for a GROUP BY clause and for its optional WITH suffix. Each
 * node type comes with validating and non-validating constructors, error-node constructors,
 * positional child slots, a lazily created factory, a builder, a serializer, and Copy and Replace
 * support. The public constructors call MemberValidation inside the constructor-chaining
 * expression, so a null member throws before any field is assigned. A builder either starts from
 * an existing node (its origin) and rebuilds it through Copy, or starts empty and asks
 * SqlEmit.Instance for a new node. The slot order in GetSlot, the write order in WriteChildren and
 * the read order in CreateObject are the same, and they must stay in step.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;


    /// <summary>
    /// Provides a standard SqlGroupBy node implementation.
    /// </summary>
    [Category("Query", true, false)]
    [GrammarElement("GROUP BY", true, false)]
    public class SqlGroupBy : SqlSelectBodyClause, SnowFlake.Common.Script.Ast.IScriptLineageRelation
    {
        /// <summary>
        /// Reports this clause to lineage consumers, through IScriptLineageRelation, as the
        /// SelectGroupBy relation.
        /// </summary>
        public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.SelectGroupBy;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional passes group through
        /// unchanged. The trailing 0 selects the assigning overload that takes no location.
        /// Strategy is not checked because it is an Option that may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGroupBy(
            SqlKeyword group,
            SqlKeyword by,
            Sequence<SqlGroupingElement, SqlComma> columns, Option<SqlGroupByWithStrategy> strategy)
            :this((MemberValidation(group, by, columns)) ? group : null, by, columns, strategy, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword group,
            SqlKeyword by,
            Sequence<SqlGroupingElement, SqlComma> columns)
        {
            // Checks Group, then By, then Columns, and reports only the first null one. For
            // example, with a non-null group and a null by, the name is "By" whatever columns
            // holds.
            string _nullMember = (group == null) ? "Group" : ( (by == null) ? "By" : ( (columns == null) ? "Columns" : null ));
            if (_nullMember != null)
            {
                // The reported parameter name is the member name, such as "Group", not the
                // constructor parameter name.
                throw new ArgumentNullException(_nullMember, "SqlGroupBy must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only makes this signature differ from the validating constructor. This
        /// overload assigns the fields without checks, and the serializer's CreateObject uses it,
        /// so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGroupBy(
            SqlKeyword group,
            SqlKeyword by,
            Sequence<SqlGroupingElement, SqlComma> columns, Option<SqlGroupByWithStrategy> strategy,
            int __filler)
            : base(0)
        {
            Group = group;
            By = by;
            Columns = columns;
            Strategy = strategy;
        }

        /// <summary>
        /// Same validation as the constructor without location. Putting the location first selects
        /// the non-error overload that assigns the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGroupBy(
            SqlKeyword group,
            SqlKeyword by,
            Sequence<SqlGroupingElement, SqlComma> columns, Option<SqlGroupByWithStrategy> strategy,
            ref LocationInfo locationInfo)
            :this(ref locationInfo, (MemberValidation(group, by, columns)) ? group : null, by, columns, strategy)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so this node is a normal node with a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGroupBy(
            ref LocationInfo locationInfo,
            SqlKeyword group,
            SqlKeyword by,
            Sequence<SqlGroupingElement, SqlComma> columns, Option<SqlGroupByWithStrategy> strategy)
            : base(ref locationInfo, false)
        {
            Group = group;
            By = by;
            Columns = columns;
            Strategy = strategy;
        }

        /// <summary>
        /// Assigns no members, so every field keeps its default value and the caller decides the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGroupBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory.CreateErrorNode(text) calls it. Its
        /// members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGroupBy(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node with only a location, passing true as the error flag;
        /// NodeFactory.CreateErrorNode(location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGroupBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlGroupBy(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.GroupBy; } } 

        /// <summary>
        /// Exposes the children by position: 0 Group, 1 By, 2 Columns, 3 Strategy. Columns and
        /// Strategy fill the slot themselves because they are a sequence and an option rather than
        /// single nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Group);
                case 1: return slot.Fill(By);
                case 2: return Columns.Fill(ref slot);
                case 3: return Strategy.Fill(ref slot);
            }
            // Any index outside 0..3 lands here, which keeps this switch in line with SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Lets the generic Factory create error nodes through the error constructors and create
        /// builders that start from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGroupBy, SqlGroupBy.Builder>
        {
            protected override SqlGroupBy CreateErrorNode(ref LocationInfo location) { return new SqlGroupBy(ref location); }

            protected override SqlGroupBy CreateErrorNode(Sequence<PlainAtom> text) { return new SqlGroupBy(text); }

            public override Builder CreateBuilder(SqlGroupBy node) { return new Builder(node); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the factory on first access without locking. Two threads racing on first use
        /// could each create an instance; NodeFactory holds no fields, so either one works.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlGroupBy, SqlGroupBy.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Serializer.Key returns this value, so it tags SqlGroupBy in serialized output. It must
        /// stay distinct from other node keys, such as the one used for SqlGroupByWithStrategy.
        /// </summary>
        private const long uniqueKey = 639276723486283758L;

        /// <summary>
        /// Provides a SqlGroupBy builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGroupBy>
        {
            /// <summary>
            /// Copies only Columns and Strategy from the origin, because Group and By have no
            /// builder members. Strategy is set only when the origin has one, so an empty origin
            /// option leaves the builder's strategy unset.
            /// </summary>
            public Builder(SqlGroupBy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.columns = origin.Columns;
                    if (origin.Strategy.HasValue) { this.strategy.Value = origin.Strategy.Value; }
                }
            }

            public override int TypeId { get { return SqlConstants.GroupBy; } }

            #region Optional member builders

            /// <summary>
            /// Holds the plain columns sequence. columnsBuilder, when it exists, takes priority at
            /// build time.
            /// </summary>
            private Sequence<SqlGroupingElement, SqlComma> columns;
            private SequenceBuilder<SqlGroupingElement, SqlComma> columnsBuilder;

            public SequenceBuilder<SqlGroupingElement, SqlComma> ColumnsBuilder
            {
                // Creates the sequence builder on first access, seeded with the current columns,
                // so later edits go through it.
                get { return columnsBuilder ?? (columnsBuilder = this.CreateSequenceBuilder<SqlGroupingElement, SqlComma>(columns)); }
            }

            public Sequence<SqlGroupingElement, SqlComma> Columns
            {
                get { return columns;}
                // Dropping the builder means edits made through an earlier ColumnsBuilder are
                // discarded in favour of the assigned sequence.
                set { columns = value; SetModified(); columnsBuilder = null; }
            }

            /// <summary>
            /// Holds either a finished strategy node or a builder for one. BuildImpl prefers the
            /// builder's result over the stored value.
            /// </summary>
            private BaseBuilder.Member<SqlGroupByWithStrategy> strategy;

            public SqlGroupByWithStrategy Strategy
            {
                get { return strategy.Value; }
                set { strategy.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a builder for the strategy, created through the given factory and kept in
            /// the strategy member, so its result is used when this builder is built.
            /// </summary>
            public TBuilder GetStrategyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlGroupByWithStrategy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlGroupByWithStrategy, TNode, TBuilder>(factory, ref strategy);
            }

            public void SetStrategyBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlGroupByWithStrategy
            {
                strategy.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's strategy
            /// field rather than to a copy of it.
            /// </summary>
            public MemberProxy<SqlGroupByWithStrategy> GetStrategySlot()
            {
                return CreateMemberProxy<Builder, SqlGroupByWithStrategy>(this,
                    (Builder builder) => ref builder.strategy);
            }

            #endregion

            /// <summary>
            /// With an origin, the origin's Group and By are kept through Copy and only columns and
            /// strategy change. Without one, SqlEmit.GroupBy receives columns, strategy and the
            /// builder's comments. Comments are passed only on that path.
            /// </summary>
            protected override SqlGroupBy BuildImpl()
            {
                if (Origin != null)
                {
                    // Strategy is always wrapped in an Option here, so Copy treats it as supplied
                    // and replaces the origin's strategy with whatever the builder holds, never
                    // falling back to the origin's own value.
                    return Origin.Copy(
                        columns: columnsBuilder?.Build() ?? columns,
                        strategy: (Zenletia.Common.AST.Option.New(strategy.Builder?.Build() ?? strategy.Value)),
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Group and By are not passed; SqlEmit receives only columns, strategy and
                    // comments.
                    return SqlEmit.Instance.GroupBy(
                        columns: columnsBuilder?.Build() ?? columns,
                        strategy: strategy.Builder?.Build() ?? strategy.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member failure from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #region Serializer

        /// <summary>
        /// Provides a serializer for SqlGroupBy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGroupBy>
        {
            public override long Key { get { return SqlGroupBy.uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlGroupBy node, SerializerContext ctx)
            {
                ctx.Write(node.Group);
                ctx.Write(node.By);
                node.Columns.Serialize(ctx);
                node.Strategy.Serialize(ctx);
            }

            protected override SqlGroupBy CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read gives Group and the
                // second gives By. The trailing 0 picks the non-validating constructor.
                return new SqlGroupBy((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlGroupingElement, SqlComma>.Read(ctx), Option<SqlGroupByWithStrategy>.Read(ctx), 0);
            }
        }

        #endregion

        /// <summary>
        /// A null columns argument keeps the current columns. A null strategy (no Option at all)
        /// keeps the current strategy, while any supplied Option, even an empty one, replaces it.
        /// Group and By are always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGroupBy Copy(
            Sequence<SqlGroupingElement, SqlComma> columns = null,
            Option<SqlGroupByWithStrategy>? strategy = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateGroupBy(
                group: this.Group,
                by: this.By,
                columns: columns ?? this.Columns,
                strategy: strategy.HasValue ? strategy.Value : this.Strategy);
            // Records the new node as a copy of this one, using the optional tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs every child, including both keywords, through the replacer context and builds a
            // fresh node from the results.
            return SqlEmit.Instance.CreateGroupBy(
                group: ctx.Apply<SqlKeyword>(Group),
                by: ctx.Apply<SqlKeyword>(By),
                columns: ctx.Apply<SqlGroupingElement, SqlComma>(Columns),
                strategy: ctx.Apply<SqlGroupByWithStrategy>(Strategy));
        }

        public const string NodeName = "GroupBy";

        /// <summary>
        /// Keyword token for GROUP, kept so the node retains its source token.
        /// </summary>
        public readonly SqlKeyword Group;

        public readonly SqlKeyword By;

        /// <summary>
        /// Grouping elements together with their comma separators.
        /// </summary>
        public readonly Sequence<SqlGroupingElement, SqlComma> Columns;

        /// <summary>
        /// Empty when the clause has no WITH suffix.
        /// </summary>
        public readonly Option<SqlGroupByWithStrategy> Strategy;
    }

    /// <summary>
    /// Node for the WITH suffix of GROUP BY: the With keyword followed by a SqlRollUpCubeKeyword.
    /// It follows the same construction, slot, builder and serializer pattern as SqlGroupBy, with
    /// two slots: 0 With and 1 Keyword. Its Builder exposes only Keyword. When an origin exists, a
    /// null Keyword is allowed and means the origin's keyword is kept, because Copy treats null as
    /// "keep". Without an origin, SqlEmit creates the node from the keyword and comments alone, and
    /// a null keyword is rejected by the property setter.
    /// </summary>
    public class SqlGroupByWithStrategy : SqlCompound
    {
        [ExcludeFromCodeCoverage]
        internal SqlGroupByWithStrategy(
            SqlKeyword with,
            SqlRollUpCubeKeyword keyword)
            : this((MemberValidation(with, keyword)) ? @with : null, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword with,
            SqlRollUpCubeKeyword keyword)
        {
            string _nullMember = (with == null) ? "With" : ( (keyword == null) ? "Keyword" : null );
            if (_nullMember != null)
            {
                throw new ArgumentNullException(_nullMember, "SqlGroupByWithStrategy must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlGroupByWithStrategy(
            SqlKeyword with,
            SqlRollUpCubeKeyword keyword,
            int __filler)
            : base(0)
        {
            With = with;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal SqlGroupByWithStrategy(
            SqlKeyword with,
            SqlRollUpCubeKeyword keyword,
            ref LocationInfo locationInfo)
            :this(ref locationInfo, (MemberValidation(with, keyword)) ? @with : null, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlGroupByWithStrategy(
            ref LocationInfo locationInfo,
            SqlKeyword with,
            SqlRollUpCubeKeyword keyword)
            : base(ref locationInfo, false)
        {
            With = with;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected SqlGroupByWithStrategy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlGroupByWithStrategy(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlGroupByWithStrategy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlGroupByWithStrategy(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.GroupByWithStrategy; } } 

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGroupByWithStrategy, SqlGroupByWithStrategy.Builder>
        {
            protected override SqlGroupByWithStrategy CreateErrorNode(ref LocationInfo location) { return new SqlGroupByWithStrategy(ref location); }

            protected override SqlGroupByWithStrategy CreateErrorNode(Sequence<PlainAtom> text) { return new SqlGroupByWithStrategy(text); }

            public override Builder CreateBuilder(SqlGroupByWithStrategy node) { return new Builder(node); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlGroupByWithStrategy, SqlGroupByWithStrategy.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        private const long uniqueKey = 639276723486284873L;

        /// <summary>
        /// Provides a SqlGroupByWithStrategy builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGroupByWithStrategy>
        {
            public Builder(SqlGroupByWithStrategy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId { get { return SqlConstants.GroupByWithStrategy; } }

            #region Required member builders

            private SqlRollUpCubeKeyword keyword;

            public SqlRollUpCubeKeyword Keyword
            {
                get { return keyword; }
                set { if ((Origin == null) && (value == null)) { throw new ArgumentNullException("value", "Keyword value can't be null."); } keyword = value; SetModified(); }
            }

            #endregion

            protected override SqlGroupByWithStrategy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        keyword: keyword,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.GroupByWithStrategy(
                        keyword: keyword,
                        comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #region Serializer

        /// <summary>
        /// Provides a serializer for SqlGroupByWithStrategy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGroupByWithStrategy>
        {
            public override long Key { get { return SqlGroupByWithStrategy.uniqueKey; } }

            protected override void WriteChildren(SqlGroupByWithStrategy node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Keyword);
            }

            protected override SqlGroupByWithStrategy CreateObject(SerializerContext ctx)
            {
                return new SqlGroupByWithStrategy((SqlKeyword)ctx.Read(), (SqlRollUpCubeKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public SqlGroupByWithStrategy Copy(
            SqlRollUpCubeKeyword keyword = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateGroupByWithStrategy(
                with: this.With,
                keyword: keyword == null ? this.Keyword : keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateGroupByWithStrategy(
                with: ctx.Apply<SqlKeyword>(With),
                keyword: ctx.Apply<SqlRollUpCubeKeyword>(Keyword));
        }

        public const string NodeName = "GroupByWithStrategy";

        public readonly SqlKeyword With;

        public readonly SqlRollUpCubeKeyword Keyword;
    }
}
