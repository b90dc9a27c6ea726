/*
 * Models a JSON_VALUE call as an immutable syntax-tree node that keeps every token and clause of
 * the call in source order, from the keyword and opening parenthesis to the closing one. Nodes
 * come from the validating constructors, from the error constructors reached through the nested
 * factory, from the nested serializer, or from the nested Builder, whose BuildImpl either copies
 * an existing node through Copy or asks OraEmit for a new one. Tree walkers reach the twelve
 * children by index through GetSlot and SlotCount, and Replace rebuilds the node from transformed
 * children. Field order, slot order and serializer write and read order all follow this same
 * sequence.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	using System;

    /// <summary>
    /// The grammar attributes file the node under JSON_VALUE among functions and expressions, and
    /// deriving from SqlExpr lets the call appear wherever an expression is accepted.
    /// </summary>
    [GrammarElement("JSON_VALUE"), Category("Functions & Expressions")]
	public class OraJsonValueFunction: SqlExpr, IOraAst
	{
        /// <summary>
        /// Children in source order; the validating constructors reject null for the keyword, both
        /// parentheses, JsonExpr, the comma and the mismatch sequence, while the Option members may
        /// simply be empty.
        /// </summary>
        public readonly OraKeyword Json_value;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr JsonExpr;
        /// <summary>
        /// Format and Json carry the optional FORMAT and JSON keywords after the input expression;
        /// Copy and the Builder handle each one only as a present-or-absent flag.
        /// </summary>
        public readonly Option<SqlKeyword> Format;
        public readonly Option<SqlKeyword> Json;
        public readonly SqlPunctuator Comma;
        public readonly Option<SqlExpr> JsonPathExpr;
        public readonly Option<OraJsonValueReturningClause> ReturningClause;
        /// <summary>
        /// OnErrorClause and OnEmptyClause share one clause type, so only the field a clause sits
        /// in tells the two apart.
        /// </summary>
        public readonly Option<OraJsonValueOnErrorEmptyClause> OnErrorClause;
        public readonly Option<OraJsonValueOnErrorEmptyClause> OnEmptyClause;
        /// <summary>
        /// Holds zero or more mismatch clauses; it may be empty but must not be null when built
        /// through a validating constructor.
        /// </summary>
        public readonly Sequence<OraJsonValueOnMismatchClause> OnMismatchClause;
        public readonly SqlPunctuator Rpar;

		/// <summary>
		/// Reported as primary, the tightest binding level, since the call is closed by its own
		/// parentheses.
		/// </summary>
		protected override Precedence Precedence => Precedence.Primary;

		/// <summary>
		/// MemberValidation runs inside the argument list because a chained this(...) call leaves
		/// no room for statements before it; it either throws or returns true, so the ternary
		/// always passes json_value through.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonValueFunction(OraKeyword json_value, SqlPunctuator lpar, SqlExpr jsonExpr, Option<SqlKeyword> format, Option<SqlKeyword> json, SqlPunctuator comma, Option<SqlExpr> jsonPathExpr, Option<OraJsonValueReturningClause> returningClause, Option<OraJsonValueOnErrorEmptyClause> onErrorClause, Option<OraJsonValueOnErrorEmptyClause> onEmptyClause, Sequence<OraJsonValueOnMismatchClause> onMismatchClause, SqlPunctuator rpar)
			: this((MemberValidation(json_value, lpar, jsonExpr, comma, onMismatchClause, rpar)) ? json_value : null, lpar, jsonExpr, format, json, comma, jsonPathExpr, returningClause, onErrorClause, onEmptyClause, onMismatchClause, rpar, 0)
		{ }

		/// <summary>
		/// Checks only the required reference members; Option fields are not inspected, and the
		/// first null found in declaration order is the one named in the exception.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword json_value, SqlPunctuator lpar, SqlExpr jsonExpr, SqlPunctuator comma, Sequence<OraJsonValueOnMismatchClause> onMismatchClause, SqlPunctuator rpar)
        {
            // Example: if both lpar and comma are null, lpar is tested first, so the message names
            // Lpar and comma is never reported.
            string errorMessage =
                (json_value == null) ? nameof(Json_value) :
                (lpar == null) ? nameof(Lpar) :
                (jsonExpr == null) ? nameof(JsonExpr) :
                (comma == null) ? nameof(Comma) :
                (onMismatchClause == null) ? nameof(OnMismatchClause) :
                (rpar == null) ? nameof(Rpar) :
                null;
            // The member name goes in as the parameter name, so callers such as Builder.BuildImpl
            // can tell which member was missing.
            if (errorMessage != null) throw new ArgumentNullException(errorMessage, "OraJsonValueFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only sets this overload apart from the internal one that
        /// has the same other parameters; it assigns fields without validation and is the one the
        /// serializer calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraJsonValueFunction(OraKeyword json_value, SqlPunctuator lpar, SqlExpr jsonExpr, Option<SqlKeyword> format, Option<SqlKeyword> json, SqlPunctuator comma, Option<SqlExpr> jsonPathExpr, Option<OraJsonValueReturningClause> returningClause, Option<OraJsonValueOnErrorEmptyClause> onErrorClause, Option<OraJsonValueOnErrorEmptyClause> onEmptyClause, Sequence<OraJsonValueOnMismatchClause> onMismatchClause, SqlPunctuator rpar, int __filler)
            			 : base(0)
		{
            // Reading the static InitToken field makes sure the class's static initializer, which
            // reads OraLanguageServices.InitToken, has run before the node is used.
            _ = InitToken;
            this.Json_value = json_value;
            this.Lpar = lpar;
            this.JsonExpr = jsonExpr;
            this.Format = format;
            this.Json = json;
            this.Comma = comma;
            this.JsonPathExpr = jsonPathExpr;
            this.ReturningClause = returningClause;
            this.OnErrorClause = onErrorClause;
            this.OnEmptyClause = onEmptyClause;
            this.OnMismatchClause = onMismatchClause;
            this.Rpar = rpar;
		}

		/// <summary>
		/// Validates like the plain internal constructor, then records the given source location
		/// with isError false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraJsonValueFunction(OraKeyword json_value, SqlPunctuator lpar, SqlExpr jsonExpr, Option<SqlKeyword> format, Option<SqlKeyword> json, SqlPunctuator comma, Option<SqlExpr> jsonPathExpr, Option<OraJsonValueReturningClause> returningClause, Option<OraJsonValueOnErrorEmptyClause> onErrorClause, Option<OraJsonValueOnErrorEmptyClause> onEmptyClause, Sequence<OraJsonValueOnMismatchClause> onMismatchClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(
                    ref locationInfo, 
                    (MemberValidation(json_value, lpar, jsonExpr, comma, onMismatchClause, rpar)) ? json_value : null, 
                    lpar, 
                    jsonExpr, 
                    format, 
                    json, 
                    comma, 
                    jsonPathExpr, 
                    returningClause, 
                    onErrorClause, 
                    onEmptyClause, 
                    onMismatchClause, 
                    rpar    
                    )
		{ }

        /// <summary>
        /// Assigns the same fields as the unlocated protected constructor but passes the location
        /// to the base, marked as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraJsonValueFunction(ref LocationInfo locationInfo, OraKeyword json_value, SqlPunctuator lpar, SqlExpr jsonExpr, Option<SqlKeyword> format, Option<SqlKeyword> json, SqlPunctuator comma, Option<SqlExpr> jsonPathExpr, Option<OraJsonValueReturningClause> returningClause, Option<OraJsonValueOnErrorEmptyClause> onErrorClause, Option<OraJsonValueOnErrorEmptyClause> onEmptyClause, Sequence<OraJsonValueOnMismatchClause> onMismatchClause, SqlPunctuator rpar)
             : base(locationInfo: ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Json_value = json_value;
            this.Lpar = lpar;
            this.JsonExpr = jsonExpr;
            this.Format = format;
            this.Json = json;
            this.Comma = comma;
            this.JsonPathExpr = jsonPathExpr;
            this.ReturningClause = returningClause;
            this.OnErrorClause = onErrorClause;
            this.OnEmptyClause = onEmptyClause;
            this.OnMismatchClause = onMismatchClause;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Leaves every child field unset; only the error flag and location come from the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraJsonValueFunction(ref LocationInfo locationInfo, bool isError)
            : base(locationInfo: ref locationInfo, isError: isError)
        { _ = InitToken; }

        /// <summary>
        /// Error form built from raw text atoms rather than parsed children, so all child fields
        /// stay at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraJsonValueFunction(Sequence<PlainAtom> text)
            : base(text)
        { _ = InitToken; }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it when parsing could not produce a
        /// valid call at a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraJsonValueFunction(ref LocationInfo locationInfo)
            : base(locationInfo: ref locationInfo, isError: true)
        { _ = InitToken; }

        /// <summary>
        /// Wraps a single plain atom through the base constructor and leaves every child field
        /// unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraJsonValueFunction(PlainAtom node)
            : base(node)
        { _ = InitToken; }

        /// <summary>
        /// The numeric type id shared with Builder.TypeId, so a node and its builder agree on kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.JsonValueFunction;

        public const string NodeName = "JsonValueFunction";

		/// <summary>
		/// Maps slot indexes 0 to 11 onto the fields in source order; required members fill
		/// directly, while Option and Sequence members fill themselves so that absent values are
		/// handled by their own types.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Json_value);
				case 1:
					return slot.Fill(Lpar);
				case 2:
					return slot.Fill(JsonExpr);
				case 3:
					return Format.Fill(ref slot);
				case 4:
					return Json.Fill(ref slot);
				case 5:
					return slot.Fill(Comma);
				case 6:
					return JsonPathExpr.Fill(ref slot);
				case 7:
					return ReturningClause.Fill(ref slot);
				case 8:
					return OnErrorClause.Fill(ref slot);
				case 9:
					return OnEmptyClause.Fill(ref slot);
				case 10:
					return OnMismatchClause.Fill(ref slot);
				case 11:
					return slot.Fill(Rpar);
				// Any index outside 0 to 11 throws, so SlotCount and this switch must change
				// together.
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 12;

        /// <summary>
        /// Created on first access to Factory and cached for later calls.
        /// </summary>
        private static NodeFactory factory;

		/// <summary>
		/// Supplies error nodes and builders for this node type to the generic factory machinery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraJsonValueFunction, OraJsonValueFunction.Builder>
		{
			/// <summary>
			/// Builds an error node at a location through the constructor that forces isError true.
			/// </summary>
			protected override OraJsonValueFunction CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonValueFunction(ref location);
			}

            protected override OraJsonValueFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonValueFunction(text);
            }

			/// <summary>
			/// Hands the node to the Builder as its origin, so building later goes through Copy.
			/// </summary>
			public override OraJsonValueFunction.Builder CreateBuilder(OraJsonValueFunction node)
			{
				return new OraJsonValueFunction.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraJsonValueFunction, Builder> Factory
		{
			// Returns the cached factory, creating it on first use.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each parameter left at its default keeps the current value; the keyword, parentheses and
		/// comma are always reused from this node and cannot be replaced here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonValueFunction Copy(SqlExpr jsonExpr = default(SqlExpr), bool? format = default(bool?), bool? json = default(bool?), Option<SqlExpr>? jsonPathExpr = default(Option<SqlExpr>? ), Option<OraJsonValueReturningClause>? returningClause = default(Option<OraJsonValueReturningClause>? ), Option<OraJsonValueOnErrorEmptyClause>? onErrorClause = default(Option<OraJsonValueOnErrorEmptyClause>? ), Option<OraJsonValueOnErrorEmptyClause>? onEmptyClause = default(Option<OraJsonValueOnErrorEmptyClause>? ), Sequence<OraJsonValueOnMismatchClause> onMismatchClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // For format and json, null keeps the existing Option, true puts in a fresh FORMAT or
            // JSON keyword, and false empties it; example: Copy(format: false) on a node that has
            // FORMAT yields a node without it.
            OraJsonValueFunction res = OraEmit.Instance.CreateJsonValueFunction(
				json_value: this.Json_value,
				lpar: this.Lpar,
				jsonExpr: jsonExpr ?? this.JsonExpr,
				format: format != null ? (format.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword.Format) : (Option<SqlKeyword>)Option.Empty) : this.Format ,
				json: json != null ? (json.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword.Json) : (Option<SqlKeyword>)Option.Empty) : this.Json ,
				comma: this.Comma,
				jsonPathExpr: jsonPathExpr != null ? jsonPathExpr.Value : this.JsonPathExpr,
				returningClause: returningClause != null ? returningClause.Value : this.ReturningClause,
				onErrorClause: onErrorClause != null ? onErrorClause.Value : this.OnErrorClause,
				onEmptyClause: onEmptyClause != null ? onEmptyClause.Value : this.OnEmptyClause,
				onMismatchClause: onMismatchClause ?? this.OnMismatchClause,
				rpar: this.Rpar);
            // Links the new node to this one, using the caller's tracker source when given.
            this.TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Every child, fixed tokens included, goes through ctx.Apply before a new node is emitted,
		/// so the replacer can swap any of them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            return OraEmit.Instance.CreateJsonValueFunction(
				json_value: ctx.Apply(this.Json_value),
				lpar: ctx.Apply(this.Lpar),
				jsonExpr: ctx.Apply(this.JsonExpr),
				format: ctx.Apply(this.Format),
				json: ctx.Apply(this.Json),
				comma: ctx.Apply(this.Comma),
				jsonPathExpr: ctx.Apply(this.JsonPathExpr),
				returningClause: ctx.Apply(this.ReturningClause),
				onErrorClause: ctx.Apply(this.OnErrorClause),
				onEmptyClause: ctx.Apply(this.OnEmptyClause),
				onMismatchClause: ctx.Apply(this.OnMismatchClause),
				rpar: ctx.Apply(this.Rpar));
		}

		/// <summary>
		/// Exported as an ISerializerDelegate through composition so a serialization host can
		/// discover it without a direct reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraJsonValueFunction>
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;
			/// <summary>
			/// Fixed key that identifies this serializer's record format; it must not change once
			/// data has been written with it.
			/// </summary>
			private const long uniqueKey = 639276723779763019L;

			/// <summary>
			/// Writes children in field order; CreateObject reads them back in the same order, so
			/// the two methods must stay aligned.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override void WriteChildren(OraJsonValueFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Json_value);
				ctx.Write(node.Lpar);
				ctx.Write(node.JsonExpr);
				node.Format.Serialize(ctx);
				node.Json.Serialize(ctx);
				ctx.Write(node.Comma);
				node.JsonPathExpr.Serialize(ctx);
				node.ReturningClause.Serialize(ctx);
				node.OnErrorClause.Serialize(ctx);
				node.OnEmptyClause.Serialize(ctx);
				SequenceExt.Serialize(node.OnMismatchClause, ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Uses the __filler constructor, so a deserialized node gets its fields assigned with
			/// no null check on required members.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraJsonValueFunction CreateObject(SerializerContext ctx)
			{
				return new OraJsonValueFunction(
                    (OraKeyword)(ctx.Read()), // json_value
                    (SqlPunctuator)(ctx.Read()), // lpar
                    (SqlExpr)(ctx.Read()), // jsonExpr
                    Option<SqlKeyword>.Read(ctx), // format
                    Option<SqlKeyword>.Read(ctx), // json
                    (SqlPunctuator)(ctx.Read()), // comma
                    Option<SqlExpr>.Read(ctx), // jsonPathExpr
                    Option<OraJsonValueReturningClause>.Read(ctx), // returningClause
                    Option<OraJsonValueOnErrorEmptyClause>.Read(ctx), // onErrorClause
                    Option<OraJsonValueOnErrorEmptyClause>.Read(ctx), // onEmptyClause
                    Sequence<OraJsonValueOnMismatchClause>.Read(ctx), // onMismatchClause
                    (SqlPunctuator)(ctx.Read()), // rpar
                    __filler: 0);
			}
		}

		/// <summary>
		/// Helps building complex OraJsonValueFunction objects.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraJsonValueFunction>
		{
			/// <summary>
			/// Member wrappers can hold either a finished value or a nested builder for that child.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> jsonExpr;
			/// <summary>
			/// Null means the flag was never set, which Copy treats as keeping the origin's
			/// keyword; true and false force the keyword in or out.
			/// </summary>
			private bool? format;
			private bool? json;
			private BaseBuilder.Member<SqlExpr> jsonPathExpr;
			private BaseBuilder.Member<OraJsonValueReturningClause> returningClause;
			private BaseBuilder.Member<OraJsonValueOnErrorEmptyClause> onErrorClause;
			private BaseBuilder.Member<OraJsonValueOnErrorEmptyClause> onEmptyClause;
			private Sequence<OraJsonValueOnMismatchClause> onMismatchClause;
			/// <summary>
			/// Created lazily from onMismatchClause and dropped whenever the sequence is replaced.
			/// </summary>
			private SequenceBuilder<OraJsonValueOnMismatchClause> onMismatchClauseBuilder;

			/// <summary>
			/// With an origin, the builder starts from that node's values, and only the editable
			/// members are captured; the keyword, parentheses and comma come from the origin again
			/// in BuildImpl.
			/// </summary>
			public Builder(OraJsonValueFunction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.jsonExpr.Value = origin.JsonExpr;
					// A flag is recorded as true only when the keyword exists; example: an origin
					// with FORMAT but no JSON leaves format true and json null.
					if(origin.Format.HasValue) this.format = origin.Format.HasValue;
					if(origin.Json.HasValue) this.json = origin.Json.HasValue;
					if(origin.JsonPathExpr.HasValue) this.jsonPathExpr.Value = origin.JsonPathExpr.Value;
					if(origin.ReturningClause.HasValue) this.returningClause.Value = origin.ReturningClause.Value;
					if(origin.OnErrorClause.HasValue) this.onErrorClause.Value = origin.OnErrorClause.Value;
					if(origin.OnEmptyClause.HasValue) this.onEmptyClause.Value = origin.OnEmptyClause.Value;
					// The sequence is kept as is; a sequence builder is made only if
					// OnMismatchClauseBuilder is read.
					this.onMismatchClause = origin.OnMismatchClause;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId => OraConstants.JsonValueFunction;

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlExpr JsonExpr
			{
				get { return this.jsonExpr.Value; }
				// JsonExpr is the one builder member that rejects null, matching the required
				// input expression.
				set { this.jsonExpr.SetValue((value ?? throw new ArgumentNullException("value", "JsonExpr value can't be null.")), this); }
			}

			/// <summary>
			/// Returns a nested builder of the requested kind for the input expression, stored in
			/// the same member slot.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetJsonExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.jsonExpr);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetJsonExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				this.jsonExpr.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy that reads and writes the jsonExpr member through a ref accessor
			/// instead of a copy of it.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetJsonExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this,
					builder0 => ref builder0.jsonExpr);
			}

			/// <summary>
			/// Changing either flag marks the builder modified so later builds see the change.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? Format
			{
				get { return this.format; }
				set { this.format = value; this.SetModified(); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? Json
			{
				get { return this.json; }
				set { this.json = value; this.SetModified(); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlExpr JsonPathExpr
			{
				get { return this.jsonPathExpr.Value; }
				// Unlike JsonExpr, null is accepted here and leaves the optional path expression
				// empty.
				set { this.jsonPathExpr.SetValue(value, this); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetJsonPathExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.jsonPathExpr);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetJsonPathExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				this.jsonPathExpr.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetJsonPathExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this,
					builder0 => ref builder0.jsonPathExpr);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraJsonValueReturningClause ReturningClause
			{
				get { return this.returningClause.Value; }
				set { this.returningClause.SetValue(value, this); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetReturningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraJsonValueReturningClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraJsonValueReturningClause, TNode, TBuilder>(factory, ref this.returningClause);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraJsonValueReturningClause
			{
				this.returningClause.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraJsonValueReturningClause> GetReturningClauseSlot()
			{
				return CreateMemberProxy<Builder, OraJsonValueReturningClause>(this,
					builder0 => ref builder0.returningClause);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraJsonValueOnErrorEmptyClause OnErrorClause
			{
				get { return this.onErrorClause.Value; }
				set { this.onErrorClause.SetValue(value, this); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetOnErrorClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraJsonValueOnErrorEmptyClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraJsonValueOnErrorEmptyClause, TNode, TBuilder>(factory, ref this.onErrorClause);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetOnErrorClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraJsonValueOnErrorEmptyClause
			{
				this.onErrorClause.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraJsonValueOnErrorEmptyClause> GetOnErrorClauseSlot()
			{
				return CreateMemberProxy<Builder, OraJsonValueOnErrorEmptyClause>(this,
					builder0 => ref builder0.onErrorClause);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraJsonValueOnErrorEmptyClause OnEmptyClause
			{
				get { return this.onEmptyClause.Value; }
				set { this.onEmptyClause.SetValue(value, this); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetOnEmptyClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraJsonValueOnErrorEmptyClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraJsonValueOnErrorEmptyClause, TNode, TBuilder>(factory, ref this.onEmptyClause);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetOnEmptyClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraJsonValueOnErrorEmptyClause
			{
				this.onEmptyClause.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraJsonValueOnErrorEmptyClause> GetOnEmptyClauseSlot()
			{
				return CreateMemberProxy<Builder, OraJsonValueOnErrorEmptyClause>(this,
					builder0 => ref builder0.onEmptyClause);
			}

			/// <summary>
			/// Starts from the current sequence the first time it is read; later reads return the
			/// same builder.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SequenceBuilder<OraJsonValueOnMismatchClause> OnMismatchClauseBuilder => onMismatchClauseBuilder ?? (onMismatchClauseBuilder = CreateSequenceBuilder(onMismatchClause));
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

			public Sequence<OraJsonValueOnMismatchClause> OnMismatchClause
			{
				get { return onMismatchClause; }
				// Replacing the sequence discards any pending sequence builder, so edits made
				// through the old builder are lost.
				set { onMismatchClause = value; SetModified(); onMismatchClauseBuilder = null; }
			}

			/// <summary>
			/// For each optional child, a pending nested builder wins over a stored value, and the
			/// same holds for the mismatch sequence.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraJsonValueFunction BuildImpl()
			{
				// With an origin, Copy keeps the origin's tokens and treats null arguments as
				// keep-existing, so the builder's null fields leave those parts unchanged.
				if (Origin != null)
				{
					return Origin.Copy(
						jsonExpr: this.jsonExpr.GetValue(),
						format: Format,
						json: Json,
						jsonPathExpr: this.jsonPathExpr.Builder?.Build() ?? this.jsonPathExpr.Value,
						returningClause: this.returningClause.Builder?.Build() ?? this.returningClause.Value,
						onErrorClause: this.onErrorClause.Builder?.Build() ?? this.onErrorClause.Value,
						onEmptyClause: this.onEmptyClause.Builder?.Build() ?? this.onEmptyClause.Value,
						onMismatchClause: this.onMismatchClauseBuilder?.Build() ?? this.onMismatchClause,
						trackerTokenSource: this.CopyTrackerToken);
				}

				// Without an origin, OraEmit builds the call from scratch and carries along the
				// builder's comments.
				try
				{
					return OraEmit.Instance.JsonValueFunction(
					    jsonExpr: this.jsonExpr.GetValue(),
					    format: Format,
                        json: Json,
						jsonPathExpr: this.jsonPathExpr.Builder?.Build() ?? this.jsonPathExpr.Value,
						returningClause: this.returningClause.Builder?.Build() ?? this.returningClause.Value,
						onErrorClause: this.onErrorClause.Builder?.Build() ?? this.onErrorClause.Value,
						onEmptyClause: this.onEmptyClause.Builder?.Build() ?? this.onEmptyClause.Value,
						onMismatchClause: this.onMismatchClauseBuilder?.Build() ?? this.onMismatchClause,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from missing required input is rethrown as the
					// builder's missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Kept in a static field so that reading it in each constructor forces
		/// OraLanguageServices.InitToken to be evaluated first.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// Ties every instance to the shared OraLanguageServices instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;
	}
}
