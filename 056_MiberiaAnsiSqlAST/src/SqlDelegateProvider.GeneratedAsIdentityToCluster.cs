/*
 * Supplies default handlers for a run of SQL syntax-tree node kinds, with one protected virtual
 * method per node kind and visitor phase. Each method carries a DelegateRequest attribute that
 * pairs a per-kind number with a VisitorRequest phase. No handler here does any work itself: each
 * passes the same node and the unchanged context to the same-phase handler of another node kind,
 * so behaviour falls through chains such as UniqueColumnConstraint to ColumnConstraint to
 * Compound. A derived provider overrides only the kinds it cares about, and an override that skips
 * the base call ends the chain for that kind and phase. These methods hold no state of their own;
 * anything carried between phases travels in the TContext argument.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region VisitGeneratedAsIdentity
        #region Default request
        /// <summary>
        /// Exit handler for identity generation clauses. It hands the node to the
        /// GeneratedClauseValue exit handler with the context untouched. An override of
        /// ExitNodeGeneratedClauseValue therefore also runs for identity clauses, unless this
        /// method is itself overridden. The attribute pairs 74 with ExitNode, while the
        /// GeneratedAsRow handlers below use 75. Each node kind carries its own number, and the
        /// phase argument tells its handlers apart.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratedAsIdentity(SqlGeneratedAsIdentity node, TContext ctx)
        {
            // If an override of this method leaves out the base call, ExitNodeGeneratedClauseValue
            // no longer runs for identity clauses.
            ExitNodeGeneratedClauseValue(node, ctx);
        }
        #endregion

        #endregion
        #region VisitGeneratedAsRow
        #region Default request
        /// <summary>
        /// The row generation clause shares its target with the identity clause above: both forward
        /// to the GeneratedClauseValue handlers. Logic placed in VisitGeneratedClauseValue covers
        /// both kinds at once. For example, a provider that overrides only
        /// VisitGeneratedClauseValue sees a GeneratedAsRow node arrive there through this method.
        /// All five phases for this kind share the number 75 in their attributes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.Visit)]
        protected virtual void VisitGeneratedAsRow(SqlGeneratedAsRow node, TContext ctx)
        {
            // The node is passed on unchanged. The call compiles only because SqlGeneratedAsRow is
            // accepted where the GeneratedClauseValue handler expects its own node type.
            VisitGeneratedClauseValue(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// Forwarding never switches phase. The BeforeChildren handler here reaches only
        /// BeforeChildrenGeneratedClauseValue, never that kind's Visit or EnterNode handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratedAsRow(SqlGeneratedAsRow node, TContext ctx)
        {
            BeforeChildrenGeneratedClauseValue(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The AfterChildren phase follows the same pattern. Code that must run once a row
        /// generation clause's children are done belongs in an override of this method, or in
        /// AfterChildrenGeneratedClauseValue if it should also apply to identity clauses.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratedAsRow(SqlGeneratedAsRow node, TContext ctx)
        {
            AfterChildrenGeneratedClauseValue(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The EnterNode handler for row generation clauses also forwards to the
        /// GeneratedClauseValue chain rather than to Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratedAsRow(SqlGeneratedAsRow node, TContext ctx)
        {
            EnterNodeGeneratedClauseValue(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The exit handler mirrors the identity clause's exit handler above. With both defaults in
        /// place, ExitNodeGeneratedClauseValue receives both kinds of generation clause.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratedAsRow(SqlGeneratedAsRow node, TContext ctx)
        {
            ExitNodeGeneratedClauseValue(node, ctx);
        }
        #endregion

        #endregion
        #region VisitGeneratedClause
        #region Default request
        /// <summary>
        /// The generated clause itself bypasses GeneratedClauseValue and goes straight to the
        /// Compound handlers. An override of VisitGeneratedClauseValue therefore has no effect on
        /// SqlGeneratedClause nodes. To change both the clause and its generated values, override a
        /// handler in each chain. The attribute number for this kind is 76.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.Visit)]
        protected virtual void VisitGeneratedClause(SqlGeneratedClause node, TContext ctx)
        {
            // This is a single hop to VisitCompound. Anything that handler does for compound nodes
            // also happens for every generated clause unless this method is overridden.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The context arrives at BeforeChildrenCompound exactly as it was passed in. Any per-node
        /// setup stored in the context must come from an override here or in the Compound handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratedClause(SqlGeneratedClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The AfterChildren phase for this kind also delegates directly to the Compound handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratedClause(SqlGeneratedClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// EnterNode delegates straight to EnterNodeCompound, keeping this kind's enter phase
        /// identical to a plain compound node's.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratedClause(SqlGeneratedClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The exit phase closes the Compound chain for generated clauses. Overriding only one of
        /// the five handlers of a kind leaves the other four on their default route.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratedClause(SqlGeneratedClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitSequenceGeneratorRenameOption
        #region Default request
        /// <summary>
        /// Sequence generator rename option, number 77. Like the other sequence generator options
        /// in this file, it goes directly to the Compound handlers with no intermediate node kind.
        /// Shared handling for all four options can therefore only be added per kind or in
        /// Compound, and Compound also reaches every other kind routed there.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorRenameOption(SqlSequenceGeneratorRenameOption node, TContext ctx)
        {
            // This is one hop to VisitCompound, with node and context unchanged.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The BeforeChildren default for the rename option forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorRenameOption(SqlSequenceGeneratorRenameOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// Work that depends on the option's children having been visited goes in an override of
        /// this method rather than in the Visit handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorRenameOption(SqlSequenceGeneratorRenameOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The EnterNode phase for the rename option reaches EnterNodeCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorRenameOption(SqlSequenceGeneratorRenameOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        /// <summary>
        /// The ExitNode phase for the rename option reaches ExitNodeCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorRenameOption(SqlSequenceGeneratorRenameOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitSequenceGeneratorSetSchemaOption
        #region Default request
        /// <summary>
        /// Sequence generator set-schema option, number 78. Its routing is identical to the rename
        /// option above: every phase goes straight to Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorSetSchemaOption(SqlSequenceGeneratorSetSchemaOption node, TContext ctx)
        {
            // Because the node is handed over as is, the Compound handler can inspect the node's
            // actual type if it needs to tell the options apart.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorSetSchemaOption(SqlSequenceGeneratorSetSchemaOption node, TContext ctx)
        {
            // The BeforeChildren default for the set-schema option forwards to
            // BeforeChildrenCompound.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorSetSchemaOption(SqlSequenceGeneratorSetSchemaOption node, TContext ctx)
        {
            // The AfterChildren default for the set-schema option forwards to
            // AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorSetSchemaOption(SqlSequenceGeneratorSetSchemaOption node, TContext ctx)
        {
            // The EnterNode default for the set-schema option forwards to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorSetSchemaOption(SqlSequenceGeneratorSetSchemaOption node, TContext ctx)
        {
            // The ExitNode default for the set-schema option forwards to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitSequenceGeneratorStartValue
        #region Default request
        /// <summary>
        /// Sequence generator start value, number 79. It is a separate kind from the start-with
        /// option below, and each has its own handlers. Even so, both end in Compound and share
        /// behaviour only there.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorStartValue(SqlSequenceGeneratorStartValue node, TContext ctx)
        {
            // An override here catches start values without affecting the start-with option, which
            // keeps its own VisitSequenceGeneratorStartWithOption route.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorStartValue(SqlSequenceGeneratorStartValue node, TContext ctx)
        {
            // The BeforeChildren default for the start value forwards to BeforeChildrenCompound.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorStartValue(SqlSequenceGeneratorStartValue node, TContext ctx)
        {
            // The AfterChildren default for the start value forwards to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorStartValue(SqlSequenceGeneratorStartValue node, TContext ctx)
        {
            // The EnterNode default for the start value forwards to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorStartValue(SqlSequenceGeneratorStartValue node, TContext ctx)
        {
            // The ExitNode default for the start value forwards to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitSequenceGeneratorStartWithOption
        #region Default request
        /// <summary>
        /// Sequence generator start-with option, number 80. It is the last of the four sequence
        /// generator kinds, and all four route every phase directly to Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorStartWithOption(SqlSequenceGeneratorStartWithOption node, TContext ctx)
        {
            // This is one hop to VisitCompound with the same node and context.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorStartWithOption(SqlSequenceGeneratorStartWithOption node, TContext ctx)
        {
            // The BeforeChildren default for the start-with option forwards to
            // BeforeChildrenCompound.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorStartWithOption(SqlSequenceGeneratorStartWithOption node, TContext ctx)
        {
            // The AfterChildren default for the start-with option forwards to
            // AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorStartWithOption(SqlSequenceGeneratorStartWithOption node, TContext ctx)
        {
            // The EnterNode default for the start-with option forwards to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorStartWithOption(SqlSequenceGeneratorStartWithOption node, TContext ctx)
        {
            // The ExitNode default for the start-with option forwards to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitCheckColumnConstraint
        #region Default request
        /// <summary>
        /// Check column constraint, number 81. It takes a two-hop path: VisitCheckColumnConstraint
        /// calls VisitColumnConstraint, which calls VisitCompound. An override of
        /// VisitColumnConstraint is therefore reached for a check constraint before Compound is.
        /// Calling base from that override continues to Compound, and skipping base stops there.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.Visit)]
        protected virtual void VisitCheckColumnConstraint(SqlCheckColumnConstraint node, TContext ctx)
        {
            // The node keeps its runtime type while passing through the ColumnConstraint handler,
            // so that handler can still tell a check constraint from other column constraints.
            VisitColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckColumnConstraint(SqlCheckColumnConstraint node, TContext ctx)
        {
            // The BeforeChildren phase follows the same two hops, to
            // BeforeChildrenColumnConstraint and then BeforeChildrenCompound.
            BeforeChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckColumnConstraint(SqlCheckColumnConstraint node, TContext ctx)
        {
            // The AfterChildren phase of the check constraint reaches
            // AfterChildrenColumnConstraint first.
            AfterChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckColumnConstraint(SqlCheckColumnConstraint node, TContext ctx)
        {
            // The EnterNode phase of the check constraint reaches EnterNodeColumnConstraint first.
            EnterNodeColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckColumnConstraint(SqlCheckColumnConstraint node, TContext ctx)
        {
            // The ExitNode phase of the check constraint reaches ExitNodeColumnConstraint first.
            ExitNodeColumnConstraint(node, ctx);
        }
        #endregion

        #endregion
        #region VisitColumnConstraint
        #region Default request
        /// <summary>
        /// This is the shared junction for column constraints, number 82. The check, default, null,
        /// references and unique constraint handlers in this file all forward here, and this
        /// handler forwards to Compound. One override of this method therefore changes the Visit
        /// phase for all five kinds, except any kind whose own handler is overridden without a base
        /// call.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.Visit)]
        protected virtual void VisitColumnConstraint(SqlColumnConstraint node, TContext ctx)
        {
            // Every column constraint kind forwarded above ends its Visit chain here, unless this
            // method is overridden.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnConstraint(SqlColumnConstraint node, TContext ctx)
        {
            // The BeforeChildren junction for the five column constraint kinds.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnConstraint(SqlColumnConstraint node, TContext ctx)
        {
            // The AfterChildren junction for the five column constraint kinds.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnConstraint(SqlColumnConstraint node, TContext ctx)
        {
            // The EnterNode junction for the five column constraint kinds.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnConstraint(SqlColumnConstraint node, TContext ctx)
        {
            // The ExitNode junction for the five column constraint kinds, where their exit chains
            // reach Compound.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitConstraintNameDefinition
        #region Default request
        /// <summary>
        /// Constraint name definition, number 83. Despite the related name, it does not pass
        /// through the ColumnConstraint handlers; it goes directly to Compound. A ColumnConstraint
        /// override never sees these nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.Visit)]
        protected virtual void VisitConstraintNameDefinition(SqlConstraintNameDefinition node, TContext ctx)
        {
            // This is a direct hop to VisitCompound, skipping the ColumnConstraint junction.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstraintNameDefinition(SqlConstraintNameDefinition node, TContext ctx)
        {
            // The BeforeChildren default for the name definition forwards to
            // BeforeChildrenCompound.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstraintNameDefinition(SqlConstraintNameDefinition node, TContext ctx)
        {
            // The AfterChildren default for the name definition forwards to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstraintNameDefinition(SqlConstraintNameDefinition node, TContext ctx)
        {
            // The EnterNode default for the name definition forwards to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstraintNameDefinition(SqlConstraintNameDefinition node, TContext ctx)
        {
            // The ExitNode default for the name definition forwards to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitDefaultColumnConstraint
        #region Default request
        /// <summary>
        /// Default column constraint, number 84. It routes through the ColumnConstraint junction,
        /// so its default behaviour in every phase matches the check constraint's.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.Visit)]
        protected virtual void VisitDefaultColumnConstraint(SqlDefaultColumnConstraint node, TContext ctx)
        {
            // Forwarding to the junction rather than straight to Compound lets constraint-wide
            // logic in VisitColumnConstraint apply here.
            VisitColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultColumnConstraint(SqlDefaultColumnConstraint node, TContext ctx)
        {
            // The BeforeChildren default for this constraint forwards to the ColumnConstraint
            // junction.
            BeforeChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultColumnConstraint(SqlDefaultColumnConstraint node, TContext ctx)
        {
            // The AfterChildren default for this constraint forwards to the ColumnConstraint
            // junction.
            AfterChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultColumnConstraint(SqlDefaultColumnConstraint node, TContext ctx)
        {
            // The EnterNode default for this constraint forwards to the ColumnConstraint junction.
            EnterNodeColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultColumnConstraint(SqlDefaultColumnConstraint node, TContext ctx)
        {
            // The ExitNode default for this constraint forwards to the ColumnConstraint junction.
            ExitNodeColumnConstraint(node, ctx);
        }
        #endregion

        #endregion
        #region VisitIdentityColumnOption
        #region Default request
        /// <summary>
        /// Identity column option, number 85. It sits among the column constraints but goes
        /// directly to Compound, not through ColumnConstraint.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.Visit)]
        protected virtual void VisitIdentityColumnOption(SqlIdentityColumnOption node, TContext ctx)
        {
            // A direct hop to VisitCompound: an override of VisitColumnConstraint does not see
            // this node.
            VisitCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdentityColumnOption(SqlIdentityColumnOption node, TContext ctx)
        {
            // The BeforeChildren default for the identity option forwards to
            // BeforeChildrenCompound.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdentityColumnOption(SqlIdentityColumnOption node, TContext ctx)
        {
            // The AfterChildren default for the identity option forwards to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdentityColumnOption(SqlIdentityColumnOption node, TContext ctx)
        {
            // The EnterNode default for the identity option forwards to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdentityColumnOption(SqlIdentityColumnOption node, TContext ctx)
        {
            // The ExitNode default for the identity option forwards to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #endregion
        #region VisitNullColumnConstraint
        #region Default request
        /// <summary>
        /// Null column constraint, number 86. It is routed through the ColumnConstraint junction
        /// like the other constraint kinds that carry ColumnConstraint in their name.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 86, VisitorRequest.Visit)]
        protected virtual void VisitNullColumnConstraint(SqlNullColumnConstraint node, TContext ctx)
        {
            // This passes the node on to the column constraint junction.
            VisitColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullColumnConstraint(SqlNullColumnConstraint node, TContext ctx)
        {
            // The BeforeChildren default for the null constraint forwards to the ColumnConstraint
            // junction.
            BeforeChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullColumnConstraint(SqlNullColumnConstraint node, TContext ctx)
        {
            // The AfterChildren default for the null constraint forwards to the ColumnConstraint
            // junction.
            AfterChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullColumnConstraint(SqlNullColumnConstraint node, TContext ctx)
        {
            // The EnterNode default for the null constraint forwards to the ColumnConstraint
            // junction.
            EnterNodeColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullColumnConstraint(SqlNullColumnConstraint node, TContext ctx)
        {
            // The ExitNode default for the null constraint forwards to the ColumnConstraint
            // junction.
            ExitNodeColumnConstraint(node, ctx);
        }
        #endregion

        #endregion
        #region VisitReferencesColumnConstraint
        #region Default request
        /// <summary>
        /// References column constraint, number 87. It also passes through ColumnConstraint on its
        /// way to Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 87, VisitorRequest.Visit)]
        protected virtual void VisitReferencesColumnConstraint(SqlReferencesColumnConstraint node, TContext ctx)
        {
            // This passes the node on to the column constraint junction.
            VisitColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferencesColumnConstraint(SqlReferencesColumnConstraint node, TContext ctx)
        {
            // The BeforeChildren default for the references constraint forwards to the
            // ColumnConstraint junction.
            BeforeChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferencesColumnConstraint(SqlReferencesColumnConstraint node, TContext ctx)
        {
            // The AfterChildren default for the references constraint forwards to the
            // ColumnConstraint junction.
            AfterChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferencesColumnConstraint(SqlReferencesColumnConstraint node, TContext ctx)
        {
            // The EnterNode default for the references constraint forwards to the ColumnConstraint
            // junction.
            EnterNodeColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferencesColumnConstraint(SqlReferencesColumnConstraint node, TContext ctx)
        {
            // The ExitNode default for the references constraint forwards to the ColumnConstraint
            // junction.
            ExitNodeColumnConstraint(node, ctx);
        }
        #endregion

        #endregion
        #region VisitUniqueColumnConstraint
        #region Default request
        /// <summary>
        /// Unique column constraint, number 88. It is the fifth kind routed through the
        /// ColumnConstraint junction.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 88, VisitorRequest.Visit)]
        protected virtual void VisitUniqueColumnConstraint(SqlUniqueColumnConstraint node, TContext ctx)
        {
            // This passes the node on to the column constraint junction.
            VisitColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 88, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUniqueColumnConstraint(SqlUniqueColumnConstraint node, TContext ctx)
        {
            // The BeforeChildren default for the unique constraint forwards to the
            // ColumnConstraint junction.
            BeforeChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 88, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUniqueColumnConstraint(SqlUniqueColumnConstraint node, TContext ctx)
        {
            // The AfterChildren default for the unique constraint forwards to the ColumnConstraint
            // junction.
            AfterChildrenColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 88, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUniqueColumnConstraint(SqlUniqueColumnConstraint node, TContext ctx)
        {
            // The EnterNode default for the unique constraint forwards to the ColumnConstraint
            // junction.
            EnterNodeColumnConstraint(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 88, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUniqueColumnConstraint(SqlUniqueColumnConstraint node, TContext ctx)
        {
            // The ExitNode default for the unique constraint forwards to the ColumnConstraint
            // junction.
            ExitNodeColumnConstraint(node, ctx);
        }
        #endregion

        #endregion
        #region VisitCreateExternalTable
        #region Default request
        /// <summary>
        /// External table creation, number 89. Every phase forwards to the matching CreateTable
        /// handler, so an external table is handled like an ordinary CREATE TABLE node unless these
        /// methods are overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalTable(SqlCreateExternalTable node, TContext ctx)
        {
            // The node is passed to VisitCreateTable as is, so that handler can still check
            // whether it received the external variant.
            VisitCreateTable(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalTable(SqlCreateExternalTable node, TContext ctx)
        {
            // The BeforeChildren default for external table creation forwards to the CreateTable
            // handler.
            BeforeChildrenCreateTable(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalTable(SqlCreateExternalTable node, TContext ctx)
        {
            // The AfterChildren default for external table creation forwards to the CreateTable
            // handler.
            AfterChildrenCreateTable(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalTable(SqlCreateExternalTable node, TContext ctx)
        {
            // The EnterNode default for external table creation forwards to the CreateTable
            // handler.
            EnterNodeCreateTable(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalTable(SqlCreateExternalTable node, TContext ctx)
        {
            // The ExitNode default for external table creation forwards to the CreateTable
            // handler.
            ExitNodeCreateTable(node, ctx);
        }
        #endregion

        #endregion
        #region VisitCreateExternalTableStart
        #region Default request
        /// <summary>
        /// The start part of external table creation, number 90. It forwards to the
        /// CreateTableStart handlers, not to CreateTable. The whole statement and its start part
        /// therefore follow two separate chains, and an override of one does not reach the other.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalTableStart(SqlCreateExternalTableStart node, TContext ctx)
        {
            // This passes the node on to the CreateTableStart handler.
            VisitCreateTableStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalTableStart(SqlCreateExternalTableStart node, TContext ctx)
        {
            // The BeforeChildren default for the start part forwards to the CreateTableStart
            // handler.
            BeforeChildrenCreateTableStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalTableStart(SqlCreateExternalTableStart node, TContext ctx)
        {
            // The AfterChildren default for the start part forwards to the CreateTableStart
            // handler.
            AfterChildrenCreateTableStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalTableStart(SqlCreateExternalTableStart node, TContext ctx)
        {
            // The EnterNode default for the start part forwards to the CreateTableStart handler.
            EnterNodeCreateTableStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalTableStart(SqlCreateExternalTableStart node, TContext ctx)
        {
            // The ExitNode default for the start part forwards to the CreateTableStart handler.
            ExitNodeCreateTableStart(node, ctx);
        }
        #endregion

        #endregion
        #region VisitAsSubqueryClause
        #region Default request
        /// <summary>
        /// AS-subquery clause, number 91. Every phase forwards to the TableContentsSource handlers,
        /// so shared handling for sources of table contents belongs there.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.Visit)]
        protected virtual void VisitAsSubqueryClause(SqlAsSubqueryClause node, TContext ctx)
        {
            // This passes the node on to the TableContentsSource handler.
            VisitTableContentsSource(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsSubqueryClause(SqlAsSubqueryClause node, TContext ctx)
        {
            // The BeforeChildren default for the clause forwards to the TableContentsSource
            // handler.
            BeforeChildrenTableContentsSource(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsSubqueryClause(SqlAsSubqueryClause node, TContext ctx)
        {
            // The AfterChildren default for the clause forwards to the TableContentsSource
            // handler.
            AfterChildrenTableContentsSource(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsSubqueryClause(SqlAsSubqueryClause node, TContext ctx)
        {
            // The EnterNode default for the clause forwards to the TableContentsSource handler.
            EnterNodeTableContentsSource(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsSubqueryClause(SqlAsSubqueryClause node, TContext ctx)
        {
            // The ExitNode default for the clause forwards to the TableContentsSource handler.
            ExitNodeTableContentsSource(node, ctx);
        }
        #endregion

        #endregion
        #region VisitCluster
        #region Default request
        /// <summary>
        /// Cluster node, number 92. Each phase here forwards to the ClusterStart handler of the
        /// same phase, so a cluster node is handled like its start part unless these methods are
        /// overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 92, VisitorRequest.Visit)]
        protected virtual void VisitCluster(SqlCluster node, TContext ctx)
        {
            // This passes the node on to the ClusterStart handler.
            VisitClusterStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 92, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCluster(SqlCluster node, TContext ctx)
        {
            // The BeforeChildren default for the cluster node forwards to the ClusterStart
            // handler.
            BeforeChildrenClusterStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 92, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCluster(SqlCluster node, TContext ctx)
        {
            // The AfterChildren default for the cluster node forwards to the ClusterStart handler.
            AfterChildrenClusterStart(node, ctx);
        }
        #endregion
        #region Default request
        [DelegateProviderBase.DelegateRequest(0, 92, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCluster(SqlCluster node, TContext ctx)
        {
            // The EnterNode default for the cluster node forwards to the ClusterStart handler.
            EnterNodeClusterStart(node, ctx);
        }
        #endregion

        #endregion
    }
}
