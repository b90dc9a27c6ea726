/*
 * Holds a table clone clause as an immutable syntax node whose children are the Clone keyword, the
 * source table name and an optional ForSystemTime element, and presents it to lineage code as a
 * Clone relation on the source table. The validating constructors reject a null keyword or source
 * table, while the serializer and the error paths use constructors that skip that check. GetSlot,
 * SlotCount, the serializer's write and read order, Copy and Replace all walk the same three
 * children in the same order, so adding a child means updating each of them. The nested Builder
 * edits the source table and ForSystemTime, then either copies an existing node or emits a new one
 * through BQEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// The attributes tag the node for assessment under the DDL Content category and the CLONE
    /// TABLE grammar element. The interface list lets it serve as a table reference, a
    /// table-contents source and a table-creation alternative.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false), Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("CLONE TABLE", true, false)]
    public class BQTableCloneClause : BQCompound, ISqlTableElement, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlTableContentsSource, ISqlTableCreationAlternative, ISqlTableReference, ISqlNamedElement, ISqlReferencedElement, SnowFlake.Common.Script.Ast.IScriptLineageRelation
    {
        public readonly SqlKeyword Clone;

        public readonly SqlName SourceTable;

        /// <summary>
        /// Empty when the clause has no ForSystemTime part; MemberValidation does not check this
        /// child.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlForKeywordTime> ForSystemTime;

        public const string NodeName = "TableCloneClause";

        /// <summary>
        /// Holds the NodeFactory, which is created on the first read of Factory and cached here.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = unchecked((long)639276723730049319UL);

        /// <summary>
        /// Reports the clause to lineage code as a Clone relation, and GetSourceTable supplies the
        /// table it reads from.
        /// </summary>
        public SnowFlake.Common.Script.Ast.RelationKind RelationKind
        {
            get
            {
                return SnowFlake.Common.Script.Ast.RelationKind.Clone;
            }
        }

        public SqlName GetSourceTable()
        {
            return SourceTable;
        }

        /// <summary>
        /// Builds a new set on every read that holds only RelationKind.Create, so the clone
        /// relation is listed as preceded by a create relation.
        /// </summary>
        public ImmutableHashSet<RelationKind> PrecededBy
        {
            get
            {
                return ImmutableHashSet.Create<RelationKind>()
                    .Add(RelationKind.Create);
            }
        }

        /// <summary>
        /// The node's name is the source table, not the table being created. GetTableAlias has no
        /// alias to give and returns null.
        /// </summary>
        public ISqlName GetName()
        {
            return SourceTable;
        }

        public ISqlName GetTableAlias()
        {
            return null;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes clone
        /// through. Its job is to run the null checks before the chained constructor and base(0)
        /// execute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQTableCloneClause
        (
            SqlKeyword clone,
            SqlName sourceTable,
            Zenletia.Common.AST.Option<SqlForKeywordTime> forSystemTime
        )
        : this(MemberValidation(clone, sourceTable) ? clone : null, sourceTable, forSystemTime, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, when clone and sourceTable are both null, the exception names Clone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword clone, SqlName sourceTable)
        {
            var argName =
                clone == null ? "Clone" :
                sourceTable == null ? "SourceTable" :
                default(string);

            if (argName != null)
                throw new ArgumentNullException(argName, "BQTableCloneClause must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns the members without validation. The serializer's CreateObject uses this
        /// overload, and the int parameter only tells it apart from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQTableCloneClause
        (
            SqlKeyword clone,
            SqlName sourceTable,
            Zenletia.Common.AST.Option<SqlForKeywordTime> forSystemTime,
            int __filler
        )
        : base(0)
        {
            this.Clone = clone;
            this.SourceTable = sourceTable;
            this.ForSystemTime = forSystemTime;
        }

        /// <summary>
        /// Applies the same null checks as the other internal constructor, and also records the
        /// given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQTableCloneClause
        (
            SqlKeyword clone,
            SqlName sourceTable,
            Zenletia.Common.AST.Option<SqlForKeywordTime> forSystemTime,
            ref LocationInfo locationInfo
        )
        : this(ref locationInfo, MemberValidation(clone, sourceTable) ? clone : null, sourceTable, forSystemTime)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQTableCloneClause
        (
            ref LocationInfo locationInfo,
            SqlKeyword clone,
            SqlName sourceTable,
            Zenletia.Common.AST.Option<SqlForKeywordTime> forSystemTime
        )
        : base(ref locationInfo, false)
        {
            this.Clone = clone;
            this.SourceTable = sourceTable;
            this.ForSystemTime = forSystemTime;
        }

        /// <summary>
        /// Creates a node with no children, marked as an error or not by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQTableCloneClause(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQTableCloneClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node for a source range with every child left null. NodeFactory uses
        /// this constructor and the text-based one for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQTableCloneClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQTableCloneClause(PlainAtom node): base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.TableCloneClause;
            }
        }

        /// <summary>
        /// Maps slot positions to children in constructor order: 0 is Clone, 1 is SourceTable, and
        /// 2 hands the slot to the option's own Fill. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Clone);
                case 1:
                    return slot.Fill(this.SourceTable);
                case 2:
                    return ForSystemTime.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes that GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<BQTableCloneClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keeps the Clone keyword and replaces only the arguments given. A null sourceTable keeps
        /// the current one. forSystemTime is nullable, so null keeps the current option while a
        /// passed option, even an empty one, replaces it. TrackCopy then links the new node to this
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQTableCloneClause Copy(SqlName sourceTable = null, Zenletia.Common.AST.Option<SqlForKeywordTime>? forSystemTime = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = BQEmit.Instance.CreateTableCloneClause(this.Clone, sourceTable ?? this.SourceTable, forSystemTime ?? this.ForSystemTime);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each of the three children passed through the replacer context,
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateTableCloneClause(ctx.Apply(this.Clone), ctx.Apply(this.SourceTable), ctx.Apply(this.ForSystemTime));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQTableCloneClause, BQTableCloneClause.Builder>
        {
            protected override BQTableCloneClause CreateErrorNode(ref LocationInfo location)
            {
                return new BQTableCloneClause(ref location);
            }

            protected override BQTableCloneClause CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new BQTableCloneClause(text);
            }

            public override BQTableCloneClause.Builder CreateBuilder(BQTableCloneClause node)
            {
                return new BQTableCloneClause.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQTableCloneClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match CreateObject's read order: Clone, SourceTable, then the
            /// option, which writes itself.
            /// </summary>
            protected override void WriteChildren(BQTableCloneClause node, SerializerContext ctx)
            {
                ctx.Write(node.Clone);
                ctx.Write(node.SourceTable);
                node.ForSystemTime.Serialize(ctx);
            }

            protected override BQTableCloneClause CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order they were written and goes through the
                // non-validating constructor, so no null check runs on deserialized children.
                return new BQTableCloneClause(
                    (SqlKeyword)ctx.Read(),
                     (SqlName)ctx.Read(),
                    Zenletia.Common.AST.Option<SqlForKeywordTime>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Edits SourceTable and ForSystemTime only. There is no member for the Clone keyword, and
        /// on the Origin path that keyword comes from the origin node through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQTableCloneClause>
        {
            BaseBuilder.Member<SqlName> sourceTable;
            public SqlName SourceTable
            {
                get
                {
                    return this.sourceTable.Value;
                }
                set
                {
                    // A null source table is rejected here at once with an ArgumentNullException.
                    this.sourceTable.SetValue(value ?? throw new ArgumentNullException("value", "SourceTable value can't be null."), this);
                }
            }

            public TBuilder GetSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.sourceTable); }
            public void SetSourceTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.sourceTable.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetSourceTableSlot() { return CreateMemberProxy(this, builder => ref builder.sourceTable); }
            BaseBuilder.Member<SqlForKeywordTime> forSystemTime;
            public SqlForKeywordTime ForSystemTime
            {
                get
                {
                    return this.forSystemTime.Value;
                }
                set
                {
                    // Unlike SourceTable, this setter accepts null, since this child is optional.
                    this.forSystemTime.SetValue(value, this);
                }
            }

            public TBuilder GetForSystemTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlForKeywordTime where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.forSystemTime); }
            public void SetForSystemTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlForKeywordTime { this.forSystemTime.SetBuilder(builder, this); }
            public MemberProxy<SqlForKeywordTime> GetForSystemTimeSlot() { return CreateMemberProxy(this, builder => ref builder.forSystemTime); }

            public Builder(BQTableCloneClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.sourceTable.Value = origin.SourceTable;
                    // An empty origin option leaves forSystemTime unset instead of storing a
                    // value.
                    if (origin.ForSystemTime.HasValue)
                    {
                        this.forSystemTime.Value = origin.ForSystemTime.Value;
                    }
                }
            }

            public override int TypeId { get { return BQConstants.TableCloneClause; } }

            protected override BQTableCloneClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A child builder's result is preferred, and the stored value is used when no
                    // builder is set or it builds null. The result is always wrapped by
                    // Option.New, so the origin's option is replaced rather than kept.
                    return this.Origin.Copy(this.sourceTable.GetValue(), Zenletia.Common.AST.Option.New(((IBuilder<SqlForKeywordTime>)this.forSystemTime.Builder)?.Build() ?? this.forSystemTime.Value), this.CopyTrackerToken);
                }

                try
                {
                    // A new node is emitted with the builder's comments attached.
                    return BQEmit.Instance.TableCloneClause(this.sourceTable.GetValue(), ((IBuilder<SqlForKeywordTime>)this.forSystemTime.Builder)?.Build() ?? this.forSystemTime.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-member error raised during emission into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
