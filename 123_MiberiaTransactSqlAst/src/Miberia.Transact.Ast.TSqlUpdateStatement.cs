/*
 * Represents a T-SQL UPDATE statement as a syntax-tree node: it extends the ANSI UPDATE node with
 * an optional TOP clause stored next to the inherited members. Its children are exposed as five
 * ordered slots (start, TOP, targets, SET clause, options), and the serializer writes and reads
 * them in that same order. Validating constructors reject null required members, while separate
 * constructors build error nodes from a location or from raw text. Changed versions are made
 * through Copy, Replace or the nested Builder, which all end in the TSqlEmit.Instance factory
 * methods; NodeFactory supplies error nodes and builders to shared AST code.
 */
namespace Miberia.Transact.Sql.Ast
{
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.Composition;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    using global::System.Text;
    using global::Zenletia.Common;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Tools;
    using global::Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Assessment.AssessmentMode.Attributes;

    [GrammarElement("UPDATE", true, false)]
    [CategoryAttribute("DML", true, false)]
    public class TSqlUpdateStatement : SqlUpdateStatement, ITSqlAst
    {
        /// <summary>
        /// Copied from TSqlLanguageServices by the static constructor, so initializing this type
        /// also touches that class's static state; every instance constructor reads it and throws
        /// the value away.
        /// </summary>
        private static readonly Nil InitToken;

        public const String NodeName = "UpdateStatement";

        [AfterAttribute("UpdateStart")]
        public readonly Option<TSqlTopClause> TopClause;

        static TSqlUpdateStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        internal TSqlUpdateStatement(SqlUpdateStart updateStart, Option<TSqlTopClause> topClause, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
            : this(MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, topClause, targetTable, setClause, updateOptions, 0)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
        {
            // Reports only the first null member, checked in declaration order: if both
            // targetTable and setClause are null, the exception names "TargetTable".
            string nullArgument =
            (updateStart == null ? "UpdateStart" :
            (targetTable == null ? "TargetTable" :
            (setClause == null ? "SetClause" :
            (updateOptions == null ? "UpdateOptions" :
                null))));
            if (nullArgument != null)
                throw new ArgumentNullException(nullArgument, $"{nameof(TSqlUpdateStatement)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected TSqlUpdateStatement(SqlUpdateStart updateStart, Option<TSqlTopClause> topClause, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, int _filler)
            : base(updateStart, targetTable, setClause, updateOptions, 0)
        {
            _ = InitToken;
            this.TopClause = topClause;
        }

        [ExcludeFromCodeCoverageAttribute()]
        internal TSqlUpdateStatement(SqlUpdateStart updateStart, Option<TSqlTopClause> topClause, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, topClause, targetTable, setClause, updateOptions)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected TSqlUpdateStatement(ref LocationInfo locationInfo, SqlUpdateStart updateStart, Option<TSqlTopClause> topClause, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
            : base(ref locationInfo, updateStart, targetTable, setClause, updateOptions)
        {
            _ = InitToken;
            this.TopClause = topClause;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected TSqlUpdateStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal TSqlUpdateStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal TSqlUpdateStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected TSqlUpdateStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int AstType => TSqlConstants.UpdateStatement;

        [ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)this.UpdateStart);
                case 1:
                    return this.TopClause.Fill(ref slot);
                case 2:
                    return this.TargetTable.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)this.SetClause);
                case 4:
                    return this.UpdateOptions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Factory<TSqlUpdateStatement, Builder>
        {
            protected override TSqlUpdateStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatement(ref location);
            }

            protected override TSqlUpdateStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatement(text);
            }

            public override TSqlUpdateStatement.Builder CreateBuilder(TSqlUpdateStatement node)
            {
                return new TSqlUpdateStatement.Builder(node);
            }
        }

        /// <summary>
        /// Created on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<TSqlUpdateStatement, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverageAttribute()]
        public TSqlUpdateStatement Copy(SqlUpdateStart updateStart = null, Option<TSqlTopClause>? topClause = null, Sequence<ISqlUpdateTarget> targetTable = null, SqlUpdateSetClause setClause = null, Sequence<SqlUpdateOption> updateOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = TSqlEmit.Instance.CreateUpdateStatement(updateStart ?? this.UpdateStart, topClause.HasValue ? topClause.Value : this.TopClause, targetTable ?? this.TargetTable, setClause ?? this.SetClause, updateOptions ?? this.UpdateOptions);
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and builds a fresh node
            // from the results.
            return TSqlEmit.Instance.CreateUpdateStatement(ctx.Apply(this.UpdateStart), ctx.Apply(this.TopClause), ctx.Apply(this.TargetTable), ctx.Apply(this.SetClause), ctx.Apply(this.UpdateOptions));
        }

        [ExcludeFromCodeCoverageAttribute()]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverageAttribute()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUpdateStatement>
        {
            /// <summary>
            /// Returns the constant declared at the end of the class, which identifies this
            /// serializer's records.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlUpdateStatement node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly; moving
                // one line breaks reading of stored data.
                ctx.Write(node.UpdateStart);
                node.TopClause.Serialize(ctx);
                node.TargetTable.Serialize(ctx);
                ctx.Write(node.SetClause);
                node.UpdateOptions.Serialize(ctx);
            }

            protected override TSqlUpdateStatement CreateObject(SerializerContext ctx)
                => new TSqlUpdateStatement((SqlUpdateStart)ctx.Read(), Option<TSqlTopClause>.Read(ctx), Sequence<ISqlUpdateTarget>.Read(ctx), (SqlUpdateSetClause)ctx.Read(), Sequence<SqlUpdateOption>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverageAttribute()]
        new public class Builder : CompoundBuilder<TSqlUpdateStatement>
        {
            /// <summary>
            /// Single members are held in Member wrappers that contain either a value or a
            /// sub-builder. Sequences are kept as the plain value plus a sequence builder that is
            /// created only on demand.
            /// </summary>
            Member<SqlUpdateStart> updateStart;
            Member<TSqlTopClause> topClause;
            Sequence<ISqlUpdateTarget> targetTable;
            SequenceBuilder<ISqlUpdateTarget> targetTableBuilder;
            Member<SqlUpdateSetClause> setClause;
            Sequence<SqlUpdateOption> updateOptions;
            SequenceBuilder<SqlUpdateOption> updateOptionsBuilder;
            public Builder(TSqlUpdateStatement origin = null)
                : base(origin)
            {
                // Seeds the builder from an existing node; the TOP clause is copied only when the
                // origin actually has one.
                if (origin != null)
                {
                    this.updateStart.Value = origin.UpdateStart;
                    if (origin.TopClause.HasValue) this.topClause.Value = origin.TopClause.Value;
                    this.targetTable = origin.TargetTable;
                    this.setClause.Value = origin.SetClause;
                    this.updateOptions = origin.UpdateOptions;
                }
            }

            public override int TypeId => TSqlConstants.UpdateStatement;

            public SqlUpdateStart UpdateStart
            {
                get => updateStart.Value;
                // Required member: null is rejected at once rather than when Build runs.
                set => updateStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UpdateStart value can't be null."), this);
            }

            public TBuilder GetUpdateStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUpdateStart where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed sub-builder stored in the updateStart slot; BuildImpl builds it
                // in place of the stored value.
                return ((IBaseBuilder)this).GetBuilder<SqlUpdateStart, TNode, TBuilder>(factory, ref this.updateStart);
            }

            public void SetUpdateStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdateStart
            {
                this.updateStart.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUpdateStart> GetUpdateStartSlot()
            {
                // Gives a proxy bound by reference to the updateStart field, so writes through it
                // update this builder.
                return CreateMemberProxy(this, static (builder) => ref builder.updateStart);
            }

            public TSqlTopClause TopClause
            {
                get => topClause.Value;
                // Unlike UpdateStart and SetClause, null is accepted because the TOP clause is
                // optional.
                set => topClause.SetValue(value, this);
            }

            public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlTopClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TSqlTopClause, TNode, TBuilder>(factory, ref this.topClause);
            }

            public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlTopClause
            {
                this.topClause.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlTopClause> GetTopClauseSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.topClause);
            }

            public SequenceBuilder<ISqlUpdateTarget> TargetTableBuilder =>
                targetTableBuilder ?? (targetTableBuilder = CreateSequenceBuilder(targetTable));

            public Sequence<ISqlUpdateTarget> TargetTable
            {
                get => targetTable;
                set
                {
                    targetTable = value;
                    this.SetModified();
                    // Drops any sequence builder made from the old value; otherwise BuildImpl
                    // would prefer that stale builder over the newly assigned sequence.
                    this.targetTableBuilder = null;
                }
            }

            public SqlUpdateSetClause SetClause
            {
                get => setClause.Value;
                set => setClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetClause value can't be null."), this);
            }

            public TBuilder GetSetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUpdateSetClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlUpdateSetClause, TNode, TBuilder>(factory, ref this.setClause);
            }

            public SqlUpdateSetClause.Builder GetSetClauseBuilder()
            {
                // Convenience overload that uses the default SqlUpdateSetClause factory.
                return GetSetClauseBuilder(SqlUpdateSetClause.Factory);
            }

            public void SetSetClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdateSetClause
            {
                this.setClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUpdateSetClause> GetSetClauseSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.setClause);
            }

            public SequenceBuilder<SqlUpdateOption> UpdateOptionsBuilder =>
                updateOptionsBuilder ?? (updateOptionsBuilder = CreateSequenceBuilder(updateOptions));

            public Sequence<SqlUpdateOption> UpdateOptions
            {
                get => updateOptions;
                set
                {
                    updateOptions = value;
                    this.SetModified();
                    // Discards the old sequence builder for the same reason as the TargetTable
                    // setter.
                    this.updateOptionsBuilder = null;
                }
            }

            protected override TSqlUpdateStatement BuildImpl()
            {
                // Each member resolves to its sub-builder's result when one exists, otherwise to
                // the stored value. With an origin, Copy is used so the copy is tracked against
                // that origin through CopyTrackerToken, and the TOP result is wrapped with
                // Option.New.
                if (this.Origin != null)
                    return Origin.Copy(updateStart.GetValue(), Option.New(((IBuilder<TSqlTopClause>)topClause.Builder)?.Build() ?? topClause.Value), ((BaseBuilder<Sequence<ISqlUpdateTarget>>)targetTableBuilder)?.Build() ?? targetTable, ((IBuilder<SqlUpdateSetClause>)setClause.Builder)?.Build() ?? setClause.Value, ((BaseBuilder<Sequence<SqlUpdateOption>>)updateOptionsBuilder)?.Build() ?? updateOptions, this.CopyTrackerToken);
                // Without an origin, a fresh node is emitted. An ArgumentNullException caused by
                // an unset required member is turned into the builder's missing-member exception.
                try
                {
                    return TSqlEmit.Instance.UpdateStatement(updateStart.GetValue(), ((IBuilder<TSqlTopClause>)topClause.Builder)?.Build() ?? topClause.Value, ((BaseBuilder<Sequence<ISqlUpdateTarget>>)targetTableBuilder)?.Build() ?? targetTable, ((IBuilder<SqlUpdateSetClause>)setClause.Builder)?.Build() ?? setClause.Value, ((BaseBuilder<Sequence<SqlUpdateOption>>)updateOptionsBuilder)?.Build() ?? updateOptions);
                }
                catch (ArgumentNullException argNull)
                {
                    throw GetMissingMemberException(argNull);
                }
            }
        }

        /// <summary>
        /// Serializer key returned by Serializer.Key; it must not change once data has been written
        /// with it.
        /// </summary>
        private const long uniqueKey = 639276723842652019;
    }
}
