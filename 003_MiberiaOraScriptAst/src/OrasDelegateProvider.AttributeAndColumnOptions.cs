/*
 * Routes visitor callbacks for script attribute options, column options, column clauses and
 * break-report actions to the handler of their more general category. Each node type gets up to
 * five virtual hooks, one for each VisitorRequest stage: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each hook is tagged with a DelegateRequest attribute that carries the
 * constant 2, a number for its node type and its stage. Every hook body is one call to the general
 * category's hook for the same stage, passing node and ctx through unchanged. A subclass can
 * handle a whole category with one override, or a single node type by overriding its own hook.
 * These hooks read and write no fields; only ctx is passed along.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast
{
    public abstract partial class OrasDelegateProvider<TContext> : OraDelegateProvider<TContext>
    {
        /// <summary>
        /// Sends the exit stage of an attribute alias option to the general attribute-option exit
        /// hook. An override that does not call base skips ExitNodeAttributeOption for alias
        /// options only; the other attribute option kinds below still reach it.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeAliasOption(OrasAttributeAliasOption node, TContext ctx)
        {
            // The node is passed through unchanged, so ExitNodeAttributeOption sees the real
            // alias-option instance and can still tell it apart by type if it needs to.
            ExitNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// All five hooks of OrasAttributeClearOption carry the pair (2, 14) and differ only in the
        /// VisitorRequest stage. Each node type in this file uses its own second number, rising
        /// from 13 to 32 in declaration order.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.Visit)]
        protected virtual void VisitAttributeClearOption(OrasAttributeClearOption node, TContext ctx)
        {
            // This call compiles only because OrasAttributeClearOption converts implicitly to the
            // parameter type of VisitAttributeOption. Unless this method is overridden, a clear
            // option is therefore handled exactly like any other attribute option.
            VisitAttributeOption(node, ctx);
        }

        /// <summary>
        /// Each stage forwards to the general hook of the same stage, never to another one.
        /// Whatever order the visitor raises the stages in for this node is therefore the order the
        /// general handler sees.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeClearOption(OrasAttributeClearOption node, TContext ctx)
        {
            // An override here that still wants the shared attribute-option behaviour must call
            // base or BeforeChildrenAttributeOption itself. Without that call the general handler
            // is not told about this stage for clear options.
            BeforeChildrenAttributeOption(node, ctx);
        }

        /// <summary>
        /// Same forwarding as the other stages: the general AfterChildren hook receives the clear
        /// option with ctx untouched.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeClearOption(OrasAttributeClearOption node, TContext ctx)
        {
            AfterChildrenAttributeOption(node, ctx);
        }

        /// <summary>
        /// The EnterNode and ExitNode stages follow the same rule as the three stages above, each
        /// mapped to the attribute-option hook of the same name.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeClearOption(OrasAttributeClearOption node, TContext ctx)
        {
            EnterNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// Closes the set of five clear-option hooks; the general ExitNodeAttributeOption hook
        /// handles it unless this method is overridden.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeClearOption(OrasAttributeClearOption node, TContext ctx)
        {
            ExitNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// Format options use the pair (2, 15) and land on the same attribute-option hooks as alias
        /// and clear options. Overriding VisitAttributeOption therefore changes the visit behaviour
        /// of all of them together.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.Visit)]
        protected virtual void VisitAttributeFormatOption(OrasAttributeFormatOption node, TContext ctx)
        {
            // The format option reaches VisitAttributeOption with its concrete type intact, so any
            // format-specific data on the node is still there for the general handler.
            VisitAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeFormatOption(OrasAttributeFormatOption node, TContext ctx)
        {
            BeforeChildrenAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeFormatOption(OrasAttributeFormatOption node, TContext ctx)
        {
            AfterChildrenAttributeOption(node, ctx);
        }

        /// <summary>
        /// Enter for the format option goes to EnterNodeAttributeOption, matching the stage
        /// exactly, as every other hook in this file does.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeFormatOption(OrasAttributeFormatOption node, TContext ctx)
        {
            EnterNodeAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeFormatOption(OrasAttributeFormatOption node, TContext ctx)
        {
            ExitNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// Like options, with the pair (2, 16), are another member of the attribute-option family
        /// and use the same five general hooks.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.Visit)]
        protected virtual void VisitAttributeLikeOption(OrasAttributeLikeOption node, TContext ctx)
        {
            VisitAttributeOption(node, ctx);
        }

        /// <summary>
        /// Before children of a like option are visited, control goes to
        /// BeforeChildrenAttributeOption, so shared setup for attribute options also runs for this
        /// kind.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeLikeOption(OrasAttributeLikeOption node, TContext ctx)
        {
            BeforeChildrenAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeLikeOption(OrasAttributeLikeOption node, TContext ctx)
        {
            AfterChildrenAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeLikeOption(OrasAttributeLikeOption node, TContext ctx)
        {
            EnterNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// Ends the like-option group; ExitNodeAttributeOption receives it in the same way as the
        /// alias, clear and format options.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeLikeOption(OrasAttributeLikeOption node, TContext ctx)
        {
            ExitNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// On/off options, with the pair (2, 17), are the last attribute-option kind in this file
        /// and are forwarded like the others.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.Visit)]
        protected virtual void VisitAttributeOnOffOption(OrasAttributeOnOffOption node, TContext ctx)
        {
            VisitAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeOnOffOption(OrasAttributeOnOffOption node, TContext ctx)
        {
            BeforeChildrenAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeOnOffOption(OrasAttributeOnOffOption node, TContext ctx)
        {
            AfterChildrenAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeOnOffOption(OrasAttributeOnOffOption node, TContext ctx)
        {
            EnterNodeAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeOnOffOption(OrasAttributeOnOffOption node, TContext ctx)
        {
            // After this call, all five attribute-option kinds in this file reach
            // ExitNodeAttributeOption through their own exit hooks.
            ExitNodeAttributeOption(node, ctx);
        }

        /// <summary>
        /// Duplicates actions, with the pair (2, 18), are not sent to the attribute or column hooks
        /// but to the BreakReportElementAction family. Code that counts or collects column options
        /// therefore never sees these nodes through the column hooks.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.Visit)]
        protected virtual void VisitDuplicatesAction(OrasDuplicatesAction node, TContext ctx)
        {
            // OrasDuplicatesAction must convert implicitly to the parameter type of
            // VisitBreakReportElementAction for this call to compile, which places it in that
            // category.
            VisitBreakReportElementAction(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDuplicatesAction(OrasDuplicatesAction node, TContext ctx)
        {
            BeforeChildrenBreakReportElementAction(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDuplicatesAction(OrasDuplicatesAction node, TContext ctx)
        {
            AfterChildrenBreakReportElementAction(node, ctx);
        }

        /// <summary>
        /// Enter for a duplicates action goes to the break-report-element enter hook; the attribute
        /// and column enter hooks are not involved.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDuplicatesAction(OrasDuplicatesAction node, TContext ctx)
        {
            EnterNodeBreakReportElementAction(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDuplicatesAction(OrasDuplicatesAction node, TContext ctx)
        {
            ExitNodeBreakReportElementAction(node, ctx);
        }

        /// <summary>
        /// Skip actions, with the pair (2, 19), share the break-report-element target with
        /// duplicates actions. An override of VisitBreakReportElementAction covers both unless one
        /// of the two specific hooks is overridden as well.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.Visit)]
        protected virtual void VisitSkipAction(OrasSkipAction node, TContext ctx)
        {
            VisitBreakReportElementAction(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkipAction(OrasSkipAction node, TContext ctx)
        {
            // Same stage mapping as the duplicates action: BeforeChildren goes to
            // BeforeChildrenBreakReportElementAction.
            BeforeChildrenBreakReportElementAction(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkipAction(OrasSkipAction node, TContext ctx)
        {
            AfterChildrenBreakReportElementAction(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkipAction(OrasSkipAction node, TContext ctx)
        {
            EnterNodeBreakReportElementAction(node, ctx);
        }

        /// <summary>
        /// ExitNode for skip actions closes the break-report-action group, which has two members
        /// here: duplicates and skip.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkipAction(OrasSkipAction node, TContext ctx)
        {
            ExitNodeBreakReportElementAction(node, ctx);
        }

        /// <summary>
        /// The column-option family starts here and mirrors the attribute one: alias, clear,
        /// format, like and on/off take the numbers 20 to 24, where the attribute kinds take 13 to
        /// 17. Each goes to the ColumnOption hooks, not to the attribute ones.
        /// </summary>
        [DelegateRequest(2, 20, VisitorRequest.Visit)]
        protected virtual void VisitColumnAliasOption(OrasColumnAliasOption node, TContext ctx)
        {
            // Column alias options are visited through VisitColumnOption. An override of
            // VisitAttributeOption has no effect on them, and the reverse holds too.
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAliasOption(OrasColumnAliasOption node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAliasOption(OrasColumnAliasOption node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAliasOption(OrasColumnAliasOption node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAliasOption(OrasColumnAliasOption node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Clear options on columns, with the pair (2, 21), are forwarded to the column-option
        /// hooks for all five stages.
        /// </summary>
        [DelegateRequest(2, 21, VisitorRequest.Visit)]
        protected virtual void VisitColumnClearOption(OrasColumnClearOption node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnClearOption(OrasColumnClearOption node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnClearOption(OrasColumnClearOption node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnClearOption(OrasColumnClearOption node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnClearOption(OrasColumnClearOption node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Column format options, with the pair (2, 22), follow the same mapping.
        /// </summary>
        [DelegateRequest(2, 22, VisitorRequest.Visit)]
        protected virtual void VisitColumnFormatOption(OrasColumnFormatOption node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnFormatOption(OrasColumnFormatOption node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnFormatOption(OrasColumnFormatOption node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnFormatOption(OrasColumnFormatOption node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnFormatOption(OrasColumnFormatOption node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Column like options, with the pair (2, 23), share every general hook with the other
        /// column options.
        /// </summary>
        [DelegateRequest(2, 23, VisitorRequest.Visit)]
        protected virtual void VisitColumnLikeOption(OrasColumnLikeOption node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnLikeOption(OrasColumnLikeOption node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnLikeOption(OrasColumnLikeOption node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnLikeOption(OrasColumnLikeOption node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnLikeOption(OrasColumnLikeOption node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Column on/off options, with the pair (2, 24), are the last of the kinds that mirror the
        /// attribute family.
        /// </summary>
        [DelegateRequest(2, 24, VisitorRequest.Visit)]
        protected virtual void VisitColumnOnOffOption(OrasColumnOnOffOption node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnOnOffOption(OrasColumnOnOffOption node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnOnOffOption(OrasColumnOnOffOption node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnOnOffOption(OrasColumnOnOffOption node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnOnOffOption(OrasColumnOnOffOption node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Although their type names end in Clause, entmap clauses, with the pair (2, 25), go to
        /// the ColumnOption hooks at every stage. For the general handler they are therefore
        /// indistinguishable by path from the column options above, and can be told apart only by
        /// their runtime type.
        /// </summary>
        [DelegateRequest(2, 25, VisitorRequest.Visit)]
        protected virtual void VisitEntmapClause(OrasEntmapClause node, TContext ctx)
        {
            // The call requires OrasEntmapClause to convert implicitly to the parameter type of
            // VisitColumnOption, so the clause is in the column-option category.
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEntmapClause(OrasEntmapClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEntmapClause(OrasEntmapClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEntmapClause(OrasEntmapClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEntmapClause(OrasEntmapClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Fold-after clauses, with the pair (2, 26), are also routed to the column-option hooks.
        /// Any shared column handling applies to them as well.
        /// </summary>
        [DelegateRequest(2, 26, VisitorRequest.Visit)]
        protected virtual void VisitFoldAfterClause(OrasFoldAfterClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFoldAfterClause(OrasFoldAfterClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFoldAfterClause(OrasFoldAfterClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFoldAfterClause(OrasFoldAfterClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFoldAfterClause(OrasFoldAfterClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Fold-before clauses, with the pair (2, 27), use the same column-option hooks as
        /// fold-after clauses. Separate behaviour for the two needs an override of one of the
        /// specific hooks.
        /// </summary>
        [DelegateRequest(2, 27, VisitorRequest.Visit)]
        protected virtual void VisitFoldBeforeClause(OrasFoldBeforeClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFoldBeforeClause(OrasFoldBeforeClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFoldBeforeClause(OrasFoldBeforeClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFoldBeforeClause(OrasFoldBeforeClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFoldBeforeClause(OrasFoldBeforeClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Heading clauses, with the pair (2, 28), are treated as column options at all five
        /// stages.
        /// </summary>
        [DelegateRequest(2, 28, VisitorRequest.Visit)]
        protected virtual void VisitHeadingClause(OrasHeadingClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHeadingClause(OrasHeadingClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHeadingClause(OrasHeadingClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHeadingClause(OrasHeadingClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHeadingClause(OrasHeadingClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Justify clauses, with the pair (2, 29), follow the same column-option routing.
        /// </summary>
        [DelegateRequest(2, 29, VisitorRequest.Visit)]
        protected virtual void VisitJustifyClause(OrasJustifyClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJustifyClause(OrasJustifyClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJustifyClause(OrasJustifyClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJustifyClause(OrasJustifyClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJustifyClause(OrasJustifyClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// New-line clauses, with the pair (2, 30), are forwarded to the column-option hooks of the
        /// matching stage.
        /// </summary>
        [DelegateRequest(2, 30, VisitorRequest.Visit)]
        protected virtual void VisitNewLineClause(OrasNewLineClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNewLineClause(OrasNewLineClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNewLineClause(OrasNewLineClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNewLineClause(OrasNewLineClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNewLineClause(OrasNewLineClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// New-value clauses, with the pair (2, 31), join the column-option category in the same
        /// way.
        /// </summary>
        [DelegateRequest(2, 31, VisitorRequest.Visit)]
        protected virtual void VisitNewValueClause(OrasNewValueClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNewValueClause(OrasNewValueClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNewValueClause(OrasNewValueClause node, TContext ctx)
        {
            AfterChildrenColumnOption(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNewValueClause(OrasNewValueClause node, TContext ctx)
        {
            EnterNodeColumnOption(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNewValueClause(OrasNewValueClause node, TContext ctx)
        {
            ExitNodeColumnOption(node, ctx);
        }

        /// <summary>
        /// Null clauses, with the pair (2, 32), carry the highest number in this file and are also
        /// sent to the column-option hooks.
        /// </summary>
        [DelegateRequest(2, 32, VisitorRequest.Visit)]
        protected virtual void VisitNullClause(OrasNullClause node, TContext ctx)
        {
            VisitColumnOption(node, ctx);
        }

        /// <summary>
        /// As with every hook here, an override that skips base leaves BeforeChildrenColumnOption
        /// uncalled for null clauses alone.
        /// </summary>
        [DelegateRequest(2, 32, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullClause(OrasNullClause node, TContext ctx)
        {
            BeforeChildrenColumnOption(node, ctx);
        }
    }
}
