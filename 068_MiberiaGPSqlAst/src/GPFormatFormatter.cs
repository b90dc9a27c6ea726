/*
 * Defines a syntax-tree node that wraps one SQL expression as an external-table format option. The
 * public constructors reject a null expression before storing it. The single slot, Copy, Replace
 * and the Serializer all work on that one child. The Builder holds the expression, either seeded
 * from an origin node or set directly, and builds the node through GPEmit.
 */
#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.GP.Sql.Ast
{
	public class GPFormatFormatter : GPExternalTableFormatOption
    {
        public readonly SqlExpr Expression;

		public const string NodeName = "FormatFormatter";
		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation either returns true or throws, so this expression passes the expression
		/// argument through unchanged once it is known to be non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPFormatFormatter(SqlExpr expression) : this(MemberValidation(expression) ? expression : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expression)
		{
			var memberName = expression == null ? "Expression" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "GPFormatFormatter must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips validation. The Serializer calls this overload, and the int parameter only
		/// separates its signature from the public constructor's.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPFormatFormatter(SqlExpr expression, int __filler) : base(0)
		{
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatFormatter(SqlExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression) ? expression : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPFormatFormatter(ref LocationInfo locationInfo, SqlExpr expression) : base(ref locationInfo, false)
		{
			Expression = expression;
		}

		/// <summary>
		/// The error-node constructors below leave Expression null. Callers that read the slot must
		/// tolerate a missing child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPFormatFormatter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal GPFormatFormatter(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal GPFormatFormatter(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected GPFormatFormatter(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return GPConstants.FormatFormatter; } }

		/// <summary>
		/// There is one slot: index 0 returns Expression, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Expression);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<GPFormatFormatter, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null expression argument keeps the current one, so Copy() with no arguments makes a
		/// structural duplicate. TrackCopy then links it to the source through the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPFormatFormatter Copy(
            SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateFormatFormatter(
                    expression ?? Expression);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to the expression and rebuilds the node from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateFormatFormatter(
                    ctx.Apply(Expression));
		}

		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<GPFormatFormatter, Builder>
		{
			protected override GPFormatFormatter CreateErrorNode(ref LocationInfo location)
			{
				return new GPFormatFormatter(ref location);
			}

			protected override GPFormatFormatter CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPFormatFormatter(text);
			}

			public override Builder CreateBuilder(GPFormatFormatter node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPFormatFormatter>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order has to match the reads in CreateObject, because the children are
			/// stored by position and not by name.
			/// </summary>
			protected override void WriteChildren(GPFormatFormatter node, SerializerContext ctx)
			{
				ctx.Write(node.Expression);
			}

			protected override GPFormatFormatter CreateObject(SerializerContext ctx)
			{
				return new GPFormatFormatter((SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPFormatFormatter>
		{
			/// <summary>
			/// Copies the origin's expression into the builder member, so editing starts from the
			/// current value.
			/// </summary>
			public Builder(GPFormatFormatter origin = null) : base(origin) 
			{ 
				if (origin != null)
				{
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId { get { return GPConstants.FormatFormatter; } }

			public SqlExpr Expression
			{
				get { return expression.Value; }
				set
				{
					// A null is rejected here, so the only way this member becomes empty is by
					// never being set.
					if (value == null) throw new ArgumentNullException("value", "Expression value can't be null.");
					expression.SetValue(value, this);
				}
			}
			/// <summary>
			/// Hands back a child builder for the expression from the given factory, letting the
			/// expression be edited in place before this node is built.
			/// </summary>
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : SqlExpr
			{
				return this.GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.expression);
			}

			/// <summary>
			/// An origin-based build copies the origin with the current expression and the
			/// copy-tracker token. A fresh build goes through GPEmit, and its null failure is
			/// rewrapped below.
			/// </summary>
			protected override GPFormatFormatter BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
                        expression.GetValue(), 
                        CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.FormatFormatter(
                        expression.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			private Member<SqlExpr> expression;
		}

        private const long uniqueKey = 639276723827937015L;
	}
}
