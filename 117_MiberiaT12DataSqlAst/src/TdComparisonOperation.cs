/*
 * Abstract base for comparison nodes in the SQL syntax tree that adds an optional quantifier alias
 * to the left, operator and right members inherited from the evaluation base. Callers copy through
 * the public Copy, which forwards to the abstract CopyComparisonOperation. Each concrete subclass
 * implements that hook, so the copy returns the concrete node type.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Every comparison node reports relational precedence and carries an Alias that may be empty.
	/// </summary>
	public abstract class TdComparisonOperation : TdEvaluationOperation
	{
		/// <summary>
		/// The attribute places Alias after Operator, and TdEql keeps that order in its slots and
		/// its serialized form.
		/// </summary>
		[Compound.After("Operator")]
		public readonly Option<SqlQuantifierAlias> Alias;

		public const String NodeName = "ComparisonOperation";

		/// <summary>
		/// Each subclass implements this to build its own node type; a null argument keeps the
		/// current member value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected abstract TdComparisonOperation
			CopyComparisonOperation(
				SqlExpr left,
				Option<SqlQuantifierAlias>? alias,
				SqlExpr right,
				ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// Gets the precedence of this operator
		/// </summary>
		protected override Precedence Precedence
		{
			// Shared by every comparison subclass, so they all rank as relational operators when
			// precedence is compared.
			get { return Precedence.RelationalAndTypeTesting; }
		}

		/// <summary>
		/// Stores the members without null checks; subclasses check them first, and the trailing
		/// Int32 lets this overload sit beside theirs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdComparisonOperation(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, Int32 __filler)
			: base(left, @operator, right, 0)
		{
			this.Alias = alias;
		}

		[ExcludeFromCodeCoverage]
		protected TdComparisonOperation(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
			: base(ref locationInfo, left, @operator, right)
		{
			this.Alias = alias;
		}

		// Construct an error node for an AST of the given type
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdComparisonOperation(ref LocationInfo locationInfo, Boolean isError)
			: base(ref locationInfo, isError)
		{
		}

		// Construct an error node with the given text
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdComparisonOperation(Sequence<PlainAtom> text) :
			base(text)
		{
		}

		/// <summary>
		/// Builds an error node that has a location but no members, so Alias is left at its
		/// default.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), ExcludeFromCodeCoverage]
		protected TdComparisonOperation(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Wraps a single PlainAtom as the node's content and leaves Alias at its default.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdComparisonOperation(PlainAtom node) :
			base(node)
		{
		}

		/// <summary>
		/// Make a copy of this tree changing what is specified.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdComparisonOperation Copy
			(
				SqlExpr left = null,
				Option<SqlQuantifierAlias>? alias = null,
				SqlExpr right = null,
				ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// Gives every comparison subclass the same copy entry point; with no arguments, the
			// copy has the same members as this node.
			return CopyComparisonOperation(left, alias, right, trackerTokenSource);
		}
	}
}
