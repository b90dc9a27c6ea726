/*
 * Defines an immutable syntax-tree node for a Teradata DROP INDEX statement. It holds the DROP
 * keyword, the comma-separated index definitions, an optional ordering, the ON keyword and a
 * temporary-target node. Public constructors check that members are non-null before protected
 * constructors assign the fields, and other constructors build error nodes from a location or raw
 * text. GetSlot exposes the five children in a fixed order that the serializer also writes and
 * reads. Copy and Replace rebuild the node through TdEmit, and the nested Builder holds mutable
 * member state that becomes a new node by copying its origin or by emitting a fresh one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using SnowFlake.Common.Script.Ast;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    /// <summary>
    /// Represents drop of a index.
    /// </summary>
    /// <note_specificSql_title>Specific use in Teradata SQL</note_specificSql_title>
    /// <note_specificSql_content>
    /// Drops index or indexes from a Teradata database.
    /// </note_specificSql_content>
    // DROP [[ALL] INDEX ];
    [GrammarElement("DROP INDEX")]
    [Category("DDL")]
    public class TdDropIndex : SqlDataDefinitionLanguage, IT12DataAst
    {
        /// <summary>
        /// Children in slot order 0 to 4; GetSlot, Replace and the serializer all visit them in
        /// this same order.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly Sequence<TdDropIndexDefinition, SqlComma> IndexDefinitions;
        /// <summary>
        /// The only member MemberValidation does not check; Copy's Option&lt;TdOrdering&gt;?
        /// parameter shows Option is a value type, so it cannot be null, only empty.
        /// </summary>
        public readonly Option<TdOrdering> Ordering;
        public readonly SqlKeyword On;
        public readonly TdTemporary OnTemporary;

        /// <summary>
        /// Node name. This value is used for serializing the node.
        /// </summary>
        public new const string NodeName = "DropIndex";

        /// <summary>
        /// Assigned once in the static constructor from TdLanguageServices.InitToken, so that type
        /// is touched before any node exists; each constructor only reads and discards it.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624016527L;

        /// <summary>
        /// Get the element kind.
        /// </summary>
        /// <returns>The element kind</returns>
        public ElementKind GetElementKind () => ElementKind.DropIndex;

        /// <inheritdoc />
        public String CodeUnitCategory { get => "INDEX"; }

        /// <summary>
        /// The conditional runs MemberValidation inside the constructor initializer; since it
        /// either throws or returns true, drop is always passed on unchanged, and the trailing 0
        /// selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropIndex(SqlKeyword drop, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions, Option<TdOrdering> ordering, SqlKeyword on, TdTemporary onTemporary)
            : this(MemberValidation(drop, indexDefinitions, on, onTemporary) ? drop : null, indexDefinitions, ordering, on, onTemporary, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions, SqlKeyword on, TdTemporary onTemporary)
        {
            // The chained conditional names only the first null member in the order Drop,
            // IndexDefinitions, On, OnTemporary; with both drop and on null, the exception's
            // parameter name is "Drop".
            string missing = drop is null ? "Drop"
                : indexDefinitions is null ? "IndexDefinitions"
                : on is null ? "On"
                : onTemporary is null ? "OnTemporary"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDropIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without validation; the int parameter only tells this overload apart, and the
        /// serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropIndex(SqlKeyword drop, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions, Option<TdOrdering> ordering, SqlKeyword on, TdTemporary onTemporary, int filler)
            : base(0)
        {
            _ = InitToken;
            Drop = drop;
            IndexDefinitions = indexDefinitions;
            Ordering = ordering;
            On = on;
            OnTemporary = onTemporary;
        }

        /// <summary>
        /// Same check as the other public constructor, but the node also records the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropIndex(SqlKeyword drop, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions, Option<TdOrdering> ordering, SqlKeyword on, TdTemporary onTemporary, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, indexDefinitions, on, onTemporary) ? drop : null, indexDefinitions, ordering, on, onTemporary)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDropIndex(ref LocationInfo locationInfo, SqlKeyword drop, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions, Option<TdOrdering> ordering, SqlKeyword on, TdTemporary onTemporary)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Drop = drop;
            IndexDefinitions = indexDefinitions;
            Ordering = ordering;
            On = on;
            OnTemporary = onTemporary;
        }

        /// <summary>
        /// Error-node constructor: no child field is assigned, so all members keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text; NodeFactory uses it for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged as an error; NodeFactory's location overload
        /// calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDropIndex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static TdDropIndex()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DropIndex;

        /// <summary>
        /// Each index maps to one child: keywords fill as atoms, the sequence and option fill
        /// themselves, and OnTemporary fills as a compound; any index outside 0 to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Drop);
                case 1:
                    return IndexDefinitions.Fill(ref slot);
                case 2:
                    return Ordering.Fill(ref slot);
                case 3:
                    return slot.Fill((Atom)On);
                case 4:
                    return slot.Fill((ICompound)OnTemporary);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<TdDropIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value; an explicit empty Option clears Ordering. Drop
        /// and On have no parameter and are always reused, and TrackCopy links the copy to the
        /// tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropIndex Copy(Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions = null, Option<TdOrdering>? ordering = null, TdTemporary onTemporary = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDropIndex copy = TdEmit.Instance.CreateDropIndex(Drop, indexDefinitions ?? IndexDefinitions, ordering ?? Ordering, On, onTemporary ?? OnTemporary);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child passes through ctx.Apply in slot order before a new node is emitted, so
            // replacements anywhere below are carried into the result.
            return TdEmit.Instance.CreateDropIndex(
                ctx.Apply<SqlKeyword>(Drop),
                ctx.Apply<TdDropIndexDefinition, SqlComma>(IndexDefinitions),
                ctx.Apply<TdOrdering>(Ordering),
                ctx.Apply<SqlKeyword>(On),
                ctx.Apply<TdTemporary>(OnTemporary));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropIndex, Builder>
        {
            protected override TdDropIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropIndex(ref location);
            }

            protected override TdDropIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropIndex(text);
            }

            public override Builder CreateBuilder(TdDropIndex node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDropIndex>
        {
            /// <summary>
            /// Identifies this serializer; it must stay unique among exported ISerializerDelegate
            /// types.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here is the read order in CreateObject; reordering either side
            /// breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(TdDropIndex node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Drop);
                SequenceExt.Serialize<TdDropIndexDefinition, SqlComma>(node.IndexDefinitions, ctx);
                node.Ordering.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<TdTemporary>(node.OnTemporary);
            }

            protected override TdDropIndex CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes bypass MemberValidation.
                return new TdDropIndex(
                    (SqlKeyword)ctx.Read(),
                    Sequence<TdDropIndexDefinition, SqlComma>.Read(ctx),
                    Option<TdOrdering>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (TdTemporary)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropIndex>
        {
            /// <summary>
            /// indexDefinitions holds a plain sequence; once indexDefinitionsBuilder exists,
            /// BuildImpl prefers its result.
            /// </summary>
            private Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions;
            private SequenceBuilder<TdDropIndexDefinition, SqlComma> indexDefinitionsBuilder;
            private BaseBuilder.Member<TdOrdering> ordering;
            private BaseBuilder.Member<TdTemporary> onTemporary;

            public Builder(TdDropIndex origin = null)
                : base(origin)
            {
                // Drop and On are not copied here; BuildImpl keeps them by calling Origin.Copy.
                // Ordering is copied only when the origin has one.
                if (origin is not null)
                {
                    indexDefinitions = origin.IndexDefinitions;
                    if (origin.Ordering.HasValue)
                    {
                        ordering.Value = origin.Ordering.Value;
                    }
                    onTemporary.Value = origin.OnTemporary;
                }
            }

            public override int TypeId => TdConstants.DropIndex;

            /// <summary>
            /// Created on first access from the current indexDefinitions, so later edits through it
            /// start from that sequence.
            /// </summary>
            public SequenceBuilder<TdDropIndexDefinition, SqlComma> IndexDefinitionsBuilder =>
                indexDefinitionsBuilder ?? (indexDefinitionsBuilder = CreateSequenceBuilder<TdDropIndexDefinition, SqlComma>(indexDefinitions));

            public Sequence<TdDropIndexDefinition, SqlComma> IndexDefinitions
            {
                get => indexDefinitions;
                // Clearing the builder stops a builder made from the old sequence from overriding
                // the newly set value at build time.
                set
                {
                    indexDefinitions = value;
                    SetModified();
                    indexDefinitionsBuilder = null;
                }
            }

            public TdOrdering Ordering
            {
                get => ordering.Value;
                set => ordering.SetValue(value, this);
            }

            public TBuilder GetOrderingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOrdering
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdOrdering, TNode, TBuilder>(factory, ref ordering);
            }

            public void SetOrderingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdOrdering
            {
                ordering.SetBuilder((IAstBuilder<TdOrdering>)builder, this);
            }

            public MemberProxy<TdOrdering> GetOrderingSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdOrdering>(this, (Builder builder) => ref builder.ordering);
            }

            public TdTemporary OnTemporary
            {
                get => onTemporary.Value;
                // OnTemporary is required, so null is rejected here rather than at build time.
                set => onTemporary.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OnTemporary value can't be null."), this);
            }

            public TBuilder GetOnTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdTemporary
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdTemporary, TNode, TBuilder>(factory, ref onTemporary);
            }

            public void SetOnTemporaryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdTemporary
            {
                onTemporary.SetBuilder((IAstBuilder<TdTemporary>)builder, this);
            }

            public MemberProxy<TdTemporary> GetOnTemporarySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdTemporary>(this, (Builder builder) => ref builder.onTemporary);
            }

            /// <summary>
            /// With an origin, it copies that node, taking each member from its sub-builder if one
            /// exists or else from its stored value. Drop and On come from the origin.
            /// </summary>
            protected override TdDropIndex BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        ((BaseBuilder<Sequence<TdDropIndexDefinition, SqlComma>>)indexDefinitionsBuilder)?.Build() ?? indexDefinitions,
                        Option.New<TdOrdering>(((IBuilder<TdOrdering>)ordering.Builder)?.Build() ?? ordering.Value),
                        onTemporary.GetValue(),
                        CopyTrackerToken);
                }

                // Without an origin, a new node is emitted from the members and the builder's
                // Comments. Drop and On are not builder members and are not passed.
                try
                {
                    return TdEmit.Instance.DropIndex(
                        onTemporary.GetValue(),
                        ((BaseBuilder<Sequence<TdDropIndexDefinition, SqlComma>>)indexDefinitionsBuilder)?.Build() ?? indexDefinitions,
                        ((IBuilder<TdOrdering>)ordering.Builder)?.Build() ?? ordering.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure, for example when IndexDefinitions was never
                    // set, into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
