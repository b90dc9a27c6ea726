/*
 * Relays visitor callbacks for a set of Hv AST node kinds to the HvDelegateProvider that owns
 * them. Each nested delegate subclasses AstDelegate for one node type, keeps a readonly reference
 * to its owning provider, and overrides traversal hooks so each hook calls the owner method named
 * after that hook and the node kind, passing the node and context along. All but
 * TablePropertiesDelegate override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * The delegates hold no state beyond the owner reference, so all behavior lives in the provider's
 * handler methods. The column definition, local variable declare and statement delegates first
 * cast the node to its Miberia.AnsiSql.AST type so the call binds to the handler taking that type.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Hv.Sql.Ast
{
    public abstract partial class HvDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Forwards each traversal hook for HvLoadData nodes to the matching LoadData handler on
        /// the owning provider. For example, BeforeChildren becomes
        /// owner.BeforeChildrenLoadData(node, ctx). The node keeps its HvLoadData static type, so
        /// the call binds to a handler that accepts that type and no conversion is applied.
        /// </summary>
        private class LoadDataDelegate : Zenletia.Common.Tools.AstDelegate<HvLoadData, TContext>
        {
            /// <summary>
            /// The provider that receives every hook call. It is readonly, so it stays fixed for
            /// the delegate's lifetime, and targeting a different provider means creating a new
            /// delegate. Nothing here checks it for null, so a null owner shows up as a
            /// NullReferenceException on the first hook that runs, not at construction.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed unchanged to the AstDelegate base constructor. This delegate
            /// adds only the owner link on top of it.
            /// </summary>
            public LoadDataDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            /// <summary>
            /// Each override returns void and only relays, so any result of visiting the node must
            /// be recorded in ctx or in the provider itself. An exception thrown by the handler
            /// propagates out of this hook unchanged, because nothing here catches it.
            /// </summary>
            protected override void Visit(HvLoadData node, TContext ctx)
            {
                owner.VisitLoadData(node, ctx);
            }

            /// <summary>
            /// The relative order of EnterNode, BeforeChildren, AfterChildren and ExitNode comes
            /// from AstDelegate, not from this class. Each override forwards exactly one call
            /// whenever it is invoked and does nothing before or after it.
            /// </summary>
            protected override void BeforeChildren(HvLoadData node, TContext ctx)
            {
                owner.BeforeChildrenLoadData(node, ctx);
            }

            protected override void AfterChildren(HvLoadData node, TContext ctx)
            {
                owner.AfterChildrenLoadData(node, ctx);
            }

            protected override void EnterNode(HvLoadData node, TContext ctx)
            {
                owner.EnterNodeLoadData(node, ctx);
            }

            protected override void ExitNode(HvLoadData node, TContext ctx)
            {
                owner.ExitNodeLoadData(node, ctx);
            }

        }

        /// <summary>
        /// Applies the same relay pattern to HvRefresh: the five hooks map one to one onto
        /// VisitRefresh, BeforeChildrenRefresh, AfterChildrenRefresh, EnterNodeRefresh and
        /// ExitNodeRefresh. Because the delegate is nested inside the provider, those handlers can
        /// be private or protected members of the provider and still be reachable through owner.
        /// </summary>
        private class RefreshDelegate : Zenletia.Common.Tools.AstDelegate<HvRefresh, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public RefreshDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvRefresh node, TContext ctx)
            {
                owner.VisitRefresh(node, ctx);
            }

            protected override void BeforeChildren(HvRefresh node, TContext ctx)
            {
                owner.BeforeChildrenRefresh(node, ctx);
            }

            protected override void AfterChildren(HvRefresh node, TContext ctx)
            {
                owner.AfterChildrenRefresh(node, ctx);
            }

            protected override void EnterNode(HvRefresh node, TContext ctx)
            {
                owner.EnterNodeRefresh(node, ctx);
            }

            protected override void ExitNode(HvRefresh node, TContext ctx)
            {
                owner.ExitNodeRefresh(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvAssignmentStat hooks to the AssignmentStat handlers. The handler names and
        /// parameter types are bound at compile time. If one of them is renamed or re-typed on the
        /// provider, the build fails at this call until it is updated as well.
        /// </summary>
        private class AssignmentStatDelegate : Zenletia.Common.Tools.AstDelegate<HvAssignmentStat, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public AssignmentStatDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvAssignmentStat node, TContext ctx)
            {
                owner.VisitAssignmentStat(node, ctx);
            }

            protected override void BeforeChildren(HvAssignmentStat node, TContext ctx)
            {
                owner.BeforeChildrenAssignmentStat(node, ctx);
            }

            protected override void AfterChildren(HvAssignmentStat node, TContext ctx)
            {
                owner.AfterChildrenAssignmentStat(node, ctx);
            }

            protected override void EnterNode(HvAssignmentStat node, TContext ctx)
            {
                owner.EnterNodeAssignmentStat(node, ctx);
            }

            protected override void ExitNode(HvAssignmentStat node, TContext ctx)
            {
                owner.ExitNodeAssignmentStat(node, ctx);
            }

        }

        /// <summary>
        /// Unlike most delegates in this file, this one passes the node as
        /// Miberia.AnsiSql.AST.SqlColumnDefinition. Each call therefore binds to the
        /// ColumnDefinition handler that accepts the ANSI type, and an HvColumnDefinition is
        /// handled by whatever that handler does with an ANSI column definition.
        /// </summary>
        private class ColumnDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<HvColumnDefinition, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ColumnDefinitionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            /// <summary>
            /// The explicit cast on node decides which handler signature the call resolves to.
            /// owner already has the type HvDelegateProvider&lt;TContext&gt;, so the surrounding
            /// cast on owner changes neither the target object nor the method chosen.
            /// </summary>
            protected override void Visit(HvColumnDefinition node, TContext ctx)
            {
                ((HvDelegateProvider<TContext>)owner).VisitColumnDefinition((Miberia.AnsiSql.AST.SqlColumnDefinition)node, ctx);
            }

            /// <summary>
            /// The same conversion is repeated in all five hooks, so the enter, before, after and
            /// exit handlers see the node with the same static type as Visit. Any change to the
            /// target type must be made in all five calls together to keep them consistent.
            /// </summary>
            protected override void BeforeChildren(HvColumnDefinition node, TContext ctx)
            {
                ((HvDelegateProvider<TContext>)owner).BeforeChildrenColumnDefinition((Miberia.AnsiSql.AST.SqlColumnDefinition)node, ctx);
            }

            protected override void AfterChildren(HvColumnDefinition node, TContext ctx)
            {
                ((HvDelegateProvider<TContext>)owner).AfterChildrenColumnDefinition((Miberia.AnsiSql.AST.SqlColumnDefinition)node, ctx);
            }

            protected override void EnterNode(HvColumnDefinition node, TContext ctx)
            {
                ((HvDelegateProvider<TContext>)owner).EnterNodeColumnDefinition((Miberia.AnsiSql.AST.SqlColumnDefinition)node, ctx);
            }

            protected override void ExitNode(HvColumnDefinition node, TContext ctx)
            {
                ((HvDelegateProvider<TContext>)owner).ExitNodeColumnDefinition((Miberia.AnsiSql.AST.SqlColumnDefinition)node, ctx);
            }

        }

        /// <summary>
        /// Sends HvComment hooks straight to the Comment handlers, with the node and context passed
        /// through untouched. Nothing here filters nodes, so whether a Comment handler runs depends
        /// only on AstDelegate invoking the hook.
        /// </summary>
        private class CommentDelegate : Zenletia.Common.Tools.AstDelegate<HvComment, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public CommentDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvComment node, TContext ctx)
            {
                owner.VisitComment(node, ctx);
            }

            protected override void BeforeChildren(HvComment node, TContext ctx)
            {
                owner.BeforeChildrenComment(node, ctx);
            }

            protected override void AfterChildren(HvComment node, TContext ctx)
            {
                owner.AfterChildrenComment(node, ctx);
            }

            protected override void EnterNode(HvComment node, TContext ctx)
            {
                owner.EnterNodeComment(node, ctx);
            }

            protected override void ExitNode(HvComment node, TContext ctx)
            {
                owner.ExitNodeComment(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvDistributeBy hooks to the DistributeBy handlers without any conversion. ctx is
        /// the same TContext value the traversal supplied, so anything a handler stores in it is
        /// visible to later hooks that receive the same context.
        /// </summary>
        private class DistributeByDelegate : Zenletia.Common.Tools.AstDelegate<HvDistributeBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public DistributeByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvDistributeBy node, TContext ctx)
            {
                owner.VisitDistributeBy(node, ctx);
            }

            protected override void BeforeChildren(HvDistributeBy node, TContext ctx)
            {
                owner.BeforeChildrenDistributeBy(node, ctx);
            }

            protected override void AfterChildren(HvDistributeBy node, TContext ctx)
            {
                owner.AfterChildrenDistributeBy(node, ctx);
            }

            protected override void EnterNode(HvDistributeBy node, TContext ctx)
            {
                owner.EnterNodeDistributeBy(node, ctx);
            }

            protected override void ExitNode(HvDistributeBy node, TContext ctx)
            {
                owner.ExitNodeDistributeBy(node, ctx);
            }

        }

        /// <summary>
        /// Connects HvExecuteBodyArgumentList nodes to the ExecuteBodyArgumentList handler family.
        /// As elsewhere, the hook name prefixes the handler name, so VisitExecuteBodyArgumentList
        /// answers Visit and ExitNodeExecuteBodyArgumentList answers ExitNode.
        /// </summary>
        private class ExecuteBodyArgumentListDelegate : Zenletia.Common.Tools.AstDelegate<HvExecuteBodyArgumentList, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// Every delegate constructor has this shape: the provider passes itself as owner
            /// together with a request. Because the class is private, only code inside
            /// HvDelegateProvider can create the delegate.
            /// </summary>
            public ExecuteBodyArgumentListDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvExecuteBodyArgumentList node, TContext ctx)
            {
                owner.VisitExecuteBodyArgumentList(node, ctx);
            }

            protected override void BeforeChildren(HvExecuteBodyArgumentList node, TContext ctx)
            {
                owner.BeforeChildrenExecuteBodyArgumentList(node, ctx);
            }

            protected override void AfterChildren(HvExecuteBodyArgumentList node, TContext ctx)
            {
                owner.AfterChildrenExecuteBodyArgumentList(node, ctx);
            }

            protected override void EnterNode(HvExecuteBodyArgumentList node, TContext ctx)
            {
                owner.EnterNodeExecuteBodyArgumentList(node, ctx);
            }

            protected override void ExitNode(HvExecuteBodyArgumentList node, TContext ctx)
            {
                owner.ExitNodeExecuteBodyArgumentList(node, ctx);
            }

        }

        /// <summary>
        /// Forwards HvInAndOutParameterMode hooks to the InAndOutParameterMode handlers. The node
        /// type appears as the first type argument of AstDelegate, so each hook is already strongly
        /// typed and no cast is needed before the call.
        /// </summary>
        private class InAndOutParameterModeDelegate : Zenletia.Common.Tools.AstDelegate<HvInAndOutParameterMode, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public InAndOutParameterModeDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvInAndOutParameterMode node, TContext ctx)
            {
                owner.VisitInAndOutParameterMode(node, ctx);
            }

            protected override void BeforeChildren(HvInAndOutParameterMode node, TContext ctx)
            {
                owner.BeforeChildrenInAndOutParameterMode(node, ctx);
            }

            protected override void AfterChildren(HvInAndOutParameterMode node, TContext ctx)
            {
                owner.AfterChildrenInAndOutParameterMode(node, ctx);
            }

            protected override void EnterNode(HvInAndOutParameterMode node, TContext ctx)
            {
                owner.EnterNodeInAndOutParameterMode(node, ctx);
            }

            protected override void ExitNode(HvInAndOutParameterMode node, TContext ctx)
            {
                owner.ExitNodeInAndOutParameterMode(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvLateralView hooks to the LateralView handlers with no added logic. Replacing
        /// how lateral views are processed therefore means changing the provider's handlers, not
        /// this class.
        /// </summary>
        private class LateralViewDelegate : Zenletia.Common.Tools.AstDelegate<HvLateralView, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LateralViewDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvLateralView node, TContext ctx)
            {
                owner.VisitLateralView(node, ctx);
            }

            protected override void BeforeChildren(HvLateralView node, TContext ctx)
            {
                owner.BeforeChildrenLateralView(node, ctx);
            }

            protected override void AfterChildren(HvLateralView node, TContext ctx)
            {
                owner.AfterChildrenLateralView(node, ctx);
            }

            protected override void EnterNode(HvLateralView node, TContext ctx)
            {
                owner.EnterNodeLateralView(node, ctx);
            }

            protected override void ExitNode(HvLateralView node, TContext ctx)
            {
                owner.ExitNodeLateralView(node, ctx);
            }

        }

        /// <summary>
        /// Maps HvLeftSemiOrAntiJoin hooks onto the LeftSemiOrAntiJoin handlers one to one. The
        /// delegate does not look inside the node, so any distinction it carries between kinds of
        /// join is left entirely to those handlers.
        /// </summary>
        private class LeftSemiOrAntiJoinDelegate : Zenletia.Common.Tools.AstDelegate<HvLeftSemiOrAntiJoin, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LeftSemiOrAntiJoinDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvLeftSemiOrAntiJoin node, TContext ctx)
            {
                owner.VisitLeftSemiOrAntiJoin(node, ctx);
            }

            protected override void BeforeChildren(HvLeftSemiOrAntiJoin node, TContext ctx)
            {
                owner.BeforeChildrenLeftSemiOrAntiJoin(node, ctx);
            }

            protected override void AfterChildren(HvLeftSemiOrAntiJoin node, TContext ctx)
            {
                owner.AfterChildrenLeftSemiOrAntiJoin(node, ctx);
            }

            protected override void EnterNode(HvLeftSemiOrAntiJoin node, TContext ctx)
            {
                owner.EnterNodeLeftSemiOrAntiJoin(node, ctx);
            }

            protected override void ExitNode(HvLeftSemiOrAntiJoin node, TContext ctx)
            {
                owner.ExitNodeLeftSemiOrAntiJoin(node, ctx);
            }

        }

        /// <summary>
        /// Converts the node to Miberia.AnsiSql.AST.SqlLocalVariableDeclare in all five hooks, so
        /// each call binds to the LocalVariableDeclare handler that accepts the ANSI declaration
        /// type.
        /// </summary>
        private class LocalVariableDeclareDelegate : Zenletia.Common.Tools.AstDelegate<HvLocalVariableDeclare, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LocalVariableDeclareDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            /// <summary>
            /// Only this hook also casts owner to HvDelegateProvider&lt;TContext&gt;. That is
            /// already owner's declared type, so this call reaches the same object and method as it
            /// would without the cast, just like the other four hooks.
            /// </summary>
            protected override void Visit(HvLocalVariableDeclare node, TContext ctx)
            {
                ((HvDelegateProvider<TContext>)owner).VisitLocalVariableDeclare((Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
            }

            protected override void BeforeChildren(HvLocalVariableDeclare node, TContext ctx)
            {
                owner.BeforeChildrenLocalVariableDeclare((Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
            }

            protected override void AfterChildren(HvLocalVariableDeclare node, TContext ctx)
            {
                owner.AfterChildrenLocalVariableDeclare((Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
            }

            protected override void EnterNode(HvLocalVariableDeclare node, TContext ctx)
            {
                owner.EnterNodeLocalVariableDeclare((Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
            }

            protected override void ExitNode(HvLocalVariableDeclare node, TContext ctx)
            {
                owner.ExitNodeLocalVariableDeclare((Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
            }

        }

        /// <summary>
        /// Unlike LocalVariableDeclareDelegate, this delegate applies no cast. Its handlers take
        /// HvLocalVariableDeclareSingleLine directly, so the two declaration node kinds are routed
        /// to separate handler families.
        /// </summary>
        private class LocalVariableDeclareSingleLineDelegate : Zenletia.Common.Tools.AstDelegate<HvLocalVariableDeclareSingleLine, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LocalVariableDeclareSingleLineDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvLocalVariableDeclareSingleLine node, TContext ctx)
            {
                owner.VisitLocalVariableDeclareSingleLine(node, ctx);
            }

            protected override void BeforeChildren(HvLocalVariableDeclareSingleLine node, TContext ctx)
            {
                owner.BeforeChildrenLocalVariableDeclareSingleLine(node, ctx);
            }

            protected override void AfterChildren(HvLocalVariableDeclareSingleLine node, TContext ctx)
            {
                owner.AfterChildrenLocalVariableDeclareSingleLine(node, ctx);
            }

            protected override void EnterNode(HvLocalVariableDeclareSingleLine node, TContext ctx)
            {
                owner.EnterNodeLocalVariableDeclareSingleLine(node, ctx);
            }

            protected override void ExitNode(HvLocalVariableDeclareSingleLine node, TContext ctx)
            {
                owner.ExitNodeLocalVariableDeclareSingleLine(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvLocalVariableSet hooks to the LocalVariableSet handlers with the node's own
        /// static type.
        /// </summary>
        private class LocalVariableSetDelegate : Zenletia.Common.Tools.AstDelegate<HvLocalVariableSet, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LocalVariableSetDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvLocalVariableSet node, TContext ctx)
            {
                owner.VisitLocalVariableSet(node, ctx);
            }

            protected override void BeforeChildren(HvLocalVariableSet node, TContext ctx)
            {
                owner.BeforeChildrenLocalVariableSet(node, ctx);
            }

            protected override void AfterChildren(HvLocalVariableSet node, TContext ctx)
            {
                owner.AfterChildrenLocalVariableSet(node, ctx);
            }

            protected override void EnterNode(HvLocalVariableSet node, TContext ctx)
            {
                owner.EnterNodeLocalVariableSet(node, ctx);
            }

            protected override void ExitNode(HvLocalVariableSet node, TContext ctx)
            {
                owner.ExitNodeLocalVariableSet(node, ctx);
            }

        }

        /// <summary>
        /// Has its own delegate and its own LocalVariableSetParen handlers, separate from
        /// LocalVariableSetDelegate. A change to how one of these two node kinds is processed does
        /// not affect the other unless the provider's handlers share code.
        /// </summary>
        private class LocalVariableSetParenDelegate : Zenletia.Common.Tools.AstDelegate<HvLocalVariableSetParen, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LocalVariableSetParenDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvLocalVariableSetParen node, TContext ctx)
            {
                owner.VisitLocalVariableSetParen(node, ctx);
            }

            protected override void BeforeChildren(HvLocalVariableSetParen node, TContext ctx)
            {
                owner.BeforeChildrenLocalVariableSetParen(node, ctx);
            }

            protected override void AfterChildren(HvLocalVariableSetParen node, TContext ctx)
            {
                owner.AfterChildrenLocalVariableSetParen(node, ctx);
            }

            protected override void EnterNode(HvLocalVariableSetParen node, TContext ctx)
            {
                owner.EnterNodeLocalVariableSetParen(node, ctx);
            }

            protected override void ExitNode(HvLocalVariableSetParen node, TContext ctx)
            {
                owner.ExitNodeLocalVariableSetParen(node, ctx);
            }

        }

        /// <summary>
        /// Forwards HvPartitionClause hooks to the PartitionClause handlers. The delegate holds no
        /// state of its own, so a single instance behaves the same for every partition clause node
        /// it is handed.
        /// </summary>
        private class PartitionClauseDelegate : Zenletia.Common.Tools.AstDelegate<HvPartitionClause, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public PartitionClauseDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvPartitionClause node, TContext ctx)
            {
                owner.VisitPartitionClause(node, ctx);
            }

            protected override void BeforeChildren(HvPartitionClause node, TContext ctx)
            {
                owner.BeforeChildrenPartitionClause(node, ctx);
            }

            protected override void AfterChildren(HvPartitionClause node, TContext ctx)
            {
                owner.AfterChildrenPartitionClause(node, ctx);
            }

            protected override void EnterNode(HvPartitionClause node, TContext ctx)
            {
                owner.EnterNodePartitionClause(node, ctx);
            }

            protected override void ExitNode(HvPartitionClause node, TContext ctx)
            {
                owner.ExitNodePartitionClause(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvRecordReaderWriterClass hooks to the RecordReaderWriterClass handlers, passing
        /// node and ctx through in the same argument order used by every other delegate here.
        /// </summary>
        private class RecordReaderWriterClassDelegate : Zenletia.Common.Tools.AstDelegate<HvRecordReaderWriterClass, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public RecordReaderWriterClassDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvRecordReaderWriterClass node, TContext ctx)
            {
                owner.VisitRecordReaderWriterClass(node, ctx);
            }

            protected override void BeforeChildren(HvRecordReaderWriterClass node, TContext ctx)
            {
                owner.BeforeChildrenRecordReaderWriterClass(node, ctx);
            }

            protected override void AfterChildren(HvRecordReaderWriterClass node, TContext ctx)
            {
                owner.AfterChildrenRecordReaderWriterClass(node, ctx);
            }

            protected override void EnterNode(HvRecordReaderWriterClass node, TContext ctx)
            {
                owner.EnterNodeRecordReaderWriterClass(node, ctx);
            }

            protected override void ExitNode(HvRecordReaderWriterClass node, TContext ctx)
            {
                owner.ExitNodeRecordReaderWriterClass(node, ctx);
            }

        }

        /// <summary>
        /// Sends HvRoutineBodyExpr hooks to the RoutineBodyExpr handlers. This is one of three
        /// routine body delegates next to each other, and each node kind has its own handler family
        /// with no shared dispatch between them.
        /// </summary>
        private class RoutineBodyExprDelegate : Zenletia.Common.Tools.AstDelegate<HvRoutineBodyExpr, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public RoutineBodyExprDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvRoutineBodyExpr node, TContext ctx)
            {
                owner.VisitRoutineBodyExpr(node, ctx);
            }

            protected override void BeforeChildren(HvRoutineBodyExpr node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyExpr(node, ctx);
            }

            protected override void AfterChildren(HvRoutineBodyExpr node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyExpr(node, ctx);
            }

            protected override void EnterNode(HvRoutineBodyExpr node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyExpr(node, ctx);
            }

            protected override void ExitNode(HvRoutineBodyExpr node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyExpr(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvRoutineBodyStartIs hooks to the RoutineBodyStartIs handlers. The node arrives
        /// with its Hv type and is passed on as is.
        /// </summary>
        private class RoutineBodyStartIsDelegate : Zenletia.Common.Tools.AstDelegate<HvRoutineBodyStartIs, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public RoutineBodyStartIsDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvRoutineBodyStartIs node, TContext ctx)
            {
                owner.VisitRoutineBodyStartIs(node, ctx);
            }

            protected override void BeforeChildren(HvRoutineBodyStartIs node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyStartIs(node, ctx);
            }

            protected override void AfterChildren(HvRoutineBodyStartIs node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyStartIs(node, ctx);
            }

            protected override void EnterNode(HvRoutineBodyStartIs node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyStartIs(node, ctx);
            }

            protected override void ExitNode(HvRoutineBodyStartIs node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyStartIs(node, ctx);
            }

        }

        /// <summary>
        /// Forwards HvRoutineBodyStat hooks to the RoutineBodyStat handlers. This is kept distinct
        /// from StatDelegate, which converts its node to the ANSI statement type before calling.
        /// </summary>
        private class RoutineBodyStatDelegate : Zenletia.Common.Tools.AstDelegate<HvRoutineBodyStat, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public RoutineBodyStatDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvRoutineBodyStat node, TContext ctx)
            {
                owner.VisitRoutineBodyStat(node, ctx);
            }

            protected override void BeforeChildren(HvRoutineBodyStat node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyStat(node, ctx);
            }

            protected override void AfterChildren(HvRoutineBodyStat node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyStat(node, ctx);
            }

            protected override void EnterNode(HvRoutineBodyStat node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyStat(node, ctx);
            }

            protected override void ExitNode(HvRoutineBodyStat node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyStat(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvSelectClusterBy hooks to the SelectClusterBy handlers. The forwarding is
        /// symmetrical: BeforeChildren pairs with AfterChildren and EnterNode pairs with ExitNode,
        /// each going to the equally named handler.
        /// </summary>
        private class SelectClusterByDelegate : Zenletia.Common.Tools.AstDelegate<HvSelectClusterBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SelectClusterByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvSelectClusterBy node, TContext ctx)
            {
                owner.VisitSelectClusterBy(node, ctx);
            }

            protected override void BeforeChildren(HvSelectClusterBy node, TContext ctx)
            {
                owner.BeforeChildrenSelectClusterBy(node, ctx);
            }

            protected override void AfterChildren(HvSelectClusterBy node, TContext ctx)
            {
                owner.AfterChildrenSelectClusterBy(node, ctx);
            }

            protected override void EnterNode(HvSelectClusterBy node, TContext ctx)
            {
                owner.EnterNodeSelectClusterBy(node, ctx);
            }

            protected override void ExitNode(HvSelectClusterBy node, TContext ctx)
            {
                owner.ExitNodeSelectClusterBy(node, ctx);
            }

        }

        /// <summary>
        /// Forwards HvSetUnsetSerdeProperties hooks to the SetUnsetSerdeProperties handlers. The
        /// delegate does not examine the node, so any set-or-unset distinction is decided inside
        /// those handlers.
        /// </summary>
        private class SetUnsetSerdePropertiesDelegate : Zenletia.Common.Tools.AstDelegate<HvSetUnsetSerdeProperties, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SetUnsetSerdePropertiesDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvSetUnsetSerdeProperties node, TContext ctx)
            {
                owner.VisitSetUnsetSerdeProperties(node, ctx);
            }

            protected override void BeforeChildren(HvSetUnsetSerdeProperties node, TContext ctx)
            {
                owner.BeforeChildrenSetUnsetSerdeProperties(node, ctx);
            }

            protected override void AfterChildren(HvSetUnsetSerdeProperties node, TContext ctx)
            {
                owner.AfterChildrenSetUnsetSerdeProperties(node, ctx);
            }

            protected override void EnterNode(HvSetUnsetSerdeProperties node, TContext ctx)
            {
                owner.EnterNodeSetUnsetSerdeProperties(node, ctx);
            }

            protected override void ExitNode(HvSetUnsetSerdeProperties node, TContext ctx)
            {
                owner.ExitNodeSetUnsetSerdeProperties(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvSetUnsetLocation hooks to the SetUnsetLocation handlers, with the same
        /// pass-through behavior as the SetUnsetSerdeProperties delegate above.
        /// </summary>
        private class SetUnsetLocationDelegate : Zenletia.Common.Tools.AstDelegate<HvSetUnsetLocation, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SetUnsetLocationDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvSetUnsetLocation node, TContext ctx)
            {
                owner.VisitSetUnsetLocation(node, ctx);
            }

            protected override void BeforeChildren(HvSetUnsetLocation node, TContext ctx)
            {
                owner.BeforeChildrenSetUnsetLocation(node, ctx);
            }

            protected override void AfterChildren(HvSetUnsetLocation node, TContext ctx)
            {
                owner.AfterChildrenSetUnsetLocation(node, ctx);
            }

            protected override void EnterNode(HvSetUnsetLocation node, TContext ctx)
            {
                owner.EnterNodeSetUnsetLocation(node, ctx);
            }

            protected override void ExitNode(HvSetUnsetLocation node, TContext ctx)
            {
                owner.ExitNodeSetUnsetLocation(node, ctx);
            }

        }

        /// <summary>
        /// Forwards HvSetStatement hooks to the SetStatement handlers. Despite the similar name, it
        /// is unrelated to LocalVariableSetDelegate and calls a different handler family.
        /// </summary>
        private class SetStatementDelegate : Zenletia.Common.Tools.AstDelegate<HvSetStatement, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SetStatementDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvSetStatement node, TContext ctx)
            {
                owner.VisitSetStatement(node, ctx);
            }

            protected override void BeforeChildren(HvSetStatement node, TContext ctx)
            {
                owner.BeforeChildrenSetStatement(node, ctx);
            }

            protected override void AfterChildren(HvSetStatement node, TContext ctx)
            {
                owner.AfterChildrenSetStatement(node, ctx);
            }

            protected override void EnterNode(HvSetStatement node, TContext ctx)
            {
                owner.EnterNodeSetStatement(node, ctx);
            }

            protected override void ExitNode(HvSetStatement node, TContext ctx)
            {
                owner.ExitNodeSetStatement(node, ctx);
            }

        }

        /// <summary>
        /// Relays HvShowPartitions hooks to the ShowPartitions handlers with the node and context
        /// unchanged.
        /// </summary>
        private class ShowPartitionsDelegate : Zenletia.Common.Tools.AstDelegate<HvShowPartitions, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ShowPartitionsDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvShowPartitions node, TContext ctx)
            {
                owner.VisitShowPartitions(node, ctx);
            }

            protected override void BeforeChildren(HvShowPartitions node, TContext ctx)
            {
                owner.BeforeChildrenShowPartitions(node, ctx);
            }

            protected override void AfterChildren(HvShowPartitions node, TContext ctx)
            {
                owner.AfterChildrenShowPartitions(node, ctx);
            }

            protected override void EnterNode(HvShowPartitions node, TContext ctx)
            {
                owner.EnterNodeShowPartitions(node, ctx);
            }

            protected override void ExitNode(HvShowPartitions node, TContext ctx)
            {
                owner.ExitNodeShowPartitions(node, ctx);
            }

        }

        /// <summary>
        /// Forwards HvSortBy hooks to the SortBy handlers. Each hook makes exactly one call, so the
        /// number of handler invocations equals the number of hook invocations.
        /// </summary>
        private class SortByDelegate : Zenletia.Common.Tools.AstDelegate<HvSortBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SortByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvSortBy node, TContext ctx)
            {
                owner.VisitSortBy(node, ctx);
            }

            protected override void BeforeChildren(HvSortBy node, TContext ctx)
            {
                owner.BeforeChildrenSortBy(node, ctx);
            }

            protected override void AfterChildren(HvSortBy node, TContext ctx)
            {
                owner.AfterChildrenSortBy(node, ctx);
            }

            protected override void EnterNode(HvSortBy node, TContext ctx)
            {
                owner.EnterNodeSortBy(node, ctx);
            }

            protected override void ExitNode(HvSortBy node, TContext ctx)
            {
                owner.ExitNodeSortBy(node, ctx);
            }

        }

        /// <summary>
        /// Converts every HvStat to Miberia.AnsiSql.AST.SqlStat before forwarding, so all five
        /// hooks reach the Stat handlers that take the ANSI statement type, just as
        /// ColumnDefinitionDelegate does for column definitions.
        /// </summary>
        private class StatDelegate : Zenletia.Common.Tools.AstDelegate<HvStat, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public StatDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            protected override void Visit(HvStat node, TContext ctx)
            {
                // The cast expression sets the static type used to choose the VisitStat overload.
                // The same expression is repeated in the four hooks below, and they must stay
                // aligned if the target type changes.
                owner.VisitStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
            }

            protected override void BeforeChildren(HvStat node, TContext ctx)
            {
                owner.BeforeChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
            }

            protected override void AfterChildren(HvStat node, TContext ctx)
            {
                owner.AfterChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
            }

            protected override void EnterNode(HvStat node, TContext ctx)
            {
                owner.EnterNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
            }

            protected override void ExitNode(HvStat node, TContext ctx)
            {
                owner.ExitNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
            }

        }

        private partial class TablePropertiesDelegate : Zenletia.Common.Tools.AstDelegate<HvTableProperties, TContext>
        {
            /// <summary>
            /// The owner link for HvTableProperties nodes. This delegate is declared partial, and
            /// this declaration overrides only Visit.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            public TablePropertiesDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
 this.owner = owner; }

            /// <summary>
            /// Routes Visit for HvTableProperties to owner.VisitTableProperties. No other hook of
            /// this delegate is forwarded in this declaration.
            /// </summary>
            protected override void Visit(HvTableProperties node, TContext ctx)
            {
                owner.VisitTableProperties(node, ctx);
            }

        }

    }
}
