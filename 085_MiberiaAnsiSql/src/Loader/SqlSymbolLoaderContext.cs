/*
 * Holds the mutable state that a SQL symbol-table load shares across visitor callbacks: the
 * top-level object being defined, the global database or schema set by USE statements, and the
 * accumulated semantic-analysis errors. The derived qualified name and key fill empty parts from
 * those globals. While attached to a visitor, the context listens to its start-visit event, so
 * each ISqlUse node it visits updates the globals. Errors go into a concurrent bag, and the full
 * exception detail is logged once per rule, exception type and file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.AnsiSql.Loader;

/// <summary>
/// When you need to integrate it with a specific project or visit another aggregation please use <see cref="ISymbolTableLoader"/> interface
/// </summary>
public class SqlSymbolLoaderContext : SearchContext, ISymbolTableLoader, IExtensibleAstDelegateContext
{
	public string? CurrentCommonTableExpression { get; set; } = string.Empty;

    public string CurrentTopLevelName { get; private set; } = string.Empty;
	private string? currentDatabase;
	private string? currentSchema;

    /// <summary>
    /// Each entry is the rule label prefixed with "Semantic Analysis - ", the file name, and the
    /// message with its line number.
    /// </summary>
    public ConcurrentBag<(string, string, string)> Exceptions { get; private set; } = new ConcurrentBag<(string, string, string)>();
    /// <summary>
    /// Used as a concurrent set of already-detailed errors; the byte value is ignored.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> loggedExceptionDetails = new();
    public virtual ISqlSymbolFactory Factory { get; } = new SqlSymbolFactory();

    internal WithQueryKind CurrenWithQueryKind { get; set; } = WithQueryKind.Default;

    public SqlSymbolLoaderContext(): base(null)
	{
		Solver = AnsiTypeSolver.Instance;
		TypeAnalyzer = SqlTypeAnalyzer.Instance;
		currentDatabase = string.Empty;
    }

    public SqlSymbolLoaderContext(AnsiTypeSolver? solver, SqlTypeAnalyzer typeAnalyzer, ExceptionHandler? exceptionHandler) : base(exceptionHandler)
	{
		Solver = solver;
		TypeAnalyzer = typeAnalyzer;
		currentDatabase = string.Empty;
    }

	public IAnsiScopeLoader? SymbolTableLoader { get; set; }
	public IAnsiSymbolResolver? SymbolResolver { get; set; }
    public string ParentFileName { get; set; }
    public int CurrentParameterIndex { get; set; }
    public AnsiTypeSolver? Solver { get; }
	public AstSourceBuilder ItemInstance { get; set; }
    public Func<string, bool>? IsColumnNameAReservedWordInTargetSource { get; set; }
    public SqlTypeAnalyzer TypeAnalyzer { get; }
    public ILogger Logger { get; set; }
    public AstLocatorToken? CurrentFileLocator { get; set; }
    public bool IsEmbeddedInProcedure { get; set; }
    public bool ShouldNotifySymbolKey { get; set; }
    public Dictionary<ISymbolKey, SqlConstraintType> TableConstraintsByColumn { get; set; }
    public Dictionary<ISymbolKey, (string, string, string, int)> TableForeignKeysByColumn { get; set; }
    public ISymbolKey CurrentTopLevelKey => Factory.KeyFactory.CreateKey(CurrentTopLevelFullQualifiedName);
	/// <summary>
	/// Empty or null parts are dropped. For example, no database, schema dbo and name Orders give
	/// dbo.Orders.
	/// </summary>
	public string CurrentTopLevelFullQualifiedName => string.Join(".", new[] { CurrentTopLevelDatabase, CurrentTopLevelSchema, CurrentTopLevelName }.Where(x => !string.IsNullOrEmpty(x)));
	public string CurrentTopLevelDatabase => string.IsNullOrEmpty(currentDatabase) ? GlobalDatabase : currentDatabase;
	/// <summary>
	/// Falls back to the USE-set schema, then to the resolver's default schema, so SymbolResolver
	/// must be set when neither schema is known.
	/// </summary>
	public string CurrentTopLevelSchema => string.IsNullOrEmpty(currentSchema) ? GlobalSchema ?? SymbolResolver.DefaultSchema : currentSchema;
    /// <summary>
    /// Same as CurrentTopLevelSchema but without the resolver default, so it is null when no schema
    /// was given.
    /// </summary>
    public string DeclaredTopLevelSchema => string.IsNullOrEmpty(currentSchema) ? GlobalSchema : currentSchema;
    public string GlobalSchema { get; private set; }
	public string GlobalDatabase { get; private set; }
    internal bool IsInsideArrayTypeDefinition { get; set; }

	/// <summary>
	/// Logs the provided exception using the available logging infrastructure.
	/// </summary>
	/// <param name="e">The exception to be logged.</param>
	public void LogError(ICompound node, Exception e, string currentRule)
    {
        // The location stays at its default when there is no node or the node has no start token.
        var exceptionLocation = ResolveErrorLocation(node);
        var fileName = string.Empty;
        if (this.ItemInstance?.Name is { } name)
        {
            // Only the file name is reported, never its directory.
            fileName = Path.GetFileName(name);
        }
        var message = $"{e.GetType().Name}: {e.Message}";
        Logger?.LogError($"{message} In file {fileName} at line {exceptionLocation.Line}");
        LogExceptionDetail(currentRule, e, fileName);
        Exceptions.Add(("Semantic Analysis - " + currentRule, fileName, $"{message} At line {exceptionLocation.Line}"));
    }

    private Location ResolveErrorLocation(ICompound? node)
    {
        var exceptionLocation = new Location();
        if (node is not null)
        {
            node.GetStart()?.GetLocation(CurrentFileLocator, ref exceptionLocation);
        }
        return exceptionLocation;
    }

    private void LogExceptionDetail(string currentRule, Exception e, string fileName)
    {
        // For example, two exceptions of the same type under the same rule in the same file
        // produce one detail entry. TryAdd returns false for the second, though both still get the
        // summary line and a bag entry.
        var logKey = $"{currentRule}|{e.GetType().FullName}|{fileName}";
        if (loggedExceptionDetails.TryAdd(logKey, 0))
        {
            Logger?.LogError("Exception detail ({CurrentRule}): {Exception}", currentRule, e);
        }
    }

    /// <summary>
    /// Resets top level symbol information
    /// </summary>
    public virtual void ResetTopLevelInformation()
	{
		// Nulls and empty strings are treated alike by the derived getters, since they test with
		// IsNullOrEmpty.
		currentDatabase = null;
		currentSchema = null;
		CurrentTopLevelName = string.Empty;
	}

	/// <summary>
	/// Sets database, schema and name as current top level symbol information 
	/// </summary>
	protected internal virtual void SetTopLevelSymbolInformation(IList<string> names)
	{
		// Expects at least three entries, in database, schema, name order.
		currentDatabase = names[0];
		currentSchema = names[1];
		CurrentTopLevelName = names[2];
	}

    /// <summary>
    /// The visitor must implement IDelegatorVisitorWithEvents for IAst and this context type,
    /// otherwise the cast throws.
    /// </summary>
    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
		((IDelegatorVisitorWithEvents<IAst, SqlSymbolLoaderContext>)visitor).StartVisitEvent += SetupGlobalUse<IAst, SqlSymbolLoaderContext>;
        base.SetupVisitor(visitor);
    }

    /// <summary>
    /// Removes the same handler, so the visitor stops updating this context's globals once
    /// detached.
    /// </summary>
    protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
		((IDelegatorVisitorWithEvents<IAst, SqlSymbolLoaderContext>)visitor).StartVisitEvent -= SetupGlobalUse<IAst, SqlSymbolLoaderContext>;
		base.UnsetVisitor(visitor);
	}

	/// <summary>
	/// Runs at the start of every node visit and ignores anything that is not a USE. For a
	/// schema-like USE named sales, GlobalSchema becomes sales; otherwise the name goes to
	/// GlobalDatabase. A later USE overwrites the earlier value.
	/// </summary>
	private void SetupGlobalUse<TAst, TSymbolLoaderContext>(TAst node, TSymbolLoaderContext context)
	{
		if (node is not ISqlUse use)
		{
			return;
		}

		var contextName = use.GetContextName().GetName(NameFormat.SimpleQualified);
		if (use.BehavesAsSchema)
		{
			GlobalSchema = contextName;
		}
		else
		{
			GlobalDatabase = contextName;
		}
	}
}
