/*
 * Defines an immutable syntax-tree node made of an assignment clause followed by a comma-separated
 * sequence of expressions. The clause is a Choice that holds either a keyword or an operator.
 * Through its interfaces the node can serve as a routine characteristic, a DDL option and an
 * order-sensitive option. Validating internal constructors guard normal creation, while the
 * serializer rebuilds through a non-validating overload. The nested Builder produces nodes through
 * PgEmit.Instance, either by copying an origin node or by creating a fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
	public class PgAssignmentExpression : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption
	{
		public readonly Choice<SqlKeyword, SqlOperator> AssignmentClause;
		public readonly Sequence<SqlExpr, SqlComma> Expression;
		public const string NodeName = "AssignmentExpression";
		/// <summary>
		/// Every constructor reads this field and discards the value. The field is set from
		/// PgLanguageServices.InitToken when this class is initialized.
		/// </summary>
		private static readonly Nil InitToken = PgLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723732011663L;

		/// <summary>
		/// A Choice counts as missing when its Value is null. The clause is checked before the
		/// expression, so only the first missing child is named in the exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlKeyword, SqlOperator> assignmentClause, Sequence<SqlExpr, SqlComma> expression)
		{
			var invalidMember =
				assignmentClause.Value == null ? "AssignmentClause" :
				expression == null ? "Expression" :
				null;
			if (invalidMember != null)
			{
				throw new System.ArgumentNullException(invalidMember, "PgAssignmentExpression must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Validation runs in the constructor initializer and, on success, hands the clause through
		/// unchanged. The second overload does the same and also records a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAssignmentExpression(Choice<SqlKeyword, SqlOperator> assignmentClause, Sequence<SqlExpr, SqlComma> expression) : this(MemberValidation(assignmentClause, expression) ? assignmentClause : default, expression, 0) { }

		[ExcludeFromCodeCoverage]
		internal PgAssignmentExpression(Choice<SqlKeyword, SqlOperator> assignmentClause, Sequence<SqlExpr, SqlComma> expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assignmentClause, expression) ? assignmentClause : default, expression) { }

		/// <summary>
		/// The unused __filler argument only separates this non-validating overload from the
		/// validating one, which takes the same node parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAssignmentExpression(Choice<SqlKeyword, SqlOperator> assignmentClause, Sequence<SqlExpr, SqlComma> expression, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.AssignmentClause = assignmentClause;
			this.Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		protected PgAssignmentExpression(ref LocationInfo locationInfo, Choice<SqlKeyword, SqlOperator> assignmentClause, Sequence<SqlExpr, SqlComma> expression)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.AssignmentClause = assignmentClause;
			this.Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		protected PgAssignmentExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal PgAssignmentExpression(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal PgAssignmentExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgAssignmentExpression(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.AssignmentExpression; }
		}

		/// <summary>
		/// Choice and Sequence fill the slot themselves. Index 0 is the clause and index 1 the
		/// expression list, so SlotCount must stay equal to the number of indices handled here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return AssignmentClause.Fill(ref slot);
			if (index == 1) return Expression.Fill(ref slot);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static new Factory<PgAssignmentExpression, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A default Choice argument (Kind 0) and a null sequence both mean "keep the current
		/// child". For example, Copy(expression: newList) keeps AssignmentClause and replaces only
		/// the expressions.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgAssignmentExpression Copy(Choice<SqlKeyword, SqlOperator> assignmentClause = default, Sequence<SqlExpr, SqlComma> expression = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = PgEmit.Instance.CreateAssignmentExpression(assignmentClause.Kind == 0 ? AssignmentClause : assignmentClause, expression ?? Expression);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Both children go through the replacer context, and the emitter builds the replacement
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateAssignmentExpression(ctx.Apply(AssignmentClause), ctx.Apply(Expression));
		}

		/// <summary>
		/// Ties this node to the Pg language services singleton.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgAssignmentExpression, Builder>
		{
			protected override PgAssignmentExpression CreateErrorNode(ref LocationInfo location)
			{
				return new PgAssignmentExpression(ref location);
			}

			protected override PgAssignmentExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAssignmentExpression(text);
			}

			public override Builder CreateBuilder(PgAssignmentExpression node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAssignmentExpression>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Choice and Sequence serialize themselves, and CreateObject must read them back in
			/// this same order.
			/// </summary>
			protected override void WriteChildren(PgAssignmentExpression node, SerializerContext ctx)
			{
				node.AssignmentClause.Serialize(ctx);
				node.Expression.Serialize(ctx);
			}

			/// <summary>
			/// Builds through the filler constructor, so no null check takes place while reading.
			/// </summary>
			protected override PgAssignmentExpression CreateObject(SerializerContext ctx)
			{
				var assignmentClause = Choice<SqlKeyword, SqlOperator>.Read(ctx);
				var expression = Sequence<SqlExpr, SqlComma>.Read(ctx);
				return new PgAssignmentExpression(assignmentClause, expression, 0);
			}
		}

		/// <summary>
		/// Holds each child either as a plain value or as a lazily created sub-builder. Assigning a
		/// value discards that child's sub-builder, so the next build uses the assigned value
		/// instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgAssignmentExpression>
		{
			private Choice<SqlKeyword, SqlOperator> assignmentClause;
			private ChoiceBuilder<SqlKeyword, SqlOperator> assignmentClauseBuilder;
			private Sequence<SqlExpr, SqlComma> expression;
			private SequenceBuilder<SqlExpr, SqlComma> expressionBuilder;

			public Builder(PgAssignmentExpression origin = default) : base(origin)
			{
				if (origin != default)
				{
					this.assignmentClause = origin.AssignmentClause;
					this.expression = origin.Expression;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.AssignmentExpression; }
			}

			/// <summary>
			/// Created on first access from the current clause and cached until AssignmentClause is
			/// assigned again.
			/// </summary>
			public ChoiceBuilder<SqlKeyword, SqlOperator> AssignmentClauseBuilder
			{
				get
				{
					return assignmentClauseBuilder ?? (assignmentClauseBuilder = CreateChoiceBuilder(assignmentClause));
				}
			}

			public Choice<SqlKeyword, SqlOperator> AssignmentClause
			{
				get
				{
					return assignmentClause;
				}
				// The null check applies only when there is no origin node. When an origin exists,
				// the value is stored as given.
				set
				{
					if (Origin == null && value.Value == null)
						throw new System.ArgumentNullException(nameof(value), "AssignmentClause value can't be null.");
					this.assignmentClause = value;
					SetModified();
					this.assignmentClauseBuilder = null;
				}
			}

			public SequenceBuilder<SqlExpr, SqlComma> ExpressionBuilder
			{
				get
				{
					return expressionBuilder ?? (expressionBuilder = CreateSequenceBuilder(expression));
				}
			}

			public Sequence<SqlExpr, SqlComma> Expression
			{
				get
				{
					return expression;
				}
				// Accepts null without a check and drops any pending expression sub-builder.
				set
				{
					this.expression = value;
					SetModified();
					this.expressionBuilder = null;
				}
			}

			/// <summary>
			/// A pending clause builder is built and its result is written back into
			/// assignmentClause; an expression builder's result is used but not stored. With an
			/// origin, the values go through Copy and its keep-current defaults. Otherwise
			/// PgEmit.Instance.AssignmentExpression creates the node, and an ArgumentNullException
			/// is turned into a missing-member exception.
			/// </summary>
			protected override PgAssignmentExpression BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.assignmentClauseBuilder != null ? (this.assignmentClause = this.assignmentClauseBuilder.Build()) : assignmentClause, this.expressionBuilder?.Build() ?? expression, CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.AssignmentExpression(this.assignmentClauseBuilder != null ? (this.assignmentClause = this.assignmentClauseBuilder.Build()) : assignmentClause, this.expressionBuilder?.Build() ?? expression);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
