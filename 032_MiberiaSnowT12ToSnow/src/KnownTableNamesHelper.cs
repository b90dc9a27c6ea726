using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export(typeof(IKnownTableNamesHelper))]
public class KnownTableNamesHelper : IKnownTableNamesHelper
{
	public void AddKnownTableNamesInFromClause(SqlFromClause? from, T12ToSnowReplacerContext context)
	{
		if (from?.Tables == null)
		{
			return;
		}

		foreach (var element in from.Tables) // collect tables
		{
			SearchTableNamesInFromElement(element, context);
		}
	}

	public void AddKnownTableName(ISqlName? tableName, T12ToSnowReplacerContext context)
	{
		if (tableName == null)
		{
			return;
		}

		context.KnownTableNames.Add(tableName.GetName());
	}

	private static void SearchTableNamesInFromElement(SqlFromElement element, T12ToSnowReplacerContext context)
	{
		var searchState = new SearchState();
		var visitor = new Searcher<SearchState>
		{
			Spec = RSpec<ReplaceState>.New((SqlTableOrQueryFactor tableName, SearchState state) =>
			{
				// A factor without a table or query name falls back to an empty name, which is
				// still recorded unless it matches a CTE name.
				var name = tableName.TableOrQuery?.GetName() ?? string.Empty;
				if (!tableName.HasOptionType<SqlAsCorrelationName>() && !context.CtesNames.Contains(name))
				{
					context.KnownTableNames.Add(name);
				}
			})
		};
		visitor.Execute(element, Traversal.PreOrder, searchState);
	}
}
