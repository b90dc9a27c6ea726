/*
 * Turns syntax tree nodes whose types carry the Ora prefix into matchers. The nodes cover model
 * clauses, analytic and window clauses, select queries and JSON path steps. Each method casts the
 * generic compound to one concrete node type, turns each child into a child matcher, and passes
 * them to the Factory method of the same name, so the matcher tree has the same shape as the node
 * tree. Required children go through PrepareTypeMatcher or PrepareAtomValueMatcher. Optional
 * children are wrapped by PrepareOptionTypeMatcher, which receives null when the child is absent.
 * Lists go through PrepareCompoundSequenceTypeMatcher and two-way alternatives through
 * PrepareChoiceTypeMatcher, with the same ctxt passed down to every nested call.
 */
#nullable disable
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {

    /// <summary>
    /// The cast throws InvalidCastException when xP is another node type, so the caller must pick
    /// the method that matches the node; every method below works the same way. Number is always
    /// prepared, but UntilCondition is prepared only when it has a value, otherwise null is
    /// wrapped.
    /// </summary>
    public virtual IMatcher PrepareModelIterateClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraModelIterateClause)xP;
      // C# evaluates arguments left to right, so child matchers are prepared in the order of the
      // factory parameters, and that order must match the factory signature.
      return Factory.CreateOraModelIterateClauseMatcher
      (
          PrepareTypeMatcher(compoundP.Number, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.UntilCondition.HasValue ? PrepareTypeMatcher(compoundP.UntilCondition.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// The Rules header is optional. ModelRulesElement is handed to
    /// PrepareCompoundSequenceTypeMatcher as a whole list, not prepared element by element here.
    /// </summary>
    public virtual IMatcher PrepareModelRulesClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraModelRulesClause)xP;
      return Factory.CreateOraModelRulesClauseMatcher
      (
          PrepareOptionTypeMatcher(true, compoundP.Rules.HasValue ? PrepareTypeMatcher(compoundP.Rules.Value, ctxt) : null),
          PrepareCompoundSequenceTypeMatcher(compoundP.ModelRulesElement, ctxt)
      );
    }

    /// <summary>
    /// All three children are optional. A node with none of them set still yields a matcher, whose
    /// three slots each hold an option matcher built from null.
    /// </summary>
    public virtual IMatcher PrepareModelRulesClauseRulesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraModelRulesClauseRules)xP;
      return Factory.CreateOraModelRulesClauseRulesMatcher
      (
          PrepareOptionTypeMatcher(true, compoundP.UpdateUpsert.HasValue ? PrepareTypeMatcher(compoundP.UpdateUpsert.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.AutomaticSequential.HasValue ? PrepareTypeMatcher(compoundP.AutomaticSequential.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.ModelIterateClause.HasValue ? PrepareTypeMatcher(compoundP.ModelIterateClause.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// Optional and required children alternate: update/upsert, cell assignment, order by, then the
    /// expression. Reordering these arguments would misalign them with the factory parameters.
    /// </summary>
    public virtual IMatcher PrepareModelRulesElementMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraModelRulesElement)xP;
      return Factory.CreateOraModelRulesElementMatcher
      (
          PrepareOptionTypeMatcher(true, compoundP.UpdateUpsert.HasValue ? PrepareTypeMatcher(compoundP.UpdateUpsert.Value, ctxt) : null),
          PrepareTypeMatcher(compoundP.CellAssignment, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.OrderByClause.HasValue ? PrepareTypeMatcher(compoundP.OrderByClause.Value, ctxt) : null),
          PrepareTypeMatcher(compoundP.Expr, ctxt)
      );
    }

    /// <summary>
    /// Both the dimension columns and the multi-column expression are required, so neither is
    /// wrapped in an option matcher.
    /// </summary>
    public virtual IMatcher PrepareMultiColumnForLoopMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraMultiColumnForLoop)xP;
      return Factory.CreateOraMultiColumnForLoopMatcher
      (
          PrepareTypeMatcher(compoundP.DimensionColumns, ctxt),
          PrepareTypeMatcher(compoundP.MultiColumnExpr, ctxt)
      );
    }

    public virtual IMatcher PreparePartitionByExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraPartitionByExpression)xP;
      return Factory.CreateOraPartitionByExpressionMatcher
      (
          PrepareTypeMatcher(compoundP.ParenthesizedExpr, ctxt)
      );
    }

    /// <summary>
    /// The name, subquery and column clauses are required. Only the cell reference options may be
    /// absent.
    /// </summary>
    public virtual IMatcher PrepareReferenceModelMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraReferenceModel)xP;
      return Factory.CreateOraReferenceModelMatcher
      (
          PrepareTypeMatcher(compoundP.ReferenceModelName, ctxt),
          PrepareTypeMatcher(compoundP.SubQuery, ctxt),
          PrepareTypeMatcher(compoundP.ModelColumnClauses, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.CellReferenceOptions.HasValue ? PrepareTypeMatcher(compoundP.CellReferenceOptions.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// UpdatedAll is an atom rather than a compound, so it goes through PrepareAtomValueMatcher
    /// instead of PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareReturnRowClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraReturnRowClause)xP;
      return Factory.CreateOraReturnRowClauseMatcher
      (
          PrepareAtomValueMatcher(compoundP.UpdatedAll, ctxt)
      );
    }

    public virtual IMatcher PrepareSingleColumnForLoopMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraSingleColumnForLoop)xP;
      return Factory.CreateOraSingleColumnForLoopMatcher
      (
          PrepareTypeMatcher(compoundP.DimensionColumn, ctxt),
          PrepareTypeMatcher(compoundP.Value, ctxt)
      );
    }

    public virtual IMatcher PrepareSingleColumnInMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraSingleColumnIn)xP;
      return Factory.CreateOraSingleColumnInMatcher
      (
          PrepareTypeMatcher(compoundP.ExpressionValue, ctxt)
      );
    }

    /// <summary>
    /// Throughout this file the flag passed to PrepareOptionTypeMatcher follows the inner matcher:
    /// false with PrepareAtomValueMatcher, true with PrepareTypeMatcher. For example, when Like is
    /// absent the call is PrepareOptionTypeMatcher(false, null), and when Pattern is absent it is
    /// PrepareOptionTypeMatcher(true, null). The three literals and the inc/dec keyword are always
    /// prepared.
    /// </summary>
    public virtual IMatcher PrepareSingleColumnLikeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraSingleColumnLike)xP;
      return Factory.CreateOraSingleColumnLikeMatcher
      (
          PrepareOptionTypeMatcher(false, compoundP.Like.HasValue ? PrepareAtomValueMatcher(compoundP.Like.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.Pattern.HasValue ? PrepareTypeMatcher(compoundP.Pattern.Value, ctxt) : null),
          PrepareTypeMatcher(compoundP.Literal1, ctxt),
          PrepareTypeMatcher(compoundP.Literal2, ctxt),
          PrepareAtomValueMatcher(compoundP.IncDecKeyword, ctxt),
          PrepareTypeMatcher(compoundP.Literal3, ctxt)
      );
    }

    /// <summary>
    /// The single condition child is required, so an until condition node always has a matcher for
    /// its condition.
    /// </summary>
    public virtual IMatcher PrepareUntilConditionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraUntilCondition)xP;
      return Factory.CreateOraUntilConditionMatcher
      (
          PrepareTypeMatcher(compoundP.Condition, ctxt)
      );
    }

    /// <summary>
    /// The window clause list comes first, followed by the optional order/windowing statement.
    /// </summary>
    public virtual IMatcher PrepareAnalyticClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraAnalyticClause)xP;
      return Factory.CreateOraAnalyticClauseMatcher
      (
          PrepareCompoundSequenceTypeMatcher(compoundP.WindowClause, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.OrderWindowingClauseStatement.HasValue ? PrepareTypeMatcher(compoundP.OrderWindowingClauseStatement.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// Nocycle is an optional keyword atom, hence the false flag. The condition is always prepared.
    /// </summary>
    public virtual IMatcher PrepareConnectByMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraConnectBy)xP;
      return Factory.CreateOraConnectByMatcher
      (
          PrepareOptionTypeMatcher(false, compoundP.Nocycle.HasValue ? PrepareAtomValueMatcher(compoundP.Nocycle.Value, ctxt) : null),
          PrepareTypeMatcher(compoundP.Condition, ctxt)
      );
    }

    /// <summary>
    /// The three trailing options have the same names as the set-query members that
    /// PrepareSelectMatcher reads.
    /// </summary>
    public virtual IMatcher PrepareNestedQueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraNestedQuery)xP;
      return Factory.CreateOraNestedQueryMatcher
      (
          PrepareTypeMatcher(compoundP.Select, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.OrderBy.HasValue ? PrepareTypeMatcher(compoundP.OrderBy.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.ResultOffset.HasValue ? PrepareTypeMatcher(compoundP.ResultOffset.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.FetchFirstClause.HasValue ? PrepareTypeMatcher(compoundP.FetchFirstClause.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// The Kind is passed on as an int together with a single prepared branch. Kind 1 prepares
    /// Value1, and any other Kind, for example 2, prepares Value2. The branch that is not chosen is
    /// never touched.
    /// </summary>
    public virtual IMatcher PrepareOnConditionOrUsingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraOnConditionOrUsing)xP;
      return Factory.CreateOraOnConditionOrUsingMatcher
      (
          PrepareChoiceTypeMatcher((int)compoundP.Item.Kind, compoundP.Item.Kind == 1 ? PrepareTypeMatcher(compoundP.Item.Value1, ctxt) : PrepareTypeMatcher(compoundP.Item.Value2, ctxt))
      );
    }

    /// <summary>
    /// Siblings is an optional atom, and the column list is prepared as one sequence.
    /// </summary>
    public virtual IMatcher PrepareOrderByMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraOrderBy)xP;
      return Factory.CreateOraOrderByMatcher
      (
          PrepareOptionTypeMatcher(false, compoundP.Siblings.HasValue ? PrepareAtomValueMatcher(compoundP.Siblings.Value, ctxt) : null),
          PrepareCompoundSequenceTypeMatcher(compoundP.Columns, ctxt)
      );
    }

    public virtual IMatcher PrepareOrderByClauseWithWindowingClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraOrderByClauseWithWindowingClause)xP;
      return Factory.CreateOraOrderByClauseWithWindowingClauseMatcher
      (
          PrepareTypeMatcher(compoundP.OrderByClause, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.WindowingClause.HasValue ? PrepareTypeMatcher(compoundP.WindowingClause.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// When AnalaytiClause has no value, the result still contains an option matcher, built from
    /// null.
    /// </summary>
    public virtual IMatcher PrepareOverAnalyticClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraOverAnalyticClause)xP;
      return Factory.CreateOraOverAnalyticClauseMatcher
      (
          PrepareOptionTypeMatcher(true, compoundP.AnalaytiClause.HasValue ? PrepareTypeMatcher(compoundP.AnalaytiClause.Value, ctxt) : null)
      );
    }

    public virtual IMatcher PrepareOverAnalyticClauseExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraOverAnalyticClauseExpr)xP;
      return Factory.CreateOraOverAnalyticClauseExprMatcher
      (
          PrepareTypeMatcher(compoundP.OverAnalyticClause, ctxt)
      );
    }

    /// <summary>
    /// The window partition clause is the only child and is optional.
    /// </summary>
    public virtual IMatcher PrepareOverWindowPartitionClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraOverWindowPartitionClause)xP;
      return Factory.CreateOraOverWindowPartitionClauseMatcher
      (
          PrepareOptionTypeMatcher(true, compoundP.WindowPartitionClause.HasValue ? PrepareTypeMatcher(compoundP.WindowPartitionClause.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// Lpar and Rpar are separate optional atoms. A clause with only one of them set still yields
    /// three child matchers, one of which is built from null.
    /// </summary>
    public virtual IMatcher PrepareQueryPartitionClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraQueryPartitionClause)xP;
      return Factory.CreateOraQueryPartitionClauseMatcher
      (
          PrepareOptionTypeMatcher(false, compoundP.Lpar.HasValue ? PrepareAtomValueMatcher(compoundP.Lpar.Value, ctxt) : null),
          PrepareCompoundSequenceTypeMatcher(compoundP.Items, ctxt),
          PrepareOptionTypeMatcher(false, compoundP.Rpar.HasValue ? PrepareAtomValueMatcher(compoundP.Rpar.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// Both the offset and the fetch-first part may be absent independently.
    /// </summary>
    public virtual IMatcher PrepareRowLimitingClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraRowLimitingClause)xP;
      return Factory.CreateOraRowLimitingClauseMatcher
      (
          PrepareOptionTypeMatcher(true, compoundP.ResultOffset.HasValue ? PrepareTypeMatcher(compoundP.ResultOffset.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.FetchFirst.HasValue ? PrepareTypeMatcher(compoundP.FetchFirst.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// SelectBody and ForUpdateClause are read from the OraSelect view. OrderBy, ResultOffset and
    /// FetchFirstClause are read from the SqlSetQuery view of the same object. The factory receives
    /// the body, then the three set-query options, then for-update.
    /// </summary>
    public virtual IMatcher PrepareSelectMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraSelect)xP;
      // The second cast views the same node as SqlSetQuery so that its order, offset and fetch
      // members can be read.
      var setQuery = (SqlSetQuery)compoundP;
      return Factory.CreateOraSelectMatcher
      (
          PrepareTypeMatcher(compoundP.SelectBody, ctxt),
          PrepareOptionTypeMatcher(true, setQuery.OrderBy.HasValue ? PrepareTypeMatcher(setQuery.OrderBy.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, setQuery.ResultOffset.HasValue ? PrepareTypeMatcher(setQuery.ResultOffset.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, setQuery.FetchFirstClause.HasValue ? PrepareTypeMatcher(setQuery.FetchFirstClause.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.ForUpdateClause.HasValue ? PrepareTypeMatcher(compoundP.ForUpdateClause.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// All three parts are lists: start options, columns and body clauses, each prepared as one
    /// sequence.
    /// </summary>
    public virtual IMatcher PrepareSelectBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraSelectBody)xP;
      return Factory.CreateOraSelectBodyMatcher
      (
          PrepareCompoundSequenceTypeMatcher(compoundP.StartOptions, ctxt),
          PrepareCompoundSequenceTypeMatcher(compoundP.Columns, ctxt),
          PrepareCompoundSequenceTypeMatcher(compoundP.SelectBodyClauses, ctxt)
      );
    }

    /// <summary>
    /// The factory takes no arguments, so the cast serves only to check that xP is the expected
    /// node type.
    /// </summary>
    public virtual IMatcher PrepareSetQuantifierUniqueMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraSetQuantifierUnique)xP;
      return Factory.CreateOraSetQuantifierUniqueMatcher
      (

      );
    }

    /// <summary>
    /// The same choice rule applies here: Kind 1 prepares Value1, and any other Kind prepares
    /// Value2.
    /// </summary>
    public virtual IMatcher PrepareWindowNameOrPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraWindowNameOrPartition)xP;
      return Factory.CreateOraWindowNameOrPartitionMatcher
      (
          PrepareChoiceTypeMatcher((int)compoundP.WindowPartitionOrName.Kind, compoundP.WindowPartitionOrName.Kind == 1 ? PrepareTypeMatcher(compoundP.WindowPartitionOrName.Value1, ctxt) : PrepareTypeMatcher(compoundP.WindowPartitionOrName.Value2, ctxt))
      );
    }

    /// <summary>
    /// Integer is required, while the To keyword and Integer2 are optional. This lets one shape
    /// cover both a single index and a range. With only Integer set, the To and Integer2 slots get
    /// option matchers built from null.
    /// </summary>
    public virtual IMatcher PrepareArrayIntegerMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraArrayInteger)xP;
      return Factory.CreateOraArrayIntegerMatcher
      (
          PrepareTypeMatcher(compoundP.Integer, ctxt),
          PrepareOptionTypeMatcher(false, compoundP.To.HasValue ? PrepareAtomValueMatcher(compoundP.To.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.Integer2.HasValue ? PrepareTypeMatcher(compoundP.Integer2.Value, ctxt) : null)
      );
    }

    /// <summary>
    /// The whole integer list is prepared as one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareArrayIntegerSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraArrayIntegerSequence)xP;
      return Factory.CreateOraArrayIntegerSequenceMatcher
      (
          PrepareCompoundSequenceTypeMatcher(compoundP.IntegerList, ctxt)
      );
    }

    /// <summary>
    /// The step element is required and is prepared as a compound.
    /// </summary>
    public virtual IMatcher PrepareArrayStepMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraArrayStep)xP;
      return Factory.CreateOraArrayStepMatcher
      (
          PrepareTypeMatcher(compoundP.StepElement, ctxt)
      );
    }

    /// <summary>
    /// No children are read, and the cast only checks the node type before the argument-less
    /// factory call.
    /// </summary>
    public virtual IMatcher PrepareArrayStepPointerMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraArrayStepPointer)xP;
      return Factory.CreateOraArrayStepPointerMatcher
      (

      );
    }

    /// <summary>
    /// As above, the factory receives no children.
    /// </summary>
    public virtual IMatcher PrepareFalseBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraFalseBehavior)xP;
      return Factory.CreateOraFalseBehaviorMatcher
      (

      );
    }

    /// <summary>
    /// Five children: a required column name, an optional data type, an optional Path atom with a
    /// false flag, and an optional path specification. The on-empty/on-error list comes last.
    /// </summary>
    public virtual IMatcher PrepareJsonExistsColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraJsonExistsColumn)xP;
      return Factory.CreateOraJsonExistsColumnMatcher
      (
          PrepareTypeMatcher(compoundP.ColumnName, ctxt),
          PrepareOptionTypeMatcher(true, compoundP.DataType.HasValue ? PrepareTypeMatcher(compoundP.DataType.Value, ctxt) : null),
          PrepareOptionTypeMatcher(false, compoundP.Path.HasValue ? PrepareAtomValueMatcher(compoundP.Path.Value, ctxt) : null),
          PrepareOptionTypeMatcher(true, compoundP.ColumnPathSpecification.HasValue ? PrepareTypeMatcher(compoundP.ColumnPathSpecification.Value, ctxt) : null),
          PrepareCompoundSequenceTypeMatcher(compoundP.OnEmptyError, ctxt)
      );
    }

    /// <summary>
    /// The object key is an atom, while the array step is a required compound.
    /// </summary>
    public virtual IMatcher PrepareJsonObjectArrayMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraJsonObjectArray)xP;
      return Factory.CreateOraJsonObjectArrayMatcher
      (
          PrepareAtomValueMatcher(compoundP.ObjectKey, ctxt),
          PrepareTypeMatcher(compoundP.ArrayStep, ctxt)
      );
    }

    /// <summary>
    /// The key sequence is a list of object-array entries, prepared as one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareJsonObjectKeySequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var compoundP = (OraJsonObjectKeySequence)xP;
      return Factory.CreateOraJsonObjectKeySequenceMatcher
      (
          PrepareCompoundSequenceTypeMatcher(compoundP.ObjectArray, ctxt)
      );
    }
  }
}
