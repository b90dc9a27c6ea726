/*
 * Routes visitor callbacks for a run of DB2 AST node types to the shared handlers of their broader
 * category. Each protected virtual method carries a DelegateRequestAttribute. Its first argument
 * is 1, its second is shared by every callback of one node type, and its third names the visitor
 * event: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each body passes the same
 * node and context, unchanged, to the matching Keyword or Operator handler, so by default these
 * node types behave exactly like their category. Because the class is abstract and every method is
 * virtual, a derived provider can override one callback to handle a single node type and event
 * differently.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Entry callback for Db2CallerClientKeyword, tagged 439 like its exit counterpart below.
        /// C# only lets the node be passed to EnterNodeKeyword because its type converts implicitly
        /// to that handler's parameter type, so changing the node's base type would break this call
        /// at compile time.
        /// </summary>
        [DelegateRequestAttribute(1, 439, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCallerClientKeyword(Db2CallerClientKeyword node, TContext ctx)
        {
            // Forwarding keeps the keyword category handler as the one place where entry logic
            // lives. An override that leaves out this call turns off generic keyword entry
            // handling for this node type only, while every other keyword keeps it.
            EnterNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Exit callback, paired with the entry callback above through the shared tag 439. If an
        /// override changes state in ctx on entry, it should undo or finish that state here,
        /// because both callbacks receive the same ctx object.
        /// </summary>
        [DelegateRequestAttribute(1, 439, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCallerClientKeyword(Db2CallerClientKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The five callbacks for Db2CcsiClauseKeywordValue share the tag 440. Although the type is
        /// named a value, every one of them is routed to the Keyword handlers, so it is treated as
        /// a keyword throughout.
        /// </summary>
        [DelegateRequestAttribute(1, 440, VisitorRequest.Visit)]
        protected virtual void VisitCcsiClauseKeywordValue(Db2CcsiClauseKeywordValue node, TContext ctx)
        {
            // Visit forwards to VisitKeyword with no extra work, so a derived class that overrides
            // VisitKeyword changes the result for this node type as well.
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// The children hook runs the generic keyword version. To act before this node's children
        /// without affecting other keywords, override this method rather than
        /// BeforeChildrenKeyword.
        /// </summary>
        [DelegateRequestAttribute(1, 440, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCcsiClauseKeywordValue(Db2CcsiClauseKeywordValue node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 440, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCcsiClauseKeywordValue(Db2CcsiClauseKeywordValue node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Entry and exit for tag 440 work the same way as for 439 above: each forwards to its
        /// keyword handler and nothing else.
        /// </summary>
        [DelegateRequestAttribute(1, 440, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCcsiClauseKeywordValue(Db2CcsiClauseKeywordValue node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 440, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCcsiClauseKeywordValue(Db2CcsiClauseKeywordValue node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2ChangedAllKeyword, tag 441, follows the same five-way forwarding to the keyword
        /// handlers. Its name joins two words, but the code routes it as one keyword node.
        /// </summary>
        [DelegateRequestAttribute(1, 441, VisitorRequest.Visit)]
        protected virtual void VisitChangedAllKeyword(Db2ChangedAllKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 441, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenChangedAllKeyword(Db2ChangedAllKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 441, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenChangedAllKeyword(Db2ChangedAllKeyword node, TContext ctx)
        {
            // AfterChildren runs once the node's children have been handled, so it is the hook to
            // override when a result depends on what the children added to ctx.
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 441, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeChangedAllKeyword(Db2ChangedAllKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 441, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeChangedAllKeyword(Db2ChangedAllKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2CharCharacterIntIntegerKeyword, tag 442, is one node type whose name combines several
        /// type words. All five of its callbacks go to the same keyword handlers, so the code does
        /// not tell these words apart here.
        /// </summary>
        [DelegateRequestAttribute(1, 442, VisitorRequest.Visit)]
        protected virtual void VisitCharCharacterIntIntegerKeyword(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 442, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharCharacterIntIntegerKeyword(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 442, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharCharacterIntIntegerKeyword(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Entry handling for tag 442. Like every method in this class, it returns void and passes
        /// ctx by reference type or value as TContext allows, so any effect must come through ctx
        /// or fields of the provider.
        /// </summary>
        [DelegateRequestAttribute(1, 442, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharCharacterIntIntegerKeyword(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 442, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharCharacterIntIntegerKeyword(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2CheckConstraintKeyword, tag 443, is also routed as a plain keyword. Any
        /// constraint-specific handling would have to go in an override of one of these five
        /// methods.
        /// </summary>
        [DelegateRequestAttribute(1, 443, VisitorRequest.Visit)]
        protected virtual void VisitCheckConstraintKeyword(Db2CheckConstraintKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 443, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckConstraintKeyword(Db2CheckConstraintKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 443, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckConstraintKeyword(Db2CheckConstraintKeyword node, TContext ctx)
        {
            // Leaving this forward in place means keyword-wide post-processing still runs for
            // check constraint keywords.
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 443, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckConstraintKeyword(Db2CheckConstraintKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 443, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckConstraintKeyword(Db2CheckConstraintKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2ClientKeywordValue, tag 444, is handled like Db2CcsiClauseKeywordValue: a value-named
        /// type that goes to the keyword handlers for every event.
        /// </summary>
        [DelegateRequestAttribute(1, 444, VisitorRequest.Visit)]
        protected virtual void VisitClientKeywordValue(Db2ClientKeywordValue node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 444, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClientKeywordValue(Db2ClientKeywordValue node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 444, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClientKeywordValue(Db2ClientKeywordValue node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Entry for tag 444. The node reference passed on is the same instance the visitor
        /// delivered, because nothing here wraps or replaces it.
        /// </summary>
        [DelegateRequestAttribute(1, 444, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClientKeywordValue(Db2ClientKeywordValue node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 444, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClientKeywordValue(Db2ClientKeywordValue node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2CodeunitsKeyword, tag 445, forwards all five events to the keyword handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 445, VisitorRequest.Visit)]
        protected virtual void VisitCodeunitsKeyword(Db2CodeunitsKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 445, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCodeunitsKeyword(Db2CodeunitsKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 445, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCodeunitsKeyword(Db2CodeunitsKeyword node, TContext ctx)
        {
            // Override here, not in AfterChildrenKeyword, if only this node type needs
            // post-children work.
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 445, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCodeunitsKeyword(Db2CodeunitsKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 445, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCodeunitsKeyword(Db2CodeunitsKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2ComparisonOperator, tag 446, is the only node type in this group routed to the
        /// Operator handlers instead of the Keyword ones. Changing any Keyword handler therefore
        /// has no effect on comparison operators, and overriding an Operator handler affects this
        /// node type.
        /// </summary>
        [DelegateRequestAttribute(1, 446, VisitorRequest.Visit)]
        protected virtual void VisitComparisonOperator(Db2ComparisonOperator node, TContext ctx)
        {
            // VisitOperator receives the comparison node, so its parameter type must accept
            // Db2ComparisonOperator. Redirecting this call to VisitKeyword would compile only if
            // the node type also converts to that handler's parameter.
            VisitOperator(node, ctx);
        }

        [DelegateRequestAttribute(1, 446, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComparisonOperator(Db2ComparisonOperator node, TContext ctx)
        {
            // BeforeChildren for tag 446 uses the operator variant, in step with the other four
            // callbacks of this type. Mixing Keyword and Operator handlers across one node's
            // events would split its handling between two categories.
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequestAttribute(1, 446, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComparisonOperator(Db2ComparisonOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }

        [DelegateRequestAttribute(1, 446, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComparisonOperator(Db2ComparisonOperator node, TContext ctx)
        {
            // Entry and exit for the comparison operator stay paired on the Operator side, so any
            // state that EnterNodeOperator sets up in ctx is closed by ExitNodeOperator.
            EnterNodeOperator(node, ctx);
        }


        [DelegateRequestAttribute(1, 446, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComparisonOperator(Db2ComparisonOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// Db2CompressOptionKeyword, tag 447, returns to the keyword routing used by the rest of
        /// this class.
        /// </summary>
        [DelegateRequestAttribute(1, 447, VisitorRequest.Visit)]
        protected virtual void VisitCompressOptionKeyword(Db2CompressOptionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 447, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompressOptionKeyword(Db2CompressOptionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 447, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompressOptionKeyword(Db2CompressOptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 447, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompressOptionKeyword(Db2CompressOptionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 447, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompressOptionKeyword(Db2CompressOptionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2ConditionInformationKeyword, tag 448, forwards every event to the keyword handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 448, VisitorRequest.Visit)]
        protected virtual void VisitConditionInformationKeyword(Db2ConditionInformationKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 448, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConditionInformationKeyword(Db2ConditionInformationKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 448, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConditionInformationKeyword(Db2ConditionInformationKeyword node, TContext ctx)
        {
            // Post-children forwarding for tag 448. Each method in this group calls exactly one
            // handler, so the order in which events reach a node is set entirely by the visitor
            // that reads the attributes.
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 448, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConditionInformationKeyword(Db2ConditionInformationKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 448, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConditionInformationKeyword(Db2ConditionInformationKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2CurrentClientKeywordValue, tag 449, is routed to the keyword handlers like the other
        /// value-named types above.
        /// </summary>
        [DelegateRequestAttribute(1, 449, VisitorRequest.Visit)]
        protected virtual void VisitCurrentClientKeywordValue(Db2CurrentClientKeywordValue node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 449, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentClientKeywordValue(Db2CurrentClientKeywordValue node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 449, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentClientKeywordValue(Db2CurrentClientKeywordValue node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 449, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentClientKeywordValue(Db2CurrentClientKeywordValue node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 449, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentClientKeywordValue(Db2CurrentClientKeywordValue node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2DateTimeSpecialRegisterKeyword, tag 450, is handled as a keyword for all five events,
        /// so date and time registers get no separate handling in this class.
        /// </summary>
        [DelegateRequestAttribute(1, 450, VisitorRequest.Visit)]
        protected virtual void VisitDateTimeSpecialRegisterKeyword(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 450, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeSpecialRegisterKeyword(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 450, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeSpecialRegisterKeyword(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Entry for tag 450. To give special registers their own behaviour, override this entry
        /// callback together with the exit callback below so the two stay consistent.
        /// </summary>
        [DelegateRequestAttribute(1, 450, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeSpecialRegisterKeyword(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 450, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeSpecialRegisterKeyword(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2DefaultConstantKeyword, tag 451, uses the standard keyword forwarding.
        /// </summary>
        [DelegateRequestAttribute(1, 451, VisitorRequest.Visit)]
        protected virtual void VisitDefaultConstantKeyword(Db2DefaultConstantKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 451, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultConstantKeyword(Db2DefaultConstantKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 451, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultConstantKeyword(Db2DefaultConstantKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 451, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultConstantKeyword(Db2DefaultConstantKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 451, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultConstantKeyword(Db2DefaultConstantKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2DeferredImmediateKeyword, tag 452, is a single node type for both words in its name,
        /// and every event goes to the keyword handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 452, VisitorRequest.Visit)]
        protected virtual void VisitDeferredImmediateKeyword(Db2DeferredImmediateKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 452, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferredImmediateKeyword(Db2DeferredImmediateKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 452, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferredImmediateKeyword(Db2DeferredImmediateKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 452, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferredImmediateKeyword(Db2DeferredImmediateKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 452, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferredImmediateKeyword(Db2DeferredImmediateKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2DropElementKeywordValue, tag 453, is another value-named type that the code routes as
        /// a keyword.
        /// </summary>
        [DelegateRequestAttribute(1, 453, VisitorRequest.Visit)]
        protected virtual void VisitDropElementKeywordValue(Db2DropElementKeywordValue node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 453, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropElementKeywordValue(Db2DropElementKeywordValue node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 453, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropElementKeywordValue(Db2DropElementKeywordValue node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 453, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropElementKeywordValue(Db2DropElementKeywordValue node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 453, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropElementKeywordValue(Db2DropElementKeywordValue node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2DurationLabel, tag 454, is named a label, but all five of its callbacks go to the
        /// Keyword handlers. Code that relies on keyword handling therefore also sees duration
        /// labels.
        /// </summary>
        [DelegateRequestAttribute(1, 454, VisitorRequest.Visit)]
        protected virtual void VisitDurationLabel(Db2DurationLabel node, TContext ctx)
        {
            // Visit for a duration label reaches VisitKeyword, so a keyword-only rule written
            // there applies to labels too unless this method is overridden.
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 454, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDurationLabel(Db2DurationLabel node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 454, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDurationLabel(Db2DurationLabel node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 454, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDurationLabel(Db2DurationLabel node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 454, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDurationLabel(Db2DurationLabel node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2EncodingValueKeyword, tag 455, forwards each event to the keyword handler of the same
        /// name.
        /// </summary>
        [DelegateRequestAttribute(1, 455, VisitorRequest.Visit)]
        protected virtual void VisitEncodingValueKeyword(Db2EncodingValueKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 455, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncodingValueKeyword(Db2EncodingValueKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 455, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncodingValueKeyword(Db2EncodingValueKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 455, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncodingValueKeyword(Db2EncodingValueKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 455, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncodingValueKeyword(Db2EncodingValueKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2FileDeviceKeyword, tag 456, keeps the same routing.
        /// </summary>
        [DelegateRequestAttribute(1, 456, VisitorRequest.Visit)]
        protected virtual void VisitFileDeviceKeyword(Db2FileDeviceKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 456, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileDeviceKeyword(Db2FileDeviceKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 456, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileDeviceKeyword(Db2FileDeviceKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Entry for tag 456. Override together with the exit callback below when a file device
        /// keyword needs its own paired setup and teardown in ctx.
        /// </summary>
        [DelegateRequestAttribute(1, 456, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileDeviceKeyword(Db2FileDeviceKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequestAttribute(1, 456, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileDeviceKeyword(Db2FileDeviceKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db2FormatFileFormatKeyword is tagged 457, and its callbacks shown here forward Visit and
        /// the two children hooks to the keyword handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 457, VisitorRequest.Visit)]
        protected virtual void VisitFormatFileFormatKeyword(Db2FormatFileFormatKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 457, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatFileFormatKeyword(Db2FormatFileFormatKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequestAttribute(1, 457, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatFileFormatKeyword(Db2FormatFileFormatKeyword node, TContext ctx)
        {
            // Final forward in this part of the class. Like the others, it adds no logic of its
            // own, so all behaviour for this node comes from AfterChildrenKeyword or from an
            // override in a derived provider.
            AfterChildrenKeyword(node, ctx);
        }
    }
}
