using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// TSql LEN rule-family helper: fixes up a converted LEN(x) call.
/// </summary>
public static class TSqlLenFunctionReplacerHelper
{
    /// <summary>
    /// This fixed key is shared by the mark and read sides of the user-table flag. Both sides must
    /// use the same value.
    /// </summary>
    private const long UserTableDecorationKey = 640435156012272026L;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Replace the transact function with the target LENGTH function (untouched argument).
    /// </summary>
    public static SqlFunctionExpr ReplaceWithLength(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        RecordTransformation(context);

        return node.Copy(Sql.SingleNameExpr("LENGTH"), node.ArgumentList, context);
    }

    /// <summary>
    /// Replace the transact function with the target LENGTH function and wrap the argument with RTRIM.
    /// </summary>
    public static SqlFunctionExpr ReplaceWithRtrimmedLength(
        SqlFunctionExpr node,
        TSqlToSnowContext context)
    {
        // The call assumes the node was accepted by IsApplicable, so argument 0 exists and is a
        // regular argument.
        var originalArgument = node.ArgumentList.Arguments[0].ToRegularArgument();

        RecordTransformation(context);

        // LEN ignores trailing spaces, but LENGTH counts them. RTRIM keeps the result the same, so
        // LEN('ab  ') stays 2.
        var rtrimCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("RTRIM"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(originalArgument.Expr),
            }));

        // Copying the original argument keeps its other properties and swaps in only the RTRIM
        // expression.
        var newArgument = originalArgument.Copy(
            expr: rtrimCall,
            trackerTokenSource: context);

        return node.Copy(
            Sql.SingleNameExpr("LENGTH"),
            node.ArgumentList.Copy(new List<SqlArgumentBase>
            {
                newArgument,
            },
            context),
            context);
    }

    /// <summary>
    /// Gets the original argument of a LEN node.
    /// </summary>
    public static SqlExpr OriginalArgument(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The lookup reads from the original tree, because the converted node may already be
        // rewritten.
        var originFunction = context.OriginalNode as SqlFunctionExpr ?? node;
        var argument = originFunction.GetArgumentAt(0);

        return argument?.ToRegularArgument()?.Expr;
    }

    /// <summary>
    /// The argument's resolved type.
    /// </summary>
    public static SqlType? ResolvedType(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var originalArgument = OriginalArgument(node, context);

        if (originalArgument is null)
            return null;

        // Type lookup resolves symbols through the context's resolver. A null result means the
        // type is unknown.
        var resultSymbolKey = context.TypeSolver.GetType(
            originalArgument,
            symbolKey => context.SymbolResolver.GetSymbol(symbolKey),
            null,
            true);

        return resultSymbolKey?.Value;
    }

    /// <summary>
    /// Whether the original argument is still an unresolved name.
    /// </summary>
    public static bool IsUnresolvedName(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // A name with a known type is resolved, so it is not a candidate.
        if (ResolvedType(node, context) != null)
        {
            return false;
        }

        if (OriginalArgument(node, context)?.GetExpr() is not ISqlName columnName)
        {
            return false;
        }

        // Session/system parameters (@@x) and local variables (@x) are not user columns, so leave
        // those alone; only unresolved column-like references are candidates.
        var text = columnName.GetName(NameFormat.CaseInsensitive);
        // An empty name skips this check and still reaches the user-table test.
        if (!string.IsNullOrEmpty(text) && (text[0] == '@' || text[0] == '?'))
        {
            return false;
        }

        return IsColumnOfUserTable(context);
    }

    /// <summary>
    /// Stamps the userTables decoration on a SELECT: true when its FROM clause reads a user table
    /// (any table that is not a SQL-Server system catalog).
    /// </summary>
    public static void MarkReadsUserTable(SqlSelect select, IDecorable instance)
    {
        var from = select.SelectBody?.FromClause;
        // A SELECT without FROM, or with an empty FROM, is marked false.
        bool readsUserTable = from != null && from.Tables.Count > 0 && !ReadsOnlySystemCatalog(from);
        select.SetDecoration(instance, UserTableDecorationKey, readsUserTable);
    }

    /// <summary>
    /// Stamps it on an UPDATE (its target table): true when the target is not a system catalog.
    /// </summary>
    public static void MarkUpdateReadsUserTable(SqlUpdateStatement update, IDecorable instance)
    {
        // Only a plain name target is checked. Any other target form is counted as a user table.
        var target = update.TargetTable.First as SqlUpdateTargetName;
        bool readsUserTable = target is null || !IsSystemCatalogName(target.GetName());
        update.SetDecoration(instance, UserTableDecorationKey, readsUserTable);
    }

    /// <summary>
    /// The nearest SELECT takes precedence over an enclosing UPDATE. If neither one carries the
    /// mark, the result is false.
    /// </summary>
    private static bool IsColumnOfUserTable(TSqlToSnowContext context)
    {
        var select = context.GetParents().FirstOfType<SqlSelect>(context);
        if (select != null)
        {
            // This reads the mark left by MarkReadsUserTable, so that mark must be stamped before
            // LEN conversion runs.
            return select.GetDecoration<bool>(context.ItemInstance, UserTableDecorationKey, false);
        }

        var update = context.GetParents().FirstOfType<SqlUpdateStatement>(context);
        return update?.GetDecoration<bool>(context.ItemInstance, UserTableDecorationKey, false) ?? false;
    }

    private static bool ReadsOnlySystemCatalog(SqlFromClause from)
    {
        bool hasTable = false;
        foreach (var element in from.Tables)
        {
            foreach (var table in TablesIn(element))
            {
                hasTable = true;
                // One table that is not a catalog, or a source with no name such as a subquery,
                // makes the whole FROM count as user data.
                if (table.TableOrQuery is not { } name || !IsSystemCatalogName(name))
                {
                    return false;
                }
            }
        }
        // A FROM whose elements contain no table factor gives false, so the caller treats it as
        // reading user tables.
        return hasTable;
    }

    private static IEnumerable<SqlTableOrQueryFactor> TablesIn(SqlFromElement element)
    {
        if (element is SqlTableOrQueryFactor table)
        {
            yield return table;
        }
        else
        {
            // Joins and other compound elements are searched for every nested table factor.
            foreach (var nested in element.Descendants(false).OfType<SqlTableOrQueryFactor>())
            {
                yield return nested;
            }
        }
    }

    private static bool IsSystemCatalogName(ISqlName name)
    {
        // Every part is a known catalog view or INFORMATION_SCHEMA -> a
        // system catalog; any user table (or a temp table) gives false.
        bool any = false;
        string last = string.Empty;
        foreach (var part in name.Names)
        {
            any = true;
            // Delimiters are stripped, so [sysobjects] and sysobjects match the same way.
            last = CommonUtils.StripIdentifierDelimiters(part);
            // An INFORMATION_SCHEMA part anywhere in the name is enough, so both
            // INFORMATION_SCHEMA.COLUMNS and db.INFORMATION_SCHEMA.TABLES count as catalogs.
            if (last.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)) return true;
        }
        // Only the last part is compared with the list, so dbo.SYSOBJECTS matches. A name with no
        // parts is not a catalog.
        return any && SystemCatalogs.Contains(last);
    }

    private static readonly HashSet<string> SystemCatalogs = new(StringComparer.OrdinalIgnoreCase)
    {
        "SYSCOMMENTS", "SYSOBJECTS", "SYSCOLUMNS", "SYSPROCESSES", "SYSINDEXES", "SYSDATABASES", "SYSUSERS"
    };

    private static void RecordTransformation(TSqlToSnowContext context)
    {
        // The status is recorded only when an original function node exists.
        if (context.OriginalNode is SqlFunctionExpr sqlFunctionExpr)
        {
            sqlFunctionExpr.SetMigrationStatus(
                context.ItemInstance,
                Miberia.Snow.Assessment.FunctionMigrationStatus.Transformation);
        }
    }
}
