/*
 * Builds a matcher object for each kind of T-SQL syntax-tree node, with one overridable method per
 * node kind, so a subclass can change how any single kind is matched. Each method casts the
 * incoming ICompound to its concrete node type and builds one child matcher per field, in the
 * node's field order. It then passes those child matchers to Factory to create the node's matcher.
 * Recursion over the tree goes through the inherited helpers: PrepareTypeMatcher for nested nodes,
 * PrepareAtomValueMatcher for tokens, PrepareCompoundSequenceTypeMatcher for lists,
 * PrepareOptionTypeMatcher for optional fields and PrepareChoiceTypeMatcher for two-way choices,
 * with the same ctxt passed down to each.
 */
#nullable disable
namespace Miberia.Transact.Sql.Ast.AMG;

using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
  /// <summary>
  /// The cast throws InvalidCastException if xP is a different node type, and a null xP passes the
  /// cast but fails on the first field read. A missing optional field is passed as
  /// PrepareOptionTypeMatcher with a null inner matcher, so the factory still gets a slot for it.
  /// In every call in this file the flag is true exactly when the inner matcher comes from
  /// PrepareTypeMatcher (here Expr) and false when it comes from PrepareAtomValueMatcher (here
  /// Operator).
  /// </summary>
  public virtual IMatcher PrepareSetLocalVariableStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSetLocalVariableStatement)xP;
    return Factory.CreateTSqlSetLocalVariableStatementMatcher(PrepareTypeMatcher(p.VariableName, ctxt), PrepareOptionTypeMatcher(false, p.Operator.HasValue ? PrepareAtomValueMatcher(p.Operator.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.Expr.HasValue ? PrepareTypeMatcher(p.Expr.Value, ctxt) : null));
  }

  /// <summary>
  /// Value is a list, so all its elements become one sequence matcher rather than one matcher per
  /// element, and Argument is a single required nested node.
  /// </summary>
  public virtual IMatcher PrepareSetStatisticsStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSetStatisticsStatement)xP;
    return Factory.CreateTSqlSetStatisticsStatementMatcher(PrepareCompoundSequenceTypeMatcher(p.Value, ctxt), PrepareTypeMatcher(p.Argument, ctxt));
  }

  /// <summary>
  /// All three fields are optional: UserName is a nested node (flag true), while With and Noreset
  /// are tokens (flag false). A statement holding only a user name gives one filled option matcher
  /// followed by two empty ones.
  /// </summary>
  public virtual IMatcher PrepareSetUserStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSetUserStatement)xP;
    return Factory.CreateTSqlSetUserStatementMatcher(PrepareOptionTypeMatcher(true, p.UserName.HasValue ? PrepareTypeMatcher(p.UserName.Value, ctxt) : null), PrepareOptionTypeMatcher(false, p.With.HasValue ? PrepareAtomValueMatcher(p.With.Value, ctxt) : null), PrepareOptionTypeMatcher(false, p.Noreset.HasValue ? PrepareAtomValueMatcher(p.Noreset.Value, ctxt) : null));
  }

  public virtual IMatcher PrepareSetVariableMethodMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSetVariableMethod)xP;
    return Factory.CreateTSqlSetVariableMethodMatcher(PrepareTypeMatcher(p.Value, ctxt));
  }

  /// <summary>
  /// For a literal with no sign, the first argument is an empty option matcher built from null,
  /// followed by the required atom matcher for Literal.
  /// </summary>
  public virtual IMatcher PrepareSignedNumericELiteralMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSignedNumericELiteral)xP;
    return Factory.CreateTSqlSignedNumericELiteralMatcher( PrepareOptionTypeMatcher(true, p.Sign.HasValue ? PrepareTypeMatcher(p.Sign.Value, ctxt) : null), PrepareAtomValueMatcher(p.Literal, ctxt));
  }

  /// <summary>
  /// Value and Argument are both required nested nodes and are passed in that order.
  /// </summary>
  public virtual IMatcher PrepareSimpleSetStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSimpleSetStatement)xP;
    return Factory.CreateTSqlSimpleSetStatementMatcher(PrepareTypeMatcher(p.Value, ctxt), PrepareTypeMatcher(p.Argument, ctxt));
  }

  /// <summary>
  /// The same Stat with and without its trailing Semicolon token produces matchers that differ only
  /// in the second argument, which is empty when the semicolon is absent.
  /// </summary>
  public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlStat)xP;
    return Factory.CreateTSqlStatMatcher(PrepareTypeMatcher(p.Stat, ctxt), PrepareOptionTypeMatcher(false, p.Semicolon.HasValue ? PrepareAtomValueMatcher(p.Semicolon.Value, ctxt) : null));
  }

  /// <summary>
  /// The optional Comma token is passed before the required Hint, following the node's field order.
  /// </summary>
  public virtual IMatcher PrepareTableHintLimitedMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTableHintLimited)xP;
    return Factory.CreateTSqlTableHintLimitedMatcher(PrepareOptionTypeMatcher(false, p.Comma.HasValue ? PrepareAtomValueMatcher(p.Comma.Value, ctxt) : null), PrepareTypeMatcher(p.Hint, ctxt));
  }

  /// <summary>
  /// All rows in ExpressionList go through the sequence helper as a single argument.
  /// </summary>
  public virtual IMatcher PrepareTableValueConstructorMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTableValueConstructor)xP;
    return Factory.CreateTSqlTableValueConstructorMatcher(PrepareCompoundSequenceTypeMatcher(p.ExpressionList, ctxt));
  }

  /// <summary>
  /// The constructor node is matched first, then its Options list as one sequence.
  /// </summary>
  public virtual IMatcher PrepareTableValueConstructorTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTableValueConstructorTableFactor)xP;
    return Factory.CreateTSqlTableValueConstructorTableFactorMatcher(PrepareTypeMatcher(p.TableValueConstructor, ctxt), PrepareCompoundSequenceTypeMatcher(p.Options, ctxt));
  }

  public virtual IMatcher PrepareThrowStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlThrowStatement)xP;
    return Factory.CreateTSqlThrowStatementMatcher(PrepareCompoundSequenceTypeMatcher(p.ExprSequence, ctxt));
  }

  /// <summary>
  /// Expression is required, Percent is an optional token (flag false) and WithTies is an optional
  /// nested node (flag true).
  /// </summary>
  public virtual IMatcher PrepareTopClauseMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTopClause)xP;
    return Factory.CreateTSqlTopClauseMatcher(PrepareTypeMatcher(p.Expression, ctxt), PrepareOptionTypeMatcher(false, p.Percent.HasValue ? PrepareAtomValueMatcher(p.Percent.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.WithTies.HasValue ? PrepareTypeMatcher(p.WithTies.Value, ctxt) : null));
  }

  /// <summary>
  /// Only the Transaction token feeds the matcher, and the node contributes no other field.
  /// </summary>
  public virtual IMatcher PrepareTransactionIsolationLevelMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTransactionIsolationLevel)xP;
    return Factory.CreateTSqlTransactionIsolationLevelMatcher(PrepareAtomValueMatcher(p.Transaction, ctxt));
  }

  /// <summary>
  /// The factory takes no child matchers, so every node of this type yields an equivalent matcher,
  /// and the cast only checks the node type.
  /// </summary>
  public virtual IMatcher PrepareTransactionIsolationLevelSnapshotMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTransactionIsolationLevelSnapshot)xP;
    return Factory.CreateTSqlTransactionIsolationLevelSnapshotMatcher();
  }

  /// <summary>
  /// The try body and the catch body each become one sequence matcher, try first.
  /// </summary>
  public virtual IMatcher PrepareTryCatchStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlTryCatchStatement)xP;
    return Factory.CreateTSqlTryCatchStatementMatcher(PrepareCompoundSequenceTypeMatcher(p.TryStatement, ctxt), PrepareCompoundSequenceTypeMatcher(p.CatchStatement, ctxt));
  }

  /// <summary>
  /// TableValued is required and the correlation name is an optional nested node.
  /// </summary>
  public virtual IMatcher PrepareUpdateTableValuedFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateTableValuedFunctionCall)xP;
    return Factory.CreateTSqlUpdateTableValuedFunctionCallMatcher(PrepareTypeMatcher(p.TableValued, ctxt), PrepareOptionTypeMatcher(true, p.AsCorrelationName.HasValue ? PrepareTypeMatcher(p.AsCorrelationName.Value, ctxt) : null));
  }

  /// <summary>
  /// InsertOffset and DeleteLength are choices: Kind cast to Int32 tells the helper which branch
  /// was taken. A Value1 branch is matched as a token and any other kind as the nested node in
  /// Value2. For example, an InsertOffset of kind Value1 becomes
  /// PrepareChoiceTypeMatcher((Int32)ChoiceKind.Value1, atom matcher of Value1). The optional Bulk
  /// token, ColumnPointer, WithLog and Data keep their field positions around the choices.
  /// </summary>
  public virtual IMatcher PrepareUpdatetextMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdatetext)xP;
    return Factory.CreateTSqlUpdatetextMatcher(PrepareOptionTypeMatcher(false, p.Bulk.HasValue ? PrepareAtomValueMatcher(p.Bulk.Value, ctxt) : null), PrepareTypeMatcher(p.ColumnPointer, ctxt), this.PrepareChoiceTypeMatcher((Int32)p.InsertOffset.Kind, p.InsertOffset.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(p.InsertOffset.Value1, ctxt) : PrepareTypeMatcher(p.InsertOffset.Value2, ctxt)), this.PrepareChoiceTypeMatcher((Int32)p.DeleteLength.Kind, p.DeleteLength.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(p.DeleteLength.Value1, ctxt) : PrepareTypeMatcher(p.DeleteLength.Value2, ctxt)), PrepareOptionTypeMatcher(true, p.WithLog.HasValue ? PrepareTypeMatcher(p.WithLog.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.Data.HasValue ? PrepareTypeMatcher(p.Data.Value, ctxt) : null));
  }

  public virtual IMatcher PrepareUseStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUseStatement)xP;
    return Factory.CreateTSqlUseStatementMatcher(PrepareTypeMatcher(p.Name, ctxt));
  }

  /// <summary>
  /// Variable is required, the optional ArgumentList is a nested node, and Options is always passed
  /// as a sequence even when the node's list has no entries.
  /// </summary>
  public virtual IMatcher PrepareVariableFactorMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlVariableFactor)xP;
    return Factory.CreateTSqlVariableFactorMatcher(PrepareTypeMatcher(p.Variable, ctxt), PrepareOptionTypeMatcher(true, p.ArgumentList.HasValue ? PrepareTypeMatcher(p.ArgumentList.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(p.Options, ctxt));
  }

  public virtual IMatcher PrepareWithExprSequenceMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlWithExprSequence)xP;
    return Factory.CreateTSqlWithExprSequenceMatcher(PrepareCompoundSequenceTypeMatcher(p.ExprSequence, ctxt));
  }

  /// <summary>
  /// Like the snapshot level, this takes no child matchers, so only the node type distinguishes it.
  /// </summary>
  public virtual IMatcher PrepareWithLogMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlWithLog)xP;
    return Factory.CreateTSqlWithLogMatcher();
  }

  /// <summary>
  /// The single MergeHint child is matched as a nested node.
  /// </summary>
  public virtual IMatcher PrepareWithMergeHintMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlWithMergeHint)xP;
    return Factory.CreateTSqlWithMergeHintMatcher(PrepareTypeMatcher(p.MergeHint, ctxt));
  }

  /// <summary>
  /// No child matchers are built, so every node of this type yields an equivalent matcher.
  /// </summary>
  public virtual IMatcher PrepareWithNoDependentsMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlWithNoDependents)xP;
    return Factory.CreateTSqlWithNoDependentsMatcher();
  }

  /// <summary>
  /// The partition expressions are passed as one sequence argument.
  /// </summary>
  public virtual IMatcher PrepareWithPartitionsClauseMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlWithPartitionsClause)xP;
    return Factory.CreateTSqlWithPartitionsClauseMatcher(PrepareCompoundSequenceTypeMatcher(p.ExpressionSequence, ctxt));
  }

  public virtual IMatcher PrepareXmlNameSpaceCTEMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlXmlNameSpaceCTE)xP;
    return Factory.CreateTSqlXmlNameSpaceCTEMatcher(PrepareTypeMatcher(p.XmlNamespacesDeclaration, ctxt));
  }

  /// <summary>
  /// The optional bracket tokens surround the required Alias token. For an unbracketed alias with
  /// no offset, the factory receives empty, atom, empty and empty matchers in that order.
  /// </summary>
  public virtual IMatcher PrepareDateTimesMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlDateTimes)xP;
    return Factory.CreateTSqlDateTimesMatcher(PrepareOptionTypeMatcher(false, p.Lbracket.HasValue ? PrepareAtomValueMatcher(p.Lbracket.Value, ctxt) : null), PrepareAtomValueMatcher(p.Alias, ctxt), PrepareOptionTypeMatcher(false, p.Rbracket.HasValue ? PrepareAtomValueMatcher(p.Rbracket.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.Offset.HasValue ? PrepareTypeMatcher(p.Offset.Value, ctxt) : null));
  }

  public virtual IMatcher PrepareDateTimeTypeMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlDateTimeType)xP;
    return Factory.CreateTSqlDateTimeTypeMatcher(PrepareTypeMatcher(p.DateTime, ctxt));
  }

  /// <summary>
  /// Six matchers are built in field order: schema, dot, left bracket, type alias, right bracket
  /// and size. Only SchemaName and DataTypeSize are nested nodes (flag true). Dot and both brackets
  /// are tokens (flag false), and TypeAlias is the only required field.
  /// </summary>
  public virtual IMatcher PrepareSimpleDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSimpleDataType)xP;
    return Factory.CreateTSqlSimpleDataTypeMatcher(PrepareOptionTypeMatcher(true, p.SchemaName.HasValue ? PrepareTypeMatcher(p.SchemaName.Value, ctxt) : null), PrepareOptionTypeMatcher(false, p.Dot.HasValue ? PrepareAtomValueMatcher(p.Dot.Value, ctxt) : null), PrepareOptionTypeMatcher(false, p.Lbracket.HasValue ? PrepareAtomValueMatcher(p.Lbracket.Value, ctxt) : null), PrepareAtomValueMatcher(p.TypeAlias, ctxt), PrepareOptionTypeMatcher(false, p.Rbracket.HasValue ? PrepareAtomValueMatcher(p.Rbracket.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.DataTypeSize.HasValue ? PrepareTypeMatcher(p.DataTypeSize.Value, ctxt) : null));
  }

  public virtual IMatcher PrepareUserDefinedTypeMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUserDefinedType)xP;
    return Factory.CreateTSqlUserDefinedTypeMatcher(PrepareTypeMatcher(p.TypeName, ctxt));
  }

  /// <summary>
  /// XmlSchemaCollection is required and comes last, after the optional Schema token, so omitting
  /// Schema still leaves five arguments.
  /// </summary>
  public virtual IMatcher PrepareXmlTypeMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlXmlType)xP;
    return Factory.CreateTSqlXmlTypeMatcher(PrepareOptionTypeMatcher(false, p.Lbracket.HasValue ? PrepareAtomValueMatcher(p.Lbracket.Value, ctxt) : null), PrepareAtomValueMatcher(p.TypeAlias, ctxt), PrepareOptionTypeMatcher(false, p.Rbracket.HasValue ? PrepareAtomValueMatcher(p.Rbracket.Value, ctxt) : null), PrepareOptionTypeMatcher(false, p.Schema.HasValue ? PrepareAtomValueMatcher(p.Schema.Value, ctxt) : null), PrepareTypeMatcher(p.XmlSchemaCollection, ctxt));
  }

  public virtual IMatcher PrepareUpdateSetArgumentElementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateSetArgumentElement)xP;
    return Factory.CreateTSqlUpdateSetArgumentElementMatcher(PrepareTypeMatcher(p.Name, ctxt), PrepareTypeMatcher(p.Argument, ctxt));
  }

  /// <summary>
  /// The AssignmentOperator token is matched between the target Name and the Expr, following the
  /// node's field order.
  /// </summary>
  public virtual IMatcher PrepareUpdateSetExprElementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateSetExprElement)xP;
    return Factory.CreateTSqlUpdateSetExprElementMatcher(PrepareTypeMatcher(p.Name, ctxt), PrepareAtomValueMatcher(p.AssignmentOperator, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
  }

  /// <summary>
  /// The five arguments follow the node's order: UpdateStart, optional TopClause, the TargetTable
  /// sequence, SetClause, and the UpdateOptions sequence.
  /// </summary>
  public virtual IMatcher PrepareUpdateStatementMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateStatement)xP;
    return Factory.CreateTSqlUpdateStatementMatcher(PrepareTypeMatcher(p.UpdateStart, ctxt), PrepareOptionTypeMatcher(true, p.TopClause.HasValue ? PrepareTypeMatcher(p.TopClause.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(p.TargetTable, ctxt), PrepareTypeMatcher(p.SetClause, ctxt), PrepareCompoundSequenceTypeMatcher(p.UpdateOptions, ctxt));
  }

  /// <summary>
  /// AsCorrelationName is read through a cast to SqlUpdateTarget, so that type's member is used
  /// even if TSqlUpdateTargetName declares its own member with the same name. HintClause and the
  /// correlation name are both optional nested nodes.
  /// </summary>
  public virtual IMatcher PrepareUpdateTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateTargetName)xP;
    return Factory.CreateTSqlUpdateTargetNameMatcher(PrepareTypeMatcher(p.NameTarget, ctxt), PrepareOptionTypeMatcher(true, p.HintClause.HasValue ? PrepareTypeMatcher(p.HintClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((SqlUpdateTarget)p).AsCorrelationName.HasValue ? PrepareTypeMatcher(((SqlUpdateTarget)p).AsCorrelationName.Value, ctxt) : null));
  }

  /// <summary>
  /// All hints in the clause go through the sequence helper as one argument.
  /// </summary>
  public virtual IMatcher PrepareWithTableHintLimitedClauseMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlWithTableHintLimitedClause)xP;
    return Factory.CreateTSqlWithTableHintLimitedClauseMatcher(PrepareCompoundSequenceTypeMatcher(p.Hints, ctxt));
  }

  public virtual IMatcher PrepareUpdateOptionsClauseOptionMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateOptionsClauseOption)xP;
    return Factory.CreateTSqlUpdateOptionsClauseOptionMatcher(PrepareTypeMatcher(p.OptionClause, ctxt));
  }

  public virtual IMatcher PrepareUpdateOutputClauseOptionMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlUpdateOutputClauseOption)xP;
    return Factory.CreateTSqlUpdateOutputClauseOptionMatcher(PrepareTypeMatcher(p.OutputClause, ctxt));
  }

  /// <summary>
  /// The only field is the optional PersistSample node, which becomes an empty option matcher when
  /// absent.
  /// </summary>
  public virtual IMatcher PrepareFullscanPersistMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlFullscanPersist)xP;
    return Factory.CreateTSqlFullscanPersistMatcher(PrepareOptionTypeMatcher(true, p.PersistSample.HasValue ? PrepareTypeMatcher(p.PersistSample.Value, ctxt) : null));
  }

  /// <summary>
  /// The optional Comma token comes before the required Keyword token, and both are matched as
  /// atoms.
  /// </summary>
  public virtual IMatcher PreparePersistSamplePercentMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlPersistSamplePercent)xP;
    return Factory.CreateTSqlPersistSamplePercentMatcher(PrepareOptionTypeMatcher(false, p.Comma.HasValue ? PrepareAtomValueMatcher(p.Comma.Value, ctxt) : null), PrepareAtomValueMatcher(p.Keyword, ctxt));
  }

  /// <summary>
  /// When OnPartitions is absent, the matcher is built around an empty option.
  /// </summary>
  public virtual IMatcher PrepareResampleOnPartitionsMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlResampleOnPartitions)xP;
    return Factory.CreateTSqlResampleOnPartitionsMatcher(PrepareOptionTypeMatcher(true, p.OnPartitions.HasValue ? PrepareTypeMatcher(p.OnPartitions.Value, ctxt) : null));
  }

  /// <summary>
  /// Number is a nested node, Keyword is a required token, and PersistSample is an optional nested
  /// node passed last.
  /// </summary>
  public virtual IMatcher PrepareSamplePersistMatcher(ICompound xP, IPrepareContext ctxt)
  {
    var p = (TSqlSamplePersist)xP;
    return Factory.CreateTSqlSamplePersistMatcher(PrepareTypeMatcher(p.Number, ctxt), PrepareAtomValueMatcher(p.Keyword, ctxt), PrepareOptionTypeMatcher(true, p.PersistSample.HasValue ? PrepareTypeMatcher(p.PersistSample.Value, ctxt) : null));
  }
}
