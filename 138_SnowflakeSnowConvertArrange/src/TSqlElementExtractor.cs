/*
 * Turns one parsed T-SQL file into arranged elements, one per collected statement except USE and
 * SET predicate statements. Extract walks the collected statements in order and carries a database
 * context forward. It starts from the caller's initial context, and each USE statement replaces
 * that context, so an element takes the database of the last USE above it. CreateElement selects
 * the type rule, resolves the name, applies any header rewrite and prints the code. A visited set
 * that lives for one Extract call decides which elements get the context header prepended.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Arrange;

public sealed class TSqlElementExtractor
{
    private readonly TSqlRuleTable ruleTable;
    private readonly IPath path;

    public TSqlElementExtractor(TSqlRuleTable ruleTable, IPath path)
    {
        ArgumentNullException.ThrowIfNull(ruleTable);
        ArgumentNullException.ThrowIfNull(path);
        this.ruleTable = ruleTable;
        this.path = path;
    }

    public IReadOnlyList<ArrangedElement> Extract(
        string fileName,
        string destinationFolder,
        TSqlSource source,
        TSqlDatabaseContext? initialContext)
    {
        ArgumentNullException.ThrowIfNull(fileName);
        ArgumentNullException.ThrowIfNull(destinationFolder);

        var result = new List<ArrangedElement>();
        IReadOnlyList<TSqlCollectedStatement> collected = new TSqlStatementCollector(
            ruleTable.IsObjectDefinition
        ).Collect(source.Root);
        string fileStem = GetFileStem(fileName);
        // Parse error messages are gathered once, and the same list is attached to every element
        // of the file.
        var errors = source.Errors.Select(error => error.Message).ToList();
        TSqlDatabaseContext? context = initialContext;
        var visited = new HashSet<ArrangedItemKey>();
        foreach (TSqlCollectedStatement statement in collected)
        {
            if (statement.Node is UseStatement useStatement)
            {
                context = new TSqlDatabaseContext(
                    useStatement.DatabaseName.Value,
                    TSqlTokenPrinter.Print(useStatement),
                    IsSynthetic: false);
                // The USE statement produces no element. It only changes the context for the
                // statements that follow it.
                continue;
            }
            if (statement.Node is PredicateSetStatement)
            {
                // SET predicate statements are dropped and yield no element.
                continue;
            }
            result.Add(CreateElement(statement, fileName, fileStem, destinationFolder, context, errors, visited));
        }
        return result;
    }

    private ArrangedElement CreateElement(
        TSqlCollectedStatement collected,
        string fileName,
        string fileStem,
        string destinationFolder,
        TSqlDatabaseContext? context,
        IReadOnlyList<string> errors,
        HashSet<ArrangedItemKey> visited)
    {
        TSqlTypeRule rule = ruleTable.Select(collected.Node);
        TSqlObjectName name = rule.GetName(collected.Node, fileStem);
        TSqlTokenEdit? edit = TSqlHeaderRewriter.Find(collected.Node, rule.HeaderRewrite);
        string code = TSqlTokenPrinter.Print(collected.Printed, edit);

        string database = name.Database;
        bool appliedDefaultDatabase = false;
        // A name without a database part comes back as the database_unspecified marker. The marker
        // is replaced by the current context's name when that name is non-empty, e.g. USE Sales
        // followed by CREATE TABLE t gives database Sales.
        if (database == "database_unspecified" && context is not null && context.Name?.Length > 0)
        {
            database = context.Name;
            appliedDefaultDatabase = true;
        }

        var itemKey = new ArrangedItemKey(name.Name, database, name.Schema, rule.ObjectFolder, destinationFolder);
        // visited.Add runs first and is true only for the first element with this key in the file,
        // so a repeated object gets the header at most once. The header is added when the context
        // has USE text and either came from a real USE or supplied the database here.
        if (visited.Add(itemKey) && context is not null
            && context.UseStatement?.Length > 0 && (!context.IsSynthetic || appliedDefaultDatabase))
        {
            code = context.Header + code;
        }

        // Loc is the newline count plus one. UsesSyntheticDefaultDatabase is true only when a
        // synthetic context supplied the database.
        return new ArrangedElement(fileName)
        {
            Database = database,
            ObjectName = name.Name,
            Schema = name.Schema,
            ObjectFolder = rule.ObjectFolder,
            ObjectType = rule.ObjectType,
            Destination = destinationFolder,
            Code = code,
            Loc = code.Split('\n').Length,
            PrintPrecedence = rule.Precedence,
            Errors = errors,
            UsesSyntheticDefaultDatabase = appliedDefaultDatabase
                && context is not null && context.IsSynthetic,
        };
    }

    /// <summary>
    /// Only the trailing extension is removed, e.g. "a.sql.sql" becomes "a.sql".
    /// </summary>
    private string GetFileStem(string fileName)
    {
        // With no extension the file name is returned unchanged; otherwise the extension's length
        // is cut from the end of the name part only.
        string name = path.GetFileName(fileName);
        string extension = path.GetExtension(fileName);
        return string.IsNullOrEmpty(extension)
            ? name
            : name.Substring(0, name.Length - extension.Length);
    }
}
