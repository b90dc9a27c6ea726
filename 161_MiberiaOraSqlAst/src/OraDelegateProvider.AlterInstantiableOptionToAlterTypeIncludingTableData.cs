/*
 * Routes a set of ALTER-related node types in the Ora SQL syntax tree to the generic compound-node
 * traversal handlers. Each method is a protected virtual hook tagged with a DelegateRequest
 * attribute that carries two integers and one VisitorRequest phase. Hooks for the same node type
 * share both integers and differ only in the phase. Every body passes the node and the context
 * unchanged to the handler of the same phase name: VisitCompound, BeforeChildrenCompound,
 * AfterChildrenCompound, EnterNodeCompound or ExitNodeCompound. By default these node types are
 * therefore handled exactly like any other compound node, and a subclass can change one node type
 * in one phase by overriding only that hook.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// All hooks for one node type carry the same second attribute argument, 51 here, and each
        /// following node type takes the next number, up to 64. When adding or copying a hook, keep
        /// that number, the VisitorRequest value, the method name and the parameter type consistent
        /// with one another.
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterEnableDisableOption(OraAlterEnableDisableOption node, TContext ctx)
        {
            // Forwards to the shared compound enter logic. An override that replaces this call
            // drops that shared behaviour for OraAlterEnableDisableOption only, unless it also
            // calls the base method.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterEnableDisableOption(OraAlterEnableDisableOption node, TContext ctx)
        {
            // Mirrors the enter hook above: both forward to the compound handlers, so overriding
            // only one of the pair leaves the enter and exit phases of this node type handled
            // differently.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterInstantiableOption, numbered 52, is tagged for all five phases: Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode. Each phase is routed to the
        /// compound handler of the same name.
        /// </summary>
        [DelegateRequest(1, 52, VisitorRequest.Visit)]
        protected virtual void VisitAlterInstantiableOption(OraAlterInstantiableOption node, TContext ctx)
        {
            // The parameter type only determines which node type this hook belongs to. The node
            // itself reaches VisitCompound unchanged, together with the same ctx.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterInstantiableOption(OraAlterInstantiableOption node, TContext ctx)
        {
            // Going by the VisitorRequest names, BeforeChildren and AfterChildren surround the
            // handling of the node's children. Both forward to the compound handlers, so without
            // an override the children are treated like those of any compound node.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterInstantiableOption(OraAlterInstantiableOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are tagged separately from BeforeChildren and AfterChildren.
        /// Overriding one of these pairs has no effect on the other, because each hook calls only
        /// its own compound handler.
        /// </summary>
        [DelegateRequest(1, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterInstantiableOption(OraAlterInstantiableOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterInstantiableOption(OraAlterInstantiableOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterTypeInstantiableFlag has its own number, 53, separate from
        /// OraAlterInstantiableOption's 52. The two similarly named node types can therefore be
        /// customised independently.
        /// </summary>
        [DelegateRequest(1, 53, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeInstantiableFlag(OraAlterTypeInstantiableFlag node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeInstantiableFlag(OraAlterTypeInstantiableFlag node, TContext ctx)
        {
            // Behaves the same as the other BeforeChildren hooks. Only the declared node type and
            // the attribute number set it apart.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeInstantiableFlag(OraAlterTypeInstantiableFlag node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeInstantiableFlag(OraAlterTypeInstantiableFlag node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeInstantiableFlag(OraAlterTypeInstantiableFlag node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterUsableUnusableOption, number 54, follows the same five-hook pattern, with each
        /// phase mapped to the compound handler of the same phase.
        /// </summary>
        [DelegateRequest(1, 54, VisitorRequest.Visit)]
        protected virtual void VisitAlterUsableUnusableOption(OraAlterUsableUnusableOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterUsableUnusableOption(OraAlterUsableUnusableOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterUsableUnusableOption(OraAlterUsableUnusableOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterUsableUnusableOption(OraAlterUsableUnusableOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterUsableUnusableOption(OraAlterUsableUnusableOption node, TContext ctx)
        {
            // A subclass that tracks this node in ctx on enter must override this exit hook as
            // well. Otherwise ExitNodeCompound runs with whatever ctx holds at that point.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraReuseSettings does not share the AlterType naming of its neighbours. It is still
        /// numbered in the same sequence, 55, and handled the same way.
        /// </summary>
        [DelegateRequest(1, 55, VisitorRequest.Visit)]
        protected virtual void VisitReuseSettings(OraReuseSettings node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReuseSettings(OraReuseSettings node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReuseSettings(OraReuseSettings node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReuseSettings(OraReuseSettings node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReuseSettings(OraReuseSettings node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterTypeAddAttribute (56) and OraAlterTypeAddMethod (57) are separate node types
        /// with separate numbers, so each can be overridden without affecting the other.
        /// </summary>
        [DelegateRequest(1, 56, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeAddAttribute(OraAlterTypeAddAttribute node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeAddAttribute(OraAlterTypeAddAttribute node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeAddAttribute(OraAlterTypeAddAttribute node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeAddAttribute(OraAlterTypeAddAttribute node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeAddAttribute(OraAlterTypeAddAttribute node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 57 is used by every hook of OraAlterTypeAddMethod, and by no other node type.
        /// </summary>
        [DelegateRequest(1, 57, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeAddMethod(OraAlterTypeAddMethod node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeAddMethod(OraAlterTypeAddMethod node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeAddMethod(OraAlterTypeAddMethod node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeAddMethod(OraAlterTypeAddMethod node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeAddMethod(OraAlterTypeAddMethod node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterTypeCascadeClause takes 58. Like every hook in this class, it returns void and
        /// leaves the traversal step to VisitCompound.
        /// </summary>
        [DelegateRequest(1, 58, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeCascadeClause(OraAlterTypeCascadeClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeCascadeClause(OraAlterTypeCascadeClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeCascadeClause(OraAlterTypeCascadeClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeCascadeClause(OraAlterTypeCascadeClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeCascadeClause(OraAlterTypeCascadeClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterTypeConvertToSubstitutable is numbered 59. Its five hooks mirror those of every
        /// other node type here.
        /// </summary>
        [DelegateRequest(1, 59, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeConvertToSubstitutable(OraAlterTypeConvertToSubstitutable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeConvertToSubstitutable(OraAlterTypeConvertToSubstitutable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeConvertToSubstitutable(OraAlterTypeConvertToSubstitutable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeConvertToSubstitutable(OraAlterTypeConvertToSubstitutable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeConvertToSubstitutable(OraAlterTypeConvertToSubstitutable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterTypeDependentHandling takes 60. Overriding its Visit hook changes only how this
        /// node type is visited. The nodes numbered 58, 61 and 63 keep calling VisitCompound.
        /// </summary>
        [DelegateRequest(1, 60, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeDependentHandling(OraAlterTypeDependentHandling node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeDependentHandling(OraAlterTypeDependentHandling node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeDependentHandling(OraAlterTypeDependentHandling node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeDependentHandling(OraAlterTypeDependentHandling node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeDependentHandling(OraAlterTypeDependentHandling node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Add and drop come in matching pairs: OraAlterTypeDropAttribute (61) and
        /// OraAlterTypeDropMethod (62) continue the numbering after 60, apart from their add
        /// counterparts 56 and 57.
        /// </summary>
        [DelegateRequest(1, 61, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeDropAttribute(OraAlterTypeDropAttribute node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeDropAttribute(OraAlterTypeDropAttribute node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeDropAttribute(OraAlterTypeDropAttribute node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeDropAttribute(OraAlterTypeDropAttribute node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeDropAttribute(OraAlterTypeDropAttribute node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 62, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeDropMethod(OraAlterTypeDropMethod node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeDropMethod(OraAlterTypeDropMethod node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeDropMethod(OraAlterTypeDropMethod node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeDropMethod(OraAlterTypeDropMethod node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeDropMethod(OraAlterTypeDropMethod node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraAlterTypeExceptionsClause is number 63 and has all five phases mapped to the compound
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 63, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeExceptionsClause(OraAlterTypeExceptionsClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeExceptionsClause(OraAlterTypeExceptionsClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeExceptionsClause(OraAlterTypeExceptionsClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTypeExceptionsClause(OraAlterTypeExceptionsClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTypeExceptionsClause(OraAlterTypeExceptionsClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The last number in the sequence, 64, is tagged here only for the Visit, BeforeChildren
        /// and AfterChildren phases of OraAlterTypeIncludingTableData.
        /// </summary>
        [DelegateRequest(1, 64, VisitorRequest.Visit)]
        protected virtual void VisitAlterTypeIncludingTableData(OraAlterTypeIncludingTableData node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTypeIncludingTableData(OraAlterTypeIncludingTableData node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTypeIncludingTableData(OraAlterTypeIncludingTableData node, TContext ctx)
        {
            // Returns void, so the outcome of this step for OraAlterTypeIncludingTableData comes
            // entirely from what AfterChildrenCompound does with the node and ctx.
            AfterChildrenCompound(node, ctx);
        }
    }
}
