/*
 * Routes each visitor phase for a set of DB2 syntax-tree node types to the handler of a more
 * general node type, so a DB2 node is processed just as its base construct would be. Every method
 * carries a DelegateRequest attribute pairing a per-node-type number with one VisitorRequest phase
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and each does nothing but forward
 * the node and the shared context to the same phase's general handler. The general targets are
 * ImportingOption, SqlDeleteStatement, SqlCompound, ExecuteBodyOption, TableFactor and
 * ForKeywordTime. All methods are protected virtual, so a subclass can change one phase of one DB2
 * node without touching the general handler.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Every handler of one node type shares the same number, here 218 for
        /// Db2DecimalCharacterOption, and differs only in the VisitorRequest value. A new handler
        /// for this type must reuse 218 with its own phase; reusing a number with a different node
        /// type would group handlers of unrelated types under one key.
        /// </summary>
        [DelegateRequest(218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDecimalCharacterOption(Db2DecimalCharacterOption node, TContext ctx)
        {
            // The context is passed on unchanged, so any state the general importing-option
            // handlers keep in ctx is also what the DB2 option sees. Overriding
            // BeforeChildrenImportingOption changes this phase for every importing-option type
            // forwarded in this file, not just this one.
            BeforeChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// The AfterChildren phase follows the same pattern: no DB2-specific work, only a forward
        /// to the importing-option handler for the same phase.
        /// </summary>
        [DelegateRequest(218, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDecimalCharacterOption(Db2DecimalCharacterOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// EnterNode is forwarded unchanged, so any context update on entering a node comes
        /// entirely from EnterNodeImportingOption.
        /// </summary>
        [DelegateRequest(218, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDecimalCharacterOption(Db2DecimalCharacterOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// ExitNode is kept symmetric with EnterNode above: both go to the importing-option pair,
        /// so any context state opened on entry is closed by the matching handler.
        /// </summary>
        [DelegateRequest(218, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDecimalCharacterOption(Db2DecimalCharacterOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 219 groups the five phases of Db2DecimalDelimOption, which is also handled purely
        /// as an importing option.
        /// </summary>
        [DelegateRequest(219, VisitorRequest.Visit)]
        protected virtual void VisitDecimalDelimOption(Db2DecimalDelimOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(219, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDecimalDelimOption(Db2DecimalDelimOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(219, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDecimalDelimOption(Db2DecimalDelimOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(219, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDecimalDelimOption(Db2DecimalDelimOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(219, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDecimalDelimOption(Db2DecimalDelimOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 220 covers Db2DecPlusBlankOption; like the options above, all five phases forward
        /// to the importing-option handlers with no extra logic.
        /// </summary>
        [DelegateRequest(220, VisitorRequest.Visit)]
        protected virtual void VisitDecPlusBlankOption(Db2DecPlusBlankOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(220, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDecPlusBlankOption(Db2DecPlusBlankOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(220, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDecPlusBlankOption(Db2DecPlusBlankOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(220, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDecPlusBlankOption(Db2DecPlusBlankOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(220, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDecPlusBlankOption(Db2DecPlusBlankOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 221 maps the DB2 delete statement onto the generic SQL delete-statement handlers,
        /// so a DB2 DELETE is visited exactly as an ANSI one is.
        /// </summary>
        [DelegateRequest(221, VisitorRequest.Visit)]
        protected virtual void VisitDeleteStatement(Db2DeleteStatement node, TContext ctx)
        {
            // The cast is required here because this method and its target share the name
            // VisitDeleteStatement. Without it, overload resolution would pick this
            // Db2DeleteStatement overload as the most specific match and the method would call
            // itself without end. The cast forces the SqlDeleteStatement overload instead.
            VisitDeleteStatement((SqlDeleteStatement)node, ctx);
        }

        [DelegateRequest(221, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteStatement(Db2DeleteStatement node, TContext ctx)
        {
            // As in VisitDeleteStatement, the cast steers the call to the SqlDeleteStatement
            // overload of the same name; dropping it would make this method recurse into itself.
            BeforeChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
        }

        [DelegateRequest(221, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteStatement(Db2DeleteStatement node, TContext ctx)
        {
            // Same name as the target, so the cast to SqlDeleteStatement is what keeps this call
            // from re-entering this overload.
            AfterChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
        }

        [DelegateRequest(221, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteStatement(Db2DeleteStatement node, TContext ctx)
        {
            // The cast again separates this Db2DeleteStatement overload from the
            // SqlDeleteStatement one it delegates to.
            EnterNodeDeleteStatement((SqlDeleteStatement)node, ctx);
        }

        [DelegateRequest(221, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteStatement(Db2DeleteStatement node, TContext ctx)
        {
            // Removing this cast would turn the forward into infinite recursion, for the same
            // overload reason as the other delete-statement phases.
            ExitNodeDeleteStatement((SqlDeleteStatement)node, ctx);
        }

        /// <summary>
        /// Number 222 groups Db2DelimiterOption, another option whose every phase is delegated to
        /// the importing-option handlers.
        /// </summary>
        [DelegateRequest(222, VisitorRequest.Visit)]
        protected virtual void VisitDelimiterOption(Db2DelimiterOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(222, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimiterOption(Db2DelimiterOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(222, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimiterOption(Db2DelimiterOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(222, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimiterOption(Db2DelimiterOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(222, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimiterOption(Db2DelimiterOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 223 treats Db2ElementOf as a generic compound node, so its children are visited
        /// by whatever the compound handlers do.
        /// </summary>
        [DelegateRequest(223, VisitorRequest.Visit)]
        protected virtual void VisitElementOf(Db2ElementOf node, TContext ctx)
        {
            // The explicit cast makes the call bind to the overload that accepts SqlCompound.
            // Because the method names differ, this call cannot reach VisitElementOf itself.
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(223, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElementOf(Db2ElementOf node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(223, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElementOf(Db2ElementOf node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(223, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElementOf(Db2ElementOf node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(223, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElementOf(Db2ElementOf node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Number 224 handles Db2ElseIgnore as a compound node as well.
        /// </summary>
        [DelegateRequest(224, VisitorRequest.Visit)]
        protected virtual void VisitElseIgnore(Db2ElseIgnore node, TContext ctx)
        {
            // No cast is written here, so C# overload resolution chooses the most specific
            // VisitCompound overload that accepts a Db2ElseIgnore. If a more derived VisitCompound
            // overload is added later, this call will bind to it instead of the SqlCompound one.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElseIgnore(Db2ElseIgnore node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElseIgnore(Db2ElseIgnore node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElseIgnore(Db2ElseIgnore node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElseIgnore(Db2ElseIgnore node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 225 covers Db2EncodingOption and forwards every phase to the importing-option
        /// handlers.
        /// </summary>
        [DelegateRequest(225, VisitorRequest.Visit)]
        protected virtual void VisitEncodingOption(Db2EncodingOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncodingOption(Db2EncodingOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncodingOption(Db2EncodingOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncodingOption(Db2EncodingOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncodingOption(Db2EncodingOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 226 maps the FOR clause of an execute body onto the general execute-body-option
        /// handlers, so overriding those changes how this clause is processed too.
        /// </summary>
        [DelegateRequest(226, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyForClause(Db2ExecuteBodyForClause node, TContext ctx)
        {
            // Overload resolution picks the most specific VisitExecuteBodyOption that accepts this
            // node; ctx is passed through so the clause shares the option handler's context state.
            VisitExecuteBodyOption(node, ctx);
        }

        [DelegateRequest(226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyForClause(Db2ExecuteBodyForClause node, TContext ctx)
        {
            BeforeChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateRequest(226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyForClause(Db2ExecuteBodyForClause node, TContext ctx)
        {
            AfterChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateRequest(226, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyForClause(Db2ExecuteBodyForClause node, TContext ctx)
        {
            EnterNodeExecuteBodyOption(node, ctx);
        }

        [DelegateRequest(226, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyForClause(Db2ExecuteBodyForClause node, TContext ctx)
        {
            ExitNodeExecuteBodyOption(node, ctx);
        }

        /// <summary>
        /// Number 227 treats an external table reference as a table factor, so it goes through the
        /// same handlers as any other FROM-clause source.
        /// </summary>
        [DelegateRequest(227, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableReference(Db2ExternalTableReference node, TContext ctx)
        {
            // With ctx passed unchanged, any table-factor bookkeeping in the context also records
            // external table references.
            VisitTableFactor(node, ctx);
        }

        [DelegateRequest(227, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableReference(Db2ExternalTableReference node, TContext ctx)
        {
            BeforeChildrenTableFactor(node, ctx);
        }

        [DelegateRequest(227, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableReference(Db2ExternalTableReference node, TContext ctx)
        {
            AfterChildrenTableFactor(node, ctx);
        }

        [DelegateRequest(227, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableReference(Db2ExternalTableReference node, TContext ctx)
        {
            EnterNodeTableFactor(node, ctx);
        }

        [DelegateRequest(227, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableReference(Db2ExternalTableReference node, TContext ctx)
        {
            ExitNodeTableFactor(node, ctx);
        }

        /// <summary>
        /// Number 228 covers Db2FileNameOption with the same importing-option forwarding as the
        /// other options.
        /// </summary>
        [DelegateRequest(228, VisitorRequest.Visit)]
        protected virtual void VisitFileNameOption(Db2FileNameOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(228, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileNameOption(Db2FileNameOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(228, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileNameOption(Db2FileNameOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(228, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileNameOption(Db2FileNameOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(228, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileNameOption(Db2FileNameOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 229 covers Db2FillRecordOption; its handlers add nothing beyond the
        /// importing-option behavior.
        /// </summary>
        [DelegateRequest(229, VisitorRequest.Visit)]
        protected virtual void VisitFillRecordOption(Db2FillRecordOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(229, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFillRecordOption(Db2FillRecordOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(229, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFillRecordOption(Db2FillRecordOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(229, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFillRecordOption(Db2FillRecordOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(229, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFillRecordOption(Db2FillRecordOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 230 covers Db2FormatFileFormatOption, again delegated phase by phase to the
        /// importing-option handlers.
        /// </summary>
        [DelegateRequest(230, VisitorRequest.Visit)]
        protected virtual void VisitFormatFileFormatOption(Db2FormatFileFormatOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(230, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatFileFormatOption(Db2FormatFileFormatOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(230, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatFileFormatOption(Db2FormatFileFormatOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(230, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatFileFormatOption(Db2FormatFileFormatOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(230, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatFileFormatOption(Db2FormatFileFormatOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 231 routes the period clause to the ForKeywordTime handlers, so it is visited
        /// like the general FOR-time construct.
        /// </summary>
        [DelegateRequest(231, VisitorRequest.Visit)]
        protected virtual void VisitForPeriodClause(Db2ForPeriodClause node, TContext ctx)
        {
            // The node and context go to VisitForKeywordTime unchanged; a subclass that needs
            // period-specific handling overrides this method rather than the shared ForKeywordTime
            // one.
            VisitForKeywordTime(node, ctx);
        }

        [DelegateRequest(231, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForPeriodClause(Db2ForPeriodClause node, TContext ctx)
        {
            BeforeChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(231, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForPeriodClause(Db2ForPeriodClause node, TContext ctx)
        {
            AfterChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(231, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForPeriodClause(Db2ForPeriodClause node, TContext ctx)
        {
            EnterNodeForKeywordTime(node, ctx);
        }

        [DelegateRequest(231, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForPeriodClause(Db2ForPeriodClause node, TContext ctx)
        {
            ExitNodeForKeywordTime(node, ctx);
        }

        /// <summary>
        /// Number 232 handles Db2FunctionalDependency as a compound node; its children are visited
        /// through the compound handlers.
        /// </summary>
        [DelegateRequest(232, VisitorRequest.Visit)]
        protected virtual void VisitFunctionalDependency(Db2FunctionalDependency node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(232, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionalDependency(Db2FunctionalDependency node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(232, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionalDependency(Db2FunctionalDependency node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(232, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionalDependency(Db2FunctionalDependency node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(232, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionalDependency(Db2FunctionalDependency node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 233 covers Db2IgnoreZeroTrimNullsOption with the same importing-option
        /// forwarding.
        /// </summary>
        [DelegateRequest(233, VisitorRequest.Visit)]
        protected virtual void VisitIgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsOption node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(233, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsOption node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(233, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsOption node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(233, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsOption node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(233, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsOption node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 234 applies to Db2ImportingOptionWithSeparator. Although the node carries a
        /// separator, no phase does anything separator-specific; all five go straight to the plain
        /// importing-option handlers.
        /// </summary>
        [DelegateRequest(234, VisitorRequest.Visit)]
        protected virtual void VisitImportingOptionWithSeparator(Db2ImportingOptionWithSeparator node, TContext ctx)
        {
            VisitImportingOption(node, ctx);
        }

        [DelegateRequest(234, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportingOptionWithSeparator(Db2ImportingOptionWithSeparator node, TContext ctx)
        {
            BeforeChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(234, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportingOptionWithSeparator(Db2ImportingOptionWithSeparator node, TContext ctx)
        {
            AfterChildrenImportingOption(node, ctx);
        }

        [DelegateRequest(234, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportingOptionWithSeparator(Db2ImportingOptionWithSeparator node, TContext ctx)
        {
            EnterNodeImportingOption(node, ctx);
        }

        [DelegateRequest(234, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportingOptionWithSeparator(Db2ImportingOptionWithSeparator node, TContext ctx)
        {
            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Number 235 handles Db2IncludeColumns as a compound node; overload resolution selects the
        /// most specific VisitCompound accepting it, and ctx flows through unchanged.
        /// </summary>
        [DelegateRequest(235, VisitorRequest.Visit)]
        protected virtual void VisitIncludeColumns(Db2IncludeColumns node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
    }
}
