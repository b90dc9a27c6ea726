/*
 * Defines a syntax-tree node for a when clause, holding a When keyword and an expression; it also
 * serves as an ISfCreateTaskOption. The internal constructors reject a null member before the
 * protected constructors store the fields. GetSlot, the Serializer and Replace visit When first
 * and Expression second. The nested Builder can change only the expression. BuildImpl copies an
 * origin node, or creates a new node through SfEmit when there is none.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Emit;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.SnowFlake.Sql.Ast {
using Miberia.AnsiSql.AST;

	public class SfWhenClause : SfCompound, ISfCreateTaskOption { 
		public readonly SqlKeyword When;
		public readonly SqlExpr Expression;
		public const string NodeName = "WhenClause";
		 #region Constructors
		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so a null member throws
		/// before any field is stored; it returns true, so when is passed through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfWhenClause(SqlKeyword when, SqlExpr expression) : this (MemberValidation(when, expression)? when : null, expression, 0 ) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword when, SqlExpr expression) {
			// When is checked before Expression. If both are null, the exception names "When".
			var name = when is null ? "When" : expression is null ? "Expression" : null;
			if (name != null)
				throw new System.ArgumentNullException(name, "SfWhenClause must not contain null members.");
			return true;
		}
		/// <summary>
		/// Skips validation; the int parameter only separates this signature from the internal one.
		/// The serializer's CreateObject relies on it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfWhenClause(SqlKeyword when, SqlExpr expression, int __filler) : base(0) {
			When = when;
			Expression = expression;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfWhenClause(SqlKeyword when, SqlExpr expression, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(when, expression)? when : null, expression) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfWhenClause(ref LocationInfo locationInfo, SqlKeyword when, SqlExpr expression) : base(ref locationInfo, isError: false) {
			When = when;
			Expression = expression;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfWhenClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError: isError) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfWhenClause(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Error-node constructors such as this one leave When and Expression null; NodeFactory
		/// uses this one and the text overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfWhenClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfWhenClause(PlainAtom node) : base(node) {
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SfConstants.WhenClause; }
		}

		/// <summary>
		/// Index 0 is When and 1 is Expression, matching SlotCount 2; any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(When);
				case 1: return slot.Fill(Expression);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}

		static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfWhenClause, SfWhenClause.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#region Conversions
		/// <summary>
		/// Only Expression can be replaced, and a null argument keeps the current one. When is
		/// always reused from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfWhenClause Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var r = SfEmit.Instance.CreateWhenClause(When, expression ?? Expression);
			TrackCopy(r, trackerTokenSource);
			return r;
		}
		#endregion

		#region Predicates and extractors
		/// <summary>
		/// Unlike Copy, this also passes When through ctx.Apply.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateWhenClause(ctx.Apply(When), ctx.Apply(Expression));
		#endregion

		#region AST Navigation
		#endregion

		#region Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SfWhenClause, SfWhenClause.Builder> { 
			protected override SfWhenClause CreateErrorNode(ref LocationInfo location) { 
				return new SfWhenClause(ref location);
			}
			protected override SfWhenClause CreateErrorNode(Sequence<PlainAtom> text) { 
				return new SfWhenClause(text);
			}
			public override Builder CreateBuilder(SfWhenClause node) {
				return new Builder(node);
			}
		}

		#endregion
		#region Serializer
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfWhenClause> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// Must write in the order CreateObject reads: When first, then Expression.
			/// </summary>
			protected override void WriteChildren(SfWhenClause node, SerializerContext ctx) {
				ctx.Write(node.When);
				ctx.Write(node.Expression);
			}

			protected override SfWhenClause CreateObject(SerializerContext ctx) {
				// Uses the filler constructor, so the values read back are not null-checked.
				return new SfWhenClause((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
		const long uniqueKey = 639276724022656852L;
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfWhenClause> {
			/// <summary>
			/// When is not stored in the builder; with an origin, Copy reuses the origin's When.
			/// </summary>
			public Builder(SfWhenClause origin = null) : base(origin) { 
				if (origin != null) {
					this.expression.Value = origin.Expression;
					}
			}

			public override int TypeId {
				get { return SfConstants.WhenClause; }
			}

			#region Properties
			Member<SqlExpr> expression;
			public SqlExpr Expression { 
				get {
					return expression.Value;
				}
				set {
					// Null is always rejected, even when an origin exists.
					expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this);
				}
			}
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			
				where TNode : SqlExpr
			
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref expression);
			}
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
				expression.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetExpressionSlot() {
				return CreateMemberProxy(this, m => ref m.expression);
			}
			#endregion

			/// <summary>
			/// With an origin, only the expression value goes to Copy. Without one, SfEmit receives
			/// the expression and the builder's Comments. An ArgumentNullException, such as one
			/// caused by an expression that was never set, is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override SfWhenClause BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(
						this.expression.GetValue(), 
						CopyTrackerToken
					);
				}
				try {
					return SfEmit.Instance.WhenClause(
						this.expression.GetValue(), 
						Comments
					);
				} catch(ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
