// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// CREATE TABLE ... [(columns)] [WITH (options)] AS query [WITH [NO] DATA].
    /// </summary>
    public class PgAsSubqueryTableContent : SqlAsSubqueryClause, IPgAst
    {
        /// <summary>
        /// The one member this node adds to its base. It holds the table options and sits at slot
        /// 1, between the column list and the AS keyword. The validating constructors reject null
        /// but accept an empty sequence. Error nodes built by the isError, text, location-only and
        /// PlainAtom constructors leave it null.
        /// </summary>
        public readonly Sequence<ISqlCreateTableOption> TableOptions;

        /// <summary>
        /// Declared with new, so it hides the base class's NodeName for code that reaches it
        /// through this type.
        /// </summary>
        public new const string NodeName = "AsSubqueryTableContent";

        /// <summary>
        /// The static constructor copies PgLanguageServices.InitToken here, and each instance
        /// constructor reads it with a discard. Creating any instance therefore forces this type's
        /// static initialization, and with it the read from PgLanguageServices, before the node is
        /// used.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// The Serializer returns this as its Key, which tags this node type in the serialized
        /// form.
        /// </summary>
        private const long uniqueKey = 639276723700164744L;
        /// <summary>
        /// Holds the factory once the Factory property has created it on first read; later reads
        /// reuse the same instance.
        /// </summary>
        private static NodeFactory factory;

        static PgAsSubqueryTableContent()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// The validation runs inside the chained constructor call, so a null member throws before
        /// the base constructor runs. MemberValidation either returns true or throws, so the
        /// conditional always passes columnNameList on. The column list itself is an Option and is
        /// not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAsSubqueryTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
            : this(MemberValidation(tableOptions, tableSubquery) ? columnNameList : default, tableOptions, aas, tableSubquery, withOrWithoutData, 0)
        {
        }

        /// <summary>
        /// Checks TableOptions first, then TableSubquery, and reports only the first null it finds.
        /// For example, if both are null, the exception names "TableOptions". The three Option
        /// parameters are never checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<ISqlCreateTableOption> tableOptions, SqlSubQuery tableSubquery)
        {
            string fieldName =
                tableOptions == null ? "TableOptions" :
                tableSubquery == null ? "TableSubquery" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgAsSubqueryTableContent must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation. The validating constructor and Serializer.CreateObject reach this
        /// one; the int parameter only keeps its signature apart from the internal five-argument
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAsSubqueryTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, int __filler)
            : base(columnNameList, aas, tableSubquery, withOrWithoutData, 0)
        {
            _ = InitToken;
            TableOptions = tableOptions;
        }

        /// <summary>
        /// Same validation as the plain constructor, then chains to the unvalidated location
        /// overload, which takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAsSubqueryTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableOptions, tableSubquery) ? columnNameList : default, tableOptions, aas, tableSubquery, withOrWithoutData)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAsSubqueryTableContent(ref LocationInfo locationInfo, Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
            : base(ref locationInfo, columnNameList, aas, tableSubquery, withOrWithoutData)
        {
            _ = InitToken;
            TableOptions = tableOptions;
        }

        /// <summary>
        /// Builds an error node: only the location and the error flag reach the base, and every
        /// member including TableOptions stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAsSubqueryTableContent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAsSubqueryTableContent(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for an error node at a location; isError is always passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAsSubqueryTableContent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAsSubqueryTableContent(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AsSubqueryTableContent;

        /// <summary>
        /// The slot order follows the SQL text and matches the Serializer's write order: column
        /// list, options, AS, subquery, data option. The optional members fill the slot themselves,
        /// which lets an absent value be represented. TableSubquery is required and goes straight
        /// into slot.Fill. SlotCount must stay equal to the number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return ColumnNameList.Fill(ref slot);
                case 1: return TableOptions.Fill(ref slot);
                case 2: return Aas.Fill(ref slot);
                case 3: return slot.Fill(TableSubquery);
                case 4: return WithOrWithoutData.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Covers indices 0 to 4 of GetSlot; any other index makes GetSlot throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Hides the base Factory with one typed to this node and its Builder, and creates it
        /// lazily in the factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgAsSubqueryTableContent, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. The nullable Option parameters tell "keep"
        /// (null) apart from "set to empty" (Option.Empty). aas is a flag: null keeps Aas; false
        /// drops it. true keeps an existing AS token, or emits a new AS keyword if there was none.
        /// For example, with no AS in the source and aas true, a new keyword is created. Because
        /// tableOptions null means "keep", this method cannot set TableOptions to null. TrackCopy
        /// then records the copy against the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgAsSubqueryTableContent Copy(Option<SqlColumnNameList>? columnNameList = null, Sequence<ISqlCreateTableOption> tableOptions = null, bool? aas = null, SqlSubQuery tableSubquery = null, Option<SqlDataFillingOption>? withOrWithoutData = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateAsSubqueryTableContent(columnNameList ?? ColumnNameList, tableOptions ?? TableOptions, aas == null ? Aas : aas.Value ? (Aas.HasValue ? Aas : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas)) : Option<SqlKeyword>.Empty, tableSubquery ?? TableSubquery, withOrWithoutData ?? WithOrWithoutData);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through ctx.Apply in slot order and builds a fresh node through
        /// PgEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAsSubqueryTableContent(ctx.Apply(ColumnNameList), ctx.Apply(TableOptions), ctx.Apply(Aas), ctx.Apply(TableSubquery), ctx.Apply(WithOrWithoutData));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Gives the generic factory its two error-node forms and a builder that starts from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAsSubqueryTableContent, Builder>
        {
            protected override PgAsSubqueryTableContent CreateErrorNode(ref LocationInfo location) => new PgAsSubqueryTableContent(ref location);

            protected override PgAsSubqueryTableContent CreateErrorNode(Sequence<PlainAtom> text) => new PgAsSubqueryTableContent(text);

            public override Builder CreateBuilder(PgAsSubqueryTableContent node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAsSubqueryTableContent>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject. If the two disagree,
            /// children are read into the wrong members or the casts fail.
            /// </summary>
            protected override void WriteChildren(PgAsSubqueryTableContent node, SerializerContext ctx)
            {
                node.ColumnNameList.Serialize(ctx);
                node.TableOptions.Serialize(ctx);
                node.Aas.Serialize(ctx);
                ctx.Write(node.TableSubquery);
                node.WithOrWithoutData.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the reads happen in the written order. This
            /// uses the unvalidated __filler constructor, so a deserialized node gets no null
            /// checks.
            /// </summary>
            protected override PgAsSubqueryTableContent CreateObject(SerializerContext ctx)
            {
                return new PgAsSubqueryTableContent(Option<SqlColumnNameList>.Read(ctx), Sequence<ISqlCreateTableOption>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlSubQuery)ctx.Read(), Option<SqlDataFillingOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A mutable form of the node. Each child member can hold either a finished node or a child
        /// builder. AS is kept as a bool? rather than a keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAsSubqueryTableContent>
        {
            private Member<SqlSubQuery> tableSubquery;
            private Member<SqlColumnNameList> columnNameList;
            private Sequence<ISqlCreateTableOption> tableOptions;
            /// <summary>
            /// The meaning of null depends on the build path. With an Origin, BuildImpl passes it
            /// to Copy, where null keeps the origin's Aas. Without an Origin, it goes straight to
            /// PgEmit.AsSubqueryTableContent.
            /// </summary>
            private bool? aas;
            private Member<SqlDataFillingOption> withOrWithoutData;

            /// <summary>
            /// Optional members are only assigned when the origin has them, so an absent column
            /// list or data option stays unset. aas becomes true or false from whether the origin
            /// has an AS token.
            /// </summary>
            public Builder(PgAsSubqueryTableContent origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    tableSubquery.Value = origin.TableSubquery;
                    if (origin.ColumnNameList.HasValue) columnNameList.Value = origin.ColumnNameList.Value;
                    tableOptions = origin.TableOptions;
                    aas = origin.Aas.HasValue;
                    if (origin.WithOrWithoutData.HasValue) withOrWithoutData.Value = origin.WithOrWithoutData.Value;
                }
            }

            public override int TypeId => PgConstants.AsSubqueryTableContent;

            public SqlSubQuery TableSubquery
            {
                get => this.tableSubquery.Value;
                // TableSubquery is required, so null is rejected here rather than when the node is
                // built.
                set => this.tableSubquery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableSubquery value can't be null."), this);
            }

            public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSubQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.tableSubquery);
            }

            public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
            {
                this.tableSubquery.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSubQuery> GetTableSubquerySlot()
            {
                // The static lambda returns a ref to the field without capturing anything, so the
                // proxy reads and writes this builder's member directly.
                return CreateMemberProxy(this, static builder => ref builder.tableSubquery);
            }

            public SqlColumnNameList ColumnNameList
            {
                get => this.columnNameList.Value;
                // Unlike TableSubquery, null is accepted because the column list is optional.
                set => this.columnNameList.SetValue(value, this);
            }

            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.columnNameList);
            }

            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
            {
                this.columnNameList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.columnNameList);
            }

            public Sequence<ISqlCreateTableOption> TableOptions
            {
                get => this.tableOptions;
                // TableOptions and Aas are plain fields, not Member values whose SetValue receives
                // the builder. Their setters call SetModified themselves so the change is still
                // recorded.
                set { this.tableOptions = value; SetModified(); }
            }

            public bool? Aas
            {
                get => this.aas;
                set { this.aas = value; SetModified(); }
            }

            public SqlDataFillingOption WithOrWithoutData
            {
                get => this.withOrWithoutData.Value;
                set => this.withOrWithoutData.SetValue(value, this);
            }

            public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataFillingOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.withOrWithoutData);
            }

            public void SetWithOrWithoutDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataFillingOption
            {
                this.withOrWithoutData.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataFillingOption> GetWithOrWithoutDataSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.withOrWithoutData);
            }

            /// <summary>
            /// For the column list and data option, a child builder wins: if one is attached, it is
            /// built; otherwise the stored value is used. With an Origin, the result is a Copy of
            /// it. A null tableOptions or aas then keeps the origin's values. Without an Origin,
            /// the node comes from PgEmit with the builder's Comments. Note that this call takes
            /// the subquery first.
            /// </summary>
            protected override PgAsSubqueryTableContent BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlColumnNameList>(((columnNameList.Builder as IBuilder<SqlColumnNameList>)?.Build() ?? columnNameList.Value)), tableOptions, aas, tableSubquery.GetValue(), Option.New<SqlDataFillingOption>(((withOrWithoutData.Builder as IBuilder<SqlDataFillingOption>)?.Build() ?? withOrWithoutData.Value)), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AsSubqueryTableContent(tableSubquery.GetValue(), ((columnNameList.Builder as IBuilder<SqlColumnNameList>)?.Build() ?? columnNameList.Value), tableOptions, aas, ((withOrWithoutData.Builder as IBuilder<SqlDataFillingOption>)?.Build() ?? withOrWithoutData.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
