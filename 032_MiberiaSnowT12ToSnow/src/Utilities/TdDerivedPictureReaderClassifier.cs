using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Classifies the derived (correlation) columns of a query whose picture-formatted values are
/// only read by numeric or text consumers.
/// </summary>
/// <remarks>
/// <para>
/// A derived column carrying a numeric picture cast is decorated through
/// <see cref="TdDecorations.SetDerivedPictureRenderedByReaders"/> when every reference to it in
/// the outer query is a numeric reader or a text reader; the text readers additionally get the
/// picture format through <see cref="TdDecorations.SetDerivedPictureReaderFormat"/>.
/// </para>
/// <para>
/// Declined: queries with star columns, derived tables without a correlation name or with a
/// column name list, ambiguous unqualified references, and references inside nested queries.
/// </para>
/// </remarks>
public static class TdDerivedPictureReaderClassifier
{
	/// <summary>
	/// Decorates the qualifying derived columns of <paramref name="body"/> on <paramref name="instance"/>.
	/// </summary>
	public static void Decorate(SqlSelectBody body, IDecorable instance)
	{
		var fromElements = body.FromClause?.Tables;

		if (fromElements == null)
		{
			return;
		}

		// A star column could read the derived column without a name reference, so the whole query
		// is declined.
		if (HasStarColumn(body))
		{
			return;
		}

		var derivedTables = new List<(string Alias, SqlSelectBody Body)>();

		foreach (var element in fromElements)
		{
			CollectDerivedTables(element, derivedTables);
		}

		if (derivedTables.Count == 0)
		{
			return;
		}

		// Aliases of the outer select list; an unqualified name matching one could refer to it
		// rather than the derived column.
		var querySecondRangeAliases = TdSelectBodyReaderWalker.AliasNames(body);

		foreach (var (correlationName, innerBody) in derivedTables)
		{
			foreach (var expr in innerBody.Columns)
			{
				// Columns already referenced by the query elsewhere, or unaliased, are left alone.
				if (expr is not SqlExprAlias columnAlias ||
					TdDecorations.IsProjectedColumnReferencedByQuery(columnAlias, instance))
				{
					continue;
				}

				var piCast = TdPictureProjectionReferenceInliner.PictureCast(columnAlias);

				if (piCast == null)
				{
					continue;
				}

				var format = CastSpecificationUtils.ObtainCastFormat(piCast);
				var aliasName = TdIdentifierComparer.Canonicalize(columnAlias.GetAliasName());

				// An empty canonical alias or a format that does not parse as a numeric picture
				// cannot be rewritten, so the column is skipped.
				if (aliasName.Length == 0 || TdNumericPicture.Parse(format) == null)
				{
					continue;
				}

				// Computed once per column and passed into the walk, so every unqualified
				// reference is judged by the same uniqueness rule.
				var unqualifiedIsUnique = !querySecondRangeAliases.Contains(aliasName) &&
					CountDefiningTables(derivedTables, aliasName) == 1;

				var readers = new List<SqlExprName>();
				var textReaders = new List<SqlExprName>();

				var walked = TdSelectBodyReaderWalker.TryWalk(
					body,
					(node, ancestors) => Classify(
						node, ancestors, correlationName, aliasName,
						unqualifiedIsUnique, readers, textReaders));

				// Every reference must be a numeric or text reader, and at least one must exist.
				if (!walked || readers.Count == 0)
				{
					// A failed walk means some reference declined; with no readers at all there is
					// nothing to decorate.
					continue;
				}

				// The column is marked only after every reference has been classified, so a single
				// declining reference leaves the column and its text readers undecorated.
				TdDecorations.SetDerivedPictureRenderedByReaders(columnAlias, instance);

				// Text readers are also in the readers list; only these get the format, since
				// numeric readers use the value directly.
				foreach (var consumerName in textReaders)
				{
					TdDecorations.SetDerivedPictureReaderFormat(consumerName, instance, format);
				}
			}
		}
	}

	private static bool HasStarColumn(SqlSelectBody body)
	{
		foreach (var expr in body.Columns)
		{
			if (expr is ISqlSelectAllColumns { HasAsterisk: true })
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Collects the derived tables of <paramref name="element"/> with their correlation names,
	/// descending into joined and parenthesized joined tables.
	/// </summary>
	private static void CollectDerivedTables(SqlFromElement element, List<(string Alias, SqlSelectBody Body)> derivedTables)
	{
		switch (element)
		{
			case SqlJoinedTable { Join: var join } joined:
				CollectDerivedTables(joined.TableReference, derivedTables);

				if (join?.TableReference2 is { HasValue: true } second)
				{
					CollectDerivedTables(second.Value, derivedTables);
				}

				break;
			case SqlParenthesizedJoinedTable parenthesized:
				CollectDerivedTables(parenthesized.Element, derivedTables);
				break;
			// Derived tables without a correlation name or with a column name list are not
			// collected, so their columns are never decorated.
			case SqlDerivedTableFactor
			{
				DerivedTable: SqlSubQuery { QueryExpression: SqlSelect { SelectBody: var innerBody } },
			} factor when factor.HasOptionType<SqlAsCorrelationName>() && !factor.HasOptionType<SqlColumnNameList>():
				var correlationName = factor.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName();

				derivedTables.Add((TdIdentifierComparer.Canonicalize(correlationName), innerBody));
				break;
		}
	}

	private static int CountDefiningTables(List<(string Alias, SqlSelectBody Body)> derivedTables, string aliasName)
	{
		var count = 0;

		foreach (var (_, innerBody) in derivedTables)
		{
			if (TdSelectBodyReaderWalker.AliasNames(innerBody).Contains(aliasName))
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// Classifies one reference of the derived column: a reader (recorded into
	/// <paramref name="readers"/>) or a text reader (recorded also into
	/// <paramref name="textReaders"/>); any other reference declines.
	/// </summary>
	private static bool? Classify(
		Compound node,
		List<Compound> ancestors,
		string correlationName,
		string aliasName,
		bool unqualifiedIsUnique,
		List<SqlExprName> readers,
		List<SqlExprName> textReaders)
	{
		// A derived table factor returns true without recording anything, so the walk goes on past
		// it; its inner body is not a reference to classify.
		if (node is SqlDerivedTableFactor)
		{
			return true;
		}

		// Nodes that are not names, or name some other column, return null: they neither count as
		// readers nor decline the column.
		if (node is not SqlExprName reference ||
			!NamesColumn(reference, ancestors, correlationName, aliasName, out var isQualified))
		{
			return null;
		}

		// An unqualified reference counts only when no outer alias and exactly one derived table
		// define that name; otherwise the column is declined.
		if (!isQualified && !unqualifiedIsUnique)
		{
			return false;
		}

		// References inside nested queries are declined.
		if (IsUnderNestedQuery(ancestors))
		{
			return false;
		}

		var consumerIndex = TdPictureProjectionReferenceInliner.NearestMeaningfulIndex(
			ancestors, ancestors.Count - 1);

		// A text reader is recorded in both lists; a consumer that is neither a text nor a numeric
		// reader declines.
		if (IsTextReader(ancestors, consumerIndex))
		{
			textReaders.Add(reference);
		}
		else if (!TdPictureProjectionReferenceInliner.IsNumericReader(ancestors, consumerIndex))
		{
			return false;
		}

		readers.Add(reference);

		return true;
	}

	private static bool NamesColumn(
		SqlExprName reference,
		List<Compound> ancestors,
		string correlationName,
		string aliasName,
		out bool isQualified)
	{
		isQualified = false;

		switch (reference)
		{
			case SqlQualifiedNameExpr { Left: SqlSingleNameExpr qualifier, Right: SqlSingleNameExpr column }:
				isQualified = true;

				return TdPictureProjectionReferenceInliner.NameIs(qualifier, correlationName) &&
					TdPictureProjectionReferenceInliner.NameIs(column, aliasName);
			case SqlQualifiedNameExpr:
				// Longer qualification chains are not handled.
				return false;
			// A single name whose parent is a qualified name is one half of that qualified name,
			// which the qualified case already handles, so it is not matched twice.
			case SqlSingleNameExpr single when ancestors.Count == 0 ||
				ancestors[ancestors.Count - 1] is not SqlQualifiedNameExpr:
				return TdPictureProjectionReferenceInliner.NameIs(single, aliasName);
		}

		return false;
	}

	private static bool IsUnderNestedQuery(List<Compound> ancestors)
	{
		foreach (var ancestor in ancestors)
		{
			if (ancestor is SqlSelectBody || ancestor is ISqlQuery)
			{
				return true;
			}
		}

		return false;
	}

	private static bool IsTextReader(List<Compound> ancestors, int consumerIndex)
	{
		// A negative index means no meaningful consumer was found, which is not a text reader.
		if (consumerIndex < 0)
		{
			return false;
		}

		var consumer = ancestors[consumerIndex];

		return consumer is SqlConcatenation or TdConcatenation ||
			(consumer is SqlTrimFunction trim && TdFormatCastConsumer.IsBlankTrim(trim));
	}
}
