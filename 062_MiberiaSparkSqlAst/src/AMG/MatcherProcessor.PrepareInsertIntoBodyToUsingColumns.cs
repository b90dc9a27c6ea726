/*
 * Builds matcher objects for Spark SQL syntax-tree nodes, with one method per node kind in this
 * part of the class. Each method casts the incoming compound node to its concrete type and turns
 * each child it reads into a matcher. Required atom children go through PrepareAtomValueMatcher,
 * required compound children through PrepareTypeMatcher, and lists through
 * PrepareCompoundSequenceTypeMatcher. Optional children go through PrepareOptionTypeMatcher, which
 * receives null when the child is absent. The results go to the factory's matching create call,
 * and the same prepare context is passed down every call. Because C# evaluates arguments left to
 * right, children are prepared in the order listed, before the parent matcher is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Spark.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
#pragma warning disable format

/// <summary>
/// The methods are virtual, so a subclass can change how a single node kind is matched and leave
/// the others alone. The cast throws InvalidCastException for a node of another type, so the caller
/// must pick the method that fits the node's runtime type.
/// </summary>
public virtual IMatcher PrepareInsertIntoBodyMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkInsertIntoBody)xP;
// The flag passed to PrepareOptionTypeMatcher is false when the wrapped child is an atom (Table,
// Into) and true when it is a compound (PartitionClause, ByExpr, ReplaceWhereClause, InsertBody).
// Every method here keeps that pairing. For example, a node whose Table has no value passes
// PrepareOptionTypeMatcher(false, null) in the second slot. Arguments are positional, so
// reordering them hands matchers to the wrong factory parameters.
return this.Factory.CreateSparkInsertIntoBodyMatcher(PrepareAtomValueMatcher(xxP.OverwriteInto, ctxt), PrepareOptionTypeMatcher(false,  xxP.Table.HasValue ? PrepareAtomValueMatcher(xxP.Table.Value, ctxt) : null), PrepareOptionTypeMatcher(false,  xxP.Into.HasValue ? PrepareAtomValueMatcher(xxP.Into.Value, ctxt) : null), PrepareTypeMatcher(xxP.InsertionTarget, ctxt), PrepareOptionTypeMatcher(true,  xxP.PartitionClause.HasValue ? PrepareTypeMatcher(xxP.PartitionClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.ByExpr.HasValue ? PrepareTypeMatcher(xxP.ByExpr.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.ReplaceWhereClause.HasValue ? PrepareTypeMatcher(xxP.ReplaceWhereClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.InsertBody.HasValue ? PrepareTypeMatcher(xxP.InsertBody.Value, ctxt) : null));}

public virtual IMatcher PrepareInsertStatementBodyMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkInsertStatementBody)xP;
// Both table names are required compound children, prepared target first and then source.
return this.Factory.CreateSparkInsertStatementBodyMatcher(PrepareTypeMatcher(xxP.NameTargetTable, ctxt), PrepareTypeMatcher(xxP.NameSourceTable, ctxt));}

public virtual IMatcher PrepareReplaceWhereClauseMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkReplaceWhereClause)xP;
// Wraps exactly one child matcher, for the where clause.
return this.Factory.CreateSparkReplaceWhereClauseMatcher(PrepareTypeMatcher(xxP.WhereClause, ctxt));}

public virtual IMatcher PrepareMergeInsertSpecificationMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkMergeInsertSpecification)xP;
// The factory call takes no arguments, so the matcher depends on the node type alone and nothing
// beneath this node is prepared.
return this.Factory.CreateSparkMergeInsertSpecificationMatcher();}

public virtual IMatcher PrepareMergeUpdateSpecificationMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkMergeUpdateSpecification)xP;
// Pointer is an optional atom (flag false). SetClauseList is handed whole to
// PrepareCompoundSequenceTypeMatcher rather than prepared item by item here.
return this.Factory.CreateSparkMergeUpdateSpecificationMatcher(PrepareOptionTypeMatcher(false,  xxP.Pointer.HasValue ? PrepareAtomValueMatcher(xxP.Pointer.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xxP.SetClauseList, ctxt));}

public virtual IMatcher PrepareSelectExceptClauseMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkSelectExceptClause)xP;
return this.Factory.CreateSparkSelectExceptClauseMatcher(PrepareTypeMatcher(xxP.ExpressionList, ctxt));}

public virtual IMatcher PrepareFromInSchemaMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkFromInSchema)xP;
// The FROM-or-IN keyword is kept as an atom matcher, so the keyword value itself takes part in
// matching alongside the name.
return this.Factory.CreateSparkFromInSchemaMatcher(PrepareAtomValueMatcher(xxP.FromOrInKeyword, ctxt), PrepareTypeMatcher(xxP.Name, ctxt));}

public virtual IMatcher PrepareLikeSqlNameOrRegexMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkLikeSqlNameOrRegex)xP;
// Name is a two-way choice. The kind is passed as an int together with a matcher for the active
// alternative only. Any kind other than Value1 takes the Value2 branch. For example, with Kind
// equal to Value1 the call receives (int)ChoiceKind.Value1 and PrepareTypeMatcher(Name.Value1).
return this.Factory.CreateSparkLikeSqlNameOrRegexMatcher(PrepareOptionTypeMatcher(false,  xxP.Like.HasValue ? PrepareAtomValueMatcher(xxP.Like.Value, ctxt) : null), PrepareChoiceTypeMatcher((int)xxP.Name.Kind, xxP.Name.Kind == Zenletia.Common.AST.ChoiceKind.Value1 ? PrepareTypeMatcher(xxP.Name.Value1, ctxt) : 
	PrepareTypeMatcher(xxP.Name.Value2, ctxt)));}

public virtual IMatcher PrepareShowFunctionsMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkShowFunctions)xP;
// All three children are optional and checked separately, so a node with none of them still yields
// a matcher with three option slots, each built from null.
return this.Factory.CreateSparkShowFunctionsMatcher(PrepareOptionTypeMatcher(false,  xxP.FunctionKind.HasValue ? PrepareAtomValueMatcher(xxP.FunctionKind.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.FromInSchema.HasValue ? PrepareTypeMatcher(xxP.FromInSchema.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.SqlNameOrRegex.HasValue ? PrepareTypeMatcher(xxP.SqlNameOrRegex.Value, ctxt) : null));}

public virtual IMatcher PrepareShowTablesViewsMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkShowTablesViews)xP;
// Unlike the function listing, the leading TablesView atom is required here. It is followed by the
// same two optional compound children.
return this.Factory.CreateSparkShowTablesViewsMatcher(PrepareAtomValueMatcher(xxP.TablesView, ctxt), PrepareOptionTypeMatcher(true,  xxP.FromInSchema.HasValue ? PrepareTypeMatcher(xxP.FromInSchema.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.SqlNameOrRegex.HasValue ? PrepareTypeMatcher(xxP.SqlNameOrRegex.Value, ctxt) : null));}

public virtual IMatcher PrepareAsColumnNameTypesMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkAsColumnNameTypes)xP;
// The column list is prepared as one sequence matcher.
return this.Factory.CreateSparkAsColumnNameTypesMatcher(PrepareCompoundSequenceTypeMatcher(xxP.Columns, ctxt));}

public virtual IMatcher PrepareCommentMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkComment)xP;
return this.Factory.CreateSparkCommentMatcher(PrepareTypeMatcher(xxP.Literal, ctxt));}

public virtual IMatcher PrepareConcatStatMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkConcatStat)xP;
// Only the Concat atom is read from this node.
return this.Factory.CreateSparkConcatStatMatcher(PrepareAtomValueMatcher(xxP.Concat, ctxt));}

public virtual IMatcher PrepareDatabasePropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkDatabaseProperties)xP;
return this.Factory.CreateSparkDatabasePropertiesMatcher(PrepareTypeMatcher(xxP.ArgumentList, ctxt));}

public virtual IMatcher PrepareDeleteStatementMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkDeleteStatement)xP;
// Every child of a delete statement is optional. They are prepared in the order FromClause, Where,
// Using, Concat, and that order must match the factory's parameters.
return this.Factory.CreateSparkDeleteStatementMatcher(PrepareOptionTypeMatcher(true,  xxP.FromClause.HasValue ? PrepareTypeMatcher(xxP.FromClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.Where.HasValue ? PrepareTypeMatcher(xxP.Where.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.Using.HasValue ? PrepareTypeMatcher(xxP.Using.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.Concat.HasValue ? PrepareTypeMatcher(xxP.Concat.Value, ctxt) : null));}

public virtual IMatcher PrepareLateralViewMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkLateralView)xP;
// Expr is required, TableAlias is optional, and Columns is a sequence, possibly of any length.
return this.Factory.CreateSparkLateralViewMatcher(PrepareTypeMatcher(xxP.Expr, ctxt), PrepareOptionTypeMatcher(true,  xxP.TableAlias.HasValue ? PrepareTypeMatcher(xxP.TableAlias.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xxP.Columns, ctxt));}

public virtual IMatcher PrepareLocalVariableSetMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkLocalVariableSet)xP;
return this.Factory.CreateSparkLocalVariableSetMatcher(PrepareTypeMatcher(xxP.VariableName, ctxt), PrepareTypeMatcher(xxP.Expression, ctxt));}

public virtual IMatcher PrepareLocalVariableSetParenMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkLocalVariableSetParen)xP;
// The four parenthesis atoms are separate optionals, each passed on as found. The variable names
// are required and the expressions form a sequence.
return this.Factory.CreateSparkLocalVariableSetParenMatcher(PrepareOptionTypeMatcher(false,  xxP.Lpar.HasValue ? PrepareAtomValueMatcher(xxP.Lpar.Value, ctxt) : null), PrepareTypeMatcher(xxP.VariablesNames, ctxt), PrepareOptionTypeMatcher(false,  xxP.Rpar.HasValue ? PrepareAtomValueMatcher(xxP.Rpar.Value, ctxt) : null), PrepareOptionTypeMatcher(false,  xxP.Lpar2.HasValue ? PrepareAtomValueMatcher(xxP.Lpar2.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xxP.VariablesExpre, ctxt), PrepareOptionTypeMatcher(false,  xxP.Rpar2.HasValue ? PrepareAtomValueMatcher(xxP.Rpar2.Value, ctxt) : null));}

public virtual IMatcher PrepareMaskClauseMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkMaskClause)xP;
// Literal is required. The using-columns clause is optional and, when present, is prepared by
// PrepareTypeMatcher.
return this.Factory.CreateSparkMaskClauseMatcher(PrepareTypeMatcher(xxP.Literal, ctxt), PrepareOptionTypeMatcher(true,  xxP.SparkUsingColumns.HasValue ? PrepareTypeMatcher(xxP.SparkUsingColumns.Value, ctxt) : null));}

public virtual IMatcher PrepareNameMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkName)xP;
// A name matches through its single identifier atom.
return this.Factory.CreateSparkNameMatcher(PrepareAtomValueMatcher(xxP.Ident, ctxt));}

public virtual IMatcher PrepareOptimizeMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkOptimize)xP;
// TableName is required. The where and z-order parts are optional compounds.
return this.Factory.CreateSparkOptimizeMatcher(PrepareTypeMatcher(xxP.TableName, ctxt), PrepareOptionTypeMatcher(true,  xxP.WhereClause.HasValue ? PrepareTypeMatcher(xxP.WhereClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.ZOrder.HasValue ? PrepareTypeMatcher(xxP.ZOrder.Value, ctxt) : null));}

public virtual IMatcher PrepareOptionsMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkOptions)xP;
return this.Factory.CreateSparkOptionsMatcher(PrepareCompoundSequenceTypeMatcher(xxP.OptionsList, ctxt));}

public virtual IMatcher PrepareParameterDeclarationValueMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkParameterDeclarationValue)xP;
// Only ColumnType is required. Mode, name and default clause each become an option matcher, built
// from null when absent.
return this.Factory.CreateSparkParameterDeclarationValueMatcher(PrepareOptionTypeMatcher(true,  xxP.ParameterMode.HasValue ? PrepareTypeMatcher(xxP.ParameterMode.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.Name.HasValue ? PrepareTypeMatcher(xxP.Name.Value, ctxt) : null), PrepareTypeMatcher(xxP.ColumnType, ctxt), PrepareOptionTypeMatcher(true,  xxP.DefaultClause.HasValue ? PrepareTypeMatcher(xxP.DefaultClause.Value, ctxt) : null));}

public virtual IMatcher PreparePartitionLocationMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkPartitionLocation)xP;
return this.Factory.CreateSparkPartitionLocationMatcher(PrepareTypeMatcher(xxP.PartitionClause, ctxt), PrepareOptionTypeMatcher(true,  xxP.Location.HasValue ? PrepareTypeMatcher(xxP.Location.Value, ctxt) : null));}

public virtual IMatcher PreparePositionIdentifierAfterMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkPositionIdentifierAfter)xP;
// The node's only child is optional, so an empty node still produces a matcher holding one option
// slot.
return this.Factory.CreateSparkPositionIdentifierAfterMatcher(PrepareOptionTypeMatcher(true,  xxP.Identifier.HasValue ? PrepareTypeMatcher(xxP.Identifier.Value, ctxt) : null));}

public virtual IMatcher PreparePositionIdentifierFirstMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkPositionIdentifierFirst)xP;
// Like the merge insert specification, this builds a matcher from the node type alone, with no
// child matchers.
return this.Factory.CreateSparkPositionIdentifierFirstMatcher();}

public virtual IMatcher PrepareQueryParameterMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkQueryParameter)xP;
// The literal is matched as an atom value here, whereas the two name variants that follow wrap a
// compound name.
return this.Factory.CreateSparkQueryParameterMatcher(PrepareAtomValueMatcher(xxP.Literal, ctxt));}

public virtual IMatcher PrepareQueryParameterNameMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkQueryParameterName)xP;
return this.Factory.CreateSparkQueryParameterNameMatcher(PrepareTypeMatcher(xxP.Name, ctxt));}

public virtual IMatcher PrepareQueryParameterNameExprMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkQueryParameterNameExpr)xP;
return this.Factory.CreateSparkQueryParameterNameExprMatcher(PrepareTypeMatcher(xxP.Name, ctxt));}

public virtual IMatcher PrepareRefreshMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkRefresh)xP;
// The TABLE keyword is an optional atom, while the refreshed name is always present.
return this.Factory.CreateSparkRefreshMatcher(PrepareOptionTypeMatcher(false,  xxP.Table.HasValue ? PrepareAtomValueMatcher(xxP.Table.Value, ctxt) : null), PrepareTypeMatcher(xxP.Name, ctxt));}

public virtual IMatcher PrepareRowFilterMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkRowFilter)xP;
// No children are prepared, so every node of this type yields an equivalent argument-free matcher.
return this.Factory.CreateSparkRowFilterMatcher();}

public virtual IMatcher PrepareRowFilterStatementMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkRowFilterStatement)xP;
// RowFilter and FunctionName are required compounds, and ColumnName is a sequence.
return this.Factory.CreateSparkRowFilterStatementMatcher(PrepareTypeMatcher(xxP.RowFilter, ctxt), PrepareTypeMatcher(xxP.FunctionName, ctxt), PrepareCompoundSequenceTypeMatcher(xxP.ColumnName, ctxt));}

public virtual IMatcher PrepareSetStatementMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkSetStatement)xP;
// The statement's Value is a sequence, prepared as one matcher.
return this.Factory.CreateSparkSetStatementMatcher(PrepareCompoundSequenceTypeMatcher(xxP.Value, ctxt));}

public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkStat)xP;
// The trailing semicolon is an optional atom, so a statement with and without it yields matchers
// that differ only in that slot.
return this.Factory.CreateSparkStatMatcher(PrepareTypeMatcher(xxP.Stat, ctxt), PrepareOptionTypeMatcher(false,  xxP.Semicolon.HasValue ? PrepareAtomValueMatcher(xxP.Semicolon.Value, ctxt) : null));}

public virtual IMatcher PrepareTransformFunctionExprMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkTransformFunctionExpr)xP;
// Seven arguments in fixed order. UsingCommand is the only required child after the argument list,
// sitting between the optional writer-side and reader-side pairs.
return this.Factory.CreateSparkTransformFunctionExprMatcher(PrepareTypeMatcher(xxP.Name, ctxt), PrepareTypeMatcher(xxP.ArgumentList, ctxt), PrepareOptionTypeMatcher(true,  xxP.FirstRowFormat.HasValue ? PrepareTypeMatcher(xxP.FirstRowFormat.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.RecordWriter.HasValue ? PrepareTypeMatcher(xxP.RecordWriter.Value, ctxt) : null), PrepareTypeMatcher(xxP.UsingCommand, ctxt), PrepareOptionTypeMatcher(true,  xxP.SecondRowFormat.HasValue ? PrepareTypeMatcher(xxP.SecondRowFormat.Value, ctxt) : null), PrepareOptionTypeMatcher(true,  xxP.RecordReader.HasValue ? PrepareTypeMatcher(xxP.RecordReader.Value, ctxt) : null));}

public virtual IMatcher PrepareUsingMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkUsing)xP;
// A data source is the single required child.
return this.Factory.CreateSparkUsingMatcher(PrepareTypeMatcher(xxP.DataSource, ctxt));}

public virtual IMatcher PrepareUsingColumnsMatcher(ICompound xP, IPrepareContext ctxt) {
var xxP = (SparkUsingColumns)xP;
// The column names form a sequence, prepared by PrepareCompoundSequenceTypeMatcher with the same
// context.
return this.Factory.CreateSparkUsingColumnsMatcher(PrepareCompoundSequenceTypeMatcher(xxP.ColumnNames, ctxt));}

#pragma warning restore format
}
