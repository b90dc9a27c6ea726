/*
 * Sends nineteen SQL syntax-tree node types, SqlDescriptor through SqlFetchFirstClause, to the
 * shared handlers of a broader category, using one group of five protected virtual methods per
 * node type. Each method is tagged with a DelegateRequestAttribute naming one VisitorRequest
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. It passes node and ctx
 * unchanged to the category method of that same phase, such as VisitCompound, BeforeChildrenStat
 * or ExitNodeOperator. Every method returns void and holds no state, so any effect must go through
 * ctx or the node. A subclass can override a whole category or a single node type.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition.Primitives;
namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Handlers for SqlDescriptor. All five attributes in this group carry the same pair, 0 and
        /// 614, and differ only in the VisitorRequest phase, so the phase is what tells them apart.
        /// Across the groups here the second value rises by one per group, from 614 for
        /// SqlDescriptor up to 628 for SqlFetchFirstClause. The keyword and operator groups are the
        /// exception and use a separate run, 975 to 978.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 614, VisitorRequest.Visit)]
        protected virtual void VisitDescriptor(SqlDescriptor node, TContext ctx)
        {
            // The Visit phase of a descriptor goes to VisitCompound and not to any other phase. An
            // override of VisitCompound therefore sees descriptors together with the seven other
            // compound-backed node types here.
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 614, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDescriptor(SqlDescriptor node, TContext ctx)
        {
            // An override of this method that does not call base skips BeforeChildrenCompound for
            // descriptors only. The other four descriptor phases, and every other compound node,
            // still reach the compound handlers.
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 614, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDescriptor(SqlDescriptor node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 614, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDescriptor(SqlDescriptor node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 614, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDescriptor(SqlDescriptor node, TContext ctx)
        {
            // ExitNode of a descriptor maps to ExitNodeCompound, matching the phase names one to
            // one, as every pair in this class does.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SqlDescriptorKeyword falls back to the keyword handlers, not to the compound ones used
        /// by SqlDescriptor just above. It is one of two keyword types here, and its value, 975,
        /// comes from the separate run rather than from 614 to 628.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 975, VisitorRequest.Visit)]
        protected virtual void VisitDescriptorKeyword(SqlDescriptorKeyword node, TContext ctx)
        {
            // When VisitKeyword is overridden, this call is how SqlDescriptorKeyword nodes reach
            // it. Overriding VisitDescriptorKeyword instead limits the change to this one keyword
            // type.
            VisitKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 975, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDescriptorKeyword(SqlDescriptorKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 975, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDescriptorKeyword(SqlDescriptorKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 975, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDescriptorKeyword(SqlDescriptorKeyword node, TContext ctx)
        {
            // An override here that still calls base runs its own code and then EnterNodeKeyword,
            // letting per-type work be added without losing the shared keyword behaviour.
            EnterNodeKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 975, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDescriptorKeyword(SqlDescriptorKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// SqlDeterministicCharacteristic is handled as a compound, like
        /// SqlDynamicResultSetRoutineCharacteristic further down. Both share the compound behaviour
        /// unless one of the five methods below is overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 615, VisitorRequest.Visit)]
        protected virtual void VisitDeterministicCharacteristic(SqlDeterministicCharacteristic node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 615, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeterministicCharacteristic(SqlDeterministicCharacteristic node, TContext ctx)
        {
            // ctx is handed on as received. Whatever BeforeChildrenCompound records in it for this
            // node is all that this phase produces.
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 615, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeterministicCharacteristic(SqlDeterministicCharacteristic node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 615, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeterministicCharacteristic(SqlDeterministicCharacteristic node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 615, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeterministicCharacteristic(SqlDeterministicCharacteristic node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SqlDirectInvocation is sent to the expression handlers. SqlDynamicParameterSpecification
        /// is the only other node type here sent the same way.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 616, VisitorRequest.Visit)]
        protected virtual void VisitDirectInvocation(SqlDirectInvocation node, TContext ctx)
        {
            // The node is passed unchanged to VisitExpr, so the expression handler, not this
            // method, decides what an invocation adds to ctx.
            VisitExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 616, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDirectInvocation(SqlDirectInvocation node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 616, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDirectInvocation(SqlDirectInvocation node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 616, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDirectInvocation(SqlDirectInvocation node, TContext ctx)
        {
            // Overriding EnterNodeExpr changes this phase for both SqlDirectInvocation and
            // SqlDynamicParameterSpecification at once. Overriding this method changes it for
            // invocations alone.
            EnterNodeExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 616, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDirectInvocation(SqlDirectInvocation node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// Second keyword group, with 976. It mirrors the SqlDescriptorKeyword group line for line:
        /// the same five phases each go to the same keyword handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 976, VisitorRequest.Visit)]
        protected virtual void VisitDirectionKeyword(SqlDirectionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 976, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDirectionKeyword(SqlDirectionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 976, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDirectionKeyword(SqlDirectionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 976, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDirectionKeyword(SqlDirectionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 976, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDirectionKeyword(SqlDirectionKeyword node, TContext ctx)
        {
            // ExitNodeKeyword is the only handler this phase reaches for a direction keyword.
            ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// SqlDisconnect is sent to the statement handlers, as are SqlEmptyStat and SqlExplain
        /// below, so an override of VisitStat changes all three at once. For example, a subclass
        /// overriding only ExitNodeStat sees a disconnect's ExitNode phase through
        /// ExitNodeDisconnect, while its other four phases keep the base Stat behaviour.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 617, VisitorRequest.Visit)]
        protected virtual void VisitDisconnect(SqlDisconnect node, TContext ctx)
        {
            VisitStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 617, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDisconnect(SqlDisconnect node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 617, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDisconnect(SqlDisconnect node, TContext ctx)
        {
            // Because this forwards to AfterChildrenStat, an override of AfterChildrenStat that
            // reads the node must accept SqlDisconnect alongside the other statement types.
            AfterChildrenStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 617, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDisconnect(SqlDisconnect node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 617, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDisconnect(SqlDisconnect node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// SqlDisconnectObject goes to the compound handlers, not to the statement handlers used by
        /// SqlDisconnect above. The two node types therefore take different paths, and overriding
        /// the Stat methods leaves this one untouched.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 618, VisitorRequest.Visit)]
        protected virtual void VisitDisconnectObject(SqlDisconnectObject node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 618, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDisconnectObject(SqlDisconnectObject node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 618, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDisconnectObject(SqlDisconnectObject node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 618, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDisconnectObject(SqlDisconnectObject node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 618, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDisconnectObject(SqlDisconnectObject node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SqlDot and SqlDoubleDot, with 977 and 978, are the two operator node types here, and
        /// both fall back to the operator handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 977, VisitorRequest.Visit)]
        protected virtual void VisitDot(SqlDot node, TContext ctx)
        {
            // Going through VisitOperator means a dot shares whatever the operator handler does
            // with ctx. To treat a dot differently from a double dot, override this method rather
            // than VisitOperator.
            VisitOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 977, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDot(SqlDot node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 977, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDot(SqlDot node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 977, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDot(SqlDot node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 977, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDot(SqlDot node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        /// <summary>
        /// Same routing as SqlDot: each of the five phases maps to the operator handler of that
        /// phase, so the two operators differ only if one of them is overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 978, VisitorRequest.Visit)]
        protected virtual void VisitDoubleDot(SqlDoubleDot node, TContext ctx)
        {
            VisitOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 978, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleDot(SqlDoubleDot node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 978, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleDot(SqlDoubleDot node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 978, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleDot(SqlDoubleDot node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 978, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleDot(SqlDoubleDot node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        /// <summary>
        /// SqlDynamicParameterSpecification is the second expression-backed node type here. Its
        /// five phases reach the same Expr handlers as SqlDirectInvocation.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 619, VisitorRequest.Visit)]
        protected virtual void VisitDynamicParameterSpecification(SqlDynamicParameterSpecification node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 619, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicParameterSpecification(SqlDynamicParameterSpecification node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 619, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicParameterSpecification(SqlDynamicParameterSpecification node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 619, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicParameterSpecification(SqlDynamicParameterSpecification node, TContext ctx)
        {
            // EnterNodeExpr receives the parameter node itself, not a wrapper, so checks on the
            // node's runtime type made there will see SqlDynamicParameterSpecification.
            EnterNodeExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 619, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicParameterSpecification(SqlDynamicParameterSpecification node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// SqlDynamicResultSetRoutineCharacteristic is handled as a compound, the same way as
        /// SqlDeterministicCharacteristic above.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 620, VisitorRequest.Visit)]
        protected virtual void VisitDynamicResultSetRoutineCharacteristic(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 620, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicResultSetRoutineCharacteristic(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 620, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicResultSetRoutineCharacteristic(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 620, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicResultSetRoutineCharacteristic(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 620, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicResultSetRoutineCharacteristic(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SqlEmptyArray, SqlEmptyMultiset and SqlEmptySpecification, with 621 to 623, all go to
        /// the compound handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 621, VisitorRequest.Visit)]
        protected virtual void VisitEmptyArray(SqlEmptyArray node, TContext ctx)
        {
            // An override of VisitCompound that relies on children being present should allow for
            // these nodes too, since they take the same path as the other compounds.
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 621, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyArray(SqlEmptyArray node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 621, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyArray(SqlEmptyArray node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 621, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyArray(SqlEmptyArray node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 621, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyArray(SqlEmptyArray node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Same compound routing as SqlEmptyArray. Only an override of one of these five methods
        /// would make an empty multiset behave differently from an empty array.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 622, VisitorRequest.Visit)]
        protected virtual void VisitEmptyMultiset(SqlEmptyMultiset node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 622, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyMultiset(SqlEmptyMultiset node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 622, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyMultiset(SqlEmptyMultiset node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 622, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyMultiset(SqlEmptyMultiset node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 622, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyMultiset(SqlEmptyMultiset node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SqlEmptySpecification also uses the compound handlers, completing the three empty-value
        /// node types that share that path.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 623, VisitorRequest.Visit)]
        protected virtual void VisitEmptySpecification(SqlEmptySpecification node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 623, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptySpecification(SqlEmptySpecification node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 623, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptySpecification(SqlEmptySpecification node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 623, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptySpecification(SqlEmptySpecification node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 623, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptySpecification(SqlEmptySpecification node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Unlike the three empty-value nodes above, SqlEmptyStat is sent to the statement
        /// handlers. It is treated like SqlDisconnect and SqlExplain, not like SqlEmptyArray.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 624, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(SqlEmptyStat node, TContext ctx)
        {
            VisitStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 624, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(SqlEmptyStat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 624, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(SqlEmptyStat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 624, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(SqlEmptyStat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 624, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(SqlEmptyStat node, TContext ctx)
        {
            // ExitNodeStat is reached here even for an empty statement, so an override of it is
            // also invoked for this node type.
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// SqlEndTransaction is the only node type here sent to the transaction handlers.
        /// Overriding VisitTransaction reaches it through this method and leaves every other group
        /// here unchanged.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 625, VisitorRequest.Visit)]
        protected virtual void VisitEndTransaction(SqlEndTransaction node, TContext ctx)
        {
            VisitTransaction(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 625, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEndTransaction(SqlEndTransaction node, TContext ctx)
        {
            BeforeChildrenTransaction(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 625, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEndTransaction(SqlEndTransaction node, TContext ctx)
        {
            // AfterChildrenTransaction receives the node and ctx exactly as this phase received
            // them.
            AfterChildrenTransaction(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 625, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEndTransaction(SqlEndTransaction node, TContext ctx)
        {
            EnterNodeTransaction(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 625, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEndTransaction(SqlEndTransaction node, TContext ctx)
        {
            ExitNodeTransaction(node, ctx);
        }
        /// <summary>
        /// SqlExplain is the third statement-backed node type here, after SqlDisconnect and
        /// SqlEmptyStat, with 626.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 626, VisitorRequest.Visit)]
        protected virtual void VisitExplain(SqlExplain node, TContext ctx)
        {
            VisitStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 626, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExplain(SqlExplain node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 626, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExplain(SqlExplain node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 626, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExplain(SqlExplain node, TContext ctx)
        {
            // Overriding EnterNodeStat changes this phase for explain, disconnect and empty
            // statements together. Overriding this method changes explain alone.
            EnterNodeStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 626, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExplain(SqlExplain node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// SqlExtendedStatementName is a compound node and follows the same path as SqlDescriptor,
        /// with 627.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 627, VisitorRequest.Visit)]
        protected virtual void VisitExtendedStatementName(SqlExtendedStatementName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 627, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendedStatementName(SqlExtendedStatementName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 627, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendedStatementName(SqlExtendedStatementName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 627, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendedStatementName(SqlExtendedStatementName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 627, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendedStatementName(SqlExtendedStatementName node, TContext ctx)
        {
            // ExitNodeCompound is the last handler of the compound chain reached from this group.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SqlFetchFirstClause is the only node type here sent to the select-body-clause handlers,
        /// and at 628 it ends the 614 to 628 run.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 628, VisitorRequest.Visit)]
        protected virtual void VisitFetchFirstClause(SqlFetchFirstClause node, TContext ctx)
        {
            // Overriding VisitSelectBodyClause reaches a fetch-first clause through this call.
            // Overriding VisitFetchFirstClause without calling base makes this clause skip that
            // shared handler.
            VisitSelectBodyClause(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 628, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchFirstClause(SqlFetchFirstClause node, TContext ctx)
        {
            BeforeChildrenSelectBodyClause(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 628, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchFirstClause(SqlFetchFirstClause node, TContext ctx)
        {
            AfterChildrenSelectBodyClause(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 628, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchFirstClause(SqlFetchFirstClause node, TContext ctx)
        {
            // As in every group, the phase is kept across the forward: EnterNode here reaches
            // EnterNodeSelectBodyClause and no other phase.
            EnterNodeSelectBodyClause(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 628, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchFirstClause(SqlFetchFirstClause node, TContext ctx)
        {
            // The last handler here: ExitNodeFetchFirstClause passes node and ctx to
            // ExitNodeSelectBodyClause, so work done on exit for all select-body clauses also runs
            // for this one.
            ExitNodeSelectBodyClause(node, ctx);
        }
    }
}
