using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Spread Expression
	/// <para>SqlExpr : DOUBLE_ASTERISK expression</para>
	/// </summary>
	public class SfSpreadExpression : SqlExpr, ISfAst
	{
		/// <summary>
		/// 'doubleAsterisk' member of SfSpreadExpression
		/// </summary>
		public readonly SfPunctuator DoubleAsterisk;
		/// <summary>
		/// 'expression' member of SfSpreadExpression
		/// </summary>
		public readonly SqlExpr Expression;

		/// <summary>
		/// Auxiliary property with the corresponding AstType Name of SfSpreadExpression Ast Nodes
		/// </summary>
		public const string NodeName = "SpreadExpression";

		/// <summary>
		/// Operator Precedence Value
		/// </summary>
		protected override Precedence Precedence => Precedence.Unary;

		#region Constructors and factory

		/// <summary>
		/// Checked constructor of SfSpreadExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfSpreadExpression(SfPunctuator doubleAsterisk, SqlExpr expression)
			: this(MemberValidation(doubleAsterisk, expression) ? doubleAsterisk : default, expression, 0) { } [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfPunctuator doubleAsterisk, SqlExpr expression)
		{
			// Checked in declaration order; with both null only DoubleAsterisk is named in the
			// exception.
			var missing = doubleAsterisk == null ? nameof(DoubleAsterisk) : expression == null ? nameof(Expression) : default;
			if (missing != null)
				throw new ArgumentNullException(missing, "SfSpreadExpression must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor of SfSpreadExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSpreadExpression(SfPunctuator doubleAsterisk, SqlExpr expression, int __filler)
			: base(0)
		{
			// Touching InitToken first runs the static constructor, so SfLanguageServices is
			// initialized before fields are assigned.
			GC.KeepAlive(InitToken);
			DoubleAsterisk = doubleAsterisk;
			Expression = expression;
		}

		/// <summary>
		/// Checked constructor of SfSpreadExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfSpreadExpression(SfPunctuator doubleAsterisk, SqlExpr expression
			, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(doubleAsterisk, expression) ? doubleAsterisk : default
				, expression) { }

		/// <summary>
		/// Unchecked constructor of SfSpreadExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSpreadExpression(ref LocationInfo locationInfo, SfPunctuator doubleAsterisk, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);
			DoubleAsterisk = doubleAsterisk;
			Expression = expression;
		}

		/// <summary>
		/// Error Newtralizer Constructor of SfSpreadExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSpreadExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			// Error nodes leave DoubleAsterisk and Expression null despite the non-null rule of
			// the checked constructors.
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfSpreadExpression(Sequence<PlainAtom> text) : base(text)
		{
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Deserialization Value Type Constructor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfSpreadExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Passes true as the error flag; this is the shape NodeFactory builds from a location.
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Constructor of Default instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSpreadExpression(PlainAtom node) : base(node)
		{
			GC.KeepAlive(InitToken);
		}

		#endregion
		#region AST Compound Members

		/// <summary>
		/// Returns the corresponding AstType id number
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.SpreadExpression;

				/// <summary>
		/// Returns the child slot
		/// </summary>
		/// <param name="index">index of the child slot</param>
		/// <param name="slot">slot parameter for filling th child slot</param>
		/// <returns>assigned slot number to save the child</returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Get the current child instance given its index
			switch (index)
			{
				// Index order must match Serializer's write and read order and the argument order
				// in Replace.
				case 0:
					return slot.Fill(DoubleAsterisk);
				case 1:
					return slot.Fill(Expression);
			}
			// Indexes outside 0..1 are rejected; SlotCount must stay at 2 while two cases exist.
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		#endregion
		#region Factory and Copy Constructor

		/// <summary>
		/// Auxiliary property with the factory object to construct instances of this class
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfSpreadExpression, Builder> Factory =>
			factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returns a copy of SfSpreadExpression instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfSpreadExpression Copy(SqlExpr expression = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// DoubleAsterisk is always reused; a null expression keeps the current one, so the
			// operand cannot be cleared by copying.
			var result = SfEmit.Instance.CreateSpreadExpression(DoubleAsterisk, expression ?? Expression);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion
		#region Fluent API

		/// <summary>
		/// Replaces the members of this instance with clones of or via replacement chains
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
			SfEmit.Instance.CreateSpreadExpression(ctx.Apply(DoubleAsterisk), ctx.Apply(Expression));

		/// <summary>
		/// Programming language services property IoC implementation
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion

		/// <summary>
		/// Private initialization token
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter")]
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// Created on first access without synchronization; a race may build duplicate factories,
		/// the last one stored wins.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; altering it orphans data written with the previous
		/// key.
		/// </summary>
		private const long uniqueKey = 639276724022912548L;
		static SfSpreadExpression()
		{
			InitToken = SfLanguageServices.InitToken;
		}
		#region Nested classes and node factory support

		/// <summary>
		/// Nested internal factory class
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfSpreadExpression, Builder>
		{
			protected override SfSpreadExpression CreateErrorNode(ref LocationInfo location)
				=> new SfSpreadExpression(ref location);

			protected override SfSpreadExpression CreateErrorNode(Sequence<PlainAtom> text)
				=> new SfSpreadExpression(text);

			public override Builder CreateBuilder(SfSpreadExpression node)
				=> new Builder(node);
		}

		/// <summary>
		/// Nested Node Serializer class (MEF exported)
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfSpreadExpression>
		{
			/// <summary>
			/// Specific unique key number of the serializer of SfSpreadExpression nodes
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Writer of the children of SfSpreadExpression
			/// </summary>
			protected override void WriteChildren(SfSpreadExpression node
				, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written operator first, then operand; CreateObject reads them in exactly this
				// order.
				ctx.Write(node.DoubleAsterisk);
				ctx.Write(node.Expression);
			}

			/// <summary>
			/// Object constructor of SfSpreadExpression to deserialize nodes
			/// </summary>
			protected override SfSpreadExpression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
				=> new SfSpreadExpression((SfPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
		}

		#endregion
		#region Builder class and logic

		/// <summary>
		/// Builder of SfSpreadExpression nodes
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfSpreadExpression>
		{
			/// <summary>
			/// The operator token is not a builder member: fresh builds let SfEmit supply it,
			/// origin builds keep the origin's token.
			/// </summary>
			Member<SqlExpr> expression;
			public Builder(SfSpreadExpression origin = null) : base(origin)
			{
				// With no origin, Expression stays unset until assigned, and BuildImpl reports it
				// as missing.
				if (origin != null)
				{
					expression.Value = origin.Expression;
				}
			}

			/// <summary>
			/// TypeId, value defining the actual subclass of this component on the current Builder
			/// </summary>
			public override int TypeId => SfConstants.SpreadExpression;

			/// <summary>
			/// Expression member, expression
			/// </summary>
			public SqlExpr Expression
			{
				get => expression.Value;
				set => expression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value)
						, "Expression value can't be null."), this);
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
				=> expression.SetBuilder(builder, this);

			/// <summary>
			/// Member slot, it is activated when building to access the Expression member of a fluent expression state.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
				=> CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.expression);

			protected override SfSpreadExpression BuildImpl()
			{
				// An unset Expression yields null here, and Copy then keeps the origin's operand.
				if (Origin != null)
					return Origin.Copy(expression.GetValue(), CopyTrackerToken);
				try
				{
					// A missing operand surfaces as ArgumentNullException from SfEmit and is
					// rethrown as the builder's missing-member error.
					return SfEmit.Instance.SpreadExpression(expression.GetValue(),
						Comments);
				}
				catch (System.ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
		#endregion
	}
}
