/*
 * Records which qualified column prefixes in a select name volatile tables that the FROM clauses
 * in scope do not declare. It runs only for a select inside a query that has a query context.
 * Collect first gathers the table and correlation names visible to the select: its own FROM
 * clause, plus those of enclosing selects, DELETE and UPDATE statements among the context's
 * parents. It then walks the select body post-order. For each qualified name whose prefix is not
 * in that set, it asks TdVolatileTableNameHelper for a Snowflake name and adds any non-null result
 * to the query context's implicit volatile table names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

public static class TdImplicitVolatileFromReferenceCollector
{
    public static void Collect(SqlSelectBody selectBody, T12ToSnowReplacerContext context)
    {
        // The result is stored through GetQueryContext(), so collection runs only within a query
        // that has a context.
        if (!context.IsWithinQueryWithContext())
        {
            return;
        }

        var explicitReferences = GetExplicitReferences(selectBody.FromClause);
        AddEnclosingReferences(context, explicitReferences);

        var state = new SearchState();
        var searcher = new Searcher<SearchState>
        {
            Spec = RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SearchState>((name, state) =>
            {
                // Skips a qualified name that sits under a subquery or inside another qualified
                // name, so only outermost names at this select's own level are checked.
                if (IsNestedReference(state))
                {
                    return;
                }

                var leftName = name.Left?.GetName(NameFormat.None);
                // A prefix that matches a declared table name in either form, or a correlation
                // name, counts as an explicit reference and is not looked up as a volatile table.
                if (leftName == null || explicitReferences.Contains(leftName))
                {
                    return;
                }

                var snowflakeName = TdVolatileTableNameHelper.GetSnowflakeName(leftName, context);
                if (snowflakeName != null)
                {
                    context.GetQueryContext().ImplicitVolatileTableNames.Add(snowflakeName);
                }
            }),
        };
        // Parent tracking must be enabled before Execute, because IsNestedReference reads the
        // parents recorded in this state.
        state.EnableParentTracking();
        searcher.Execute(selectBody, Traversal.PostOrder, state);
    }

    private static ISet<string> GetExplicitReferences(SqlFromClause fromClause)
    {
        // The comparer ignores case, so a prefix written in a different case still counts as
        // declared.
        var references = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        AddFromReferences(fromClause, references);
        return references;
    }

    private static void AddEnclosingReferences(T12ToSnowReplacerContext context, ISet<string> references)
    {
        // A select body met right after a derived table factor in the parent sequence contributes
        // nothing, and the flag then resets, so only that one select body is skipped; DELETE and
        // UPDATE targets are added wherever they appear.
        var passedDerivedTable = false;
        foreach (var parent in context.GetParents())
        {
            switch (parent)
            {
                case SqlDerivedTableFactor:
                    passedDerivedTable = true;
                    break;
                case SqlSelectBody selectBody:
                    if (!passedDerivedTable)
                    {
                        AddFromReferences(selectBody.FromClause, references);
                    }
                    passedDerivedTable = false;
                    break;
                case SqlDelete delete:
                    AddNameReferences(delete.GetTableName(), references);
                    AddFromReferences(delete.GetFromClause(), references);
                    break;
                case SqlUpdateStatement update:
                    AddUpdateReferences(update, references);
                    break;
            }
        }
    }

    private static void AddUpdateReferences(SqlUpdateStatement update, ISet<string> references)
    {
        foreach (var target in update.TargetTable)
        {
            if (target is SqlUpdateTargetName targetName)
            {
                AddNameReferences(targetName.GetName(), references);
                AddNameReferences(targetName.GetTableAlias(), references);
            }
        }

        foreach (var option in update.UpdateOptions)
        {
            if (option is SqlUpdateFromOption fromOption)
            {
                AddFromReferences(fromOption.FromClause, references);
            }
        }

        // A Teradata UPDATE can carry its own FROM node, which is collected in addition to the
        // generic FROM options.
        if (update is TdUpdateStatement tdUpdate && tdUpdate.FromNode is { HasValue: true })
        {
            AddFromReferences(tdUpdate.FromNode.Value, references);
        }
    }

    private static void AddFromReferences(SqlFromClause fromClause, ISet<string> references)
    {
        foreach (var factor in TdFromClauseTableEnumerator.GetTables(fromClause))
        {
            AddNameReferences(factor.TableOrQuery, references);
            if (factor.HasOptionType<SqlAsCorrelationName>())
            {
                var correlationName = factor.GetOption<SqlAsCorrelationName>().CorrelationName.Value;
                // The correlation name may be empty even when the option exists, in which case no
                // alias is added.
                if (correlationName != null)
                {
                    references.Add(correlationName.GetName(NameFormat.None));
                }
            }
        }
    }

    private static void AddNameReferences(ISqlName? name, ISet<string> references)
    {
        if (name == null)
        {
            return;
        }

        // Both the plain form and the bracket-free form are stored, so a prefix written in either
        // spelling matches.
        references.Add(name.GetName(NameFormat.None));
        references.Add(name.GetName(NameFormat.NoBrackets));
    }

    /// <summary>
    /// Returns true at the first subquery or qualified-name expression among the tracked parents,
    /// and false when there is none.
    /// </summary>
    private static bool IsNestedReference(SearchState state)
    {
        foreach (var parent in state.GetParents())
        {
            if (parent is SqlSubQuery or SqlQualifiedNameExpr)
            {
                return true;
            }
        }

        return false;
    }
}
