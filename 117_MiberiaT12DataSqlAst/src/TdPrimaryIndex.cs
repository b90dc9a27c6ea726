namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.AST.Compound;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    /// <summary>
    /// Class TdPrimaryIndex.
    /// Implements the <see cref="Miberia.T12Data.Sql.Ast.TdBaseOrPrimaryIndex" />
    /// Implements the <see cref="Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement" />
    /// </summary>
    /// <seealso cref="Miberia.T12Data.Sql.Ast.TdBaseOrPrimaryIndex" />
    /// <seealso cref="Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement" />
    [Category("DDL Content", true, false)]
    public class TdPrimaryIndex : TdBaseOrPrimaryIndex, IDynamicGrammarElement
    {
        /// <summary>
        /// The unique
        /// </summary>
        [First]
        public readonly Option<SqlKeyword> Unique;
        /// <summary>
        /// The primary
        /// </summary>
        [After(nameof(Unique))]
        public readonly SqlKeyword Primary;
        /// <summary>
        /// The index
        /// </summary>
        [After(nameof(Primary))]
        public readonly SqlKeyword Index;
        /// <summary>
        /// The comma
        /// </summary>
        [After("IndexColumns")]
        public readonly Option<SqlPunctuator> Comma;

        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "PrimaryIndex";

        /// <summary>
        /// Gets the grammar element.
        /// </summary>
        /// <param name="elementsContext">The elements context.</param>
        /// <returns>System.String.</returns>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // This builds the label for assessment reports, taking the UNIQUE text from the source
            // token and uppercasing it. For example, "unique" gives "[Create Table] UNIQUE PRIMARY
            // INDEX", and with no UNIQUE the result is "[Create Table] PRIMARY INDEX".
            return "[Create Table] " + (this.Unique.HasValue ? $"{this.Unique.Value.Text.ToUpperInvariant()} " : string.Empty) + "PRIMARY INDEX";
        }

        #region Node infrastructure


        #region Factory
        /// <summary>
        /// The factory
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Class NodeFactory.
        /// Implements the <see cref="Zenletia.Common.AST.Factory{Miberia.T12Data.Sql.Ast.TdPrimaryIndex, Miberia.T12Data.Sql.Ast.TdPrimaryIndex.Builder}" />
        /// </summary>
        /// <seealso cref="Zenletia.Common.AST.Factory{Miberia.T12Data.Sql.Ast.TdPrimaryIndex, Miberia.T12Data.Sql.Ast.TdPrimaryIndex.Builder}" />
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdPrimaryIndex, TdPrimaryIndex.Builder>
        {
            protected override TdPrimaryIndex CreateErrorNode(ref LocationInfo location)
            {
               // Error nodes built from a location go through the isError constructor and carry no
               // members.
               return new TdPrimaryIndex(ref location);
            }

            protected override TdPrimaryIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
               return new TdPrimaryIndex(text);
            }

            public override TdPrimaryIndex.Builder CreateBuilder(TdPrimaryIndex node)
            {
                return new TdPrimaryIndex.Builder(node);
            }
        }

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdPrimaryIndex, TdPrimaryIndex.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Serialization
        /// <summary>
        /// The unique key
        /// </summary>
        const long uniqueKey = 639276723624080729L;

        /// <summary>
        /// Class Serializer.
        /// Implements the <see cref="Zenletia.Common.AST.Compound.CompoundSerializer{Miberia.T12Data.Sql.Ast.TdPrimaryIndex}" />
        /// </summary>
        /// <seealso cref="Zenletia.Common.AST.Compound.CompoundSerializer{Miberia.T12Data.Sql.Ast.TdPrimaryIndex}" />
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdPrimaryIndex>
        {
            /// <summary>
            /// Gets the key.
            /// </summary>
            /// <value>The key.</value>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The CTX.</param>
            protected override void WriteChildren(TdPrimaryIndex node, SerializerContext ctx)
            {
                // Optional members write their presence through Option.Serialize, while required
                // keywords and columns go through ctx.Write. CreateObject reads them back in this
                // same sequence.
                node.Unique.Serialize(ctx);
                ctx.Write(node.Primary);
                ctx.Write(node.Index);
                node.IndexName.Serialize(ctx);
                ctx.Write(node.IndexColumns);
                node.Comma.Serialize(ctx);
            }

            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns>TdPrimaryIndex.</returns>
            protected override TdPrimaryIndex CreateObject(SerializerContext ctx)
            {
                // Reads must mirror WriteChildren exactly: unique, primary, index, index name,
                // columns, comma. Reordering either side corrupts every stored node of this type.
                // The trailing default fills the constructor's overload-selecting parameter.
                return new TdPrimaryIndex(Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlName>.Read(ctx),
                    (TdMultipleColumns)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    default);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Class Builder.
        /// Implements the <see cref="Zenletia.Common.AST.CompoundBuilder{Miberia.T12Data.Sql.Ast.TdPrimaryIndex}" />
        /// </summary>
        /// <seealso cref="Zenletia.Common.AST.CompoundBuilder{Miberia.T12Data.Sql.Ast.TdPrimaryIndex}" />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPrimaryIndex>
        {
            /// <summary>
            /// The unique
            /// </summary>
            bool? unique;
            /// <summary>
            /// Gets or sets the index name.
            /// </summary>
            /// <value>The index name.</value>
            public SqlName IndexName
            {
                get
                {
                    return this.indexName.Value;
                }
                set
                {
                    this.indexName.SetValue(value, this);
                }
            }
            /// <summary>
            /// Gets the index name builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">The factory.</param>
            /// <returns>System.Object.</returns>
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indexName);
            }
            /// <summary>
            /// Sets the index name builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.indexName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the index name slot.
            /// </summary>
            /// <returns>MemberProxy&lt;SqlName&gt;.</returns>
            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's slot without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.indexName);
            }

            /// <summary>
            /// The index name
            /// </summary>
            Member<SqlName> indexName;
            /// <summary>
            /// Gets or sets the index columns.
            /// </summary>
            /// <value>The index columns.</value>
            /// <exception cref="System.ArgumentNullException"> if set to <c>true</c> [value].</exception>
            public TdMultipleColumns IndexColumns
            {
                get
                {
                    return this.indexColumns.Value;
                }
                set
                {
                    // IndexColumns is required, so null is rejected here, while IndexName accepts
                    // any value.
                    this.indexColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(IndexColumns)} value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets the index columns builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">The factory.</param>
            /// <returns>System.Object.</returns>
            public TBuilder GetIndexColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMultipleColumns
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indexColumns);
            }

            /// <summary>
            /// Gets the index columns builder.
            /// </summary>
            /// <returns>TdMultipleColumns.Builder.</returns>
            public TdMultipleColumns.Builder GetIndexColumnsBuilder()
            {
                // This uses the default TdMultipleColumns factory when no custom builder type is
                // needed.
                return GetIndexColumnsBuilder(TdMultipleColumns.Factory);
            }
            /// <summary>
            /// Sets the index columns builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetIndexColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdMultipleColumns
            {
                this.indexColumns.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the index columns slot.
            /// </summary>
            /// <returns>MemberProxy&lt;TdMultipleColumns&gt;.</returns>
            public MemberProxy<TdMultipleColumns> GetIndexColumnsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.indexColumns);
            }

            /// <summary>
            /// The index columns
            /// </summary>
            Member<TdMultipleColumns> indexColumns;
            /// <summary>
            /// The comma
            /// </summary>
            bool? comma;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(TdPrimaryIndex origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    // Only the presence of UNIQUE is kept, as a bool. The original keyword token
                    // is dropped, and Copy rebuilds it from Keyword.UNIQUE when the flag is true.
                    // When the origin has no UNIQUE, unique stays null, which Copy treats as "keep
                    // the origin's value".
                    if (origin.Unique.HasValue)
                        this.unique = origin.Unique.HasValue;
                    // The name is copied only when present, so an origin without a name leaves the
                    // member unset.
                    if (origin.IndexName.HasValue) this.indexName.Value = origin.IndexName.Value;
                    // Columns are required, so they are always copied from the origin.
                    this.indexColumns.Value = origin.IndexColumns;
                    // Like unique, the comma is reduced to a presence flag. Null leaves the
                    // origin's comma untouched on build.
                    if (origin.Comma.HasValue)
                        this.comma = origin.Comma.HasValue;
                }
            }

            /// <summary>
            /// Gets the type identifier.
            /// </summary>
            /// <value>The type identifier.</value>
            public override int TypeId { get { return TdConstants.PrimaryIndex; } }

            /// <summary>
            /// Gets or sets the unique.
            /// </summary>
            /// <value>The unique.</value>
            public bool? Unique { get { return this.unique; } set { this.unique = value; this.SetModified(); } }

            /// <summary>
            /// Gets or sets the comma.
            /// </summary>
            /// <value>The comma.</value>
            public bool? Comma { get { return this.comma; } set { this.comma = value; this.SetModified(); } }

            /// <summary>
            /// Builds the implementation.
            /// </summary>
            /// <returns>TdPrimaryIndex.</returns>
            protected override TdPrimaryIndex BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so Primary and Index always
                // come from the origin and only the builder-editable members can change. Copy
                // tracking is carried over through CopyTrackerToken.
                if (Origin is object)
                {
                    return Origin.Copy(
                        unique: this.unique,
                        indexName: Option.New(this.indexName.Builder?.Build() ?? this.indexName.Value),
                        indexColumns: this.indexColumns.Builder?.Build() ?? this.indexColumns.Value,
                        comma: this.comma,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }

                // Without an origin, TdEmit validates the members. A missing required member
                // surfaces as ArgumentNullException, which is turned into the builder's
                // missing-member exception so callers see which slot was unset.
                try
                {
                    return TdEmit.Instance.PrimaryIndex(
                        unique: this.unique,
                        indexName: this.indexName.Builder?.Build() ?? this.indexName.Value,
                        indexColumns: this.indexColumns.Builder?.Build() ?? this.indexColumns.Value,
                        comma: this.comma,
                        comments: this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion


        #region Ignored warnings
#pragma warning disable CS0169
#pragma warning disable CS0649
#pragma warning disable CS0168
        #endregion

        /// <summary>
        /// Validators the specified primary.
        /// </summary>
        /// <param name="primary">The primary.</param>
        /// <param name="index">The index.</param>
        /// <param name="indexColumns">The index columns.</param>
        /// <returns>bool.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword primary, SqlKeyword index, TdMultipleColumns indexColumns)
        {
                // Checks run in declaration order, so with several nulls only the first one,
                // Primary before Index before IndexColumns, is reported.
                string paramName =
                    primary is null ? nameof(Primary)
                    : index is null ? nameof(Index)
                    : indexColumns is null ? nameof(IndexColumns) : null;

                // A non-null paramName means some required member was null. Unique, IndexName and
                // Comma are optional and not checked.
                if (paramName is object)
                {
                    throw new ArgumentNullException(paramName, $"{nameof(TdPrimaryIndex)} must not contain null members.");
                }

            return true;
        }

        /// <summary>
        /// Copies the base or primary index.
        /// </summary>
        /// <param name="indexName">Name of the index.</param>
        /// <param name="indexColumns">The index columns.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        /// <returns>TdBaseOrPrimaryIndex.</returns>
        [ExcludeFromCodeCoverage]
        protected override TdBaseOrPrimaryIndex CopyBaseOrPrimaryIndex(Option<SqlName>? indexName, TdMultipleColumns indexColumns, ICopyTrackerTokenSource trackerTokenSource)
        {
            // This forwards the base-class copy hook to Copy, so unique, primary, index and comma
            // stay as they are on this node.
            return this.Copy(indexName: indexName, indexColumns: indexColumns, trackerTokenSource: trackerTokenSource);
        }
        #region Copy methods
        /// <summary>
        /// Copies the specified unique.
        /// </summary>
        /// <param name="unique">The unique.</param>
        /// <param name="indexName">Name of the index.</param>
        /// <param name="indexColumns">The index columns.</param> 
        /// <param name="comma">The comma.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        /// <returns>TdPrimaryIndex.</returns>
        [ExcludeFromCodeCoverage]
        public TdPrimaryIndex Copy(
            bool? unique = default,
            Option<SqlName>? indexName = default,
            TdMultipleColumns indexColumns = default,
            bool? comma = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = TdEmit.Instance.CreatePrimaryIndex(
                unique: unique.HasValue ? unique.Value ? global::Miberia.AnsiSql.AST.Keyword.Unique : Option<SqlKeyword>.Empty : this.Unique,
                primary: this.Primary,
                index: this.Index,
                indexName: indexName.HasValue ? indexName.Value : this.IndexName,
                indexColumns: indexColumns ?? this.IndexColumns,
                comma: comma.HasValue ? comma.Value ? Punctuator.Comma : Option<SqlPunctuator>.Empty : this.Comma);
            // This registers the copy with the tracker token source so origin-to-copy links
            // survive rewriting.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Replaces the specified CTX.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <returns>Compound.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Arguments follow slot order, and each member passes through the replacer so
            // substitutions inside children are applied.
            return TdEmit.Instance.CreatePrimaryIndex(ctx.Apply(this.Unique), ctx.Apply(this.Primary), ctx.Apply(this.Index), ctx.Apply(this.IndexName), ctx.Apply(this.IndexColumns), ctx.Apply(this.Comma));
        }
        #endregion



        #region C# Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrimaryIndex"/> class.
        /// </summary>
        /// <param name="unique">The unique.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="index">The index.</param>
        /// <param name="indexName">Name of the index.</param>
        /// <param name="indexColumns">The index columns.</param>
        /// <param name="comma">The comma.</param>
        /// <param name="__filler">The filler.</param>
        [ExcludeFromCodeCoverage]
        internal TdPrimaryIndex(Option<SqlKeyword> unique, SqlKeyword primary, SqlKeyword index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma) : this(unique, primary, index, indexName, indexColumns, comma, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdPrimaryIndex(Option<SqlKeyword> unique, SqlKeyword primary, SqlKeyword index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma, ref LocationInfo locationInfo) : this(ref locationInfo, unique, primary, index, indexName, indexColumns, comma) { }

        [ExcludeFromCodeCoverage]
        protected TdPrimaryIndex(Option<SqlKeyword> unique, SqlKeyword primary, SqlKeyword index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma, int __filler)
            :
        base(indexName: indexName, indexColumns: indexColumns, __filler: default)
        {
            this.Unique = unique;
            this.Primary = primary;
            this.Index = index;
            this.Comma = comma;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrimaryIndex"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="unique">The unique.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="index">The index.</param>
        /// <param name="indexName">Name of the index.</param>
        /// <param name="indexColumns">The index columns.</param>
        /// <param name="comma">The comma.</param>
        [ExcludeFromCodeCoverage]
        protected TdPrimaryIndex(ref LocationInfo locationInfo, Option<SqlKeyword> unique, SqlKeyword primary, SqlKeyword index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma)
            :
        base(locationInfo: ref locationInfo, indexName: indexName, indexColumns: indexColumns)
        {
            this.Unique = unique;
            this.Primary = primary;
            this.Index = index;
            this.Comma = comma;
        }
        #endregion

        #region C# Constructors Compatibility
        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrimaryIndex"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">if set to <c>true</c> [is error].</param>
        [ExcludeFromCodeCoverage]
        protected TdPrimaryIndex(ref LocationInfo locationInfo, bool isError)
            : base(locationInfo: ref locationInfo, isError: isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrimaryIndex"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdPrimaryIndex(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrimaryIndex"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdPrimaryIndex(ref LocationInfo locationInfo) : this(ref locationInfo, true)
        { }
        #endregion

        #region C# Copy Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrimaryIndex"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        [ExcludeFromCodeCoverage]
        protected TdPrimaryIndex(PlainAtom node)
            :
            base(node)
        { }
        #endregion

        #region TreeNode Metadata
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.PrimaryIndex; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot indexes follow source order, 0 to 5, matching the field ordering attributes and
            // the serializer. SlotCount must stay equal to the number of cases.
            switch (index)
            {
                // Optional members fill the slot through their Option, so an absent UNIQUE, name
                // or comma still occupies its index.
                case 0x00: return this.Unique.Fill(ref slot);
                case 0x01: return slot.Fill(this.Primary);
                case 0x02: return slot.Fill(this.Index);
                case 0x03: return this.IndexName.Fill(ref slot);
                case 0x04: return slot.Fill(this.IndexColumns);
                case 0x05: return this.Comma.Fill(ref slot);
                                   default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 0x06; } }
        #endregion

        #endregion

    }
}
