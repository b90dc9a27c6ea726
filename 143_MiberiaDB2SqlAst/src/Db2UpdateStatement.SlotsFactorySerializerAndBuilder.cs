/*
 * Defines the DB2 UPDATE statement node, which extends the ANSI update statement with an optional
 * INCLUDE column list, and supplies its slot access, node factory, copy and replace helpers,
 * binary serializer and mutable builder. The internal constructors check the required members
 * first and then hand off to protected constructors that pass everything to the base class and
 * store IncludeColumns. GetSlot, Replace, the serializer and the builder all handle the members in
 * one fixed order: UpdateStart, TargetTable, IncludeColumns, SetClause, UpdateOptions. The builder
 * holds either a plain value or a child builder for each member, and BuildImpl prefers a child
 * builder's result over the stored value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

// Defines Db2 UpdateStatement: 
//   Db2UpdateStatement = SqlUpdateStart (Sequence DB2ColumnReference)? PerfPlain? 'SET' ...
//                        ('INCLUDE' ...)? SqlSetClause ('WHERE' ...) SqlWhereCurrentPosition? ?SqlReportError ?SqlUpdateTrailingOption 
//   Mixin order:   UpdateStart, TargetTable, IncludeColumns, SetClause, SqlWhere, WhereCurrentPosition, ReportError, UpdateTrailingOption
namespace Miberia.DB2.Sql.Ast
{
    public partial class Db2UpdateStatement :
        SqlUpdateStatement, IDb2Ast
    {
        /// <summary>
        /// Optional member placed between TargetTable and SetClause; it is slot 2 in GetSlot and
        /// the third value in the serializer, so moving it means changing both.
        /// </summary>
        [After("TargetTable")]
        public readonly Option<Db2IncludeColumns> IncludeColumns;

        public const string NodeName = "UpdateStatement";
        /// <summary>
        /// Assigned only by the static constructor from Db2LanguageServices.InitToken, so
        /// initializing this type also initializes Db2LanguageServices; each instance constructor
        /// just reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data; it must
        /// stay unique among serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723740824180L;

        /// <summary>
        /// Public-facing entry point: MemberValidation runs inside the constructor-initializer
        /// arguments, so a null required member raises ArgumentNullException before any base
        /// constructor runs; the trailing 0 selects the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2UpdateStatement(
            SqlUpdateStart updateStart, 
            Sequence<ISqlUpdateTarget> targetTable, 
            Option<Db2IncludeColumns> includeColumns, 
            SqlUpdateSetClause setClause, 
            Sequence<SqlUpdateOption> updateOptions) : this(
                MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, // this will throw if it's null
                targetTable, 
                includeColumns, 
                setClause, 
                updateOptions,
                0)
        {
        }

        /// <summary>
        /// Reports only the first null member, checked in the order UpdateStart, TargetTable,
        /// SetClause, UpdateOptions. With TargetTable and SetClause both null, the exception's
        /// parameter name is "TargetTable". IncludeColumns is not checked because Option is a value
        /// type and cannot be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlUpdateStart updateStart, 
            Sequence<ISqlUpdateTarget> targetTable, 
            SqlUpdateSetClause setClause, 
            Sequence<SqlUpdateOption> updateOptions)
        {
            var missing =
                updateStart == null ? "UpdateStart" :
                targetTable == null ? "TargetTable" :
                setClause == null ? "SetClause" :
                updateOptions == null ? "UpdateOptions" :
                null;
            if (missing != null)
                throw new ArgumentNullException(missing, $"{nameof(Db2UpdateStatement)} must not contain null members.");

            // Only reached when nothing is null; returning true lets callers use the check inside
            // a conditional expression.
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating internal
        /// one with the same members; it does no null checks, and the Serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2UpdateStatement(
            SqlUpdateStart updateStart, 
            Sequence<ISqlUpdateTarget> targetTable, 
            Option<Db2IncludeColumns> includeColumns, 
            SqlUpdateSetClause setClause, 
            Sequence<SqlUpdateOption> updateOptions,
            int __filler) : base(
                updateStart, 
                targetTable, 
                setClause, 
                updateOptions,
                0
            )
        {
            // Reading the static field makes sure this type, and through it Db2LanguageServices,
            // is initialized before the instance is used.
            var _ = InitToken;

            IncludeColumns = includeColumns;;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is forwarded by
        /// reference through to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2UpdateStatement(
            SqlUpdateStart updateStart, 
            Sequence<ISqlUpdateTarget> targetTable, 
            Option<Db2IncludeColumns> includeColumns, 
            SqlUpdateSetClause setClause, 
            Sequence<SqlUpdateOption> updateOptions, 
            ref LocationInfo locationInfo) : this(
                ref locationInfo,
                MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, // this will throw if it's null
                targetTable, 
                includeColumns, 
                setClause, 
                updateOptions
            )
        {
        }

        /// <summary>
        /// Location-aware counterpart of the filler overload; it does no null checks of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2UpdateStatement(
            ref LocationInfo locationInfo, 
            SqlUpdateStart updateStart, 
            Sequence<ISqlUpdateTarget> targetTable, 
            Option<Db2IncludeColumns> includeColumns, 
            SqlUpdateSetClause setClause, 
            Sequence<SqlUpdateOption> updateOptions) : base(
                ref locationInfo, 
                updateStart, 
                targetTable, 
                setClause, 
                updateOptions
            )
        {
            var _ = InitToken;

            IncludeColumns = includeColumns;;
        }

        /// <summary>
        /// Builds a node that carries only location and an error flag; IncludeColumns keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2UpdateStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text atoms; NodeFactory uses it for error nodes created from
        /// text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2UpdateStatement(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for error nodes created from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2UpdateStatement(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2UpdateStatement(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Same id that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.UpdateStatement;
        /// <summary>
        /// Indexes 0 to 4 match SlotCount; sequences and the optional IncludeColumns fill the slot
        /// themselves, and the count they return is passed back. Any other index, negative
        /// included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(UpdateStart); 
                case 1: return TargetTable.Fill(ref slot); 
                case 2: return IncludeColumns.Fill(ref slot); 
                case 3: return slot.Fill(SetClause); 
                case 4: return UpdateOptions.Fill(ref slot); 
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Gives the generic Factory what it needs: error nodes from a location or from text, and a
        /// Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2UpdateStatement, Builder>
        {
            protected override Db2UpdateStatement CreateErrorNode(ref LocationInfo location)
                => new Db2UpdateStatement(ref location);

            protected override Db2UpdateStatement CreateErrorNode(Sequence<PlainAtom> text)
                => new Db2UpdateStatement(text);

            public override Builder CreateBuilder(Db2UpdateStatement node)
                => new Builder(node);
        }

        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is created on first access and cached in the factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2UpdateStatement, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. Because includeColumns is a nullable Option,
        /// passing an empty Option removes the INCLUDE list, while null keeps it. Required members
        /// therefore cannot be cleared through Copy. The new node comes from Db2Emit and is
        /// registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2UpdateStatement Copy(
            SqlUpdateStart updateStart = null, 
            Sequence<ISqlUpdateTarget> targetTable = null, 
            Option<Db2IncludeColumns>? includeColumns = null, 
            SqlUpdateSetClause setClause = null, 
            Sequence<SqlUpdateOption> updateOptions = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateUpdateStatement(
                updateStart: updateStart ?? UpdateStart, 
                targetTable: targetTable ?? TargetTable, 
                includeColumns: includeColumns ?? IncludeColumns, 
                setClause: setClause ?? SetClause, 
                updateOptions: updateOptions ?? UpdateOptions);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and rebuilds the node through
        /// Db2Emit, so any replaced child produces a new statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => Db2Emit.Instance.CreateUpdateStatement(
            updateStart: ctx.Apply(UpdateStart), 
            targetTable: ctx.Apply(TargetTable), 
            includeColumns: ctx.Apply(IncludeColumns), 
            setClause: ctx.Apply(SetClause), 
            updateOptions: ctx.Apply(UpdateOptions));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        static Db2UpdateStatement()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered by contract;
        /// WriteChildren and CreateObject must use the same member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2UpdateStatement node, SerializerContext ctx)
            {
                ctx.Write(node.UpdateStart);
                node.TargetTable.Serialize(ctx);
                node.IncludeColumns.Serialize(ctx);
                ctx.Write(node.SetClause);
                node.UpdateOptions.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in write order and uses the filler constructor, so no null
            /// validation runs during deserialization.
            /// </summary>
            protected override Db2UpdateStatement CreateObject(SerializerContext ctx) => new Db2UpdateStatement(
                (SqlUpdateStart)ctx.Read(), // updateStart
                Sequence<ISqlUpdateTarget>.Read(ctx), // targetTable
                Option<Db2IncludeColumns>.Read(ctx), // includeColumns
                (SqlUpdateSetClause)ctx.Read(), // setClause
                Sequence<SqlUpdateOption>.Read(ctx), // updateOptions
                0
            );
        }

        /// <summary>
        /// Each single member is a Member holding a value or a child builder. Each sequence is kept
        /// as a plain Sequence until its SequenceBuilder is requested.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateStatement>
        {
            private Member<SqlUpdateStart> updateStart;
            private Sequence<ISqlUpdateTarget> targetTable;
            private SequenceBuilder<ISqlUpdateTarget> targetTableBuilder;
            private Member<Db2IncludeColumns> includeColumns;
            private Member<SqlUpdateSetClause> setClause;
            private Sequence<SqlUpdateOption> updateOptions;
            private SequenceBuilder<SqlUpdateOption> updateOptionsBuilder;

            /// <summary>
            /// With no origin, every member stays unset until assigned. IncludeColumns is copied
            /// only when the origin has one, so an absent INCLUDE list stays unset here as well.
            /// </summary>
            public Builder(Db2UpdateStatement origin = null) : base(origin)
            {
                if (origin == null)
                    return;
                updateStart.Value = origin.UpdateStart;
                targetTable = origin.TargetTable;
                if (origin.IncludeColumns.HasValue)
                    this.includeColumns.Value = origin.IncludeColumns.Value;
                setClause.Value = origin.SetClause;
                updateOptions = origin.UpdateOptions;
            }

            public override int TypeId => Db2Constants.UpdateStatement;

            public SqlUpdateStart UpdateStart
            {
                get => this.updateStart.Value;
                // Required member: null is rejected at once instead of failing later in BuildImpl.
                set => this.updateStart.SetValue(
                    value ?? throw new ArgumentNullException("value", "UpdateStart value can't be null."),
                    this);
            }

            public TBuilder GetUpdateStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
             where TNode : SqlUpdateStart
             where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.updateStart);

            public void SetUpdateStartBuilder<TNode>(IAstBuilder<TNode> builder)
             where TNode : SqlUpdateStart
                => this.updateStart.SetBuilder(builder);

            public MemberProxy<SqlUpdateStart> GetUpdateStartSlot() => 
                CreateMemberProxy(this, x => ref x.updateStart);

            /// <summary>
            /// Created lazily from the current targetTable. Once it exists, BuildImpl uses its
            /// result instead of the stored sequence.
            /// </summary>
            public SequenceBuilder<ISqlUpdateTarget> TargetTableBuilder => 
                targetTableBuilder ?? (targetTableBuilder = CreateSequenceBuilder(targetTable));
            public Sequence<ISqlUpdateTarget> TargetTable
            {
                get => targetTable;
                set
                {
                    targetTable = value;
                    SetModified();
                    targetTableBuilder = null; // this will make sure we will build on the new value
                }
            }

            public Db2IncludeColumns IncludeColumns
            {
                get => this.includeColumns.Value;
                // Unlike UpdateStart and SetClause, null is accepted here because the INCLUDE list
                // is optional.
                set => this.includeColumns.SetValue(
                    value, this);
            }

            public TBuilder GetIncludeColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
             where TNode : Db2IncludeColumns
             where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.includeColumns);

            /// <summary>
            /// Convenience overload that uses the node type's own Factory.
            /// </summary>
            public Db2IncludeColumns.Builder GetIncludeColumnsBuilder() => 
                this.GetIncludeColumnsBuilder<Db2IncludeColumns, Db2IncludeColumns.Builder>(Db2IncludeColumns.Factory);

            public void SetIncludeColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
             where TNode : Db2IncludeColumns
                => this.includeColumns.SetBuilder(builder);

            public MemberProxy<Db2IncludeColumns> GetIncludeColumnsSlot() => 
                CreateMemberProxy(this, x => ref x.includeColumns);

            public SqlUpdateSetClause SetClause
            {
                get => this.setClause.Value;
                set => this.setClause.SetValue(
                    value ?? throw new ArgumentNullException("value", "SetClause value can't be null."),
                    this);
            }

            public TBuilder GetSetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
             where TNode : SqlUpdateSetClause
             where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.setClause);

            public SqlUpdateSetClause.Builder GetSetClauseBuilder() => 
                this.GetSetClauseBuilder<SqlUpdateSetClause, SqlUpdateSetClause.Builder>(SqlUpdateSetClause.Factory);

            public void SetSetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
             where TNode : SqlUpdateSetClause
                => this.setClause.SetBuilder(builder);

            public MemberProxy<SqlUpdateSetClause> GetSetClauseSlot() => 
                CreateMemberProxy(this, x => ref x.setClause);

            /// <summary>
            /// Same lazy pattern as TargetTableBuilder: once created, it overrides the stored
            /// updateOptions in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlUpdateOption> UpdateOptionsBuilder => 
                updateOptionsBuilder ?? (updateOptionsBuilder = CreateSequenceBuilder(updateOptions));
            public Sequence<SqlUpdateOption> UpdateOptions
            {
                get => updateOptions;
                set
                {
                    updateOptions = value;
                    SetModified();
                    updateOptionsBuilder = null; // this will make sure we will build on the new value
                }
            }

            /// <summary>
            /// For every member, a child builder's result takes precedence over the stored value.
            /// When the builder was seeded from a node, the result goes through Origin.Copy, so any
            /// null argument falls back to the origin's member, and the copy is tracked with
            /// CopyTrackerToken.
            /// </summary>
            protected override Db2UpdateStatement BuildImpl() { 
                if (Origin != null)
                    return Origin.Copy(
                        updateStart.GetValue(),
                        this.targetTableBuilder?.Build() ?? this.targetTable,
                        Option.New(this.includeColumns.Builder?.Build() ?? this.includeColumns.Value), 
                        this.setClause.Builder?.Build() ?? this.setClause.Value,
                        this.updateOptionsBuilder?.Build() ?? this.updateOptions,
                        trackerTokenSource: CopyTrackerToken);

                // Without an origin, a required member that was never set makes the Db2Emit call
                // throw ArgumentNullException. GetMissingMemberException turns this into the
                // builder's own missing-member exception.
                try
                {
                    return Db2Emit.Instance.UpdateStatement(updateStart.GetValue(), this.targetTableBuilder?.Build() ?? this.targetTable, this.includeColumns.Builder?.Build() ?? this.includeColumns.Value, this.setClause.Builder?.Build() ?? this.setClause.Value, this.updateOptionsBuilder?.Build() ?? this.updateOptions);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }
    }
}
