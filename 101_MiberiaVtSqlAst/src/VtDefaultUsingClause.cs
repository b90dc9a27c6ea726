using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// Syntax node for a default clause made of a USING keyword and an expression. Both members are
	/// required when built through the validating constructors.
	/// </summary>
	public class VtDefaultUsingClause
		: SqlDefaultOption, IVtAst
	{
		/// <summary>
		/// Represents the tag of this node type.
		/// </summary>
		public const string NodeName = "DefaultUsingClause";

		/// <summary>
		/// Using
		/// </summary>
		public readonly SqlKeyword Using;
		/// <summary>
		/// Expr
		/// </summary>
		public readonly SqlExpr Expr;

		static NodeFactory factory;
		/// <summary>
		/// Reading this field in every instance constructor forces the static constructor to run,
		/// which pulls in the language services' initialization before any node exists.
		/// </summary>
		static readonly Nil InitToken;
	[ExcludeFromCodeCoverage]
		internal VtDefaultUsingClause(SqlKeyword @using, SqlExpr expr)
			: this(MemberValidation(@using, expr) ? @using : null, expr, 0)
		{
		}

	/// <summary>
	/// The checks run in order, so when both members are null the exception names only Using.
	/// </summary>
	[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @using, SqlExpr expr
)
		{
			string paramName = null;
			if (@using == null) paramName = "Using";
			else if (expr == null) paramName = "Expr";
			
			if (paramName != null)
				throw new ArgumentNullException(paramName, "VtDefaultUsingClause must not contain null members.");

			return true;
		}

	/// <summary>
	/// The int parameter is a signature filler. This overload skips null checks and is used by the
	/// serializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
		protected VtDefaultUsingClause(SqlKeyword @using, SqlExpr expr, int __filler) : base(0)
		{
			// Touches InitToken only to trigger static initialization; the value itself is
			// discarded.
			_ = InitToken;
			Using = @using;
			Expr = expr;
		}

	[ExcludeFromCodeCoverage]
		internal VtDefaultUsingClause(SqlKeyword @using, SqlExpr expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@using, expr) ? @using : null, expr)
		{ }

	[ExcludeFromCodeCoverage]
		protected VtDefaultUsingClause(ref LocationInfo locationInfo, SqlKeyword @using, SqlExpr expr)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Using = @using;
			Expr = expr;
		}

	/// <summary>
	/// Error-node constructor. Using and Expr stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
		protected VtDefaultUsingClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

	[ExcludeFromCodeCoverage]
		protected internal VtDefaultUsingClause(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

	[ExcludeFromCodeCoverage]
		protected internal VtDefaultUsingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

	[ExcludeFromCodeCoverage]
		protected VtDefaultUsingClause(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

	[ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.DefaultUsingClause; } }

	[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Using);
			if (index == 1) return slot.Fill(Expr);
			throw new ArgumentException("Index out of bounds");
		}

	[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
		public static Factory<VtDefaultUsingClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Creates a copy of this instance. By overriding this method, languages
		/// complying with the canonical ast pattern can customize the
		/// build process of any instance, while the ast rewriter can properly
		/// copy a node without any previous knowledge about the implementing
		/// classes.
		/// </summary>
	[ExcludeFromCodeCoverage]
		public VtDefaultUsingClause Copy(SqlExpr expr= null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Expr. Because of this, Copy cannot be used to
			// clear the expression.
			var result = VtEmit.Instance.CreateDefaultUsingClause(
			Using, expr == null ? Expr : expr);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

	[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return VtEmit.Instance.CreateDefaultUsingClause(ctx.Apply(Using), ctx.Apply(Expr));
		}

	[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

		static VtDefaultUsingClause()
		{
			InitToken = VtLanguageServices.InitToken;
		}

	[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<VtDefaultUsingClause, Builder>
		{
			protected override VtDefaultUsingClause CreateErrorNode(ref LocationInfo location)
			{
				return new VtDefaultUsingClause(ref location);
			}

			protected override VtDefaultUsingClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtDefaultUsingClause(text);
			}

			public override VtDefaultUsingClause.Builder CreateBuilder(VtDefaultUsingClause node)
			{
				return new VtDefaultUsingClause.Builder(node);
			}
		}

		/// <summary>
		/// Serialization key for this node type. It must stay stable for stored data to be
		/// readable.
		/// </summary>
		const long uniqueKey = 639276723730557662L;

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtDefaultUsingClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(VtDefaultUsingClause node, SerializerContext ctx)
			{
				// Children are written as keyword then expression, and CreateObject reads them
				// back in that same order.
				ctx.Write(node.Using);
				ctx.Write(node.Expr);
			}

			protected override VtDefaultUsingClause CreateObject(SerializerContext ctx)
			{
				return new VtDefaultUsingClause ((SqlKeyword) ctx.Read(), (SqlExpr) ctx.Read(), 0);
			}
		}

	[ExcludeFromCodeCoverage]
 	public class Builder : CompoundBuilder<VtDefaultUsingClause>
 	{
		private Member<SqlExpr> expr;

		/// <summary>
		/// Creates a builder for the given node. If the node is not null,
		//	  the builder populates their slots with such node's ones.
		/// </summary>
		/// <param name="origin"></param>
		public Builder(VtDefaultUsingClause origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Expr is copied unconditionally because it is required on valid nodes. An error
				// node used as origin would carry null into the builder.
				expr.Value = origin.Expr;
			}
		}

		/// <summary>
		/// Returns the node type the builder is associated to.
		/// </summary>
		/// <value>The node type.</value>
		public override int TypeId 
		{
			get { return VtConstants.DefaultUsingClause; } 
		}

		/// <summary>
		/// Expr
		/// </summary>
		public SqlExpr Expr
		{
			get { return expr.Value; }
			// Rejects null at assignment time, so a missing expression surfaces here rather than
			// later at build time.
			set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
		}

		/// <summary>
		/// Gets a builder for Expr known to be of the given type.
		/// </summary>
		/// <typeparam name="TNode">The type of the node.</typeparam>
		/// <typeparam name="TBuilder">The builder type parameter.</typeparam>
		/// <param name="factory">Expr's factory.</param>
		/// <returns></returns>
	[ExcludeFromCodeCoverage]
		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref expr);
		}

		/// <summary>
		/// Sets the given builder to be used by this builder.
		/// </summary>
		/// <typeparam name="TNode">The type of the node.</typeparam>
		/// <param name="builder">Expr's builder.</param>
	[ExcludeFromCodeCoverage]
		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlExpr
		{
			expr.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a proxy for member Expr.
		/// </summary>
		public MemberProxy<SqlExpr> GetExprSlot()
		{
			return CreateMemberProxy(this, b => ref b.expr);
		}

 		protected override VtDefaultUsingClause BuildImpl()
 		{
			// With an origin, Using is taken from that origin. Only Expr comes from the builder.
			if (Origin != null)
				return Origin.Copy(expr.GetValue(), CopyTrackerToken);

			// Any null reported by construction is turned into the builder's missing-member
			// exception.
			try
			{
				return VtEmit.Instance.DefaultUsingClause(
				expr.GetValue()
				, Comments);
			}
			catch (ArgumentNullException retargeted)
			{
				throw GetMissingMemberException(retargeted);
			}
 		}
 	}
	}
}
