/*
 * Routes visitor callbacks for a set of SQL syntax-tree node types up to the callbacks of their
 * more general node types. Each node kind can therefore get Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode handling without repeating any logic. Every handler is a protected
 * virtual method tagged with a DelegateRequest attribute that names one of those request kinds.
 * Its body only passes the same node and context one level up, to a Compound,
 * DataDefinitionLanguage, Keyword or intermediate handler, and chains can be several levels deep.
 * No state is held here, so any effect on the shared TContext comes from the general handler a
 * chain ends in.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The attribute's first argument is 0 on every handler here. Its second argument is shared
        /// by all five handlers of one node type and rises by one from one type to the next, while
        /// the third picks the request kind.
        /// </summary>
        [DelegateRequest(0, 994, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterColumnAction(SqlAlterColumnAction node, TContext ctx)
        {
            // Because BeforeChildrenCompound is virtual, a subclass that overrides it also changes
            // alter column actions. This holds unless the subclass overrides this method and does
            // not call base.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Counterpart of the BeforeChildren handler above, so both ends of the child walk for an
        /// alter column action reach the compound level the same way.
        /// </summary>
        [DelegateRequest(0, 994, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterColumnAction(SqlAlterColumnAction node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode for alter column actions also stop at the compound handlers and
        /// pass through no intermediate level.
        /// </summary>
        [DelegateRequest(0, 994, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterColumnAction(SqlAlterColumnAction node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 994, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterColumnAction(SqlAlterColumnAction node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Identity column specifications sit one level below alter column actions. These calls
        /// compile only because SqlAlterIdentityColumnSpecification converts to
        /// SqlAlterColumnAction.
        /// </summary>
        [DelegateRequest(0, 995, VisitorRequest.Visit)]
        protected virtual void VisitAlterIdentityColumnSpecification(SqlAlterIdentityColumnSpecification node, TContext ctx)
        {
            // VisitAlterColumnAction is virtual, so overriding it in a subclass also changes how
            // identity column specifications are visited. Override this method instead to affect
            // identity specifications alone.
            VisitAlterColumnAction(node, ctx);
        }

        [DelegateRequest(0, 995, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterIdentityColumnSpecification(SqlAlterIdentityColumnSpecification node, TContext ctx)
        {
            // Two hops: BeforeChildrenAlterColumnAction receives the node and hands it on to
            // BeforeChildrenCompound. A subclass can hook either level.
            BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateRequest(0, 995, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterIdentityColumnSpecification(SqlAlterIdentityColumnSpecification node, TContext ctx)
        {
            // Same two-hop route as BeforeChildren, ending in AfterChildrenCompound through the
            // alter column action handler.
            AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateRequest(0, 995, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterIdentityColumnSpecification(SqlAlterIdentityColumnSpecification node, TContext ctx)
        {
            // Enter and exit also travel through the alter column action handlers, so all four
            // child-walk hooks for this node type share one intermediate level.
            EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateRequest(0, 995, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterIdentityColumnSpecification(SqlAlterIdentityColumnSpecification node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }

        /// <summary>
        /// Drop table elements go straight to the compound handlers with no intermediate level, so
        /// only a compound-level or a per-type override changes them.
        /// </summary>
        [DelegateRequest(0, 996, VisitorRequest.Visit)]
        protected virtual void VisitDropTableElement(SqlDropTableElement node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Passes the node unchanged, so whatever BeforeChildrenCompound reads from the node or
        /// context sees a drop table element typed as the compound base.
        /// </summary>
        [DelegateRequest(0, 996, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTableElement(SqlDropTableElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 996, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTableElement(SqlDropTableElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 996, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTableElement(SqlDropTableElement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 996, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTableElement(SqlDropTableElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Alter table actions also go straight to the compound handlers. The BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode handlers for alter column actions above do not
        /// pass through these, so overriding these methods leaves alter column actions untouched.
        /// </summary>
        [DelegateRequest(0, 997, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAction(SqlAlterTableAction node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Like the other single-hop types, this leaves each alter table action exactly as the
        /// compound handler treats it until a subclass overrides this method.
        /// </summary>
        [DelegateRequest(0, 997, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAction(SqlAlterTableAction node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 997, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAction(SqlAlterTableAction node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 997, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAction(SqlAlterTableAction node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 997, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAction(SqlAlterTableAction node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Unlike the other node types in this group, alter statements are routed to the
        /// DataDefinitionLanguage handlers rather than the compound ones. Any compound handling
        /// they receive therefore depends on what those handlers do.
        /// </summary>
        [DelegateRequest(0, 998, VisitorRequest.Visit)]
        protected virtual void VisitAlterStatement(SqlAlterStatement node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// The child-walk hooks follow the same DataDefinitionLanguage route as Visit, so
        /// overriding the DataDefinitionLanguage level changes all five callbacks for alter
        /// statements together.
        /// </summary>
        [DelegateRequest(0, 998, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterStatement(SqlAlterStatement node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(0, 998, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterStatement(SqlAlterStatement node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// Enter and exit keep the same route, so an alter statement never reaches a compound
        /// handler directly from here.
        /// </summary>
        [DelegateRequest(0, 998, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterStatement(SqlAlterStatement node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(0, 998, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterStatement(SqlAlterStatement node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// Extract field keywords are routed through the extract keyword base handlers, which pass
        /// on to the compound handlers. That makes two hops to the compound level.
        /// </summary>
        [DelegateRequest(0, 999, VisitorRequest.Visit)]
        protected virtual void VisitExtractFieldKeyword(SqlExtractFieldKeyword node, TContext ctx)
        {
            VisitExtractKeywordBase(node, ctx);
        }

        /// <summary>
        /// Because the intermediate call is virtual, overriding BeforeChildrenExtractKeywordBase
        /// changes extract field keywords as well as anything else routed to that level.
        /// </summary>
        [DelegateRequest(0, 999, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtractFieldKeyword(SqlExtractFieldKeyword node, TContext ctx)
        {
            BeforeChildrenExtractKeywordBase(node, ctx);
        }

        [DelegateRequest(0, 999, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtractFieldKeyword(SqlExtractFieldKeyword node, TContext ctx)
        {
            AfterChildrenExtractKeywordBase(node, ctx);
        }

        /// <summary>
        /// Enter and exit use the same two-hop route, so behaviour added at the extract keyword
        /// base level applies to both callbacks of this node type.
        /// </summary>
        [DelegateRequest(0, 999, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtractFieldKeyword(SqlExtractFieldKeyword node, TContext ctx)
        {
            EnterNodeExtractKeywordBase(node, ctx);
        }

        [DelegateRequest(0, 999, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtractFieldKeyword(SqlExtractFieldKeyword node, TContext ctx)
        {
            ExitNodeExtractKeywordBase(node, ctx);
        }

        /// <summary>
        /// Base level for the extract keyword family in this group: both extract field keywords
        /// and, through them, time zone field keywords end up here before reaching the compound
        /// handlers.
        /// </summary>
        [DelegateRequest(0, 1000, VisitorRequest.Visit)]
        protected virtual void VisitExtractKeywordBase(SqlExtractKeywordBase node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Overriding this method changes the BeforeChildren step for every extract keyword type
        /// routed through it, not just the base type.
        /// </summary>
        [DelegateRequest(0, 1000, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtractKeywordBase(SqlExtractKeywordBase node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1000, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtractKeywordBase(SqlExtractKeywordBase node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Enter and exit at this level pass straight to the compound handlers, which ends every
        /// extract keyword chain shown here.
        /// </summary>
        [DelegateRequest(0, 1000, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtractKeywordBase(SqlExtractKeywordBase node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1000, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtractKeywordBase(SqlExtractKeywordBase node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Time zone field keywords have the longest chains in this group. For example,
        /// VisitTimeZoneFieldKeyword calls VisitExtractFieldKeyword, then VisitExtractKeywordBase,
        /// then VisitCompound, which is three hops.
        /// </summary>
        [DelegateRequest(0, 1001, VisitorRequest.Visit)]
        protected virtual void VisitTimeZoneFieldKeyword(SqlTimeZoneFieldKeyword node, TContext ctx)
        {
            VisitExtractFieldKeyword(node, ctx);
        }

        /// <summary>
        /// Each of the three intermediate handlers is virtual, so an override at any level of that
        /// chain changes how time zone field keywords are handled.
        /// </summary>
        [DelegateRequest(0, 1001, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZoneFieldKeyword(SqlTimeZoneFieldKeyword node, TContext ctx)
        {
            BeforeChildrenExtractFieldKeyword(node, ctx);
        }

        [DelegateRequest(0, 1001, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZoneFieldKeyword(SqlTimeZoneFieldKeyword node, TContext ctx)
        {
            AfterChildrenExtractFieldKeyword(node, ctx);
        }

        /// <summary>
        /// Enter and exit follow the same three-hop route. A subclass that overrides this method
        /// without calling base cuts off the extract field, extract keyword base and compound
        /// handlers for this node type only.
        /// </summary>
        [DelegateRequest(0, 1001, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZoneFieldKeyword(SqlTimeZoneFieldKeyword node, TContext ctx)
        {
            EnterNodeExtractFieldKeyword(node, ctx);
        }

        [DelegateRequest(0, 1001, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZoneFieldKeyword(SqlTimeZoneFieldKeyword node, TContext ctx)
        {
            ExitNodeExtractFieldKeyword(node, ctx);
        }

        /// <summary>
        /// Type alias keywords are the only node type in this group routed to the keyword handlers
        /// rather than the compound or DataDefinitionLanguage ones.
        /// </summary>
        [DelegateRequest(0, 1002, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeywordBase(SqlTypeAliasKeywordBase node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// The child-walk hooks reach BeforeChildrenKeyword and AfterChildrenKeyword directly, so
        /// keyword-level overrides change type alias keywords.
        /// </summary>
        [DelegateRequest(0, 1002, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeywordBase(SqlTypeAliasKeywordBase node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 1002, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeywordBase(SqlTypeAliasKeywordBase node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 1002, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeywordBase(SqlTypeAliasKeywordBase node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 1002, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeywordBase(SqlTypeAliasKeywordBase node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Create index properties go straight to the compound handlers and are not routed through
        /// the index definition handlers below.
        /// </summary>
        [DelegateRequest(0, 1003, VisitorRequest.Visit)]
        protected virtual void VisitCreateIndexProperties(SqlCreateIndexProperties node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1003, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIndexProperties(SqlCreateIndexProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1003, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIndexProperties(SqlCreateIndexProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1003, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndexProperties(SqlCreateIndexProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1003, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndexProperties(SqlCreateIndexProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Index definitions also stop at the compound level. Overriding the create index
        /// properties handlers therefore does not affect them, and the reverse holds as well.
        /// </summary>
        [DelegateRequest(0, 1004, VisitorRequest.Visit)]
        protected virtual void VisitIndexDefinition(SqlIndexDefinition node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1004, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexDefinition(SqlIndexDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1004, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexDefinition(SqlIndexDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1004, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexDefinition(SqlIndexDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1004, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexDefinition(SqlIndexDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Base level for five sequence generator option types: cache, order, cycle, max value and
        /// min value options all pass through these handlers before the compound ones.
        /// </summary>
        [DelegateRequest(0, 1005, VisitorRequest.Visit)]
        protected virtual void VisitBasicSequenceGeneratorOption(SqlBasicSequenceGeneratorOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Overriding this method changes the BeforeChildren step for all five option types at
        /// once, unless one of them overrides its own handler without calling base.
        /// </summary>
        [DelegateRequest(0, 1005, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBasicSequenceGeneratorOption(SqlBasicSequenceGeneratorOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1005, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBasicSequenceGeneratorOption(SqlBasicSequenceGeneratorOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1005, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBasicSequenceGeneratorOption(SqlBasicSequenceGeneratorOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1005, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBasicSequenceGeneratorOption(SqlBasicSequenceGeneratorOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Cache identity options take two hops. The basic sequence generator option handler
        /// receives the node first, then the compound handler.
        /// </summary>
        [DelegateRequest(0, 1006, VisitorRequest.Visit)]
        protected virtual void VisitCacheIdentityOption(SqlCacheIdentityOption node, TContext ctx)
        {
            VisitBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// The child-walk hooks use the same two-hop route, so only this method or the shared
        /// option level can change cache options without touching other node types.
        /// </summary>
        [DelegateRequest(0, 1006, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCacheIdentityOption(SqlCacheIdentityOption node, TContext ctx)
        {
            BeforeChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1006, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCacheIdentityOption(SqlCacheIdentityOption node, TContext ctx)
        {
            AfterChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1006, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCacheIdentityOption(SqlCacheIdentityOption node, TContext ctx)
        {
            EnterNodeBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1006, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCacheIdentityOption(SqlCacheIdentityOption node, TContext ctx)
        {
            ExitNodeBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Order identity options follow the same route as cache options. A shared option-level
        /// override applies to both alike.
        /// </summary>
        [DelegateRequest(0, 1007, VisitorRequest.Visit)]
        protected virtual void VisitOrderIdentityOption(SqlOrderIdentityOption node, TContext ctx)
        {
            VisitBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Only an override of this method distinguishes order options from the other sequence
        /// generator options during BeforeChildren.
        /// </summary>
        [DelegateRequest(0, 1007, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderIdentityOption(SqlOrderIdentityOption node, TContext ctx)
        {
            BeforeChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1007, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderIdentityOption(SqlOrderIdentityOption node, TContext ctx)
        {
            AfterChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1007, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderIdentityOption(SqlOrderIdentityOption node, TContext ctx)
        {
            EnterNodeBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1007, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderIdentityOption(SqlOrderIdentityOption node, TContext ctx)
        {
            ExitNodeBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Cycle options share the basic sequence generator option level with the other four option
        /// types.
        /// </summary>
        [DelegateRequest(0, 1008, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorCycleOption(SqlSequenceGeneratorCycleOption node, TContext ctx)
        {
            VisitBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Passes the node unchanged, so the shared option handler sees a cycle option typed as
        /// SqlBasicSequenceGeneratorOption.
        /// </summary>
        [DelegateRequest(0, 1008, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorCycleOption(SqlSequenceGeneratorCycleOption node, TContext ctx)
        {
            BeforeChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1008, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorCycleOption(SqlSequenceGeneratorCycleOption node, TContext ctx)
        {
            AfterChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1008, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorCycleOption(SqlSequenceGeneratorCycleOption node, TContext ctx)
        {
            EnterNodeBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1008, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorCycleOption(SqlSequenceGeneratorCycleOption node, TContext ctx)
        {
            ExitNodeBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Max value options use the same two-hop route through the shared option handlers to the
        /// compound ones.
        /// </summary>
        [DelegateRequest(0, 1009, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorMaxValueOption(SqlSequenceGeneratorMaxValueOption node, TContext ctx)
        {
            VisitBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1009, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorMaxValueOption(SqlSequenceGeneratorMaxValueOption node, TContext ctx)
        {
            BeforeChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1009, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorMaxValueOption(SqlSequenceGeneratorMaxValueOption node, TContext ctx)
        {
            AfterChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Enter and exit follow that route as well, so all five callbacks for max value options
        /// reach the compound level through one intermediate level.
        /// </summary>
        [DelegateRequest(0, 1009, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorMaxValueOption(SqlSequenceGeneratorMaxValueOption node, TContext ctx)
        {
            EnterNodeBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1009, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorMaxValueOption(SqlSequenceGeneratorMaxValueOption node, TContext ctx)
        {
            ExitNodeBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Min value options are the last of the five types routed through the shared sequence
        /// generator option handlers.
        /// </summary>
        [DelegateRequest(0, 1010, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorMinValueOption(SqlSequenceGeneratorMinValueOption node, TContext ctx)
        {
            VisitBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1010, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorMinValueOption(SqlSequenceGeneratorMinValueOption node, TContext ctx)
        {
            BeforeChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1010, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorMinValueOption(SqlSequenceGeneratorMinValueOption node, TContext ctx)
        {
            AfterChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// As with the other option types, an override here affects only min value options, while
        /// one at the shared level affects all five.
        /// </summary>
        [DelegateRequest(0, 1010, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorMinValueOption(SqlSequenceGeneratorMinValueOption node, TContext ctx)
        {
            EnterNodeBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(0, 1010, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorMinValueOption(SqlSequenceGeneratorMinValueOption node, TContext ctx)
        {
            ExitNodeBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// Generated clause values go straight to the compound handlers with no intermediate level.
        /// </summary>
        [DelegateRequest(0, 1011, VisitorRequest.Visit)]
        protected virtual void VisitGeneratedClauseValue(SqlGeneratedClauseValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Single hop, so overriding BeforeChildrenCompound changes this step for generated clause
        /// values directly unless this method is overridden.
        /// </summary>
        [DelegateRequest(0, 1011, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratedClauseValue(SqlGeneratedClauseValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Counterpart of the BeforeChildren handler, ending the child walk for generated clause
        /// values at the compound level.
        /// </summary>
        [DelegateRequest(0, 1011, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratedClauseValue(SqlGeneratedClauseValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
    }
}
