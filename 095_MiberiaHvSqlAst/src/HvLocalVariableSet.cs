// Added: the first commit uses this node class (HvEmit.CreateLocalVariableSet, HvConstants.LocalVariableSet, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// SET name = expression: one item of a SET statement.
	/// </summary>
	public class HvLocalVariableSet : HvSetItem
	{
		/// <summary>
		/// All three members are required; the validating constructors reject null for any of them.
		/// </summary>
		public readonly SqlName VariableName;
		/// <summary>
		/// The builder has no member for the operator. Copy keeps the stored operator, and
		/// BuildImpl without an origin passes only the name, the expression and the comments to
		/// HvEmit.
		/// </summary>
		public readonly SqlOperator Assign;
		public readonly SqlExpr Expression;

		public const string NodeName = "LocalVariableSet";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000025L;

		/// <summary>
		/// Validates all three members, then chains to the filler overload, as in the other
		/// validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLocalVariableSet(SqlName variableName, SqlOperator assign, SqlExpr expression)
			: this(MemberValidation(variableName, assign, expression) ? variableName : null, assign, expression, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName variableName, SqlOperator assign, SqlExpr expression)
		{
			// Checks run in parameter order. For example, with both variableName and expression
			// null, the exception names "VariableName".
			string missing =
				variableName == null ? "VariableName" :
				assign == null ? "Assign" :
				expression == null ? "Expression" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvLocalVariableSet must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one. It does no
		/// checks and passes no location; deserialization uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSet(SqlName variableName, SqlOperator assign, SqlExpr expression, int __filler)
			: base(0)
		{
			VariableName = variableName;
			Assign = assign;
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		internal HvLocalVariableSet(SqlName variableName, SqlOperator assign, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(variableName, assign, expression) ? variableName : null, assign, expression)
		{
		}

		/// <summary>
		/// Passes false as isError, marking a well-formed node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSet(ref LocationInfo locationInfo, SqlName variableName, SqlOperator assign, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			VariableName = variableName;
			Assign = assign;
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSet(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableSet(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes true as isError; NodeFactory.CreateErrorNode uses it for a node known only
		/// by its location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableSet(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSet(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.LocalVariableSet;

		/// <summary>
		/// All three slots always hold a node, since every member is required.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(VariableName);
				case 1:
					return slot.Fill(Assign);
				case 2:
					return slot.Fill(Expression);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The NodeFactory is created on the first read and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvLocalVariableSet, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvLocalVariableSet Copy(SqlName variableName = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Built through HvEmit rather than a constructor. A null argument keeps the current
			// member, so Copy can change the name and expression but never clear them. The
			// operator cannot be changed here.
			var copy = HvEmit.Instance.CreateLocalVariableSet(variableName ?? VariableName, Assign, expression ?? Expression);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the operator also goes through the context, so a replacer can swap it.
			return HvEmit.Instance.CreateLocalVariableSet(ctx.Apply(VariableName), ctx.Apply(Assign), ctx.Apply(Expression));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvLocalVariableSet, Builder>
		{
			protected override HvLocalVariableSet CreateErrorNode(ref LocationInfo location)
			{
				return new HvLocalVariableSet(ref location);
			}

			protected override HvLocalVariableSet CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvLocalVariableSet(text);
			}

			public override Builder CreateBuilder(HvLocalVariableSet node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvLocalVariableSet>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Unlike the optional members of the declaration node, each member here is a required
			/// node written directly.
			/// </summary>
			protected override void WriteChildren(HvLocalVariableSet node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.VariableName);
				ctx.Write(node.Assign);
				ctx.Write(node.Expression);
			}

			protected override HvLocalVariableSet CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvLocalVariableSet((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds only the name and the expression; the operator is not part of the builder state.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvLocalVariableSet>
		{
			private Member<SqlName> variableName;
			private Member<SqlExpr> expression;

			public Builder(HvLocalVariableSet origin = null) : base(origin)
			{
				// Both members are copied unconditionally, since an origin node always has them.
				if (origin != null)
				{
					variableName.Value = origin.VariableName;
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId => HvConstants.LocalVariableSet;

			public SqlName VariableName
			{
				get => variableName.Value;
				// Null is rejected at once, so a missing name can only come from never setting it.
				set => variableName.SetValue(value ?? throw new ArgumentNullException("value", "VariableName value can't be null."), this);
			}

			public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref variableName);
			}

			public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				variableName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetVariableNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.variableName);
			}

			public SqlExpr Expression
			{
				get => expression.Value;
				// Same rule as VariableName: null is refused when it is set.
				set => expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.expression);
			}

			protected override HvLocalVariableSet BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, an unset member is passed as null and Copy falls back to the
					// origin's value. Because of this, this path keeps the origin's operator and
					// never throws for a missing member.
					return Origin.Copy(variableName.GetValue(), expression.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, HvEmit builds the node from the name, the expression and
					// the builder's Comments. An unset member reaches it as null.
					return HvEmit.Instance.LocalVariableSet(variableName.GetValue(), expression.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// Reports the missing member through the builder's own exception type.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
