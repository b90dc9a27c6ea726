/*
 * Holds a table copy clause as an immutable syntax node with two children, the Copy_ keyword and
 * the source table name, and presents it to lineage code as a Copy relation named after that
 * source table. The validating constructors reject a null child, while the serializer and the
 * error paths use constructors that skip the check. GetSlot, SlotCount, serialization, Copy and
 * Replace all use the order Copy_ then SourceTable. The nested Builder edits only the source
 * table, then either copies an existing node or emits a new one through BQEmit.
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
    /// Tags the node for assessment under the DDL Content category and the COPY TABLE grammar
    /// element.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false), Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("COPY TABLE", true, false)]
    public class BQTableCopyClause : BQCompound, ISqlTableElement, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlTableContentsSource, ISqlTableCreationAlternative, ISqlTableReference, ISqlNamedElement, ISqlReferencedElement, SnowFlake.Common.Script.Ast.IScriptLineageRelation
    {
        /// <summary>
        /// Copy reuses this keyword unchanged, and the builder has no member for it.
        /// </summary>
        public readonly SqlKeyword Copy_;

        public readonly SqlName SourceTable;

        public const string NodeName = "TableCopyClause";

        private static NodeFactory factory = null;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = unchecked((long)639276723730051695UL);

        /// <summary>
        /// Reports a Copy relation. Unlike the clone clause, this class declares no PrecededBy set.
        /// </summary>
        public SnowFlake.Common.Script.Ast.RelationKind RelationKind
        {
            get
            {
                return SnowFlake.Common.Script.Ast.RelationKind.Copy;
            }
        }

        public SqlName GetSourceTable()
        {
            return SourceTable;
        }

        /// <summary>
        /// Returns the source table as the node's name. GetTableAlias returns null because the
        /// clause carries no alias.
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
        /// The conditional always yields copy_, because MemberValidation returns true or throws.
        /// The call only forces the checks to run before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQTableCopyClause
        (
            SqlKeyword copy_,
            SqlName sourceTable
        )
        : this(MemberValidation(copy_, sourceTable) ? copy_ : null, sourceTable, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member in order. For example, when copy_ and sourceTable are
        /// both null, the exception names Copy_.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword copy_, SqlName sourceTable)
        {
            var argName =
                copy_ == null ? "Copy_" :
                sourceTable == null ? "SourceTable" :
                default(string);

            if (argName != null)
                throw new ArgumentNullException(argName, "BQTableCopyClause must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns the members without validation. CreateObject uses this overload, and the int
        /// parameter only distinguishes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQTableCopyClause
        (
            SqlKeyword copy_,
            SqlName sourceTable,
            int __filler
        )
        : base(0)
        {
            this.Copy_ = copy_;
            this.SourceTable = sourceTable;
        }

        /// <summary>
        /// Applies the same validation as the other internal constructor, and also records the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQTableCopyClause
        (
            SqlKeyword copy_,
            SqlName sourceTable,
            ref LocationInfo locationInfo
        )
        : this(ref locationInfo, MemberValidation(copy_, sourceTable) ? copy_ : null, sourceTable)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQTableCopyClause
        (
            ref LocationInfo locationInfo,
            SqlKeyword copy_,
            SqlName sourceTable
        )
        : base(ref locationInfo, false)
        {
            this.Copy_ = copy_;
            this.SourceTable = sourceTable;
        }

        [ExcludeFromCodeCoverage]
        protected BQTableCopyClause(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text with no children set; NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQTableCopyClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node for a location, passing isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQTableCopyClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQTableCopyClause(PlainAtom node): base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.TableCopyClause;
            }
        }

        /// <summary>
        /// Index 0 gives Copy_ and index 1 gives SourceTable. Any other index throws, which keeps
        /// GetSlot in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return slot.Fill(this.Copy_);
            if(index == 1)
                return slot.Fill(this.SourceTable);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Returns the cached NodeFactory, creating it on first use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQTableCopyClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null sourceTable keeps the current one, and the keyword is always kept. TrackCopy
        /// records the new node as a copy of this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQTableCopyClause Copy(SqlName sourceTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = BQEmit.Instance.CreateTableCopyClause(this.Copy_, sourceTable ?? this.SourceTable);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from both children after the replacer context has been applied to
            // each.
            return BQEmit.Instance.CreateTableCopyClause(ctx.Apply(this.Copy_), ctx.Apply(this.SourceTable));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQTableCopyClause, BQTableCopyClause.Builder>
        {
            protected override BQTableCopyClause CreateErrorNode(ref LocationInfo location)
            {
                return new BQTableCopyClause(ref location);
            }

            protected override BQTableCopyClause CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new BQTableCopyClause(text);
            }

            public override BQTableCopyClause.Builder CreateBuilder(BQTableCopyClause node)
            {
                return new BQTableCopyClause.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF so serialization can find it by Key.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQTableCopyClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(BQTableCopyClause node, SerializerContext ctx)
            {
                // Writes Copy_ then SourceTable, the same order CreateObject reads them back.
                ctx.Write(node.Copy_);
                ctx.Write(node.SourceTable);
            }

            protected override BQTableCopyClause CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so deserialized children are not
                // null-checked here.
                return new BQTableCopyClause(
                    (SqlKeyword)ctx.Read(),
                     (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQTableCopyClause>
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
                    // Rejects null immediately instead of waiting for BuildImpl.
                    this.sourceTable.SetValue(value ?? throw new ArgumentNullException("value", "SourceTable value can't be null."), this);
                }
            }

            public TBuilder GetSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.sourceTable); }
            public void SetSourceTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.sourceTable.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetSourceTableSlot() { return CreateMemberProxy(this, builder => ref builder.sourceTable); }

            public Builder(BQTableCopyClause origin = null) : base(origin)
            {
                // Seeds the source table from an existing node so that editing it starts from that
                // node's value.
                if (origin != null)
                {
                    this.sourceTable.Value = origin.SourceTable;
                }
            }

            public override int TypeId { get { return BQConstants.TableCopyClause; } }

            protected override BQTableCopyClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Rebuilds from the origin through Copy, keeping its keyword and passing the
                    // tracker token.
                    return this.Origin.Copy(this.sourceTable.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Emits a new node with the builder's comments when there is no origin.
                    return BQEmit.Instance.TableCopyClause(this.sourceTable.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Rethrows a missing child as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
