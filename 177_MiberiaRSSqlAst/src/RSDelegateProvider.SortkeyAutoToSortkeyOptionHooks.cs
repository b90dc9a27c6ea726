namespace Miberia.RS.Sql.Ast
{
    using Zenletia.Common.Visitor;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;

    using Miberia.Pg.Sql.Ast;
    using Miberia.AnsiSql.AST;

    /// <summary>
    ///  Represent the visit events on the SQL tree.
    /// </summary>
    public abstract partial class RSDelegateProvider<TContext> 
        : PgDelegateProvider<TContext>
    {


        /// <summary>
        /// Visits the nodes of type SHOW_PROCEDURE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 132, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowProcedure(RSShowProcedure node, TContext ctx)
        {
            // A SHOW PROCEDURE node is treated as a statement on entry, so any override of
            // EnterNodeStat also sees it unless this hook is overridden.
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// Visits the nodes of type SHOW_PROCEDURE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 132, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowProcedure(RSShowProcedure node, TContext ctx)
        {
            // Pairs with the entry hook above, so a context pushed in EnterNodeStat for this node
            // is popped through ExitNodeStat.
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>AUTO </li> <li>NONE </li>]
		/// Visits the nodes of type SORTKEY_AUTO.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 133, VisitorRequest.Visit)]
        protected virtual void VisitSortkeyAuto(RSSortkeyAuto node, TContext ctx)
        {
            // AUTO and NONE sort keys fall back to the sort key option hook and from there to the
            // compound hook, so one override of VisitSortkeyOption covers both sort key forms.
            VisitSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>AUTO </li> <li>NONE </li>]
		/// Visits the nodes of type SORTKEY_AUTO.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 133, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSortkeyAuto(RSSortkeyAuto node, TContext ctx)
        {
            // Goes through the sort key option hook, not straight to the compound hook, so shared
            // sort key handling runs before the children of an AUTO or NONE key.
            BeforeChildrenSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>AUTO </li> <li>NONE </li>]
		/// Visits the nodes of type SORTKEY_AUTO.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 133, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSortkeyAuto(RSSortkeyAuto node, TContext ctx)
        {
            // Routes through the sort key option level, the same as the other hooks of this kind,
            // so Before and After stay paired at one level.
            AfterChildrenSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>AUTO </li> <li>NONE </li>]
		/// Visits the nodes of type SORTKEY_AUTO.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 133, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSortkeyAuto(RSSortkeyAuto node, TContext ctx)
        {
            // Entry for an AUTO or NONE key is delegated one level up; overriding this hook
            // without calling it hides the node from the sort key option and compound entry hooks.
            EnterNodeSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>AUTO </li> <li>NONE </li>]
		/// Visits the nodes of type SORTKEY_AUTO.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 133, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSortkeyAuto(RSSortkeyAuto node, TContext ctx)
        {
            // Mirrors the entry hook above so that entry and exit of the same node are seen at the
            // same level.
            ExitNodeSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>COL_NAME_LIST</li> <li>COL_NUM_LIST</li>]
		/// Visits the nodes of type SORTKEY_COLUMNS.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 134, VisitorRequest.Visit)]
        protected virtual void VisitSortkeyColumns(RSSortkeyColumns node, TContext ctx)
        {
            // Column-list sort keys share the sort key option hook with AUTO and NONE, so code at
            // that level must handle both named and numbered column lists.
            VisitSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>COL_NAME_LIST</li> <li>COL_NUM_LIST</li>]
		/// Visits the nodes of type SORTKEY_COLUMNS.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 134, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSortkeyColumns(RSSortkeyColumns node, TContext ctx)
        {
            // Same routing as the AUTO form, so the sort key option Before hook runs for both
            // kinds of sort key.
            BeforeChildrenSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>COL_NAME_LIST</li> <li>COL_NUM_LIST</li>]
		/// Visits the nodes of type SORTKEY_COLUMNS.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 134, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSortkeyColumns(RSSortkeyColumns node, TContext ctx)
        {
            // Keeps the After hook at the sort key option level to match the Before hook above.
            AfterChildrenSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>COL_NAME_LIST</li> <li>COL_NUM_LIST</li>]
		/// Visits the nodes of type SORTKEY_COLUMNS.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 134, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSortkeyColumns(RSSortkeyColumns node, TContext ctx)
        {
            // Entry goes one level up to the sort key option hook, the same as for AUTO, so both
            // kinds reach shared entry code.
            EnterNodeSortkeyOption(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>COL_NAME_LIST</li> <li>COL_NUM_LIST</li>]
		/// Visits the nodes of type SORTKEY_COLUMNS.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 134, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSortkeyColumns(RSSortkeyColumns node, TContext ctx)
        {
            // Exit mirrors entry so state set up for a column-list sort key can be released at the
            // same level.
            ExitNodeSortkeyOption(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type STAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 135, VisitorRequest.Visit)]
        protected virtual void VisitStat(RSStat node, TContext ctx)
        {
            // The cast to PgStat is required. Without it, overload resolution picks this same
            // RSStat overload and the call recurses until the stack overflows. With it, the call
            // reaches the inherited statement hook.
            VisitStat((PgStat)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type STAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 135, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(RSStat node, TContext ctx)
        {
            // The cast picks the inherited PgStat overload; an uncast call would bind back to this
            // method and never end.
            BeforeChildrenStat((PgStat)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type STAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 135, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(RSStat node, TContext ctx)
        {
            // The cast sends the call to the base statement hook; removing it turns this into
            // endless self-recursion.
            AfterChildrenStat((PgStat)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type STAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 135, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(RSStat node, TContext ctx)
        {
            // Every dialect statement routed to EnterNodeStat, such as UNLOAD and SHOW PROCEDURE,
            // passes through here and then reaches the inherited PgStat hook through this cast.
            EnterNodeStat((PgStat)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type STAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 135, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(RSStat node, TContext ctx)
        {
            // The cast to PgStat is what makes this an upward hand-off rather than a call to
            // itself.
            ExitNodeStat((PgStat)node, ctx);
        }

        /// <summary>
        /// {SYSDATE}
		/// Visits the nodes of type SYSDATE_FUNCTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 136, VisitorRequest.Visit)]
        protected virtual void VisitSysdateFunction(RSSysdateFunction node, TContext ctx)
        {
            // SYSDATE has no dialect-specific parent here, so it falls back to the general
            // expression hook, and expression overrides also see it.
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// {SYSDATE}
		/// Visits the nodes of type SYSDATE_FUNCTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 136, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSysdateFunction(RSSysdateFunction node, TContext ctx)
        {
            // Passed straight to the expression level, the same as the Visit hook, so Before and
            // After handling of SYSDATE stays with expression code.
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// {SYSDATE}
		/// Visits the nodes of type SYSDATE_FUNCTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 136, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSysdateFunction(RSSysdateFunction node, TContext ctx)
        {
            // Pairs with the Before hook above at the expression level.
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// {SYSDATE}
		/// Visits the nodes of type SYSDATE_FUNCTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 136, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSysdateFunction(RSSysdateFunction node, TContext ctx)
        {
            // Entry is handled as a general expression unless this hook is overridden.
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// {SYSDATE}
		/// Visits the nodes of type SYSDATE_FUNCTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 136, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSysdateFunction(RSSysdateFunction node, TContext ctx)
        {
            // Exit mirrors entry at the expression level.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// [Option: <ul><li>LIMIT {INT_UNSIGNED} </li> <li> </li> <li>LIMIT {ALL} </li>]
		/// Visits the nodes of type TOP_CLAUSE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 137, VisitorRequest.Visit)]
        protected virtual void VisitTopClause(RSTopClause node, TContext ctx)
        {
            // The LIMIT/TOP clause, including its empty form, is visited as a dialect compound, so
            // it reaches the RSCompound hook and then the base SqlCompound hook.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// [Option: <ul><li>LIMIT {INT_UNSIGNED} </li> <li> </li> <li>LIMIT {ALL} </li>]
		/// Visits the nodes of type TOP_CLAUSE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 137, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTopClause(RSTopClause node, TContext ctx)
        {
            // Routed to the dialect compound Before hook; any compound-level override runs for
            // every top clause.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [Option: <ul><li>LIMIT {INT_UNSIGNED} </li> <li> </li> <li>LIMIT {ALL} </li>]
		/// Visits the nodes of type TOP_CLAUSE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 137, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTopClause(RSTopClause node, TContext ctx)
        {
            // Matches the Before hook at the compound level.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [Option: <ul><li>LIMIT {INT_UNSIGNED} </li> <li> </li> <li>LIMIT {ALL} </li>]
		/// Visits the nodes of type TOP_CLAUSE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 137, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTopClause(RSTopClause node, TContext ctx)
        {
            // Entry is delegated to the dialect compound hook, which forwards to the base compound
            // hook.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// [Option: <ul><li>LIMIT {INT_UNSIGNED} </li> <li> </li> <li>LIMIT {ALL} </li>]
		/// Visits the nodes of type TOP_CLAUSE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 137, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTopClause(RSTopClause node, TContext ctx)
        {
            // Exit mirrors entry at the compound level.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// ENCRYPTED [ON|OFF]
		/// Visits the nodes of type UNLOAD_ENCRYPTED_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 138, VisitorRequest.Visit)]
        protected virtual void VisitEncryptedOption(RSEncryptedOption node, TContext ctx)
        {
            // ENCRYPTED is a keyword option, so it first reaches the keyword-option hook and then
            // the compound hooks. Overriding VisitUnloadOptionWithKeyword therefore also affects
            // this option.
            VisitUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// ENCRYPTED [ON|OFF]
		/// Visits the nodes of type UNLOAD_ENCRYPTED_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 138, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncryptedOption(RSEncryptedOption node, TContext ctx)
        {
            // Goes through the keyword-option level so shared option handling runs before the
            // children.
            BeforeChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// ENCRYPTED [ON|OFF]
		/// Visits the nodes of type UNLOAD_ENCRYPTED_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 138, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncryptedOption(RSEncryptedOption node, TContext ctx)
        {
            // Keeps After at the same level as Before.
            AfterChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// ENCRYPTED [ON|OFF]
		/// Visits the nodes of type UNLOAD_ENCRYPTED_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 138, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncryptedOption(RSEncryptedOption node, TContext ctx)
        {
            // Entry flows through the keyword-option hook, then to the compound hook.
            EnterNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// ENCRYPTED [ON|OFF]
		/// Visits the nodes of type UNLOAD_ENCRYPTED_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 138, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncryptedOption(RSEncryptedOption node, TContext ctx)
        {
            // Exit mirrors entry at the keyword-option level.
            ExitNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// MANIFEST [VERBOSE]
		/// Visits the nodes of type UNLOAD_MANIFEST_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 139, VisitorRequest.Visit)]
        protected virtual void VisitManifestOption(RSManifestOption node, TContext ctx)
        {
            // MANIFEST, with or without VERBOSE, is handled by the keyword-option hook unless this
            // hook is overridden.
            VisitUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// MANIFEST [VERBOSE]
		/// Visits the nodes of type UNLOAD_MANIFEST_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 139, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenManifestOption(RSManifestOption node, TContext ctx)
        {
            // Same keyword-option routing as the other unload options.
            BeforeChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// MANIFEST [VERBOSE]
		/// Visits the nodes of type UNLOAD_MANIFEST_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 139, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenManifestOption(RSManifestOption node, TContext ctx)
        {
            // Pairs with the Before hook at the keyword-option level.
            AfterChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// MANIFEST [VERBOSE]
		/// Visits the nodes of type UNLOAD_MANIFEST_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 139, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeManifestOption(RSManifestOption node, TContext ctx)
        {
            // Entry is delegated upward so shared unload option code sees MANIFEST.
            EnterNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// MANIFEST [VERBOSE]
		/// Visits the nodes of type UNLOAD_MANIFEST_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 139, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeManifestOption(RSManifestOption node, TContext ctx)
        {
            // Exit mirrors entry.
            ExitNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// PARALLEL [ON|TRUE|YES|1|OFF|FALSE|NO|0]
		/// Visits the nodes of type UNLOAD_PARALLEL_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 140, VisitorRequest.Visit)]
        protected virtual void VisitParallelOption(RSParallelOption node, TContext ctx)
        {
            // Every PARALLEL spelling, on or off, arrives here as the same node kind; telling them
            // apart is left to an override, and by default the node passes up unchanged.
            VisitUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// PARALLEL [ON|TRUE|YES|1|OFF|FALSE|NO|0]
		/// Visits the nodes of type UNLOAD_PARALLEL_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 140, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParallelOption(RSParallelOption node, TContext ctx)
        {
            // Keyword-option routing, as for the other unload options.
            BeforeChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// PARALLEL [ON|TRUE|YES|1|OFF|FALSE|NO|0]
		/// Visits the nodes of type UNLOAD_PARALLEL_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 140, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParallelOption(RSParallelOption node, TContext ctx)
        {
            // Pairs with the Before hook.
            AfterChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// PARALLEL [ON|TRUE|YES|1|OFF|FALSE|NO|0]
		/// Visits the nodes of type UNLOAD_PARALLEL_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 140, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParallelOption(RSParallelOption node, TContext ctx)
        {
            // Entry goes to the keyword-option hook and then to the compound hook.
            EnterNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// PARALLEL [ON|TRUE|YES|1|OFF|FALSE|NO|0]
		/// Visits the nodes of type UNLOAD_PARALLEL_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 140, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParallelOption(RSParallelOption node, TContext ctx)
        {
            // Exit mirrors entry.
            ExitNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD_PARTITION_BY.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 141, VisitorRequest.Visit)]
        protected virtual void VisitPartitionBy(RSPartitionBy node, TContext ctx)
        {
            // The cast to SqlPartitionBy selects the inherited PARTITION BY hook. Without it, the
            // call binds to this RSPartitionBy overload and recurses without end.
            VisitPartitionBy((SqlPartitionBy)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD_PARTITION_BY.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 141, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionBy(RSPartitionBy node, TContext ctx)
        {
            // The cast makes this an upward hand-off; an uncast call would call itself.
            BeforeChildrenPartitionBy((SqlPartitionBy)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD_PARTITION_BY.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 141, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionBy(RSPartitionBy node, TContext ctx)
        {
            // The cast selects the base overload; removing it causes infinite recursion.
            AfterChildrenPartitionBy((SqlPartitionBy)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD_PARTITION_BY.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 141, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionBy(RSPartitionBy node, TContext ctx)
        {
            // Sends UNLOAD PARTITION BY entry to the shared PARTITION BY handling through the
            // cast.
            EnterNodePartitionBy((SqlPartitionBy)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD_PARTITION_BY.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 141, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionBy(RSPartitionBy node, TContext ctx)
        {
            // The cast to the base type is needed to avoid self-recursion.
            ExitNodePartitionBy((SqlPartitionBy)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 142, VisitorRequest.Visit)]
        protected virtual void VisitUnload(RSUnload node, TContext ctx)
        {
            // No cast is needed: the RSStat overload is the most specific match for RSUnload, so
            // the chain runs UNLOAD, then dialect statement, then PgStat.
            VisitStat(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 142, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnload(RSUnload node, TContext ctx)
        {
            // Binds to the RSStat overload, which then casts up to PgStat, so UNLOAD gets both
            // levels of statement handling.
            BeforeChildrenStat(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 142, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnload(RSUnload node, TContext ctx)
        {
            // Same two-step chain as the Before hook.
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 142, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnload(RSUnload node, TContext ctx)
        {
            // UNLOAD entry reaches EnterNodeStat for RSStat, the same path SHOW PROCEDURE uses.
            EnterNodeStat(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type UNLOAD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 142, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnload(RSUnload node, TContext ctx)
        {
            // Exit mirrors entry through both statement levels.
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// [Format: <ul><li>FORMAT [ AS ] AVRO </li> <li>FORMAT [ AS ] JSON </li> <li>FORMAT [ AS ] PARQUET </li> <li>FORMAT [ AS ] | [ DELIMITER [ AS ] ] ['delimiter_char'] </li> <li>FORMAT [ AS ] CSV [ DELIMITER [ AS ] ['delimiter_char'] ] </li>]
		/// Visits the nodes of type UNLOAD_FORMAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.Visit)]
        protected virtual void VisitUnloadFormat(RSUnloadFormat node, TContext ctx)
        {
            // Every FORMAT variant is one node kind handled as a compound; the chosen format is
            // not inspected at this level.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// [Format: <ul><li>FORMAT [ AS ] AVRO </li> <li>FORMAT [ AS ] JSON </li> <li>FORMAT [ AS ] PARQUET </li> <li>FORMAT [ AS ] | [ DELIMITER [ AS ] ] ['delimiter_char'] </li> <li>FORMAT [ AS ] CSV [ DELIMITER [ AS ] ['delimiter_char'] ] </li>]
		/// Visits the nodes of type UNLOAD_FORMAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnloadFormat(RSUnloadFormat node, TContext ctx)
        {
            // Compound-level routing, as for the Visit hook.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [Format: <ul><li>FORMAT [ AS ] AVRO </li> <li>FORMAT [ AS ] JSON </li> <li>FORMAT [ AS ] PARQUET </li> <li>FORMAT [ AS ] | [ DELIMITER [ AS ] ] ['delimiter_char'] </li> <li>FORMAT [ AS ] CSV [ DELIMITER [ AS ] ['delimiter_char'] ] </li>]
		/// Visits the nodes of type UNLOAD_FORMAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnloadFormat(RSUnloadFormat node, TContext ctx)
        {
            // Pairs with the Before hook.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [Format: <ul><li>FORMAT [ AS ] AVRO </li> <li>FORMAT [ AS ] JSON </li> <li>FORMAT [ AS ] PARQUET </li> <li>FORMAT [ AS ] | [ DELIMITER [ AS ] ] ['delimiter_char'] </li> <li>FORMAT [ AS ] CSV [ DELIMITER [ AS ] ['delimiter_char'] ] </li>]
		/// Visits the nodes of type UNLOAD_FORMAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnloadFormat(RSUnloadFormat node, TContext ctx)
        {
            // Entry is delegated to the dialect compound hook.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// [Format: <ul><li>FORMAT [ AS ] AVRO </li> <li>FORMAT [ AS ] JSON </li> <li>FORMAT [ AS ] PARQUET </li> <li>FORMAT [ AS ] | [ DELIMITER [ AS ] ] ['delimiter_char'] </li> <li>FORMAT [ AS ] CSV [ DELIMITER [ AS ] ['delimiter_char'] ] </li>]
		/// Visits the nodes of type UNLOAD_FORMAT.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnloadFormat(RSUnloadFormat node, TContext ctx)
        {
            // Exit mirrors entry.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>HEADER</li> <li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_AS_LITERAL_VALUE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.Visit)]
        protected virtual void VisitUnloadOptionAsLiteralValue(RSUnloadOptionAsLiteralValue node, TContext ctx)
        {
            // Literal-value options are treated as keyword options, so code at the keyword-option
            // level receives these as well as ENCRYPTED, MANIFEST and PARALLEL.
            VisitUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>HEADER</li> <li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_AS_LITERAL_VALUE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnloadOptionAsLiteralValue(RSUnloadOptionAsLiteralValue node, TContext ctx)
        {
            // Routes to the keyword-option Before hook, as for the other unload options.
            BeforeChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>HEADER</li> <li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_AS_LITERAL_VALUE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnloadOptionAsLiteralValue(RSUnloadOptionAsLiteralValue node, TContext ctx)
        {
            // Pairs with the Before hook.
            AfterChildrenUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>HEADER</li> <li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_AS_LITERAL_VALUE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnloadOptionAsLiteralValue(RSUnloadOptionAsLiteralValue node, TContext ctx)
        {
            // Entry goes through the keyword-option hook to the compound hook.
            EnterNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>HEADER</li> <li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_AS_LITERAL_VALUE.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnloadOptionAsLiteralValue(RSUnloadOptionAsLiteralValue node, TContext ctx)
        {
            // Exit mirrors entry.
            ExitNodeUnloadOptionWithKeyword(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_WITH_KEYWORD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.Visit)]
        protected virtual void VisitUnloadOptionWithKeyword(RSUnloadOptionWithKeyword node, TContext ctx)
        {
            // Shared point for all unload options; it forwards to the compound hook, so an
            // override here that does not call on loses compound handling for every unload option.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_WITH_KEYWORD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnloadOptionWithKeyword(RSUnloadOptionWithKeyword node, TContext ctx)
        {
            // Shared Before hook for all unload options, forwarded to the compound level.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_WITH_KEYWORD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnloadOptionWithKeyword(RSUnloadOptionWithKeyword node, TContext ctx)
        {
            // Pairs with the Before hook.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_WITH_KEYWORD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnloadOptionWithKeyword(RSUnloadOptionWithKeyword node, TContext ctx)
        {
            // Entry for all unload options ends at the compound hook.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// [UNLOAD_OPTION: <ul><li>DELIMITER [ AS ] ['delimiter_char']</li> <li>FIXEDWIDTH [ AS ] 'fixedwidth_spec' </li> <li>ADDQUOTES</li> <li>ESCAPE</li> <li>NULL [ AS ] 'null-string'</li> <li>EXTENSION 'extension-name'</li> <li>PARTITION_BY </li> <li>MANIFEST [ VERBOSE ] </li> <li>ENCRYPTED [ ON | OFF ] </li> <li>PARALLEL [ ON | TRUE | YES | 1 | OFF | FALSE | NO | 0] </li>]
		/// Visits the nodes of type UNLOAD_OPTION_WITH_KEYWORD.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnloadOptionWithKeyword(RSUnloadOptionWithKeyword node, TContext ctx)
        {
            // Exit mirrors entry.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// [ROW_FORMAT: <ul><li>ROW FORMAT [ SERDE serde_definition ] [ WITH SERDEPROPERTIES serde_property ]</li>]
		/// Visits the nodes of type ROW_FORMAT_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 174, VisitorRequest.Visit)]
        protected virtual void VisitRowFormatOption(RSRowFormatOption node, TContext ctx)
        {
            // ROW FORMAT is handled as a plain compound; the SERDE and property parts are children
            // and get their own hooks.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// [ROW_FORMAT: <ul><li>ROW FORMAT [ SERDE serde_definition ] [ WITH SERDEPROPERTIES serde_property ]</li>]
		/// Visits the nodes of type ROW_FORMAT_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 174, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowFormatOption(RSRowFormatOption node, TContext ctx)
        {
            // Compound-level Before routing.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [ROW_FORMAT: <ul><li>ROW FORMAT [ SERDE serde_definition ] [ WITH SERDEPROPERTIES serde_property ]</li>]
		/// Visits the nodes of type ROW_FORMAT_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 174, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowFormatOption(RSRowFormatOption node, TContext ctx)
        {
            // Pairs with the Before hook.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// [ROW_FORMAT: <ul><li>ROW FORMAT [ SERDE serde_definition ] [ WITH SERDEPROPERTIES serde_property ]</li>]
		/// Visits the nodes of type ROW_FORMAT_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 174, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowFormatOption(RSRowFormatOption node, TContext ctx)
        {
            // Entry is delegated to the dialect compound hook.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// [ROW_FORMAT: <ul><li>ROW FORMAT [ SERDE serde_definition ] [ WITH SERDEPROPERTIES serde_property ]</li>]
		/// Visits the nodes of type ROW_FORMAT_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 174, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowFormatOption(RSRowFormatOption node, TContext ctx)
        {
            // Exit mirrors entry.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type COMPOUND.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 175, VisitorRequest.Visit)]
        protected virtual void VisitCompound(RSCompound node, TContext ctx)
        {
            // Top of the dialect compound chain. The cast to SqlCompound picks the base overload;
            // without it this method calls itself forever, and every option above that ends here
            // would overflow the stack.
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type COMPOUND.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 175, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(RSCompound node, TContext ctx)
        {
            // The cast is needed to reach the base compound hook instead of recursing.
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type COMPOUND.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 175, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(RSCompound node, TContext ctx)
        {
            // The cast selects the SqlCompound overload; removing it causes self-recursion.
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type COMPOUND.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 175, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(RSCompound node, TContext ctx)
        {
            // The cast hands entry to the base compound hook for every dialect compound.
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
		/// Visits the nodes of type COMPOUND.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 175, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(RSCompound node, TContext ctx)
        {
            // The cast to the base type is needed, the same as for the other compound hooks.
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>SORTKEY_AUTO</li> <li>SORTKEY_COLUMNS</li>]
		/// Visits the nodes of type SORTKEY_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 176, VisitorRequest.Visit)]
        protected virtual void VisitSortkeyOption(RSSortkeyOption node, TContext ctx)
        {
            // Both sort key forms end here and then go on to the compound hook, so an override at
            // this level sees AUTO, NONE and column-list keys.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// [Sortkey: <ul><li>SORTKEY_AUTO</li> <li>SORTKEY_COLUMNS</li>]
		/// Visits the nodes of type SORTKEY_OPTION.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="ctx">Context.</param>
        [DelegateRequestAttribute(2, 176, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSortkeyOption(RSSortkeyOption node, TContext ctx)
        {
            // Shared Before hook for both sort key forms, forwarded to the compound level.
            BeforeChildrenCompound(node, ctx);
        }
    }
}
