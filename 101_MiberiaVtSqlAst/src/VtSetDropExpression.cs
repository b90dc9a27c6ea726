/*
 * Models an ALTER COLUMN action made of a set/drop keyword node followed by an SQL expression, as
 * a compound node with two child slots. Public construction goes through VtEmit, Copy, Replace or
 * the nested Builder. The validating constructors reject null children, and the constructors with
 * a trailing int filler skip that check for serializer and internal use. The serializer writes and
 * reads the children in slot order, and the builder keeps the keyword as an enum value and the
 * expression as a member that may hold a value or a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Vt.Sql.Ast
{
	public class VtSetDropExpression : SqlAlterColumnAction, IVtAst
	{
		/// <summary>
		/// Created on first access to Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Slot 0; GetSlot, the serializer and Replace all treat it as the first child.
		/// </summary>
		public readonly VtSetDropKeyword Keyword;
		/// <summary>
		/// Slot 1, after Keyword.
		/// </summary>
		public readonly SqlExpr Expression;

		public const string NodeName = "SetDropExpression";

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtSetDropExpression, Builder>
		{
			protected override VtSetDropExpression CreateErrorNode(ref LocationInfo location)
			{
				return new VtSetDropExpression(ref location);
			}

			protected override VtSetDropExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtSetDropExpression(text);
			}

			/// <inheritdoc/>
			public override Builder CreateBuilder(VtSetDropExpression node)
			{
				return new Builder(node);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtSetDropExpression>
		{
		
			/// <inheritdoc/>
			public override long Key => uniqueKey;
		
			/// <inheritdoc/>
			protected override void WriteChildren(VtSetDropExpression node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: keyword first, then
				// expression.
				ctx.Write(node.Keyword);
				ctx.Write(node.Expression);
			}
		
			/// <inheritdoc/>
			protected override VtSetDropExpression CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so children read back from storage are not
				// null-checked.
				return new VtSetDropExpression((VtSetDropKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<VtSetDropExpression>
		{
			/// <summary>
			/// Held as the enum value, not a node; BuildImpl and Copy turn it back into a
			/// VtSetDropKeyword through VtEmit.
			/// </summary>
			private SetDropKeyword keyword;
			private BaseBuilder.Member<SqlExpr> expression = new BaseBuilder.Member<SqlExpr>();


			/// <inheritdoc/>
			public Builder(VtSetDropExpression origin = default(VtSetDropExpression)): base(origin)
			{
				if (origin != null)
				{
					// Recovers the enum from the existing keyword node's Kind so a builder over an
					// existing node starts with its values.
					keyword = (SetDropKeyword)origin.Keyword.Kind;
					expression.Value = origin.Expression;
				}
			}

			/// <inheritdoc/>
			public override int TypeId => VtConstants.SetDropExpression;


			/// <summary>Represent the Keyword member of the node's builder.</summary>
			public SetDropKeyword Keyword
			{
				get => keyword;
				set
				{
					_ = Origin;
					keyword = value;
					SetModified();
				}
			}
			/// <summary>Represent the Expression member of the node's builder.</summary>
			public SqlExpr Expression
			{
				get => expression.Value;
				set
				{
					// Null is rejected at once, so a missing expression shows up at the setter and
					// not later in BuildImpl.
					expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this);
				}
			}
			
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				// Exposes the expression member by reference so the slot can be read or replaced
				// through the proxy.
				return CreateMemberProxy(this, static member => ref member.expression);
			}

			/// <inheritdoc/>
			protected override VtSetDropExpression BuildImpl()
			{
				// With an origin, the node is rebuilt by Copy, keeping copy tracking. Without one,
				// the emitter creates a fresh node with the builder's comments, and a null member
				// becomes a missing-member exception.
				if (Origin != null)
				{
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken,
						keyword: keyword,
						expression: expression.GetValue());
				}

				try
				{
					return VtEmit.Instance.SetDropExpression(keyword, expression.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		
		
		
		private const long uniqueKey = 639276723730543465L;

#pragma warning disable CS0169 // allow private field to be unused
		private static readonly Nil InitToken = VtLanguageServices.InitToken;
#pragma warning restore CS0169

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal VtSetDropExpression(VtSetDropKeyword keyword, SqlExpr expression)
			: this(MemberValidation(keyword, expression) ? keyword : null, expression, 0) // Forward to protected constructor
		{ }

		/// <summary>
		/// Throws for the first null child or returns true. The internal constructors call it
		/// inside a ternary so the check runs before the chained constructor, and true always
		/// passes the keyword through unchanged. If both children are null, the exception names
		/// Keyword because it is checked first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(VtSetDropKeyword keyword, SqlExpr expression)
		{
			string argName =
				keyword == null ? "Keyword" :
				expression == null ? "Expression" :
				null;

			if (argName != null) {
				throw new ArgumentNullException(argName, "VtSetDropExpression must not contain null members.");
			}

			return true;
		}

		/// <exclude/>
		/// <param name="__filler">Unused; selects the non-validating constructor.</param>
		[ExcludeFromCodeCoverage]
		protected VtSetDropExpression(VtSetDropKeyword keyword, SqlExpr expression, int __filler)
			: base(0)
		{
			// Reads the static token so VtLanguageServices is initialized whenever this
			// constructor runs.
			_ = InitToken;
			Keyword = keyword;
			Expression = expression;
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal VtSetDropExpression(VtSetDropKeyword keyword, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword, expression) ? keyword : null, expression) // Forward to protected constructor
		{ }
		
		[ExcludeFromCodeCoverage]
		protected VtSetDropExpression(ref LocationInfo locationInfo, VtSetDropKeyword keyword, SqlExpr expression)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			Keyword = keyword;
			Expression = expression;
		}
		
		[ExcludeFromCodeCoverage]
		protected VtSetDropExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal VtSetDropExpression(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal VtSetDropExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected VtSetDropExpression(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.SetDropExpression;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Keyword and slot 1 is Expression; any other index throws, which matches
			// SlotCount of 2.
			if (index == 0)
			{
				return slot.Fill(Keyword);
			}
			if (index == 1)
			{
				return slot.Fill(Expression);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<VtSetDropExpression, Builder> Factory
		{
			get => factory ?? (factory = new NodeFactory());
		}

		/// <returns>A copy of this AST, changing the specified properties.</returns>
		/// <param name="keyword">The new value for the `Keyword´ property.</param>
		/// <param name="expression">The new value for the `Expression´ property.</param>
		[ExcludeFromCodeCoverage]
		public VtSetDropExpression Copy(
			SetDropKeyword? keyword = null,
			SqlExpr expression = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A keyword given as an enum is turned into a new node through VtEmit, otherwise the
			// current Keyword node is reused; a null expression keeps the current one. For
			// example, Copy(expression: e) keeps Keyword and replaces only Expression.
			var copy = VtEmit.Instance.CreateSetDropExpression(
				keyword != null ? VtEmit.Instance.SetDropKeyword(keyword.Value) : Keyword,
				expression ?? Expression);
			// Records the copy against the tracker source, which may be null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from the replacer's result for each child, in slot order.
			return VtEmit.Instance.CreateSetDropExpression(
				keyword: ctx.Apply(Keyword),
				expression: ctx.Apply(Expression));
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance;
	}

}
