/*
 * Declares per-node-type visitor hooks for a set of SQL keyword nodes, each a protected virtual
 * method that takes a node and a TContext and passes both unchanged to a broader handler. Most
 * forward to the matching Keyword handler (VisitKeyword, BeforeChildrenKeyword,
 * AfterChildrenKeyword, EnterNodeKeyword or ExitNodeKeyword), while the SqlTimeZoneHour and
 * SqlTimeZoneMinute hooks forward to the TimeZoneFieldKeyword handlers instead. Each hook carries
 * a DelegateRequest attribute holding 0, a number shared by all hooks of one node type, and the
 * VisitorRequest value that matches the handler it calls. A derived class can override one hook to
 * change one node type in one phase, or override a broader handler to change every hook that
 * forwards to it and is not itself overridden. No hook reads or writes fields; ctx is handed on
 * exactly as received.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The number 941 ties these two hooks to SqlOuterJoinTypeKeyword; each node type below repeats
    /// the pattern with its own number, so a hook added for this type lines up with the others only
    /// if it also uses 941.
    /// </summary>
    [DelegateRequest(0, 941, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOuterJoinTypeKeyword(SqlOuterJoinTypeKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// ExitNode counterpart of the hook above; overriding only one of the pair leaves the other on
    /// EnterNodeKeyword or ExitNodeKeyword, so enter-side and exit-side behaviour for this type can
    /// diverge.
    /// </summary>
    [DelegateRequest(0, 941, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOuterJoinTypeKeyword(SqlOuterJoinTypeKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// All SqlParameterStyle hooks carry 942; the node is handed to VisitKeyword as it is, which
    /// compiles only because a SqlParameterStyle is accepted where VisitKeyword expects its node.
    /// </summary>
    [DelegateRequest(0, 942, VisitorRequest.Visit)]
    protected virtual void VisitParameterStyle(SqlParameterStyle node, TContext ctx) => VisitKeyword(node, ctx);

    /// <summary>
    /// The call returns nothing, so an override that wants to record something about this node
    /// before its children must do it through ctx or through state of its own.
    /// </summary>
    [DelegateRequest(0, 942, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterStyle(SqlParameterStyle node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// An override that still wants the shared keyword behaviour must call base or
    /// AfterChildrenKeyword itself, since replacing the body drops the forwarding.
    /// </summary>
    [DelegateRequest(0, 942, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterStyle(SqlParameterStyle node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// Same delegation as the two hooks above, paired with the EnterNode request value.
    /// </summary>
    [DelegateRequest(0, 942, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterStyle(SqlParameterStyle node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Closes the five SqlParameterStyle hooks; attribute value and handler name always agree, here
    /// ExitNode and ExitNodeKeyword.
    /// </summary>
    [DelegateRequest(0, 942, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterStyle(SqlParameterStyle node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 943 marks the SqlPivotUnpivotKeyword hooks; like every group, the five bodies differ only in
    /// which Keyword handler they call.
    /// </summary>
    [DelegateRequest(0, 943, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnpivotKeyword(SqlPivotUnpivotKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 943, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnpivotKeyword(SqlPivotUnpivotKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// A mismatch between the VisitorRequest value and the handler called would route this node to
    /// the wrong phase of the shared logic, so the two are kept in step.
    /// </summary>
    [DelegateRequest(0, 943, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnpivotKeyword(SqlPivotUnpivotKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 943, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnpivotKeyword(SqlPivotUnpivotKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(0, 943, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnpivotKeyword(SqlPivotUnpivotKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlRefValueKeyword hooks use 944; none of them inspects the node, so every keyword of this
    /// type gets identical treatment unless a subclass overrides.
    /// </summary>
    [DelegateRequest(0, 944, VisitorRequest.Visit)]
    protected virtual void VisitRefValueKeyword(SqlRefValueKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 944, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRefValueKeyword(SqlRefValueKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 944, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRefValueKeyword(SqlRefValueKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 944, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRefValueKeyword(SqlRefValueKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Exit hook for SqlRefValueKeyword; the same node and ctx references reach ExitNodeKeyword.
    /// </summary>
    [DelegateRequest(0, 944, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRefValueKeyword(SqlRefValueKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 945 groups the SqlRelyNorelyKeyword hooks.
    /// </summary>
    [DelegateRequest(0, 945, VisitorRequest.Visit)]
    protected virtual void VisitRelyNorelyKeyword(SqlRelyNorelyKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 945, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRelyNorelyKeyword(SqlRelyNorelyKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 945, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRelyNorelyKeyword(SqlRelyNorelyKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 945, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRelyNorelyKeyword(SqlRelyNorelyKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Last SqlRelyNorelyKeyword hook, delegating to ExitNodeKeyword like its siblings.
    /// </summary>
    [DelegateRequest(0, 945, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRelyNorelyKeyword(SqlRelyNorelyKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlReturnBehaviorKeyword uses 946; a null node or ctx is not checked here and reaches
    /// VisitKeyword as given.
    /// </summary>
    [DelegateRequest(0, 946, VisitorRequest.Visit)]
    protected virtual void VisitReturnBehaviorKeyword(SqlReturnBehaviorKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 946, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnBehaviorKeyword(SqlReturnBehaviorKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 946, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnBehaviorKeyword(SqlReturnBehaviorKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 946, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnBehaviorKeyword(SqlReturnBehaviorKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Exit phase for SqlReturnBehaviorKeyword, with the same pass-through as the other exit hooks.
    /// </summary>
    [DelegateRequest(0, 946, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnBehaviorKeyword(SqlReturnBehaviorKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 947 identifies the SqlRollUpCubeKeyword hooks.
    /// </summary>
    [DelegateRequest(0, 947, VisitorRequest.Visit)]
    protected virtual void VisitRollUpCubeKeyword(SqlRollUpCubeKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 947, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRollUpCubeKeyword(SqlRollUpCubeKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 947, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRollUpCubeKeyword(SqlRollUpCubeKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 947, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRollUpCubeKeyword(SqlRollUpCubeKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Ends the SqlRollUpCubeKeyword group; overriding ExitNodeKeyword changes this hook too as
    /// long as it is not overridden itself.
    /// </summary>
    [DelegateRequest(0, 947, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRollUpCubeKeyword(SqlRollUpCubeKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlRoutineKeyword hooks share 948 and forward to the generic Keyword handlers.
    /// </summary>
    [DelegateRequest(0, 948, VisitorRequest.Visit)]
    protected virtual void VisitRoutineKeyword(SqlRoutineKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 948, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineKeyword(SqlRoutineKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 948, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutineKeyword(SqlRoutineKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 948, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutineKeyword(SqlRoutineKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Exit hook for SqlRoutineKeyword, delegating without extra work.
    /// </summary>
    [DelegateRequest(0, 948, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutineKeyword(SqlRoutineKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 949 marks the SqlRowRowsKeyword hooks.
    /// </summary>
    [DelegateRequest(0, 949, VisitorRequest.Visit)]
    protected virtual void VisitRowRowsKeyword(SqlRowRowsKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 949, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowRowsKeyword(SqlRowRowsKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 949, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowRowsKeyword(SqlRowRowsKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 949, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowRowsKeyword(SqlRowRowsKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Last of the SqlRowRowsKeyword hooks; virtual dispatch picks the most derived override of
    /// ExitNodeKeyword at run time.
    /// </summary>
    [DelegateRequest(0, 949, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowRowsKeyword(SqlRowRowsKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlRowStatementKeyword is tagged 950 in each of its five attributes.
    /// </summary>
    [DelegateRequest(0, 950, VisitorRequest.Visit)]
    protected virtual void VisitRowStatementKeyword(SqlRowStatementKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 950, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowStatementKeyword(SqlRowStatementKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 950, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowStatementKeyword(SqlRowStatementKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 950, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowStatementKeyword(SqlRowStatementKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Exit hook for SqlRowStatementKeyword.
    /// </summary>
    [DelegateRequest(0, 950, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowStatementKeyword(SqlRowStatementKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 951 groups the SqlStartEndKeyword hooks; the numbers rise by one per Keyword-routed type in
    /// this run, from 941 to 957.
    /// </summary>
    [DelegateRequest(0, 951, VisitorRequest.Visit)]
    protected virtual void VisitStartEndKeyword(SqlStartEndKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 951, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStartEndKeyword(SqlStartEndKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 951, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStartEndKeyword(SqlStartEndKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 951, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStartEndKeyword(SqlStartEndKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Closes the SqlStartEndKeyword group with the ExitNode pass-through.
    /// </summary>
    [DelegateRequest(0, 951, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStartEndKeyword(SqlStartEndKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlSystemBusinessTimeKeyword hooks carry 952.
    /// </summary>
    [DelegateRequest(0, 952, VisitorRequest.Visit)]
    protected virtual void VisitSystemBusinessTimeKeyword(SqlSystemBusinessTimeKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 952, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemBusinessTimeKeyword(SqlSystemBusinessTimeKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 952, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemBusinessTimeKeyword(SqlSystemBusinessTimeKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 952, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemBusinessTimeKeyword(SqlSystemBusinessTimeKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Exit hook for SqlSystemBusinessTimeKeyword, forwarding to ExitNodeKeyword.
    /// </summary>
    [DelegateRequest(0, 952, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemBusinessTimeKeyword(SqlSystemBusinessTimeKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 953 marks the SqlTargetSourceKeyword hooks.
    /// </summary>
    [DelegateRequest(0, 953, VisitorRequest.Visit)]
    protected virtual void VisitTargetSourceKeyword(SqlTargetSourceKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 953, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTargetSourceKeyword(SqlTargetSourceKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 953, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTargetSourceKeyword(SqlTargetSourceKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 953, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTargetSourceKeyword(SqlTargetSourceKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Ends the SqlTargetSourceKeyword group.
    /// </summary>
    [DelegateRequest(0, 953, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTargetSourceKeyword(SqlTargetSourceKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlTempOrTemporaryKeyword uses 954 for all five of its hooks.
    /// </summary>
    [DelegateRequest(0, 954, VisitorRequest.Visit)]
    protected virtual void VisitTempOrTemporaryKeyword(SqlTempOrTemporaryKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 954, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTempOrTemporaryKeyword(SqlTempOrTemporaryKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 954, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTempOrTemporaryKeyword(SqlTempOrTemporaryKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 954, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTempOrTemporaryKeyword(SqlTempOrTemporaryKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Last hook routed to the Keyword handlers before the time zone pair.
    /// </summary>
    [DelegateRequest(0, 954, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTempOrTemporaryKeyword(SqlTempOrTemporaryKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlTimeZoneHour is the first node here not routed to the Keyword handlers: its five hooks,
    /// all tagged 39, call the TimeZoneFieldKeyword variants, so overriding VisitKeyword does not
    /// reach it through these methods.
    /// </summary>
    [DelegateRequest(0, 39, VisitorRequest.Visit)]
    protected virtual void VisitTimeZoneHour(SqlTimeZoneHour node, TContext ctx) => VisitTimeZoneFieldKeyword(node, ctx);

    /// <summary>
    /// Before-children hook for SqlTimeZoneHour; the node goes to
    /// BeforeChildrenTimeZoneFieldKeyword, which must accept a SqlTimeZoneHour for this to compile.
    /// </summary>
    [DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeZoneHour(SqlTimeZoneHour node, TContext ctx) => BeforeChildrenTimeZoneFieldKeyword(node, ctx);

    [DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeZoneHour(SqlTimeZoneHour node, TContext ctx) => AfterChildrenTimeZoneFieldKeyword(node, ctx);

    [DelegateRequest(0, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeZoneHour(SqlTimeZoneHour node, TContext ctx) => EnterNodeTimeZoneFieldKeyword(node, ctx);

    /// <summary>
    /// Exit hook for SqlTimeZoneHour, sharing ExitNodeTimeZoneFieldKeyword with the minute node
    /// below.
    /// </summary>
    [DelegateRequest(0, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimeZoneHour(SqlTimeZoneHour node, TContext ctx) => ExitNodeTimeZoneFieldKeyword(node, ctx);

    /// <summary>
    /// SqlTimeZoneMinute follows the same route with 40; overriding VisitTimeZoneFieldKeyword
    /// changes both this type and SqlTimeZoneHour unless either hook is overridden itself.
    /// </summary>
    [DelegateRequest(0, 40, VisitorRequest.Visit)]
    protected virtual void VisitTimeZoneMinute(SqlTimeZoneMinute node, TContext ctx) => VisitTimeZoneFieldKeyword(node, ctx);

    [DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeZoneMinute(SqlTimeZoneMinute node, TContext ctx) => BeforeChildrenTimeZoneFieldKeyword(node, ctx);

    [DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeZoneMinute(SqlTimeZoneMinute node, TContext ctx) => AfterChildrenTimeZoneFieldKeyword(node, ctx);

    [DelegateRequest(0, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeZoneMinute(SqlTimeZoneMinute node, TContext ctx) => EnterNodeTimeZoneFieldKeyword(node, ctx);

    /// <summary>
    /// Closes the time zone pair; SqlTimeZoneHour and SqlTimeZoneMinute can still be told apart
    /// only by overriding their own hooks.
    /// </summary>
    [DelegateRequest(0, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimeZoneMinute(SqlTimeZoneMinute node, TContext ctx) => ExitNodeTimeZoneFieldKeyword(node, ctx);

    /// <summary>
    /// Back to the Keyword handlers: 955 tags the SqlTrueFalseKeyword hooks.
    /// </summary>
    [DelegateRequest(0, 955, VisitorRequest.Visit)]
    protected virtual void VisitTrueFalseKeyword(SqlTrueFalseKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 955, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTrueFalseKeyword(SqlTrueFalseKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 955, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTrueFalseKeyword(SqlTrueFalseKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 955, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTrueFalseKeyword(SqlTrueFalseKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Exit hook for SqlTrueFalseKeyword.
    /// </summary>
    [DelegateRequest(0, 955, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTrueFalseKeyword(SqlTrueFalseKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SqlTypeOrDomainKeyword hooks share 956.
    /// </summary>
    [DelegateRequest(0, 956, VisitorRequest.Visit)]
    protected virtual void VisitTypeOrDomainKeyword(SqlTypeOrDomainKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 956, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeOrDomainKeyword(SqlTypeOrDomainKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 956, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeOrDomainKeyword(SqlTypeOrDomainKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 956, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeOrDomainKeyword(SqlTypeOrDomainKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Last SqlTypeOrDomainKeyword hook, forwarding to ExitNodeKeyword.
    /// </summary>
    [DelegateRequest(0, 956, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeOrDomainKeyword(SqlTypeOrDomainKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// 957 tags the SqlUpdateDeleteKeyword hooks, the highest number in this run.
    /// </summary>
    [DelegateRequest(0, 957, VisitorRequest.Visit)]
    protected virtual void VisitUpdateDeleteKeyword(SqlUpdateDeleteKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(0, 957, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateDeleteKeyword(SqlUpdateDeleteKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// Like every hook here it returns void and passes ctx unchanged, so its only effect is
    /// whatever AfterChildrenKeyword, or an override of this method, does.
    /// </summary>
    [DelegateRequest(0, 957, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateDeleteKeyword(SqlUpdateDeleteKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
}
