using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// ORA-specific node for <c>JSON_ARRAYAGG(... [format] [json] [ORDER BY] [ON NULL] [RETURNING] [STRICT])</c>.
	/// </summary>
	public class OraJsonArrayAggFunction : SqlExpr, IOraAst
	{
        /// <summary>
        /// This name identifies the node kind as a string, beside the numeric AstType.
        /// </summary>
        public const string NodeName = "JsonArrayAggFunction";

		/// <summary>
		/// The member <c>Json_Arrayagg</c> is the lexical token for the masquerading keyword.
		/// </summary>
		public readonly OraKeyword Json_Arrayagg;

		/// <summary>
		/// The member <c>Lpar</c> corresponds to the lexical token for the left parenthesis (<c>(</c>).
		/// </summary>
		public readonly SqlPunctuator Lpar;

		/// <summary>
		/// The member <c>Expr</c> is the compound element for the expression (inner ANSI expression in <c>()</c>).
		/// </summary>
		public readonly SqlExpr Expr;

		/// <summary>
		/// The member <c>Format</c> is the compound element for the format option for the JSON element.
		/// </summary>
		public Option<SqlKeyword> Format;

        /// <summary>
        /// The member <c>Json</c> is the compound element for the JSON option for the JSON element.
        /// </summary>
        public Option<SqlKeyword> Json;

		/// <summary>
		/// The member <c>OrderBy</c> is the compound element for the order by option for the JSON element.
		/// </summary>
		public readonly Option<SqlOrderBy> OrderBy;

        /// <summary>
        /// The member <c>OnNullClause</c> is the compound element for the ON NULL option for the JSON element.
        /// </summary>
        public readonly Option<OraJsonOnNullClause> OnNullClause;

        /// <summary>
        /// The member <c>ReturningClause</c> is the compound element for the returning option for the JSON element.
        /// </summary>
        public readonly Option<OraJsonValueReturningClause> ReturningClause;

        /// <summary>
        /// The member <c>Strict</c> is the compound element for the strict option for the JSON element.
        /// </summary>
        public readonly Option<SqlKeyword> Strict;

		/// <summary>
		/// The member <c>Rpar</c> corresponds to the lexical token for the right parenthesis (<c>)</c>).
		/// </summary>
		public readonly SqlPunctuator Rpar;

		/// <summary>
		/// Read by every constructor only so the value can be inspected while debugging; it has no
		/// effect on the node.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		/// <exclude/>
		protected override Precedence Precedence { get { return Precedence.Unary; } }

		/// <summary>
		/// Initializes the <see cref="OraJsonArrayAggFunction"/> node.
		/// </summary>
		/// <param name="json_Arrayagg">
		/// The member <c>Json_Arrayagg</c> is the lexical token for the masquerading keyword.
		/// </param>
		/// <param name="lpar">
		/// The member <c>Lpar</c> corresponds to the lexical token for the left parenthesis (<c>(</c>).
		/// </param>
		/// <param name="expr">
		/// The member <c>Expr</c> is the compound element for the expression (inner ANSI expression in <c>()</c>).
		/// </param>
		/// <param name="format">
		/// The member <c>Format</c> is the compound element for the format option for the JSON element.
		/// </param>
		/// <param name="json">
		/// The member <c>Json</c> is the compound element for the JSON option for the JSON element.
		/// </param>
		/// <param name="orderBy">
		/// The member <c>OrderBy</c> is the compound element for the order by option for the JSON element.
		/// </param>
		/// <param name="onNullClause">
		/// The member <c>OnNullClause</c> is the compound element for the ON NULL option for the JSON element.
		/// </param>
		/// <param name="returningClause">
		/// The member <c>ReturningClause</c> is the compound element for the returning option for the JSON element.
		/// </param>
		/// <param name="strict">
		/// The member <c>Strict</c> is the compound element for the strict option for the JSON element.
		/// </param>
		/// <param name="rpar">
		/// The member <c>Rpar</c> corresponds to the lexical token for the right parenthesis (<c>)</c>).
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraJsonArrayAggFunction(OraKeyword json_Arrayagg, SqlPunctuator lpar, SqlExpr expr, Option<SqlKeyword> format, Option<SqlKeyword> json, Option<SqlOrderBy> orderBy, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, SqlPunctuator rpar)
			: this(MemberValidation(json_Arrayagg, lpar, expr, rpar) ? json_Arrayagg : null, lpar, expr, format, json, orderBy, onNullClause, returningClause, strict, rpar, 0)
		{ }

		/// <exclude />
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword json_Arrayagg, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
		{
			// Reports only the first null in the order Json_Arrayagg, Lpar, Expr, Rpar. The
			// optional parts are never checked here because an empty Option already stands for an
			// absent clause.
			string member =
				json_Arrayagg == null ? "Json_Arrayagg" :
				lpar == null ? "Lpar" :
				expr == null ? "Expr" :
				rpar == null ? "Rpar" :
				null;
			if (member != null)
			{
				// The member name goes in as the parameter name, so the caller can see which
				// required token or expression was missing.
				throw new System.ArgumentNullException(member, "OraJsonArrayAggFunction must not contain null members.");
			}

			// This can only return true. It exists so that validation runs inside the `this(...)`
			// initializer, before the chained constructor stores anything. The ternary therefore
			// always passes json_Arrayagg through unchanged.
			return true;
		}

		/// <exclude/>
		static OraJsonArrayAggFunction()
		{
			// Every instance constructor reads this shared token, so it is copied once per type
			// when the class is first used.
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Constructs an instance of <see cref="OraJsonArrayAggFunction"/> from its components.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonArrayAggFunction(OraKeyword json_Arrayagg, SqlPunctuator lpar, SqlExpr expr, Option<SqlKeyword> format, Option<SqlKeyword> json, Option<SqlOrderBy> orderBy, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			var token = InitToken; // No-op to facilitate debugging
			Json_Arrayagg = json_Arrayagg;
			Lpar = lpar;
			Expr = expr;
			Format = format;
			Json = json;
			OrderBy = orderBy;
			OnNullClause = onNullClause;
			ReturningClause = returningClause;
			Strict = strict;
			Rpar = rpar;
		}

		/// <summary>
		/// Initializes a fresh instance of the <see cref="OraJsonArrayAggFunction"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonArrayAggFunction(OraKeyword json_Arrayagg, SqlPunctuator lpar, SqlExpr expr, Option<SqlKeyword> format, Option<SqlKeyword> json, Option<SqlOrderBy> orderBy, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(json_Arrayagg, lpar, expr, rpar) ? json_Arrayagg : null, lpar, expr, format, json, orderBy, onNullClause, returningClause, strict, rpar)
		{ }

		/// <summary>
		/// Initializes a fresh instance of the <see cref="OraJsonArrayAggFunction"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonArrayAggFunction(ref LocationInfo locationInfo, OraKeyword json_Arrayagg, SqlPunctuator lpar, SqlExpr expr, Option<SqlKeyword> format, Option<SqlKeyword> json, Option<SqlOrderBy> orderBy, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			var token = InitToken; // No-op to facilitate debugging
			Json_Arrayagg = json_Arrayagg;
			Lpar = lpar;
			Expr = expr;
			Format = format;
			Json = json;
			OrderBy = orderBy;
			OnNullClause = onNullClause;
			ReturningClause = returningClause;
			Strict = strict;
			Rpar = rpar;
		}
        /// <exclude/>
        [ExcludeFromCodeCoverage]
		protected OraJsonArrayAggFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var token = InitToken; // No-op to facilitate debugging
		}
		
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonArrayAggFunction(Sequence<PlainAtom> text) : base(text)
		{
			var token = InitToken; // No-op to facilitate debugging
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonArrayAggFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var token = InitToken; // No-op to facilitate debugging
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraJsonArrayAggFunction(PlainAtom node)
			: base(node)
		{
			var token = InitToken; // No-op to facilitate debugging
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.JsonArrayAggFunction; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order: keyword, parenthesis, expression, the six optional
			// clauses, then parenthesis. They must stay in step with SlotCount (10), Replace, the
			// serializer and the constructor argument order. Reordering one place without the
			// others makes tree walks and rebuilt nodes disagree.
			switch (index)
			{
				case 0 /* json_Arrayagg */: return slot.Fill(Json_Arrayagg);
				case 1 /* lpar */: return slot.Fill(Lpar);
				case 2 /* expr */: return slot.Fill(Expr);
                // The optional members fill through their Option, so an absent clause is handled
                // by the Option rather than by slot.Fill directly.
                case 3 /* format */: return Format.Fill(ref slot);
                case 4 /* json */: return Json.Fill(ref slot);
                case 5 /* orderBy */: return OrderBy.Fill(ref slot);
                case 6 /* onNullClause */: return OnNullClause.Fill(ref slot);
                case 7 /* returningClause */: return ReturningClause.Fill(ref slot);
                case 8 /* strict */: return Strict.Fill(ref slot);
                case 9 /* rpar */: return slot.Fill(Rpar);
                default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 10; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonArrayAggFunction, Builder>
		{
			/// <exclude/>
			protected override OraJsonArrayAggFunction CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonArrayAggFunction(ref location);
			}

			/// <exclude/>
			protected override OraJsonArrayAggFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonArrayAggFunction(text);
			}

			/// <exclude/>
			public override Builder CreateBuilder(OraJsonArrayAggFunction node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Copy instance method generated for operation <see cref="OraEmit.CreateJsonArrayAggFunction"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraJsonArrayAggFunction Copy(SqlExpr expr = null, bool? format = null, bool? json = null,
			Option<SqlOrderBy>? orderBy = null, Option<OraJsonOnNullClause>? onNullClause = null,
			Option<OraJsonValueReturningClause>? returningClause = null, bool? strict = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The boolean arguments are tri-state. A null keeps the current Option. True makes a
			// fresh FORMAT, JSON or STRICT keyword. False empties the clause. For example,
			// Copy(format: false) on a node with FORMAT drops it and keeps Json and Strict as they
			// were. The opening keyword and both parentheses are always reused from this node.
			var result = OraEmit.Instance.CreateJsonArrayAggFunction(Json_Arrayagg, Lpar, expr ?? Expr,
				format.HasValue ? (format.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Format) : Option.Empty) : Format,
				json.HasValue ? (json.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Json) : Option.Empty) : Json,
				orderBy ?? OrderBy, onNullClause ?? OnNullClause, returningClause ?? ReturningClause,
				strict.HasValue ? (strict.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Strict) : Option.Empty) : Strict, Rpar);
			// Records the link between this node and its copy, using the token source when one is
			// given.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each member goes through the replacer in slot order, and the node is rebuilt through
			// OraEmit so replaced children pass the same construction path as new nodes.
			return
				OraEmit.Instance.CreateJsonArrayAggFunction(
				ctx.Apply(Json_Arrayagg),
				ctx.Apply(Lpar),
				ctx.Apply(Expr),
				ctx.Apply(Format),
                ctx.Apply(Json),
				ctx.Apply(OrderBy),
				ctx.Apply(OnNullClause),
				ctx.Apply(ReturningClause),
				ctx.Apply(Strict),
				ctx.Apply(Rpar)
		);
		}

		/// <summary>
		/// Returns the LanguageServices instance that created this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonArrayAggFunction>
		{
			/// <summary>
			/// This key ties serialized data to this serializer. It must not change once data has
			/// been written with it, or that data can no longer be matched to this type.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraJsonArrayAggFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject one for one. The
				// Option members write through their own Serialize so that empty clauses
				// round-trip.
				ctx.Write(node.Json_Arrayagg);
				ctx.Write(node.Lpar);
				ctx.Write(node.Expr);
                node.Format.Serialize(ctx);
                node.Json.Serialize(ctx);
                node.OrderBy.Serialize(ctx);
                node.OnNullClause.Serialize(ctx);
                node.ReturningClause.Serialize(ctx);
                node.Strict.Serialize(ctx);
                ctx.Write(node.Rpar);
			}

			protected override OraJsonArrayAggFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The trailing 0 selects the constructor with the int filler, which assigns
				// members directly and does not run MemberValidation on deserialized values.
				return new OraJsonArrayAggFunction(
					(OraKeyword) ctx.Read(),
					(SqlPunctuator) ctx.Read(),
					(SqlExpr) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlOrderBy>.Read(ctx),
                    Option<OraJsonOnNullClause>.Read(ctx),
                    Option<OraJsonValueReturningClause>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
					(SqlPunctuator) ctx.Read(),
					0);
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonArrayAggFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// Created lazily by the Factory getter with no locking, so concurrent first calls may each
		/// create their own NodeFactory.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Do not edit this once serialized data exists; Key returns it to identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723779790745L;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonArrayAggFunction>
		{
			private Member<SqlExpr> expr;
            private bool? format;
            private bool? json;
            private Member<SqlOrderBy> orderBy;
			private Member<OraJsonOnNullClause> onNullClause;
			private Member<OraJsonValueReturningClause> returningClause;
            private bool? strict;

			public Builder(OraJsonArrayAggFunction origin = null)
				: base(origin)
			{
                if (origin != null)
				{
					// Expr is always copied because every node has it. The optional clauses are
					// copied only when present, so an absent clause leaves its Member unset.
					expr.Value = origin.Expr;
                    // Only a present keyword is recorded, as true. An absent keyword leaves the
                    // field null, which Copy in BuildImpl treats as "keep the origin's value".
                    if (origin.Format.HasValue) format = origin.Format.HasValue;
                    if (origin.Json.HasValue) json = origin.Json.HasValue;
                    if (origin.OrderBy.HasValue) orderBy.Value = origin.OrderBy.Value;
                    if (origin.OnNullClause.HasValue) onNullClause.Value = origin.OnNullClause.Value;
                    if (origin.ReturningClause.HasValue) returningClause.Value = origin.ReturningClause.Value;
                    if (origin.Strict.HasValue) strict = origin.Strict.HasValue;
				}
			}

			/// <summary>
			/// Gets the node type id for the constructed node.
			/// </summary>
			public override int TypeId { get { return OraConstants.JsonArrayAggFunction; } }
			
			/// <summary>
			/// The member <c>Expr</c> is the compound element for the expression (inner ANSI expression in <c>()</c>).
			/// </summary>
			public SqlExpr Expr 
			{ 
				get { return expr.Value; }
				// Expr is required, so null is rejected here at assignment rather than later at
				// build time. The optional members below accept null.
				set { expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			/// <summary>
			/// Gets the builder corresponding to the current value of the member <c>Expr</c> and performs the conversion if needed.
			/// </summary>
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr); }
			/// <summary>
			/// Sets a new builder as the value of the member <c>Expr</c>.
			/// </summary>
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { expr.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a <see cref="MemberProxy{TValue}" /> that gives access to the member <c>Expr</c> without knowing the actual containing type <see cref="Builder"/>.
			/// </summary>
			public MemberProxy<SqlExpr> GetExprSlot() { return CreateMemberProxy<Builder, SqlExpr>(this, (builder) => ref builder.expr); }

            /// <summary>
            /// The member <c>Format</c> is the nullable for the format option for the JSON element.
            /// </summary>
            public bool? Format
            {
                get { return format; }
                // The flag must be marked modified by hand because a plain bool? does not go
                // through a Member that tracks changes.
                set { format = value; SetModified(); }
            }

            /// <summary>
            /// The member <c>Json</c> is the nullable for the JSON option for the JSON element.
            /// </summary>
            public bool? Json
            {
                get { return json; }
                set { json = value; SetModified(); }
            }

            /// <summary>
            /// The member <c>OrderBy</c> is the compound element for the order by option for the JSON element.
            /// </summary>
            public SqlOrderBy OrderBy
			{ 
				get { return orderBy.Value; }
				set { orderBy.SetValue(value, this); }
			}

			/// <summary>
			/// Gets the builder corresponding to the current value of the member <c>OrderBy</c> and performs the conversion if needed.
			/// </summary>
			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy); }
			/// <summary>
			/// Gets an <see cref="SqlOrderBy.Builder"/> for value for the member <c>OrderBy</c> and performs the conversion if needed.
			/// </summary>
			public SqlOrderBy.Builder GetOrderByBuilder() { return GetOrderByBuilder(SqlOrderBy.Factory); }
			/// <summary>
			/// Sets a new builder as the value of the member <c>OrderBy</c>.
			/// </summary>
			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy { orderBy.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a <see cref="MemberProxy{TValue}" /> that gives access to the member <c>OrderBy</c> without knowing the actual containing type <see cref="Builder"/>.
			/// </summary>
			public MemberProxy<SqlOrderBy> GetOrderBySlot() { return CreateMemberProxy<Builder, SqlOrderBy>(this, (builder) => ref builder.orderBy); }

            /// <summary>
            /// The member <c>OnNullClause</c> is the compound element for the ON NULL option for the JSON element.
            /// </summary>
            public OraJsonOnNullClause OnNullClause
            {
                get { return onNullClause.Value; }
                set { onNullClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder corresponding to the current value of the member <c>OnNullClause</c> and performs the conversion if needed.
            /// </summary>
            public TBuilder GetOnNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraJsonOnNullClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<OraJsonOnNullClause, TNode, TBuilder>(factory, ref onNullClause); }
            /// <summary>
            /// Sets a new builder as the value of the member <c>OnNullClause</c>.
            /// </summary>
            public void SetOnNullClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraJsonOnNullClause { onNullClause.SetBuilder(builder, this); }
            /// <summary>
            /// Gets a <see cref="MemberProxy{TValue}" /> that gives access to the member <c>OnNullClause</c> without knowing the actual containing type <see cref="Builder"/>.
            /// </summary>
            public MemberProxy<OraJsonOnNullClause> GetOnNullClauseSlot() { return CreateMemberProxy<Builder, OraJsonOnNullClause>(this, (builder) => ref builder.onNullClause); }

            /// <summary>
            /// The member <c>ReturningClause</c> is the compound element for the returning option for the JSON element.
            /// </summary>
            public OraJsonValueReturningClause ReturningClause
            {
                get { return returningClause.Value; }
                set { returningClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder corresponding to the current value of the member <c>ReturningClause</c> and performs the conversion if needed.
            /// </summary>
            public TBuilder GetReturningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraJsonValueReturningClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<OraJsonValueReturningClause, TNode, TBuilder>(factory, ref returningClause); }
            /// <summary>
            /// Sets a new builder as the value of the member <c>ReturningClause</c>.
            /// </summary>
            public void SetReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraJsonValueReturningClause { returningClause.SetBuilder(builder, this); }
            /// <summary>
            /// Gets a <see cref="MemberProxy{TValue}" /> that gives access to the member <c>ReturningClause</c> without knowing the actual containing type <see cref="Builder"/>.
            /// </summary>
            public MemberProxy<OraJsonValueReturningClause> GetReturningClauseSlot() { return CreateMemberProxy<Builder, OraJsonValueReturningClause>(this, (builder) => ref builder.returningClause); }

            /// <summary>
            /// The member <c>Strict</c> is the nullable for the strict option for the JSON element.
            /// </summary>
            public bool? Strict
            {
                get { return strict; }
                set { strict = value; SetModified(); }
            }
            
			/// <exclude />
			protected override OraJsonArrayAggFunction BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy so its unchanged tokens are
				// reused and the copy is tracked. A pending child builder wins over a stored value
				// for each optional clause.
				if (Origin != null)
				{
					return Origin.Copy(expr.GetValue(), format, json, Option.New<SqlOrderBy>(orderBy.Builder?.Build() ?? orderBy.Value), Option.New<OraJsonOnNullClause>(onNullClause.Builder?.Build() ?? onNullClause.Value), Option.New<OraJsonValueReturningClause>(returningClause.Builder?.Build() ?? returningClause.Value), strict, CopyTrackerToken);
				}
				else
				{
					// Without an origin, the node is created from scratch through OraEmit, which
					// also attaches the builder's Comments.
					try
					{
						return OraEmit.Instance.JsonArrayAggFunction(expr.GetValue(), format, json, orderBy.Builder?.Build() ?? orderBy.Value, onNullClause.Builder?.Build() ?? onNullClause.Value, returningClause.Builder?.Build() ?? returningClause.Value, strict, Comments);
					}
					catch (System.ArgumentNullException e)
					{
						// An ArgumentNullException from construction, such as when Expr was never
						// set, is turned into the builder's missing-member exception.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
