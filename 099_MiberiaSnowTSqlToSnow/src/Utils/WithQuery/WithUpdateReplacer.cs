/*
 * Rewrites an UPDATE under a WITH clause so that each read of a common table expression becomes an
 * inline derived table. The derived table repeats the CTE definitions up to and including the one
 * read. ReadCteReferences swaps the CTE reads found by a tree search. GetUpdateOptions rebuilds
 * the FROM and WHERE options: it drops the update target from FROM, or rewrites the WHERE
 * condition and appends a derived table when FROM reads no CTE. Every CTE lookup goes through
 * IndexOfCte with one shared identifier comparer.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

[Export("Replacer", typeof(IWithUpdateHelper))]
public class WithUpdateReplacer : WithUpdateTransformerHelper
{
    /// <summary>
    /// Shared by IndexOfCte and RemoveUpdateTargetFromFromClause, so CTE lookup and target removal
    /// match names the same way.
    /// </summary>
    private static readonly IdentifierNameComparer IdentifierComparer = new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance);

    protected override Dictionary<CommentPos, List<IComment>> CutComments(ref SqlWithCte withQuery)
    {
        // Comments are detached from the whole WITH node, and the returned map is keyed by comment
        // position.
        return CommentUtils.CutNodeComments(ref withQuery, EmbeddedCommentsBehavior.SwapTrivia, false);
    }

    protected override SqlUpdateStatement ReadCteReferences(
        Sequence<SqlWithElement, SqlComma> ctes,
        SqlUpdateStatement updateStatement)
    {
        // The searcher visits every table factor in the statement and replaces it with whatever
        // the callback returns.
        ReplaceSearcher<ReplacerVisitor<IAstDelegate<ReplaceState>, ReplaceState>, ReplaceState> updateLocator =
                new ReplaceSearcher<ReplacerVisitor<IAstDelegate<ReplaceState>, ReplaceState>, ReplaceState>
                {
                    Spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableFactor>(
                        (factor) =>
                        {
                            // The factor's table name is looked up among the CTEs; a name matching
                            // no CTE gives -1.
                            int cteIndex = IndexOfCte(ctes, factor.TableOrQuery);
                            if (cteIndex < 0)
                            {
                                // Do not replace
                                return factor;
                            }

                            // The factor's own alias is kept, or the CTE name becomes the alias,
                            // so column references in SET and WHERE still resolve against the
                            // derived table.
                            return CreateCteDerivedTable(ctes, cteIndex, GetCorrelationName(factor));
                        })
                };
        SqlUpdateStatement result = updateStatement;
        // Execute takes the statement by reference and replaces it in place, so the copy in result
        // is what gets returned.
        updateLocator.Execute(ref result);
        return result;
    }

    protected override List<SqlUpdateOption > GetUpdateOptions(
        SqlWithCte withQuery,
        SqlUpdateStatement updateStatement,
        bool isFirstCase,
        SqlName targetName = null,
        SqlAsCorrelationName asCorrelationName = null)
    {
        Sequence<SqlWithElement, SqlComma> ctes = withQuery.CTEs;
        List<SqlUpdateOption > options = updateStatement.UpdateOptions.ToList();
        SqlTableOrQueryFactor firstCteReadInFrom = GetFirstCteReadInFrom(withQuery);
        SqlAsCorrelationName updatedCorrelationName = null;
        // Defaults to the last CTE, which is the one read when nothing else picks an index.
        int updatedCteIndex = ctes.Count - 1;
        if (firstCteReadInFrom != null)
        {
            updatedCorrelationName = GetCorrelationName(firstCteReadInFrom);
        }

        if (isFirstCase)
        {
            // Remove correlation name from the UPDATE FROM CLAUSE
            options = RemoveUpdateTargetFromFromClause(options, targetName, asCorrelationName);
        }
        else
        {
            // The update target is taken as the CTE only when FROM reads no CTE, because a CTE
            // read in FROM was already replaced by ReadCteReferences.
            if (firstCteReadInFrom == null && TryGetUpdatedCte(ctes, updateStatement, out int updateCteIndex, out SqlAsCorrelationName updateCorrelationName))
            {
                updatedCteIndex = updateCteIndex;
                // A missing alias from TryGetUpdatedCte keeps the alias found earlier, which is
                // null here because FROM read no CTE.
                updatedCorrelationName = updateCorrelationName ?? updatedCorrelationName;
            }

            options = ReplaceWhereOption(options, GetWhereClause(options, asCorrelationName, updatedCorrelationName));
        }

        // Outside the first case this is always true; in the first case it is true only when some
        // WITH element is not a plain common table expression.
        bool hasCteRecursive = !isFirstCase || ctes.Any((element) => element is not SqlCommonTableExpression);
        if (firstCteReadInFrom == null && hasCteRecursive)
        {
            // A derived table is added only when FROM does not already read a CTE, so the same CTE
            // is not added twice.
            options = AddToFromClause(options, CreateCteDerivedTable(ctes, updatedCteIndex, updatedCorrelationName));
        }

        return options;
    }

    private bool TryGetUpdatedCte(
        Sequence<SqlWithElement, SqlComma> ctes,
        SqlUpdateStatement updateStatement,
        out int index,
        out SqlAsCorrelationName correlationName)
    {
        index = -1;
        correlationName = null;

        // Only a plain name target qualifies; any other target shape leaves index -1 and a null
        // alias.
        if (updateStatement.TargetTable.First is not SqlUpdateTargetName { NameTarget: SqlName name })
        {
            return false;
        }

        index = IndexOfCte(ctes, name);
        if (index < 0)
        {
            return false;
        }

        // The statement's alias wins; without one the CTE name itself becomes the alias. A fresh
        // alias node is built in both cases.
        correlationName = updateStatement.AsCorrelationName is { } alias
            ? Sql.AsCorrelationName(true, alias.CorrelationName.Value)
            : Sql.AsCorrelationName(true, name);
        return true;
    }

    protected override SqlName GetTargetName(SqlUpdateStatement updateStatement, out SqlAsCorrelationName asCorrelationName)
    {
        // The cast requires the first target to be a name target; any other kind throws
        // InvalidCastException.
        SqlUpdateTargetName updateTargetName = (SqlUpdateTargetName) updateStatement.TargetTable.First;
        asCorrelationName = updateStatement.AsCorrelationName;
        return updateTargetName.NameTarget;
    }

    protected override SqlUpdateWhereOption GetWhereClause(
        List<SqlUpdateOption> options,
        SqlAsCorrelationName correlationNameFromTable = null,
        SqlAsCorrelationName correlationNameFromCte = null)
    {
        // Only the first WHERE option is used, and its condition is rebuilt with the table and CTE
        // aliases.
        foreach (SqlUpdateOption option in options)
        {
            if (option is SqlUpdateWhereOption sqlUpdateWhereOption)
            {
                return GetNewUpdateWhereOption(sqlUpdateWhereOption.WhereClause.Condition, correlationNameFromTable, correlationNameFromCte);
            }
        }

        return null;
    }

    private static int IndexOfCte(Sequence<SqlWithElement, SqlComma> ctes, SqlName name)
    {
        string searchedName = name.GetName();
        int index = 0;
        // The index counts every WITH element, matching or not, so it can be used directly with
        // ctes[index] and Take. For example, [A, B], searching B gives 1.
        foreach (SqlWithElement cte in ctes)
        {
            // Only common table expressions are compared; other WITH elements are skipped but
            // still counted.
            if (cte is SqlCommonTableExpression commonTableExpression
                && IdentifierComparer.Equals(commonTableExpression.QueryName.GetName(), searchedName))
            {
                return index;
            }

            index++;
        }

        return -1;
    }

    private SqlAsCorrelationName GetCorrelationName(SqlTableOrQueryFactor factor)
    {
        return factor.GetOption<SqlAsCorrelationName>()
            ?? Sql.AsCorrelationName(true, factor.TableOrQuery);
    }

    private SqlTableOrQueryFactor GetFirstCteReadInFrom(SqlWithCte withQuery)
    {
        if (withQuery.Statement is not SqlUpdateStatement updateStatement)
        {
            return null;
        }

        List<SqlUpdateOption> updateOptions = updateStatement.UpdateOptions.ToList();
        // A missing FROM clause becomes an empty sequence, so the loop simply finds nothing.
        foreach (SqlFromElement table in GetFromClause(updateOptions)?.Tables ?? Sequence<SqlFromElement, SqlComma>.Empty)
        {
            // Only direct table factors are checked, so a CTE read inside a joined table is not
            // found here.
            if (table is SqlTableOrQueryFactor factor && IndexOfCte(withQuery.CTEs, factor.TableOrQuery) >= 0)
            {
                return factor;
            }
        }

        return null;
    }

    private SqlTableFactor CreateCteDerivedTable(
        Sequence<SqlWithElement, SqlComma> ctes,
        int index,
        SqlAsCorrelationName correlationName)
    {
        // Every CTE up to the chosen one is kept, because a CTE may refer to earlier ones. For
        // example, with [A, B, C] and index 1, the derived table is WITH A, B SELECT … FROM B.
        List<SqlWithElement> cteElements = ctes.Take(index + 1).ToList();
        Sequence<SqlWithElement, SqlComma> ctesToRequery = Sequence.Create<SqlWithElement, SqlComma>(cteElements);
        SqlSimpleName table = Sql.SimpleName((SqlIdent)ctes[index].GetName());

        SqlFromClause fromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(
                Sql.TableOrQueryFactor(table)));

        SqlWithCte recursiveCte = Sql.WithCte(
            WithUpdateTransformerUtils.GetNewSelect(fromClause),
            null,
            ctesToRequery);

        return Sql.TableOrQueryFactorExpression(
            Sql.SubQuery(recursiveCte, true, true),
            TableFactorOptionEmitter.CreateSequence(correlationName));
    }

    private List<SqlUpdateOption > AddToFromClause(List<SqlUpdateOption > options, SqlTableFactor table)
    {
        List<SqlUpdateOption > newOptions = new();
        bool inserted = false;
        // The table is appended to each FROM option present, with other options kept in order.
        foreach (SqlUpdateOption option in options)
        {
            if (option is SqlUpdateFromOption fromOption)
            {
                List<SqlFromElement> fromElements = fromOption.FromClause.Tables.ToList();
                fromElements.Add(table);
                newOptions.Add(Sql.UpdateFromOption(Sql.FromClause(true, fromElements)));
                inserted = true;
                continue;
            }

            newOptions.Add(option);
        }

        if (!inserted)
        {
            // With no FROM option, a new one holding just this table is put first.
            newOptions.Insert(0, Sql.UpdateFromOption(Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(table))));
        }

        return newOptions;
    }

    private List<SqlUpdateOption > RemoveUpdateTargetFromFromClause(
        List<SqlUpdateOption > options,
        SqlName targetName,
        SqlAsCorrelationName targetAlias)
    {
        // The target is matched by its alias when it has one, otherwise by its name.
        SqlName targetReference = targetAlias?.CorrelationName.Value ?? targetName;
        if (targetReference == null)
        {
            return options;
        }

        List<SqlUpdateOption > newOptions = new();
        foreach (SqlUpdateOption option in options)
        {
            if (option is not SqlUpdateFromOption fromOption)
            {
                newOptions.Add(option);
                continue;
            }

            List<SqlFromElement> fromElements = fromOption.FromClause.Tables
                .Where((table) =>
                {
                    // Only table factors can be dropped; joins and other elements always stay. A
                    // factor is compared by its own alias, or by its table name when it has none.
                    return table is not SqlTableOrQueryFactor factor
                        || !IdentifierComparer.Equals(
                            (factor.GetTableAlias() ?? factor.TableOrQuery).GetName(),
                            targetReference.GetName());
                })
                .ToList();

            // A FROM option left empty after removal is dropped entirely rather than emitted
            // empty.
            if (fromElements.Any())
            {
                newOptions.Add(Sql.UpdateFromOption(Sql.FromClause(true, fromElements)));
            }
        }

        return newOptions;
    }

    private List<SqlUpdateOption > ReplaceWhereOption(List<SqlUpdateOption > options, SqlUpdateWhereOption whereOption)
    {
        List<SqlUpdateOption > newOptions = new();
        foreach (SqlUpdateOption option in options)
        {
            if (option is SqlUpdateWhereOption)
            {
                // A null replacement removes every WHERE option, and a non-null one replaces each
                // of them; no WHERE is added if none existed.
                if (whereOption != null)
                {
                    newOptions.Add(whereOption);
                }

                continue;
            }

            newOptions.Add(option);
        }

        return newOptions;
    }
}
