using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
	/// <summary>
 /// Class used to represent an <c>SqlExprAsLiteral</c> node that will be used to build a node of this type.
 /// </summary>
	///
	/// <remarks>
 /// The use of this class enforces the creation of trees in a well-structured fashion.
 /// 
 /// Usage example with an instance <c>exprAsLiteralBuilder</c> of this builder class.:
 /// 
 /// <code>
 /// 
 /// var expr = new SqlExprAsLiteralBuilder();
 /// expr.Expr = node1;  //Set node1 to be the Expr member.
 /// expr.Alias = node2; //Set node2 to be the Alias member.
 /// CompoundNode node = expr.Build(); //Call the Build method to get the new node.
 /// 
 /// </code>
 /// The example code is used as pseudo-code to represent the general usage of a builder.
 ///
 /// Find the specific member type <c>example codes</c> at: <see cref="Expr">Expr</see>.
 /// Find the specific member type <c>example codes</c> at: <see cref="Alias">Alias</see>.
 ///</remarks>
	public class SqlExprAsLiteral : SqlExprAliasBase
	{
		/// <summary>
		/// Hides the base NodeName so this node reports its own name, while MemberValidation still
		/// reports a missing expression under SqlExpr.NodeName.
		/// </summary>
		public new const string NodeName = "ExprAsLiteral";
		public readonly SqlAsLiteral Alias;
		protected internal override Precedence Precedence { get { return Precedence.Unary; } }
		public override string GetAliasName()
		{
			// Reads the alias text straight off the literal, so it relies on Alias never being
			// null; error nodes built by the location or text constructors leave Alias unset.
			return Alias.LiteralValue.Text;
		}
		[ExcludeFromCodeCoverage]
		internal SqlExprAsLiteral(SqlExpr expr,SqlAsLiteral alias)
			: this((MemberValidation(expr,alias)) ? expr : null,alias, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr,SqlAsLiteral alias)
		{
			// Reports only the first missing member, checking expr before alias, so a call with
			// both null names only the expression.
			string requiredNodeName =
				expr == null ? SqlExpr.NodeName :
				alias == null ? "Alias" :
				null;
			if(requiredNodeName != null)
			    throw new ArgumentNullException(requiredNodeName, $"{nameof(SqlExprAsLiteral)} must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprAsLiteral(SqlExpr expr,SqlAsLiteral alias, int __filler)
			: base(expr,0)
		{
			this.Alias = alias;
		}
		[ExcludeFromCodeCoverage]
		internal SqlExprAsLiteral(SqlExpr expr,SqlAsLiteral alias,ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(expr,alias)) ? expr : null,alias)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprAsLiteral(ref LocationInfo locationInfo, SqlExpr expr,SqlAsLiteral alias)
			: base(ref locationInfo, expr)
		{
			this.Alias = alias;
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprAsLiteral(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal SqlExprAsLiteral(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal SqlExprAsLiteral(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlExprAsLiteral(PlainAtom node)
			: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ExprAsLiteral; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is Expr then Alias, and it must match SlotCount and the order the
			// serializer writes and reads children.
			if (index == 0)
				return slot.Fill(Expr);
			if (index == 1)
				return slot.Fill(Alias);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

	
	

	
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExprAsLiteral,Builder> Factory
		{
			// Lazy creation is not locked, so two threads can each build a NodeFactory; the last
			// one written wins.
			get { return factory ?? (factory = new NodeFactory()); }
		} private static NodeFactory factory;


	

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExprAsLiteral>
		{
			Member<SqlExpr> expr;
			Member<SqlAsLiteral> alias;

			public Builder(SqlExprAsLiteral origin= null) : base(origin)
			{
				if (origin == null)
					return;
				this.expr.Value = origin.Expr;
				this.alias.Value = origin.Alias;
			}

			#region Properties and internal members
			public override int TypeId {get { return SqlConstants.ExprAsLiteral; } }
			public SqlExpr Expr
			{
				get
				{
					return expr.Value;
				}
				set
				{
					// The builder rejects null right away, so a member can only be missing because
					// it was never set, and BuildImpl reports that case.
					this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
				}
			}
			/// <summary>
			/// A builder can be set as source for member <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Expr">Expr</see>.
			/// </summary>
			/// <param name="builder">The <see cref="IBuilderFactory{TNode,TBuilder}">factory</see> for a dependent <see cref="IBuilder{T}">builder</see> to use.</param>
			/// <typeparam name="TNode">The type of the tree's node that the builder will create.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder.</typeparam>
			/// <returns >The builder that has been newly created or was assigned before for member <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Expr">Expr</see>.</returns>
			public TBuilder GetExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			/// <summary>
			/// A builder can be set as source for member <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Expr">Expr</see>.
			/// </summary>
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			/// <summary>
			/// Get a proxy to the location within this builder's <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Expr">Expr</see> member. Node can not be created until the proxy is effectively assigned to a member.
			/// </summary>
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.expr);
			}
			public SqlAsLiteral Alias
			{
				get
				{
					return alias.Value;
				}
				set
				{
					this.alias.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Alias)} value can't be null."), this);
				}
			}
			/// <summary>
			/// A builder can be set as source for member <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Alias">Alias</see>.
			/// </summary>
			/// <param name="builder">The <see cref="IBuilderFactory{TNode,TBuilder}">factory</see> for a dependent <see cref="IBuilder{T}">builder</see> to use.</param>
			/// <typeparam name="TNode">The type of the tree's node that the builder will create.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder.</typeparam>
			/// <returns >The builder that has been newly created or was assigned before for member <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Alias">Alias</see>.</returns>
			public TBuilder GetAliasBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlAsLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref alias);
			}

			/// <summary>
			/// A builder can be set as source for member <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Alias">Alias</see>.
			/// </summary>
			public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsLiteral
			{
				alias.SetBuilder(builder, this);
			}

			/// <summary>
			/// Get a proxy to the location within this builder's <see cref="Miberia.AnsiSql.AST.SqlExprAsLiteral.Alias">Alias</see> member. Node can not be created until the proxy is effectively assigned to a member.
			/// </summary>
			public MemberProxy<SqlAsLiteral> GetAliasSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.alias);
			}
			#endregion

			protected override SqlExprAsLiteral BuildImpl()
			{
				// A builder made from an existing node copies it so the copy can be tracked
				// against the origin; only a fresh builder goes through SqlEmit.
				if (Origin != null)
					return Origin.Copy(expr.GetValue(), alias.GetValue(), CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.ExprAsLiteral(expr.GetValue(), alias.GetValue());
				}
				catch(System.ArgumentNullException ex)
				{
					// Turns the constructor's null-argument failure into the builder's own
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		} // class Builder

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExprAsLiteral,Builder>
		{
			protected override SqlExprAsLiteral CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExprAsLiteral(ref location);
			}
			protected override SqlExprAsLiteral CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExprAsLiteral(text);
			}

			public override Builder CreateBuilder(SqlExprAsLiteral node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlExprAsLiteral>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExprAsLiteral node, SerializerContext ctx)
			{
				// Children are written in slot order; CreateObject reads them back in the same
				// order, so the two must change together.
				ctx.Write(node.Expr);
				ctx.Write(node.Alias);
			}
			protected override SqlExprAsLiteral CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a stream with a null child gives a node
				// with a null member instead of throwing.
				return new SqlExprAsLiteral((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),(Miberia.AnsiSql.AST.SqlAsLiteral)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Identifies this serializer's records in a stream, so it must stay unique and must not
		/// change while serialized data made with it is still read.
		/// </summary>
		private const long uniqueKey = 639276723485734758L;
		[ExcludeFromCodeCoverage]
		protected override SqlExprAliasBase CopyExprAliasBase(SqlExpr expr,ICopyTrackerTokenSource trackerTokenSource)
		{
			// Carries over this node's own Alias and replaces only the expression that the base
			// class handles.
			return Copy(expr:expr, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public SqlExprAsLiteral Copy(SqlExpr expr = null,SqlAsLiteral alias = null,ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep the current member", so Copy cannot be used to clear a
			// member.
			var copy = SqlEmit.Instance.CreateExprAsLiteral(
				expr ?? Expr
				, alias ?? Alias
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from the replaced children and does not track it as a copy, unlike
			// Copy.
			return SqlEmit.Instance.CreateExprAsLiteral(
				ctx.Apply(Expr)
				, ctx.Apply(Alias)
			);
		}

	
	} // class SqlExprAsLiteral
}
