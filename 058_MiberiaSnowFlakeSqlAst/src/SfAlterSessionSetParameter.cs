/*
 * Represents one name = expression assignment inside ALTER SESSION SET as an immutable node. It
 * has three children: the parameter name, the assignment operator and the value expression. The
 * internal constructors reject any null member before storing them, and the error-node
 * constructors leave all three unset. Slots, serialization and Replace handle the children in that
 * same order. Copy and the Builder let callers change the name and the expression, but they always
 * keep the original Assign operator.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfAlterSessionSetParameter : SfCompound
	{
		public readonly SqlName ParameterName;
		public readonly SqlOperator Assign;
		public readonly SqlExpr Expression;

		public const string NodeName = "AlterSessionSetParameter";

		/// <summary>Constructs a new instance of SfAlterSessionSetParameter.</summary>
		[ExcludeFromCodeCoverage]
		internal SfAlterSessionSetParameter(SqlName parameterName, SqlOperator assign, SqlExpr expression)
			: this(parameterName: MemberValidation(parameterName, assign, expression) ? parameterName : null, assign, expression, __filler:0)
		{ }

		/// <summary>
		/// Checks in the order name, operator, expression and reports only the first null it finds.
		/// For example, with Assign and Expression both null, the exception names Assign.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName parameterName, SqlOperator assign, SqlExpr expression)
		{
			string n = parameterName == null ? nameof(ParameterName) : assign == null ? nameof(Assign) : expression == null ? nameof(Expression) : null;
			if (n != null)
				throw new ArgumentNullException(n, $"SfAlterSessionSetParameter must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the three members without validation. The validating constructor reaches it after
		/// MemberValidation has run, and Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetParameter(SqlName parameterName, SqlOperator assign, SqlExpr expression, int __filler)
			: base(0)
		{
			this.ParameterName = parameterName;
			this.Assign = assign;
			this.Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		internal SfAlterSessionSetParameter(SqlName parameterName, SqlOperator assign, SqlExpr expression, ref LocationInfo locationInfo)
			: this(locationInfo: ref locationInfo, parameterName: MemberValidation(parameterName, assign, expression) ? parameterName : null, assign, expression)
		{ }

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetParameter(ref LocationInfo locationInfo, SqlName parameterName, SqlOperator assign, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			this.ParameterName = parameterName;
			this.Assign = assign;
			this.Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetParameter(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SfAlterSessionSetParameter(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error-node form: isError is true, and all three members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfAlterSessionSetParameter(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetParameter(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.AlterSessionSetParameter;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 2 follow declaration order, and index 3 or higher throws, so these
			// cases must match SlotCount.
			switch(index)
			{
				case 0: return slot.Fill(ParameterName);
				case 1: return slot.Fill(Assign);
				case 2: return slot.Fill(Expression);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		static Factory<SfAlterSessionSetParameter, Builder> factory;

		[ExcludeFromCodeCoverage]
		public static Factory<SfAlterSessionSetParameter, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfAlterSessionSetParameter, Builder>
		{
			protected override SfAlterSessionSetParameter CreateErrorNode(ref LocationInfo location)
				=> new SfAlterSessionSetParameter(ref location);

			protected override SfAlterSessionSetParameter CreateErrorNode(Sequence<PlainAtom> text)
				=> new SfAlterSessionSetParameter(text);

			public override Builder CreateBuilder(SfAlterSessionSetParameter node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfAlterSessionSetParameter>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must equal the read order in CreateObject; otherwise the casts
			/// applied there would receive the wrong child types.
			/// </summary>
			protected override void WriteChildren(SfAlterSessionSetParameter node, SerializerContext ctx)
			{
				ctx.Write(node.ParameterName);
				ctx.Write(node.Assign);
				ctx.Write(node.Expression);
			}

			protected override SfAlterSessionSetParameter CreateObject(SerializerContext ctx)
				=> new SfAlterSessionSetParameter(parameterName: (SqlName)ctx.Read(), assign: (SqlOperator)ctx.Read(), expression: (SqlExpr)ctx.Read(), __filler: 0);
		}

		const long uniqueKey = 639276724022766051L;

		[ExcludeFromCodeCoverage]
		public SfAlterSessionSetParameter Copy(SqlName parameterName = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current name or expression. Assign cannot be overridden
			// here and is always carried over.
			var copy = SfEmit.Instance.CreateAlterSessionSetParameter(parameterName ?? ParameterName, Assign, expression ?? Expression);
			this.TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SfEmit.Instance.CreateAlterSessionSetParameter(parameterName: ctx.Apply(ParameterName), assign: ctx.Apply(Assign), expression: ctx.Apply(Expression));

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfAlterSessionSetParameter>
		{
			/// <summary>
			/// Only the name and the expression are loaded from the origin. Assign comes back from
			/// the origin when BuildImpl calls Copy.
			/// </summary>
			public Builder(SfAlterSessionSetParameter origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.parameterName.Value = origin.ParameterName;
					this.expression.Value = origin.Expression;
				}
			}

			public override int TypeId => SfConstants.AlterSessionSetParameter;

			Member<SqlName> parameterName;
			public SqlName ParameterName
			{
				get { return parameterName.Value; }
				// Null is rejected when assigned, so a missing name can only arise from never
				// setting it.
				set { this.parameterName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParameterName value can't be null."), this); }
			}
			public TBuilder GetParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref parameterName);

			public void SetParameterNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
				=> this.parameterName.SetBuilder(builder, this);

			/// <summary>
			/// The lambda returns the parameterName field by ref, so the proxy reads and writes
			/// this builder's own member.
			/// </summary>
			public MemberProxy<SqlName> GetParameterNameSlot()
				=> CreateMemberProxy(this, (builder) => ref builder.parameterName);

			Member<SqlExpr> expression;
			public SqlExpr Expression
			{
				get { return expression.Value; }
				// Like ParameterName, a null expression is refused at assignment time.
				set { this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
			}
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref expression);

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
				=> this.expression.SetBuilder(builder, this);

			public MemberProxy<SqlExpr> GetExpressionSlot()
				=> CreateMemberProxy(this, (builder) => ref builder.expression);

			/// <summary>
			/// With an origin, the node is copied and keeps the origin's Assign. Without one, only
			/// the name, the expression and the Comments are passed to
			/// SfEmit.AlterSessionSetParameter. A resulting ArgumentNullException is rethrown as
			/// the builder's missing-member exception.
			/// </summary>
			protected override SfAlterSessionSetParameter BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(parameterName: this.parameterName.GetValue(), expression: this.expression.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try { return SfEmit.Instance.AlterSessionSetParameter(parameterName: this.parameterName.GetValue(), expression: this.expression.GetValue(), comments: Comments); }
					catch(ArgumentNullException x)
					{
						throw GetMissingMemberException(x);
					}
				}
			}
		}
	}
}
