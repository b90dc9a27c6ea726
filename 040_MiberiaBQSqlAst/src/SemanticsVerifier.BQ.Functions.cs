/*
 * Defines the syntax-tree node for a PIVOT or UNPIVOT clause: a keyword, an optional null-handling
 * clause, a parenthesised aggregate list, FOR and IN parts and an optional alias. Nodes are never
 * changed after construction and come from one of four places: validating constructors, error-node
 * constructors used by the factory, the serializer, or a Builder. The Builder's BuildImpl either
 * copies an origin node through Copy or creates a new node through BQEmit. Tree walkers reach the
 * children through GetSlot in a fixed order of eight slots, and the serializer writes and reads
 * them in that same order, so these orders must stay in step.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.BQ.Sql.Ast
{
    [global::Miberia.Assessment.AssessmentMode.Attributes.Category("Query", true, false)]
    public class BQPivotUnpivotClause : BQCompound, IDynamicGrammarElement
    {
        /// <summary>
        /// Children are kept in source order, and GetSlot, Replace and the serializer all follow
        /// it; on error nodes none of these members is assigned.
        /// </summary>
        public readonly SqlPivotUnpivotKeyword PivotUnpivot;
        /// <summary>
        /// ExclusionClause and Alias are Option wrappers, so an absent clause is held as an Option
        /// without a value rather than as a null reference.
        /// </summary>
        public readonly Option<SqlIncludeExcludeNulls> ExclusionClause;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlExpr, SqlComma> AggregateFunctionList;
        public readonly BQPivotingFor For;
        public readonly BQPivotingIn In;
        public readonly SqlPunctuator Rpar;
        public readonly Option<SqlAsCorrelationName> Alias;

        public const string NodeName = "PivotUnpivotClause";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723730169752L;

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // Returns null on an error node, where PivotUnpivot is null.
            return PivotUnpivot?.Text?.ToUpperInvariant();
        }

        /// <summary>
        /// Validating entry point: MemberValidation runs before the chained call and throws if a
        /// required member is null; otherwise it returns true, so the conditional passes
        /// pivotUnpivot through. The trailing 0 selects the storing constructor, whose extra int
        /// parameter only gives it a different signature from this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> exclusionClause, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateFunctionList, BQPivotingFor @for, BQPivotingIn @in, SqlPunctuator rpar, Option<SqlAsCorrelationName> alias)
            : this(MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, @in, rpar) ? pivotUnpivot : null, exclusionClause, lpar, aggregateFunctionList, @for, @in, rpar, alias, 0)
        {
        }

        /// <summary>
        /// Checks the required members in declaration order and names only the first null one in
        /// the exception; for example, with both lpar and rpar null the exception names Lpar.
        /// ExclusionClause and Alias are not checked, because an empty Option expresses their
        /// absence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateFunctionList, BQPivotingFor @for, BQPivotingIn @in, SqlPunctuator rpar)
        {
            string missing = pivotUnpivot is null ? "PivotUnpivot"
                : lpar is null ? "Lpar"
                : aggregateFunctionList is null ? "AggregateFunctionList"
                : @for is null ? "For"
                : @in is null ? "In"
                : rpar is null ? "Rpar"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "BQPivotUnpivotClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores every member without checking it; the serializer calls this overload directly
        /// with 0, so deserialized nodes never pass through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> exclusionClause, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateFunctionList, BQPivotingFor @for, BQPivotingIn @in, SqlPunctuator rpar, Option<SqlAsCorrelationName> alias, int __filler)
            : base(0)
        {
            PivotUnpivot = pivotUnpivot;
            ExclusionClause = exclusionClause;
            Lpar = lpar;
            AggregateFunctionList = aggregateFunctionList;
            For = @for;
            In = @in;
            Rpar = rpar;
            Alias = alias;
        }

        /// <summary>
        /// Runs the same validation as the other internal constructor, but also takes the source
        /// location by reference and passes false as the base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> exclusionClause, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateFunctionList, BQPivotingFor @for, BQPivotingIn @in, SqlPunctuator rpar, Option<SqlAsCorrelationName> alias, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, @in, rpar) ? pivotUnpivot : null, exclusionClause, lpar, aggregateFunctionList, @for, @in, rpar, alias)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotClause(ref LocationInfo locationInfo, SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> exclusionClause, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateFunctionList, BQPivotingFor @for, BQPivotingIn @in, SqlPunctuator rpar, Option<SqlAsCorrelationName> alias)
            : base(ref locationInfo, false)
        {
            PivotUnpivot = pivotUnpivot;
            ExclusionClause = exclusionClause;
            Lpar = lpar;
            AggregateFunctionList = aggregateFunctionList;
            For = @for;
            In = @in;
            Rpar = rpar;
            Alias = alias;
        }

        /// <summary>
        /// Leaves every member unset and hands the given error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text by NodeFactory; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPivotUnpivotClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node made from a location by NodeFactory; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPivotUnpivotClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.PivotUnpivotClause;

        /// <summary>
        /// Maps a slot index to a child in declaration order. Atoms and compounds fill the slot
        /// directly, while the Option and Sequence members fill it themselves, which lets an absent
        /// clause or the separated list take a slot. Indexes outside 0 to 7 throw, so this range
        /// must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)PivotUnpivot);
                case 1:
                    return ExclusionClause.Fill(ref slot);
                case 2:
                    return slot.Fill((Atom)Lpar);
                case 3:
                    return AggregateFunctionList.Fill(ref slot);
                case 4:
                    return slot.Fill((ICompound)For);
                case 5:
                    return slot.Fill((ICompound)In);
                case 6:
                    return slot.Fill((Atom)Rpar);
                case 7:
                    return Alias.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Lazily creates the shared NodeFactory, which supplies this type's error nodes and
        /// Builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQPivotUnpivotClause, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Parameters left at null or default keep this node's current member. The Option
        /// parameters are nullable, so passing an empty Option differs from passing nothing: with
        /// alias given as an Option without a value, the copy gets that empty Option; with alias
        /// omitted, it keeps this node's alias. Lpar and Rpar cannot be replaced and always come
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQPivotUnpivotClause Copy(SqlPivotUnpivotKeyword pivotUnpivot = null, Option<SqlIncludeExcludeNulls>? exclusionClause = default, Sequence<SqlExpr, SqlComma> aggregateFunctionList = null, BQPivotingFor @for = null, BQPivotingIn @in = null, Option<SqlAsCorrelationName>? alias = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            BQPivotUnpivotClause copy = BQEmit.Instance.CreatePivotUnpivotClause(
                pivotUnpivot is null ? PivotUnpivot : pivotUnpivot,
                exclusionClause.HasValue ? exclusionClause.Value : ExclusionClause,
                Lpar,
                aggregateFunctionList ?? AggregateFunctionList,
                @for ?? For,
                @in ?? In,
                Rpar,
                alias.HasValue ? alias.Value : Alias);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every member, including both punctuators, goes through the replacer
            // context, and a new node is always created through BQEmit.
            return BQEmit.Instance.CreatePivotUnpivotClause(
                ctx.Apply<SqlPivotUnpivotKeyword>(PivotUnpivot),
                ctx.Apply<SqlIncludeExcludeNulls>(ExclusionClause),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlExpr, SqlComma>(AggregateFunctionList),
                ctx.Apply<BQPivotingFor>(For),
                ctx.Apply<BQPivotingIn>(In),
                ctx.Apply<SqlPunctuator>(Rpar),
                ctx.Apply<SqlAsCorrelationName>(Alias));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQPivotUnpivotClause, Builder>
        {
            /// <summary>
            /// Error nodes carry no members, so anything that reads this node, such as
            /// GetGrammarElement, must handle null fields.
            /// </summary>
            protected override BQPivotUnpivotClause CreateErrorNode(ref LocationInfo location)
            {
                return new BQPivotUnpivotClause(ref location);
            }

            protected override BQPivotUnpivotClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQPivotUnpivotClause(text);
            }

            public override Builder CreateBuilder(BQPivotUnpivotClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQPivotUnpivotClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly; the Options
            /// and the sequence write themselves and are read back through their own Read methods.
            /// </summary>
            protected override void WriteChildren(BQPivotUnpivotClause node, SerializerContext ctx)
            {
                ctx.Write<SqlPivotUnpivotKeyword>(node.PivotUnpivot);
                node.ExclusionClause.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Lpar);
                SequenceExt.Serialize<SqlExpr, SqlComma>(node.AggregateFunctionList, ctx);
                ctx.Write<BQPivotingFor>(node.For);
                ctx.Write<BQPivotingIn>(node.In);
                ctx.Write<SqlPunctuator>(node.Rpar);
                node.Alias.Serialize(ctx);
            }

            protected override BQPivotUnpivotClause CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so MemberValidation does not run when a
                // node is read back.
                return new BQPivotUnpivotClause(
                    (SqlPivotUnpivotKeyword)ctx.Read(),
                    Option<SqlIncludeExcludeNulls>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlExpr, SqlComma>.Read(ctx),
                    (BQPivotingFor)ctx.Read(),
                    (BQPivotingIn)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPivotUnpivotClause>
        {
            /// <summary>
            /// Lpar and Rpar have no builder field: a build from an origin reuses the origin's
            /// punctuators through Copy, and a fresh build does not pass them to BQEmit.
            /// </summary>
            private SqlPivotUnpivotKeyword pivotUnpivot;
            /// <summary>
            /// Each Member wrapper holds a plain value and may also hold a child builder; BuildImpl
            /// uses the child builder's result when it is not null and falls back to the plain
            /// value otherwise.
            /// </summary>
            private BaseBuilder.Member<SqlIncludeExcludeNulls> exclusionClause;
            private Sequence<SqlExpr, SqlComma> aggregateFunctionList;
            /// <summary>
            /// Created on demand from aggregateFunctionList; once it exists, its Build result is
            /// used in place of the plain list.
            /// </summary>
            private SequenceBuilder<SqlExpr, SqlComma> aggregateFunctionListBuilder;
            private BaseBuilder.Member<BQPivotingFor> @for;
            private BaseBuilder.Member<BQPivotingIn> @in;
            private BaseBuilder.Member<SqlAsCorrelationName> alias;

            public Builder(BQPivotUnpivotClause origin = null)
                : base(origin)
            {
                // Seeds the fields from the origin so that unchanged members carry over into the
                // build; an optional member is set only when the origin has it, so otherwise its
                // wrapper stays empty.
                if (origin is not null)
                {
                    pivotUnpivot = origin.PivotUnpivot;
                    if (origin.ExclusionClause.HasValue)
                    {
                        exclusionClause.Value = origin.ExclusionClause.Value;
                    }
                    aggregateFunctionList = origin.AggregateFunctionList;
                    @for.Value = origin.For;
                    @in.Value = origin.In;
                    if (origin.Alias.HasValue)
                    {
                        alias.Value = origin.Alias.Value;
                    }
                }
            }

            public override int TypeId => BQConstants.PivotUnpivotClause;

            public SqlPivotUnpivotKeyword PivotUnpivot
            {
                get => pivotUnpivot;
                set
                {
                    // Null is accepted only when editing an origin, where Copy treats a null
                    // keyword as keeping the origin's one; a fresh build must have a keyword.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "PivotUnpivot value can't be null.");
                    }
                    pivotUnpivot = value;
                    SetModified();
                }
            }

            public SqlIncludeExcludeNulls ExclusionClause
            {
                get => exclusionClause.Value;
                set => exclusionClause.SetValue(value, this);
            }

            public TBuilder GetExclusionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIncludeExcludeNulls
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIncludeExcludeNulls, TNode, TBuilder>(factory, ref exclusionClause);
            }

            public void SetExclusionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIncludeExcludeNulls
            {
                exclusionClause.SetBuilder((IAstBuilder<SqlIncludeExcludeNulls>)builder, this);
            }

            public MemberProxy<SqlIncludeExcludeNulls> GetExclusionClauseSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own exclusionClause wrapper rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlIncludeExcludeNulls>(this, builder => ref builder.exclusionClause);
            }

            /// <summary>
            /// The first read creates the sequence builder from the list held at that moment; later
            /// reads return the same builder until the list setter clears it.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> AggregateFunctionListBuilder =>
                aggregateFunctionListBuilder ??= CreateSequenceBuilder<SqlExpr, SqlComma>(aggregateFunctionList);

            public Sequence<SqlExpr, SqlComma> AggregateFunctionList
            {
                get => aggregateFunctionList;
                set
                {
                    // Clearing the sequence builder is required: a builder created earlier would
                    // otherwise still take precedence in BuildImpl, and the newly assigned list
                    // would be ignored.
                    aggregateFunctionList = value;
                    SetModified();
                    aggregateFunctionListBuilder = null;
                }
            }

            public BQPivotingFor For
            {
                get => @for.Value;
                // Null is rejected here even when an origin exists, unlike the PivotUnpivot
                // setter.
                set => @for.SetValue(value ?? throw new ArgumentNullException("value", "For value can't be null."), this);
            }

            public TBuilder GetForBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQPivotingFor
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<BQPivotingFor, TNode, TBuilder>(factory, ref @for);
            }

            public void SetForBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQPivotingFor
            {
                @for.SetBuilder((IAstBuilder<BQPivotingFor>)builder, this);
            }

            public MemberProxy<BQPivotingFor> GetForSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, BQPivotingFor>(this, builder => ref builder.@for);
            }

            public BQPivotingIn In
            {
                get => @in.Value;
                // Like For, a null IN part is rejected whether or not there is an origin.
                set => @in.SetValue(value ?? throw new ArgumentNullException("value", "In value can't be null."), this);
            }

            public TBuilder GetInBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQPivotingIn
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<BQPivotingIn, TNode, TBuilder>(factory, ref @in);
            }

            /// <summary>
            /// Convenience overload that uses BQPivotingIn.Factory; For and the optional members
            /// offer only the factory-taking form.
            /// </summary>
            public BQPivotingIn.Builder GetInBuilder()
            {
                return GetInBuilder<BQPivotingIn, BQPivotingIn.Builder>(BQPivotingIn.Factory);
            }

            public void SetInBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQPivotingIn
            {
                @in.SetBuilder((IAstBuilder<BQPivotingIn>)builder, this);
            }

            public MemberProxy<BQPivotingIn> GetInSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, BQPivotingIn>(this, builder => ref builder.@in);
            }

            /// <summary>
            /// The setter accepts null without a check, unlike For and In.
            /// </summary>
            public SqlAsCorrelationName Alias
            {
                get => alias.Value;
                set => alias.SetValue(value, this);
            }

            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref alias);
            }

            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsCorrelationName
            {
                alias.SetBuilder((IAstBuilder<SqlAsCorrelationName>)builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAliasSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlAsCorrelationName>(this, builder => ref builder.alias);
            }

            /// <summary>
            /// For each member, a child builder's result is used first, then the plain value.
            /// </summary>
            protected override BQPivotUnpivotClause BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so Lpar, Rpar and the keyword,
                // when left null, come from the origin. The optional members are rewrapped with
                // Option.New and passed as non-null values, so the builder's state always replaces
                // the origin's ExclusionClause and Alias.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        pivotUnpivot,
                        Option.New<SqlIncludeExcludeNulls>(((IBuilder<SqlIncludeExcludeNulls>)exclusionClause.Builder)?.Build() ?? exclusionClause.Value),
                        aggregateFunctionListBuilder?.Build() ?? aggregateFunctionList,
                        @for.GetValue(),
                        ((IBuilder<BQPivotingIn>)@in.Builder)?.Build() ?? @in.Value,
                        Option.New<SqlAsCorrelationName>(((IBuilder<SqlAsCorrelationName>)alias.Builder)?.Build() ?? alias.Value),
                        CopyTrackerToken);
                }
                // For a fresh node, an ArgumentNullException from BQEmit is rethrown as the
                // exception that GetMissingMemberException builds from it, so an unset required
                // member is reported through the builder.
                try
                {
                    return BQEmit.Instance.PivotUnpivotClause(
                        pivotUnpivot,
                        @for.GetValue(),
                        ((IBuilder<SqlIncludeExcludeNulls>)exclusionClause.Builder)?.Build() ?? exclusionClause.Value,
                        aggregateFunctionListBuilder?.Build() ?? aggregateFunctionList,
                        ((IBuilder<BQPivotingIn>)@in.Builder)?.Build() ?? @in.Value,
                        ((IBuilder<SqlAsCorrelationName>)alias.Builder)?.Build() ?? alias.Value,
                        Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
