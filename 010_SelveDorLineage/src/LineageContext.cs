/*
 * Sets up the per-file state for a lineage visit over a SQL AST and keeps it in step with the
 * walk. The constructor builds a lineage tracker and a USE-scope handler that share the caller's
 * symbol resolver. SetupVisitor hooks these and this class's own handlers onto the visitor's start
 * and end events, and UnsetVisitor must detach the same set. Counters rise on node start and fall
 * on node end, so they show how deeply the walk is nested in DML, host parameters and Oracle
 * procedure calls. For Dtsx and InfPc sources, extra handlers open a symbol scope for each
 * implicit-context node and keep a stack of its database names.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Snowflake.Etl.AST;

namespace SelveDor.Lineage;

public class LineageContext : ScopeAwareContext, ILineageContext
{
    public LineageContext(AstSourceBuilder sourceBuilder,
        IAnsiSymbolResolver symbolResolver,
        AstLocatorToken locator,
        ConcurrentBag<(string, string, string)> exceptions,
        ExceptionHandler? exceptionHandler = null,
        int lineOffset = 0,
        string? fileName = null, 
        int? cellId = null) : base(sourceBuilder, symbolResolver, exceptionHandler)
    {
        // When no file name is given, the source builder's name is used instead.
        File = fileName ?? sourceBuilder.Name;
        SymbolResolver = symbolResolver;
        Locator = locator;
        Exceptions = exceptions;
        ItemInstance = sourceBuilder;
        Tracker = new LineageTracker(symbolResolver);
        UseScopeHandler = new SqlUseScopeHandler(symbolResolver);
        LineOffset = lineOffset;
        CellId = cellId;
        // This is a direct cast, so a source builder whose Origin is not an AstSource throws here.
        SourceLanguage = ((AstSource)sourceBuilder.Origin).Language;
    }
    public SqlUseScopeHandler UseScopeHandler { get; }
    /// <summary>
    /// Holds the non-empty implicit-context names in nesting order, and the innermost one is on
    /// top.
    /// </summary>
    private readonly Stack<string> implicitContextDatabases = new();

    public string? ImplicitContextDatabase =>
        implicitContextDatabases.TryPeek(out var database) ? database : null;
    public string File { get; }
    public IAnsiSymbolResolver SymbolResolver { get; }
    public AstLocatorToken Locator { get; }
    public IDecorable ItemInstance { get; }

    /// <summary>
    /// This is true only when the walk is outside every DML node and every host parameter name.
    /// </summary>
    public bool ShouldReportMemberAccessAsReference => this.dmlDepthLevel <= 0 && !(isHostParameter > 0);

    public int NestedOraProcedureCalls { get; private set; }
    public int LineOffset { get; }
    public int? CellId { get; }
    public string? SourceLanguage { get; }
    public ILineageTracker Tracker { get; }
    public ConcurrentBag<(string, string, string)> Exceptions { get; }

    private int dmlDepthLevel = 0;

    private int isHostParameter = 0;

    /// <summary>
    /// Reads the language of the current item, so its answer depends on which item is current when
    /// it is called.
    /// </summary>
    private bool ShouldAddImplicitContextCallbacks()
    {
        var language = CurrentItem.Source?.Language;
        return language == "Dtsx" || language == "InfPc";
    }

    /// <summary>
    /// The scope is closed only when the top scope's name matches this node's context name,
    /// ignoring case. The database stack is popped whenever the name is non-empty, which mirrors
    /// the push in ImplicitContextElementStart.
    /// </summary>
    private void ImplicitContextElementEnd<TContext>(IAst node, TContext ctx)
    {
        if (node is IImplicitLineageContext contextNode &&
            contextNode.TryGetImplicitContextName(this.ItemInstance, out var contextName) &&
            this.SymbolResolver.ScopeStack.TryPeek(out var scope) &&
            scope.Item1?.ScopeName?.Equals(contextName, StringComparison.OrdinalIgnoreCase) == true)
        {
            this.SymbolResolver.CloseScope();
        }

        if (node is IImplicitLineageContext databaseNode &&
            databaseNode.TryGetImplicitContextName(this.ItemInstance, out var closingDatabaseName) &&
            !string.IsNullOrEmpty(closingDatabaseName))
        {
            this.implicitContextDatabases.TryPop(out _);
        }
    }

    private void ImplicitContextElementStart<TContext>(IAst node, TContext ctx)
    {
        if (node is IImplicitLineageContext contextNode &&
            contextNode.TryGetImplicitContextName(this.ItemInstance, out var contextName))
        {
            // A scope is opened even for an empty name, but only non-empty names become the
            // implicit database.
            this.SymbolResolver.OpenScope(contextName);
            if (!string.IsNullOrEmpty(contextName))
            {
                this.implicitContextDatabases.Push(contextName);
            }
        }
    }

    /// <summary>
    /// Handlers run in the order they are added, so the nesting counters are updated before the USE
    /// scope and the tracker relation for each node.
    /// </summary>
    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        visitor.StartVisitEvent += StartVisitEvent;
        visitor.StartVisitEvent += UseScopeHandler.OpenScope;
        visitor.StartVisitEvent += Tracker.SetRelation;
        visitor.EndVisitEvent += EndVisitEvent;
        visitor.EndVisitEvent += Tracker.RemoveRelation;
        if (ShouldAddImplicitContextCallbacks())
        {
            visitor.StartVisitEvent += ImplicitContextElementStart;
            visitor.EndVisitEvent += ImplicitContextElementEnd;
        }

        // The base class's own hooks are added after this class's handlers.
        base.SetupVisitor(visitor);
    }

    /// <summary>
    /// Each handler added in SetupVisitor is removed here, and the same language check decides
    /// whether the implicit-context handlers are removed.
    /// </summary>
    protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        visitor.StartVisitEvent -= StartVisitEvent;
        visitor.StartVisitEvent -= UseScopeHandler.OpenScope;
        visitor.StartVisitEvent -= Tracker.SetRelation;
        visitor.EndVisitEvent -= EndVisitEvent;
        visitor.EndVisitEvent -= Tracker.RemoveRelation;
        if (ShouldAddImplicitContextCallbacks())
        {
            visitor.StartVisitEvent -= ImplicitContextElementStart;
            visitor.EndVisitEvent -= ImplicitContextElementEnd;
        }
        base.UnsetVisitor(visitor);
    }

    /// <summary>
    /// Walks the qualifiers of the key from the outside in, collecting one part each time a parent
    /// is pruned.
    /// </summary>
    protected override void SetupScopeInformation(ISymbolKey symbolKey)
    {
        var keyList = new List<string>();
        while (symbolKey is IQualifiedSymbolKey qualifiedKey)
        {
            keyList.Add(qualifiedKey.ParentKey.Key);
            symbolKey = qualifiedKey.PruneParent();
        }

        // One qualifier is taken as the schema, and two are taken as database and schema. With
        // zero, three or more qualifiers the resolver's current database and schema are left
        // unchanged.
        switch (keyList.Count)
        {
            case 1:
                SymbolResolver.CurrentSchema = keyList[0];
                break;
            case 2:
                SymbolResolver.CurrentDatabase = keyList[0];
                SymbolResolver.CurrentSchema = keyList[1];
                break;
        }
    }

    /// <summary>
    /// For a top-level anonymous statement, the file-level database scope is closed while the base
    /// class opens or closes the scope. AfterOpenOrCloseScope then reopens it.
    /// </summary>
    protected override void BeforeOpenOrCloseScope(ICompound node)
    {
        if (node.IsTopLevelAnonymousStatement(ItemInstance))
        {
            UseScopeHandler.TemporaryCloseFileDatabaseScope();
        }
    }

    protected override void AfterOpenOrCloseScope(ICompound node)
    {
        if (node.IsTopLevelAnonymousStatement(ItemInstance))
        {
            UseScopeHandler.ReopenFileDatabaseScope();
        }
    }

    /// <summary>
    /// The generic parameters only reuse the type names, so each check here tests the node's
    /// runtime type.
    /// </summary>
    private void StartVisitEvent<IAst, ScopeHandledContext>(IAst node, ScopeHandledContext context)
    {
        if (node is ISqlDml)
        {
            this.dmlDepthLevel++;
        }
        if (node is SqlHostParameterName)
        {
            this.isHostParameter++;
        }

        if (node is OraPlProcedureCall)
        {
            NestedOraProcedureCalls++;
        }
    }

    /// <summary>
    /// Mirrors StartVisitEvent, so each counter returns to its earlier value once the matching node
    /// ends.
    /// </summary>
    private void EndVisitEvent<IAst, ScopeHandledContext>(IAst node, ScopeHandledContext context)
    {
        if (node is ISqlDml)
        {
            this.dmlDepthLevel--;
        }
        if (node is SqlHostParameterName)
        {
            this.isHostParameter--;
        }

        if (node is OraPlProcedureCall)
        {
            NestedOraProcedureCalls--;
        }
    }
}
