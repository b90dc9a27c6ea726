#pragma warning disable 109
namespace Miberia.DB2.Sql.Ast.AMG
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Tools.Matching;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Base class with methods to build an object of IMatcher type
  /// </summary>
  /// <remarks>
  /// IMatcher is interface type for <c>ASTMatcher</c> objects.<br/>
  /// IMatchers are objects that verify if a tree or subtree corresponds to a 
  /// specified pattern or not.
  /// </remarks>
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    
    /// <summary>
    /// Builds a matcher for Db2ForStringSubtypeDataTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2ForStringSubtypeData</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareForStringSubtypeDataMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2ForStringSubtypeData) xP;
      // The cast throws InvalidCastException when xP is some other node type, and this holds for
      // every method here. A null xP passes the cast, and the member access that follows then
      // throws NullReferenceException. Factory is a public field that is assigned outside this
      // class, and it must be set before any Prepare call.
      return Factory.CreateDb2ForStringSubtypeDataMatcher(
        PrepareAtomValueMatcher(xPschema.StringSubtype, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2HierarchyTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2Hierarchy</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareHierarchyMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2Hierarchy) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2HierarchyMatcher(
        PrepareTypeMatcher(xPschema.HierarchyName, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2MaintainedByTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2MaintainedBy</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareMaintainedByMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2MaintainedBy) xP;
      // Keyword is a single token, so it is matched with the atom matcher.
      return Factory.CreateDb2MaintainedByMatcher(
        PrepareAtomValueMatcher(xPschema.Keyword, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2MaterializedQueryDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2MaterializedQueryDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareMaterializedQueryDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2MaterializedQueryDefinition) xP;
      // Both children are required compounds, passed in factory order.
      return Factory.CreateDb2MaterializedQueryDefinitionMatcher(
        PrepareTypeMatcher(xPschema.AsSubquery, ctxt),
        PrepareTypeMatcher(xPschema.RefreshableTable, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2OfTypeNameTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2OfTypeName</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareOfTypeNameMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2OfTypeName) xP;
      return Factory.CreateDb2OfTypeNameMatcher(
        PrepareTypeMatcher(xPschema.UserDefinedTypeName, ctxt),
        PrepareOptionTypeMatcher(true, xPschema.TypedTableOption.HasValue ? 
          PrepareTypeMatcher(xPschema.TypedTableOption.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2OIDColumnDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2OIDColumnDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareOIDColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2OIDColumnDefinition) xP;
      return Factory.CreateDb2OIDColumnDefinitionMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Lpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Lpar.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.ColumnName, ctxt),
        PrepareOptionTypeMatcher(false, xPschema.UNCHECKED.HasValue ? 
          PrepareAtomValueMatcher(xPschema.UNCHECKED.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Rpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Rpar.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2PeriodDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2PeriodDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PreparePeriodDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2PeriodDefinition) xP;
      // TimeDefinition is a token (atom matcher), and BeginEndColumnNames is a compound (type
      // matcher).
      return Factory.CreateDb2PeriodDefinitionMatcher(
        PrepareAtomValueMatcher(xPschema.TimeDefinition, ctxt),
        PrepareTypeMatcher(xPschema.BeginEndColumnNames, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RefreshableTableTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RefreshableTable</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRefreshableTableMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RefreshableTable) xP;
      // Options is a list of child nodes, so it goes through PrepareCompoundSequenceTypeMatcher
      // rather than PrepareTypeMatcher.
      return Factory.CreateDb2RefreshableTableMatcher(
        PrepareCompoundSequenceTypeMatcher(xPschema.Options, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RefreshableTableMaintainedByTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RefreshableTableMaintainedBy</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRefreshableTableMaintainedByMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RefreshableTableMaintainedBy) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2RefreshableTableMaintainedByMatcher(
        PrepareTypeMatcher(xPschema.MaintainedBy, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RefreshableTableOptimizationTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RefreshableTableOptimization</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRefreshableTableOptimizationMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RefreshableTableOptimization) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2RefreshableTableOptimizationMatcher(
        PrepareTypeMatcher(xPschema.Optimization, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RefreshDeferredImmediateTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RefreshDeferredImmediate</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRefreshDeferredImmediateMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RefreshDeferredImmediate) xP;
      // Keyword is a single token, so it is matched with the atom matcher.
      return Factory.CreateDb2RefreshDeferredImmediateMatcher(
        PrepareAtomValueMatcher(xPschema.Keyword, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2StagingTableDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2StagingTableDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareStagingTableDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2StagingTableDefinition) xP;
      // ColumnNameList is an optional compound (true), and TableName2 is required.
      return Factory.CreateDb2StagingTableDefinitionMatcher(
        PrepareOptionTypeMatcher(true, xPschema.ColumnNameList.HasValue ? 
          PrepareTypeMatcher(xPschema.ColumnNameList.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.TableName2, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2SummaryTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2Summary</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareSummaryMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2Summary) xP;
      // xPschema is never read, because the node has no children to match. The cast still runs, so
      // a node of the wrong type throws here instead of producing a childless matcher.
      return Factory.CreateDb2SummaryMatcher();
    }

    /// <summary>
    /// Builds a matcher for Db2TypedElementConstraintTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2TypedElementConstraint</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareTypedElementConstraintMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2TypedElementConstraint) xP;
      // Lpar and Rpar are optional tokens (false) placed around the required Constraint, in
      // factory order.
      return Factory.CreateDb2TypedElementConstraintMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Lpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Lpar.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.Constraint, ctxt),
        PrepareOptionTypeMatcher(false, xPschema.Rpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Rpar.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2UnderClauseTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2UnderClause</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareUnderClauseMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2UnderClause) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2UnderClauseMatcher(
        PrepareTypeMatcher(xPschema.SupertableName, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2WithOptionsTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2WithOptions</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareWithOptionsMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2WithOptions) xP;
      // The arguments mix three kinds of children: optional parenthesis tokens (flag false), a
      // required ColumnName, and the ColumnOptions list as a sequence matcher. Their order must
      // stay as Lpar, ColumnName, ColumnOptions, Rpar to match the factory's parameters.
      return Factory.CreateDb2WithOptionsMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Lpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Lpar.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.ColumnName, ctxt),
        PrepareCompoundSequenceTypeMatcher(xPschema.ColumnOptions, ctxt),
        PrepareOptionTypeMatcher(false, xPschema.Rpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Rpar.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2WithReplaceTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2WithReplace</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareWithReplaceMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2WithReplace) xP;
      // Same as the other childless nodes. The cast only enforces the node type, and the factory
      // call takes no sub-matchers.
      return Factory.CreateDb2WithReplaceMatcher();
    }

    /// <summary>
    /// Builds a matcher for CreateDistinctTypeStartTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2CreateDistinctTypeStart</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareCreateDistinctTypeStartMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2CreateDistinctTypeStart) xP;
      // StartOptions is a child list and uses the sequence matcher. Type is a token and uses the
      // atom matcher. The order follows the factory's parameters.
      return Factory.CreateDb2CreateDistinctTypeStartMatcher(
        PrepareCompoundSequenceTypeMatcher(xPschema.StartOptions, ctxt),
        PrepareAtomValueMatcher(xPschema.Type, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2WithComparisonsOptionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2WithComparisonsOption</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareWithComparisonsOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2WithComparisonsOption) xP;
      // Childless node. The cast enforces the type, and the factory builds a matcher with no
      // arguments.
      return Factory.CreateDb2WithComparisonsOptionMatcher();
    }

    /// <summary>
    /// Builds a matcher for Db2ColumnOptionReadOnlyTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2ColumnOptionReadOnly</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareColumnOptionReadOnlyMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2ColumnOptionReadOnly) xP;
      // Childless node. Only the type is checked before the factory builds a matcher with no
      // arguments.
      return Factory.CreateDb2ColumnOptionReadOnlyMatcher();
    }

    /// <summary>
    /// Builds a matcher for Db2OfTypeViewDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2OfTypeViewDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareOfTypeViewDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2OfTypeViewDefinition) xP;
      // Both children are required compounds, passed in factory order.
      return Factory.CreateDb2OfTypeViewDefinitionMatcher(
        PrepareTypeMatcher(xPschema.TypeName, ctxt),
        PrepareTypeMatcher(xPschema.ViewDefinition, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RootViewDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RootViewDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRootViewDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RootViewDefinition) xP;
      // Five children, in factory order. Lpar, Comma and Rpar are optional tokens and pass false.
      // Db2WithOptions is an optional compound and passes true. OIDColumnDefinition is required.
      // Comma is matched on its own, so its presence is not tied to Db2WithOptions.
      return Factory.CreateDb2RootViewDefinitionMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Lpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Lpar.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.OIDColumnDefinition, ctxt),
        PrepareOptionTypeMatcher(false, xPschema.Comma.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Comma.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.Db2WithOptions.HasValue ? 
          PrepareTypeMatcher(xPschema.Db2WithOptions.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Rpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Rpar.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2SubViewDefinitionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2SubViewDefinition</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareSubViewDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2SubViewDefinition) xP;
      // UnderClause is required and comes first. Db2WithOptions is the only optional compound
      // (flag true). Lpar, Rpar and EXTEND are optional tokens (flag false), each matched on its
      // own.
      return Factory.CreateDb2SubViewDefinitionMatcher(
        PrepareTypeMatcher(xPschema.UnderClause, ctxt),
        PrepareOptionTypeMatcher(false, xPschema.Lpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Lpar.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.Db2WithOptions.HasValue ? 
          PrepareTypeMatcher(xPschema.Db2WithOptions.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Rpar.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Rpar.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.EXTEND.HasValue ? 
          PrepareAtomValueMatcher(xPschema.EXTEND.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2WithRowMovementTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2WithRowMovement</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareWithRowMovementMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2WithRowMovement) xP;
      // No is the only child and is optional (false).
      return Factory.CreateDb2WithRowMovementMatcher(
        PrepareOptionTypeMatcher(false, xPschema.No.HasValue ? 
          PrepareAtomValueMatcher(xPschema.No.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2AnchoredDataTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2AnchoredDataType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareAnchoredDataTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2AnchoredDataType) xP;
      // Five optional keyword tokens come before the required Name, all with flag false. Each is
      // tested on its own, so any combination of present and absent tokens is built into the
      // matcher as the tree holds it.
      return Factory.CreateDb2AnchoredDataTypeMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Data.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Data.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Type.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Type.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.To.HasValue ? 
          PrepareAtomValueMatcher(xPschema.To.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Row.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Row.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Of.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Of.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.Name, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2ArrayDataTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2ArrayDataType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareArrayDataTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2ArrayDataType) xP;
      // DataType is required. Expr and DataType2 are optional compounds and pass true, and a
      // missing one is passed as null.
      return Factory.CreateDb2ArrayDataTypeMatcher(
        PrepareTypeMatcher(xPschema.DataType, ctxt),
        PrepareOptionTypeMatcher(true, xPschema.Expr.HasValue ? 
          PrepareTypeMatcher(xPschema.Expr.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.DataType2.HasValue ? 
          PrepareTypeMatcher(xPschema.DataType2.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2DistinctDataTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2DistinctDataType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareDistinctDataTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2DistinctDataType) xP;
      // SourceDataType is required. Not, Null and Check are separate optional tokens (false), and
      // CheckCondition is an optional compound (true). Check and CheckCondition are wrapped
      // independently of each other.
      return Factory.CreateDb2DistinctDataTypeMatcher(
        PrepareTypeMatcher(xPschema.SourceDataType, ctxt),
        PrepareOptionTypeMatcher(false, xPschema.Not.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Not.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Null.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Null.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Check.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Check.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.CheckCondition.HasValue ? 
          PrepareTypeMatcher(xPschema.CheckCondition.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2GraphicTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2GraphicType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareGraphicTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2GraphicType) xP;
      // Both children are optional compounds and pass true. A node with neither child still gets a
      // matcher, built from two null-backed option matchers.
      return Factory.CreateDb2GraphicTypeMatcher(
        PrepareOptionTypeMatcher(true, xPschema.Size.HasValue ? 
          PrepareTypeMatcher(xPschema.Size.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.CcsiClause.HasValue ? 
          PrepareTypeMatcher(xPschema.CcsiClause.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2LengthUnitTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2LengthUnit</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareLengthUnitMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2LengthUnit) xP;
      // Keyword is a single token, so it is matched with the atom matcher.
      return Factory.CreateDb2LengthUnitMatcher(
        PrepareAtomValueMatcher(xPschema.Keyword, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2LongDataTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2LongDataType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareLongDataTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2LongDataType) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2LongDataTypeMatcher(
        PrepareTypeMatcher(xPschema.DataType, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2ParenthesizedTypedColumnListTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2ParenthesizedTypedColumnList</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareParenthesizedTypedColumnListMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2ParenthesizedTypedColumnList) xP;
      // Columns is a child list and uses the sequence matcher.
      return Factory.CreateDb2ParenthesizedTypedColumnListMatcher(
        PrepareCompoundSequenceTypeMatcher(xPschema.Columns, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RefTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RefType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRefTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RefType) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2RefTypeMatcher(
        PrepareTypeMatcher(xPschema.TypeName, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2RowDataTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2RowDataType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareRowDataTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2RowDataType) xP;
      // The choice matcher gets the alternative's index as an int, taken from RowType.Kind, plus a
      // matcher for that alternative only. Case1 selects Value1. Every other Kind value falls
      // through to Value2, so a third SwitchKind member would be matched as Value2 while still
      // passing its own index. The unselected Value is never read, so it need not be populated.
      return Factory.CreateDb2RowDataTypeMatcher(
        PrepareChoiceTypeMatcher((int) xPschema.RowType.Kind, 
          xPschema.RowType.Kind == ChoiceKind.Value1 ? 
            PrepareTypeMatcher(xPschema.RowType.Value1, ctxt) : 
            PrepareTypeMatcher(xPschema.RowType.Value2, ctxt)));
    }

    /// <summary>
    /// Builds a matcher for Db2SecurityLabelTypeTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2SecurityLabelType</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareSecurityLabelTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2SecurityLabelType) xP;
      // Both children are optional tokens and pass false. SYSPROC and Dot are wrapped separately,
      // so one may be present without the other.
      return Factory.CreateDb2SecurityLabelTypeMatcher(
        PrepareOptionTypeMatcher(false, xPschema.SYSPROC.HasValue ? 
          PrepareAtomValueMatcher(xPschema.SYSPROC.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, xPschema.Dot.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Dot.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2TableTypeAnchoredTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2TableTypeAnchored</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareTableTypeAnchoredMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2TableTypeAnchored) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2TableTypeAnchoredMatcher(
        PrepareTypeMatcher(xPschema.AnchoredType, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2TableTypeElementOfTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2TableTypeElementOf</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareTableTypeElementOfMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2TableTypeElementOf) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2TableTypeElementOfMatcher(
        PrepareTypeMatcher(xPschema.ElementOf, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2TableTypeNameTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2TableTypeName</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareTableTypeNameMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2TableTypeName) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2TableTypeNameMatcher(
        PrepareTypeMatcher(xPschema.Name, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2TypeDeclarationTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2TypeDeclaration</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareTypeDeclarationMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2TypeDeclaration) xP;
      // Both children are required compounds, passed in factory order.
      return Factory.CreateDb2TypeDeclarationMatcher(
        PrepareTypeMatcher(xPschema.TypeName, ctxt),
        PrepareTypeMatcher(xPschema.DataType, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2AllArgumentTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2AllArgument</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareAllArgumentMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2AllArgument) xP;
      // Childless node. Only the type is checked before the factory builds a matcher with no
      // arguments.
      return Factory.CreateDb2AllArgumentMatcher();
    }

    /// <summary>
    /// Builds a matcher for Db2AnalyzeTableFactorTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2AnalyzeTableFactor</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareAnalyzeTableFactorMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2AnalyzeTableFactor) xP;
      // Name and StringValue are compounds, and Options is a list and uses the sequence matcher.
      // Keep the argument order aligned with the factory's parameters.
      return Factory.CreateDb2AnalyzeTableFactorMatcher(
        PrepareTypeMatcher(xPschema.Name, ctxt),
        PrepareTypeMatcher(xPschema.StringValue, ctxt),
        PrepareCompoundSequenceTypeMatcher(xPschema.Options, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2AsCorrelationNameTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2AsCorrelationName</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareAsCorrelationNameMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2AsCorrelationName) xP;
      // Aas is an optional token (false). CorrelationName and ColumnNameList are optional
      // compounds (true). A node with all three absent still gets a matcher.
      return Factory.CreateDb2AsCorrelationNameMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Aas.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Aas.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.CorrelationName.HasValue ? 
          PrepareTypeMatcher(xPschema.CorrelationName.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, xPschema.ColumnNameList.HasValue ? 
          PrepareTypeMatcher(xPschema.ColumnNameList.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2AtomicOptionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2AtomicOption</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareAtomicOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2AtomicOption) xP;
      // Not is the only child and is optional (false). The matcher is built the same way whether
      // Not is present or absent.
      return Factory.CreateDb2AtomicOptionMatcher(
        PrepareOptionTypeMatcher(false, xPschema.Not.HasValue ? 
          PrepareAtomValueMatcher(xPschema.Not.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds a matcher for Db2BoolStyleOptionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2BoolStyleOption</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareBoolStyleOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2BoolStyleOption) xP;
      // Keyword is a token (atom matcher), and Name is a compound (type matcher).
      return Factory.CreateDb2BoolStyleOptionMatcher(
        PrepareAtomValueMatcher(xPschema.Keyword, ctxt),
        PrepareTypeMatcher(xPschema.Name, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2BuildMissingIndexesTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2BuildMissingIndexes</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareBuildMissingIndexesMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2BuildMissingIndexes) xP;
      // Childless node. Only the type is checked before the factory builds a matcher with no
      // arguments.
      return Factory.CreateDb2BuildMissingIndexesMatcher();
    }

    /// <summary>
    /// Builds a matcher for Db2ByRefTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2ByRef</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareByRefMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2ByRef) xP;
      // Childless node. Only the type is checked before the factory builds a matcher with no
      // arguments.
      return Factory.CreateDb2ByRefMatcher();
    }

    /// <summary>
    /// Builds a matcher for Db2CardinalityClauseTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2CardinalityClause</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareCardinalityClauseMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2CardinalityClause) xP;
      // MULTIPLIER is an optional token (false), and NumericConstant is required.
      return Factory.CreateDb2CardinalityClauseMatcher(
        PrepareOptionTypeMatcher(false, xPschema.MULTIPLIER.HasValue ? 
          PrepareAtomValueMatcher(xPschema.MULTIPLIER.Value, ctxt) : null),
        PrepareTypeMatcher(xPschema.NumericConstant, ctxt));
    }

    /// <summary>
    /// Builds a matcher for Db2CardinalityOptionTree
    /// </summary>
    /// <param name="xP">a <c>ICompound</c> object instance must be a <c>Db2CardinalityOption</c></param>
    /// <param name="ctxt">the context of the parent tree to be used when needed</param>
    /// <returns> a Matcher for the "<c>xP</c>" Tree</returns>
    public virtual IMatcher PrepareCardinalityOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      var xPschema = (Db2CardinalityOption) xP;
      // The single required compound child is matched with the type matcher.
      return Factory.CreateDb2CardinalityOptionMatcher(
        PrepareTypeMatcher(xPschema.Literal, ctxt));
    }
  }
}
#pragma warning restore 109
