/*
 * Models an Oracle PIVOT/UNPIVOT operation as an AST node: the ANSI SqlPivotOperation plus an
 * optional Xml keyword. The internal constructors first run MemberValidation on the required
 * members, then hand off to protected constructors that store Xml and touch InitToken; further
 * constructors make error nodes. GetSlot exposes nine child slots in source order. Copy, Replace
 * and the Builder all create new nodes through OraEmit.Instance. The nested Serializer writes the
 * children in slot order and reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraPivotOperation : SqlPivotOperation
    {
        /// <summary>
        /// Kept as an Option that is empty when the keyword is absent; GetSlot places it at index
        /// 1, between PivotUnpivot and Lpar, as the After attribute indicates.
        /// </summary>
        [After("PivotUnpivot")]
        public readonly Option<OraKeyword> Xml;

        public const string NodeName = "PivotOperation";
        /// <summary>
        /// Set from OraLanguageServices.InitToken in the static constructor. Each instance
        /// constructor reads it, so OraLanguageServices goes through static initialization before
        /// any node is built.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// Created on first access of the Factory property and reused after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, which identifies this node type's serializer.
        /// </summary>
        const long uniqueKey = 639276723780808875L;

        static OraPivotOperation()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation throws before the chained constructor runs if a required member is
        /// null. Otherwise the ternary yields pivotUnpivot unchanged. The trailing 0 selects the
        /// protected overload that does no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<OraKeyword> xml, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList)
            : this(MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, rpar) ? pivotUnpivot : null, xml, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, SqlPunctuator rpar)
        {
            // Only the five required members are checked, in declaration order, and the first null
            // one is named. For example, with both lpar and rpar null the message names "Lpar".
            // The optional members and xml may be empty.
            var message = pivotUnpivot is null ? "PivotUnpivot" : lpar is null ? "Lpar" : aggregateFunctionList is null ? "AggregateFunctionList" : @for is null ? "For" : rpar is null ? "Rpar" : null;
            if (message != null)
            {
                // The first argument is the parameter name, so it carries the member name chosen
                // above.
                throw new ArgumentNullException(message, nameof(OraPivotOperation) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only makes this signature differ from the internal
        /// constructor. CreateObject also calls this overload, so deserialized nodes skip
        /// MemberValidation here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<OraKeyword> xml, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList, int __filler)
            : base(pivotUnpivot, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList, 0)
        {
            // The read is discarded. Its only effect is to make sure the static initialization
            // described at InitToken has run.
            _ = InitToken;
            this.Xml = xml;
        }

        /// <summary>
        /// Does the same as the first internal constructor, but also passes the source location on
        /// to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<OraKeyword> xml, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, rpar) ? pivotUnpivot : null, xml, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPivotOperation(ref LocationInfo locationInfo, SqlPivotUnpivotKeyword pivotUnpivot, Option<OraKeyword> xml, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList)
            : base(ref locationInfo, pivotUnpivot, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList)
        {
            _ = InitToken;
            this.Xml = xml;
        }

        /// <summary>
        /// Builds an error node from a location and an error flag. Xml keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPivotOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text. No members other than the text
        /// are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPivotOperation(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag to the base; NodeFactory uses this for
        /// location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPivotOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom. Xml keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPivotOperation(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PivotOperation;

        /// <summary>
        /// Index 1 is Xml, so every base member after PivotUnpivot sits one index higher than its
        /// position in the base constructor's argument list. Optional and sequence members fill the
        /// slot through their own Fill method; node members go through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.PivotUnpivot);
                case 1: return this.Xml.Fill(ref slot);
                case 2: return slot.Fill(this.Lpar);
                case 3: return this.AggregateFunctionList.Fill(ref slot);
                case 4: return slot.Fill(this.For);
                case 5: { var self = this.WithAggregateFunctionList; return self.Fill(ref slot); }
                case 6: return slot.Fill(this.Rpar);
                case 7: { var self = this.AsDerivedTableName; return self.Fill(ref slot); }
                case 8: { var self = this.DerivedColumnList; return self.Fill(ref slot); }
                // Any index outside 0–8 throws, which matches SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        /// <summary>
        /// Hides the base Factory, so callers get builders typed for this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraPivotOperation, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Lets base-class copy logic produce an OraPivotOperation. Because xml and the lists are
        /// not passed, they keep this node's values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlPivotUnpivotClause CopyPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, Option<SqlAsClause>? asDerivedTableName, Option<SqlColumnNameList>? derivedColumnList, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(pivotUnpivot, @for: @for, asDerivedTableName: asDerivedTableName, derivedColumnList: derivedColumnList, trackerTokenSource: trackerTokenSource);
        [ExcludeFromCodeCoverage]
        public OraPivotOperation Copy(
            SqlPivotUnpivotKeyword pivotUnpivot = null,
            bool? xml = null,
            Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList = null,
            SqlPivotForClause @for = null,
            Option<SqlWithAggregateFunctionList>? withAggregateFunctionList = null,
            Option<SqlAsClause>? asDerivedTableName = null,
            Option<SqlColumnNameList>? derivedColumnList = null,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps this node's current value. For xml, null keeps this.Xml, true
            // creates a fresh Xml keyword and false gives an empty option. For example, Copy(xml:
            // false) drops the keyword and keeps every other member. Lpar and Rpar are always
            // reused, because the method cannot change them.
            var newOraPivotOperation = OraEmit.Instance.CreatePivotOperation(
                pivotUnpivot ?? this.PivotUnpivot,
                xml.HasValue ? xml.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Xml : Option.Empty : this.Xml,
                this.Lpar,
                aggregateFunctionList ?? this.AggregateFunctionList,
                @for ?? this.For,
                withAggregateFunctionList ?? this.WithAggregateFunctionList,
                this.Rpar,
                asDerivedTableName ?? this.AsDerivedTableName,
                derivedColumnList ?? this.DerivedColumnList);
            // Records that the new node was copied from this one, using the supplied tracker token
            // source.
            this.TrackCopy(newOraPivotOperation, trackerTokenSource);
            return newOraPivotOperation;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, in slot order, is passed through the replacer context, and a new node
            // is built from the results; this node itself is not changed.
            return OraEmit.Instance.CreatePivotOperation(
                ctx.Apply(this.PivotUnpivot),
                ctx.Apply(this.Xml),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.AggregateFunctionList),
                ctx.Apply(this.For),
                ctx.Apply(this.WithAggregateFunctionList),
                ctx.Apply(this.Rpar),
                ctx.Apply(this.AsDerivedTableName),
                ctx.Apply(this.DerivedColumnList));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<OraPivotOperation, Builder>
        {
            /// <summary>
            /// These two overloads route to the error-node constructors, so a failed parse still
            /// yields an OraPivotOperation.
            /// </summary>
            protected override OraPivotOperation CreateErrorNode(ref LocationInfo location)
                => new OraPivotOperation(ref location);

            protected override OraPivotOperation CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPivotOperation(text);

            /// <summary>
            /// The builder starts from an existing node, which becomes its Origin.
            /// </summary>
            public override Builder CreateBuilder(OraPivotOperation node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraPivotOperation>
        {
            /// <summary>
            /// Must not clash with any other serializer's key, since the key ties serialized data
            /// to this class.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPivotOperation node, SerializerContext ctx)
            {
            	// Written in slot order, the order CreateObject reads them back.
            	ctx.Write<SqlPivotUnpivotKeyword>(node.PivotUnpivot);
            	// Options and sequences serialize themselves, and single nodes go through
            	// ctx.Write. CreateObject must mirror each call's kind as well as its order.
            	node.Xml.Serialize(ctx);
            	ctx.Write<SqlPunctuator>(node.Lpar);
            	node.AggregateFunctionList.Serialize(ctx);
            	ctx.Write<SqlPivotForClause>(node.For);
            	node.WithAggregateFunctionList.Serialize(ctx);
            	ctx.Write<SqlPunctuator>(node.Rpar);
            	node.AsDerivedTableName.Serialize(ctx);
            	node.DerivedColumnList.Serialize(ctx);
            }

            /// <summary>
            /// Reads members in the order WriteChildren wrote them and uses the overload with the
            /// filler parameter.
            /// </summary>
            protected override OraPivotOperation CreateObject(SerializerContext ctx)
                => new OraPivotOperation((SqlPivotUnpivotKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlAggregateExpressionAs, SqlComma>.Read(ctx), (SqlPivotForClause)ctx.Read(), Option<SqlWithAggregateFunctionList>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlAsClause>.Read(ctx), Option<SqlColumnNameList>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new partial class Builder : CompoundBuilder<OraPivotOperation>
        {
            /// <summary>
            /// pivotUnpivot and xml are plain fields, and null means "not set". In BuildImpl with
            /// an Origin, a null value keeps the origin's member.
            /// </summary>
            SqlPivotUnpivotKeyword pivotUnpivot;
            bool? xml;
            Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList;
            /// <summary>
            /// Made lazily from aggregateFunctionList. When present, BuildImpl builds from it
            /// instead of the stored list.
            /// </summary>
            SequenceBuilder<SqlAggregateExpressionAs, SqlComma> aggregateFunctionListBuilder;
            /// <summary>
            /// Each Member can hold either a finished node or a child builder. BuildImpl prefers
            /// the builder's result when there is one.
            /// </summary>
            BaseBuilder.Member<SqlPivotForClause> @for;
            BaseBuilder.Member<SqlWithAggregateFunctionList> withAggregateFunctionList;
            BaseBuilder.Member<SqlAsClause> asDerivedTableName;
            BaseBuilder.Member<SqlColumnNameList> derivedColumnList;

            public override int TypeId => OraConstants.PivotOperation;

            public SqlPivotUnpivotKeyword PivotUnpivot
            {
                get { return this.pivotUnpivot; }
                set
                {
                    // Null is only rejected when there is no Origin, because with an Origin a null
                    // later makes Copy keep the origin's keyword.
                    if (this.Origin is null && value is null)
                        throw new ArgumentNullException(nameof(value), "PivotUnpivot value can't be null.");
                    this.pivotUnpivot = value;
                    this.SetModified();
                }
            }

            public bool? Xml
            {
                get { return this.xml; }
                set
                {
                    // Has three states: null keeps the origin's choice, true adds the Xml keyword
                    // and false removes it.
                    this.xml = value;
                    this.SetModified();
                }
            }

            public SequenceBuilder<SqlAggregateExpressionAs, SqlComma> AggregateFunctionListBuilder
                => aggregateFunctionListBuilder ?? (aggregateFunctionListBuilder = this.CreateSequenceBuilder(aggregateFunctionList));

            public Sequence<SqlAggregateExpressionAs, SqlComma> AggregateFunctionList
            {
                get { return this.aggregateFunctionList; }
                set
                {
                    this.aggregateFunctionList = value;
                    this.SetModified();
                    // Drops any pending list builder, so the list assigned here is what BuildImpl
                    // uses.
                    this.aggregateFunctionListBuilder = null;
                }
            }

            public SqlPivotForClause For
            {
                get => this.@for.Value;
                // For is required, so null throws here, even when there is an Origin.
                set => @for.SetValue(value ?? throw new ArgumentNullException(nameof(value), "For value can't be null."), this);
            }

            public TBuilder GetForBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlPivotForClause
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder(factory, ref this.@for);

            public SqlPivotForClause.Builder GetForBuilder()
                => GetForBuilder(SqlPivotForClause.Factory);

            public void SetForBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlPivotForClause
                => SetBuilder(builder, ref this.@for);

            public MemberProxy<SqlPivotForClause> GetForSlot()
                => CreateMemberProxy<Builder, SqlPivotForClause>(this, (Builder b) => ref b.@for);

            public SqlWithAggregateFunctionList WithAggregateFunctionList
            {
                get => this.withAggregateFunctionList.Value;
                set => withAggregateFunctionList.SetValue(value, this);
            }

            public TBuilder GetWithAggregateFunctionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlWithAggregateFunctionList
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder(factory, ref this.withAggregateFunctionList);

            public SqlWithAggregateFunctionList.Builder GetWithAggregateFunctionListBuilder()
                => GetWithAggregateFunctionListBuilder(SqlWithAggregateFunctionList.Factory);

            public void SetWithAggregateFunctionListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWithAggregateFunctionList
                => SetBuilder(builder, ref this.withAggregateFunctionList);

            public MemberProxy<SqlWithAggregateFunctionList> GetWithAggregateFunctionListSlot()
                => CreateMemberProxy<Builder, SqlWithAggregateFunctionList>(this, (Builder b) => ref b.withAggregateFunctionList);

            public SqlAsClause AsDerivedTableName
            {
                get => this.asDerivedTableName.Value;
                set => asDerivedTableName.SetValue(value, this);
            }

            public TBuilder GetAsDerivedTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlAsClause
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder(factory, ref this.asDerivedTableName);

            public void SetAsDerivedTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
                => SetBuilder(builder, ref this.asDerivedTableName);

            public MemberProxy<SqlAsClause> GetAsDerivedTableNameSlot()
                => CreateMemberProxy<Builder, SqlAsClause>(this, (Builder b) => ref b.asDerivedTableName);

            public SqlColumnNameList DerivedColumnList
            {
                get => this.derivedColumnList.Value;
                set => derivedColumnList.SetValue(value, this);
            }

            public TBuilder GetDerivedColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlColumnNameList
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder(factory, ref this.derivedColumnList);

            public SqlColumnNameList.Builder GetDerivedColumnListBuilder()
                => GetDerivedColumnListBuilder(SqlColumnNameList.Factory);

            public void SetDerivedColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameList
                => SetBuilder(builder, ref this.derivedColumnList);

            public MemberProxy<SqlColumnNameList> GetDerivedColumnListSlot()
                => CreateMemberProxy<Builder, SqlColumnNameList>(this, (Builder b) => ref b.derivedColumnList);

            protected override OraPivotOperation BuildImpl()
            {
                // With an Origin, BuildImpl copies the origin rather than building from scratch.
                // pivotUnpivot and xml still fall back to the origin when null. The three optional
                // members are always passed as Option values, not as null, so Copy takes the
                // builder's state for them and never the origin's.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        pivotUnpivot,
                        xml,
                        aggregateFunctionListBuilder?.Build() ?? this.aggregateFunctionList,
                        this.@for.GetValue(),
                        Option.New<SqlWithAggregateFunctionList>(withAggregateFunctionList.Builder?.Build() ?? withAggregateFunctionList.Value),
                        Option.New<SqlAsClause>(asDerivedTableName.Builder?.Build() ?? asDerivedTableName.Value),
                        Option.New<SqlColumnNameList>(derivedColumnList.Builder?.Build() ?? derivedColumnList.Value),
                        this.CopyTrackerToken);
                }
                // Without an Origin, the node is built from scratch; note that this factory takes
                // @for before xml, unlike CreatePivotOperation. The builder's Comments are
                // attached as well.
                try
                {
                    return OraEmit.Instance.PivotOperation(
                        pivotUnpivot,
                        @for.GetValue(),
                        xml,
                        aggregateFunctionListBuilder?.Build() ?? aggregateFunctionList,
                        withAggregateFunctionList.Builder?.Build() ?? withAggregateFunctionList.Value,
                        asDerivedTableName.Builder?.Build() ?? asDerivedTableName.Value,
                        derivedColumnList.Builder?.Build() ?? derivedColumnList.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument error caused by an unset required member into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
