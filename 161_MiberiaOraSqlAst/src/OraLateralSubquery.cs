/*
 * Models an Oracle LATERAL subquery table factor: an optional LATERAL keyword, parentheses around
 * a derived table with an optional subquery restriction clause, and table-factor options. Nodes
 * come from OraEmit or from the nested Builder. BuildImpl either copies the builder's origin node
 * or emits a new one. The internal constructors check the required members with MemberValidation
 * before chaining. GetSlot, Replace and the Serializer all walk the same six members in the same
 * order, so a member added to one of them must be added to all three.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    //Based on https://docs.oracle.com/en/database/oracle/oracle-database/21/sqlrf/SELECT.html
    public class OraLateralSubquery : SqlLateralTableFactor, ISqlUpdateTarget
    {
        /// <summary>
        /// The After attributes name the member each field follows, matching the slot order used by
        /// GetSlot: Lateral, Lpar, DerivedTable, RestrictionClause, Rpar, Options.
        /// </summary>
        [AfterAttribute("Lateral")]
        public readonly SqlPunctuator Lpar;
        [AfterAttribute("DerivedTable")]
        public readonly Option<OraSubQueryRestrictionClause> RestrictionClause;
        [AfterAttribute("RestrictionClause")]
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "LateralSubquery";

        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780793615L;

		/// <summary>
		/// Finds a SqlAsCorrelationName through GetOption and returns it wrapped in an Option.
		/// </summary>
		public Option<SqlAsCorrelationName> GetCorrelationName()
		{
			return GetOption<SqlAsCorrelationName>();
		}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar, ISqlDerivedTableItem derivedTable, SqlPunctuator rpar,
			Sequence<ISqlTableFactorOption> options)
		{
			// Names the first null required member, checked in the order Lpar, DerivedTable, Rpar,
			// Options. For example, with a non-null Lpar and a null derivedTable the exception
			// carries the parameter name "DerivedTable". RestrictionClause and Lateral are Options
			// and are not checked.
			var missing = lpar == null ? "Lpar"
						: derivedTable == null ? "DerivedTable"
						: rpar == null ? "Rpar"
						: options == null ? "Options"
						: null;
						
			if (missing != null)
				throw new System.ArgumentNullException(missing, "OraLateralSubquery must not contain null members.");

			// Returning true lets callers use the check inside a constructor initializer: the
			// ternary then passes lateral through unchanged, so validation runs before the base
			// constructor.
			return true;
		}

        [ExcludeFromCodeCoverage]
        internal OraLateralSubquery(Option<SqlKeyword> lateral, SqlPunctuator lpar, ISqlDerivedTableItem derivedTable, Option<OraSubQueryRestrictionClause> restrictionClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : this(MemberValidation(lpar, derivedTable, rpar, options) ? lateral : default, lpar, derivedTable, restrictionClause, rpar, options, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraLateralSubquery(Option<SqlKeyword> lateral, SqlPunctuator lpar, ISqlDerivedTableItem derivedTable, Option<OraSubQueryRestrictionClause> restrictionClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, derivedTable, rpar, options) ? lateral : default, lpar, derivedTable, restrictionClause, rpar, options) { }

        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating internal
        /// one with the same member list. The Serializer calls it directly, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLateralSubquery(Option<SqlKeyword> lateral, SqlPunctuator lpar, ISqlDerivedTableItem derivedTable, Option<OraSubQueryRestrictionClause> restrictionClause, SqlPunctuator rpar,
                        Sequence<ISqlTableFactorOption> options, int __filler)
			: base(lateral, derivedTable, options, 0)
		{
			// Reads the static field so that the static constructor, which pulls
			// OraLanguageServices.InitToken, has run before any instance exists.
			_ = InitToken;
			this.Lpar = lpar;
			this.RestrictionClause = restrictionClause;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected OraLateralSubquery(ref LocationInfo locationInfo, Option<SqlKeyword> lateral, SqlPunctuator lpar, ISqlDerivedTableItem derivedTable, Option<OraSubQueryRestrictionClause> restrictionClause, SqlPunctuator rpar,
						Sequence<ISqlTableFactorOption> options)
			: base(ref locationInfo, lateral, derivedTable, options)
		{
			_ = InitToken;
			this.Lpar = lpar;
			this.RestrictionClause = restrictionClause;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraLateralSubquery(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraLateralSubquery(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Builds an error node at the given location by passing isError as true; NodeFactory uses
		/// it for CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLateralSubquery(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraLateralSubquery(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.LateralSubquery;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			// Option and Sequence members fill the slot through their own Fill. Required nodes go
			// through slot.Fill. Indexes 0 to 5 must match SlotCount.
			case 0: return this.Lateral.Fill(ref slot);
			case 1: return slot.Fill(this.Lpar);
			case 2: return slot.Fill(this.DerivedTable);
			case 3: return this.RestrictionClause.Fill(ref slot);
			case 4: return slot.Fill(this.Rpar);
			case 5: return this.Options.Fill(ref slot);
			// Any index outside 0 to 5 is rejected rather than wrapped.
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLateralSubquery, Builder>
		{
			protected override OraLateralSubquery CreateErrorNode(ref LocationInfo location) => new OraLateralSubquery(ref location);
			protected override OraLateralSubquery CreateErrorNode(Sequence<PlainAtom> text) => new OraLateralSubquery(text);
			public override Builder CreateBuilder(OraLateralSubquery node) => new Builder(node);
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<OraLateralSubquery, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraLateralSubquery>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraLateralSubquery node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written in slot order, the order CreateObject reads them back.
				node.Lateral.Serialize(ctx);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<ISqlDerivedTableItem>(node.DerivedTable);
				node.RestrictionClause.Serialize(ctx);
				ctx.Write<SqlPunctuator>(node.Rpar);
				node.Options.Serialize(ctx);
			}

			protected override OraLateralSubquery CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads members back in the order WriteChildren wrote them; changing either method
				// alone would misassign the stream's values.
				return new OraLateralSubquery(Option<SqlKeyword>.Read(ctx),
								(SqlPunctuator)ctx.Read(),
								(ISqlDerivedTableItem)ctx.Read(),
                                Option<OraSubQueryRestrictionClause>.Read(ctx),
								(SqlPunctuator)ctx.Read(),
								Sequence<ISqlTableFactorOption>.Read(ctx),
								0);
			}
		}

		
		/// <summary>
		/// Routes base-class copying through Copy, so the result stays an OraLateralSubquery and
		/// keeps its restriction clause and parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlDerivedTableFactor CopyDerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) => Copy(derivedTable: derivedTable, options: options, trackerTokenSource: trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) => Copy(options: options, trackerTokenSource: trackerTokenSource);
		
		/// <summary>
		/// Each null argument keeps the current member. For lateral, null keeps the existing
		/// keyword, true creates a fresh LATERAL keyword, and false yields an empty Option. Lpar
		/// and Rpar are always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new OraLateralSubquery Copy(bool? lateral = null, ISqlDerivedTableItem derivedTable = null, Option<OraSubQueryRestrictionClause>? restrictionClause = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateLateralSubquery(
								lateral.HasValue ? (lateral.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Lateral : Option.Empty) : this.Lateral,
								this.Lpar, derivedTable ?? this.DerivedTable,
								restrictionClause ?? this.RestrictionClause, this.Rpar,
								options ?? this.Options);
			// Records the link between this node and its copy using the given tracker token
			// source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every member through the replacer context in slot order and emits a new node
			// from the results.
			return OraEmit.Instance.CreateLateralSubquery(ctx.Apply(Lateral), ctx.Apply(Lpar), ctx.Apply(DerivedTable), ctx.Apply(RestrictionClause), ctx.Apply(Rpar), ctx.Apply(Options));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		static OraLateralSubquery()
		{
			// Runs once before any instance or static member is used, so every node shares the
			// token taken from OraLanguageServices.
			InitToken = OraLanguageServices.InitToken;
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLateralSubquery>
        {
            public override int TypeId => OraConstants.LateralSubquery;

            // Added: the constructor NodeFactory.CreateBuilder calls, which the first commit lacks; the
            // builder starts from its origin's members (lateral stays unset: null keeps the origin's).
            public Builder(OraLateralSubquery origin = null) : base(origin)
            {
                // A builder without an origin starts with all members unset.
                if (origin != null)
                {
                    derivedTable.Value = origin.DerivedTable;
                    // An absent restriction clause on the origin becomes the default value here.
                    restrictionClause.Value = origin.RestrictionClause.GetValueOrDefault();
                    options = origin.Options;
                }
            }

            private bool? lateral;
            public bool? Lateral
            {
                get { return lateral; }
                // SetModified marks the builder as changed. The null, true and false values map to
                // keep, add and remove in Copy.
                set { lateral = value; SetModified(); }
            }

            private Member<ISqlDerivedTableItem> derivedTable;
            public ISqlDerivedTableItem DerivedTable
            {
                get { return derivedTable.Value; }
                // DerivedTable is required, so null is rejected immediately instead of at build
                // time. RestrictionClause below accepts null.
                set { derivedTable.SetValue(value ?? throw new System.ArgumentNullException("value", "DerivedTable value can't be null."), this); }
            }

            public TBuilder GetDerivedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlDerivedTableItem where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder bound to the derivedTable member, so edits to it are
                // picked up when this builder builds.
                return ((IBaseBuilder)this).GetBuilder<ISqlDerivedTableItem, TNode, TBuilder>(factory, ref derivedTable);
            }

            public void SetDerivedTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlDerivedTableItem
            {
                derivedTable.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlDerivedTableItem> GetDerivedTableSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.derivedTable);
            }


            private Member<OraSubQueryRestrictionClause> restrictionClause;
            public OraSubQueryRestrictionClause RestrictionClause
            {
                get { return restrictionClause.Value; }
                set { restrictionClause.SetValue(value, this); }
            }

            public TBuilder GetRestrictionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubQueryRestrictionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraSubQueryRestrictionClause, TNode, TBuilder>(factory, ref restrictionClause);
            }

			/// <summary>
			/// A shorthand that uses OraSubQueryRestrictionClause's own factory and builder types.
			/// </summary>
			public OraSubQueryRestrictionClause.Builder GetRestrictionClauseBuilder()
			{
				return GetRestrictionClauseBuilder<OraSubQueryRestrictionClause, OraSubQueryRestrictionClause.Builder>(OraSubQueryRestrictionClause.Factory);
			}

            public void SetRestrictionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubQueryRestrictionClause
            {
                restrictionClause.SetBuilder(builder, this);
            }
			
            public MemberProxy<OraSubQueryRestrictionClause> GetRestrictionClauseSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.restrictionClause);
            }

            SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            /// <summary>
            /// Created lazily from the current options on first use.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            Sequence<ISqlTableFactorOption> options;
            public Sequence<ISqlTableFactorOption> Options
            {
                get { return options; }
                // Dropping optionsBuilder keeps a stale sequence builder from overriding the newly
                // assigned options at build time.
                set { options = value; SetModified(); optionsBuilder = null; }
            }

            protected override OraLateralSubquery BuildImpl()
            {
                // With an origin, the node is produced by Copy, so the origin's Lpar and Rpar
                // survive. A child builder's output takes precedence over a plain value for both
                // restriction clause and options.
                if (Origin != null)
                    return Origin.Copy(
                        lateral: lateral,
                        derivedTable: derivedTable.GetValue(),
                        restrictionClause: Option.New<OraSubQueryRestrictionClause>(((IBuilder<OraSubQueryRestrictionClause>)restrictionClause.Builder)?.Build() ?? restrictionClause.Value),
                        options: (optionsBuilder?.Build() ?? options),
                        trackerTokenSource: CopyTrackerToken);
                try {
                    // Without an origin, OraEmit creates the node from the builder's members and
                    // comments.
                    return OraEmit.Instance.LateralSubquery(
                        derivedTable: derivedTable.GetValue(),
                        lateral: lateral,
                        restrictionClause: ((IBuilder<OraSubQueryRestrictionClause>)restrictionClause.Builder)?.Build() ?? restrictionClause.Value,
                        options: (optionsBuilder?.Build() ?? options),
                        comments: Comments);
                } catch(System.ArgumentNullException ex) {
                    // Turns a null-argument failure into the builder's missing-member exception,
                    // for example when DerivedTable was never set.
                    throw GetMissingMemberException(ex);
                }
            }
        }
	}
}
