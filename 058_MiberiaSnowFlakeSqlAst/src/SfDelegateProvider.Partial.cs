/*
 * Maps each visitor event for a set of dialect node types onto the provider's general-purpose
 * handlers. Every node type gets up to five virtual hooks (Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode). Each hook is tagged with a DelegateRequest attribute carrying a fixed
 * first value, a second value shared by all hooks of that node type, and the event kind. Each hook
 * does nothing but forward the same node and context to the matching handler for the node's
 * broader category: keyword, atom, compound or stage query option. The hooks keep no state and
 * pass TContext through unchanged, so any per-traversal data lives in the context object the
 * caller supplies.
 */
namespace Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// On exit, a language-name keyword is handled exactly like a generic keyword. Overriding this
    /// method is how a subclass gives this node type its own exit handling without changing what
    /// other keywords get.
    /// </summary>
    [DelegateRequest(1, 324, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLanguagueNameKeyword(SfLanguagueNameKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Multi-line literals are handled as plain atoms for all five events. The explicit SqlAtom
    /// cast fixes overload resolution at compile time to the SqlAtom-typed atom handler. If an atom
    /// handler taking a narrower parameter type exists, dropping the cast could make these calls
    /// bind to it instead.
    /// </summary>
    [DelegateRequest(1, 325, VisitorRequest.Visit)]
    protected virtual void VisitMultiLineLiteral(SfMultiLineLiteral node, TContext ctx)
    {
        VisitAtom((SqlAtom)node, ctx);
    }
    /// <summary>
    /// The cast here has the same purpose as in the Visit hook. Keep the five hooks of a node type
    /// consistent, or one event would reach a different overload than the others.
    /// </summary>
    [DelegateRequest(1, 325, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMultiLineLiteral(SfMultiLineLiteral node, TContext ctx)
    {
        BeforeChildrenAtom((SqlAtom)node, ctx);
    }
    [DelegateRequest(1, 325, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMultiLineLiteral(SfMultiLineLiteral node, TContext ctx)
    {
        AfterChildrenAtom((SqlAtom)node, ctx);
    }
    [DelegateRequest(1, 325, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMultiLineLiteral(SfMultiLineLiteral node, TContext ctx)
    {
        EnterNodeAtom((SqlAtom)node, ctx);
    }
    /// <summary>
    /// Overriding this single hook changes only exit handling for multi-line literals; the other
    /// four events keep forwarding to the atom handlers.
    /// </summary>
    [DelegateRequest(1, 325, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMultiLineLiteral(SfMultiLineLiteral node, TContext ctx)
    {
        ExitNodeAtom((SqlAtom)node, ctx);
    }

    /// <summary>
    /// Object-construct keywords need no handling of their own, so each event goes to the keyword
    /// handler of the same name. The node is passed without a cast, so the compiler binds each call
    /// to the most specific applicable keyword overload it can find for SfObjectConstructKeyword.
    /// </summary>
    [DelegateRequest(1, 326, VisitorRequest.Visit)]
    protected virtual void VisitObjectConstructKeyword(SfObjectConstructKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 326, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectConstructKeyword(SfObjectConstructKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 326, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectConstructKeyword(SfObjectConstructKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 326, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectConstructKeyword(SfObjectConstructKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 326, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectConstructKeyword(SfObjectConstructKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Operators are routed to the atom handlers rather than the keyword ones. Each event upcasts
    /// to SqlAtom first, so operator nodes reach exactly the same atom overloads as multi-line
    /// literals do.
    /// </summary>
    [DelegateRequest(1, 327, VisitorRequest.Visit)]
    protected virtual void VisitOperator(SfOperator node, TContext ctx)
    {
        VisitAtom((SqlAtom)node, ctx);
    }
    [DelegateRequest(1, 327, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperator(SfOperator node, TContext ctx)
    {
        BeforeChildrenAtom((SqlAtom)node, ctx);
    }
    [DelegateRequest(1, 327, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperator(SfOperator node, TContext ctx)
    {
        AfterChildrenAtom((SqlAtom)node, ctx);
    }
    [DelegateRequest(1, 327, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperator(SfOperator node, TContext ctx)
    {
        EnterNodeAtom((SqlAtom)node, ctx);
    }
    /// <summary>
    /// This is the same cast-then-forward pattern as the other four operator hooks. A subclass that
    /// treats operators specially on exit overrides this method, not the shared atom handler, to
    /// avoid affecting every other atom.
    /// </summary>
    [DelegateRequest(1, 327, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperator(SfOperator node, TContext ctx)
    {
        ExitNodeAtom((SqlAtom)node, ctx);
    }

    /// <summary>
    /// Unlike the operator and multi-line literal hooks, these calls pass the node without a cast.
    /// The compiler therefore picks whichever atom-handler overload best matches
    /// SfProcedureBodyString. Where only the SqlAtom overload applies, the result is the same as
    /// the cast form.
    /// </summary>
    [DelegateRequest(1, 328, VisitorRequest.Visit)]
    protected virtual void VisitProcedureBodyString(SfProcedureBodyString node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }
    [DelegateRequest(1, 328, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenProcedureBodyString(SfProcedureBodyString node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }
    [DelegateRequest(1, 328, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenProcedureBodyString(SfProcedureBodyString node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }
    [DelegateRequest(1, 328, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeProcedureBodyString(SfProcedureBodyString node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }
    [DelegateRequest(1, 328, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeProcedureBodyString(SfProcedureBodyString node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// Punctuators forward uncast to the atom handlers, just as procedure body strings do. All five
    /// events share the second attribute value 329, which is what groups them as one node type's
    /// hooks.
    /// </summary>
    [DelegateRequest(1, 329, VisitorRequest.Visit)]
    protected virtual void VisitPunctuator(SfPunctuator node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }
    [DelegateRequest(1, 329, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPunctuator(SfPunctuator node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }
    [DelegateRequest(1, 329, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPunctuator(SfPunctuator node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }
    [DelegateRequest(1, 329, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(SfPunctuator node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }
    /// <summary>
    /// Exit for punctuators resolves to the same atom exit handler as the other atom-category node
    /// types in this class.
    /// </summary>
    [DelegateRequest(1, 329, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(SfPunctuator node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// Refresh-mode-type keywords behave as generic keywords for every event. Giving them distinct
    /// behaviour means overriding the relevant hook here, which leaves other keyword node types
    /// unaffected.
    /// </summary>
    [DelegateRequest(1, 330, VisitorRequest.Visit)]
    protected virtual void VisitRefreshModeTypeKeyword(SfRefreshModeTypeKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 330, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRefreshModeTypeKeyword(SfRefreshModeTypeKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 330, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRefreshModeTypeKeyword(SfRefreshModeTypeKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 330, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRefreshModeTypeKeyword(SfRefreshModeTypeKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 330, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRefreshModeTypeKeyword(SfRefreshModeTypeKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// System function name keywords are also treated purely as keywords. Any function-specific
    /// handling would go in an override of one of these five hooks, since the shared keyword
    /// handlers serve every keyword type in this class.
    /// </summary>
    [DelegateRequest(1, 331, VisitorRequest.Visit)]
    protected virtual void VisitSystemFunctionNameKeyword(SfSystemFunctionNameKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 331, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemFunctionNameKeyword(SfSystemFunctionNameKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 331, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemFunctionNameKeyword(SfSystemFunctionNameKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 331, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemFunctionNameKeyword(SfSystemFunctionNameKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 331, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemFunctionNameKeyword(SfSystemFunctionNameKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Timestamp-offset statement keywords follow the same keyword forwarding. The attribute's
    /// second value, 332, is repeated on all five hooks and must stay identical across them so they
    /// are registered against the same node type.
    /// </summary>
    [DelegateRequest(1, 332, VisitorRequest.Visit)]
    protected virtual void VisitTimestampOffsetStatementKeyword(SfTimestampOffsetStatementKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 332, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimestampOffsetStatementKeyword(SfTimestampOffsetStatementKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 332, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimestampOffsetStatementKeyword(SfTimestampOffsetStatementKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 332, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimestampOffsetStatementKeyword(SfTimestampOffsetStatementKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 332, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimestampOffsetStatementKeyword(SfTimestampOffsetStatementKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// From here on the node types forward to the compound handlers instead of the atom or keyword
    /// ones. This holds for every group below except the stage file-format option. After clauses
    /// take the compound handling unchanged for all five events.
    /// </summary>
    [DelegateRequest(1, 10, VisitorRequest.Visit)]
    protected virtual void VisitAfterClause(SfAfterClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAfterClause(SfAfterClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAfterClause(SfAfterClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 10, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAfterClause(SfAfterClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 10, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAfterClause(SfAfterClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Arguments clauses get compound handling for every event. Overriding one hook, for example
    /// the AfterChildren one, changes only that event for this node type.
    /// </summary>
    [DelegateRequest(1, 11, VisitorRequest.Visit)]
    protected virtual void VisitArgumentsClause(SfArgumentsClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArgumentsClause(SfArgumentsClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArgumentsClause(SfArgumentsClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 11, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArgumentsClause(SfArgumentsClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 11, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArgumentsClause(SfArgumentsClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Comment clauses forward to the compound handlers just as the other clause node types do. Any
    /// comment-specific behaviour has to come from an override, because nothing here distinguishes
    /// them.
    /// </summary>
    [DelegateRequest(1, 12, VisitorRequest.Visit)]
    protected virtual void VisitCommentClause(SfCommentClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommentClause(SfCommentClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommentClause(SfCommentClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 12, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommentClause(SfCommentClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 12, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommentClause(SfCommentClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Config clauses are likewise plain compounds for all five events, identified as a group by
    /// the shared second attribute value 13.
    /// </summary>
    [DelegateRequest(1, 13, VisitorRequest.Visit)]
    protected virtual void VisitConfigClause(SfConfigClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConfigClause(SfConfigClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConfigClause(SfConfigClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 13, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConfigClause(SfConfigClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 13, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConfigClause(SfConfigClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SfFileFormat is a node type of its own, with id 14, separate from the file-format clause and
    /// name below. All three currently reach the same compound handlers.
    /// </summary>
    [DelegateRequest(1, 14, VisitorRequest.Visit)]
    protected virtual void VisitFileFormat(SfFileFormat node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 14, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileFormat(SfFileFormat node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 14, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileFormat(SfFileFormat node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 14, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileFormat(SfFileFormat node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 14, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileFormat(SfFileFormat node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Because SfFileFormatClause has its own hooks under id 15, overriding them leaves
    /// SfFileFormat and SfFileFormatName handling untouched, even though all three forward
    /// identically today.
    /// </summary>
    [DelegateRequest(1, 15, VisitorRequest.Visit)]
    protected virtual void VisitFileFormatClause(SfFileFormatClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 15, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileFormatClause(SfFileFormatClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 15, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileFormatClause(SfFileFormatClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 15, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileFormatClause(SfFileFormatClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 15, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileFormatClause(SfFileFormatClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// File-format names are treated as compounds rather than as atoms or keywords, so they go
    /// through the compound enter, visit, child and exit handlers like the other clauses.
    /// </summary>
    [DelegateRequest(1, 16, VisitorRequest.Visit)]
    protected virtual void VisitFileFormatName(SfFileFormatName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 16, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileFormatName(SfFileFormatName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 16, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileFormatName(SfFileFormatName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 16, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileFormatName(SfFileFormatName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 16, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileFormatName(SfFileFormatName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Retry-last clauses use the same compound forwarding for every event, with id 17 shared
    /// across the five hooks.
    /// </summary>
    [DelegateRequest(1, 17, VisitorRequest.Visit)]
    protected virtual void VisitRetryLastClause(SfRetryLastClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRetryLastClause(SfRetryLastClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRetryLastClause(SfRetryLastClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 17, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRetryLastClause(SfRetryLastClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 17, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRetryLastClause(SfRetryLastClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// This group forwards to the stage-query-option handlers instead of the compound ones. A
    /// file-format option therefore gets whatever behaviour stage query options have, and changes
    /// to those handlers reach this node type as well unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(1, 18, VisitorRequest.Visit)]
    protected virtual void VisitStageFileFormatOption(SfStageFileFormatOption node, TContext ctx)
    {
        VisitStageQueryOption(node, ctx);
    }
    [DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStageFileFormatOption(SfStageFileFormatOption node, TContext ctx)
    {
        BeforeChildrenStageQueryOption(node, ctx);
    }
    [DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStageFileFormatOption(SfStageFileFormatOption node, TContext ctx)
    {
        AfterChildrenStageQueryOption(node, ctx);
    }
    [DelegateRequest(1, 18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStageFileFormatOption(SfStageFileFormatOption node, TContext ctx)
    {
        EnterNodeStageQueryOption(node, ctx);
    }
    /// <summary>
    /// Exit for a file-format option resolves to the stage-query-option exit handler, keeping it
    /// consistent with the other four events of this node type.
    /// </summary>
    [DelegateRequest(1, 18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStageFileFormatOption(SfStageFileFormatOption node, TContext ctx)
    {
        ExitNodeStageQueryOption(node, ctx);
    }

    /// <summary>
    /// The plural options node goes to the compound handlers, not to the stage-query-option
    /// handlers used by SfStageFileFormatOption, so the two forwarding paths stay separate.
    /// Overriding one does not alter the other.
    /// </summary>
    [DelegateRequest(1, 19, VisitorRequest.Visit)]
    protected virtual void VisitStageQueryOptions(SfStageQueryOptions node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStageQueryOptions(SfStageQueryOptions node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStageQueryOptions(SfStageQueryOptions node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStageQueryOptions(SfStageQueryOptions node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// This is the last hook in the class. Like every hook here, it keeps no state and only
    /// forwards the node and context to the matching compound handler.
    /// </summary>
    [DelegateRequest(1, 19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStageQueryOptions(SfStageQueryOptions node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
