/*
 * Holds a PRIMARY AMP index clause as an immutable compound node. The index name and index columns
 * live in the TdBaseOrPrimaryIndex base, while the PRIMARY and AMP keywords, an optional INDEX
 * keyword and an optional trailing comma are held here. Internal constructors require PRIMARY, AMP
 * and the columns, then chain into field-assigning protected constructors that the serializer also
 * uses. GetSlot lists six children in source order, and Copy and the base-level
 * CopyBaseOrPrimaryIndex rebuild the node through TdEmit with selective overrides. The nested
 * Builder tracks each member as a stored value or a child builder, and builds by copying an origin
 * or emitting a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdPrimaryAMP : TdBaseOrPrimaryIndex
    {
        #region Node members
        /// <summary>
        /// The First and After attributes order members relative to one another. Comma follows
        /// IndexColumns, a member held by the base class, which matches Comma being slot 5 in
        /// GetSlot.
        /// </summary>
        [Compound.First]
        public readonly SqlKeyword Primary;
        [Compound.After("Primary")]
        public readonly TdKeyword AMP;
        /// <summary>
        /// Optional INDEX keyword; unlike Primary and AMP, MemberValidation does not check it.
        /// </summary>
        [Compound.After("AMP")]
        public readonly Option<SqlKeyword> Index;
        [Compound.After("IndexColumns")]
        public readonly Option<SqlPunctuator> Comma;
        #endregion

        public const string NodeName = "PrimaryAMP";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        private const long uniqueKey = 639276723624079196L;

        #region Constructors
        /// <summary>
        /// Validates inside the initializer argument because a constructor initializer cannot run
        /// statements. MemberValidation returns true or throws, so primary passes through
        /// unchanged. The chained overload forwards the index name and columns to the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPrimaryAMP(SqlKeyword primary, TdKeyword aMP, Option<SqlKeyword> index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma)
        : this((MemberValidation(primary, aMP, indexColumns) ? primary : default), aMP, index, indexName, indexColumns, comma, 0)
        { }

        /// <summary>
        /// Checks in the order Primary, AMP, IndexColumns and names the first default one in the
        /// ArgumentNullException. For example, a missing AMP together with missing columns reports
        /// "AMP". Index, IndexName and Comma are optional and unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword primary, TdKeyword aMP, TdMultipleColumns indexColumns)
        {
            var paramName = primary == default ? "Primary" : aMP == default ? "AMP" : indexColumns == default ? "IndexColumns" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "TdPrimaryAMP must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation; __filler only separates this overload from the validating
        /// internal one. Serializer.CreateObject calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPrimaryAMP(SqlKeyword primary, TdKeyword aMP, Option<SqlKeyword> index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma, int __filler)
        :base(indexName, indexColumns, 0)
        {
            this.Primary = primary;
            this.AMP = aMP;
            this.Index = index;
            this.Comma = comma;
        }

        /// <summary>
        /// Location-aware variant of the validating constructor; the base receives the location
        /// along with the index name and columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPrimaryAMP(SqlKeyword primary, TdKeyword aMP, Option<SqlKeyword> index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(primary, aMP, indexColumns) ? primary : default, aMP, index, indexName, indexColumns, comma)
        { }

        [ExcludeFromCodeCoverage]
        protected TdPrimaryAMP(
            ref LocationInfo locationInfo,
            SqlKeyword primary, TdKeyword aMP, Option<SqlKeyword> index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma
        )
        : base(ref locationInfo, indexName, indexColumns)
        {
            this.Primary = primary;
            this.AMP = aMP;
            this.Index = index;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected TdPrimaryAMP(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// These are the error-node constructors used by NodeFactory. The text overload keeps raw
        /// atoms, and the location overload passes true as the error flag. Neither sets the member
        /// fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPrimaryAMP(Sequence<PlainAtom> text)
        : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdPrimaryAMP(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected TdPrimaryAMP(PlainAtom node)
        : base(node)
        { }
        #endregion

        #region Compound structure members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.PrimaryAMP; } }

        /// <summary>
        /// Slots follow source order: 0 Primary, 1 AMP, 2 optional INDEX, 3 optional index name, 4
        /// columns, 5 optional comma. The optional members fill their slot through their Option,
        /// and the base-held IndexName and IndexColumns sit between INDEX and the comma. Any other
        /// index throws, so SlotCount must stay at 6 and change together with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Primary);
                case 1: return slot.Fill(this.AMP);
                case 2: return this.Index.Fill(ref slot);
                case 3: return this.IndexName.Fill(ref slot);
                case 4: return slot.Fill(this.IndexColumns);
                case 5: return this.Comma.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        #endregion

        #region Accessors
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdPrimaryAMP, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Modifiers
        /// <summary>
        /// Lets code holding the base type copy with only the base-held members overridden. Index
        /// and comma are passed as default, which Copy treats as keep, so the INDEX keyword and the
        /// comma are preserved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdBaseOrPrimaryIndex CopyBaseOrPrimaryIndex(
            Option<SqlName>? indexName = default,
            TdMultipleColumns indexColumns = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.Copy(
                default,
                indexName: indexName,
                indexColumns: indexColumns,
                default,
                trackerTokenSource
            );
        }

        /// <summary>
        /// Each argument left at its default keeps the current value. index and comma are
        /// tri-state: true creates a new INDEX keyword or comma, and false removes it. indexName is
        /// an Option wrapped in a nullable, so an empty Option removes the name while null keeps
        /// it. indexColumns can only be replaced, never cleared, because null means keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdPrimaryAMP Copy(
            bool? index = default,
            Option<SqlName>? indexName = default,
            TdMultipleColumns indexColumns = default,
            bool? comma = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = TdEmit.Instance.CreatePrimaryAMP(
                primary: Primary,
                aMP: AMP,
                index: index == null ? Index : index.Value ? new Option<SqlKeyword>((SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Index) : Option.Empty,
                indexName: indexName == null ? IndexName : indexName.Value,
                indexColumns: indexColumns == default ? IndexColumns : indexColumns,
                comma: comma == null ? Comma : comma.Value ? new Option<SqlPunctuator>(Punctuator.Comma) : Option.Empty
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes all six children, including the base-held name and columns and the optional
        /// members, through the replacer context and rebuilds with the results in the same
        /// positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePrimaryAMP(
                primary:      ctx.Apply<SqlKeyword>(this.Primary),
                aMP:          ctx.Apply<TdKeyword>(this.AMP),
                index:        ctx.Apply<SqlKeyword>(this.Index),
                indexName:    ctx.Apply<SqlName>(this.IndexName),
                indexColumns: ctx.Apply<TdMultipleColumns>(this.IndexColumns),
                comma:        ctx.Apply<SqlPunctuator>(this.Comma)
            );
        }
        #endregion

        #region Private members
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdPrimaryAMP, Builder>
        {
            protected override TdPrimaryAMP CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TdPrimaryAMP(ref location); }
            protected override TdPrimaryAMP CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) { return new TdPrimaryAMP(text); }

            public override Builder CreateBuilder(TdPrimaryAMP node) { return new Builder(node); }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate for composition. Children are written and read
        /// positionally in the order Primary, AMP, INDEX option, name option, columns, comma
        /// option. WriteChildren and CreateObject must keep that order in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdPrimaryAMP>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdPrimaryAMP node, SerializerContext ctx)
            {
                ctx.Write(node.Primary); ctx.Write(node.AMP); node.Index.Serialize(ctx); node.IndexName.Serialize(ctx); ctx.Write(node.IndexColumns); node.Comma.Serialize(ctx);
            }
            protected override TdPrimaryAMP CreateObject(SerializerContext ctx)
            {
                return new TdPrimaryAMP(
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    (TdMultipleColumns)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    0
                );
            }

        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdPrimaryAMP> 
        {
            #region Constructor
            /// <summary>
            /// Copies the origin's state. Index and comma become true only when present and stay
            /// null otherwise. The name is loaded only when present, and the required columns are
            /// always loaded. Because a null index or comma later means keep, an untouched builder
            /// reproduces the origin.
            /// </summary>
            public Builder(TdPrimaryAMP origin = default): base(origin)
            {
                if(origin != default)
                {
                    if(origin.Index.HasValue) { this.index = origin.Index.HasValue; }
                    if(origin.IndexName.HasValue) { this.indexName.Value = origin.IndexName.Value; }
                    this.indexColumns.Value = origin.IndexColumns;
                    if(origin.Comma.HasValue) { this.comma = origin.Comma.HasValue; }
                }
            }

            public override int TypeId { get { return TdConstants.PrimaryAMP; } }
            #endregion
            #region Members
            bool? index;
            Member<SqlName> indexName;
            Member<TdMultipleColumns> indexColumns;
            bool? comma;
            #endregion
            #region Accessors
            public bool? Index { get { return index; } set { index = value; SetModified(); } }

            public SqlName IndexName { get { return indexName.Value; } set { indexName.SetValue(value, this); } }

            /// <summary>
            /// Returns a child builder for the index name created through the given factory. At
            /// build time, a child builder's result takes precedence over a stored IndexName value.
            /// </summary>
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref indexName);
            }

            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                indexName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound by reference to the indexName field, so the slot can be read
            /// or written in place; the static lambda captures nothing.
            /// </summary>
            public MemberProxy<SqlName> GetIndexNameSlot() { return CreateMemberProxy(this, static builder => ref builder.indexName); }

            /// <summary>
            /// Unlike IndexName, a null columns value is rejected at once, because the columns are
            /// required.
            /// </summary>
            public TdMultipleColumns IndexColumns { get { return indexColumns.Value; } set { indexColumns.SetValue(value ?? throw new ArgumentNullException("value", "IndexColumns value can't be null."), this); } }

            public TBuilder GetIndexColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdMultipleColumns
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref indexColumns);
            }

            /// <summary>
            /// Convenience overload that uses the TdMultipleColumns factory.
            /// </summary>
            public TdMultipleColumns.Builder GetIndexColumnsBuilder()
            {
                 return GetIndexColumnsBuilder(TdMultipleColumns.Factory);
            }

            public void SetIndexColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdMultipleColumns
            {
                indexColumns.SetBuilder(builder, this);
            }

            public MemberProxy<TdMultipleColumns> GetIndexColumnsSlot() { return CreateMemberProxy(this, static builder => ref builder.indexColumns); }

            public bool? Comma { get { return comma; } set { comma = value; SetModified(); } }
            #endregion
            #region Implementation
            /// <summary>
            /// With an origin, each child builder's result is preferred over its stored value. The
            /// index name is always wrapped in an Option, so Copy replaces the origin's name with
            /// the builder's rather than keeping it. Since the constructor loaded the origin's
            /// name, an untouched builder still yields the same one. If the columns have neither a
            /// builder nor a value, Copy receives null and keeps the origin's columns.
            /// </summary>
            protected override TdPrimaryAMP BuildImpl() 
            {
                if (Origin != default)
                {
                    return Origin.Copy(
                        index, 
                        Option.New<SqlName>(indexName.Builder?.Build() ?? indexName.Value), 
                        indexColumns.Builder?.Build() ?? indexColumns.Value, 
                        comma,
                        this.CopyTrackerToken
                    );
                }
                // Without an origin, the collected values and comments go to TdEmit, and any
                // ArgumentNullException is rethrown as the builder's missing-member exception.
                try
                {
                    return TdEmit.Instance.PrimaryAMP(
                        index: index,
                        indexName: indexName.Builder?.Build() ?? indexName.Value,
                        indexColumns: indexColumns.Builder?.Build() ?? indexColumns.Value,
                        comma : comma,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
            #endregion
        }
        #endregion
    }
}
