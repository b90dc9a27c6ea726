/*
 * Represents a SORT BY select-body clause as two keyword tokens followed by a comma-separated
 * sequence of order-by values.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast;

[General(isInstantiable = true, wasSerialized = true, wasDeserialized = true, wasCopied = true)]
[CategoryAttribute("DDL Content")]
[GrammarElement("SORT_BY")]
public partial class HvSortBy : SqlSelectBodyClause, IHvAst, ISqlWindowOrdering
{
	public readonly HvKeyword Sort;
	public readonly SqlKeyword By;

	public readonly Sequence<SqlOrderByValue, SqlComma> Columns;

	public const String NodeName = "SortBy";

	/// <summary>
	/// Satisfies the window-ordering interface by returning the same Columns sequence, so sort
	/// criteria are read like any other ordering.
	/// </summary>
	public Sequence<SqlOrderByValue, SqlComma> GetOrderingCriteria()
	{
		return Columns;
	}
}
