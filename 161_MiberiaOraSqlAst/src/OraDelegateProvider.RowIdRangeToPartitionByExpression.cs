using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast {
	using global::Miberia.AnsiSql.AST;

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext> {

		/// <summary>
		/// The node <see cref="OraRowIdRange"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1040, VisitorRequest.Visit)]
		protected virtual void VisitRowIdRange(OraRowIdRange node, TContext ctx) {
			// The five hooks of one node kind share the two numbers in DelegateRequest and differ
			// only in the VisitorRequest value. Copying a hook for a new node kind without
			// changing the number would register it under this kind's number as well.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraRowIdRange"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1040, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowIdRange(OraRowIdRange node, TContext ctx) {
			// The before-children hook runs ahead of the node's children. Overriding it without
			// AfterChildrenRowIdRange leaves the matching after-children step on the compound
			// default.
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraRowIdRange"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1040, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowIdRange(OraRowIdRange node, TContext ctx) {
			// Pairs with BeforeChildrenRowIdRange; state a subclass sets up there before the
			// children are visited can be released here.
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraRowIdRange"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1040, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowIdRange(OraRowIdRange node, TContext ctx) {
			// Enter and exit hooks form a pair. An override that pushes state onto ctx here needs
			// ExitNodeRowIdRange overridden to pop it.
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraRowIdRange"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1040, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowIdRange(OraRowIdRange node, TContext ctx) {
			// Kept on the compound default so that it stays balanced with EnterNodeRowIdRange when
			// neither hook is overridden.
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSampleClause"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1041, VisitorRequest.Visit)]
		protected virtual void VisitSampleClause(OraSampleClause node, TContext ctx) {
			// A sample clause has no handling of its own here; it is treated as a generic compound
			// until a subclass overrides this hook.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSampleClause"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1041, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSampleClause(OraSampleClause node, TContext ctx) {
			// Runs before the sample clause's children. It forwards to the compound default, so
			// overriding BeforeChildrenCompound affects this node too.
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSampleClause"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1041, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSampleClause(OraSampleClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSampleClause"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1041, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSampleClause(OraSampleClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSampleClause"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1041, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSampleClause(OraSampleClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSavepointClauseOrForceString"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1042, VisitorRequest.Visit)]
		protected virtual void VisitSavepointClauseOrForceString(OraSavepointClauseOrForceString node, TContext ctx) {
			// The node kind's name covers both a savepoint clause and a force string. The same
			// hooks receive either form, so an override must handle both.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSavepointClauseOrForceString"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1042, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSavepointClauseOrForceString(OraSavepointClauseOrForceString node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSavepointClauseOrForceString"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1042, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSavepointClauseOrForceString(OraSavepointClauseOrForceString node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSavepointClauseOrForceString"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1042, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSavepointClauseOrForceString(OraSavepointClauseOrForceString node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSavepointClauseOrForceString"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1042, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSavepointClauseOrForceString(OraSavepointClauseOrForceString node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSeed"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1043, VisitorRequest.Visit)]
		protected virtual void VisitSeed(OraSeed node, TContext ctx) {
			// The seed node reaches the compound handling like its neighbours, so a change to
			// VisitCompound applies here as well.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSeed"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1043, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSeed(OraSeed node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSeed"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1043, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSeed(OraSeed node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSeed"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1043, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSeed(OraSeed node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraSeed"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1043, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSeed(OraSeed node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignment"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1044, VisitorRequest.Visit)]
		protected virtual void VisitCellAssignment(OraCellAssignment node, TContext ctx) {
			// Cell assignment nodes use the compound handling by default; override this hook to
			// treat them apart from other compounds.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignment"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1044, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellAssignment(OraCellAssignment node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignment"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1044, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellAssignment(OraCellAssignment node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignment"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1044, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellAssignment(OraCellAssignment node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignment"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1044, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellAssignment(OraCellAssignment node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignmentElementExpr"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1045, VisitorRequest.Visit)]
		protected virtual void VisitCellAssignmentElementExpr(OraCellAssignmentElementExpr node, TContext ctx) {
			// The element expression inside a cell assignment is its own node kind with its own
			// number, so it can be handled apart from the enclosing OraCellAssignment.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignmentElementExpr"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1045, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellAssignmentElementExpr(OraCellAssignmentElementExpr node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignmentElementExpr"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1045, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellAssignmentElementExpr(OraCellAssignmentElementExpr node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignmentElementExpr"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1045, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellAssignmentElementExpr(OraCellAssignmentElementExpr node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellAssignmentElementExpr"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1045, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellAssignmentElementExpr(OraCellAssignmentElementExpr node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellReferenceOptions"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1046, VisitorRequest.Visit)]
		protected virtual void VisitCellReferenceOptions(OraCellReferenceOptions node, TContext ctx) {
			// The cell reference options have separate hooks from the MODEL clause itself, which
			// uses the select-body-clause handling. These options still go to the compound
			// handling.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellReferenceOptions"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1046, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellReferenceOptions(OraCellReferenceOptions node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellReferenceOptions"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1046, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellReferenceOptions(OraCellReferenceOptions node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellReferenceOptions"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1046, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellReferenceOptions(OraCellReferenceOptions node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellReferenceOptions"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1046, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellReferenceOptions(OraCellReferenceOptions node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueDimension"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1047, VisitorRequest.Visit)]
		protected virtual void VisitCellUniqueDimension(OraCellUniqueDimension node, TContext ctx) {
			// The three cell-unique node kinds, dimension, option and single, each get their own
			// number and hooks. Overriding one does not affect the other two.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueDimension"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1047, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellUniqueDimension(OraCellUniqueDimension node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueDimension"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1047, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellUniqueDimension(OraCellUniqueDimension node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueDimension"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1047, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellUniqueDimension(OraCellUniqueDimension node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueDimension"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1047, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellUniqueDimension(OraCellUniqueDimension node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueOption"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1048, VisitorRequest.Visit)]
		protected virtual void VisitCellUniqueOption(OraCellUniqueOption node, TContext ctx) {
			// Forwarded to the compound handling like the other cell-unique kinds.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueOption"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1048, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellUniqueOption(OraCellUniqueOption node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueOption"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1048, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellUniqueOption(OraCellUniqueOption node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueOption"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1048, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellUniqueOption(OraCellUniqueOption node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueOption"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1048, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellUniqueOption(OraCellUniqueOption node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueSingle"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1049, VisitorRequest.Visit)]
		protected virtual void VisitCellUniqueSingle(OraCellUniqueSingle node, TContext ctx) {
			// Forwarded to the compound handling like the other cell-unique kinds.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueSingle"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1049, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellUniqueSingle(OraCellUniqueSingle node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueSingle"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1049, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellUniqueSingle(OraCellUniqueSingle node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueSingle"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1049, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellUniqueSingle(OraCellUniqueSingle node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraCellUniqueSingle"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1049, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellUniqueSingle(OraCellUniqueSingle node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMainModel"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1050, VisitorRequest.Visit)]
		protected virtual void VisitMainModel(OraMainModel node, TContext ctx) {
			// OraMainModel uses the compound handling, while OraModelClause just below uses the
			// select-body-clause handling. Code written for one of them does not run for the other
			// by default.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMainModel"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1050, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMainModel(OraMainModel node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMainModel"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1050, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMainModel(OraMainModel node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMainModel"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1050, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMainModel(OraMainModel node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMainModel"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1050, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMainModel(OraMainModel node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelClause"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1051, VisitorRequest.Visit)]
		protected virtual void VisitModelClause(OraModelClause node, TContext ctx) {
			// Unlike the other node kinds in this file, OraModelClause passes to the
			// select-body-clause handling, not the compound handling. An override of
			// VisitSelectBodyClause therefore also runs for MODEL clauses unless this hook is
			// overridden too.
			VisitSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelClause"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1051, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModelClause(OraModelClause node, TContext ctx) {
			// Same routing as VisitModelClause: the before-children step for a MODEL clause goes
			// to the select-body-clause hook, so both hooks see the same node at this point.
			BeforeChildrenSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelClause"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1051, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModelClause(OraModelClause node, TContext ctx) {
			// The after-children step also goes to the select-body-clause hook. Keep all five
			// ModelClause hooks on the same target so a subclass gets matching enter, exit, before
			// and after calls.
			AfterChildrenSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelClause"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1051, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModelClause(OraModelClause node, TContext ctx) {
			// Entering a MODEL clause reaches EnterNodeSelectBodyClause. If only this hook were
			// redirected to the compound handling, that handling would see an exit without a
			// matching enter.
			EnterNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelClause"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1051, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModelClause(OraModelClause node, TContext ctx) {
			// The exit hook pairs with EnterNodeModelClause above and goes to the same
			// select-body-clause target, keeping enter and exit balanced for subclasses.
			ExitNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelColumnClauses"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1052, VisitorRequest.Visit)]
		protected virtual void VisitModelColumnClauses(OraModelColumnClauses node, TContext ctx) {
			// The MODEL column clauses are compounds here, even though the clause that contains
			// them uses the select-body-clause hooks.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelColumnClauses"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1052, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModelColumnClauses(OraModelColumnClauses node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelColumnClauses"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1052, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModelColumnClauses(OraModelColumnClauses node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelColumnClauses"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1052, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModelColumnClauses(OraModelColumnClauses node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelColumnClauses"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1052, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModelColumnClauses(OraModelColumnClauses node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelIterateClause"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1053, VisitorRequest.Visit)]
		protected virtual void VisitModelIterateClause(OraModelIterateClause node, TContext ctx) {
			// The iterate clause uses the compound handling; no count or loop logic is applied at
			// this level.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelIterateClause"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1053, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModelIterateClause(OraModelIterateClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelIterateClause"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1053, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModelIterateClause(OraModelIterateClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelIterateClause"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1053, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModelIterateClause(OraModelIterateClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelIterateClause"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1053, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModelIterateClause(OraModelIterateClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClause"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1054, VisitorRequest.Visit)]
		protected virtual void VisitModelRulesClause(OraModelRulesClause node, TContext ctx) {
			// The rules clause, its rule list (OraModelRulesClauseRules) and each rule element
			// (OraModelRulesElement) are three separate node kinds, each with its own five hooks.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClause"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1054, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModelRulesClause(OraModelRulesClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClause"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1054, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModelRulesClause(OraModelRulesClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClause"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1054, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModelRulesClause(OraModelRulesClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClause"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1054, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModelRulesClause(OraModelRulesClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClauseRules"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1055, VisitorRequest.Visit)]
		protected virtual void VisitModelRulesClauseRules(OraModelRulesClauseRules node, TContext ctx) {
			// Forwarded to the compound handling, like the enclosing rules clause.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClauseRules"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1055, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModelRulesClauseRules(OraModelRulesClauseRules node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClauseRules"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1055, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModelRulesClauseRules(OraModelRulesClauseRules node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClauseRules"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1055, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModelRulesClauseRules(OraModelRulesClauseRules node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesClauseRules"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1055, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModelRulesClauseRules(OraModelRulesClauseRules node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesElement"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1056, VisitorRequest.Visit)]
		protected virtual void VisitModelRulesElement(OraModelRulesElement node, TContext ctx) {
			// Each rule element is visited through the compound handling unless a subclass
			// overrides these hooks.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesElement"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1056, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModelRulesElement(OraModelRulesElement node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesElement"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1056, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModelRulesElement(OraModelRulesElement node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesElement"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1056, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModelRulesElement(OraModelRulesElement node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraModelRulesElement"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1056, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModelRulesElement(OraModelRulesElement node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMultiColumnForLoop"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1057, VisitorRequest.Visit)]
		protected virtual void VisitMultiColumnForLoop(OraMultiColumnForLoop node, TContext ctx) {
			// The multi-column FOR loop uses the compound handling by default, like the other
			// MODEL sub-nodes.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMultiColumnForLoop"/> is visited before its children.
		/// </summary>
		[DelegateRequest(1, 1057, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultiColumnForLoop(OraMultiColumnForLoop node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMultiColumnForLoop"/> is visited after its children.
		/// </summary>
		[DelegateRequest(1, 1057, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultiColumnForLoop(OraMultiColumnForLoop node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMultiColumnForLoop"/> is visited and it enters in its code.
		/// </summary>
		[DelegateRequest(1, 1057, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultiColumnForLoop(OraMultiColumnForLoop node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraMultiColumnForLoop"/> is visited and it exits its code.
		/// </summary>
		[DelegateRequest(1, 1057, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultiColumnForLoop(OraMultiColumnForLoop node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The node <see cref="OraPartitionByExpression"/> is visited.
		/// </summary>
		[DelegateRequest(1, 1058, VisitorRequest.Visit)]
		protected virtual void VisitPartitionByExpression(OraPartitionByExpression node, TContext ctx) {
			// OraPartitionByExpression is forwarded to the compound handling, like the node kinds
			// above it.
			VisitCompound(node, ctx);
		}
	}
}
