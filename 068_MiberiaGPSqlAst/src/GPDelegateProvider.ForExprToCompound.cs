/*
 * Supplies the per-phase visitor handlers that GPDelegateProvider adds for a group of GP AST node
 * types, each method tagged by a DelegateRequest attribute with a number pair and one of five
 * phases: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Most node types do no work
 * of their own and pass node and ctx to the matching GPCompound handler, which then calls the
 * PgDelegateProvider compound handler, so a call runs GP type, then GPCompound, then the Pg base.
 * GPStat, GPLockTable and GPColumnReferenceStorageDirective skip that path and call base
 * statement, lock-table and table-element handlers directly. No fields are read or written; node
 * and ctx are passed along unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast;

public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
    //SqlForExprFragment
    [DelegateRequest(2, 85, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForExpr(GPForExpr node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// The GPForExpr exit handler mirrors the enter handler above, so a GPForExpr is entered and
    /// exited the same way as any GP compound unless one of these two is overridden.
    /// </summary>
    [DelegateRequest(2, 85, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForExpr(GPForExpr node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// GPStat goes straight to the Pg statement handler, not the compound path. The base. qualifier
    /// is required: an unqualified VisitStat(node, ctx) with a GPStat argument would bind to this
    /// same overload by C# overload rules and recurse until the stack overflows.
    /// </summary>
    [DelegateRequest(2, 86, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitStat(GPStat node, TContext ctx) => base.VisitStat(node, ctx);

    /// <summary>
    /// In the BeforeChildren phase, overriding this handler changes GPStat handling only, and
    /// leaves the other phases on the base path.
    /// </summary>
    [DelegateRequest(2, 86, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStat(GPStat node, TContext ctx) => base.BeforeChildrenStat(node, ctx);

    [DelegateRequest(2, 86, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStat(GPStat node, TContext ctx) => base.AfterChildrenStat(node, ctx);

    /// <summary>
    /// GPStat bypasses the GPCompound handlers in all five phases, so an override of
    /// EnterNodeCompound does not change how a statement is entered.
    /// </summary>
    [DelegateRequest(2, 86, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStat(GPStat node, TContext ctx) => base.EnterNodeStat(node, ctx);

    [DelegateRequest(2, 86, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStat(GPStat node, TContext ctx) => base.ExitNodeStat(node, ctx);
    //GPWithWithoutValidation
    [DelegateRequest(2, 87, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitWithWithoutValidation(GPWithWithoutValidation node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// When a node type converts to GPCompound, the unqualified BeforeChildrenCompound call binds
    /// to this class's GPCompound overload rather than the base one, because C# prefers applicable
    /// methods declared in the more derived class.
    /// </summary>
    [DelegateRequest(2, 87, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithWithoutValidation(GPWithWithoutValidation node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 87, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithWithoutValidation(GPWithWithoutValidation node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Worked path for this phase: EnterNodeWithWithoutValidation calls
    /// EnterNodeCompound(GPCompound), a virtual call a subclass can intercept, which then calls
    /// base.EnterNodeCompound, a fixed call into PgDelegateProvider.
    /// </summary>
    [DelegateRequest(2, 87, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithWithoutValidation(GPWithWithoutValidation node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 87, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithWithoutValidation(GPWithWithoutValidation node, TContext ctx) => ExitNodeCompound(node, ctx);
    //GPProtocolPrivilege
    [DelegateRequest(2, 88, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitProtocolPrivilege(GPProtocolPrivilege node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPProtocolPrivilege has no handling of its own. To change only this type, override one of
    /// its five handlers. The shared GPCompound handlers would also change every other type that
    /// forwards to them.
    /// </summary>
    [DelegateRequest(2, 88, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenProtocolPrivilege(GPProtocolPrivilege node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 88, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenProtocolPrivilege(GPProtocolPrivilege node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Entering a GPProtocolPrivilege is indistinguishable from entering a plain GPCompound unless
    /// this method is overridden.
    /// </summary>
    [DelegateRequest(2, 88, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeProtocolPrivilege(GPProtocolPrivilege node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 88, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeProtocolPrivilege(GPProtocolPrivilege node, TContext ctx) => ExitNodeCompound(node, ctx);
    //GPCoordinatorOption
    [DelegateRequest(2, 89, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCoordinatorOption(GPCoordinatorOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// The five GPCoordinatorOption handlers share one number pair and differ only in the phase
    /// value, as in every other node group in this class.
    /// </summary>
    [DelegateRequest(2, 89, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCoordinatorOption(GPCoordinatorOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 89, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCoordinatorOption(GPCoordinatorOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 89, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCoordinatorOption(GPCoordinatorOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// The exit handler pairs with EnterNodeCoordinatorOption; if an override of one pushes onto
    /// ctx, the other needs a matching override to keep ctx balanced.
    /// </summary>
    [DelegateRequest(2, 89, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCoordinatorOption(GPCoordinatorOption node, TContext ctx) => ExitNodeCompound(node, ctx);
    // lock dependon view 
    [DelegateRequest(2, 90, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLockTable(GPLockTable node, TContext ctx) => base.VisitLockTable(node, ctx);

    /// <summary>
    /// GPLockTable is routed to the base lock-table handler. Dropping base. would make the call
    /// pick this GPLockTable overload again, so it would never return.
    /// </summary>
    [DelegateRequest(2, 90, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockTable(GPLockTable node, TContext ctx) => base.BeforeChildrenLockTable(node, ctx);

    [DelegateRequest(2, 90, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockTable(GPLockTable node, TContext ctx) => base.AfterChildrenLockTable(node, ctx);

    /// <summary>
    /// Like GPStat, GPLockTable never reaches the GPCompound handlers in any phase, so compound
    /// overrides leave it untouched.
    /// </summary>
    [DelegateRequest(2, 90, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockTable(GPLockTable node, TContext ctx) => base.EnterNodeLockTable(node, ctx);

    [DelegateRequest(2, 90, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockTable(GPLockTable node, TContext ctx) => base.ExitNodeLockTable(node, ctx);
    // end lock dependon view
    [DelegateRequest(2, 106, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitPartitionAction(GPPartitionAction node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPPartitionAction is treated as a generic compound in every phase; its children are reached
    /// only through whatever the compound handlers do.
    /// </summary>
    [DelegateRequest(2, 106, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionAction(GPPartitionAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 106, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionAction(GPPartitionAction node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 106, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionAction(GPPartitionAction node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit for GPPartitionAction ends in base.ExitNodeCompound after one virtual hop through
    /// ExitNodeCompound(GPCompound).
    /// </summary>
    [DelegateRequest(2, 106, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionAction(GPPartitionAction node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// GPExecuteOnClause forwards the same way as the types above. Splitting the body across two
    /// lines does not change its behaviour.
    /// </summary>
    [DelegateRequest(2, 107, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExecuteOnClause(GPExecuteOnClause node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(2, 107, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExecuteOnClause(GPExecuteOnClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 107, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExecuteOnClause(GPExecuteOnClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 107, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExecuteOnClause(GPExecuteOnClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    /// <summary>
    /// An override of ExitNodeExecuteOnClause that should keep the default behaviour must still
    /// call ExitNodeCompound, or the base exit handling is skipped for this clause.
    /// </summary>
    [DelegateRequest(2, 107, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExecuteOnClause(GPExecuteOnClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);
    // GPExternalTableExecuteLocationOption

    [DelegateRequest(2, 108, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExternalTableExecuteLocationOption(GPExternalTableExecuteLocationOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPExternalTableExecuteLocationOption gets the compound treatment in the BeforeChildren
    /// phase, like its Visit handler just above.
    /// </summary>
    [DelegateRequest(2, 108, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalTableExecuteLocationOption(GPExternalTableExecuteLocationOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 108, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalTableExecuteLocationOption(GPExternalTableExecuteLocationOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 108, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalTableExecuteLocationOption(GPExternalTableExecuteLocationOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// All five phases of GPExternalTableExecuteLocationOption resolve to the GPCompound overloads,
    /// so its subtree is processed exactly like any other compound.
    /// </summary>
    [DelegateRequest(2, 108, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalTableExecuteLocationOption(GPExternalTableExecuteLocationOption node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPExternalTableExecuteLocationOption
    // GPExternalTableFormatOption
    [DelegateRequest(2, 109, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExternalTableFormatOption(GPExternalTableFormatOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPExternalTableFormatOption uses the same five compound forwards; no format-specific logic
    /// runs in this class.
    /// </summary>
    [DelegateRequest(2, 109, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalTableFormatOption(GPExternalTableFormatOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 109, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalTableFormatOption(GPExternalTableFormatOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 109, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalTableFormatOption(GPExternalTableFormatOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit for the format option delegates to ExitNodeCompound, keeping enter and exit symmetric
    /// with EnterNodeExternalTableFormatOption.
    /// </summary>
    [DelegateRequest(2, 109, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalTableFormatOption(GPExternalTableFormatOption node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPExternalTableFormatOption
    // GPFormatNamesOrAsterisk
    [DelegateRequest(2, 110, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFormatNamesOrAsterisk(GPFormatNamesOrAsterisk node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPFormatNamesOrAsterisk is handled as a compound whether it holds names or an asterisk;
    /// nothing here tells the two forms apart.
    /// </summary>
    [DelegateRequest(2, 110, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFormatNamesOrAsterisk(GPFormatNamesOrAsterisk node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 110, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFormatNamesOrAsterisk(GPFormatNamesOrAsterisk node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 110, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFormatNamesOrAsterisk(GPFormatNamesOrAsterisk node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Override this exit handler rather than the GPCompound one when only GPFormatNamesOrAsterisk
    /// needs different behaviour on exit.
    /// </summary>
    [DelegateRequest(2, 110, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFormatNamesOrAsterisk(GPFormatNamesOrAsterisk node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPFormatNamesOrAsterisk
    // GPColumnReferenceStorageDirective
    [DelegateRequest(2, 111, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitColumnReferenceStorageDirective(GPColumnReferenceStorageDirective node, TContext ctx) => base.VisitTableElement(node, ctx);

    /// <summary>
    /// GPColumnReferenceStorageDirective is handled as a table element, not a compound, so
    /// overriding the GPCompound handlers has no effect on it in any phase.
    /// </summary>
    [DelegateRequest(2, 111, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnReferenceStorageDirective(GPColumnReferenceStorageDirective node, TContext ctx) => base.BeforeChildrenTableElement(node, ctx);

    [DelegateRequest(2, 111, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnReferenceStorageDirective(GPColumnReferenceStorageDirective node, TContext ctx) => base.AfterChildrenTableElement(node, ctx);

    /// <summary>
    /// The base. qualifier here picks the Pg table-element handler directly and skips any override
    /// of a GP-level table-element handler in a subclass.
    /// </summary>
    [DelegateRequest(2, 111, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnReferenceStorageDirective(GPColumnReferenceStorageDirective node, TContext ctx) => base.EnterNodeTableElement(node, ctx);

    [DelegateRequest(2, 111, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnReferenceStorageDirective(GPColumnReferenceStorageDirective node, TContext ctx) => base.ExitNodeTableElement(node, ctx);
    // end GPColumnReferenceStorageDirective
    // GPAfterPartitionElement
    [DelegateRequest(2, 112, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAfterPartitionElement(GPAfterPartitionElement node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPAfterPartitionElement follows the compound path in the BeforeChildren phase as in the
    /// others.
    /// </summary>
    [DelegateRequest(2, 112, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAfterPartitionElement(GPAfterPartitionElement node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 112, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAfterPartitionElement(GPAfterPartitionElement node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 112, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAfterPartitionElement(GPAfterPartitionElement node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// When a subclass overrides ExitNodeCompound, the override also runs for this type, because
    /// the call here dispatches virtually.
    /// </summary>
    [DelegateRequest(2, 112, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAfterPartitionElement(GPAfterPartitionElement node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPAfterPartitionElement
    // GPPartitionElementBody
    [DelegateRequest(2, 113, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitPartitionElementBody(GPPartitionElementBody node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPPartitionElementBody relies on the compound handlers to handle its children; nothing here
    /// treats body contents specially.
    /// </summary>
    [DelegateRequest(2, 113, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionElementBody(GPPartitionElementBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 113, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionElementBody(GPPartitionElementBody node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 113, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionElementBody(GPPartitionElementBody node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit for GPPartitionElementBody ends in the Pg compound exit handler, two calls down.
    /// </summary>
    [DelegateRequest(2, 113, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionElementBody(GPPartitionElementBody node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPPartitionElementBody
    // GPPartitionType
    [DelegateRequest(2, 114, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitPartitionType(GPPartitionType node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// Worked path: BeforeChildrenPartitionType(node) calls BeforeChildrenCompound(node) on the
    /// GPCompound overload, which calls base.BeforeChildrenCompound(node) with the same node and
    /// ctx.
    /// </summary>
    [DelegateRequest(2, 114, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionType(GPPartitionType node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 114, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionType(GPPartitionType node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 114, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionType(GPPartitionType node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// GPPartitionType has no exit logic of its own beyond the compound exit.
    /// </summary>
    [DelegateRequest(2, 114, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionType(GPPartitionType node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPPartitionType
    // GPDistributedOptions
    [DelegateRequest(2, 115, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDistributedOptions(GPDistributedOptions node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// GPDistributedOptions is treated as a compound in every phase, so distribution options get no
    /// special visit order or context changes here.
    /// </summary>
    [DelegateRequest(2, 115, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDistributedOptions(GPDistributedOptions node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 115, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDistributedOptions(GPDistributedOptions node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 115, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDistributedOptions(GPDistributedOptions node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// This is the last per-type forwarder; each handler above that calls a compound method lands
    /// in the five GPCompound handlers below.
    /// </summary>
    [DelegateRequest(2, 115, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDistributedOptions(GPDistributedOptions node, TContext ctx) => ExitNodeCompound(node, ctx);
    // end GPDistributedOptions
    // GPCompound
    [DelegateRequest(2, 116, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCompound(GPCompound node, TContext ctx) => base.VisitCompound(node, ctx);

    /// <summary>
    /// The GPCompound handlers must call through base.: an unqualified call with a GPCompound
    /// argument would bind to the same overload and recurse endlessly.
    /// </summary>
    [DelegateRequest(2, 116, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(GPCompound node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// In the code above, twelve node types reach this handler in the AfterChildren phase, so a
    /// change here affects all of them at once.
    /// </summary>
    [DelegateRequest(2, 116, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(GPCompound node, TContext ctx) => base.AfterChildrenCompound(node, ctx);

    /// <summary>
    /// In the EnterNode phase, thirteen types in the code above reach this handler, the twelve
    /// clause and option types plus GPForExpr.
    /// </summary>
    [DelegateRequest(2, 116, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(GPCompound node, TContext ctx) => base.EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit closes the chain. Whatever the base compound exit handler does to ctx applies to every
    /// GP type routed here, so this should stay consistent with EnterNodeCompound.
    /// </summary>
    [DelegateRequest(2, 116, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(GPCompound node, TContext ctx) => base.ExitNodeCompound(node, ctx);
    // end GPCompound
}
