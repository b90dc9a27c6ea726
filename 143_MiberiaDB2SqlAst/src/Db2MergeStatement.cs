/*
 * Defines the DB2 form of a MERGE statement node for the syntax tree. It adds two optional DB2
 * members, ElseIgnore and IsolationLevel, to the merge members inherited from SqlMergeStatement.
 * The validating constructors check every required member before the base constructor runs, while
 * the filler-argument constructor used by deserialization skips that check. GetSlot, Replace and
 * the serializer walk the eleven members in one fixed order, and SlotCount gives that count, so a
 * member added or moved must change in all of them together. New nodes come from Db2Emit or from
 * the nested Builder, whose BuildImpl either copies an origin node through Copy or emits a fresh
 * statement.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Node whose members are all readonly; changes are made by producing a new node through Copy,
    /// Replace or Builder rather than by mutation.
    /// </summary>
    public class Db2MergeStatement : SqlMergeStatement, IDb2Ast
    {
        /// <summary>
        /// Optional DB2 ELSE IGNORE clause, kept after the match operations in slot, replace and
        /// serialization order (slot 9).
        /// </summary>
        public readonly Option<Db2ElseIgnore> ElseIgnore;
        /// <summary>
        /// Optional DB2 isolation clause, always the last member (slot 10) in every ordered walk of
        /// the node.
        /// </summary>
        public readonly Option<Db2WithIsolationLevel> IsolationLevel;
        public const string NodeName = "MergeStatement";
        /// <summary>
        /// Read in each constructor only through the empty if blocks below; the node never uses its
        /// value.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Hands the generic factory machinery two ways to make error nodes plus a way to wrap an
        /// existing node in a Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2MergeStatement, Builder>
        {
            /// <summary>
            /// Error node carrying only a location; the constructor it calls passes true to the
            /// base, marking the node as an error.
            /// </summary>
            protected override Db2MergeStatement CreateErrorNode(ref LocationInfo location)
            {
                return new Db2MergeStatement(ref location);
            }

            /// <summary>
            /// Error node built from raw atom text instead of parsed members.
            /// </summary>
            protected override Db2MergeStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2MergeStatement(text);
            }

            /// <summary>
            /// Returns a Builder seeded from the node, so its members start with the node's values.
            /// </summary>
            public override Builder CreateBuilder(Db2MergeStatement node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Filled on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the argument list, so a null
        /// required member throws before the base constructor sees any argument. It always returns
        /// true or throws, so the conditional always passes merge on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2MergeStatement(
          SqlKeyword merge,
          Option<SqlKeyword> into,
          SqlMergeTarget target,
          Option<SqlAsCorrelationName> asCorrelationName,
          SqlKeyword @using,
          SqlMergeUsing mergeUsing,
          SqlKeyword on,
          SqlExpr searchCondition,
          Sequence<ISqlMergeMatchOperation> mergeOperation,
          Option<Db2ElseIgnore> elseIgnore,
          Option<Db2WithIsolationLevel> isolationLevel)
          : this(
              MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : null, 
              into, 
              target, 
              asCorrelationName, 
              @using, 
              mergeUsing, 
              on, 
              searchCondition, 
              mergeOperation, 
              elseIgnore,
              isolationLevel,
              0)
        {
        }

        /// <summary>
        /// Returns true when all seven required members are set; the optional members (Into,
        /// AsCorrelationName, ElseIgnore, IsolationLevel) are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword merge, SqlMergeTarget target, SqlKeyword @using, 
            SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation)
        {
            // Only the first null in this order is reported; with both target and on null, the
            // exception names "Target".
            string nullMember = merge == null ? "Merge"
                : target == null ? "Target"
                : @using == null ? "Using"
                : mergeUsing == null ? "MergeUsing"
                : on == null ? "On"
                : searchCondition == null ? "SearchCondition"
                : mergeOperation == null ? "MergeOperation"
                : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "Db2MergeStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Same parameters as the validating constructor plus an unused int that only makes the
        /// signature distinct; it does no null checks, and Serializer.CreateObject builds nodes
        /// through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2MergeStatement(
            SqlKeyword merge,
            Option<SqlKeyword> into,
            SqlMergeTarget target,
            Option<SqlAsCorrelationName> asCorrelationName,
            SqlKeyword @using,
            SqlMergeUsing mergeUsing,
            SqlKeyword on,
            SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation,
            Option<Db2ElseIgnore> elseIgnore,
            Option<Db2WithIsolationLevel> isolationLevel,
            int __filler)
          : base(merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, 0)
        {
            // Present in each constructor in this class.
            if (InitToken != null)
            {
                // empty code block to statisfy compiler warning
            }
            // Only the two DB2 members are stored here; every inherited member is handed to the
            // base constructor.
            ElseIgnore = elseIgnore;
            IsolationLevel = isolationLevel;
        }

        /// <summary>
        /// Validating constructor that also records a source location; it checks members the same
        /// way, then forwards to the location-first overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2MergeStatement(
            SqlKeyword merge,
            Option<SqlKeyword> into,
            SqlMergeTarget target,
            Option<SqlAsCorrelationName> asCorrelationName,
            SqlKeyword @using,
            SqlMergeUsing mergeUsing,
            SqlKeyword on,
            SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation,
            Option<Db2ElseIgnore> elseIgnore,
            Option<Db2WithIsolationLevel> isolationLevel,
            ref LocationInfo locationInfo)
          : this(
              ref locationInfo, 
              MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : null, 
              into, 
              target, 
              asCorrelationName, 
              @using, 
              mergeUsing, 
              on, 
              searchCondition, 
              mergeOperation, 
              elseIgnore,
              isolationLevel)
        {
        }

        /// <summary>
        /// Non-validating location overload; the validating one above runs its checks, then reaches
        /// this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2MergeStatement(
            ref LocationInfo locationInfo, 
            SqlKeyword merge, 
            Option<SqlKeyword> into, 
            SqlMergeTarget target, 
            Option<SqlAsCorrelationName> asCorrelationName, 
            SqlKeyword @using, 
            SqlMergeUsing mergeUsing, 
            SqlKeyword on, 
            SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation,
            Option<Db2ElseIgnore> elseIgnore,
            Option<Db2WithIsolationLevel> isolationLevel)
          : base(ref locationInfo, merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation)
        {
            if (InitToken != null)
            {
                // empty code block to statisfy compiler warning
            }
            ElseIgnore = elseIgnore;
            IsolationLevel = isolationLevel;
        }

        /// <summary>
        /// Lets the caller choose whether the location-only node is flagged as an error; the DB2
        /// members stay at their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2MergeStatement(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            if (InitToken != null)
            {
                // empty code block to statisfy compiler warning
            }
        }

        /// <summary>
        /// Error node from raw text; ElseIgnore and IsolationLevel are left at their default
        /// values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2MergeStatement(Sequence<PlainAtom> text) 
            : base(text)
        {
            if (InitToken != null)
            {
                // empty code block to statisfy compiler warning
            }
        }

        /// <summary>
        /// Location-only error node; differs from the overload above only in always passing true
        /// for the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2MergeStatement(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
            if (InitToken != null)
            {
                // empty code block to statisfy compiler warning
            }
        }

        /// <summary>
        /// Node built from a single atom through the base constructor; the DB2 members are not set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2MergeStatement(PlainAtom node) 
            : base(node)
        {
            if (InitToken != null)
            {
                // empty code block to statisfy compiler warning
            }
        }

        /// <summary>
        /// Type id shared with Builder.TypeId, so a builder and the nodes it makes report the same
        /// kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.MergeStatement;
            }
        }

        /// <summary>
        /// Maps a slot index to a member in source order. Option and Sequence members fill the slot
        /// through their own Fill, which lets them handle an absent value themselves. Index 9 is
        /// ElseIgnore, 10 IsolationLevel.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Merge);
                case 1: return this.Into.Fill(ref slot);
                case 2: return slot.Fill(this.Target);
                case 3: return this.AsCorrelationName.Fill(ref slot);
                case 4: return slot.Fill(this.Using);
                case 5: return slot.Fill(this.MergeUsing);
                case 6: return slot.Fill(this.On);
                case 7: return slot.Fill(this.SearchCondition);
                case 8: return this.MergeOperation.Fill(ref slot);
                case 9: return this.ElseIgnore.Fill(ref slot);
                case 10: return this.IsolationLevel.Fill(ref slot);

                // Any index outside 0 through 10 is rejected; SlotCount must stay one past the
                // last case.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
              return 11;
            }
        }

        /// <summary>
        /// Hides the base Factory so callers get one that makes Db2MergeStatement nodes and their
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<Db2MergeStatement, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each null argument means keep this node's value. For Option parameters the outer
        /// nullable separates keep (null) from setting a value, including an empty Option. Merge,
        /// Using and On are never replaced, and reference members cannot be cleared because null
        /// already means keep.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Db2MergeStatement Copy(
          bool? into = null, 
          SqlMergeTarget target = null, 
          Option<SqlAsCorrelationName>? asCorrelationName = null, 
          SqlMergeUsing mergeUsing = null, 
          SqlExpr searchCondition = null, 
          Sequence<ISqlMergeMatchOperation> mergeOperation = null, 
          Option<Db2ElseIgnore>? elseIgnore = null, 
          Option<Db2WithIsolationLevel>? isolationLevel = null, 
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateMergeStatement(
                this.Merge, 
                into.HasValue ? 
                    (into.Value ? 
                        (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Into
                        : Option.Empty) 
                    : this.Into, 
                target ?? this.Target, 
                asCorrelationName.HasValue ? asCorrelationName.Value : this.AsCorrelationName, 
                this.Using,
                mergeUsing ?? this.MergeUsing, 
                this.On, 
                searchCondition ?? this.SearchCondition, 
                mergeOperation ?? this.MergeOperation, 
                elseIgnore.HasValue ? elseIgnore.Value : this.ElseIgnore,
                isolationLevel.HasValue ? isolationLevel.Value : this.IsolationLevel
            );
            // Records the copy's link to this node, using the token source when one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs every member, in slot order, through the context and builds a new node from the
        /// results; unchanged members go in as ctx.Apply returns them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateMergeStatement(
                ctx.Apply(this.Merge),
                ctx.Apply(this.Into),
                ctx.Apply(this.Target),
                ctx.Apply(this.AsCorrelationName),
                ctx.Apply(this.Using),
                ctx.Apply(this.MergeUsing),
                ctx.Apply(this.On),
                ctx.Apply(this.SearchCondition),
                ctx.Apply(this.MergeOperation),
                ctx.Apply(this.ElseIgnore),
                ctx.Apply(this.IsolationLevel)
                );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return Db2LanguageServices.Instance;
            }
        }

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723740423140L;

        /// <summary>
        /// Exported for composition as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2MergeStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes members in slot order; the Option and Sequence members write themselves
            /// through Serialize. CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(Db2MergeStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Merge);
                node.Into.Serialize(ctx);
                ctx.Write(node.Target);
                node.AsCorrelationName.Serialize(ctx);
                ctx.Write(node.Using);
                ctx.Write(node.MergeUsing);
                ctx.Write(node.On);
                ctx.Write(node.SearchCondition);
                node.MergeOperation.Serialize<ISqlMergeMatchOperation>(ctx);
                node.ElseIgnore.Serialize(ctx);
                node.IsolationLevel.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in write order and calls the filler constructor, so required members are
            /// not null-checked here.
            /// </summary>
            protected override Db2MergeStatement CreateObject(SerializerContext ctx)
            {
                return new Db2MergeStatement(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlMergeTarget)ctx.Read(),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlMergeUsing)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    Sequence<ISqlMergeMatchOperation>.Read(ctx),
                    Option<Db2ElseIgnore>.Read(ctx),
                    Option<Db2WithIsolationLevel>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Mutable builder for the node. Required reference members reject null in their setters,
        /// and each child member can hold either a finished node or a child builder that BuildImpl
        /// builds at the end.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2MergeStatement>
        {
            /// <summary>
            /// Three-way like Copy's into: true adds INTO, false removes it, null keeps the
            /// origin's value.
            /// </summary>
            private bool? into;
            private Member<SqlMergeTarget> target;
            private Member<SqlAsCorrelationName> asCorrelationName;
            private Member<SqlMergeUsing> mergeUsing;
            private Member<SqlExpr> searchCondition;
            /// <summary>
            /// Finished sequence of match operations; used whenever no sequence builder has been
            /// made.
            /// </summary>
            private Sequence<ISqlMergeMatchOperation> mergeOperation;
            /// <summary>
            /// Made on demand from mergeOperation by MergeOperationBuilder; once present, BuildImpl
            /// builds from it instead of mergeOperation.
            /// </summary>
            private SequenceBuilder<ISqlMergeMatchOperation> mergeOperationBuilder;
            private Member<Db2ElseIgnore> elseIgnore;
            private Member<Db2WithIsolationLevel> isolationLevel;

            /// <summary>
            /// Seeds the builder from an origin node. An optional member that the origin lacks is
            /// left unset rather than set to null.
            /// </summary>
            public Builder(Db2MergeStatement origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // into becomes true only when the origin has INTO; otherwise it stays null,
                    // which keeps the origin's empty Into on build.
                    if (origin.Into.HasValue)
                        this.into = new bool?(origin.Into.HasValue);
                    this.target.Value = origin.Target;
                    if (origin.AsCorrelationName.HasValue)
                        this.asCorrelationName.Value = origin.AsCorrelationName.Value;
                    this.mergeUsing.Value = origin.MergeUsing;
                    this.searchCondition.Value = origin.SearchCondition;
                    this.mergeOperation = origin.MergeOperation;
                    if (origin.ElseIgnore.HasValue)
                        elseIgnore.Value = origin.ElseIgnore.Value;
                    if (origin.IsolationLevel.HasValue)
                        isolationLevel.Value = origin.IsolationLevel.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.MergeStatement;
                }
            }

            /// <summary>
            /// Setting any value, null included, marks the builder modified.
            /// </summary>
            public bool? Into
            {
                get
                {
                    return this.into;
                }
                set
                {
                    this.into = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Required member: the setter rejects null, while a child builder for it can be
            /// obtained or attached through the three methods that follow.
            /// </summary>
            public SqlMergeTarget Target
            {
                get
                {
                    return this.target.Value;
                }
                set
                {
                    this.target.SetValue(value ?? throw new ArgumentNullException("value", "Target value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for Target of the type the factory makes; built in BuildImpl
            /// through target.GetValue().
            /// </summary>
            public TBuilder GetTargetBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlMergeTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlMergeTarget, TNode, TBuilder>(factory, ref this.target);
            }

            /// <summary>
            /// Attaches an existing builder as the source of Target.
            /// </summary>
            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlMergeTarget
            {
                this.target.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reads and writes the target field through a by-reference
            /// accessor.
            /// </summary>
            public MemberProxy<SqlMergeTarget> GetTargetSlot()
            {
                return CreateMemberProxy<Builder, SqlMergeTarget>(this, (builder => ref builder.target));
            }

            /// <summary>
            /// Optional member: unlike Target, the setter accepts null.
            /// </summary>
            public SqlAsCorrelationName AsCorrelationName
            {
                get
                {
                    return this.asCorrelationName.Value;
                }
                set
                {
                    this.asCorrelationName.SetValue(value, this);
                }
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asCorrelationName);
            }

            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, (builder => ref builder.asCorrelationName));
            }

            /// <summary>
            /// Required member: null is rejected like Target, with the same builder and slot
            /// helpers.
            /// </summary>
            public SqlMergeUsing MergeUsing
            {
                get
                {
                    return this.mergeUsing.Value;
                }
                set
                {
                    this.mergeUsing.SetValue(value ?? throw new ArgumentNullException("value", "MergeUsing value can't be null."), this);
                }
            }

            public TBuilder GetMergeUsingBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlMergeUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlMergeUsing, TNode, TBuilder>(factory, ref this.mergeUsing);
            }

            public void SetMergeUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlMergeUsing
            {
                this.mergeUsing.SetBuilder(builder, this);
            }

            public MemberProxy<SqlMergeUsing> GetMergeUsingSlot()
            {
                return CreateMemberProxy<Builder, SqlMergeUsing>(this, (builder => ref builder.mergeUsing));
            }

            /// <summary>
            /// Required member: null is rejected.
            /// </summary>
            public SqlExpr SearchCondition
            {
                get
                {
                    return this.searchCondition.Value;
                }
                set
                {
                    this.searchCondition.SetValue(value ?? throw new ArgumentNullException("value", "SearchCondition value can't be null."), this);
                }
            }

            public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.searchCondition);
            }

            public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.searchCondition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetSearchConditionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, (builder => ref builder.searchCondition));
            }

            /// <summary>
            /// Creates the sequence builder from the current mergeOperation on first read; later
            /// edits go to that builder.
            /// </summary>
            public SequenceBuilder<ISqlMergeMatchOperation> MergeOperationBuilder
            {
                get
                {
                    return this.mergeOperationBuilder ?? (this.mergeOperationBuilder = this.CreateSequenceBuilder<ISqlMergeMatchOperation>(this.mergeOperation));
                }
            }

            /// <summary>
            /// Setting a new sequence drops any sequence builder, so edits made through the old
            /// builder no longer reach BuildImpl.
            /// </summary>
            public Sequence<ISqlMergeMatchOperation> MergeOperation
            {
                get
                {
                    return this.mergeOperation;
                }
                set
                {
                    this.mergeOperation = value;
                    this.SetModified();
                    this.mergeOperationBuilder = null;
                }
            }

            /// <summary>
            /// Optional DB2 member; null is accepted.
            /// </summary>
            public Db2ElseIgnore ElseIgnore
            {
                get
                {
                    return elseIgnore.Value;
                }
                set
                {
                    elseIgnore.SetValue(value, this);
                }
            }

            public TBuilder GetElseIgnoreBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2ElseIgnore
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<Db2ElseIgnore, TNode, TBuilder>(factory, ref this.elseIgnore);
            }

            public void SetElseIgnoreBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2ElseIgnore
            {
                this.elseIgnore.SetBuilder(builder, this);
            }

            public MemberProxy<Db2ElseIgnore> GetElseIgnoreSlot()
            {
                return CreateMemberProxy<Builder, Db2ElseIgnore>(this, (builder => ref builder.elseIgnore));
            }

            /// <summary>
            /// Optional DB2 member; null is accepted.
            /// </summary>
            public Db2WithIsolationLevel IsolationLevel
            {
                get
                {
                    return isolationLevel.Value;
                }
                set
                {
                    isolationLevel.SetValue(value, this);
                }
            }

            public TBuilder GetIsolationLevelBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2WithIsolationLevel
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<Db2WithIsolationLevel, TNode, TBuilder>(factory, ref this.isolationLevel);
            }

            public void SetIsolationLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2WithIsolationLevel
            {
                this.isolationLevel.SetBuilder(builder, this);
            }

            public MemberProxy<Db2WithIsolationLevel> GetIsolationLevelSlot()
            {
                return CreateMemberProxy<Builder, Db2WithIsolationLevel>(this, (builder => ref builder.isolationLevel));
            }

            /// <summary>
            /// With an origin, copies it through Copy, so Merge, Using and On keep the origin's
            /// keywords. Without one, it emits a fresh statement. In both paths a child builder,
            /// when one is set, wins over a stored value.
            /// </summary>
            protected override Db2MergeStatement BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.into,
                        this.target.GetValue(),
                        Option.New<SqlAsCorrelationName>(
                            (this.asCorrelationName.Builder as IBuilder<SqlAsCorrelationName>)?.Build() ?? this.asCorrelationName.Value),
                        this.mergeUsing.GetValue(),
                        this.searchCondition.GetValue(),
                        this.mergeOperationBuilder?.Build() ?? this.mergeOperation,
                        Option.New<Db2ElseIgnore>(
                            (this.elseIgnore.Builder as IBuilder<Db2ElseIgnore>)?.Build() ?? this.elseIgnore.Value),
                        Option.New<Db2WithIsolationLevel>(
                            (this.isolationLevel.Builder as IBuilder<Db2WithIsolationLevel>)?.Build() ?? this.isolationLevel.Value),
                        CopyTrackerToken
                        );
                // The no-origin path passes members in Db2Emit's own argument order, which differs
                // from slot order, plus the builder's Comments.
                try
                {
                    return Db2Emit.Instance.MergeStatement(
                        this.target.GetValue(),
                        this.mergeUsing.GetValue(),
                        this.searchCondition.GetValue(),
                        this.into,
                        (this.asCorrelationName.Builder as IBuilder<SqlAsCorrelationName>)?.Build() ?? this.asCorrelationName.Value,
                        this.mergeOperationBuilder?.Build() ?? this.mergeOperation,
                        (this.elseIgnore.Builder as IBuilder<Db2ElseIgnore>)?.Build() ?? this.elseIgnore.Value,
                        (this.isolationLevel.Builder as IBuilder<Db2WithIsolationLevel>)?.Build() ?? this.isolationLevel.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member reported by Db2Emit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
