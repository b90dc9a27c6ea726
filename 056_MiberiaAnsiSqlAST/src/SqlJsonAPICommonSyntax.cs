/*
 * Defines the immutable AST node for the shared part of SQL/JSON API calls: a required context
 * item followed by an optional comma, path specification, AS table path name and passing clause.
 * The internal constructors check that the context item is non-null and then delegate to protected
 * constructors that only assign fields. Other constructors build error or text-only nodes whose
 * members stay unset. Traversal sees the five members as indexed slots in declaration order, and
 * Copy and Replace build a new node through the shared emitter rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
namespace Miberia.AnsiSql.AST
{
	public partial class SqlJsonAPICommonSyntax : SqlCompound
	{
		public readonly SqlJsonValueExpression ContextItem;
		public readonly Option<SqlComma> Comma;
		public readonly Option<SqlLiteralExpr> JsonPathSpecification;
		public readonly Option<SqlAsClause> AsJsonTablePathName;
		public readonly Option<SqlJsonPassingClause> PassingClause;

		public const string NodeName = "JsonAPICommonSyntax";

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the serialization key by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723485973859L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes the
		/// context item through unchanged once it is known to be non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlJsonAPICommonSyntax(SqlJsonValueExpression contextItem, Option<SqlComma> comma, Option<SqlLiteralExpr> jsonPathSpecification, Option<SqlAsClause> asJsonTablePathName, Option<SqlJsonPassingClause> passingClause) : this(MemberValidation(contextItem) ? contextItem : null, comma, jsonPathSpecification, asJsonTablePathName, passingClause, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlJsonValueExpression contextItem)
		{
			// Only the context item is checked; the other members are Option values, so their
			// absence is not an error.
			string paramName = ((contextItem == null) ? "ContextItem" : null);
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "SqlJsonAPICommonSyntax must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter is never read; it only tells this non-validating overload apart from
		/// the validating one with the same member list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlJsonAPICommonSyntax(SqlJsonValueExpression contextItem, Option<SqlComma> comma, Option<SqlLiteralExpr> jsonPathSpecification, Option<SqlAsClause> asJsonTablePathName, Option<SqlJsonPassingClause> passingClause, int __filler) : base(0)
		{
			ContextItem = contextItem;
			Comma = comma;
			JsonPathSpecification = jsonPathSpecification;
			AsJsonTablePathName = asJsonTablePathName;
			PassingClause = passingClause;
		}

		[ExcludeFromCodeCoverage]
		internal SqlJsonAPICommonSyntax(SqlJsonValueExpression contextItem, Option<SqlComma> comma, Option<SqlLiteralExpr> jsonPathSpecification, Option<SqlAsClause> asJsonTablePathName, Option<SqlJsonPassingClause> passingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(contextItem) ? contextItem : null, comma, jsonPathSpecification, asJsonTablePathName, passingClause)
		{
		}

		/// <summary>
		/// Same as the validating location overload, but assigns the fields without checking the
		/// context item.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlJsonAPICommonSyntax(ref LocationInfo locationInfo, SqlJsonValueExpression contextItem, Option<SqlComma> comma, Option<SqlLiteralExpr> jsonPathSpecification, Option<SqlAsClause> asJsonTablePathName, Option<SqlJsonPassingClause> passingClause) : base(ref locationInfo, false)
		{
			ContextItem = contextItem;
			Comma = comma;
			JsonPathSpecification = jsonPathSpecification;
			AsJsonTablePathName = asJsonTablePathName;
			PassingClause = passingClause;
		}

		/// <summary>
		/// The members stay at their defaults, since only the location and the isError flag go to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlJsonAPICommonSyntax(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlJsonAPICommonSyntax(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location by passing isError as true; this is the form
		/// NodeFactory.CreateErrorNode uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlJsonAPICommonSyntax(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlJsonAPICommonSyntax(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.JsonAPICommonSyntax;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow declaration order and must stay in step with SlotCount. The
			// optional members fill the slot through their Option's Fill.
			switch (index)
			{
			case 0:
				return slot.Fill(ContextItem);
			case 1:
				return Comma.Fill(ref slot);
			case 2:
				return JsonPathSpecification.Fill(ref slot);
			case 3:
				return AsJsonTablePathName.Fill(ref slot);
			case 4:
				return PassingClause.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases GetSlot handles, indices 0 through 4.
				return 5;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlJsonAPICommonSyntax, Builder> Factory
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public SqlJsonAPICommonSyntax Copy(SqlJsonValueExpression contextItem = null, bool? comma = null, Option<SqlLiteralExpr>? jsonPathSpecification = null, Option<SqlAsClause>? asJsonTablePathName = null, Option<SqlJsonPassingClause>? passingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument keeps the current member, except comma, which is a flag. Null
			// keeps Comma, true creates a fresh comma token with default comments, and false gives
			// an empty Option. For example, Copy(comma: false) yields the same members without the
			// comma.
			SqlJsonAPICommonSyntax sqlJsonAPICommonSyntax = SqlEmit.Instance.CreateJsonAPICommonSyntax(contextItem ?? ContextItem, comma.HasValue ? (comma.Value ? (Option<SqlComma>)SqlEmit.Instance.Comma(default(Comments)) : (Option<SqlComma>)Option.Empty) : Comma, jsonPathSpecification ?? JsonPathSpecification, asJsonTablePathName ?? AsJsonTablePathName, passingClause ?? PassingClause);
			// Records the new node as a copy of this one, passing along the given token source,
			// which may be null.
			TrackCopy(sqlJsonAPICommonSyntax, trackerTokenSource);
			return sqlJsonAPICommonSyntax;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every member, including the absent optional ones, and emits
			// a new node.
			return SqlEmit.Instance.CreateJsonAPICommonSyntax(ctx.Apply(ContextItem), ctx.Apply(Comma), ctx.Apply(JsonPathSpecification), ctx.Apply(AsJsonTablePathName), ctx.Apply(PassingClause));
		}
	}
}
