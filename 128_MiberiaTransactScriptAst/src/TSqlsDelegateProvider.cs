namespace Miberia.Transact.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Delegate Provider for the Transact-SQL script language AST.
    /// </summary>
    /// <typeparam name="TContext">The type of the visitor context.
    /// Use System.Object if no context is required.</typeparam>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(1, 10)]
    public abstract class TSqlsDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlsDelegateProvider{TContext}"/> class.
        /// </summary>
        protected TSqlsDelegateProvider()
            : base(TSqlsLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Lets a derived provider supply its own language services. The parameterless constructor
        /// always uses the T-SQL script instance.
        /// </summary>
        protected TSqlsDelegateProvider(LanguageServices language)
            : base(language)
        {
        }

        /// <summary>
        /// Default Visit method for TSqlsIdent AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 5, VisitorRequest.Visit)]
        protected virtual void VisitIdent(TSqlsIdent node, TContext ctx)
        {
            // Identifiers fall back to the atom hook. Overriding VisitAtom reaches identifiers,
            // keywords, punctuators and statement terminations unless their own hook is
            // overridden.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsIdent AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(TSqlsIdent node, TContext ctx)
        {
            // Falls back to the atom default, like the other four identifier hooks.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsIdent AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(TSqlsIdent node, TContext ctx)
        {
            // Falls back to the atom default, like the other four identifier hooks.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsIdent AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(TSqlsIdent node, TContext ctx)
        {
            // Falls back to the atom default, like the other four identifier hooks.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsIdent AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(TSqlsIdent node, TContext ctx)
        {
            // Falls back to the atom default, like the other four identifier hooks.
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsKeyword AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 6, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(TSqlsKeyword node, TContext ctx)
        {
            // Keywords fall back to the atom hook in the same way as identifiers.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsKeyword AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(TSqlsKeyword node, TContext ctx)
        {
            // Falls back to the atom default.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsKeyword AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(TSqlsKeyword node, TContext ctx)
        {
            // Falls back to the atom default.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsKeyword AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(TSqlsKeyword node, TContext ctx)
        {
            // Falls back to the atom default.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsKeyword AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(TSqlsKeyword node, TContext ctx)
        {
            // Falls back to the atom default.
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsPunctuator AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 7, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(TSqlsPunctuator node, TContext ctx)
        {
            // Punctuators fall back to the atom hook.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsPunctuator AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(TSqlsPunctuator node, TContext ctx)
        {
            // Falls back to the atom default.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsPunctuator AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(TSqlsPunctuator node, TContext ctx)
        {
            // Falls back to the atom default.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsPunctuator AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(TSqlsPunctuator node, TContext ctx)
        {
            // Falls back to the atom default.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsPunctuator AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(TSqlsPunctuator node, TContext ctx)
        {
            // Falls back to the atom default.
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsStatementTermination AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 8, VisitorRequest.Visit)]
        protected virtual void VisitStatementTermination(TSqlsStatementTermination node, TContext ctx)
        {
            // A statement termination is treated as an atom by default, not as a statement, so
            // statement hooks never see it.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsStatementTermination AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementTermination(TSqlsStatementTermination node, TContext ctx)
        {
            // Falls back to the atom default.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsStatementTermination AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementTermination(TSqlsStatementTermination node, TContext ctx)
        {
            // Falls back to the atom default.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsStatementTermination AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementTermination(TSqlsStatementTermination node, TContext ctx)
        {
            // Falls back to the atom default.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsStatementTermination AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementTermination(TSqlsStatementTermination node, TContext ctx)
        {
            // Falls back to the atom default.
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsBatch AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 0, VisitorRequest.Visit)]
        protected virtual void VisitBatch(TSqlsBatch node, TContext ctx)
        {
            // A batch goes straight to the compound default. It does not pass through the
            // statement or command hooks.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsBatch AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBatch(TSqlsBatch node, TContext ctx)
        {
            // Falls back to the compound default.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsBatch AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBatch(TSqlsBatch node, TContext ctx)
        {
            // Falls back to the compound default.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsBatch AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBatch(TSqlsBatch node, TContext ctx)
        {
            // Falls back to the compound default.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsBatch AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBatch(TSqlsBatch node, TContext ctx)
        {
            // Falls back to the compound default.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsEmptyStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 1, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(TSqlsEmptyStat node, TContext ctx)
        {
            // An empty statement goes to the compound default. It is also the fallback target of
            // TSqlsStat.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsEmptyStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(TSqlsEmptyStat node, TContext ctx)
        {
            // Falls back to the compound default. TSqlsStat nodes also arrive here through
            // BeforeChildrenStat.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsEmptyStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(TSqlsEmptyStat node, TContext ctx)
        {
            // Falls back to the compound default. TSqlsStat nodes also arrive here through
            // AfterChildrenStat.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsEmptyStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(TSqlsEmptyStat node, TContext ctx)
        {
            // Falls back to the compound default. TSqlsStat nodes also arrive here through
            // EnterNodeStat.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsEmptyStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(TSqlsEmptyStat node, TContext ctx)
        {
            // Falls back to the compound default. TSqlsStat nodes also arrive here through
            // ExitNodeStat.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsGo AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 2, VisitorRequest.Visit)]
        protected virtual void VisitGo(TSqlsGo node, TContext ctx)
        {
            // A GO separator falls back through Command and then Compound. Overriding the Command
            // hook therefore changes GO handling unless VisitGo is overridden too.
            this.VisitCommand(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsGo AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGo(TSqlsGo node, TContext ctx)
        {
            // The chain runs Go, then Command, then Compound. Keep it in step with the other four
            // Go hooks so each request type falls back the same way.
            this.BeforeChildrenCommand(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsGo AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGo(TSqlsGo node, TContext ctx)
        {
            // The chain runs Go, then Command, then Compound. Keep it in step with the other four
            // Go hooks.
            this.AfterChildrenCommand(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsGo AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGo(TSqlsGo node, TContext ctx)
        {
            // The chain runs Go, then Command, then Compound. Keep it in step with the other four
            // Go hooks.
            this.EnterNodeCommand(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsGo AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGo(TSqlsGo node, TContext ctx)
        {
            // The chain runs Go, then Command, then Compound. Keep it in step with the other four
            // Go hooks.
            this.ExitNodeCommand(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 3, VisitorRequest.Visit)]
        protected virtual void VisitStat(TSqlsStat node, TContext ctx)
        {
            // A statement falls back to the empty-statement hook rather than straight to Compound.
            // The chain is Stat, then EmptyStat, then Compound, so overriding VisitEmptyStat also
            // affects every TSqlsStat that does not override VisitStat.
            this.VisitEmptyStat(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(TSqlsStat node, TContext ctx)
        {
            // Same chain as VisitStat: overriding the EmptyStat hook also covers statements that
            // do not override this one.
            this.BeforeChildrenEmptyStat(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(TSqlsStat node, TContext ctx)
        {
            // Same chain as VisitStat: overriding the EmptyStat hook also covers statements that
            // do not override this one.
            this.AfterChildrenEmptyStat(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(TSqlsStat node, TContext ctx)
        {
            // Same chain as VisitStat: overriding the EmptyStat hook also covers statements that
            // do not override this one.
            this.EnterNodeEmptyStat(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsStat AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(TSqlsStat node, TContext ctx)
        {
            // Same chain as VisitStat: overriding the EmptyStat hook also covers statements that
            // do not override this one.
            this.ExitNodeEmptyStat(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsUnit AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 4, VisitorRequest.Visit)]
        protected virtual void VisitUnit(TSqlsUnit node, TContext ctx)
        {
            // The unit goes to the compound default, the same as a batch.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsUnit AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(TSqlsUnit node, TContext ctx)
        {
            // Falls back to the compound default.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsUnit AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(TSqlsUnit node, TContext ctx)
        {
            // Falls back to the compound default.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsUnit AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(TSqlsUnit node, TContext ctx)
        {
            // Falls back to the compound default.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsUnit AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(TSqlsUnit node, TContext ctx)
        {
            // Falls back to the compound default.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsWhiteSpace AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 9, VisitorRequest.Visit)]
        protected virtual void VisitWhiteSpace(TSqlsWhiteSpace node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsWhiteSpace AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhiteSpace(TSqlsWhiteSpace node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsWhiteSpace AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhiteSpace(TSqlsWhiteSpace node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default EnterNode method for TSqlsWhiteSpace AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhiteSpace(TSqlsWhiteSpace node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default ExitNode method for TSqlsWhiteSpace AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhiteSpace(TSqlsWhiteSpace node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default Visit method for TSqlsAtom AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 10, VisitorRequest.Visit)]
        protected virtual void VisitAtom(TSqlsAtom node, TContext ctx)
        {
            // No children to visit
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsAtom AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(TSqlsAtom node, TContext ctx)
        {
            // No children to visit
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsAtom AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(TSqlsAtom node, TContext ctx)
        {
            // No children to visit
        }

        /// <summary>
        /// Default EnterNode method for TSqlsAtom AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(TSqlsAtom node, TContext ctx)
        {
            // No children to visit
        }

        /// <summary>
        /// Default ExitNode method for TSqlsAtom AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(TSqlsAtom node, TContext ctx)
        {
            // No children to visit
        }

        /// <summary>
        /// Default Visit method for TSqlsCommand AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 11, VisitorRequest.Visit)]
        protected virtual void VisitCommand(TSqlsCommand node, TContext ctx)
        {
            // Commands share the compound default, so an override of the Compound hook reaches
            // commands and GO nodes as well.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsCommand AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommand(TSqlsCommand node, TContext ctx)
        {
            // Commands share the compound default for this request as well.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsCommand AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommand(TSqlsCommand node, TContext ctx)
        {
            // Commands share the compound default for this request as well.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Default EnterNode method for TSqlsCommand AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommand(TSqlsCommand node, TContext ctx)
        {
            // Commands share the compound default for this request as well.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default ExitNode method for TSqlsCommand AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommand(TSqlsCommand node, TContext ctx)
        {
            // Commands share the compound default for this request as well.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Default Visit method for TSqlsComment AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 12, VisitorRequest.Visit)]
        protected virtual void VisitComment(TSqlsComment node, TContext ctx)
        {
            // Children nodes must be visited if there's any
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsComment AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(TSqlsComment node, TContext ctx)
        {
            // Children nodes must be visited if there's any
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsComment AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(TSqlsComment node, TContext ctx)
        {
            // Children nodes must be visited if there's any
        }

        /// <summary>
        /// Default EnterNode method for TSqlsComment AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(TSqlsComment node, TContext ctx)
        {
            // Children nodes must be visited if there's any
        }

        /// <summary>
        /// Default ExitNode method for TSqlsComment AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(TSqlsComment node, TContext ctx)
        {
            // Children nodes must be visited if there's any
        }

        /// <summary>
        /// Default Visit method for TSqlsCompound AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 13, VisitorRequest.Visit)]
        protected virtual void VisitCompound(TSqlsCompound node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default BeforeChildren method for TSqlsCompound AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(TSqlsCompound node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default AfterChildren method for TSqlsCompound AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(TSqlsCompound node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default EnterNode method for TSqlsCompound AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(TSqlsCompound node, TContext ctx)
        {
            // Children nodes must be visited
        }

        /// <summary>
        /// Default ExitNode method for TSqlsCompound AST nodes.
        /// </summary>
        /// <param name="node">The AST node being visited.</param>
        /// <param name="ctx">The context to be used by the visitor.</param>
        [DelegateRequest(1, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(TSqlsCompound node, TContext ctx)
        {
            // Children nodes must be visited
        }

        #region Just for compatibility with the old delegates code

        /// <summary>
        /// Only the ten concrete node kinds listed below get a delegate here. Any other type code
        /// in this language extent, including Atom, Command, Comment and Compound, and every other
        /// language extent, falls through to the base provider.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // The type code is only meaningful within its own language extent, so the extent is
            // checked before the switch. The same number in another extent must not pick one of
            // these delegates.
            if (languageExtent == 1)
            {
                // Each case pairs a type code with the delegate for the same node class. A
                // mismatched pair would route nodes to the wrong hook set.
                switch (astType)
                {
                    case TSqlsConstants._Ident:
                        return new IdentDelegate(this, request);
                    case TSqlsConstants._Keyword:
                        return new KeywordDelegate(this, request);
                    case TSqlsConstants._Punctuator:
                        return new PunctuatorDelegate(this, request);
                    case TSqlsConstants._StatementTermination:
                        return new StatementTerminationDelegate(this, request);
                    case TSqlsConstants._Batch:
                        return new BatchDelegate(this, request);
                    case TSqlsConstants._EmptyStat:
                        return new EmptyStatDelegate(this, request);
                    case TSqlsConstants._Go:
                        return new GoDelegate(this, request);
                    case TSqlsConstants._Stat:
                        return new StatDelegate(this, request);
                    case TSqlsConstants._Unit:
                        return new UnitDelegate(this, request);
                    case TSqlsConstants._WhiteSpace:
                        return new WhiteSpaceDelegate(this, request);
                }
            }

            // Reached for unlisted type codes and for other language extents, so SQL nodes handled
            // by the base provider keep their own delegates.
            return base.CreateDelegate(languageExtent, astType, request);
        }

        /// <summary>
        /// Adapts each request to the owner's virtual hook, so a subclass override is reached
        /// through the delegate. The same pattern repeats for every node kind below.
        /// </summary>
        private class IdentDelegate : AstDelegate<TSqlsIdent, TContext>
        {
            /// <summary>
            /// The provider whose overridable hooks this delegate calls. It is set once, in the
            /// constructor.
            /// </summary>
            private readonly TSqlsDelegateProvider<TContext> owner;

            public IdentDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsIdent node, TContext ctx)
            {
                // Calls the virtual hook, so an override in the subclass wins over the atom
                // fallback.
                this.owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(TSqlsIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(TSqlsIdent node, TContext ctx)
            {
                this.owner.AfterChildrenIdent(node, ctx);
            }

            protected override void EnterNode(TSqlsIdent node, TContext ctx)
            {
                this.owner.EnterNodeIdent(node, ctx);
            }

            protected override void ExitNode(TSqlsIdent node, TContext ctx)
            {
                this.owner.ExitNodeIdent(node, ctx);
            }
        }

        private class KeywordDelegate : AstDelegate<TSqlsKeyword, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public KeywordDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsKeyword node, TContext ctx)
            {
                this.owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlsKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlsKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlsKeyword node, TContext ctx)
            {
                this.owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlsKeyword node, TContext ctx)
            {
                this.owner.ExitNodeKeyword(node, ctx);
            }
        }

        private class PunctuatorDelegate : AstDelegate<TSqlsPunctuator, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public PunctuatorDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsPunctuator node, TContext ctx)
            {
                this.owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(TSqlsPunctuator node, TContext ctx)
            {
                this.owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(TSqlsPunctuator node, TContext ctx)
            {
                this.owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(TSqlsPunctuator node, TContext ctx)
            {
                this.owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(TSqlsPunctuator node, TContext ctx)
            {
                this.owner.ExitNodePunctuator(node, ctx);
            }
        }

        private class StatementTerminationDelegate : AstDelegate<TSqlsStatementTermination, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public StatementTerminationDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsStatementTermination node, TContext ctx)
            {
                this.owner.VisitStatementTermination(node, ctx);
            }

            protected override void BeforeChildren(TSqlsStatementTermination node, TContext ctx)
            {
                this.owner.BeforeChildrenStatementTermination(node, ctx);
            }

            protected override void AfterChildren(TSqlsStatementTermination node, TContext ctx)
            {
                this.owner.AfterChildrenStatementTermination(node, ctx);
            }

            protected override void EnterNode(TSqlsStatementTermination node, TContext ctx)
            {
                this.owner.EnterNodeStatementTermination(node, ctx);
            }

            protected override void ExitNode(TSqlsStatementTermination node, TContext ctx)
            {
                this.owner.ExitNodeStatementTermination(node, ctx);
            }
        }

        private class BatchDelegate : AstDelegate<TSqlsBatch, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public BatchDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsBatch node, TContext ctx)
            {
                this.owner.VisitBatch(node, ctx);
            }

            protected override void BeforeChildren(TSqlsBatch node, TContext ctx)
            {
                this.owner.BeforeChildrenBatch(node, ctx);
            }

            protected override void AfterChildren(TSqlsBatch node, TContext ctx)
            {
                this.owner.AfterChildrenBatch(node, ctx);
            }

            protected override void EnterNode(TSqlsBatch node, TContext ctx)
            {
                this.owner.EnterNodeBatch(node, ctx);
            }

            protected override void ExitNode(TSqlsBatch node, TContext ctx)
            {
                this.owner.ExitNodeBatch(node, ctx);
            }
        }

        private class EmptyStatDelegate : AstDelegate<TSqlsEmptyStat, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public EmptyStatDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsEmptyStat node, TContext ctx)
            {
                this.owner.VisitEmptyStat(node, ctx);
            }

            protected override void BeforeChildren(TSqlsEmptyStat node, TContext ctx)
            {
                this.owner.BeforeChildrenEmptyStat(node, ctx);
            }

            protected override void AfterChildren(TSqlsEmptyStat node, TContext ctx)
            {
                this.owner.AfterChildrenEmptyStat(node, ctx);
            }

            protected override void EnterNode(TSqlsEmptyStat node, TContext ctx)
            {
                this.owner.EnterNodeEmptyStat(node, ctx);
            }

            protected override void ExitNode(TSqlsEmptyStat node, TContext ctx)
            {
                this.owner.ExitNodeEmptyStat(node, ctx);
            }
        }

        private class GoDelegate : AstDelegate<TSqlsGo, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public GoDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsGo node, TContext ctx)
            {
                // Calls VisitGo, which by default goes through Command to Compound.
                this.owner.VisitGo(node, ctx);
            }

            protected override void BeforeChildren(TSqlsGo node, TContext ctx)
            {
                this.owner.BeforeChildrenGo(node, ctx);
            }

            protected override void AfterChildren(TSqlsGo node, TContext ctx)
            {
                this.owner.AfterChildrenGo(node, ctx);
            }

            protected override void EnterNode(TSqlsGo node, TContext ctx)
            {
                this.owner.EnterNodeGo(node, ctx);
            }

            protected override void ExitNode(TSqlsGo node, TContext ctx)
            {
                this.owner.ExitNodeGo(node, ctx);
            }
        }

        private class StatDelegate : AstDelegate<TSqlsStat, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public StatDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsStat node, TContext ctx)
            {
                // Calls VisitStat, which by default goes through EmptyStat to Compound.
                this.owner.VisitStat(node, ctx);
            }

            protected override void BeforeChildren(TSqlsStat node, TContext ctx)
            {
                this.owner.BeforeChildrenStat(node, ctx);
            }

            protected override void AfterChildren(TSqlsStat node, TContext ctx)
            {
                this.owner.AfterChildrenStat(node, ctx);
            }

            protected override void EnterNode(TSqlsStat node, TContext ctx)
            {
                this.owner.EnterNodeStat(node, ctx);
            }

            protected override void ExitNode(TSqlsStat node, TContext ctx)
            {
                this.owner.ExitNodeStat(node, ctx);
            }
        }

        private class UnitDelegate : AstDelegate<TSqlsUnit, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public UnitDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsUnit node, TContext ctx)
            {
                this.owner.VisitUnit(node, ctx);
            }

            protected override void BeforeChildren(TSqlsUnit node, TContext ctx)
            {
                this.owner.BeforeChildrenUnit(node, ctx);
            }

            protected override void AfterChildren(TSqlsUnit node, TContext ctx)
            {
                this.owner.AfterChildrenUnit(node, ctx);
            }

            protected override void EnterNode(TSqlsUnit node, TContext ctx)
            {
                this.owner.EnterNodeUnit(node, ctx);
            }

            protected override void ExitNode(TSqlsUnit node, TContext ctx)
            {
                this.owner.ExitNodeUnit(node, ctx);
            }
        }

        /// <summary>
        /// White space has its own delegate, but its hooks do nothing by default and do not forward
        /// to any more general kind.
        /// </summary>
        private class WhiteSpaceDelegate : AstDelegate<TSqlsWhiteSpace, TContext>
        {
            private readonly TSqlsDelegateProvider<TContext> owner;

            public WhiteSpaceDelegate(TSqlsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlsWhiteSpace node, TContext ctx)
            {
                this.owner.VisitWhiteSpace(node, ctx);
            }

            protected override void BeforeChildren(TSqlsWhiteSpace node, TContext ctx)
            {
                this.owner.BeforeChildrenWhiteSpace(node, ctx);
            }

            protected override void AfterChildren(TSqlsWhiteSpace node, TContext ctx)
            {
                this.owner.AfterChildrenWhiteSpace(node, ctx);
            }

            protected override void EnterNode(TSqlsWhiteSpace node, TContext ctx)
            {
                this.owner.EnterNodeWhiteSpace(node, ctx);
            }

            protected override void ExitNode(TSqlsWhiteSpace node, TContext ctx)
            {
                this.owner.ExitNodeWhiteSpace(node, ctx);
            }
        }
        #endregion
    }
}
