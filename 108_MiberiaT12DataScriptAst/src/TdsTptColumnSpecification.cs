/*
 * An immutable syntax-tree node that pairs an optional value expression with a required column
 * name. The internal constructors check the column name and then hand off to the protected ones
 * that store the fields. Deserialization and error recovery use other constructors that skip that
 * check. Copy, Replace and Builder.BuildImpl all create new nodes through TdsEmit instead of
 * changing this one. The child order, Expression first and then ColumnName, is the same in
 * GetSlot, WriteChildren and CreateObject.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptColumnSpecification : TdsCompound, ITptAst
	{
		public const string NodeName = "TptColumnSpecification";

		/// <summary>
		/// Made on the first read of Factory and cached in this field after that.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// This may be an empty Option and is never null-checked, unlike ColumnName.
		/// </summary>
		public readonly Option<TdsTptValueExpressionAs> Expression;
		public readonly TdsExpr ColumnName;
		/// <summary>
		/// This is the value that Serializer.Key returns for this node type.
		/// </summary>
		private const long uniqueKey = 639276723739147682L;

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		static bool MemberValidation(TdsExpr columnName)
		{
			var missingMember = columnName==null?"ColumnName":null;
			if (missingMember!=null)
				throw new ArgumentNullException(missingMember, "TdsTptColumnSpecification must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		internal TdsTptColumnSpecification(Option<TdsTptValueExpressionAs> expression, TdsExpr columnName) : this(MemberValidation(columnName) ? expression : default, columnName, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptColumnSpecification(Option<TdsTptValueExpressionAs> expression, TdsExpr columnName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName) ? expression : default, columnName) { }

		/// <summary>
		/// The unused __filler only sets this overload apart from the validating one. This path
		/// does no null check, so CreateObject can rebuild whatever was serialized.
		/// </summary>
		protected TdsTptColumnSpecification(Option<TdsTptValueExpressionAs> expression, TdsExpr columnName, int __filler)
			: base(__filler)
		{
			this.Expression = expression;
			this.ColumnName = columnName;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecification(ref LocationInfo locationInfo, Option<TdsTptValueExpressionAs> expression, TdsExpr columnName)
			: base(ref locationInfo, false)
		{
			this.Expression = expression;
			this.ColumnName = columnName;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected internal TdsTptColumnSpecification(Sequence<PlainAtom> text) : base(text)
		{

		}


		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected internal TdsTptColumnSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}


		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecification(PlainAtom node) : base(node)
		{

		}


		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override int AstType
		{
			get { return TdsConstants.TptColumnSpecification; }
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return Expression.Fill(ref slot);
			if (index == 1) return slot.Fill(ColumnName);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		public static Factory<TdsTptColumnSpecification, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		public TdsTptColumnSpecification Copy(Option<TdsTptValueExpressionAs>? expression = null, TdsExpr columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTptColumnSpecification(expression.HasValue ? expression.Value : this.Expression, columnName ?? this.ColumnName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptColumnSpecification(ctx.Apply<TdsTptValueExpressionAs>(this.Expression), ctx.Apply<TdsExpr>(this.ColumnName));
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		private class NodeFactory : Factory<TdsTptColumnSpecification, Builder>
		{
			protected override TdsTptColumnSpecification CreateErrorNode(ref LocationInfo location) => new TdsTptColumnSpecification(ref location);
			protected override TdsTptColumnSpecification CreateErrorNode(Sequence<PlainAtom> text) => new TdsTptColumnSpecification(text);
			public override Builder CreateBuilder(TdsTptColumnSpecification node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptColumnSpecification>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: Expression first, then
			/// ColumnName.
			/// </summary>
			protected override void WriteChildren(TdsTptColumnSpecification node, SerializerContext ctx)
			{
				node.Expression.Serialize(ctx);
				ctx.Write<TdsExpr>(node.ColumnName);
			}

			/// <summary>
			/// Uses the non-validating overload, so a null name read back from the data is not
			/// rejected here.
			/// </summary>
			protected override TdsTptColumnSpecification CreateObject(SerializerContext ctx) => new TdsTptColumnSpecification(Option<TdsTptValueExpressionAs>.Read(ctx), (TdsExpr)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		public class Builder : CompoundBuilder<TdsTptColumnSpecification>
		{
			private Member<TdsTptValueExpressionAs> expression;
			private Member<TdsExpr> columnName;

			public Builder(TdsTptColumnSpecification origin = null) : base(origin)
			{
				if (origin != null)
				{
					// An empty origin Expression leaves the member unset rather than storing null.
					if (origin.Expression.HasValue) { this.expression.Value = origin.Expression.Value; }
					this.columnName.Value = origin.ColumnName;
				}
			}

			public override int TypeId { get { return TdsConstants.TptColumnSpecification; } }

			public TdsTptValueExpressionAs Expression
			{
				get { return this.expression.Value; }
				set { this.expression.SetValue(value, this); }
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptValueExpressionAs where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptValueExpressionAs
			{
				expression.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptValueExpressionAs> GetExpressionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.expression);
			}

			public TdsExpr ColumnName
			{
				get { return this.columnName.Value; }
				// Null is rejected here, so a node can only lack a name if the member is never
				// assigned.
				set { this.columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
			}

			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnName);
			}

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
			{
				columnName.SetBuilder(builder, this);
			}

			public MemberProxy<TdsExpr> GetColumnNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.columnName);
			}

			/// <summary>
			/// With an origin, the node goes through Origin.Copy so the copy is tracked with
			/// CopyTrackerToken. Without one, it goes to the TdsEmit factory, which takes the
			/// column name first, the reverse of the constructor order.
			/// </summary>
			protected override TdsTptColumnSpecification BuildImpl()
			{
				if (this.Origin!=null)
				{
					return this.Origin.Copy(Option.New(this.expression.Builder?.Build() ?? this.expression.Value), this.columnName.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TptColumnSpecification(this.columnName.GetValue(), this.expression.Builder?.Build() ?? this.expression.Value);
				}
				catch (ArgumentNullException ex)
				{
					// Turns an ArgumentNullException from the factory into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
