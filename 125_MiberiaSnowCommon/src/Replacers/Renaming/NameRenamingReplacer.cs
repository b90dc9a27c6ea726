using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common.Replacers.Renaming;

/// <summary>
/// Abstract base class for replacers that rename a <see cref="SqlName"/> node using a
/// <see cref="RenamingDataObject"/> injected from the execution context via MEF.
/// Derived classes can be exported directly or via a dialect-specific subclass.
/// </summary>
/// <typeparam name="TContext">The migration context type, which must derive from <see cref="ToSnowContext"/>.</typeparam>
public abstract class NameRenamingReplacer<TContext>
    : SingleReplaceAstDelegate<SqlName, SqlName, TContext, NameRenamingReplacerStruct>
    where TContext : ToSnowContext
{
    /// <summary>
    /// Holds the user-supplied renaming data applied to the target namespace.
    /// Imported via <see cref="ImportingConstructorAttribute"/>; may be <see langword="null"/> when no renaming data is available.
    /// </summary>
    protected readonly RenamingDataObject? RenamingData;
    
    /// <summary>
    /// Initializes a new instance of <see cref="NameRenamingReplacer{TContext}"/>
    /// with the injected <see cref="RenamingDataObject"/> from the execution context.
    /// </summary>
    /// <param name="renamingData">
    /// The renaming data injected from the host, or <see langword="null"/> when no renaming
    /// data has been configured. When <see langword="null"/>, the replacer is never applicable.
    /// </param>
    [ImportingConstructor]
    protected NameRenamingReplacer([Import(nameof(RenamingData), AllowDefault = true)] RenamingDataObject? renamingData)
        : base()
    {
        this.RenamingData = renamingData;
    }

    /// <summary>
    /// Top-level names go through the shared rules. Nested names are only renamed when they are the
    /// innermost two-part dotname. Anything else is left alone.
    /// </summary>
    protected override bool IsApplicable(SqlName node, TContext context, out NameRenamingReplacerStruct localCtx)
    {
        localCtx = default;
        var nodeName = node.GetName(NameFormat.SimpleQualified);
        // The name is computed before the guard, so it is evaluated even when renaming is off.
        if (RenamingData?.ShouldApply != true || RenamingUtils.IsInvalidParent(context.Parent))
            return false;

        if (RenamingUtils.IsTopLevel(context, node))
            return RenamingUtils.ShouldApply(nodeName, ref localCtx, context);

        // Nested in a SqlDotName (e.g. wardrobe.dbo.scripts_tests => [wardrobe] [dbo] [scripts_tests]):
        // the qualifier and the following part decide whether this reference should be renamed.
        if (node is SqlDotName dotName)
            return TryRenameDotNameQualifier(dotName, context, ref localCtx);

        // If we are not top level, we assume it doesn't combine with other names so no custom renaming is needed
        return false;
    }

    /// <summary>
    /// The whole name is replaced by NewName. A dotted result such as "db2.dbo" is handed to
    /// EmitSqlName as one string.
    /// </summary>
    protected override SqlName NewNode(SqlName node, TContext context, ref NameRenamingReplacerStruct localCtx)
    {
        return CommonUtils.EmitSqlName(localCtx.NewName);
    }

    protected override void BeforeChildren(SqlName node, TContext ctx, ref NameRenamingReplacerStruct localCtx)
    {
        // The whole SQL name is replaced, no need to visit the children 
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx, ref localCtx);
    }

    private bool TryRenameDotNameQualifier(SqlDotName dotName, TContext context, ref NameRenamingReplacerStruct localCtx)
    {
        // Only the innermost left qualifier ([wardrobe] in [wardrobe].[dbo].[scripts_tests])
        // is a two-step dotname; its parent already holds the full dotname, so visiting
        // that one is enough to cover the whole reference.
        if (dotName.Left is SqlDotName)
            return false;

        // In [wardrobe].[dbo].[scripts_tests] the innermost node is [wardrobe].[dbo], so
        // "database" here is wardrobe and "object" is dbo. Only the qualifier is renamed and the
        // right part is kept.
        var databaseName = dotName.Left.GetName(NameFormat.SimpleQualified);
        var objectName = dotName.Right.GetName(NameFormat.SimpleQualified);
        // Database qualifiers are renamed directly.
        if (RenamingData!.TrySearchInDatabasesDirect(databaseName, context, out var renamedDatabase))
        {
            localCtx.NewName = renamedDatabase + "." + objectName;
            return true;
        }
        // Schema qualifiers are renamed directly.
        if (RenamingData.TrySearchInSchemasDirect(databaseName, context, out var renamedSchema))
        {
            localCtx.NewName = renamedSchema + "." + objectName;
            return true;
        }
        return false;
    }
}

/// <summary>
/// Holds per-node state carried between <c>IsApplicable</c> and <c>NewNode</c> in each
/// concrete renaming replacer.
/// </summary>
public struct NameRenamingReplacerStruct
{
    /// <summary>
    /// The new name to emit, resolved during applicability checking.
    /// </summary>
    public string NewName { get; set; }
}

/// <summary>
/// Very high priority so that qualified names are rewritten before lower-priority replacers see
/// their parts.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class QualifiedNameExprRenamingReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExprName, ToSnowContext, NameRenamingReplacerStruct>
{
    private readonly RenamingDataObject? RenamingData;
    public override PriorityLevel SCPriority { get => PriorityLevel.VeryHigh; }

    [ImportingConstructor]
    public QualifiedNameExprRenamingReplacer([Import(nameof(RenamingData), AllowDefault = true)] RenamingDataObject? renamingData)
        : base()
    {
        this.RenamingData = renamingData;
    }

    protected override bool IsApplicable(SqlQualifiedNameExpr node, ToSnowContext context, out NameRenamingReplacerStruct localCtx)
    {
        localCtx = default;

        if (RenamingData?.ShouldApply != true)
            return false;

        var nodeName = GetNodeName(node, context);

        // Outside an expression name, the left part may be a table, view or function, and is tried
        // in that order before databases and schemas. Inside an expression name, only database and
        // schema mappings are tried.
        if (context.Parent is not SqlExprName)
        {
            if (RenamingData.TrySearchInTables(nodeName, context, out var newNodeName))
                localCtx.NewName = newNodeName;
            else if (RenamingData.TrySearchInViews(nodeName, context, out newNodeName))
                localCtx.NewName = newNodeName;
            else if (RenamingData.TrySearchInFunctions(nodeName, context, out newNodeName)) 
                localCtx.NewName = newNodeName;
            else if (context.Parent is not SqlFunctionExpr && RenamingData.TrySearchInDatabasesDirect(nodeName, context, out newNodeName))
                localCtx.NewName = newNodeName;
            else if (context.Parent is not SqlFunctionExpr && RenamingData.TrySearchInSchemasDirect(nodeName, context, out newNodeName))
                localCtx.NewName = newNodeName;
            else
                return false;
        }
        else if (context.Parent is not SqlFunctionExpr && RenamingData.TrySearchInDatabasesDirect(nodeName, context, out var newNodeName))
            localCtx.NewName = newNodeName;
        else if (context.Parent is not SqlFunctionExpr && RenamingData.TrySearchInSchemasDirect(nodeName, context, out newNodeName))
            localCtx.NewName = newNodeName;
        else
            return false;

        // An empty mapped value counts as no match and leaves the node unchanged.
        return !string.IsNullOrEmpty(localCtx.NewName);

    }

    protected override SqlExprName NewNode(SqlQualifiedNameExpr node, ToSnowContext ctx, ref NameRenamingReplacerStruct localCtx)
    {
        return CommonUtils.EmitSqlExprName(GetNameToEmit(node, ctx, ref localCtx));
    }

    protected override void BeforeChildren(SqlQualifiedNameExpr node, ToSnowContext ctx, ref NameRenamingReplacerStruct localCtx)
    {
        // The whole SqlQualifiedNameExpr is replaced, no need to visit the children 
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx, ref localCtx);
    }

    private static string GetNodeName(SqlQualifiedNameExpr node, ToSnowContext context)
    {
        // Under a function the whole qualified name is looked up. Otherwise only the left
        // qualifier is looked up, and the right part is appended back when the node is emitted.
        return context.Parent is SqlFunctionExpr ? node.GetName(NameFormat.SimpleQualified)
                                                 : node.Left.GetName(NameFormat.SimpleQualified);
    }

    private static string GetNameToEmit(SqlQualifiedNameExpr node, ToSnowContext context, ref NameRenamingReplacerStruct localCtx)
    {
        // For example, a.b with a mapped to x emits "x.b", while a function name is emitted as the
        // mapped value alone.
        return context.Parent is SqlFunctionExpr ? localCtx.NewName
                                                 : localCtx.NewName + "." + node.Right.GetName(NameFormat.SimpleQualified);
    }
}

/// <summary>
/// Holds user-supplied renaming data for database objects, organized by namespace type.
/// </summary>
public class RenamingDataObject
{
    /// <summary>
    /// Gets or sets a value indicating whether the renaming data should be applied to the current migration.
    /// </summary>
    public bool ShouldApply { get; set; }

    /// <summary>
    /// Gets or sets the database renaming mapping — maps an original database name to its target name.
    /// </summary>
    public Dictionary<string, string>? Databases { get; set; }

    /// <summary>
    /// Gets or sets the schema renaming mapping — maps an original schema name to its target name.
    /// </summary>
    public Dictionary<string, string>? Schemas { get; set; }

    /// <summary>
    /// Gets or sets the table renaming mapping — maps an original table name to its target name.
    /// </summary>
    public Dictionary<string, string>? Tables { get; set; }

    /// <summary>
    /// Gets or sets the stored procedure renaming mapping — maps an original procedure name to its target name.
    /// </summary>
    public Dictionary<string, string>? Procedures { get; set; }

    /// <summary>
    /// Gets or sets the view renaming mapping — maps an original view name to its target name.
    /// </summary>
    public Dictionary<string, string>? Views { get; set; }

    /// <summary>
    /// Gets or sets the macro renaming mapping — maps an original macro name to its target name.
    /// </summary>
    public Dictionary<string, string>? Macros { get; set; }

    /// <summary>
    /// Gets or sets the function renaming mapping — maps an original function name to its target name.
    /// </summary>
    public Dictionary<string, string>? Functions { get; set; }

    /// <summary>
    /// Gets or sets the column renaming mapping — maps a table name (or <c>*</c> for any table) to a nested dictionary of column names to their target names.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>>? Columns { get; set; }

    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the database regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? DatabasesRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the schema regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? SchemasRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the tables regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? TablesRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the views regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? ViewsRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the procedures regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? ProceduresRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the macros regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? MacrosRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the functions regex replaces.
    /// </summary>
    public List<RenamingDataRegex>? FunctionsRegex { get; set; }
    /// <summary>
    /// Gets or sets a list of regular expressions where the key is the search pattern and the veriable is the expression to use as the replace pattern.
    /// In this list we store the column regex replaces, used when no column mapping matched.
    /// </summary>
    public List<RenamingDataRegex>? ColumnsRegex { get; set; }
    
    /// <summary>
    /// Tries to retrieve new name for an object in a namespace with a specific type order.
    /// Search order: tables → views → procedures → functions → macros → databases → schemas.
    /// </summary>
    /// <param name="name">The original object name.</param>
    /// <param name="context">
    /// The migration context — implementing classes should use it for logging.
    /// </param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the object.
    /// </param>
    public bool TryGetObjectData(string name, ToSnowContext context, out string newName)
    {
        // The first category that yields a non-empty name wins. Each of these checks needs the
        // symbol resolver to classify the name, so names it does not know are never renamed here.
        return TrySearchInTables(name, context, out newName) ||
               TrySearchInViews(name, context, out newName) ||
               TrySearchInProcedures(name, context, out newName) ||
               TrySearchInFunctions(name, context, out newName) ||
               TrySearchInMacros(name, context, out newName) ||
               TrySearchInDatabases(name, context, out newName) ||
               TrySearchInSchemas(name, context, out newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a database.
    /// </summary>
    /// <param name="name">The original name of the database.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the database.
    /// </param>
    public bool TrySearchInDatabases(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsDatabase(name))
        {
            newName = GetObjectData(name, Databases, DatabasesRegex, context) ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a schema.
    /// </summary>
    /// <param name="name">The original name of the schema.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the schema.
    /// </param>
    public bool TrySearchInSchemas(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsSchema(name))
        {
            newName = GetObjectData(name, Schemas, SchemasRegex, context) ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a database using a direct (non-qualified) lookup.
    /// Does not rely on <see cref="ToSnowContext.SymbolResolver"/> to verify the object exists
    /// as a database — useful when the object is referenced without namespace qualification.
    /// </summary>
    /// <param name="name">The original name of the database.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the database.
    /// </param>
    public bool TrySearchInDatabasesDirect(string name, ToSnowContext context, out string newName)
    {
        return TrySearchDirect(name, context, Databases, DatabasesRegex, out newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a schema using a direct (non-qualified) lookup.
    /// Does not rely on <see cref="ToSnowContext.SymbolResolver"/> to verify the object exists
    /// as a schema — useful when the object is referenced without namespace qualification.
    /// </summary>
    /// <param name="name">The original name of the schema.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the schema.
    /// </param>
    public bool TrySearchInSchemasDirect(string name, ToSnowContext context, out string newName)
    {
        return TrySearchDirect(name, context, Schemas, SchemasRegex, out newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a table using a direct lookup that does not rely on the symbol resolver.
    /// Useful when only the table name itself is known without schema validation.
    /// </summary>
    /// <param name="name">The original name of the table.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the table.
    /// </param>
    public bool TrySearchInTablesDirect(string name, ToSnowContext context, out string newName)
    {
        return TrySearchDirectLoose(name, Tables, TablesRegex, context, out newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a column defined inside a table, using a direct lookup
    /// that does not rely on the symbol resolver. Useful when plain identifiers need to be renamed
    /// before other global rules reinterpret them.
    /// </summary>
    /// <param name="table">The name of the table that owns the column.</param>
    /// <param name="column">The original name of the column.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the column.
    /// </param>
    public bool TrySearchInColumnsDirect(string table, string column, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        // Exact column matches under the named table beat matches under the "*" table, and both
        // beat regex patterns. Table and column keys are compared ignoring case.
        if (Columns is null && ColumnsRegex is null)
            return false;

        if (Columns is not null && TryFindNestedMap(Columns, table, out var columnsMap))
        {
            // Plain normal: exact table, then the wildcard table.
            if (TryFindIgnoreCase(columnsMap, column, out newName))
                return true;
        }

        if (Columns is not null && TryFindNestedMap(Columns, "*", out var wildcardMap))
        {
            if (TryFindIgnoreCase(wildcardMap, column, out newName))
                return true;
        }

        // Plain regex: only when no normal match was found.
        if (ColumnsRegex is not null)
            newName = ProcessRegexList(column, ColumnsRegex!, context) ?? string.Empty;

        return !string.IsNullOrEmpty(newName);
    }

    private bool TrySearchDirectLoose(string name,
                                      Dictionary<string, string>? dict,
                                      List<RenamingDataRegex>? regexList,
                                      ToSnowContext context,
                                      out string newName)
    {
        newName = string.Empty;
        if (dict is null && regexList is null)
            return false;

        // Plain normal: direct case-insensitive match.
        if (dict is not null && TryFindIgnoreCase(dict, name, out newName))
            return true;

        // Plain regex: only when no normal match was found.
        if (regexList is not null)
            newName = ProcessRegexList(name, regexList, context) ?? string.Empty;

        return !string.IsNullOrEmpty(newName);
    }

    private static bool TryFindNestedMap(Dictionary<string, Dictionary<string, string>> maps,
                                         string table,
                                         out Dictionary<string, string> map)
    {
        // A linear scan ignoring case, because the user dictionaries may use the default
        // case-sensitive comparer. If keys differ only by case, whichever one enumerates first
        // wins.
        foreach (var kvp in maps)
        {
            if (kvp.Key.Equals(table, StringComparison.OrdinalIgnoreCase))
            {
                map = kvp.Value;
                return true;
            }
        }

        map = null!;
        return false;
    }

    private static bool TryFindIgnoreCase(Dictionary<string, string> map, string key, out string value)
    {
        foreach (var kvp in map)
        {
            if (kvp.Key.Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                value = kvp.Value;
                return true;
            }
        }

        value = string.Empty;
        return false;
    }

    private bool TrySearchDirect(string name, ToSnowContext context, Dictionary<string, string>? dict, List<RenamingDataRegex>? regexList, out string newName)
    {
        newName = string.Empty;
        if (dict is null && regexList is null)
            return false;

        // The normalized lookup and regex patterns run first. The plain case-insensitive scan only
        // runs when neither produced a name, so a regex match takes precedence over a key that
        // differs only in case or quoting.
        newName = GetObjectData(name, dict, regexList, context) ?? string.Empty;
        if (!string.IsNullOrEmpty(newName))
            return true;

        if (dict is not null)
        {
            newName = dict.FirstOrDefault(kvp => kvp.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a table.
    /// </summary>
    /// <param name="name">The original name of the table.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the table.
    /// </param>
    public bool TrySearchInTables(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsTable(name))
        {
            newName = GetObjectData(name, Tables, TablesRegex, context) ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a stored procedure.
    /// </summary>
    /// <param name="name">The original name of the stored procedure.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the stored procedure.
    /// </param>
    public bool TrySearchInProcedures(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsProcedure(name))
        {
            newName = GetObjectData(name, Procedures, ProceduresRegex, context) ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a view.
    /// </summary>
    /// <param name="name">The original name of the view.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the view.
    /// </param>
    public bool TrySearchInViews(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsView(name))
        {
            newName = GetObjectData(name, Views, ViewsRegex, context) ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a macro.
    /// </summary>
    /// <param name="name">The original name of the macro.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the macro.
    /// </param>
    public bool TrySearchInMacros(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsMacro(name))
        {
            newName = GetObjectData(name, Macros, MacrosRegex, context) ?? string.Empty;
        }

        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Tries to retrieve the new name of a function.
    /// </summary>
    /// <param name="name">The original name of the function.</param>
    /// <param name="context">The execution context for logging and symbol resolution.</param>
    /// <param name="newName">
    /// When this method returns <see langword="true"/>, contains the new name of the function.
    /// </param>
    public bool TrySearchInFunctions(string name, ToSnowContext context, out string newName)
    {
        newName = string.Empty;
        if (context.SymbolResolver.IsFunction(name))
        {
            newName = GetObjectData(name, Functions, FunctionsRegex, context) ?? string.Empty;
        }
        return !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// Adds to <paramref name="processed"/> an entry that maps the normalized SQL symbol key to the original
    /// user-supplied key for every key in <paramref name="keys"/>.
    /// </summary>
    /// <param name="keyFactory">
    /// The factory used to normalize both the user-supplied keys and the incoming lookup keys
    /// to a consistent comparison representation, handling quoting differences and delimiter variants.
    /// </param>
    /// <remarks>
    /// If two user-supplied keys normalize to the same SQL symbol key, the first one wins
    /// (first-win semantics, enforced by <see cref="Dictionary{TKey,TValue}.TryAdd"/>).
    /// </remarks>
    private void CalculateSymbolKeys(Dictionary<string, string> processed, IEnumerable<string> keys, SqlSymbolKeyFactory keyFactory)
    {
        foreach (var key in keys)
        {
            var normalized = keyFactory.CreateKey(key).Key;
            processed.TryAdd(normalized, key);
        }
    }


    /// <summary>
    /// Maps a normalized symbol key to the user's original key. It stays empty until
    /// StoreSymbolsMapping runs, and until then only the direct normalized lookup and the regex
    /// patterns can match.
    /// </summary>
    public Dictionary<string, string> SymbolsMapping { get; private set; } = new(StringComparer.OrdinalIgnoreCase); 

    public void StoreSymbolsMapping(SqlSymbolKeyFactory keyFactory)
    {

        // Rebuilt from scratch on each call. Columns are not included, and across all categories
        // the first category to claim a normalized key keeps it.
        SymbolsMapping = new(StringComparer.OrdinalIgnoreCase);
        CalculateSymbolKeys(SymbolsMapping, Databases?.Keys ?? Enumerable.Empty<string>(), keyFactory);
        CalculateSymbolKeys(SymbolsMapping, Schemas?.Keys ?? Enumerable.Empty<string>(), keyFactory);
        CalculateSymbolKeys(SymbolsMapping, Tables?.Keys ?? Enumerable.Empty<string>(), keyFactory);
        CalculateSymbolKeys(SymbolsMapping, Views?.Keys ?? Enumerable.Empty<string>(), keyFactory);
        CalculateSymbolKeys(SymbolsMapping, Procedures?.Keys ?? Enumerable.Empty<string>(), keyFactory);
        CalculateSymbolKeys(SymbolsMapping, Macros?.Keys ?? Enumerable.Empty<string>(), keyFactory);
        CalculateSymbolKeys(SymbolsMapping, Functions?.Keys ?? Enumerable.Empty<string>(), keyFactory);
    }


    /// <summary>
    /// Resolves the replacement name for an object by first attempting a direct exact-match
    /// dictionary lookup, then falling back to pattern-based regex replacements. The direct
    /// lookup first consults the pre-computed <see cref="SymbolsMapping"/> to find the
    /// user-supplied key that corresponds to the same logical SQL symbol, which handles
    /// case-insensitive matching and quoting differences between the lookup key and the
    /// mapping key before the final string lookup.
    /// </summary>
    /// <param name="name">The SQL symbol name to resolve, as it appears in the parsed AST.</param>
    /// <param name="normalReplace">Dictionary of exact name-to-name mappings, or <see langword="null"/> to skip this step.</param>
    /// <param name="regexReplace">
    /// When the normal replace fails, this is the list of regular expressions with which to match the name
    /// and the substitution pattern.
    /// </param>
    /// <param name="context">The execution context forwarded to regex error logging.</param>
    /// <returns>
    /// The replacement name, or <see langword="null"/> when no dictionary entry matched and
    /// either no regex evaluation was performed or none of the patterns matched.
    /// </returns>
    private string? GetObjectData(string name,
                                  Dictionary<string, string>? normalReplace,
                                  List<RenamingDataRegex>? regexReplace,
                                  ToSnowContext context)
    {
        // Did al this extra work because there are limitations on the hash of an SqlSymbolKey object. We wanted to make sure the key
        // we are going to use as look up is the exact one the user typed, even in the format of the AST of the code being migrated.
        // Just to make sure we are doing a key comparison we need to normalize the keys using the SqlSymbolKeyFactory.
        var normalizedName = context.SymbolResolver.KeyFactory.CreateKey(name).Key;
        // The same SymbolsMapping serves every category, so a key that was claimed by another
        // category can miss here and fall through to the direct lookup.
        var newName = string.Empty;

        // Try for normal swap first
        // Find which key in the user's dictionary represents this name.
        // This handles case-insensitive matching and various quotes being used.
        if (SymbolsMapping.TryGetValue(normalizedName, out var key))
        {
            if (normalReplace?.TryGetValue(key, out newName) is true)
                return newName; // Found
        }

        // WE ALSO TRY THIS DIRECT APPROACH, JUST IN CASE.
        if(normalReplace?.TryGetValue(normalizedName, out newName) is true)
            return newName; // Found

        // Try with regex now
        if (regexReplace is null)
            return null;

        // Regex patterns get the raw name, not the normalized one, so patterns have to match the
        // quoting as it appears in the AST.
        return ProcessRegexList(name, regexReplace, context);
    }

    /// <summary>
    /// Copies all rename mapping dictionaries from another <see cref="RenamingDataObject"/> instance into this one.
    /// </summary>
    /// <param name="renamingDataObject">The source instance whose mappings will be copied.</param>
    public void UpdateProps(RenamingDataObject renamingDataObject)
    {
        // Copies references, not contents, so later changes to the source dictionaries show up
        // here. ShouldApply and SymbolsMapping are not copied, so StoreSymbolsMapping must run
        // again after this.
        this.Databases = renamingDataObject.Databases;
        this.Schemas = renamingDataObject.Schemas;
        this.Tables = renamingDataObject.Tables;
        this.Procedures = renamingDataObject.Procedures;
        this.Views = renamingDataObject.Views;
        this.Macros = renamingDataObject.Macros;
        this.Functions = renamingDataObject.Functions;
        this.Columns = renamingDataObject.Columns;
        this.DatabasesRegex = renamingDataObject.DatabasesRegex;
        this.SchemasRegex = renamingDataObject.SchemasRegex;
        this.TablesRegex = renamingDataObject.TablesRegex;
        this.ViewsRegex = renamingDataObject.ViewsRegex;
        this.ProceduresRegex = renamingDataObject.ProceduresRegex;
        this.MacrosRegex = renamingDataObject.MacrosRegex;
        this.FunctionsRegex = renamingDataObject.FunctionsRegex;
        this.ColumnsRegex = renamingDataObject.ColumnsRegex;
    }

    /// <summary>
    /// Applies the first matching regex replacement from the ordered list.
    /// Regexes are checked in the order they were stored — first match wins.
    /// </summary>
    /// <param name="name">The name to test against each pattern.</param>
    /// <param name="regexReplace">The ordered list of regex/replacement pairs to apply.</param>
    /// <param name="context">The execution context forwarded to error logging.</param>
    /// <returns>The replacement string for the first matching pattern, or <see langword="null"/> if none matched.</returns>
    private string? ProcessRegexList(string name,
                                     List<RenamingDataRegex> regexReplace,
                                     ToSnowContext context)
    {
        // Iterate in stored order, trying the first stored regex
        // before falling back to the next one.
        foreach (var nextRegex in regexReplace)
        {
            try
            {
                // The regex is compiled on every call and matched ignoring case. The first pattern
                // that matches is used, and Replace rewrites every match within the name.
                var regex = new Regex(nextRegex.RegexExpr, RegexOptions.IgnoreCase);

                if (regex.IsMatch(name))
                    return regex.Replace(name, nextRegex.RegexReplace);
            }
            catch (Exception ex)
            {
                // An invalid pattern is skipped so the remaining patterns are still tried. Without
                // a logger the error is dropped silently.
                if (context?.Logger is null)
                    continue;

                LogUtils.LogErrorAndDebug(context.Logger, ex,
                    $"Error when processing the renaming of the regex pattern {nextRegex.RegexExpr}");
            }
        }

        return null;
    }

}
