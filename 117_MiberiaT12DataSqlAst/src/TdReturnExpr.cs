/*
 * Defines a syntax-tree node for a routine body made of a RETURN keyword and an expression. The
 * internal constructors reject null members through MemberValidation, then chain to protected
 * constructors that only assign fields, and the error-node constructors leave both fields null.
 * GetSlot exposes Return at index 0 and Expr at index 1. The serializer writes the two children in
 * that order and reads them back in that order through the unvalidated filler constructor. Copy
 * and Replace rebuild the node through TdEmit, and the Builder tracks only the expression, so the
 * keyword always comes from the origin node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	///		<para> RETURN clause for SPL functions </para>
	///		<para> Start 'RETURN' finish 'expr' </para>
	/// </summary>
	public class TdReturnExpr : SqlRoutineBody, IT12DataAst
	{
		/// <summary>Slot 'Return'</summary>
		public readonly SqlKeyword Return;
		/// <summary>Slot 'Expr'</summary>
		public readonly SqlExpr Expr;
		/// <summary>NodeName corresponding to this class</summary>
		public const string NodeName = "ReturnExpr";

		[ExcludeFromCodeCoverage]
		internal TdReturnExpr(SqlKeyword @return, SqlExpr expr) :
			this(MemberValidation(@return, expr) ? @return : null, expr, 0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @return, SqlExpr expr) {
			// Return is tested before Expr, so if both are null the ArgumentNullException names
			// "Return".
			string param = (
				@return == null ? "Return" :
				expr == null ? "Expr" :
                 null);
			if (param != null) {
				throw new System.ArgumentNullException(param, "TdReturnExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Constructors read this field so that its static initializer, which reads
		/// TdLanguageServices.InitToken, has run before the node exists.
		/// </summary>
		static readonly Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// The unused int only separates this overload from the internal two-argument one; it
		/// performs no null check and is shared by the validated constructor and by
		/// deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdReturnExpr(SqlKeyword @return, SqlExpr expr, int __filler) : base(0) {
			_ = InitToken;
			Return = @return;
			Expr = expr;
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal TdReturnExpr(SqlKeyword @return, SqlExpr expr, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(@return, expr) ? @return : null, expr) {
		}

		/// <summary>
		/// Passing false to the base marks the node as not an error node, unlike the location-only
		/// overload below, which passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdReturnExpr(ref LocationInfo locationInfo, SqlKeyword @return, SqlExpr expr) : base(ref locationInfo, false) {
			_ = InitToken;
			Return = @return;
			Expr = expr;
		}

		/// <summary>
		/// Members stay null here, so code reading Return or Expr must allow for null on error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdReturnExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text, with both slots left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdReturnExpr(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdReturnExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdReturnExpr(PlainAtom node) : base(node) {
			_ = InitToken;
		}

		#endregion // Constructors

		[ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ReturnExpr;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill(Return);
			} else if (index == 1) {
				return slot.Fill(Expr);
			}
			throw new System.ArgumentException("Index out of bounds");

		}

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;



		#region Factory methods

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdReturnExpr, Builder> Factory => 
			factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdReturnExpr, Builder> {
			/// <summary>
			/// Both error-node overloads route to the constructors that leave the members null.
			/// </summary>
			protected override TdReturnExpr CreateErrorNode(ref LocationInfo location) =>
				new(ref location);

			protected override TdReturnExpr CreateErrorNode(Sequence<PlainAtom> text) =>
				new(text);

			public override Builder CreateBuilder(TdReturnExpr node) =>
				new Builder(node);
		}
		#endregion // Factory methods


		

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdReturnExpr> {

			/// <summary>
			/// Fixed per node type so that the serialization framework can match stored records to
			/// this serializer.
			/// </summary>
			const long uniqueKey = 639276723623470377L;

			public override long Key => uniqueKey;

			protected override void WriteChildren(TdReturnExpr node, SerializerContext ctx) {
				// The write order must match the read order in CreateObject; swapping these lines
				// would cast the wrong child.
				ctx.Write(node.Return);
				ctx.Write(node.Expr);
			}

			protected override TdReturnExpr CreateObject(SerializerContext ctx) {
				// Casts assume the stream holds a keyword then an expression, and the filler
				// constructor accepts whatever was read without a null check.
				return new TdReturnExpr(
					(SqlKeyword) ctx.Read(),
					(SqlExpr) ctx.Read(), 0);
			}
		}

		// END Node Serialization code

		#region Copy template

		[ExcludeFromCodeCoverage]
		public TdReturnExpr Copy(
			SqlExpr expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {

			// Only the expression can be replaced; passing null keeps the current Expr, so Copy
			// cannot clear it.
			TdReturnExpr copy = TdEmit.Instance.CreateReturnExpr(
				Return,
				expr ?? Expr);

			// Records the relation between this node and its copy using the optional token source.
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		#endregion // Copy submethods

        #region Replace template

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context before a new node is created, so
            // replacements inside either child are carried into the result.
            return TdEmit.Instance.CreateReturnExpr(
                ctx.Apply(Return), 
                ctx.Apply(Expr));
        }
        #endregion // Replace template
        #region LanguageServices template

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion // LanguageServices template
        #region Builder

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdReturnExpr> {

			/// <summary>
			/// Only the expression is a builder member; the RETURN keyword is not stored here.
			/// </summary>
			Member<SqlExpr> expr;

			public Builder(TdReturnExpr origin = null) : base(origin) {
				if (origin != null) {
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => TdConstants.ReturnExpr;
			public SqlExpr Expr {
				get => expr.Value;
				// Null is rejected at assignment time rather than at build time.
				set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode :  SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :  SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The proxy reaches the struct field by reference, so changes through it affect
				// this builder's member rather than a copy.
				return CreateMemberProxy(this, ret => ref ret.expr);
			}

		protected override TdReturnExpr BuildImpl() {
				// A builder seeded from an existing node copies that node, keeping its keyword and
				// replacing only the expression.
				if (this.Origin != null) {
					return Origin.Copy(
						expr.GetValue(),
						CopyTrackerToken);
				}

				try {
					return TdEmit.Instance.ReturnExpr(
						expr.GetValue(),
						Comments);
				} catch (System.ArgumentNullException e) {
					// An ArgumentNullException raised while emitting a new node is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion // Builder		
	}
}
