/*
 * Defines the syntax tree node for a CREATE TABLE AS-subquery clause. It extends the ANSI base
 * clause with a sequence of table options placed after the column name list. The node has five
 * child slots in a fixed order: column list, table options, AS keyword, subquery and data-filling
 * option. GetSlot, Replace, the serializer's WriteChildren and its CreateObject all follow that
 * order. Changes go through the nested Builder, which loads its members from an existing node and,
 * in BuildImpl, either calls Copy on that origin or creates a new node through RSEmit; NodeFactory
 * supplies error nodes and builders.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    public class RSAsSelectTableContent : SqlAsSubqueryClause, IRSAst
    {
        /// <summary>
        /// The attribute places this member after ColumnNameList, matching slot index 1 in GetSlot
        /// and the second value the serializer writes and reads.
        /// </summary>
        [AfterAttribute("ColumnNameList")]
        public readonly Sequence<ISqlCreateTableOption> TableOptions;
        
        public const string NodeName = "AsSelectTableContent";

        private static readonly Nil InitToken;

        static RSAsSelectTableContent()
        {
            // Reading RSLanguageServices.InitToken here makes the runtime initialize
            // RSLanguageServices before the first node of this type is constructed.
            InitToken = RSLanguageServices.InitToken;
        }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<ISqlCreateTableOption> tableOptions, SqlSubQuery tableSubquery)
		{
			// TableOptions is checked first, so when both arguments are null the exception names
			// TableOptions. The method returns true only so it can sit inside a
			// constructor-chaining expression.
			if (tableOptions == null)
				throw new ArgumentNullException("TableOptions", "RSAsSelectTableContent must not contain null members.");
			else if (tableSubquery == null)
				throw new ArgumentNullException("TableSubquery", "RSAsSelectTableContent must not contain null members.");
			return true;
		}

        /// <summary>
        /// This constructor do not assigns the Parent. Must be assigned by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAsSelectTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData) : this(MemberValidation(tableOptions, tableSubquery) ? columnNameList : default, tableOptions, aas, tableSubquery, withOrWithoutData, 0) { }

        /// <summary>
        /// MemberValidation runs while the chained arguments are evaluated, before the base
        /// constructor. Because it either returns true or throws, the ternary always forwards
        /// columnNameList unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAsSelectTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOptions, tableSubquery) ? columnNameList : default, tableOptions, aas, tableSubquery, withOrWithoutData) { }

        /// <summary>
        /// The trailing int only separates this overload from the internal five-argument one. It
        /// skips MemberValidation, so a null tableOptions or tableSubquery is stored as given; the
        /// serializer's CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAsSelectTableContent(
            Option<SqlColumnNameList> columnNameList,
            Sequence<ISqlCreateTableOption> tableOptions,
            Option<SqlKeyword> aas,
            SqlSubQuery tableSubquery,
            Option<SqlDataFillingOption> withOrWithoutData, int __filler) : base(columnNameList, aas, tableSubquery, withOrWithoutData, 0)
        {
			// Every constructor reads InitToken, which ties construction to this type's static
			// initialization.
			Nil init = InitToken;
            
    		TableOptions = tableOptions; 
        }
        
        [ExcludeFromCodeCoverage]
        protected RSAsSelectTableContent(
            ref LocationInfo locationInfo,
            Option<SqlColumnNameList> columnNameList,
            Sequence<ISqlCreateTableOption> tableOptions,
            Option<SqlKeyword> aas,
            SqlSubQuery tableSubquery,
            Option<SqlDataFillingOption> withOrWithoutData)
            : base(ref locationInfo, columnNameList, aas, tableSubquery, withOrWithoutData)
        {
			Nil init = InitToken;
            TableOptions = tableOptions;
        }
        
        /// <summary>
        /// Error-node constructor: TableOptions is never assigned here, so it stays null, and code
        /// reading it on an error node must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAsSelectTableContent(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
			Nil init = InitToken;
        }
        
        /// <summary>
        /// Builds an error node from raw text atoms; as with the other error constructors,
        /// TableOptions remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAsSelectTableContent(Sequence<PlainAtom> text)
            : base(text)
        {
			Nil init = InitToken;
        }
        
        /// <summary>
        /// Passes isError true to the base. NodeFactory.CreateErrorNode uses it for a node that has
        /// only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAsSelectTableContent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			Nil init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSAsSelectTableContent(PlainAtom node)
            : base(node)
        {
			Nil init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same id that Builder.TypeId returns, so a node and its builder report matching
            // types.
            get { return RSConstants.AsSelectTableContent; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Optional children and the options sequence fill the slot themselves. The required
            // subquery is passed straight to slot.Fill. Any index outside 0 to 4 throws.
            switch (index)
            {
                case 0:return ColumnNameList.Fill(ref slot);
                case 1:return TableOptions.Fill(ref slot);
                case 2:return Aas.Fill(ref slot);
                case 3:return slot.Fill(TableSubquery);
                case 4:return WithOrWithoutData.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot handles.
            get { return 5; }
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAsSelectTableContent, RSAsSelectTableContent.Builder>
        {
            protected override RSAsSelectTableContent CreateErrorNode(ref LocationInfo location)
            {
                return new RSAsSelectTableContent(ref location);
            }

            protected override RSAsSelectTableContent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAsSelectTableContent(text);
            }

            public override RSAsSelectTableContent.Builder CreateBuilder(RSAsSelectTableContent node) 
            {
                return new RSAsSelectTableContent.Builder(node);
            }

        }

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<RSAsSelectTableContent, RSAsSelectTableContent.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new RSAsSelectTableContent.NodeFactory());
            }
        }

        #endregion

        #region Copy
        
        /// <summary>
        /// Each argument left null keeps this node's current child. aas is tri-state: null keeps
        /// Aas, true sets the AS keyword, and false clears it. For example, Copy(aas: false) on a
        /// node written with AS yields a node without AS whose other children come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSAsSelectTableContent Copy(
        Option<SqlColumnNameList>? columnNameList = null,
        Sequence<ISqlCreateTableOption> tableOptions = null,
        bool? aas = null,
        SqlSubQuery tableSubquery = null,
        Option<SqlDataFillingOption>? withOrWithoutData = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSAsSelectTableContent copy = RSEmit.Instance
            .CreateAsSelectTableContent(columnNameList == null ? ColumnNameList : columnNameList.Value, tableOptions == null ? TableOptions : tableOptions, aas == null ? Aas : aas.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : Option.Empty, tableSubquery == null ? TableSubquery : tableSubquery, withOrWithoutData == null ? WithOrWithoutData : withOrWithoutData.Value);
            // Registers the new node as a copy of this one with the given tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        
        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and emits a new node from
            // the results.
            return RSEmit.Instance
            .CreateAsSelectTableContent(ctx.Apply(ColumnNameList), ctx.Apply(TableOptions), ctx.Apply(Aas), ctx.Apply(TableSubquery), ctx.Apply(WithOrWithoutData));
        }
        #endregion
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return RSLanguageServices.Instance; }
        }

        /// <summary>
        /// Node builder base implementation.
        /// This class is used to provide a (de)facto mutable semantics to a AST node, so
        /// all the compiler phases decorate a unique AST instance rather than multiple instances of the same node,
        /// thus avoiding the high cost in transient memory consumption.
        ///
        /// The only responsibility of Builder abstraction is to fully replace a node of the AST by another node.
        /// The Builder provides a child Builder for each child slot of the resulting node. For that purpose it
        /// copies the existing node child nodes.
        ///
        /// Invariant: If the builder is in the Unmodified state, then all the builders of the child nodes are also
        /// in the 'Unmodified' state.
        ///
        /// All the derived class implements a property for every child slot.
        ///
        /// Define a Get<SlotName>Builder method for every member slot in order to let external code
        /// navigate into the tree.
        /// </summary>
        /// <see cref="IAstBuilder"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAsSelectTableContent>
        {
            /// <summary>
            /// A null origin gives an empty builder, and TableSubquery must be set before Build.
            /// With an origin, each member is loaded from the node.
            /// </summary>
            public Builder(RSAsSelectTableContent origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Optional children are loaded only when present; otherwise the member keeps
                    // its default.
                    if (origin.ColumnNameList.HasValue)
                    {
                        this.columnNameList.Value = origin.ColumnNameList.Value;
                    }
                    this.tableOptions = origin.TableOptions;
                    if (origin.Aas.HasValue)
                    {
                        // Set to true only when the origin has the AS keyword; otherwise it stays
                        // null rather than false. That is why BuildImpl's call to Copy keeps the
                        // origin's Aas unless the property was changed.
                        this.aas = origin.Aas.HasValue;
                    }
                    // The subquery is required, so it is loaded without a presence check.
                    this.tableSubquery.Value = origin.TableSubquery;
                    if (origin.WithOrWithoutData.HasValue)
                    {
                        this.withOrWithoutData.Value = origin.WithOrWithoutData.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return RSConstants.AsSelectTableContent; }
            }
            
            private BaseBuilder.Member<SqlColumnNameList> columnNameList;

            public SqlColumnNameList ColumnNameList
            {
                get
                {
                    return this.columnNameList.Value;
                }

                set
                {
                    this.columnNameList.SetValue(value,this);
                }
            }

			/// <summary>
			/// Returns the child builder for the column list, created through the given factory by
			/// GetBuilder. BuildImpl later prefers that builder's result over the stored value.
			/// </summary>
			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(
				IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlColumnNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.columnNameList);
			}

			/// <summary>
			/// Uses the default SqlColumnNameList factory.
			/// </summary>
			public SqlColumnNameList.Builder GetColumnNameListBuilder()
			{
				return this.GetColumnNameListBuilder(SqlColumnNameList.Factory);
			}

			public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlColumnNameList
			{
				this.columnNameList.SetBuilder(builder,this);
			}

			public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
			{
        		// The ref lambda lets the proxy read and write the columnNameList member of this
        		// builder directly.
        		return BaseBuilder.CreateMemberProxy<Builder, SqlColumnNameList>(this, m => ref m.columnNameList);
			}
			
            private Sequence<ISqlCreateTableOption> tableOptions;
			/// <summary>
			/// Created lazily from tableOptions by TableOptionsBuilder. While it exists, BuildImpl
			/// uses its output instead of tableOptions.
			/// </summary>
			private SequenceBuilder<ISqlCreateTableOption> tableOptionsBuilder;

			public SequenceBuilder<ISqlCreateTableOption> TableOptionsBuilder
			{
				get
				{
					if (this.tableOptionsBuilder != null)
						return this.tableOptionsBuilder;
					return this.tableOptionsBuilder = this.CreateSequenceBuilder(this.tableOptions);
				}
			}

            public Sequence<ISqlCreateTableOption> TableOptions
            {
                get
                {
                    return this.tableOptions;
                }

                set
                {
                    this.tableOptions = value;
                    this.SetModified();
                    // Discards any pending sequence builder so a later Build uses the newly
                    // assigned sequence rather than edits made against the old one.
                    this.tableOptionsBuilder = null;
                }
            }
			
            /// <summary>
            /// Null means no change requested, true adds the AS keyword and false removes it, as
            /// Copy interprets it.
            /// </summary>
            private bool? aas;

            public bool? Aas
            {
                get
                {
                    return this.aas;
                }

                set
                {
                    this.aas = value;
                    this.SetModified();
                }
            }
            
            private BaseBuilder.Member<SqlSubQuery> tableSubquery;

            public SqlSubQuery TableSubquery
            {
                get
                {
                    return this.tableSubquery.Value;
                }

                set
                {
                    // A null subquery is rejected at assignment rather than at Build.
                    this.tableSubquery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableSubquery value can't be null."), this);
                }
            }

			/// <summary>
			/// Same pattern as the column list: GetBuilder creates or returns the subquery's child
			/// builder.
			/// </summary>
			public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(
				IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlSubQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.tableSubquery);
			}

			public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSubQuery
			{
				this.tableSubquery.SetBuilder(builder,this);
			}

			public MemberProxy<SqlSubQuery> GetTableSubquerySlot()
			{
        		return BaseBuilder.CreateMemberProxy<Builder, SqlSubQuery>(this, m => ref m.tableSubquery);
			}
			
            private BaseBuilder.Member<SqlDataFillingOption> withOrWithoutData;

            public SqlDataFillingOption WithOrWithoutData
            {
                get
                {
                    return this.withOrWithoutData.Value;
                }

                set
                {
                    this.withOrWithoutData.SetValue(value,this);
                }
            }

			/// <summary>
			/// Same pattern for the data-filling option, whose builder BuildImpl uses over the
			/// stored value.
			/// </summary>
			public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(
				IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlDataFillingOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.withOrWithoutData);
			}

			public void SetWithOrWithoutDataBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataFillingOption
			{
				this.withOrWithoutData.SetBuilder(builder,this);
			}

			public MemberProxy<SqlDataFillingOption> GetWithOrWithoutDataSlot()
			{
        		return BaseBuilder.CreateMemberProxy<Builder, SqlDataFillingOption>(this, m => ref m.withOrWithoutData);
			}
			
            /// <summary>
            /// For each child, a pending child builder wins over the stored value. With an origin,
            /// the result comes from Origin.Copy with CopyTrackerToken, so the rebuilt node is
            /// recorded as a copy.
            /// </summary>
            protected override RSAsSelectTableContent BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(Option.New(columnNameList.Builder?.Build() ?? columnNameList.Value), tableOptionsBuilder?.Build() ?? tableOptions, aas, tableSubquery.GetValue(), Option.New(withOrWithoutData.Builder?.Build() ?? withOrWithoutData.Value), CopyTrackerToken);
                }

                // Without an origin, a new node is emitted. Here the subquery comes first in the
                // argument list, and the builder's Comments are attached.
                try
                {
                    return RSEmit.Instance.AsSelectTableContent(tableSubquery.GetValue(), columnNameList.Builder?.Build() ?? columnNameList.Value, tableOptionsBuilder?.Build() ?? tableOptions, aas, withOrWithoutData.Builder?.Build() ?? withOrWithoutData.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from a required member left unset is turned into
                    // the exception returned by GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        #region Serializer

        /// <summary>
        /// Serializer delegate for the RSAsSelectTableContent node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAsSelectTableContent>
        {
            /// <summary>
            /// Returns uniqueKey, the key of this delegate, which is exported as an
            /// ISerializerDelegate.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject, or children
            /// are read into the wrong members.
            /// </summary>
            protected override void WriteChildren(RSAsSelectTableContent node, SerializerContext ctx)
            {
                node.ColumnNameList.Serialize(ctx);
                node.TableOptions.Serialize(ctx);
                node.Aas.Serialize(ctx);
                ctx.Write(node.TableSubquery);
                node.WithOrWithoutData.Serialize(ctx);
            }

            protected override RSAsSelectTableContent CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and uses the non-validating constructor. The
                // cast throws InvalidCastException if the stored child is not a SqlSubQuery.
                return new RSAsSelectTableContent(
                    Option<SqlColumnNameList>.Read(ctx),
                    Sequence<ISqlCreateTableOption>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlSubQuery) ctx.Read(),
                    Option<SqlDataFillingOption>.Read(ctx), 0);
            }
        }
        #endregion

        /// <summary>
        /// Key value this serializer reports.
        /// </summary>
        private const long uniqueKey = 639276723832835668;
    }
}
