/*
 * Gives each of a set of dialect syntax-tree node types its own overridable handlers for five
 * visitor request kinds: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each
 * handler carries a DelegateRequest attribute holding 1, a per-type number from 839 to 857, and
 * the request kind. Every handler only passes the node and context on to the same-kind handler of
 * a broader category: keyword types go to the Keyword handlers, TdOperator to the Atom handlers,
 * and TdTypeAliasKeyword to VisitTypeAliasKeywordBase. Because each is protected virtual, a
 * subclass can change one type and one request kind while the rest still reach the category
 * handler.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

#nullable enable
#nullable disable warnings
#pragma warning disable CS0612
#pragma warning disable CS0108
#pragma warning disable CS0168
#pragma warning disable CS1591

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Both TdLanguageNameKeyword handlers here carry 839, so only the request kind in the
        /// attribute tells the entry handler apart from the exit handler at the next method.
        /// </summary>
        [DelegateRequest(1, 839, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLanguageNameKeyword(TdLanguageNameKeyword node, TContext ctx)
        {
            // Sends the node to the generic keyword entry step. A subclass override of
            // EnterNodeKeyword therefore also runs for language name keywords, unless this method
            // is itself overridden and does not call base.
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 839, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLanguageNameKeyword(TdLanguageNameKeyword node, TContext ctx)
        {
            // Mirrors the entry forward. Any state a subclass sets up in EnterNodeKeyword and
            // tears down in ExitNodeKeyword stays balanced for this node type too.
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// From number 840 onward, each type gets all five request kinds under one number. Each
        /// forwards to the Keyword handler of the same kind, for example VisitLoggingOptionKeyword
        /// to VisitKeyword.
        /// </summary>
        [DelegateRequest(1, 840, VisitorRequest.Visit)]
        protected virtual void VisitLoggingOptionKeyword(TdLoggingOptionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 840, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggingOptionKeyword(TdLoggingOptionKeyword node, TContext ctx)
        {
            // Overriding only this method for logging option nodes changes just the pre-children
            // step. Their Visit, AfterChildren, EnterNode and ExitNode handlers stay on the
            // generic keyword path.
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 840, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggingOptionKeyword(TdLoggingOptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 840, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggingOptionKeyword(TdLoggingOptionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 840, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggingOptionKeyword(TdLoggingOptionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Worked case: a subclass overrides VisitKeyword to count keywords and leaves this method
        /// alone. A TdNoReadsModifiesKeyword then adds one to the count through this call, since
        /// the same node and context go straight through.
        /// </summary>
        [DelegateRequest(1, 841, VisitorRequest.Visit)]
        protected virtual void VisitNoReadsModifiesKeyword(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 841, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoReadsModifiesKeyword(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 841, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoReadsModifiesKeyword(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            // The post-children step for this type is the generic one. Work a subclass does here
            // for all keywords sees this node as a plain keyword, with no step specific to this
            // type in between.
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 841, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoReadsModifiesKeyword(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 841, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoReadsModifiesKeyword(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// An override of VisitNotationValueKeyword that still wants the generic keyword work must
        /// call base. This body is where the forward to VisitKeyword happens, so skipping it drops
        /// that work for notation value nodes only.
        /// </summary>
        [DelegateRequest(1, 842, VisitorRequest.Visit)]
        protected virtual void VisitNotationValueKeyword(TdNotationValueKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 842, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotationValueKeyword(TdNotationValueKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 842, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotationValueKeyword(TdNotationValueKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 842, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotationValueKeyword(TdNotationValueKeyword node, TContext ctx)
        {
            // The context object is passed on unchanged, so whatever a subclass stores in it
            // during keyword entry is visible to the later handlers that receive the same context.
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 842, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotationValueKeyword(TdNotationValueKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Number 843 groups the five TdObjectNameKeyword handlers. Like the others, each only
        /// delegates, so this type has no behaviour of its own until a subclass overrides one of
        /// them.
        /// </summary>
        [DelegateRequest(1, 843, VisitorRequest.Visit)]
        protected virtual void VisitObjectNameKeyword(TdObjectNameKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 843, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectNameKeyword(TdObjectNameKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 843, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectNameKeyword(TdObjectNameKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 843, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectNameKeyword(TdObjectNameKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 843, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectNameKeyword(TdObjectNameKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdOperator is the one type here routed to the Atom handlers instead of the Keyword ones.
        /// Code added to the Keyword handlers never reaches operator nodes through these methods;
        /// override these or the Atom handlers to affect them.
        /// </summary>
        [DelegateRequest(1, 844, VisitorRequest.Visit)]
        protected virtual void VisitOperator(TdOperator node, TContext ctx)
        {
            VisitAtom(node, ctx);
            return;
        }

        [DelegateRequest(1, 844, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(TdOperator node, TContext ctx)
        {
            // The pre-children step for operators goes to BeforeChildrenAtom. A subclass that
            // treats all atoms alike before children are handled gets operators included without
            // extra code.
            BeforeChildrenAtom(node, ctx);
            return;
        }

        [DelegateRequest(1, 844, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(TdOperator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
            return;
        }

        [DelegateRequest(1, 844, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(TdOperator node, TContext ctx)
        {
            // Entry and exit for operators both land on the Atom category. This keeps paired
            // enter/exit bookkeeping in a subclass consistent for this type.
            EnterNodeAtom(node, ctx);
            return;
        }

        [DelegateRequest(1, 844, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(TdOperator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
            return;
        }

        /// <summary>
        /// TdParameterStyleKeyword under 845 follows the keyword pattern. Overriding VisitKeyword
        /// alters it and every other keyword type here together, while overriding this method
        /// alters it alone.
        /// </summary>
        [DelegateRequest(1, 845, VisitorRequest.Visit)]
        protected virtual void VisitParameterStyleKeyword(TdParameterStyleKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 845, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParameterStyleKeyword(TdParameterStyleKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 845, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParameterStyleKeyword(TdParameterStyleKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 845, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameterStyleKeyword(TdParameterStyleKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 845, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameterStyleKeyword(TdParameterStyleKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Number 846 is shared by all five TdPrivilegeKeyword handlers. A subclass that singles
        /// out privilege keywords overrides whichever of these kinds it needs and calls base to
        /// keep the generic step.
        /// </summary>
        [DelegateRequest(1, 846, VisitorRequest.Visit)]
        protected virtual void VisitPrivilegeKeyword(TdPrivilegeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 846, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrivilegeKeyword(TdPrivilegeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 846, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrivilegeKeyword(TdPrivilegeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 846, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrivilegeKeyword(TdPrivilegeKeyword node, TContext ctx)
        {
            // Only the entry step is forwarded here. The exit counterpart for this type is the
            // separate method below, so both must be overridden if a subclass needs matched entry
            // and exit handling.
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 846, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrivilegeKeyword(TdPrivilegeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdSessionDebugTypeKeyword, number 847, is handled as a plain keyword in all five kinds.
        /// None of its handlers looks at the node before passing it on.
        /// </summary>
        [DelegateRequest(1, 847, VisitorRequest.Visit)]
        protected virtual void VisitSessionDebugTypeKeyword(TdSessionDebugTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 847, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionDebugTypeKeyword(TdSessionDebugTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 847, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionDebugTypeKeyword(TdSessionDebugTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 847, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionDebugTypeKeyword(TdSessionDebugTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 847, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionDebugTypeKeyword(TdSessionDebugTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Under 848, the handlers for TdSetOrResetKeyword pass the node to the Keyword handlers as
        /// is. Whatever those do with a keyword applies here with no type-specific step added.
        /// </summary>
        [DelegateRequest(1, 848, VisitorRequest.Visit)]
        protected virtual void VisitSetOrResetKeyword(TdSetOrResetKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 848, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetOrResetKeyword(TdSetOrResetKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 848, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetOrResetKeyword(TdSetOrResetKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 848, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOrResetKeyword(TdSetOrResetKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 848, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOrResetKeyword(TdSetOrResetKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdSetRoleValuesKeyword, number 849, keeps the keyword delegation. Overriding only its
        /// Visit handler leaves the four surrounding-step handlers on the generic path.
        /// </summary>
        [DelegateRequest(1, 849, VisitorRequest.Visit)]
        protected virtual void VisitSetRoleValuesKeyword(TdSetRoleValuesKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 849, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRoleValuesKeyword(TdSetRoleValuesKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 849, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRoleValuesKeyword(TdSetRoleValuesKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 849, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRoleValuesKeyword(TdSetRoleValuesKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 849, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRoleValuesKeyword(TdSetRoleValuesKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Number 850 handlers send TdShowObjectKeyword to the generic keyword steps. A subclass
        /// can tell this type apart by overriding one of these instead of testing the node type
        /// inside a Keyword handler.
        /// </summary>
        [DelegateRequest(1, 850, VisitorRequest.Visit)]
        protected virtual void VisitShowObjectKeyword(TdShowObjectKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 850, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowObjectKeyword(TdShowObjectKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 850, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowObjectKeyword(TdShowObjectKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 850, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowObjectKeyword(TdShowObjectKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 850, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowObjectKeyword(TdShowObjectKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdSingleOrMultipleKeyword under 851 follows the same keyword forwarding in every request
        /// kind.
        /// </summary>
        [DelegateRequest(1, 851, VisitorRequest.Visit)]
        protected virtual void VisitSingleOrMultipleKeyword(TdSingleOrMultipleKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 851, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleOrMultipleKeyword(TdSingleOrMultipleKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 851, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleOrMultipleKeyword(TdSingleOrMultipleKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 851, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleOrMultipleKeyword(TdSingleOrMultipleKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 851, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleOrMultipleKeyword(TdSingleOrMultipleKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Numbers 852 and 853 belong to two separate types, TdSubstrFunctionSeparatorKeyword and
        /// TdSubstrSubstringKeyword. Each has its own five handlers, so overriding one type's
        /// handlers does not touch the other.
        /// </summary>
        [DelegateRequest(1, 852, VisitorRequest.Visit)]
        protected virtual void VisitSubstrFunctionSeparatorKeyword(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 852, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubstrFunctionSeparatorKeyword(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 852, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubstrFunctionSeparatorKeyword(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 852, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubstrFunctionSeparatorKeyword(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 852, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubstrFunctionSeparatorKeyword(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Handlers for TdSubstrSubstringKeyword, number 853, reach the Keyword handlers directly.
        /// They do not pass through the 852 handlers of the neighbouring type.
        /// </summary>
        [DelegateRequest(1, 853, VisitorRequest.Visit)]
        protected virtual void VisitSubstrSubstringKeyword(TdSubstrSubstringKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 853, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubstrSubstringKeyword(TdSubstrSubstringKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 853, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubstrSubstringKeyword(TdSubstrSubstringKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 853, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubstrSubstringKeyword(TdSubstrSubstringKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 853, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubstrSubstringKeyword(TdSubstrSubstringKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdTemporaryVolatileKeyword, number 854, is handled as a plain keyword in all five kinds.
        /// </summary>
        [DelegateRequest(1, 854, VisitorRequest.Visit)]
        protected virtual void VisitTemporaryVolatileKeyword(TdTemporaryVolatileKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 854, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemporaryVolatileKeyword(TdTemporaryVolatileKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 854, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemporaryVolatileKeyword(TdTemporaryVolatileKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 854, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemporaryVolatileKeyword(TdTemporaryVolatileKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 854, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemporaryVolatileKeyword(TdTemporaryVolatileKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// Despite the Enum suffix, TdTimeZoneKeywordEnum is handled as a node under 855. It is
        /// forwarded to the Keyword handlers exactly like the other keyword types.
        /// </summary>
        [DelegateRequest(1, 855, VisitorRequest.Visit)]
        protected virtual void VisitTimeZoneKeywordEnum(TdTimeZoneKeywordEnum node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 855, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZoneKeywordEnum(TdTimeZoneKeywordEnum node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 855, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZoneKeywordEnum(TdTimeZoneKeywordEnum node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 855, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZoneKeywordEnum(TdTimeZoneKeywordEnum node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 855, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZoneKeywordEnum(TdTimeZoneKeywordEnum node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdTransactionTimeValidTimeKeyword under 856 keeps the keyword delegation for every
        /// request kind.
        /// </summary>
        [DelegateRequest(1, 856, VisitorRequest.Visit)]
        protected virtual void VisitTransactionTimeValidTimeKeyword(TdTransactionTimeValidTimeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 856, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionTimeValidTimeKeyword(TdTransactionTimeValidTimeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 856, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionTimeValidTimeKeyword(TdTransactionTimeValidTimeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 856, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionTimeValidTimeKeyword(TdTransactionTimeValidTimeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
            return;
        }

        [DelegateRequest(1, 856, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionTimeValidTimeKeyword(TdTransactionTimeValidTimeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
            return;
        }

        /// <summary>
        /// TdTypeAliasKeyword, number 857, is routed to VisitTypeAliasKeywordBase rather than
        /// straight to VisitKeyword. An override of that handler reaches this type, and whether a
        /// VisitKeyword override does depends on what VisitTypeAliasKeywordBase does.
        /// </summary>
        [DelegateRequest(1, 857, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(TdTypeAliasKeyword node, TContext ctx)
        {
            // Passes the node on with its own type, so a handler that accepts this type or a base
            // of it receives it here.
            VisitTypeAliasKeywordBase(node, ctx);
            return;
        }
    }
}
