/*
 * Each nested class adapts one AST node type to the enclosing provider. Each derives from
 * AstDelegate<TNode, TContext>, keeps a reference to the provider that built it, and turns its
 * five traversal hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) into calls on
 * the provider method named after the hook and the node type. Control runs from the visitor
 * framework into a delegate and straight back into the provider, with node and context passed
 * through unchanged. Apart from that owner reference the delegates hold no state, so whatever a
 * traversal accumulates lives in the provider or in the TContext value. The VisitorRequest given
 * to each constructor goes only to the base class, which decides when and in what order the hooks
 * fire.
 */
namespace Miberia.T12Data.Script.Ast {
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.AnsiSql.AST;
    using Miberia.T12Data.Sql.Ast;

    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> {
        /// <summary>
        /// Routes traversal of TdsMLNotifyLow nodes to the provider. The base is closed over
        /// TdsMLNotifyLow, so every override below receives the node already typed. No cast happens
        /// here, and the provider's MLNotifyLow methods can rely on that type.
        /// </summary>
        private class MLNotifyLowDelegate : AstDelegate<TdsMLNotifyLow, TContext> {
            /// <summary>
            /// Back-reference to the provider whose methods receive every hook call. It is
            /// readonly, so a delegate stays bound to one provider for its whole life.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base constructor untouched. This class never reads it, so
            /// whatever it selects takes effect only through AstDelegate.
            /// </summary>
            public MLNotifyLowDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                // No null check is made, so a null owner would surface as a NullReferenceException
                // when the first hook runs, not at construction.
                this.owner = owner;
            }


            /// <summary>
            /// Passes node and ctx on exactly as received. Any effect of visiting comes solely from
            /// the provider's VisitMLNotifyLow.
            /// </summary>
            protected override void Visit(TdsMLNotifyLow node, TContext ctx) {
                // Because the delegate is nested, it may call the owner's members whatever their
                // access level, so the target method need not be public.
                owner.VisitMLNotifyLow(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren each map to the provider method with the same
            /// prefix. Crossing the two targets would swap pre-child and post-child work without
            /// any compile error, since both have the same signature.
            /// </summary>
            protected override void BeforeChildren(TdsMLNotifyLow node, TContext ctx) {
                owner.BeforeChildrenMLNotifyLow(node, ctx);
            }

            protected override void AfterChildren(TdsMLNotifyLow node, TContext ctx) {
                owner.AfterChildrenMLNotifyLow(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode go to their own provider methods, separate from the
            /// Before/AfterChildren pair, so the provider can tell all four moments apart.
            /// </summary>
            protected override void EnterNode(TdsMLNotifyLow node, TContext ctx) {
                owner.EnterNodeMLNotifyLow(node, ctx);
            }

            protected override void ExitNode(TdsMLNotifyLow node, TContext ctx) {
                owner.ExitNodeMLNotifyLow(node, ctx);
            }
        }
        /// <summary>
        /// Same forwarding shape for TdsMLNullIfExpression: five hooks, each sent to the provider
        /// method whose name is the hook name followed by MLNullIfExpression.
        /// </summary>
        private class MLNullIfExpressionDelegate : AstDelegate<TdsMLNullIfExpression, TContext> {
            /// <summary>
            /// Set only in the constructor. The delegate keeps no other state, so reusing one
            /// instance across traversals shares nothing but this reference.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// As a private nested type of TdsDelegateProvider&lt;TContext&gt;, this class can only
            /// be constructed from code inside that provider, and it uses the provider's TContext.
            /// </summary>
            public MLNullIfExpressionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// The override's parameter type fixes which node reaches VisitMLNullIfExpression. A
            /// node of another type is never handed to it through this delegate.
            /// </summary>
            protected override void Visit(TdsMLNullIfExpression node, TContext ctx) {
                owner.VisitMLNullIfExpression(node, ctx);
            }

            protected override void BeforeChildren(TdsMLNullIfExpression node, TContext ctx) {
                owner.BeforeChildrenMLNullIfExpression(node, ctx);
            }

            protected override void AfterChildren(TdsMLNullIfExpression node, TContext ctx) {
                owner.AfterChildrenMLNullIfExpression(node, ctx);
            }

            protected override void EnterNode(TdsMLNullIfExpression node, TContext ctx) {
                owner.EnterNodeMLNullIfExpression(node, ctx);
            }

            protected override void ExitNode(TdsMLNullIfExpression node, TContext ctx) {
                owner.ExitNodeMLNullIfExpression(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLNullsOrBlanks nodes. Both the node type and the provider method suffix
        /// are MLNullsOrBlanks, and a new hook added here must follow the same
        /// hook-name-plus-suffix pattern.
        /// </summary>
        private class MLNullsOrBlanksDelegate : AstDelegate<TdsMLNullsOrBlanks, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLNullsOrBlanksDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                // The owner is stored before any hook can run, since the base constructor has
                // already returned by the time this assignment happens and no override is called
                // from here.
                this.owner = owner;
            }


            /// <summary>
            /// Body is a single call, so behaviour for this node type is changed in the provider's
            /// VisitMLNullsOrBlanks, not here.
            /// </summary>
            protected override void Visit(TdsMLNullsOrBlanks node, TContext ctx) {
                owner.VisitMLNullsOrBlanks(node, ctx);
            }

            protected override void BeforeChildren(TdsMLNullsOrBlanks node, TContext ctx) {
                owner.BeforeChildrenMLNullsOrBlanks(node, ctx);
            }

            protected override void AfterChildren(TdsMLNullsOrBlanks node, TContext ctx) {
                owner.AfterChildrenMLNullsOrBlanks(node, ctx);
            }

            protected override void EnterNode(TdsMLNullsOrBlanks node, TContext ctx) {
                owner.EnterNodeMLNullsOrBlanks(node, ctx);
            }

            protected override void ExitNode(TdsMLNullsOrBlanks node, TContext ctx) {
                owner.ExitNodeMLNullsOrBlanks(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMloadUnit. Its spelling, with a lower-case "load", is kept in every
        /// provider method it calls, such as VisitMloadUnit, so a rename must change the node type
        /// and all five targets together.
        /// </summary>
        private class MloadUnitDelegate : AstDelegate<TdsMloadUnit, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MloadUnitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMloadUnit with the same node and context, adding no work of its own
            /// before or after the call.
            /// </summary>
            protected override void Visit(TdsMloadUnit node, TContext ctx) {
                owner.VisitMloadUnit(node, ctx);
            }

            protected override void BeforeChildren(TdsMloadUnit node, TContext ctx) {
                owner.BeforeChildrenMloadUnit(node, ctx);
            }

            /// <summary>
            /// An exception thrown by AfterChildrenMloadUnit propagates straight out of this
            /// override, as none of these hooks catch anything.
            /// </summary>
            protected override void AfterChildren(TdsMloadUnit node, TContext ctx) {
                owner.AfterChildrenMloadUnit(node, ctx);
            }

            protected override void EnterNode(TdsMloadUnit node, TContext ctx) {
                owner.EnterNodeMloadUnit(node, ctx);
            }

            protected override void ExitNode(TdsMloadUnit node, TContext ctx) {
                owner.ExitNodeMloadUnit(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLPauseAcquisition. It follows the same one-call-per-hook shape,
        /// targeting methods suffixed MLPauseAcquisition.
        /// </summary>
        private class MLPauseAcquisitionDelegate : AstDelegate<TdsMLPauseAcquisition, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider explicitly instead of relying on an implicit outer instance,
            /// because C# nested classes have no access to an enclosing instance unless given one.
            /// </summary>
            public MLPauseAcquisitionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            protected override void Visit(TdsMLPauseAcquisition node, TContext ctx) {
                owner.VisitMLPauseAcquisition(node, ctx);
            }

            protected override void BeforeChildren(TdsMLPauseAcquisition node, TContext ctx) {
                owner.BeforeChildrenMLPauseAcquisition(node, ctx);
            }

            protected override void AfterChildren(TdsMLPauseAcquisition node, TContext ctx) {
                owner.AfterChildrenMLPauseAcquisition(node, ctx);
            }

            protected override void EnterNode(TdsMLPauseAcquisition node, TContext ctx) {
                owner.EnterNodeMLPauseAcquisition(node, ctx);
            }

            protected override void ExitNode(TdsMLPauseAcquisition node, TContext ctx) {
                owner.ExitNodeMLPauseAcquisition(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLQueue nodes. Each hook is sent to the provider method ending in
        /// MLQueue.
        /// </summary>
        private class MLQueueDelegate : AstDelegate<TdsMLQueue, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLQueueDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// The ctx argument is the traversal context owned by the caller. This delegate neither
            /// keeps nor replaces it, so the provider sees the same ctx on every hook for a
            /// traversal.
            /// </summary>
            protected override void Visit(TdsMLQueue node, TContext ctx) {
                owner.VisitMLQueue(node, ctx);
            }

            protected override void BeforeChildren(TdsMLQueue node, TContext ctx) {
                owner.BeforeChildrenMLQueue(node, ctx);
            }

            protected override void AfterChildren(TdsMLQueue node, TContext ctx) {
                owner.AfterChildrenMLQueue(node, ctx);
            }

            protected override void EnterNode(TdsMLQueue node, TContext ctx) {
                owner.EnterNodeMLQueue(node, ctx);
            }

            protected override void ExitNode(TdsMLQueue node, TContext ctx) {
                owner.ExitNodeMLQueue(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLQuit nodes. It has no extra logic, so anything specific to this node
        /// lives in the provider's MLQuit methods.
        /// </summary>
        private class MLQuitDelegate : AstDelegate<TdsMLQuit, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLQuitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Single delegation to VisitMLQuit. Removing it would leave this node type unhandled
            /// even though the delegate still exists.
            /// </summary>
            protected override void Visit(TdsMLQuit node, TContext ctx) {
                owner.VisitMLQuit(node, ctx);
            }

            protected override void BeforeChildren(TdsMLQuit node, TContext ctx) {
                owner.BeforeChildrenMLQuit(node, ctx);
            }

            protected override void AfterChildren(TdsMLQuit node, TContext ctx) {
                owner.AfterChildrenMLQuit(node, ctx);
            }

            protected override void EnterNode(TdsMLQuit node, TContext ctx) {
                owner.EnterNodeMLQuit(node, ctx);
            }

            protected override void ExitNode(TdsMLQuit node, TContext ctx) {
                owner.ExitNodeMLQuit(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLReleaseMLoad. Note the mixed casing: the provider methods are suffixed
        /// MLReleaseMLoad, matching the node type name exactly.
        /// </summary>
        private class MLReleaseMLoadDelegate : AstDelegate<TdsMLReleaseMLoad, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLReleaseMLoadDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMLReleaseMLoad. Its signature matches the other hooks, which is
            /// what lets each call pass node and ctx straight through.
            /// </summary>
            protected override void Visit(TdsMLReleaseMLoad node, TContext ctx) {
                owner.VisitMLReleaseMLoad(node, ctx);
            }

            protected override void BeforeChildren(TdsMLReleaseMLoad node, TContext ctx) {
                owner.BeforeChildrenMLReleaseMLoad(node, ctx);
            }

            protected override void AfterChildren(TdsMLReleaseMLoad node, TContext ctx) {
                owner.AfterChildrenMLReleaseMLoad(node, ctx);
            }

            protected override void EnterNode(TdsMLReleaseMLoad node, TContext ctx) {
                owner.EnterNodeMLReleaseMLoad(node, ctx);
            }

            protected override void ExitNode(TdsMLReleaseMLoad node, TContext ctx) {
                owner.ExitNodeMLReleaseMLoad(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLRouteMessages. Its five hooks target the provider methods ending in
        /// MLRouteMessages.
        /// </summary>
        private class MLRouteMessagesDelegate : AstDelegate<TdsMLRouteMessages, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLRouteMessagesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// The call is synchronous, so the hook does not return to the base until
            /// VisitMLRouteMessages has finished.
            /// </summary>
            protected override void Visit(TdsMLRouteMessages node, TContext ctx) {
                owner.VisitMLRouteMessages(node, ctx);
            }

            protected override void BeforeChildren(TdsMLRouteMessages node, TContext ctx) {
                owner.BeforeChildrenMLRouteMessages(node, ctx);
            }

            protected override void AfterChildren(TdsMLRouteMessages node, TContext ctx) {
                owner.AfterChildrenMLRouteMessages(node, ctx);
            }

            protected override void EnterNode(TdsMLRouteMessages node, TContext ctx) {
                owner.EnterNodeMLRouteMessages(node, ctx);
            }

            protected override void ExitNode(TdsMLRouteMessages node, TContext ctx) {
                owner.ExitNodeMLRouteMessages(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLSessions nodes. It is kept separate from the MLSessionsMin adapter
        /// below because the node types differ, and each generic base accepts only its own type.
        /// </summary>
        private class MLSessionsDelegate : AstDelegate<TdsMLSessions, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLSessionsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Dispatches to VisitMLSessions. A TdsMLSessionsMin node reaches the MLSessionsMin
            /// methods instead, since each override's parameter type decides the target.
            /// </summary>
            protected override void Visit(TdsMLSessions node, TContext ctx) {
                owner.VisitMLSessions(node, ctx);
            }

            protected override void BeforeChildren(TdsMLSessions node, TContext ctx) {
                owner.BeforeChildrenMLSessions(node, ctx);
            }

            protected override void AfterChildren(TdsMLSessions node, TContext ctx) {
                owner.AfterChildrenMLSessions(node, ctx);
            }

            protected override void EnterNode(TdsMLSessions node, TContext ctx) {
                owner.EnterNodeMLSessions(node, ctx);
            }

            protected override void ExitNode(TdsMLSessions node, TContext ctx) {
                owner.ExitNodeMLSessions(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLSessionsMin nodes. It has the same structure as MLSessionsDelegate but
        /// forwards to the provider methods suffixed MLSessionsMin.
        /// </summary>
        private class MLSessionsMinDelegate : AstDelegate<TdsMLSessionsMin, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLSessionsMinDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards unchanged to VisitMLSessionsMin.
            /// </summary>
            protected override void Visit(TdsMLSessionsMin node, TContext ctx) {
                owner.VisitMLSessionsMin(node, ctx);
            }

            protected override void BeforeChildren(TdsMLSessionsMin node, TContext ctx) {
                owner.BeforeChildrenMLSessionsMin(node, ctx);
            }

            protected override void AfterChildren(TdsMLSessionsMin node, TContext ctx) {
                owner.AfterChildrenMLSessionsMin(node, ctx);
            }

            protected override void EnterNode(TdsMLSessionsMin node, TContext ctx) {
                owner.EnterNodeMLSessionsMin(node, ctx);
            }

            protected override void ExitNode(TdsMLSessionsMin node, TContext ctx) {
                owner.ExitNodeMLSessionsMin(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLSetVariableConcatenation. It is distinct from
        /// MLVariableConcatenationDelegate and ConcatenationDelegate further down, each bound to
        /// its own node type and provider suffix.
        /// </summary>
        private class MLSetVariableConcatenationDelegate : AstDelegate<TdsMLSetVariableConcatenation, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLSetVariableConcatenationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Sends the node to VisitMLSetVariableConcatenation. Confusing this target with the
            /// similarly named MLVariableConcatenation methods would still compile only if the node
            /// types were compatible, so the exact suffix matters.
            /// </summary>
            protected override void Visit(TdsMLSetVariableConcatenation node, TContext ctx) {
                owner.VisitMLSetVariableConcatenation(node, ctx);
            }

            protected override void BeforeChildren(TdsMLSetVariableConcatenation node, TContext ctx) {
                owner.BeforeChildrenMLSetVariableConcatenation(node, ctx);
            }

            protected override void AfterChildren(TdsMLSetVariableConcatenation node, TContext ctx) {
                owner.AfterChildrenMLSetVariableConcatenation(node, ctx);
            }

            protected override void EnterNode(TdsMLSetVariableConcatenation node, TContext ctx) {
                owner.EnterNodeMLSetVariableConcatenation(node, ctx);
            }

            protected override void ExitNode(TdsMLSetVariableConcatenation node, TContext ctx) {
                owner.ExitNodeMLSetVariableConcatenation(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLSleep nodes, forwarding each hook to the provider method ending in
        /// MLSleep.
        /// </summary>
        private class MLSleepDelegate : AstDelegate<TdsMLSleep, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLSleepDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwarding only: no value is inspected or altered before VisitMLSleep runs.
            /// </summary>
            protected override void Visit(TdsMLSleep node, TContext ctx) {
                owner.VisitMLSleep(node, ctx);
            }

            protected override void BeforeChildren(TdsMLSleep node, TContext ctx) {
                owner.BeforeChildrenMLSleep(node, ctx);
            }

            protected override void AfterChildren(TdsMLSleep node, TContext ctx) {
                owner.AfterChildrenMLSleep(node, ctx);
            }

            protected override void EnterNode(TdsMLSleep node, TContext ctx) {
                owner.EnterNodeMLSleep(node, ctx);
            }

            protected override void ExitNode(TdsMLSleep node, TContext ctx) {
                owner.ExitNodeMLSleep(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLSystem nodes, with hooks mapped to the provider methods ending in
        /// MLSystem.
        /// </summary>
        private class MLSystemDelegate : AstDelegate<TdsMLSystem, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLSystemDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Delegates to VisitMLSystem with the original node reference.
            /// </summary>
            protected override void Visit(TdsMLSystem node, TContext ctx) {
                owner.VisitMLSystem(node, ctx);
            }

            protected override void BeforeChildren(TdsMLSystem node, TContext ctx) {
                owner.BeforeChildrenMLSystem(node, ctx);
            }

            protected override void AfterChildren(TdsMLSystem node, TContext ctx) {
                owner.AfterChildrenMLSystem(node, ctx);
            }

            protected override void EnterNode(TdsMLSystem node, TContext ctx) {
                owner.EnterNodeMLSystem(node, ctx);
            }

            protected override void ExitNode(TdsMLSystem node, TContext ctx) {
                owner.ExitNodeMLSystem(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLTable. The related TdsMLTableWait node has its own delegate, so a
        /// change to table handling may need to be made in both sets of provider methods.
        /// </summary>
        private class MLTableDelegate : AstDelegate<TdsMLTable, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLTableDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMLTable only. MLTableWait nodes do not pass through here.
            /// </summary>
            protected override void Visit(TdsMLTable node, TContext ctx) {
                owner.VisitMLTable(node, ctx);
            }

            protected override void BeforeChildren(TdsMLTable node, TContext ctx) {
                owner.BeforeChildrenMLTable(node, ctx);
            }

            protected override void AfterChildren(TdsMLTable node, TContext ctx) {
                owner.AfterChildrenMLTable(node, ctx);
            }

            protected override void EnterNode(TdsMLTable node, TContext ctx) {
                owner.EnterNodeMLTable(node, ctx);
            }

            protected override void ExitNode(TdsMLTable node, TContext ctx) {
                owner.ExitNodeMLTable(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLTableWait nodes. Each hook targets the provider method ending in
        /// MLTableWait.
        /// </summary>
        private class MLTableWaitDelegate : AstDelegate<TdsMLTableWait, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLTableWaitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Hands the node on to VisitMLTableWait unchanged.
            /// </summary>
            protected override void Visit(TdsMLTableWait node, TContext ctx) {
                owner.VisitMLTableWait(node, ctx);
            }

            protected override void BeforeChildren(TdsMLTableWait node, TContext ctx) {
                owner.BeforeChildrenMLTableWait(node, ctx);
            }

            protected override void AfterChildren(TdsMLTableWait node, TContext ctx) {
                owner.AfterChildrenMLTableWait(node, ctx);
            }

            protected override void EnterNode(TdsMLTableWait node, TContext ctx) {
                owner.EnterNodeMLTableWait(node, ctx);
            }

            protected override void ExitNode(TdsMLTableWait node, TContext ctx) {
                owner.ExitNodeMLTableWait(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLTenacity nodes. Its hooks call the provider methods ending in
        /// MLTenacity.
        /// </summary>
        private class MLTenacityDelegate : AstDelegate<TdsMLTenacity, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLTenacityDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// One-line forward to VisitMLTenacity, so the provider decides everything about this
            /// node.
            /// </summary>
            protected override void Visit(TdsMLTenacity node, TContext ctx) {
                owner.VisitMLTenacity(node, ctx);
            }

            protected override void BeforeChildren(TdsMLTenacity node, TContext ctx) {
                owner.BeforeChildrenMLTenacity(node, ctx);
            }

            protected override void AfterChildren(TdsMLTenacity node, TContext ctx) {
                owner.AfterChildrenMLTenacity(node, ctx);
            }

            protected override void EnterNode(TdsMLTenacity node, TContext ctx) {
                owner.EnterNodeMLTenacity(node, ctx);
            }

            protected override void ExitNode(TdsMLTenacity node, TContext ctx) {
                owner.ExitNodeMLTenacity(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLText nodes. Its hooks target the provider methods ending in MLText.
        /// </summary>
        private class MLTextDelegate : AstDelegate<TdsMLText, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLTextDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMLText, passing ctx through so that text handling can record
            /// results in the shared context.
            /// </summary>
            protected override void Visit(TdsMLText node, TContext ctx) {
                owner.VisitMLText(node, ctx);
            }

            protected override void BeforeChildren(TdsMLText node, TContext ctx) {
                owner.BeforeChildrenMLText(node, ctx);
            }

            protected override void AfterChildren(TdsMLText node, TContext ctx) {
                owner.AfterChildrenMLText(node, ctx);
            }

            protected override void EnterNode(TdsMLText node, TContext ctx) {
                owner.EnterNodeMLText(node, ctx);
            }

            protected override void ExitNode(TdsMLText node, TContext ctx) {
                owner.ExitNodeMLText(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLToFile. The echo options node beneath it in name has its own delegate,
        /// so work split between them is coordinated only through the provider and ctx.
        /// </summary>
        private class MLToFileDelegate : AstDelegate<TdsMLToFile, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLToFileDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMLToFile. This delegate keeps nothing for a later
            /// MLToFileEchoOptions node to read.
            /// </summary>
            protected override void Visit(TdsMLToFile node, TContext ctx) {
                owner.VisitMLToFile(node, ctx);
            }

            protected override void BeforeChildren(TdsMLToFile node, TContext ctx) {
                owner.BeforeChildrenMLToFile(node, ctx);
            }

            protected override void AfterChildren(TdsMLToFile node, TContext ctx) {
                owner.AfterChildrenMLToFile(node, ctx);
            }

            protected override void EnterNode(TdsMLToFile node, TContext ctx) {
                owner.EnterNodeMLToFile(node, ctx);
            }

            protected override void ExitNode(TdsMLToFile node, TContext ctx) {
                owner.ExitNodeMLToFile(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLToFileEchoOptions nodes, forwarding to the provider methods ending in
        /// MLToFileEchoOptions.
        /// </summary>
        private class MLToFileEchoOptionsDelegate : AstDelegate<TdsMLToFileEchoOptions, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLToFileEchoOptionsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards unchanged to VisitMLToFileEchoOptions.
            /// </summary>
            protected override void Visit(TdsMLToFileEchoOptions node, TContext ctx) {
                owner.VisitMLToFileEchoOptions(node, ctx);
            }

            protected override void BeforeChildren(TdsMLToFileEchoOptions node, TContext ctx) {
                owner.BeforeChildrenMLToFileEchoOptions(node, ctx);
            }

            protected override void AfterChildren(TdsMLToFileEchoOptions node, TContext ctx) {
                owner.AfterChildrenMLToFileEchoOptions(node, ctx);
            }

            protected override void EnterNode(TdsMLToFileEchoOptions node, TContext ctx) {
                owner.EnterNodeMLToFileEchoOptions(node, ctx);
            }

            protected override void ExitNode(TdsMLToFileEchoOptions node, TContext ctx) {
                owner.ExitNodeMLToFileEchoOptions(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLVariableConcatenation. It is bound to the suffix
        /// MLVariableConcatenation, not to the Set variant above or the plain Concatenation below.
        /// </summary>
        private class MLVariableConcatenationDelegate : AstDelegate<TdsMLVariableConcatenation, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLVariableConcatenationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Sends the node to VisitMLVariableConcatenation and nowhere else.
            /// </summary>
            protected override void Visit(TdsMLVariableConcatenation node, TContext ctx) {
                owner.VisitMLVariableConcatenation(node, ctx);
            }

            protected override void BeforeChildren(TdsMLVariableConcatenation node, TContext ctx) {
                owner.BeforeChildrenMLVariableConcatenation(node, ctx);
            }

            protected override void AfterChildren(TdsMLVariableConcatenation node, TContext ctx) {
                owner.AfterChildrenMLVariableConcatenation(node, ctx);
            }

            protected override void EnterNode(TdsMLVariableConcatenation node, TContext ctx) {
                owner.EnterNodeMLVariableConcatenation(node, ctx);
            }

            protected override void ExitNode(TdsMLVariableConcatenation node, TContext ctx) {
                owner.ExitNodeMLVariableConcatenation(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLVariableKeyword nodes. Hooks are forwarded to the provider methods
        /// ending in MLVariableKeyword.
        /// </summary>
        private class MLVariableKeywordDelegate : AstDelegate<TdsMLVariableKeyword, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLVariableKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Plain delegation to VisitMLVariableKeyword.
            /// </summary>
            protected override void Visit(TdsMLVariableKeyword node, TContext ctx) {
                owner.VisitMLVariableKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdsMLVariableKeyword node, TContext ctx) {
                owner.BeforeChildrenMLVariableKeyword(node, ctx);
            }

            protected override void AfterChildren(TdsMLVariableKeyword node, TContext ctx) {
                owner.AfterChildrenMLVariableKeyword(node, ctx);
            }

            protected override void EnterNode(TdsMLVariableKeyword node, TContext ctx) {
                owner.EnterNodeMLVariableKeyword(node, ctx);
            }

            protected override void ExitNode(TdsMLVariableKeyword node, TContext ctx) {
                owner.ExitNodeMLVariableKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLVersion nodes. Each hook goes to the provider method ending in
        /// MLVersion.
        /// </summary>
        private class MLVersionDelegate : AstDelegate<TdsMLVersion, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLVersionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMLVersion without touching the node.
            /// </summary>
            protected override void Visit(TdsMLVersion node, TContext ctx) {
                owner.VisitMLVersion(node, ctx);
            }

            protected override void BeforeChildren(TdsMLVersion node, TContext ctx) {
                owner.BeforeChildrenMLVersion(node, ctx);
            }

            protected override void AfterChildren(TdsMLVersion node, TContext ctx) {
                owner.AfterChildrenMLVersion(node, ctx);
            }

            protected override void EnterNode(TdsMLVersion node, TContext ctx) {
                owner.EnterNodeMLVersion(node, ctx);
            }

            protected override void ExitNode(TdsMLVersion node, TContext ctx) {
                owner.ExitNodeMLVersion(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsMLWorkTables nodes, whose hooks call the provider methods ending in
        /// MLWorkTables.
        /// </summary>
        private class MLWorkTablesDelegate : AstDelegate<TdsMLWorkTables, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public MLWorkTablesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitMLWorkTables.
            /// </summary>
            protected override void Visit(TdsMLWorkTables node, TContext ctx) {
                owner.VisitMLWorkTables(node, ctx);
            }

            protected override void BeforeChildren(TdsMLWorkTables node, TContext ctx) {
                owner.BeforeChildrenMLWorkTables(node, ctx);
            }

            protected override void AfterChildren(TdsMLWorkTables node, TContext ctx) {
                owner.AfterChildrenMLWorkTables(node, ctx);
            }

            protected override void EnterNode(TdsMLWorkTables node, TContext ctx) {
                owner.EnterNodeMLWorkTables(node, ctx);
            }

            protected override void ExitNode(TdsMLWorkTables node, TContext ctx) {
                owner.ExitNodeMLWorkTables(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsPosition. This and the following delegates drop the ML prefix, and their
        /// provider targets follow suit, so PositionDelegate calls VisitPosition, not
        /// VisitMLPosition.
        /// </summary>
        private class PositionDelegate : AstDelegate<TdsPosition, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public PositionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitPosition with node and ctx as received.
            /// </summary>
            protected override void Visit(TdsPosition node, TContext ctx) {
                owner.VisitPosition(node, ctx);
            }

            protected override void BeforeChildren(TdsPosition node, TContext ctx) {
                owner.BeforeChildrenPosition(node, ctx);
            }

            protected override void AfterChildren(TdsPosition node, TContext ctx) {
                owner.AfterChildrenPosition(node, ctx);
            }

            protected override void EnterNode(TdsPosition node, TContext ctx) {
                owner.EnterNodePosition(node, ctx);
            }

            protected override void ExitNode(TdsPosition node, TContext ctx) {
                owner.ExitNodePosition(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsStar nodes, forwarding to the provider methods ending in Star.
        /// </summary>
        private class StarDelegate : AstDelegate<TdsStar, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public StarDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitStar. The delegate adds nothing, so any handling of this node
            /// belongs in the provider.
            /// </summary>
            protected override void Visit(TdsStar node, TContext ctx) {
                owner.VisitStar(node, ctx);
            }

            protected override void BeforeChildren(TdsStar node, TContext ctx) {
                owner.BeforeChildrenStar(node, ctx);
            }

            protected override void AfterChildren(TdsStar node, TContext ctx) {
                owner.AfterChildrenStar(node, ctx);
            }

            protected override void EnterNode(TdsStar node, TContext ctx) {
                owner.EnterNodeStar(node, ctx);
            }

            protected override void ExitNode(TdsStar node, TContext ctx) {
                owner.ExitNodeStar(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsConcatenation. It has the unprefixed suffix Concatenation, separate from
        /// both ML concatenation delegates above.
        /// </summary>
        private class ConcatenationDelegate : AstDelegate<TdsConcatenation, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public ConcatenationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitConcatenation.
            /// </summary>
            protected override void Visit(TdsConcatenation node, TContext ctx) {
                owner.VisitConcatenation(node, ctx);
            }

            protected override void BeforeChildren(TdsConcatenation node, TContext ctx) {
                owner.BeforeChildrenConcatenation(node, ctx);
            }

            protected override void AfterChildren(TdsConcatenation node, TContext ctx) {
                owner.AfterChildrenConcatenation(node, ctx);
            }

            protected override void EnterNode(TdsConcatenation node, TContext ctx) {
                owner.EnterNodeConcatenation(node, ctx);
            }

            protected override void ExitNode(TdsConcatenation node, TContext ctx) {
                owner.ExitNodeConcatenation(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsDataType nodes, whose hooks call the provider methods ending in DataType.
        /// </summary>
        private class DataTypeDelegate : AstDelegate<TdsDataType, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public DataTypeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitDataType unchanged.
            /// </summary>
            protected override void Visit(TdsDataType node, TContext ctx) {
                owner.VisitDataType(node, ctx);
            }

            protected override void BeforeChildren(TdsDataType node, TContext ctx) {
                owner.BeforeChildrenDataType(node, ctx);
            }

            protected override void AfterChildren(TdsDataType node, TContext ctx) {
                owner.AfterChildrenDataType(node, ctx);
            }

            protected override void EnterNode(TdsDataType node, TContext ctx) {
                owner.EnterNodeDataType(node, ctx);
            }

            protected override void ExitNode(TdsDataType node, TContext ctx) {
                owner.ExitNodeDataType(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for TdsDBNameDot nodes. Like every delegate here, it holds only the owner and
        /// forwards each of its five hooks to the provider method named after that hook and
        /// DBNameDot.
        /// </summary>
        private class DBNameDotDelegate : AstDelegate<TdsDBNameDot, TContext> {
            private readonly TdsDelegateProvider<TContext> owner;

            public DBNameDotDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitDBNameDot.
            /// </summary>
            protected override void Visit(TdsDBNameDot node, TContext ctx) {
                owner.VisitDBNameDot(node, ctx);
            }

            /// <summary>
            /// Calls BeforeChildrenDBNameDot. Whether it runs before EnterNode or after it is
            /// decided by the base class, not by this override.
            /// </summary>
            protected override void BeforeChildren(TdsDBNameDot node, TContext ctx) {
                owner.BeforeChildrenDBNameDot(node, ctx);
            }

            protected override void AfterChildren(TdsDBNameDot node, TContext ctx) {
                owner.AfterChildrenDBNameDot(node, ctx);
            }

            protected override void EnterNode(TdsDBNameDot node, TContext ctx) {
                owner.EnterNodeDBNameDot(node, ctx);
            }

            /// <summary>
            /// Calls ExitNodeDBNameDot, the last of the five forwards for this node type.
            /// </summary>
            protected override void ExitNode(TdsDBNameDot node, TContext ctx) {
                owner.ExitNodeDBNameDot(node, ctx);
            }
        }
    }
}
