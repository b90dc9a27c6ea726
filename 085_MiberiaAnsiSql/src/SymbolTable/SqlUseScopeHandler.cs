using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Tracks the database and schema scopes opened by USE statements, so that each later USE closes
/// the scopes of the previous one.
/// </summary>
public class SqlUseScopeHandler : ISqlUseScopeHandler
{
    private readonly IAnsiSymbolResolver symbolResolver;
    /// <summary>
    /// Counts the USE statements handled; while it is zero there are no scopes to close.
    /// </summary>
    private int globalCount;
    private bool shouldCloseDatabaseScope;
    private bool shouldCloseSchemaScope;
    private bool shouldReopenDatabaseScope;
    private bool behavesAsSchema;
    /// <summary>
    /// Scope stack depth right after this handler opened its scopes, used to tell whether another
    /// scope was opened on top of them.
    /// </summary>
    private int scopeStackCountAfterOpen;

    public SqlUseScopeHandler(IAnsiSymbolResolver symbolResolver)
    {
        globalCount = 0;
        this.symbolResolver = symbolResolver;
    }

    public string Database { get; private set; }
    public string Schema { get; private set; }

    /// <summary>
    /// Entry point of the handler: opens the scopes selected by a USE node.
    /// </summary>
    /// <typeparam name="TAst">Type of the AST node.</typeparam>
    /// <typeparam name="TContext">Type of the Context and token.</typeparam>
    /// <param name="node">AST node.</param>
    /// <param name="ctx">Context and token argument.</param>
    public void OpenScope<TAst, TContext>(TAst node, TContext ctx)
    {
        if (node is not ISqlUse useNode) return;
        OpenScope(useNode);
    }

    /// <summary>
    /// Temporarily closes the database and schema scopes opened by the last
    /// USE statement, only when no other scope was opened after them.
    /// </summary>
    public void TemporaryCloseFileDatabaseScope()
    {
        // A second call before reopening would close the scopes twice.
        if (shouldReopenDatabaseScope) return;
        // Closing here while a deeper scope is still open would pop that scope instead of ours.
        if (symbolResolver.ScopeStackCount != scopeStackCountAfterOpen) return;

        // Scopes are popped in the same order they were pushed, database first, then schema.
        if (shouldCloseDatabaseScope)
        {
            symbolResolver.CloseScope();
        }
        if (shouldCloseSchemaScope)
        {
            symbolResolver.CloseScope();
        }
        shouldReopenDatabaseScope = true;
    }

    public void ReopenFileDatabaseScope()
    {
        if (!shouldReopenDatabaseScope) return;
        // Reopens the scopes from the stored Database and Schema with the same rules as OpenScope,
        // and records the new stack depth.
        shouldCloseDatabaseScope = !behavesAsSchema
                                   && !string.IsNullOrEmpty(Database)
                                   && symbolResolver.OpenScope(Database);
        shouldCloseSchemaScope = !string.IsNullOrEmpty(Schema) && symbolResolver.OpenScope(Schema);
        shouldReopenDatabaseScope = false;
        scopeStackCountAfterOpen = symbolResolver.ScopeStackCount;
    }

    private void OpenScope(ISqlUse node)
    {
        // The previous USE scopes must be closed before the new names overwrite Database and
        // Schema.
        CloseScopes();
        globalCount++;
        var contextName = node.GetContextName().GetName(NameFormat.SimpleQualified);
        if (node.BehavesAsSchema)
        {
            // A schema-like USE keeps the current Database and replaces only the schema.
            Schema = contextName;
        }
        else
        {
            Database = contextName;
            // Switching database resets the schema to the resolver's default.
            Schema = symbolResolver.DefaultSchema;
        }

        behavesAsSchema = node.BehavesAsSchema;
        // Each flag is true only when OpenScope succeeded, so CloseScopes pops only what was
        // actually pushed.
        shouldCloseDatabaseScope = !behavesAsSchema
                                   && !string.IsNullOrEmpty(Database)
                                   && symbolResolver.OpenScope(Database);
        shouldCloseSchemaScope = !string.IsNullOrEmpty(Schema) && symbolResolver.OpenScope(Schema);
        scopeStackCountAfterOpen = symbolResolver.ScopeStackCount;
    }

    private void CloseScopes()
    {
        if (globalCount == 0) return;
        // Scopes already closed temporarily are not popped again, and the new USE replaces them.
        if (shouldReopenDatabaseScope)
        {
            shouldReopenDatabaseScope = false;
            return;
        }
        if (shouldCloseDatabaseScope)
        {
            symbolResolver.CloseScope();
        }
        if (shouldCloseSchemaScope)
        {
            symbolResolver.CloseScope();
        }
    }
}
