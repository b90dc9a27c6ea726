/*
 * Represents the Oracle error logging clause as an immutable AST node. It holds two required
 * keywords, Log and Errors, and four optional children: an Into keyword, a name, a parenthesized
 * expression and a reject limit. Public constructors validate the required members and then chain
 * to protected ones that assign the fields. The serializer writes and reads the six children in
 * one fixed order. The Builder either copies an origin node through Copy or creates a new node
 * through OraEmit, converting missing-member errors on the way. GetSlot and Replace expose the
 * same six children in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
    /// Oracle rule : errorLoggingClause
	/// </summary>
	public class OraErrorLoggingClause: OraCompound
	{
		/// <summary>
		/// Required child; the validating constructors reject null here, but the protected
		/// constructors assign it unchecked.
		/// </summary>
		public readonly SqlKeyword Log;
		public readonly OraKeyword Errors;
		/// <summary>
		/// Optional keyword; Copy and the Builder treat it only as present or absent, recreating
		/// the keyword rather than taking a caller-supplied one.
		/// </summary>
		public readonly Option<SqlKeyword> Into;
		public readonly Option<SqlName> IntoName;
		public readonly Option<SqlParenthesizedExpr> Expr;
		public readonly Option<OraRejectLimitValue> RejectLimit;

		public const string NodeName = "ErrorLoggingClause";

		/// <summary>
		/// Constructor methods
		/// </summary>
        [ExcludeFromCodeCoverage]
		internal OraErrorLoggingClause(
            SqlKeyword log,
            OraKeyword errors,
            Option<SqlKeyword> into,
            Option<SqlName> intoName,
            Option<SqlParenthesizedExpr> expr,
            Option<OraRejectLimitValue> rejectLimit) : 
            this(
            MemberValidation(log, errors) ? log : null,
            errors,
            into,
            intoName,
            expr,
            rejectLimit,
            0)
		{
		}

        /// <summary>
		/// Validates that no children among the list are null
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
            SqlKeyword log,
            OraKeyword errors)
		{
			// Log is checked before Errors, so when both are null the exception names "Log".
			string missingMember = log == null ? "Log" :
				errors == null ? "Errors" :
				null;
			if (missingMember != null)
			{
				// The member name becomes the exception's parameter name; BuildImpl catches
				// ArgumentNullException and turns it into a missing-member error.
				throw new ArgumentNullException(missingMember, 
					"OraErrorLoggingClause must not contain null members.");
			}
			// Returning true lets the constructor initializer call this inside a conditional, so
			// validation runs before the chained constructor; the result of the conditional is
			// always log.
			return true;
		}

        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature from the
        /// validating one. It assigns members without any null check and is used by the serializer,
        /// passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraErrorLoggingClause(
            SqlKeyword log,
            OraKeyword errors,
            Option<SqlKeyword> into,
            Option<SqlName> intoName,
            Option<SqlParenthesizedExpr> expr,
            Option<OraRejectLimitValue> rejectLimit,
            int __filler) : base(0)
        {
            Log = log;
			Errors = errors;
			Into = into;
			IntoName = intoName;
			Expr = expr;
			RejectLimit = rejectLimit;
        }

        /// <summary>
        /// Validating overload that carries source location; locationInfo is forwarded first to the
        /// protected location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraErrorLoggingClause(
            SqlKeyword log,
            OraKeyword errors,
            Option<SqlKeyword> into,
            Option<SqlName> intoName,
            Option<SqlParenthesizedExpr> expr,
            Option<OraRejectLimitValue> rejectLimit,
            ref LocationInfo locationInfo) : 
            this(
            ref locationInfo, 
            MemberValidation(log, errors) ? log : null,
            errors,
            into,
            intoName,
            expr,
            rejectLimit)
		{
		}

        /// <summary>
		/// Constructors with node initialization
		/// </summary>
        [ExcludeFromCodeCoverage]
		protected OraErrorLoggingClause(
            ref LocationInfo locationInfo,
            SqlKeyword log,
            OraKeyword errors,
            Option<SqlKeyword> into,
            Option<SqlName> intoName,
            Option<SqlParenthesizedExpr> expr,
            Option<OraRejectLimitValue> rejectLimit): 
            base(ref locationInfo, false)
		{
			// Assigned in constructor parameter order, which matches the slot and serialization
			// order.
			Log = log;
			Errors = errors;
			Into = into;
			IntoName = intoName;
			Expr = expr;
			RejectLimit = rejectLimit;
		}

        /// <summary>
		/// Constructors with error flag set
		/// </summary>
        [ExcludeFromCodeCoverage]
		protected OraErrorLoggingClause(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error-node constructor from raw text, called by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraErrorLoggingClause(
			Sequence<PlainAtom> text) : base(text)
		{ }

        /// <summary>
        /// Error-node constructor from a location; the base receives isError true, and NodeFactory
        /// calls this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraErrorLoggingClause(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected OraErrorLoggingClause(PlainAtom node): base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ErrorLoggingClause;

        /// <summary>
        /// Slots 0–1 are the required keywords, filled directly; slots 2–5 are optional and fill
        /// through Option.Fill. Any index outside 0–5, negative included, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Log);
				case 1: return slot.Fill(Errors);
				case 2: return Into.Fill(ref slot);
				case 3: return IntoName.Fill(ref slot);
				case 4: return Expr.Fill(ref slot);
				case 5: return RejectLimit.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory<OraErrorLoggingClause, Builder> factory;
		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723779721161L;
		/// <summary>
		/// Factory method
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraErrorLoggingClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
		/// Copy method
		/// </summary>
        [ExcludeFromCodeCoverage]
        public OraErrorLoggingClause Copy(
			bool? into = default,
			Option<SqlName>? intoName = default,
			Option<SqlParenthesizedExpr>? expr = default,
			Option<OraRejectLimitValue>? rejectLimit = default,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Log and Errors are always carried over. For each other argument, null keeps the
			// current child and a value replaces it. For into, true inserts a new Into keyword and
			// false drops it. For example, Copy(into: false) returns a clause without INTO but
			// with the same IntoName.
			var result = OraEmit.Instance.CreateErrorLoggingClause(
				Log,
				Errors,
				into.HasValue ? ( into.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Into : Option.Empty ) : Into,
				intoName.HasValue ? intoName.Value : IntoName,
				expr.HasValue ? expr.Value : Expr,
				rejectLimit.HasValue ? rejectLimit.Value : RejectLimit			);
			// Records the copy against the given tracker token source before returning it.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

        /// <summary>
		/// Replacement method
		/// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child, including the required ones, passes through ctx.Apply, and a new node
			// is emitted from the results, so replacements can reach any slot.
			return OraEmit.Instance.CreateErrorLoggingClause(
				ctx.Apply<SqlKeyword>(Log),
				ctx.Apply<OraKeyword>(Errors),
				ctx.Apply<SqlKeyword>(Into),
				ctx.Apply<SqlName>(IntoName),
				ctx.Apply<SqlParenthesizedExpr>(Expr),
				ctx.Apply<OraRejectLimitValue>(RejectLimit));
		}
		/// <summary>
		/// Internal class for Node creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraErrorLoggingClause, Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overrides build nodes flagged as errors instead of nodes with
			/// children.
			/// </summary>
			protected override OraErrorLoggingClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraErrorLoggingClause(ref location);
			}

			protected override OraErrorLoggingClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraErrorLoggingClause(text);
			}

			/// <summary>
			/// Builders made here start from the given node as origin, so building them goes
			/// through Copy.
			/// </summary>
			public override Builder CreateBuilder(OraErrorLoggingClause node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Internal class for Node serialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraErrorLoggingClause>
		{
			/// <summary>
			/// Ties serialized data to this serializer.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraErrorLoggingClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject exactly, or later children
				// would be read into the wrong slots.
				ctx.Write<SqlKeyword>(node.Log);
				ctx.Write<OraKeyword>(node.Errors);
				node.Into.Serialize(ctx);
				node.IntoName.Serialize(ctx);
				node.Expr.Serialize(ctx);
				node.RejectLimit.Serialize(ctx);
			}

			protected override OraErrorLoggingClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a deserialized node gets whatever the
				// stream held for Log and Errors.
				return new OraErrorLoggingClause(
				(SqlKeyword)ctx.Read(), 
				(OraKeyword)ctx.Read(), 
				Option<SqlKeyword>.Read(ctx), 
				Option<SqlName>.Read(ctx), 
				Option<SqlParenthesizedExpr>.Read(ctx), 
				Option<OraRejectLimitValue>.Read(ctx),
				0);
			}
		}
		/// <summary>
		/// Builder class for this node type
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraErrorLoggingClause>
		{
			/// <summary>
			/// Seeds the editable members from origin. Log and Errors are not copied into the
			/// builder, because BuildImpl keeps them through Origin.Copy.
			/// </summary>
			public Builder(OraErrorLoggingClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Into.HasValue) {
						// HasValue is true in this branch, so into becomes true; with no origin
						// Into it stays null.
						this.into = origin.Into.HasValue;
					}
					if (origin.IntoName.HasValue) {
						intoName.Value = origin.IntoName.Value;
					}
					if (origin.Expr.HasValue) {
						expr.Value = origin.Expr.Value;
					}
					if (origin.RejectLimit.HasValue) {
						rejectLimit.Value = origin.RejectLimit.Value;
					}
				}
			}

            public override int TypeId => OraConstants.ErrorLoggingClause;

			/// <summary>
			/// Three states. Null leaves the origin's Into unchanged in Copy; true or false forces
			/// the keyword on or off.
			/// </summary>
			System.Nullable<bool> into;
			private BaseBuilder.Member<SqlName> intoName;
			private BaseBuilder.Member<SqlParenthesizedExpr> expr;
			private BaseBuilder.Member<OraRejectLimitValue> rejectLimit;
			/// <summary>
			/// Assigning through this property marks the builder modified; the other members do
			/// this inside Member.SetValue.
			/// </summary>
			public System.Nullable<bool> Into
			{
				get { return into; }
				set {
					into = value;
					this.SetModified();
				}
			}
			public SqlName IntoName
			{
				get { return intoName.Value; }
				set { intoName.SetValue(value, this); }
			}

			/// <summary>
			/// Returns the child builder for IntoName, creating one with the factory when none is
			/// set yet.
			/// </summary>
			public TBuilder GetIntoNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.intoName); }

			/// <summary>
			/// Sets the builder for the child <see cref="IntoName" />.
			/// </summary>
			/// <param name="builder">The builder that will override the value of the child.</param>
			public void SetIntoNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				intoName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetIntoNameSlot()
			{
                // The proxy reaches the field by reference, so edits through it change this
                // builder's member directly.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder b) => ref b.intoName);
			}
			public SqlParenthesizedExpr Expr
			{
				get { return expr.Value; }
				set { expr.SetValue(value, this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref this.expr); }

			/// <summary>
			/// Gets the builder for the child <see cref="Expr" /> if exists, or sets and returns it otherwise.
			/// </summary>
			/// <returns>The current builder object that was overrided or assigned.</returns>
			public SqlParenthesizedExpr.Builder GetExprBuilder()
			{
				// Shorthand that uses SqlParenthesizedExpr's own factory.
				return GetExprBuilder(SqlParenthesizedExpr.Factory);
			}

			/// <summary>
			/// Sets the builder for the child <see cref="Expr" />.
			/// </summary>
			/// <param name="builder">The builder that will override the value of the child.</param>
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
				expr.SetBuilder(builder, this);
			}
			public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
			{
                return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, (Builder b) => ref b.expr);
			}
			public OraRejectLimitValue RejectLimit
			{
				get { return rejectLimit.Value; }
				set { rejectLimit.SetValue(value, this); }
			}

			public TBuilder GetRejectLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRejectLimitValue where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraRejectLimitValue, TNode, TBuilder>(factory, ref this.rejectLimit); }

			/// <summary>
			/// Sets the builder for the child <see cref="RejectLimit" />.
			/// </summary>
			/// <param name="builder">The builder that will override the value of the child.</param>
			public void SetRejectLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRejectLimitValue
			{
				rejectLimit.SetBuilder(builder, this);
			}
			public MemberProxy<OraRejectLimitValue> GetRejectLimitSlot()
			{
                return CreateMemberProxy<Builder, OraRejectLimitValue>(this, (Builder b) => ref b.rejectLimit);
			}

            /// <summary>
            /// With an origin, the node is produced by Copy. A child builder, when set, takes
            /// precedence over a directly assigned value.
            /// </summary>
            protected override OraErrorLoggingClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
					into,
						Option.New<SqlName>(intoName.Builder?.Build() ?? intoName.Value),
						Option.New<SqlParenthesizedExpr>(expr.Builder?.Build() ?? expr.Value),
						Option.New<OraRejectLimitValue>(rejectLimit.Builder?.Build() ?? rejectLimit.Value),
						this.CopyTrackerToken);
				}
				// Without an origin, a fresh node is emitted together with the builder's comments.
				try
				{
					return OraEmit.Instance.ErrorLoggingClause(
						into,
						intoName.Builder?.Build() ?? intoName.Value,
						expr.Builder?.Build() ?? expr.Value,
						rejectLimit.Builder?.Build() ?? rejectLimit.Value,
						this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// Reports the missing required member in builder terms instead of the raw
					// ArgumentNullException.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
