using Zenletia.Common.AST;
using Zenletia.Common.CoreAST;
using Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using static Zenletia.Common.Visitor.VisitorRequest;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Every hook for one node type carries the same MethodIndex. Only the Handles value tells
        /// the five hooks apart. Across this file, VISIT maps to Visit, DOWN to BeforeChildren,
        /// DOWNPROP to AfterChildren, UPPROP to EnterNode and LEAVING to ExitNode. A hook whose
        /// Handles value does not follow this mapping would be registered for the wrong traversal
        /// phase.
        /// </summary>
        [DelegateRequest(MethodIndex = 429, TargetType = typeof(Db2CursorValueConstructor), Handles = DOWNPROP , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void AfterChildrenCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// UPPROP is tied to EnterNode, even though its name reads like an upward step. Keep the
        /// attribute and the method name paired as in the rest of the file.
        /// </summary>
        [DelegateRequest(MethodIndex = 429, TargetType = typeof(Db2CursorValueConstructor), Handles = UPPROP , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void EnterNodeCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// LEAVING maps to ExitNode, the last hook in the sequence for this node type.
        /// </summary>
        [DelegateRequest(MethodIndex = 429, TargetType = typeof(Db2CursorValueConstructor), Handles = LEAVING , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void ExitNodeCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Return codes declarations forward to the Stat hooks, so they share handling with other
        /// statements. Overriding a Stat hook affects this node too, unless the matching hook here
        /// is overridden.
        /// </summary>
        [DelegateRequest(MethodIndex = 430, TargetType = typeof(Db2ReturnCodesDeclaration), Handles = VISIT, TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void VisitReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => VisitStat(node, ctx);
        /// <summary>
        /// DOWN is tied to the before-children hook. Its default forwards to the Stat hook of the
        /// same phase, so each phase reaches the general handler for that same phase.
        /// </summary>
        [DelegateRequest(MethodIndex = 430, TargetType = typeof(Db2ReturnCodesDeclaration), Handles = DOWN , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void BeforeChildrenReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => BeforeChildrenStat(node, ctx);
        /// <summary>
        /// DOWNPROP is tied to the after-children hook and forwards to AfterChildrenStat.
        /// </summary>
        [DelegateRequest(MethodIndex = 430, TargetType = typeof(Db2ReturnCodesDeclaration), Handles = DOWNPROP , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void AfterChildrenReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => AfterChildrenStat(node, ctx);
        /// <summary>
        /// UPPROP is tied to EnterNode and forwards to EnterNodeStat.
        /// </summary>
        [DelegateRequest(MethodIndex = 430, TargetType = typeof(Db2ReturnCodesDeclaration), Handles = UPPROP , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void EnterNodeReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => EnterNodeStat(node, ctx);
        /// <summary>
        /// LEAVING is tied to ExitNode and forwards to ExitNodeStat.
        /// </summary>
        [DelegateRequest(MethodIndex = 430, TargetType = typeof(Db2ReturnCodesDeclaration), Handles = LEAVING, TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void ExitNodeReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => ExitNodeStat(node, ctx);
        /// <summary>
        /// The result set declaration forwards to the DataType hooks, not to Stat or Compound. It
        /// is handled as a data type during traversal, so DataType overrides in a derived provider
        /// apply to it as well.
        /// </summary>
        [DelegateRequest(MethodIndex = 431, TargetType = typeof(Db2VariableDeclarationResultSet), Handles = VISIT, TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void VisitVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => VisitDataType(node, ctx);
        /// <summary>
        /// Before-children for the result set declaration forwards to the DataType hook of the same
        /// phase.
        /// </summary>
        [DelegateRequest(MethodIndex = 431, TargetType = typeof(Db2VariableDeclarationResultSet), Handles = DOWN , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void BeforeChildrenVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => BeforeChildrenDataType(node, ctx);
        /// <summary>
        /// After-children forwards to the DataType hook of the same phase.
        /// </summary>
        [DelegateRequest(MethodIndex = 431, TargetType = typeof(Db2VariableDeclarationResultSet), Handles = DOWNPROP , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void AfterChildrenVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => AfterChildrenDataType(node, ctx);
        /// <summary>
        /// EnterNode forwards to EnterNodeDataType.
        /// </summary>
        [DelegateRequest(MethodIndex = 431, TargetType = typeof(Db2VariableDeclarationResultSet), Handles = UPPROP , TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void EnterNodeVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => EnterNodeDataType(node, ctx);
        /// <summary>
        /// ExitNode forwards to ExitNodeDataType.
        /// </summary>
        [DelegateRequest(MethodIndex = 431, TargetType = typeof(Db2VariableDeclarationResultSet), Handles = LEAVING, TargetProvider = typeof(Db2StatementVisitor))]
        protected virtual void ExitNodeVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => ExitNodeDataType(node, ctx);

        /// <summary>
        /// From this index on, TargetProvider is the DDL visitor rather than the statement visitor
        /// used by the entries above. The provider type decides which visitor picks up the hook, so
        /// a DDL node needs the DDL visitor here.
        /// </summary>
        [DelegateRequest(MethodIndex = 515, TargetType = typeof(Db2AlterTableAlterKeyword), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => VisitCompound(node, ctx);
        /// <summary>
        /// Each default passes the node to the Compound hook of the same phase. A derived provider
        /// that overrides one phase keeps the general behaviour for the other four.
        /// </summary>
        [DelegateRequest(MethodIndex = 515, TargetType = typeof(Db2AlterTableAlterKeyword), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// After-children for the alter keyword node keeps the Compound default.
        /// </summary>
        [DelegateRequest(MethodIndex = 515, TargetType = typeof(Db2AlterTableAlterKeyword), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// EnterNode for the alter keyword node keeps the Compound default.
        /// </summary>
        [DelegateRequest(MethodIndex = 515, TargetType = typeof(Db2AlterTableAlterKeyword), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        /// <summary>
        /// ExitNode for the alter keyword node keeps the Compound default.
        /// </summary>
        [DelegateRequest(MethodIndex = 515, TargetType = typeof(Db2AlterTableAlterKeyword), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Nickname column actions are handled as a plain Compound node in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 516, TargetType = typeof(Db2AlterNicknameColumnActions), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 516, TargetType = typeof(Db2AlterNicknameColumnActions), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 516, TargetType = typeof(Db2AlterNicknameColumnActions), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 516, TargetType = typeof(Db2AlterNicknameColumnActions), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 516, TargetType = typeof(Db2AlterNicknameColumnActions), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Required nickname statements are handled as a plain Compound node in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 517, TargetType = typeof(Db2AlterNicknameRequiredStatements), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 517, TargetType = typeof(Db2AlterNicknameRequiredStatements), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 517, TargetType = typeof(Db2AlterNicknameRequiredStatements), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 517, TargetType = typeof(Db2AlterNicknameRequiredStatements), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 517, TargetType = typeof(Db2AlterNicknameRequiredStatements), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Index options are handled as a plain Compound node in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 518, TargetType = typeof(Db2CreateIndexOption), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 518, TargetType = typeof(Db2CreateIndexOption), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 518, TargetType = typeof(Db2CreateIndexOption), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 518, TargetType = typeof(Db2CreateIndexOption), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 518, TargetType = typeof(Db2CreateIndexOption), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A using specification value forwards to the Compound hooks. It gets no specific handling
        /// unless a derived provider overrides these hooks.
        /// </summary>
        [DelegateRequest(MethodIndex = 519, TargetType = typeof(Db2UsingSpecificationValue), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 519, TargetType = typeof(Db2UsingSpecificationValue), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 519, TargetType = typeof(Db2UsingSpecificationValue), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 519, TargetType = typeof(Db2UsingSpecificationValue), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 519, TargetType = typeof(Db2UsingSpecificationValue), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A stogroup element forwards to the Compound hooks in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 520, TargetType = typeof(Db2UsingStogroupElement), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 520, TargetType = typeof(Db2UsingStogroupElement), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 520, TargetType = typeof(Db2UsingStogroupElement), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 520, TargetType = typeof(Db2UsingStogroupElement), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 520, TargetType = typeof(Db2UsingStogroupElement), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A distribution node forwards to the Compound hooks in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 521, TargetType = typeof(Db2Distribution), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitDistribution(Db2Distribution node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 521, TargetType = typeof(Db2Distribution), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenDistribution(Db2Distribution node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 521, TargetType = typeof(Db2Distribution), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenDistribution(Db2Distribution node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 521, TargetType = typeof(Db2Distribution), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeDistribution(Db2Distribution node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 521, TargetType = typeof(Db2Distribution), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeDistribution(Db2Distribution node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The distribution clause option uses the same Compound forwarding, written on single
        /// lines. Layout does not affect registration; only the attribute values do.
        /// </summary>
        [DelegateRequest(MethodIndex = 522, TargetType = typeof(Db2DistributionClauseOption), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 522, TargetType = typeof(Db2DistributionClauseOption), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 522, TargetType = typeof(Db2DistributionClauseOption), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 522, TargetType = typeof(Db2DistributionClauseOption), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 522, TargetType = typeof(Db2DistributionClauseOption), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A distribution clause value forwards to the Compound hooks in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 523, TargetType = typeof(Db2DistributionClauseValue), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 523, TargetType = typeof(Db2DistributionClauseValue), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 523, TargetType = typeof(Db2DistributionClauseValue), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 523, TargetType = typeof(Db2DistributionClauseValue), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 523, TargetType = typeof(Db2DistributionClauseValue), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// An ending clause forwards to the Compound hooks in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 524, TargetType = typeof(Db2EndingClause), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitEndingClause(Db2EndingClause node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 524, TargetType = typeof(Db2EndingClause), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenEndingClause(Db2EndingClause node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 524, TargetType = typeof(Db2EndingClause), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenEndingClause(Db2EndingClause node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 524, TargetType = typeof(Db2EndingClause), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeEndingClause(Db2EndingClause node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 524, TargetType = typeof(Db2EndingClause), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeEndingClause(Db2EndingClause node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// This node's hooks forward to the OrganizeByValue hooks, not straight to the Compound
        /// ones. An override of any OrganizeByValue hook therefore also runs for row-using nodes
        /// unless the matching hook here is overridden too. With no overrides, the call reaches the
        /// Compound handler through one extra hop.
        /// </summary>
        [DelegateRequest(MethodIndex = 525, TargetType = typeof(Db2OrganizeByRowUsing), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => VisitOrganizeByValue(node, ctx);
        /// <summary>
        /// Before-children forwards to BeforeChildrenOrganizeByValue, not BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(MethodIndex = 525, TargetType = typeof(Db2OrganizeByRowUsing), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => BeforeChildrenOrganizeByValue(node, ctx);
        /// <summary>
        /// After-children forwards to AfterChildrenOrganizeByValue.
        /// </summary>
        [DelegateRequest(MethodIndex = 525, TargetType = typeof(Db2OrganizeByRowUsing), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => AfterChildrenOrganizeByValue(node, ctx);
        /// <summary>
        /// EnterNode forwards to EnterNodeOrganizeByValue.
        /// </summary>
        [DelegateRequest(MethodIndex = 525, TargetType = typeof(Db2OrganizeByRowUsing), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => EnterNodeOrganizeByValue(node, ctx);
        /// <summary>
        /// ExitNode forwards to ExitNodeOrganizeByValue.
        /// </summary>
        [DelegateRequest(MethodIndex = 525, TargetType = typeof(Db2OrganizeByRowUsing), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => ExitNodeOrganizeByValue(node, ctx);

        /// <summary>
        /// These are the base hooks that the OrganizeByRowUsing hooks above forward to. A change
        /// here changes behaviour for both node types. Keep the forwarding to Compound unless both
        /// are meant to change together.
        /// </summary>
        [DelegateRequest(MethodIndex = 526, TargetType = typeof(Db2OrganizeByValue), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 526, TargetType = typeof(Db2OrganizeByValue), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 526, TargetType = typeof(Db2OrganizeByValue), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 526, TargetType = typeof(Db2OrganizeByValue), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 526, TargetType = typeof(Db2OrganizeByValue), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A partition property forwards to the Compound hooks in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 527, TargetType = typeof(Db2PartitionProperty), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitPartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 527, TargetType = typeof(Db2PartitionProperty), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenPartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 527, TargetType = typeof(Db2PartitionProperty), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenPartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 527, TargetType = typeof(Db2PartitionProperty), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodePartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 527, TargetType = typeof(Db2PartitionProperty), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodePartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A refreshable table option forwards to the Compound hooks in all five phases.
        /// </summary>
        [DelegateRequest(MethodIndex = 528, TargetType = typeof(Db2RefreshableTableOption), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 528, TargetType = typeof(Db2RefreshableTableOption), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 528, TargetType = typeof(Db2RefreshableTableOption), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 528, TargetType = typeof(Db2RefreshableTableOption), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(MethodIndex = 528, TargetType = typeof(Db2RefreshableTableOption), Handles = LEAVING, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void ExitNodeRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// A typed element forwards to the Compound hooks. Its MethodIndex must stay distinct from
        /// the neighbouring node types so that its hooks are not grouped with theirs.
        /// </summary>
        [DelegateRequest(MethodIndex = 529, TargetType = typeof(Db2TypedElement), Handles = VISIT, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void VisitTypedElement(Db2TypedElement node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(MethodIndex = 529, TargetType = typeof(Db2TypedElement), Handles = DOWN, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void BeforeChildrenTypedElement(Db2TypedElement node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 529, TargetType = typeof(Db2TypedElement), Handles = DOWNPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void AfterChildrenTypedElement(Db2TypedElement node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(MethodIndex = 529, TargetType = typeof(Db2TypedElement), Handles = UPPROP, TargetProvider = typeof(Db2DdlVisitor))]
        protected virtual void EnterNodeTypedElement(Db2TypedElement node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
    }
}
