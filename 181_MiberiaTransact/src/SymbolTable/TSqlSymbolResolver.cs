/*
 * Resolves names in T-SQL code against a tree of database and schema scopes on top of the ANSI
 * resolver. It puts T-SQL rules ahead of the inherited lookup and adds fallbacks after it. Names
 * starting with '#' go to the temporary database, per-file local temporary tables going to a
 * schema derived from the current file name. Unqualified names inside a procedure or function
 * first try a custom type in that routine's schema. When the base lookup finds nothing, names are
 * tried in the sys schema, as legacy dbo compatibility views, or in the MSDB database. The default
 * schema is mutable and read on every lookup.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Transact.SymbolTable;

public class TSqlSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, string defaultSchema, string tempDatabase,
    ILogger logger) :
    AnsiSymbolResolver(scope, repository, keyFactory, logger),
    ITSqlSymbolResolver

{
    private const string Msdb = "MSDB";
    private const string Sys = "SYS";
    private const string Dbo = "DBO";
    // Views that mirror SQL Server 2000 system tables.
    private static readonly HashSet<string> LegacyCompatibilityViews = new(StringComparer.OrdinalIgnoreCase)
    {
        "sysaltfiles",
        "syscacheobjects",
        "syscharsets",
        "syscolumns",
        "syscomments",
        "sysconfigures",
        "sysconstraints",
        "syscurconfigs",
        "syscursorcolumns",
        "syscursorrefs",
        "syscursors",
        "syscursortables",
        "sysdatabases",
        "sysdepends",
        "sysdevices",
        "sysfilegroups",
        "sysfiles",
        "sysforeignkeys",
        "sysfulltextcatalogs",
        "sysindexes",
        "sysindexkeys",
        "syslanguages",
        "syslockinfo",
        "syslogins",
        "sysmembers",
        "sysmessages",
        "sysobjects",
        "sysoledbusers",
        "sysopentapes",
        "sysperfinfo",
        "syspermissions",
        "sysprocesses",
        "sysprotects",
        "sysreferences",
        "sysremotelogins",
        "sysservers",
        "systypes",
        "sysusers"
    };
    /// <summary>
    /// Mutable copy of the constructor value so ApplyDatabaseDefaultSchema can replace it;
    /// DefaultSchema and TempSchemaScope read it on every access.
    /// </summary>
    private string defaultSchema = defaultSchema;

    public override string TempDatabase { get; } = tempDatabase;
    public override string DefaultSchema => defaultSchema;

    /// <summary>
    /// T-SQL common table expressions may refer to themselves without a RECURSIVE keyword.
    /// </summary>
    public override bool AreCommonTableExpressionsImplicitlyRecursive => true;

    public override bool IsCaseSensitiveCollation(string collationName)
    {
        return TSqlCollationCaseSensitivity.IsCaseSensitive(collationName);
    }

    /// <summary>
    /// Replaces the default schema used to resolve unqualified object names.
    /// Blank values are ignored.
    /// </summary>
    public void ApplyDatabaseDefaultSchema(string? schema)
    {
        if (string.IsNullOrWhiteSpace(schema))
        {
            return;
        }

        defaultSchema = schema;
    }

    /// <summary>
    /// These scope properties are recomputed on each access, and each yields null when RootScope is
    /// null or the found symbol is not a scope symbol.
    /// </summary>
    private IScope? MsdbDatabaseScope => RootScope
        ?.GetSymbol(KeyFactory.CreateKey(Msdb)) as IScopeSymbol;

    private IScope? TempDatabaseScope => RootScope
        ?.GetSymbol(KeyFactory.CreateKey(TempDatabase)) as IScopeSymbol;
    private IScope? SysSchemaScope => RootScope
        ?.GetSymbol(KeyFactory.CreateKey(Sys)) as IScopeSymbol;
    /// <summary>
    /// The default schema inside the temporary database, where shared '#' tables are looked up;
    /// null when no default schema is set.
    /// </summary>
    private IScope? TempSchemaScope => string.IsNullOrEmpty(DefaultSchema) ? null
        : TempDatabaseScope?.GetSymbol(KeyFactory.CreateKey(DefaultSchema)) as IScopeSymbol;

    public override IEnumerable<string> BuiltInSchemas =>
        [
            "sys",
            "managed_backup",
            "cdc",
            "snapshots",
        ];

    /// <summary>
    /// Also true for names starting with "##", since they begin with '#'.
    /// </summary>
    public override bool IsTemporaryTable(string tableName)
        => tableName.StartsWith("#") || tableName.StartsWith("[#");

    public override bool IsPerFileTemporaryTable(string tableName)
        => LocalTemporaryTableScope.IsLocalTemporaryTableName(tableName);

    public override string GetPerFileTemporaryTableSchema(string fileName)
        => LocalTemporaryTableScope.GetSchemaName(fileName);

    /// <summary>
    /// The order matters: per-file and shared temporary tables come first, then routine-schema
    /// types, then the base lookup, and only then the T-SQL fallbacks, so an earlier match always
    /// wins.
    /// </summary>
    protected override ISymbol? GetSymbolWithCustomMethod(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler? exceptionHandler,
        CancellationToken cancellationToken)
    {
        if (symbolKey is not IQualifiedSymbolKey && LocalTemporaryTableScope.IsLocalTemporaryTableName(symbolKey.Key))
        {
            return GetLocalTemporaryTable(symbolKey, exceptionHandler, cancellationToken);
        }
        if (IsTemporaryTable(symbolKey.Key))
        {
            // Temporary names never fall through to the base lookup; a miss here returns null, as
            // does an unset default schema.
            return TempSchemaScope?.GetSymbol(symbolKey, new SymbolResolutionContext(null), exceptionHandler, cancellationToken);
        }

        // Only a custom type in the enclosing routine's schema is taken here; any other symbol
        // kind, or no match, moves on to the base lookup.
        if (symbolKey is not IQualifiedSymbolKey && GetRoutineSchemaType(symbolKey, exceptionHandler, cancellationToken) is { } routineSchemaType)
        {
            return routineSchemaType;
        }

        var symbol = base.GetSymbolWithCustomMethod(symbolKey, context, exceptionHandler, cancellationToken);
        if (symbol is not null)
        {
            return symbol;
        }

        if (symbolKey is IQualifiedSymbolKey qualifiedSymbolKey)
        {
            // A key whose second part is sys (case-insensitive) is searched from the root without
            // its first part, so a database prefix before sys is ignored.
            if (IsSearchingInSysSchema(qualifiedSymbolKey, out var sysSchemaSearchKey))
            {
                symbol = RootScope?.GetSymbol(sysSchemaSearchKey, context, exceptionHandler, cancellationToken);
            }
            else if (TryGetLegacyCompatibilityViewKey(qualifiedSymbolKey, out var legacyViewSearchKey))
            {
                symbol = SysSchemaScope?.GetSymbol(legacyViewSearchKey, context, exceptionHandler, cancellationToken);
            }
            else
            {
                // Any other qualified key is searched whole inside the MSDB database.
                symbol = MsdbDatabaseScope?.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken); ;
            }

        }
        else
        {
            // Unqualified keys are looked up in the default schema of MSDB; a null default schema
            // becomes an empty key.
            symbol = (MsdbDatabaseScope?.GetSymbol(KeyFactory.CreateKey(DefaultSchema ?? string.Empty),
                          new SymbolResolutionContext(null), exceptionHandler, cancellationToken) as IScopeSymbol)
            ?.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
        }

        // Last fallback for both branches: the sys schema at the root.
        return symbol ?? SysSchemaScope?.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
    }

    protected override ISymbol? GetSymbol(IQualifiedSymbolKey symbolKey, SymbolResolutionContext? context,
        ExceptionHandler? exceptionHandler,
        CancellationToken cancellationToken)
    {
        // Catches fully qualified per-file temporary names such as
        // TempDatabase.DefaultSchema.#name and sends them to the per-file lookup with only the
        // table part.
        if (IsTempDatabaseDefaultSchemaKey(symbolKey) &&
            LocalTemporaryTableScope.IsLocalTemporaryTableName(symbolKey.ChildKey.Key))
        {
            return GetLocalTemporaryTable(symbolKey.ChildKey, exceptionHandler, cancellationToken);
        }

        return base.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
    }

    private ISymbol? GetLocalTemporaryTable(ISymbolKey tableKey, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
    {
        var tempDb = TempDatabaseScope;
        if (tempDb is null)
        {
            return null;
        }

        // The file name comes from the first file scope on ScopeStack, falling back to
        // SourceFileName; if both are null only the shared temp schema is searched.
        var fileName = ScopeStack
            .Select(scopeData => scopeData.Scope)
            .OfType<IFileSymbol>()
            .FirstOrDefault()
            ?.FileName
            ?? SourceFileName;

        if (fileName is not null)
        {
            var schemaName = LocalTemporaryTableScope.GetSchemaName(fileName);
            if (tempDb.GetSymbol(KeyFactory.CreateKey(schemaName)) is IScope tempSchema &&
                tempSchema.GetSymbol(tableKey, new SymbolResolutionContext(null), exceptionHandler, cancellationToken) is { } localSymbol)
            {
                return localSymbol;
            }
        }

        // If the per-file schema is missing or lacks the table, the shared temp schema is tried.
        return TempSchemaScope?.GetSymbol(tableKey, new SymbolResolutionContext(null), exceptionHandler, cancellationToken);
    }

    private bool IsTempDatabaseDefaultSchemaKey(IQualifiedSymbolKey symbolKey)
    {
        // Holds only for three-part keys whose first part equals TempDatabase and whose middle
        // part equals DefaultSchema; either name being empty rules it out.
        return symbolKey.KeyCount == 3
               && !string.IsNullOrEmpty(TempDatabase)
               && !string.IsNullOrEmpty(DefaultSchema)
               && symbolKey.ParentKey.Equals(KeyFactory.CreateKey(TempDatabase))
               && symbolKey.PruneChild() is IQualifiedSymbolKey databaseRelativeKey
               && databaseRelativeKey.ChildKey.Equals(KeyFactory.CreateKey(DefaultSchema));
    }

    private ISqlCustomTypeSymbol? GetRoutineSchemaType(ISymbolKey typeKey, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
    {
        // The first procedure or function on ScopeStack supplies the schema.
        var routineSymbol = ScopeStack
            .Select(scopeData => scopeData.Scope)
            .OfType<IDdlSymbol>()
            .FirstOrDefault(scope => scope is IProcedureSymbol or IFunctionSymbol);
        
        // Also covers no routine at all: the null-conditional yields null, so routineSymbol is
        // non-null past this check.
        if (string.IsNullOrEmpty(routineSymbol?.SchemaName))
        {
            return null;
        }

        var schemaQualifiedTypeKey = new QualifiedSymbolKey(
            [
                KeyFactory.CreateKey(routineSymbol.SchemaName),
                typeKey,
            ]);
        return GetSymbol(schemaQualifiedTypeKey, exceptionHandler, cancellationToken) as ISqlCustomTypeSymbol;
    }

    private bool IsSearchingInSysSchema(IQualifiedSymbolKey symbolKey, out ISymbolKey searchKey)
    {
        searchKey = symbolKey.PruneParent();
        // The key left after PruneParent must itself be qualified with sys as its first part.
        return searchKey is IQualifiedSymbolKey parentQualifiedSymbolKey
               && (parentQualifiedSymbolKey).ParentKey.Key.Equals(Sys, StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryGetLegacyCompatibilityViewKey(IQualifiedSymbolKey symbolKey, out ISymbolKey searchKey)
    {
        // On failure searchKey stays the original key; callers use it only when the method returns
        // true.
        searchKey = symbolKey;

        var objectQualifiedKey = symbolKey;
        // Accepts both dbo.view and db.dbo.view: when the first part is not dbo, one leading part
        // is dropped and dbo is checked again.
        if (!IsDboSchema(objectQualifiedKey) && objectQualifiedKey.PruneParent() is IQualifiedSymbolKey schemaQualifiedKey)
        {
            objectQualifiedKey = schemaQualifiedKey;
        }

        if (!IsDboSchema(objectQualifiedKey))
        {
            return false;
        }

        var objectKey = objectQualifiedKey.PruneParent();
        // The remainder must be a single name from the list, so dbo.sysobjects and
        // db.dbo.sysobjects both become sysobjects, searched in the sys schema, while dbo.a.b is
        // rejected.
        if (objectKey is IQualifiedSymbolKey ||
            !LegacyCompatibilityViews.Contains(objectKey.Key))
        {
            return false;
        }

        searchKey = objectKey;
        return true;
    }

    private static bool IsDboSchema(IQualifiedSymbolKey symbolKey)
    {
        return symbolKey.ParentKey.Key.Equals(Dbo, StringComparison.OrdinalIgnoreCase);
    }
}
