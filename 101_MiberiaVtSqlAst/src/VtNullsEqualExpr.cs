/*
 * Models an expression node on top of SqlExpr that pairs a nulls-equal keyword token with the
 * expression it applies to. The internal constructors reject a null child before chaining to
 * protected overloads that assign the fields. Error-node and deserialization paths skip that
 * check. GetSlot, WriteChildren and CreateObject all list the children as NullsEqual then Expr.
 * The nested Builder exposes only Expr, so the keyword comes from the origin node when there is
 * one and from VtEmit.Instance otherwise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{

	/// <summary>
    /// Represents standard comparation fill nulls as equal.
    /// </summary>
	public partial class VtNullsEqualExpr : SqlExpr, IVtAst 
	{

		/// <summary>
		/// Keyword child. Copy and the Builder keep it as is, and only Replace can substitute it.
		/// </summary>
		public readonly VtKeyword NullsEqual;

		public readonly SqlExpr Expr;

		/// <summary>
        /// Node name constant.    
        /// </summary>
			public const string NodeName = "NullsEqualExpr";

		private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;

		/// <exclude/>
		protected override Precedence Precedence { get { return (Precedence)9; } }

		/// <summary>
		/// MemberValidation throws on a null child and otherwise returns true, so the ternary
		/// always forwards nullsEqual unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtNullsEqualExpr(VtKeyword nullsEqual, SqlExpr expr)
            : this(MemberValidation(nullsEqual, expr) ? nullsEqual : default, expr, 0)
		{
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(VtKeyword nullsEqual, SqlExpr expr)
		{
			// NullsEqual is checked before Expr. If both are null, the exception names
			// "NullsEqual".
			string error = nullsEqual is null? "NullsEqual" : expr is null? "Expr" : null;
			if (error != null) { throw new System.ArgumentNullException(error, "VtNullsEqualExpr must not contain null members."); }
			return true;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtNullsEqualExpr(VtKeyword nullsEqual, SqlExpr expr, int __filler) : base(0)
		{
			// Reading InitToken forces static initialization, as in the other constructors. The
			// int parameter only distinguishes this unchecked overload.
			var throwawayub = InitToken;
			NullsEqual = nullsEqual;
			Expr = expr;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal VtNullsEqualExpr(VtKeyword nullsEqual, SqlExpr expr, ref LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(nullsEqual, expr) ? nullsEqual : default, expr)
		{
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtNullsEqualExpr(ref LocationInfo locationInfo, VtKeyword nullsEqual, SqlExpr expr) : base(ref locationInfo, false)
		{
			var throwawayub = InitToken;
			NullsEqual = nullsEqual;
			Expr = expr;
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtNullsEqualExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal VtNullsEqualExpr(Sequence<PlainAtom> text) : base(text)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal VtNullsEqualExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtNullsEqualExpr(PlainAtom node) : base(node)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.NullsEqualExpr; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 the expression, consistent with SlotCount of 2.
			switch(index)
			{
				case 0: return slot.Fill(NullsEqual);
				case 1: return slot.Fill(Expr);
			}
			// Indexes other than 0 and 1 fall through to this exception.
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		/// <exclude/>
		private static NodeFactory factory;
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public static Factory<VtNullsEqualExpr, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public VtNullsEqualExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null keeps the current Expr. The keyword is always reused from this node.
			var result = (VtEmit.Instance).CreateNullsEqualExpr(NullsEqual, expr ?? Expr);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer visits both children, so the keyword can change here but not through
			// Copy.
			return (VtEmit.Instance).CreateNullsEqualExpr(ctx.Apply<VtKeyword>(NullsEqual), ctx.Apply<SqlExpr>(Expr));
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtNullsEqualExpr, Builder>
		{
			/// <summary>
			/// The resulting error node has both children null and is flagged as an error through
			/// the base constructor.
			/// </summary>
			protected override VtNullsEqualExpr CreateErrorNode(ref LocationInfo location)
			{
				return new VtNullsEqualExpr(ref location);
			}

			protected override VtNullsEqualExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtNullsEqualExpr(text);
			}

			public override Builder CreateBuilder(VtNullsEqualExpr node)
			{
				return new Builder(node);
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtNullsEqualExpr>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(VtNullsEqualExpr node, SerializerContext ctx)
			{
				// Written keyword first, then expression. CreateObject must read in this same
				// order.
				ctx.Write<VtKeyword>(node.NullsEqual);
				ctx.Write<SqlExpr>(node.Expr);
			}

			protected override VtNullsEqualExpr CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation maps the first Read to the keyword. This
				// overload performs no null validation.
				return new VtNullsEqualExpr((VtKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
		/// <exclude/>
		private const long uniqueKey = 639276723730670709L;
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtNullsEqualExpr> 
		{
			private Member<SqlExpr> expr;

			/// <summary>
			/// Only Expr is copied from the origin, because the builder has no keyword member.
			/// </summary>
			public Builder(VtNullsEqualExpr origin = null) : base(origin)
			{
				if (origin is not null)
				{
					expr.Value = origin.Expr;
				}
			} 

			public override int TypeId { get { return VtConstants.NullsEqualExpr; } }

			public SqlExpr Expr
			{
				get { return expr.Value; }
				// Null is refused, so the builder can hold a missing Expr only while no value has
				// been set.
				set { expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy<VtNullsEqualExpr.Builder, SqlExpr>(this, static builder => ref builder.expr);
			}


		/// <summary>
		/// With an origin, the result is a Copy that keeps the origin's keyword and applies the
		/// builder's Expr and tracker token.
		/// </summary>
		protected override VtNullsEqualExpr BuildImpl()
		{
			if (Origin is not null)
			{
				return Origin.Copy(expr.GetValue(), CopyTrackerToken);
			}

			try {
				// Without an origin, VtEmit.Instance supplies the node from Expr and Comments. A
				// null Expr surfaces as the builder's missing-member exception instead of the raw
				// ArgumentNullException.
				return VtEmit.Instance.NullsEqualExpr(expr.GetValue(), Comments);
			} catch (System.ArgumentNullException ane) {
				throw GetMissingMemberException(ane);
			}
		}
	}
	}
}
