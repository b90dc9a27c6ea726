/*
 * Models a parenthesized expression used as a PL iteration value: an immutable node holding Lpar,
 * an SqlExpr and Rpar, laid out like the query-based node above. Validated constructors reject
 * null children, and Copy and Replace rebuild the node through OraEmit. The Builder tracks only
 * the expression and reuses the origin node's punctuators when it has one. Slot access and
 * serialization share one child order: Lpar, Expr, Rpar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region Node

	public class OraPlIterationValueExpr : OraPlIterationValue
	{
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr Expr;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "PlIterationValueExpr";

		private static NodeFactory factory;

		/// <summary>
		/// Key reported by this node's Serializer; it differs from the dynamic-SQL node's key.
		/// </summary>
		private const long uniqueKey = 639276723780519921L;

		/// <summary>
		/// Passing lpar through the conditional forces MemberValidation to run first. It throws
		/// ArgumentNullException naming Lpar, Expr or Rpar, whichever comes first in that order and
		/// is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlIterationValueExpr(SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
			: this(MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
		{
			string missingMember = lpar is null ? "Lpar" : expr is null ? "Expr" : rpar is null ? "Rpar" : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraPlIterationValueExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the children without any checks; both the validating constructor and the
		/// Serializer reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueExpr(SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		/// <summary>
		/// Location-carrying form of the validating constructor: the arguments are checked before
		/// the location overload stores them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlIterationValueExpr(SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueExpr(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		/// <summary>
		/// Used for error nodes; neither this constructor nor the three after it assign Lpar, Expr
		/// or Rpar, so those fields are null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlIterationValueExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlIterationValueExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueExpr(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.PlIterationValueExpr; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Lpar);
				case 1:
					return slot.Fill(Expr);
				case 2:
					return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraPlIterationValueExpr, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Copy() gives a new node with the same three children, and Copy(e) replaces only the
		/// expression. Passing null never clears Expr.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlIterationValueExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlIterationValueExpr copy = OraEmit.Instance.CreatePlIterationValueExpr(Lpar, expr ?? Expr, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Only the results of ctx.Apply are used, so a replacement for any of the three
			// children ends up in the new node.
			return OraEmit.Instance.CreatePlIterationValueExpr(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr>(Expr), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlIterationValueExpr, Builder>
		{
			protected override OraPlIterationValueExpr CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlIterationValueExpr(ref location);
			}

			protected override OraPlIterationValueExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlIterationValueExpr(text);
			}

			public override Builder CreateBuilder(OraPlIterationValueExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlIterationValueExpr>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraPlIterationValueExpr node, SerializerContext ctx)
			{
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlExpr>(node.Expr);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override OraPlIterationValueExpr CreateObject(SerializerContext ctx)
			{
				// Argument order matches WriteChildren, and the __filler constructor stores the
				// read children without the null check.
				return new OraPlIterationValueExpr((SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlIterationValueExpr>
		{
			private BaseBuilder.Member<SqlExpr> expr;

			/// <summary>
			/// Seeding from an existing node copies its expression, so building with no changes
			/// reproduces the node through Copy.
			/// </summary>
			public Builder(OraPlIterationValueExpr origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.PlIterationValueExpr; }
			}

			public SqlExpr Expr
			{
				get { return expr.Value; }
				set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's expr field
				// directly.
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
			}

			/// <summary>
			/// Copying Origin keeps its punctuators and passes CopyTrackerToken to TrackCopy.
			/// Without an Origin, the emitter receives the expression and Comments, and a missing
			/// expression surfaces as the builder's missing-member exception.
			/// </summary>
			protected override OraPlIterationValueExpr BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.PlIterationValueExpr(expr.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	#endregion Node
}
