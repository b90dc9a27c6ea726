using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql;
using Miberia.Snow.Common.DynamicSql.Analysis;

namespace Miberia.Snow.Common.Tasks.DynamicSqlAnalysis;

/// <summary>
/// Replacement context that owns the scope handler, evaluator and
/// the mutable AST-replacement state used while walking a statement. The shared
/// <see cref="ReplaceContext.CurretValue"/> and
/// <see cref="ReplaceContext.ShouldRewrite"/> properties drive the optional
/// AST replacement; the rest of the per-statement payload travels on this
/// subclass instead of being packed into <c>object State</c>.
/// </summary>
public class DynamicSqlAnalysisContext : ReplaceContext, ILocationContext
{
	/// <summary>
	/// All per-execution flags below are reset by EnterDynamicSqlExecution and each is cleared by
	/// its own Take or Exit method, so a flag is read only once.
	/// </summary>
	private bool hasDynamicSqlParsingError;

	/// <summary>
	/// Set by <c>DynamicSqlStatementProcessor.ParseDynamicSql</c> when the resolved text could not be parsed,
	/// even after the SOS-family fallback. Lets the resolver prefix the comment with
	/// the SNOWCONVERT0017 parsing block instead of the generic SNOWCONVERT0016.
	/// </summary>
	private bool dynamicSqlTextNotRecovered;

	/// <summary>
	/// Set by the resolver when the procedure body is a safe no-op after resolution: consumer-delegated, a
	/// qualified stored-procedure call, or a query-shaped statement. Suppresses the advisory SNOWCONVERT0016
	/// block; no particular comment code is implied.
	/// </summary>
	private bool dynamicSqlResolvesToCommentOnly;

	/// <summary>
	/// Raised when an unparsable handler branch is dropped during statement processing (for example
	/// a <c>RESIGNAL</c> block, which Snowflake Scripting cannot express). The originating
	/// SNOWCONVERT message already tells the user — the generated instrumentation must not
	/// reference the dropped branch, so the resolver cannot honestly render the standard
	/// "Warning code 17 + commented procedure" body. Advisory: the resolved text still lands
	/// commented-out; the procedure's parameters are preserved so callers of the original
	/// surface still type-check.
	/// </summary>
	private bool dynamicSqlUnparsedBranchDropped;

	/// <summary>
	/// External-procedure declarations whose fallback translations the handler declined to place
	/// (unresolved recovered <c>DECLARE CURSOR</c>, implicit <c>OPEN</c> statements) or whose
	/// branch never made it into the overload. They survive as commented text, so the resolver
	/// upgrades them to the SNOWCONVERT0017 parsing block — a bare one-line comment would
	/// otherwise leave a cursor loop skipping sql silently (SC-011716).
	/// </summary>
	private HashSet<int> dynamicSqlAbandonedBranchAssignmentIds;

	/// <summary>
	/// Set by <c>DynamicSqlStatementProcessor.ParseTextAndGetStatement</c> when the resolved text assigned to
	/// a translatable <c>EXEC('...')</c> argument could not be translated statement by statement because the
	/// shared parser recovered or threw. The assigned SQL keeps its language, so the resolver downgrades the
	/// standard SNOWCONVERT0016 block to SNOWCONVERT0017 for the resolved procedure.
	/// </summary>
	private bool dynamicSqlTextLeftUntranslated;

	private DynamicSqlScopeHandler scopeHandler;

	/// <summary>
	/// The scope handler driven by the visitor events; created on first access.
	/// </summary>
	public Miberia.Snow.Common.DynamicSql.Analysis.DynamicSqlScopeHandler ScopeHandler
	{
		// Created lazily because the SourceLanguage and ItemInstance initializers configure the
		// handler before any visit happens.
		get => scopeHandler ??= CreateScopeHandler();
	}

	private readonly SourceLanguage sourceLanguage;
	private Zenletia.Common.AST.IDecorable? itemInstance;

	public DynamicSqlAnalysisContext() : this(null)
	{
	}

	public DynamicSqlAnalysisContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
	{
	}

	/// <summary>The source language of the item under analysis; it drives the '+' treatment for the source dialect.</summary>
	/// <remarks>
	/// Assigning the language also updates <c>ScopeHandler.UnaryPlusIsIdentity</c>.
	/// <c>ItemInstance</c> is <c>required</c>, so a caller cannot
	/// construct a context that never sets it.
	/// </remarks>
	public SourceLanguage SourceLanguage
	{
		get => sourceLanguage;
		init
		{
			// The init accessor runs during object initialization, so the handler created here is
			// the same one the visitor later uses.
			sourceLanguage = value;
			// Only the dialects whose parser marks UnaryPlus passes the identity apply it.
			ScopeHandler.UnaryPlusIsIdentity =
				value == SourceLanguage.AzureSynapse || value == SourceLanguage.Transact;
		}
	}

	/// <summary>Whether '+' with a string literal operand builds a string in the source dialect.</summary>
	public bool PlusWithStringLiteralBuildsString { get; init; }

	/// <summary>
	/// Setting this also forwards the value to the scope handler, so both always refer to the same
	/// item.
	/// </summary>
	public required Zenletia.Common.AST.IDecorable ItemInstance
	{
		// Reading before assignment throws rather than returning null.
		get => itemInstance ?? throw new InvalidOperationException("ItemInstance has not been set.");
		set
		{
			itemInstance = value;
			ScopeHandler.ItemInstance = value;
		}
	}

	private DynamicSqlScopeHandler CreateScopeHandler()
	{
		// The evaluation factory reads PlusWithStringLiteralBuildsString each time it is invoked,
		// not when the handler is created, so the property's initializer order does not matter.
		return new DynamicSqlScopeHandler(
			(scope, currentNodeId) => new DynamicSqlEvaluationContext(scope, currentNodeId, PlusWithStringLiteralBuildsString),
			null);
	}

	/// <summary>
	/// The locator token of the origin of the current item's source builder, or <c>null</c>
	/// when it is not available.
	/// </summary>
	public AstLocatorToken? LocatorToken
	{
		get
		{
			var builder = CurrentItem.SourceBuilder;
			return builder?.Origin?.GetLocatorToken();
		}
	}

	protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
	{
		// The cast throws if the visitor does not raise events typed for this context.
		var events = (IDelegatorVisitorWithEvents<IAst, DynamicSqlAnalysisContext>)visitor;
		events.StartVisitEvent += OnStartVisit;
		events.EndVisitEvent += OnEndVisit;
		// Event handlers are attached before the base setup and detached in UnsetVisitor, so
		// repeated setup without unset would call the scope handler twice per node.
		base.SetupVisitor(visitor);
	}

	protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
	{
		var events = (IDelegatorVisitorWithEvents<IAst, DynamicSqlAnalysisContext>)visitor;
		events.StartVisitEvent -= OnStartVisit;
		events.EndVisitEvent -= OnEndVisit;
		base.UnsetVisitor(visitor);
	}

	/// <summary>
	/// The current <c>ISqlDynamicSqlExecution</c> statement being processed, or <c>null</c>
	/// when not processing EXEC(@x). Set by <c>DynamicSqlStatementProcessor.ProcessDynamicSqlExecution</c>;
	/// consumed by <c>ResolveVariables.VisitSqlIdentifierExpression</c> and
	/// <c>ResolveVariables.VisitSqlQualifiedExpression</c> to orchestrate SQL re-parsing.
	/// </summary>
	public ISqlDynamicSqlExecution CurrentDynamicSqlExecution { get; private set; }

	/// <summary>
	/// Records the execution being processed and resets the per-execution flags, so state
	/// from a previous execution does not leak into the next one.
	/// </summary>
	public void EnterDynamicSqlExecution(ISqlDynamicSqlExecution execution)
	{
		// Clearing every flag here keeps results from a previous execution out of the next one,
		// including the abandoned-id set, which resets to null.
		CurrentDynamicSqlExecution = execution;
		hasDynamicSqlParsingError = false;
		dynamicSqlTextNotRecovered = false;
		dynamicSqlResolvesToCommentOnly = false;
		dynamicSqlAbandonedBranchAssignmentIds = null;
		dynamicSqlUnparsedBranchDropped = false;
		dynamicSqlTextLeftUntranslated = false;
	}

	/// <summary>
	/// Records that the text currently being processed could not be parsed — such text becomes an
	/// opaque literal in the overload, so the STMT_SET_VARIABLE3001 this branch produces is expected.
	/// </summary>
	public void MarkDynamicSqlTextNotRecovered()
	{
		dynamicSqlTextNotRecovered = true;
	}

	/// <summary>
	/// Returns whether the processed text could not be recovered and clears the flag.
	/// </summary>
	public bool TakeDynamicSqlTextNotRecovered()
	{
		// Read-and-clear: a second call returns false until the flag is marked again.
		var value = dynamicSqlTextNotRecovered;
		dynamicSqlTextNotRecovered = false;
		return value;
	}

	/// <summary>
	/// Records that the fallback declined to translate the whole of the branch assigned to
	/// <paramref name="translatingAssignmentId"/> because an external-procedure declaration inside
	/// it was left commented out. The resolver upgrades the affected declarations' comments to the
	/// SNOWCONVERT0017 parsing block, since sql commented out inside a loop body is skipped silently.
	/// </summary>
	public void MarkDynamicSqlAbandonedBranchUntranslated(int translatingAssignmentId)
	{
		(dynamicSqlAbandonedBranchAssignmentIds ??= new HashSet<int>()).Add(translatingAssignmentId);
	}

	/// <summary>
	/// Hands off (and clears) the set of external-procedure declarations whose fallback
	/// translations were left commented out, so the resolver can upgrade their comments.
	/// </summary>
	public HashSet<int> TakeDynamicSqlAbandonedBranchAssignmentIds()
	{
		// Returns null when nothing was marked; callers must handle null, not just an empty set.
		var value = dynamicSqlAbandonedBranchAssignmentIds;
		dynamicSqlAbandonedBranchAssignmentIds = null;
		return value;
	}

	/// <summary>Records that the resolved text is a safe commented-block only.</summary>
	public void MarkDynamicSqlCommentOnly()
	{
		dynamicSqlResolvesToCommentOnly = true;
	}

	/// <summary>Returns whether the resolved text is a safe comment-only block and clears the flag.</summary>
	public bool TakeDynamicSqlCommentOnly()
	{
		var value = dynamicSqlResolvesToCommentOnly;
		dynamicSqlResolvesToCommentOnly = false;
		return value;
	}

	/// <summary>
	/// Records that a processed <c>EXEC('...')</c> argument's resolved text assigned a translatable
	/// <c>ISqlDynamicSqlExecution</c> but its SQL body could not be translated statement by statement.
	/// The block is kept commented out as SQL, so the resolver upgrades the standard SNOWCONVERT0016
	/// marker to SNOWCONVERT0017 instead of leaving the procedure looking directly reusable (SC-010217).
	/// </summary>
	public void MarkDynamicSqlTextLeftUntranslated()
	{
		dynamicSqlTextLeftUntranslated = true;
	}

	/// <summary>Returns whether dynamic SQL assigned but left SQL untranslated and clears the flag.</summary>
	public bool TakeDynamicSqlTextLeftUntranslated()
	{
		var value = dynamicSqlTextLeftUntranslated;
		dynamicSqlTextLeftUntranslated = false;
		return value;
	}

	/// <summary>
	/// Records that a handler branch with unparsable text was dropped outright during statement
	/// processing. The resolved text lands commented-out and token replacement drops the now
	/// branch-local declarations, but the processor never reports the drop to the resolver (its
	/// recorders only see <c>DynamicSqlParsingException</c> and EXEC-branch provenance losses).
	/// The resolver uses <see cref="TakeDynamicSqlUnparsedBranchDropped"/> to swap the "Warning
	/// code 17 + commented procedure" body for an advisory naming the dropped branch, so the
	/// generated instrumentation does not reference statements that were never converted.
	/// </summary>
	public void MarkDynamicSqlUnparsedBranchDropped()
	{
		dynamicSqlUnparsedBranchDropped = true;
	}

	/// <summary>Returns whether an unparsable handler branch was dropped and clears the flag.</summary>
	public bool TakeDynamicSqlUnparsedBranchDropped()
	{
		var value = dynamicSqlUnparsedBranchDropped;
		dynamicSqlUnparsedBranchDropped = false;
		return value;
	}

	/// <summary>
	/// The flag stays set until ExitDynamicSqlExecution or the next EnterDynamicSqlExecution clears
	/// it.
	/// </summary>
	public void MarkDynamicSqlParsingError()
	{
		hasDynamicSqlParsingError = true;
	}

	/// <summary>
	/// Reads and clears the parsing-error flag set by UnparseableDynamicSqlException handler.
	/// Call after DynamicSqlStatementProcessor result to decide whether to comment out.
	/// </summary>
	public bool ExitDynamicSqlExecution()
	{
		// ExitDynamicSqlExecution clears only the parsing-error flag, leaving
		// CurrentDynamicSqlExecution and the other flags as they are.
		var value = hasDynamicSqlParsingError;
		hasDynamicSqlParsingError = false;
		return value;
	}

	private void OnStartVisit(IAst node, DynamicSqlAnalysisContext context)
	{
		// Per-context scope handler (see CreateScopeHandler) keeps scope state isolated
		// across concurrent transformations.
		ScopeHandler.OnEnterNode(node);
	}

	private void OnEndVisit(IAst node, DynamicSqlAnalysisContext context)
	{
		ScopeHandler.OnExitNode(node);
	}
}
