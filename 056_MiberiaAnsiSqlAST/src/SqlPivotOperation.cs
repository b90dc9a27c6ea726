/*
 * Models a SQL PIVOT operation as a syntax-tree node that adds an aggregate-expression list and an
 * optional WITH aggregate list to the members inherited from SqlPivotUnpivotClause. The
 * parser-facing constructors first run MemberValidation, then pass the keyword, parentheses, FOR
 * clause and derived-table parts to the base and keep the two new lists here. The eight children
 * have one fixed order, which GetSlot exposes, the nested Serializer writes and reads back, and
 * Replace rebuilds. Changes go through Copy or the nested Builder, which both create the new node
 * through SqlEmit.Instance; Copy always keeps this node's own parentheses.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// PIVOT node whose keyword, parentheses, FOR clause and derived-table parts live in
    /// SqlPivotUnpivotClause; only the two aggregate lists are stored here.
    /// </summary>
    [Category("Functions & Expressions", true, false)]
    [GrammarElement("PIVOT", true, false)]
    public class SqlPivotOperation : SqlPivotUnpivotClause
    {
        /// <summary>
        /// Required comma-separated list of aggregate expressions. MemberValidation rejects null,
        /// but the serializer constructor does not check it.
        /// </summary>
        [After("Lpar")]
        public readonly Sequence<SqlAggregateExpressionAs, SqlComma> AggregateFunctionList;
        
        /// <summary>
        /// Optional member held as an Option; no constructor rejects it when empty.
        /// </summary>
        [After("For")]
        public readonly Option<SqlWithAggregateFunctionList> WithAggregateFunctionList;

        #region AST Boilerplate
        public const string NodeName = "PivotOperation";

        /// <summary>
        /// Entry point with validation but no location. MemberValidation runs as an argument of the
        /// chained call, so a null required member throws before any base constructor runs. On
        /// success it returns true and pivotUnpivot passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList) : this(MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, rpar) ? pivotUnpivot : null, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList, 0) { }
        /// <summary>
        /// Checks the five required members in order: PivotUnpivot, Lpar, AggregateFunctionList,
        /// For, Rpar. It throws for the first null one only. For example, if Lpar and Rpar are both
        /// null, the exception names "Lpar". The three Option members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, SqlPunctuator rpar)
        {
            // The nested conditional yields the name of the first null member, or null when all
            // five are set.
            var nullMember = pivotUnpivot is null
                ? "PivotUnpivot"
                : lpar is null
                    ? "Lpar"
                    : aggregateFunctionList is null
                        ? "AggregateFunctionList"
                        : @for is null
                            ? "For"
                            : rpar is null
                                ? "Rpar"
                                : default(string);
            if (nullMember != default)
            {
                throw new ArgumentNullException(nullMember, "SqlPivotOperation must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Builds the node without validation. The trailing int is not read here and is passed on
        /// to the base as 0. The Serializer's CreateObject uses this overload, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList, int __filler) : base(pivotUnpivot, lpar, @for, rpar, asDerivedTableName, derivedColumnList, 0)
        {
            this.AggregateFunctionList = aggregateFunctionList;
            this.WithAggregateFunctionList = withAggregateFunctionList;
        }
        /// <summary>
        /// Same validation as the location-free constructor, but the shared LocationInfo is passed
        /// by ref to the base constructor along with the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, rpar) ? pivotUnpivot : null, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList) { }
        [ExcludeFromCodeCoverage]
        protected SqlPivotOperation(ref LocationInfo locationInfo, SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList) : base(ref locationInfo, pivotUnpivot, lpar, @for, rpar, asDerivedTableName, derivedColumnList)
        {
            this.AggregateFunctionList = aggregateFunctionList;
            this.WithAggregateFunctionList = withAggregateFunctionList;
        }

        /// <summary>
        /// Used for nodes flagged as errors. Both aggregate lists stay at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPivotOperation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        #region Unparsed Node
        /// <summary>
        /// Holds raw unparsed text in place of structured members. NodeFactory uses it for error
        /// nodes built from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPivotOperation(Sequence<PlainAtom> text) : base(text) { }
        #endregion
        /// <summary>
        /// Always marks the node as an error by passing true to the base. NodeFactory calls this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPivotOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        #region Error Node
        [ExcludeFromCodeCoverage]
        protected SqlPivotOperation(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.PivotOperation;
            }
        }

        /// <summary>
        /// Maps child indexes 0 to 7 to members in source order. SlotCount, WriteChildren,
        /// CreateObject and Replace all rely on this order, so moving a member means changing all
        /// of them together. Optional members fill the slot through their Option, and a required
        /// member through slot.Fill. Any index outside 0 to 7 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(PivotUnpivot);
                case 1: return slot.Fill(Lpar);
                case 2: return this.AggregateFunctionList.Fill(ref slot);
                case 3: return slot.Fill(For);
                case 4: return this.WithAggregateFunctionList.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                case 6: return this.AsDerivedTableName.Fill(ref slot);
                case 7: return this.DerivedColumnList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases that GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlPivotOperation, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for the generic factory machinery. A location-based
        /// error uses the constructor that sets isError to true. A text-based error uses the
        /// unparsed-node constructor.
        /// </summary>
        class NodeFactory : Zenletia.Common.AST.Factory<SqlPivotOperation, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SqlPivotOperation CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotOperation(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlPivotOperation CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlPivotOperation(text);
            }

            public override Builder CreateBuilder(SqlPivotOperation node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that serializer discovery can find it
        /// without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPivotOperation>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the eight children in slot order. Required members are written as nodes, and
            /// the sequence and Option members use their own Serialize helpers. CreateObject must
            /// read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlPivotOperation node, SerializerContext ctx)
            {
                ctx.Write(node.PivotUnpivot);
                ctx.Write(node.Lpar);
                SequenceExt.Serialize(node.AggregateFunctionList, ctx);
                ctx.Write(node.For);
                node.WithAggregateFunctionList.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.AsDerivedTableName.Serialize(ctx);
                node.DerivedColumnList.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, casting each required node
            /// to its type. The overload ending in 0 builds the node without null checks.
            /// </summary>
            protected override SqlPivotOperation CreateObject(SerializerContext ctx)
            {
                return new SqlPivotOperation((SqlPivotUnpivotKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlAggregateExpressionAs, SqlComma>.Read(ctx), (SqlPivotForClause)ctx.Read(), Option<SqlWithAggregateFunctionList>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlAsClause>.Read(ctx), Option<SqlColumnNameList>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        private const long uniqueKey = 639276723486350214L;

        /// <summary>
        /// Base-class copy hook. It passes default for both aggregate lists so that the copy keeps
        /// this node's own lists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlPivotUnpivotClause CopyPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, Option<SqlAsClause>? asDerivedTableName, Option<SqlColumnNameList>? derivedColumnList, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(pivotUnpivot, default, @for, default, asDerivedTableName, derivedColumnList, trackerTokenSource);
        }

        /// <summary>
        /// Returns a new node in which each null or default argument falls back to this node's
        /// value. Lpar and Rpar cannot be overridden and are always taken from this node. The copy
        /// is built by SqlEmit.Instance, and TrackCopy then records it against the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPivotOperation Copy(SqlPivotUnpivotKeyword pivotUnpivot = null, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList = null, SqlPivotForClause @for = null, Option<SqlWithAggregateFunctionList>? withAggregateFunctionList = default, Option<SqlAsClause>? asDerivedTableName = default, Option<SqlColumnNameList>? derivedColumnList = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreatePivotOperation(pivotUnpivot ?? this.PivotUnpivot, this.Lpar, aggregateFunctionList ?? this.AggregateFunctionList, @for ?? this.For, withAggregateFunctionList ?? this.WithAggregateFunctionList, this.Rpar, asDerivedTableName ?? this.AsDerivedTableName, derivedColumnList ?? this.DerivedColumnList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each of the eight children in slot order and builds a new node
        /// from the results through SqlEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePivotOperation(ctx.Apply(this.PivotUnpivot), ctx.Apply(this.Lpar), ctx.Apply(this.AggregateFunctionList), ctx.Apply(this.For), ctx.Apply(this.WithAggregateFunctionList), ctx.Apply(this.Rpar), ctx.Apply(this.AsDerivedTableName), ctx.Apply(this.DerivedColumnList));
        }

        /// <summary>
        /// Mutable staging area for a PIVOT node. Starting from an origin node, it later produces a
        /// Copy of that node. Starting without one, it builds a fresh node through
        /// SqlEmit.Instance.PivotOperation.
        /// </summary>
        public class Builder : CompoundBuilder<SqlPivotOperation>
        {
            /// <summary>
            /// Plain fields, so neither can hold a nested builder. The aggregate list gets its own
            /// SequenceBuilder below.
            /// </summary>
            private SqlPivotUnpivotKeyword pivotUnpivot;
            private Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList;
            /// <summary>
            /// Created lazily from the current list on first access. Once it exists, BuildImpl uses
            /// its Build result instead of the aggregateFunctionList field.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<SqlAggregateExpressionAs, SqlComma> AggregateFunctionListBuilder => this.aggregateFunctionListBuilder ?? (this.aggregateFunctionListBuilder = CreateSequenceBuilder(aggregateFunctionList));
            private SequenceBuilder<SqlAggregateExpressionAs, SqlComma> aggregateFunctionListBuilder;
            /// <summary>
            /// Each Member can hold either a value or a nested builder. BuildImpl prefers the
            /// builder's output when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlPivotForClause> @for;
            private BaseBuilder.Member<SqlWithAggregateFunctionList> withAggregateFunctionList;
            private BaseBuilder.Member<SqlAsClause> asDerivedTableName;
            private BaseBuilder.Member<SqlColumnNameList> derivedColumnList;

            /// <summary>
            /// Copies the origin's members into the builder. Optional members are copied only when
            /// the origin's Option has a value, so an empty one stays unset.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SqlPivotOperation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.pivotUnpivot = origin.PivotUnpivot;
                    this.aggregateFunctionList = origin.AggregateFunctionList;
                    this.@for.Value = origin.For;
                    if (origin.WithAggregateFunctionList.HasValue)
                    {
                        this.withAggregateFunctionList.Value = origin.WithAggregateFunctionList.Value;
                    }
                    if (origin.AsDerivedTableName.HasValue)
                    {
                        this.asDerivedTableName.Value = origin.AsDerivedTableName.Value;
                    }
                    if (origin.DerivedColumnList.HasValue)
                    {
                        this.derivedColumnList.Value = origin.DerivedColumnList.Value;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotOperation;
                }
            }

            /// <summary>
            /// The node's PIVOT/UNPIVOT keyword.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SqlPivotUnpivotKeyword PivotUnpivot
            {
                get
                {
                    return this.pivotUnpivot;
                }

                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted, and BuildImpl then passes it to Copy, which falls back to the
                    // origin's keyword.
                    if (this.Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "PivotUnpivot value can't be null.");
                    }
                    this.pivotUnpivot = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.Sequence<SqlAggregateExpressionAs, SqlComma> AggregateFunctionList
            {
                get
                {
                    return this.aggregateFunctionList;
                }

                // Setting the list discards any existing sequence builder. Otherwise BuildImpl
                // would build from the stale builder and ignore the new value.
                set
                {
                    this.aggregateFunctionList = value;
                    SetModified();
                    this.aggregateFunctionListBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            public SqlPivotForClause For
            {
                get
                {
                    return @for.Value;
                }

                // Null is always rejected here, with or without an origin.
                set
                {
                    @for.SetValue(value ?? throw new ArgumentNullException(nameof(value), "For value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetForBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlPivotForClause where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @for);

            [ExcludeFromCodeCoverage]
            public SqlPivotForClause.Builder GetForBuilder() => GetForBuilder<SqlPivotForClause, SqlPivotForClause.Builder>(SqlPivotForClause.Factory);

            [ExcludeFromCodeCoverage]
            public void SetForBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlPivotForClause => @for.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlPivotForClause> GetForSlot() => CreateMemberProxy<Builder, SqlPivotForClause>(this, builder => ref builder.@for);

            [ExcludeFromCodeCoverage]
            public SqlWithAggregateFunctionList WithAggregateFunctionList
            {
                get
                {
                    return withAggregateFunctionList.Value;
                }

                // Null is passed straight to the Member without a check, because this member is
                // optional.
                set
                {
                    withAggregateFunctionList.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetForBuilder, but for the optional WITH aggregate list.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetWithAggregateFunctionListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithAggregateFunctionList where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref withAggregateFunctionList);

            [ExcludeFromCodeCoverage]
            public SqlWithAggregateFunctionList.Builder GetWithAggregateFunctionListBuilder() => GetWithAggregateFunctionListBuilder<SqlWithAggregateFunctionList, SqlWithAggregateFunctionList.Builder>(SqlWithAggregateFunctionList.Factory);

            [ExcludeFromCodeCoverage]
            public void SetWithAggregateFunctionListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlWithAggregateFunctionList => withAggregateFunctionList.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlWithAggregateFunctionList> GetWithAggregateFunctionListSlot() => CreateMemberProxy<Builder, SqlWithAggregateFunctionList>(this, builder => ref builder.withAggregateFunctionList);

            [ExcludeFromCodeCoverage]
            public SqlAsClause AsDerivedTableName
            {
                get
                {
                    return asDerivedTableName.Value;
                }

                set
                {
                    asDerivedTableName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetForBuilder, but for the optional derived-table alias. No parameterless
            /// overload is provided for this member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetAsDerivedTableNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsClause where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref asDerivedTableName);

            [ExcludeFromCodeCoverage]
            public void SetAsDerivedTableNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlAsClause => asDerivedTableName.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlAsClause> GetAsDerivedTableNameSlot() => CreateMemberProxy<Builder, SqlAsClause>(this, builder => ref builder.asDerivedTableName);

            [ExcludeFromCodeCoverage]
            public SqlColumnNameList DerivedColumnList
            {
                get
                {
                    return derivedColumnList.Value;
                }

                set
                {
                    derivedColumnList.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetForBuilder, but for the optional derived column list. The
            /// parameterless overload below uses SqlColumnNameList.Factory.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetDerivedColumnListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref derivedColumnList);

            [ExcludeFromCodeCoverage]
            public SqlColumnNameList.Builder GetDerivedColumnListBuilder() => GetDerivedColumnListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);

            [ExcludeFromCodeCoverage]
            public void SetDerivedColumnListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlColumnNameList => derivedColumnList.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlColumnNameList> GetDerivedColumnListSlot() => CreateMemberProxy<Builder, SqlColumnNameList>(this, builder => ref builder.derivedColumnList);

            /// <summary>
            /// For each member, takes a nested builder's output when one exists, otherwise the
            /// stored value. The origin branch wraps optional values in Option.New before passing
            /// them to Copy. The fresh branch passes no parentheses and adds the builder's
            /// Comments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SqlPivotOperation BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy falls back to the origin for null arguments and always keeps the
                    // origin's Lpar and Rpar.
                    return Origin.Copy(pivotUnpivot: this.pivotUnpivot, aggregateFunctionList: this.aggregateFunctionListBuilder?.Build() ?? this.aggregateFunctionList, @for: this.@for.GetValue(), withAggregateFunctionList: Option.New(this.withAggregateFunctionList.Builder?.Build() ?? this.withAggregateFunctionList.Value), asDerivedTableName: Option.New(this.asDerivedTableName.Builder?.Build() ?? this.asDerivedTableName.Value), derivedColumnList: Option.New(this.derivedColumnList.Builder?.Build() ?? this.derivedColumnList.Value), trackerTokenSource: CopyTrackerToken); 
                }
                try
                {
                    return SqlEmit.Instance.PivotOperation(this.pivotUnpivot, this.@for.GetValue(), this.aggregateFunctionListBuilder?.Build() ?? this.aggregateFunctionList, this.withAggregateFunctionList.Builder?.Build() ?? this.withAggregateFunctionList.Value, this.asDerivedTableName.Builder?.Build() ?? this.asDerivedTableName.Value, this.derivedColumnList.Builder?.Build() ?? this.derivedColumnList.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
