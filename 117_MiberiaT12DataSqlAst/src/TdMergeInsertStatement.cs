/*
 * Defines an immutable AST node for the INSERT branch of a MERGE statement, with an insert
 * keyword, an optional column list and a required values body. Generic tree walkers read these
 * through three numbered slots. The validating constructors throw when the keyword or body is
 * null, then pass to protected constructors that only assign fields; the error-node constructors
 * leave the fields unset. A nested factory makes error nodes and builders, a serializer writes and
 * reads the three children in slot order, and a mutable Builder either copies an existing node
 * with changes or emits a new one through TdEmit.
 */
using globalization =System.Globalization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
// EndUsing

namespace Miberia.T12Data.Sql.Ast
{
    public class TdMergeInsertStatement
        : SqlMergeQuerySpecification, IT12DataAst
    {
        /// <summary>
        /// Held as a node. The Builder keeps only its Kind, cast to InsInsertKeyword, and Copy
        /// turns that kind back into a node through TdEmit.Instance.InsInsertKeyword.
        /// </summary>
        public readonly TdInsInsertKeyword Keyword;

        /// <summary>
        /// This is the only member allowed to be absent. GetSlot, the serializer and Replace all go
        /// through Option's own methods for it rather than checking for null.
        /// </summary>
        public readonly Option<SqlInsertColumnList> Columns;

        public readonly SqlMergeInsertValuesBody Body;
        public const string NodeName = @"MergeInsertStatement";
        #region Private constants
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624128425L;
        #endregion

        /// <summary>
        /// Every instance reports INSERT, error nodes included.
        /// </summary>
        public override MergeAction Type { get { return MergeAction.INSERT; } }

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword or body
        /// throws before any base constructor runs. The ternary always yields keyword, because
        /// validation either returns true or throws. The trailing 0 selects the field-assigning
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMergeInsertStatement(TdInsInsertKeyword keyword
            , Option<SqlInsertColumnList> columns
            , SqlMergeInsertValuesBody body)
            : this(MemberValidation(keyword, body) ? keyword : null
                , columns
                , body, 0) {}
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdInsInsertKeyword keyword
            , SqlMergeInsertValuesBody body)
        {
            // The keyword is checked before the body, so when both are null the exception names
            // "Keyword".
            var member = keyword is null ? "Keyword"
                : body is null ? "Body"
                : null;
            if (member != null)
                throw new ArgumentNullException(member, $"{nameof(TdMergeInsertStatement)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only sets this signature apart from the internal one above. No null checks run
        /// here, and the serializer's CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeInsertStatement(TdInsInsertKeyword keyword
            , Option<SqlInsertColumnList> columns
            , SqlMergeInsertValuesBody body, int __filler) : base(0)
        {
            var x = InitToken;
            this.Keyword = keyword;
            this.Columns = columns;
            this.Body = body;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, and also hands the source location to
        /// the base by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMergeInsertStatement(TdInsInsertKeyword keyword
            , Option<SqlInsertColumnList> columns
            , SqlMergeInsertValuesBody body
            , ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(keyword, body) ? keyword : null
                , columns
                , body) {}

        [ExcludeFromCodeCoverage]
        protected TdMergeInsertStatement(
            ref LocationInfo locationInfo
            , TdInsInsertKeyword keyword
            , Option<SqlInsertColumnList> columns
            , SqlMergeInsertValuesBody body) : base(ref locationInfo, false)
        {
            var x = InitToken;
            this.Keyword = keyword;
            this.Columns = columns;
            this.Body = body;
        }
        
        /// <summary>
        /// Only the base is initialised, so Keyword and Body stay null on nodes built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeInsertStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var x = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdMergeInsertStatement(Sequence<PlainAtom> text) : base(text)
        {
            var x = InitToken;
        }

        /// <summary>
        /// Passes isError true to the base. NodeFactory.CreateErrorNode uses this overload for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMergeInsertStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var x = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdMergeInsertStatement(PlainAtom node) : base(node)
        {
            var x = InitToken;
        }

        /// <summary>
        /// Copies the language-wide init token from TdLanguageServices into this type's static
        /// field.
        /// </summary>
        static TdMergeInsertStatement()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion
        
        #region Abstract overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.MergeInsertStatement; } }
        
        /// <summary>
        /// The slot order is 0 keyword, 1 columns, 2 body, matching SlotCount and the serializer's
        /// write order. Columns fills the slot through Option itself, so an absent list is handled
        /// there. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return this.Columns.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Body);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdMergeInsertStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value. The keyword arrives as a kind and is rebuilt as
        /// a node, so Copy(body: b) keeps Keyword and Columns and swaps only the body. Passing an
        /// Option with no value clears the columns. TrackCopy then links the new node to this one
        /// through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMergeInsertStatement Copy(InsInsertKeyword? keyword = null
            , Option<SqlInsertColumnList>? columns = null
            , SqlMergeInsertValuesBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var nodeResult = TdEmit.Instance.CreateMergeInsertStatement(!keyword.HasValue ? this.Keyword : TdEmit.Instance.InsInsertKeyword(keyword.Value)
                , columns.HasValue ? columns.Value : this.Columns
                , body ?? this.Body);
            this.TrackCopy(nodeResult, trackerTokenSource);
            return nodeResult;
        }

        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateMergeInsertStatement(ctx.Apply(this.Keyword)
                , ctx.Apply(this.Columns)
                , ctx.Apply(this.Body));
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdMergeInsertStatement, Builder>
        {
            /// <summary>
            /// Error nodes can come from a location or from raw text. The Builder for a real node
            /// starts from that node.
            /// </summary>
            protected override TdMergeInsertStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TdMergeInsertStatement(ref location);
            }

            protected override TdMergeInsertStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMergeInsertStatement(text);
            }
            public override Builder CreateBuilder(TdMergeInsertStatement node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdMergeInsertStatement>
        {
            public override long Key => TdMergeInsertStatement.uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword, columns,
            /// body.
            /// </summary>
            protected override void WriteChildren(TdMergeInsertStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                node.Columns.Serialize(ctx);
                ctx.Write(node.Body);
            }
            /// <summary>
            /// Reads and casts the children in write order, then uses the filler constructor, so
            /// nothing is validated on this path.
            /// </summary>
            protected override TdMergeInsertStatement CreateObject(SerializerContext ctx)
            {
                return new TdMergeInsertStatement(
                        (TdInsInsertKeyword)ctx.Read(),
                        Option<SqlInsertColumnList>.Read(ctx),
                        (SqlMergeInsertValuesBody)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMergeInsertStatement>
        {
            /// <summary>
            /// Stores the keyword as its enum kind rather than as a node; BuildImpl passes it to
            /// Copy or TdEmit to get a node back.
            /// </summary>
            InsInsertKeyword keyword = default(InsInsertKeyword);
            /// <summary>
            /// Option
            /// </summary>
            Member<SqlInsertColumnList> columns = default(Member<SqlInsertColumnList>);
            Member<SqlMergeInsertValuesBody> body = default(Member<SqlMergeInsertValuesBody>);

            /// <summary>
            /// With an origin, members are seeded from it. Columns is set only when present, so an
            /// absent list leaves the member at its default.
            /// </summary>
            public Builder(TdMergeInsertStatement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.keyword = (InsInsertKeyword)origin.Keyword.Kind;
                    
                    if (origin.Columns.HasValue)
                        this.columns.Value = origin.Columns.Value;
                    this.body.Value = origin.Body;
                }
                
            }

            public override int TypeId { get { return TdConstants.MergeInsertStatement; } }

            public InsInsertKeyword Keyword
            {
                get { return this.keyword; }
                // SetModified marks the builder as changed after the keyword is replaced.
                set { var x =  this.Origin; this.keyword = value; this.SetModified();  }
            } 
            
            public SqlInsertColumnList Columns 
            { 
                get { return this.columns.Value; }
                set { this.columns.SetValue(value, this); }
            }
            
            /// <summary>
            /// Returns a sub-builder stored in the columns member. BuildImpl builds it and prefers
            /// the result over columns.Value.
            /// </summary>
            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertColumnList
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this)
                    .GetBuilder(factory, ref this.columns);

            public SqlInsertColumnList.Builder GetColumnsBuilder() => 
                this.GetColumnsBuilder<SqlInsertColumnList, SqlInsertColumnList.Builder>(SqlInsertColumnList.Factory);

            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInsertColumnList => this.columns.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reads and writes the columns field by reference through the static lambda.
            /// </summary>
            public MemberProxy<SqlInsertColumnList> GetColumnsSlot() =>
                CreateMemberProxy(this, static builder => ref builder.columns);
            public SqlMergeInsertValuesBody Body 
            { 
                get { return this.body.Value; }
                // Unlike Columns, the Body setter rejects null with ArgumentNullException.
                set { this.body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); }
            }
            
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlMergeInsertValuesBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this)
                    .GetBuilder(factory, ref this.body);

            public SqlMergeInsertValuesBody.Builder GetBodyBuilder() => 
                this.GetBodyBuilder<SqlMergeInsertValuesBody, SqlMergeInsertValuesBody.Builder>(SqlMergeInsertValuesBody.Factory);

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlMergeInsertValuesBody => this.body.SetBuilder(builder, this);

            /// <summary>
            /// Same by-reference slot proxy as GetColumnsSlot, here for the body member.
            /// </summary>
            public MemberProxy<SqlMergeInsertValuesBody> GetBodySlot() =>
                CreateMemberProxy(this, static builder => ref builder.body);

            /// <summary>
            /// With an origin, the node goes through Copy. The keyword argument is a non-null enum,
            /// so Copy always emits a fresh keyword node, and a built sub-builder wins over the
            /// stored Value for columns and body. Without an origin, a new node is emitted that
            /// carries the builder's Comments.
            /// </summary>
            protected override TdMergeInsertStatement BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                        keyword,
                        Option.New(this.columns.Builder?.Build() ?? this.columns.Value),
                        this.body.Builder?.Build() ?? this.body.Value,
                        this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.MergeInsertStatement(
                        keyword,
                        this.columns.Builder?.Build() ?? this.columns.Value,
                        this.body.Builder?.Build() ?? this.body.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException thrown during emission is rethrown as the exception
                    // produced by GetMissingMemberException.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
