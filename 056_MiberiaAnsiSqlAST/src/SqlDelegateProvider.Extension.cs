/*
 * Gives each of a run of SQL syntax-tree node types overridable visitor hooks, one per traversal
 * request (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each hook hands off to the
 * handler of the same request kind for a broader category: Compound, Stat, SelectBodyClause, Expr,
 * StartOption or InPredicateValue. Every hook carries a DelegateRequest attribute that pairs a
 * number with the request kind it answers. All hooks of one node type share that number, and the
 * dispatch machinery brought in from DelegateProviderBase can tell the hooks apart by it. The node
 * and the context pass through unchanged. Behaviour defined once on a category handler therefore
 * reaches every node type routed to it, and a subclass can still override a single node type's
 * hook.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The attribute pairs 629 with the Visit request. All five hooks for SqlFetchFirstQuantity
		/// reuse 629, and only the request kind changes between them. Changing the number on one
		/// hook alone would split this node type's hooks across two numbers.
		/// </summary>
		[DelegateRequest(629, VisitorRequest.Visit)]
		protected virtual void VisitFetchFirstQuantity(global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity node, TContext ctx)
		{
			// Forwarding to VisitCompound is the whole default behaviour. A subclass that
			// overrides this hook and does not call base gets no Compound handling for this node
			// type. A subclass that does call base chooses, by where it places that call, whether
			// its own work runs before or after the Compound handling.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(629, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFetchFirstQuantity(global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity node, TContext ctx)
		{
			// BeforeChildren goes to BeforeChildrenCompound, not to VisitCompound, so each request
			// keeps its own meaning when it falls through to the category handler.
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The global:: prefix makes name lookup start at the root namespace. A nested type or
		/// namespace of the same name inside Miberia.AnsiSql.AST therefore cannot capture this
		/// parameter type.
		/// </summary>
		[DelegateRequest(629, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFetchFirstQuantity(global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(629, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFetchFirstQuantity(global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity node, TContext ctx)
		{
			// ctx is passed on as received. The hook neither reads nor replaces it, so any state a
			// subclass keeps in TContext reaches the Compound handler exactly as the caller left
			// it.
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(629, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFetchFirstQuantity(global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlFilterClause takes the number 630 and the same Compound routing as
		/// SqlFetchFirstQuantity. Overriding only a Compound handler changes both node types at
		/// once.
		/// </summary>
		[DelegateRequest(630, VisitorRequest.Visit)]
		protected virtual void VisitFilterClause(global::Miberia.AnsiSql.AST.SqlFilterClause node, TContext ctx)
		{
			// For this call to compile, SqlFilterClause must be implicitly convertible to
			// VisitCompound's node parameter. If that relationship changed, these forwarding lines
			// would fail to build rather than quietly reroute.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(630, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFilterClause(global::Miberia.AnsiSql.AST.SqlFilterClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(630, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFilterClause(global::Miberia.AnsiSql.AST.SqlFilterClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(630, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFilterClause(global::Miberia.AnsiSql.AST.SqlFilterClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(630, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFilterClause(global::Miberia.AnsiSql.AST.SqlFilterClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlFlowInterruptionStatement (631) goes to the Stat handlers rather than Compound.
		/// Overriding VisitStat or its siblings therefore changes this node type and SqlGoto
		/// together, and Compound overrides leave both untouched.
		/// </summary>
		[DelegateRequest(631, VisitorRequest.Visit)]
		protected virtual void VisitFlowInterruptionStatement(global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement node, TContext ctx)
		{
			// Overriding this hook without calling base takes this node type out of the shared
			// VisitStat handling while SqlGoto keeps it.
			VisitStat(node, ctx);
		}

		[DelegateRequest(631, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFlowInterruptionStatement(global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(631, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFlowInterruptionStatement(global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(631, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFlowInterruptionStatement(global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		[DelegateRequest(631, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFlowInterruptionStatement(global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement node, TContext ctx)
		{
			// ExitNode falls through to ExitNodeStat, mirroring the EnterNode hook above.
			// Overriding only one of the pair changes entry handling or exit handling, not both.
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// SqlForUpdate (632) is routed to the SelectBodyClause handlers. In this class body it
		/// shares that category with SqlGroupBy, SqlHavingClause and SqlInto.
		/// </summary>
		[DelegateRequest(632, VisitorRequest.Visit)]
		protected virtual void VisitForUpdate(global::Miberia.AnsiSql.AST.SqlForUpdate node, TContext ctx)
		{
			// A VisitSelectBodyClause override affects all four select-body node types here unless
			// one of their own Visit hooks is overridden without calling base.
			VisitSelectBodyClause(node, ctx);
		}

		[DelegateRequest(632, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForUpdate(global::Miberia.AnsiSql.AST.SqlForUpdate node, TContext ctx)
		{
			BeforeChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(632, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForUpdate(global::Miberia.AnsiSql.AST.SqlForUpdate node, TContext ctx)
		{
			AfterChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(632, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForUpdate(global::Miberia.AnsiSql.AST.SqlForUpdate node, TContext ctx)
		{
			EnterNodeSelectBodyClause(node, ctx);
		}

		[DelegateRequest(632, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForUpdate(global::Miberia.AnsiSql.AST.SqlForUpdate node, TContext ctx)
		{
			ExitNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// SqlGoto (633) uses the Stat handlers, like SqlFlowInterruptionStatement. The two differ
		/// only in the number on their attributes and the node type they accept.
		/// </summary>
		[DelegateRequest(633, VisitorRequest.Visit)]
		protected virtual void VisitGoto(global::Miberia.AnsiSql.AST.SqlGoto node, TContext ctx)
		{
			VisitStat(node, ctx);
		}

		[DelegateRequest(633, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGoto(global::Miberia.AnsiSql.AST.SqlGoto node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(633, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGoto(global::Miberia.AnsiSql.AST.SqlGoto node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(633, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGoto(global::Miberia.AnsiSql.AST.SqlGoto node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		[DelegateRequest(633, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGoto(global::Miberia.AnsiSql.AST.SqlGoto node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// SqlGroupBy (634) goes to SelectBodyClause, while SqlGroupByWithStrategy (635) goes to
		/// Compound. The two group-by node types therefore do not share category handling, and a
		/// SelectBodyClause override reaches only SqlGroupBy.
		/// </summary>
		[DelegateRequest(634, VisitorRequest.Visit)]
		protected virtual void VisitGroupBy(global::Miberia.AnsiSql.AST.SqlGroupBy node, TContext ctx)
		{
			VisitSelectBodyClause(node, ctx);
		}

		[DelegateRequest(634, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGroupBy(global::Miberia.AnsiSql.AST.SqlGroupBy node, TContext ctx)
		{
			BeforeChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(634, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGroupBy(global::Miberia.AnsiSql.AST.SqlGroupBy node, TContext ctx)
		{
			AfterChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(634, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGroupBy(global::Miberia.AnsiSql.AST.SqlGroupBy node, TContext ctx)
		{
			EnterNodeSelectBodyClause(node, ctx);
		}

		[DelegateRequest(634, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGroupBy(global::Miberia.AnsiSql.AST.SqlGroupBy node, TContext ctx)
		{
			ExitNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// SqlGroupByWithStrategy (635) is handled as Compound, so it follows whatever
		/// VisitCompound and its siblings do, not the select-body handlers used by SqlGroupBy.
		/// </summary>
		[DelegateRequest(635, VisitorRequest.Visit)]
		protected virtual void VisitGroupByWithStrategy(global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(635, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGroupByWithStrategy(global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(635, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGroupByWithStrategy(global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(635, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGroupByWithStrategy(global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(635, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGroupByWithStrategy(global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlHavingClause (636) joins the SelectBodyClause group. Its five hooks map one to one
		/// onto the five SelectBodyClause request handlers.
		/// </summary>
		[DelegateRequest(636, VisitorRequest.Visit)]
		protected virtual void VisitHavingClause(global::Miberia.AnsiSql.AST.SqlHavingClause node, TContext ctx)
		{
			VisitSelectBodyClause(node, ctx);
		}

		[DelegateRequest(636, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHavingClause(global::Miberia.AnsiSql.AST.SqlHavingClause node, TContext ctx)
		{
			BeforeChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(636, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHavingClause(global::Miberia.AnsiSql.AST.SqlHavingClause node, TContext ctx)
		{
			AfterChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(636, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHavingClause(global::Miberia.AnsiSql.AST.SqlHavingClause node, TContext ctx)
		{
			EnterNodeSelectBodyClause(node, ctx);
		}

		[DelegateRequest(636, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHavingClause(global::Miberia.AnsiSql.AST.SqlHavingClause node, TContext ctx)
		{
			ExitNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// SqlHostParameterName (637) is the only node type in this class body routed to the Expr
		/// handlers. Expression-wide behaviour put on VisitExpr and its siblings reaches it, but
		/// reaches none of the other node types here.
		/// </summary>
		[DelegateRequest(637, VisitorRequest.Visit)]
		protected virtual void VisitHostParameterName(global::Miberia.AnsiSql.AST.SqlHostParameterName node, TContext ctx)
		{
			// Overriding this hook without calling base keeps host parameter names out of the
			// shared Expr handling while leaving other Expr-routed nodes unaffected.
			VisitExpr(node, ctx);
		}

		[DelegateRequest(637, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHostParameterName(global::Miberia.AnsiSql.AST.SqlHostParameterName node, TContext ctx)
		{
			BeforeChildrenExpr(node, ctx);
		}

		[DelegateRequest(637, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHostParameterName(global::Miberia.AnsiSql.AST.SqlHostParameterName node, TContext ctx)
		{
			AfterChildrenExpr(node, ctx);
		}

		[DelegateRequest(637, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHostParameterName(global::Miberia.AnsiSql.AST.SqlHostParameterName node, TContext ctx)
		{
			EnterNodeExpr(node, ctx);
		}

		[DelegateRequest(637, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHostParameterName(global::Miberia.AnsiSql.AST.SqlHostParameterName node, TContext ctx)
		{
			ExitNodeExpr(node, ctx);
		}

		/// <summary>
		/// SqlIdentifierPeriodAsterisk (638) follows the Compound routing. Each of its five hooks
		/// calls the Compound handler of the same request kind.
		/// </summary>
		[DelegateRequest(638, VisitorRequest.Visit)]
		protected virtual void VisitIdentifierPeriodAsterisk(global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(638, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIdentifierPeriodAsterisk(global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(638, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIdentifierPeriodAsterisk(global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(638, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIdentifierPeriodAsterisk(global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(638, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIdentifierPeriodAsterisk(global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlIdentityColumnRestartOption (639) is also Compound-routed, so it takes on any
		/// Compound override without a hook of its own being touched.
		/// </summary>
		[DelegateRequest(639, VisitorRequest.Visit)]
		protected virtual void VisitIdentityColumnRestartOption(global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(639, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIdentityColumnRestartOption(global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(639, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIdentityColumnRestartOption(global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(639, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIdentityColumnRestartOption(global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(639, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIdentityColumnRestartOption(global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlIfNotExists (640) is the only node type here routed to the StartOption handlers.
		/// Changing StartOption handling therefore reaches it through all five of its hooks.
		/// </summary>
		[DelegateRequest(640, VisitorRequest.Visit)]
		protected virtual void VisitIfNotExists(global::Miberia.AnsiSql.AST.SqlIfNotExists node, TContext ctx)
		{
			// Replacing this hook without calling base drops VisitStartOption for this node alone.
			// The BeforeChildren, AfterChildren, EnterNode and ExitNode hooks still forward,
			// because each request kind is dispatched separately.
			VisitStartOption(node, ctx);
		}

		[DelegateRequest(640, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIfNotExists(global::Miberia.AnsiSql.AST.SqlIfNotExists node, TContext ctx)
		{
			BeforeChildrenStartOption(node, ctx);
		}

		[DelegateRequest(640, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIfNotExists(global::Miberia.AnsiSql.AST.SqlIfNotExists node, TContext ctx)
		{
			AfterChildrenStartOption(node, ctx);
		}

		[DelegateRequest(640, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIfNotExists(global::Miberia.AnsiSql.AST.SqlIfNotExists node, TContext ctx)
		{
			EnterNodeStartOption(node, ctx);
		}

		[DelegateRequest(640, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIfNotExists(global::Miberia.AnsiSql.AST.SqlIfNotExists node, TContext ctx)
		{
			ExitNodeStartOption(node, ctx);
		}

		/// <summary>
		/// SqlImplicitlyTypedValueSpecification (641) goes to the Compound handlers, not to the
		/// Expr handlers used by SqlHostParameterName.
		/// </summary>
		[DelegateRequest(641, VisitorRequest.Visit)]
		protected virtual void VisitImplicitlyTypedValueSpecification(global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(641, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImplicitlyTypedValueSpecification(global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(641, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImplicitlyTypedValueSpecification(global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(641, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImplicitlyTypedValueSpecification(global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(641, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImplicitlyTypedValueSpecification(global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlIncludeExcludeNulls (642) is Compound-routed. Its hooks add no logic beyond the
		/// forwarding call.
		/// </summary>
		[DelegateRequest(642, VisitorRequest.Visit)]
		protected virtual void VisitIncludeExcludeNulls(global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(642, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIncludeExcludeNulls(global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(642, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIncludeExcludeNulls(global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(642, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIncludeExcludeNulls(global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(642, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIncludeExcludeNulls(global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlIntervalFractionalPrecision (643) and SqlIntervalQualifier (644) both use the
		/// Compound handlers but carry distinct numbers. Each can still be overridden on its own.
		/// </summary>
		[DelegateRequest(643, VisitorRequest.Visit)]
		protected virtual void VisitIntervalFractionalPrecision(global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(643, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIntervalFractionalPrecision(global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(643, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIntervalFractionalPrecision(global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(643, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIntervalFractionalPrecision(global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(643, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIntervalFractionalPrecision(global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlIntervalQualifier takes the number 644. Its hooks follow the same Compound forwarding
		/// pattern, request kind for request kind.
		/// </summary>
		[DelegateRequest(644, VisitorRequest.Visit)]
		protected virtual void VisitIntervalQualifier(global::Miberia.AnsiSql.AST.SqlIntervalQualifier node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(644, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIntervalQualifier(global::Miberia.AnsiSql.AST.SqlIntervalQualifier node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(644, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIntervalQualifier(global::Miberia.AnsiSql.AST.SqlIntervalQualifier node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(644, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIntervalQualifier(global::Miberia.AnsiSql.AST.SqlIntervalQualifier node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(644, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIntervalQualifier(global::Miberia.AnsiSql.AST.SqlIntervalQualifier node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SqlInto (645) is the last of the SelectBodyClause-routed node types in this class body.
		/// </summary>
		[DelegateRequest(645, VisitorRequest.Visit)]
		protected virtual void VisitInto(global::Miberia.AnsiSql.AST.SqlInto node, TContext ctx)
		{
			// With the default in place, visiting an SqlInto node runs exactly the
			// VisitSelectBodyClause logic, with the same ctx the dispatcher supplied.
			VisitSelectBodyClause(node, ctx);
		}

		[DelegateRequest(645, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInto(global::Miberia.AnsiSql.AST.SqlInto node, TContext ctx)
		{
			BeforeChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(645, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInto(global::Miberia.AnsiSql.AST.SqlInto node, TContext ctx)
		{
			AfterChildrenSelectBodyClause(node, ctx);
		}

		[DelegateRequest(645, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInto(global::Miberia.AnsiSql.AST.SqlInto node, TContext ctx)
		{
			EnterNodeSelectBodyClause(node, ctx);
		}

		[DelegateRequest(645, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInto(global::Miberia.AnsiSql.AST.SqlInto node, TContext ctx)
		{
			ExitNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// SqlInValueList (646) is the only node type here routed to the InPredicateValue handlers.
		/// Overrides of that category reach it through all five hooks.
		/// </summary>
		[DelegateRequest(646, VisitorRequest.Visit)]
		protected virtual void VisitInValueList(global::Miberia.AnsiSql.AST.SqlInValueList node, TContext ctx)
		{
			// For this call to compile, SqlInValueList must be implicitly convertible to
			// VisitInPredicateValue's node parameter. Overriding without calling base skips that
			// category's Visit handling for value lists only.
			VisitInPredicateValue(node, ctx);
		}

		[DelegateRequest(646, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInValueList(global::Miberia.AnsiSql.AST.SqlInValueList node, TContext ctx)
		{
			BeforeChildrenInPredicateValue(node, ctx);
		}

		[DelegateRequest(646, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInValueList(global::Miberia.AnsiSql.AST.SqlInValueList node, TContext ctx)
		{
			AfterChildrenInPredicateValue(node, ctx);
		}

		[DelegateRequest(646, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInValueList(global::Miberia.AnsiSql.AST.SqlInValueList node, TContext ctx)
		{
			EnterNodeInPredicateValue(node, ctx);
		}

		[DelegateRequest(646, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInValueList(global::Miberia.AnsiSql.AST.SqlInValueList node, TContext ctx)
		{
			ExitNodeInPredicateValue(node, ctx);
		}

		/// <summary>
		/// SqlLanguageClause (647) is Compound-routed. In this class body its number is attached to
		/// the Visit, BeforeChildren and AfterChildren requests.
		/// </summary>
		[DelegateRequest(647, VisitorRequest.Visit)]
		protected virtual void VisitLanguageClause(global::Miberia.AnsiSql.AST.SqlLanguageClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(647, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLanguageClause(global::Miberia.AnsiSql.AST.SqlLanguageClause node, TContext ctx)
		{
			// The BeforeChildren and AfterChildren hooks bracket the child traversal with
			// BeforeChildrenCompound and AfterChildrenCompound. A subclass wanting work around a
			// language clause's children can override either one and call base to keep the
			// Compound behaviour.
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(647, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLanguageClause(global::Miberia.AnsiSql.AST.SqlLanguageClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
	}
}
