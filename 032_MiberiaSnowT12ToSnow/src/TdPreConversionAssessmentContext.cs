/*
 * Extends the pre-conversion assessment context so that, while the visitor walks the tree, each
 * node implementing ITdsScriptIoVisitable is handed to one shared ScriptIoHandler on entry through
 * Accept and on exit through Leave. SetupVisitor subscribes both handlers before the base setup
 * runs. UnsetVisitor snapshots the handler for CurrentScriptItem and then unsubscribes.
 * NestedSelectsInViewCount is a settable counter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.T12ToSnow.PreConversionAssessment;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

public class TdPreConversionAssessmentContext(
    AstSourceBuilder sourceBuilder,
    IAnsiSymbolResolver symbolResolver,
    ExceptionHandler? exceptionHandler = null)
    : PreConversionAssessmentContext(sourceBuilder, symbolResolver, exceptionHandler)
{
    public int NestedSelectsInViewCount { get; set; }
    private readonly ScriptIoHandler scriptIoHandler = new();

    /// <summary>
    /// The cast requires a visitor that raises start and end events with ScopeAwareContext; any
    /// other visitor throws InvalidCastException.
    /// </summary>
    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor) {
        var delegatorVisitor = (IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor;
        delegatorVisitor.StartVisitEvent += OnStartVisit;
        delegatorVisitor.EndVisitEvent += OnEndVisit;
        base.SetupVisitor(visitor);
    }

    /// <summary>
    /// The snapshot is taken first, so it reads CurrentScriptItem as it stands before
    /// base.UnsetVisitor runs.
    /// </summary>
    protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor) {
        scriptIoHandler.Snapshot(CurrentScriptItem);
        var delegatorVisitor = (IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor;
        delegatorVisitor.StartVisitEvent -= OnStartVisit;
        delegatorVisitor.EndVisitEvent -= OnEndVisit;
        base.UnsetVisitor(visitor);
    }

    private void OnStartVisit(IAst node, ScopeAwareContext context) {
        (node as ITdsScriptIoVisitable)?.Accept(scriptIoHandler);
    }

    private void OnEndVisit(IAst node, ScopeAwareContext context) {
        (node as ITdsScriptIoVisitable)?.Leave(scriptIoHandler);
    }
}
