/*
 * Turns parsed syntax-tree nodes into matcher objects, with one virtual method per node kind in
 * the partial MatcherProcessor. Each method downcasts the incoming ICompound to its concrete node
 * type, builds a child matcher for every field, and passes them to the Factory create method for
 * that node kind. Compound children go through PrepareTypeMatcher, atom children through
 * PrepareAtomValueMatcher, and required sequences through PrepareCompoundSequenceTypeMatcher.
 * Optional fields are wrapped by PrepareOptionTypeMatcher. The same ctxt is handed unchanged to
 * every child call, so one context serves the whole subtree.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG {
  using Miberia.AnsiSql.AST;
  using Miberia.T12Data.Sql.Ast;
  using System.Diagnostics.CodeAnalysis;

  public abstract partial class MatcherProcessor: BaseMatcherProcessor {

    /// <summary>
    /// Pairs the Object atom matcher with the Name compound matcher, in that order, as the two
    /// factory arguments.
    /// </summary>
    public virtual IMatcher PrepareShowStatementMatcher(ICompound xP, IPrepareContext ctxt) {
      // The hard cast throws InvalidCastException when xP is any other node kind, so this method
      // may only be reached for show-statement nodes; the same holds for each cast below.
      TdShowStatement preparable = (TdShowStatement) xP;
      // C# evaluates arguments left to right, so the Object child is prepared before the Name
      // child.
      return this.Factory.CreateTdShowStatementMatcher(
        PrepareAtomValueMatcher((Atom) preparable.Object, ctxt), 
        PrepareTypeMatcher((ICompound) preparable.Name, ctxt));
    }
    public virtual IMatcher PrepareShowTableMatcher(ICompound xP, IPrepareContext ctxt) {
      TdShowTable preparable = (TdShowTable) xP;
      // Optional fields follow one pattern: when HasValue is set, the inner value is prepared and
      // wrapped; when it is absent, null is passed as the inner matcher. The boolean is true when
      // the inner matcher comes from PrepareTypeMatcher and false when it comes from
      // PrepareAtomValueMatcher. Here InXml gets true and Temporary gets false.
      return this.Factory.CreateTdShowTableMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.InXml.HasValue? PrepareTypeMatcher(((ICompound) preparable.InXml.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.Temporary.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Temporary.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Name, ctxt));
    }
    /// <summary>
    /// Only the Name child becomes a matcher, so the factory receives a single argument.
    /// </summary>
    public virtual IMatcher PrepareSingleColumnPartitioningMatcher(ICompound xP, IPrepareContext ctxt) {
      TdSingleColumnPartitioning preparable = (TdSingleColumnPartitioning) xP;
      return this.Factory.CreateTdSingleColumnPartitioningMatcher(
        PrepareTypeMatcher((ICompound) preparable.Name, ctxt));
    }
    /// <summary>
    /// SizeValue is treated as a compound even when it holds a plain size, so PrepareTypeMatcher
    /// decides how it is matched.
    /// </summary>
    public virtual IMatcher PrepareSizeAssignMatcher(ICompound xP, IPrepareContext ctxt) {
      TdSizeAssign preparable = (TdSizeAssign) xP;
      return this.Factory.CreateTdSizeAssignMatcher(
        PrepareTypeMatcher((ICompound) preparable.SizeValue, ctxt));
    }
    /// <summary>
    /// Mixes three field shapes: Statistics and CollectOnTemporary are required compounds, IndexAll
    /// is a required sequence, and On is an optional atom.
    /// </summary>
    public virtual IMatcher PrepareDropStatisticsMatcher(ICompound xP, IPrepareContext ctxt) {
      TdDropStatistics preparable = (TdDropStatistics) xP;
      // Children are prepared in factory-argument order: Statistics, IndexAll, On,
      // CollectOnTemporary.
      return this.Factory.CreateTdDropStatisticsMatcher(
        PrepareTypeMatcher((ICompound) preparable.Statistics, ctxt), 
        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) preparable.IndexAll, ctxt), 
        PrepareOptionTypeMatcher(
          false, preparable.On.HasValue? PrepareAtomValueMatcher(((Atom) preparable.On.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.CollectOnTemporary, ctxt));
    }
    /// <summary>
    /// Has the same children as DropStatistics, but here IndexAll is an optional single compound
    /// and comes last. The factory order is Statistics, On, CollectOnTemporary, IndexAll, so
    /// reusing the other method's argument order would misplace slots.
    /// </summary>
    public virtual IMatcher PrepareDropStatisticsIndexAtEndMatcher(ICompound xP, IPrepareContext ctxt) {
      TdDropStatisticsIndexAtEnd preparable = (TdDropStatisticsIndexAtEnd) xP;
      return this.Factory.CreateTdDropStatisticsIndexAtEndMatcher(
        PrepareTypeMatcher((ICompound) preparable.Statistics, ctxt), 
        PrepareOptionTypeMatcher(
          false, preparable.On.HasValue? PrepareAtomValueMatcher(((Atom) preparable.On.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.CollectOnTemporary, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.IndexAll.HasValue? PrepareTypeMatcher(((ICompound) preparable.IndexAll.Value), ctxt): null));
    }
    /// <summary>
    /// Wraps only the QueryId compound.
    /// </summary>
    public virtual IMatcher PrepareForQueryMatcher(ICompound xP, IPrepareContext ctxt) {
      TdForQuery preparable = (TdForQuery) xP;
      return this.Factory.CreateTdForQueryMatcher(
        PrepareTypeMatcher((ICompound) preparable.QueryId, ctxt));
    }
    /// <summary>
    /// Current and On are optional atoms, so each yields PrepareOptionTypeMatcher(false, …).
    /// CollectOnTemporary is required.
    /// </summary>
    public virtual IMatcher PrepareHelpStatisticsMatcher(ICompound xP, IPrepareContext ctxt) {
      TdHelpStatistics preparable = (TdHelpStatistics) xP;
      return this.Factory.CreateTdHelpStatisticsMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.Current.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Current.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.On.HasValue? PrepareAtomValueMatcher(((Atom) preparable.On.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.CollectOnTemporary, ctxt));
    }
    /// <summary>
    /// Takes seven factory arguments, and only Id is unwrapped. For example, a node with only Id
    /// and On set produces PrepareOptionTypeMatcher(false, null) for Current, an atom matcher
    /// wrapped with false for On, and PrepareOptionTypeMatcher(true, null) for each of Name,
    /// ForQuery, SampleId and UsingModified.
    /// </summary>
    public virtual IMatcher PrepareHelpStatisticsQcdMatcher(ICompound xP, IPrepareContext ctxt) {
      TdHelpStatisticsQcd preparable = (TdHelpStatisticsQcd) xP;
      return this.Factory.CreateTdHelpStatisticsQcdMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.Current.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Current.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.On.HasValue? PrepareAtomValueMatcher(((Atom) preparable.On.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.Name.HasValue? PrepareTypeMatcher(((ICompound) preparable.Name.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Id, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.ForQuery.HasValue? PrepareTypeMatcher(((ICompound) preparable.ForQuery.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.SampleId.HasValue? PrepareTypeMatcher(((ICompound) preparable.SampleId.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.UsingModified.HasValue? PrepareTypeMatcher(((ICompound) preparable.UsingModified.Value), ctxt): null));
    }
    /// <summary>
    /// SampleId is an optional atom placed before the required StatisticsId compound.
    /// </summary>
    public virtual IMatcher PrepareSampleIdMatcher(ICompound xP, IPrepareContext ctxt) {
      TdSampleId preparable = (TdSampleId) xP;
      return this.Factory.CreateTdSampleIdMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.SampleId.HasValue? PrepareAtomValueMatcher(((Atom) preparable.SampleId.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.StatisticsId, ctxt));
    }
    /// <summary>
    /// The factory order is InXmlOption, Summary, Current, Statistics, ValuesSequence, IndexAll,
    /// CollectOnTemporary. Summary and Current are atoms and take false; the other optional fields
    /// are compounds and take true.
    /// </summary>
    public virtual IMatcher PrepareShowStatisticsMatcher(ICompound xP, IPrepareContext ctxt) {
      TdShowStatistics preparable = (TdShowStatistics) xP;
      return this.Factory.CreateTdShowStatisticsMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.InXmlOption.HasValue? PrepareTypeMatcher(((ICompound) preparable.InXmlOption.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.Summary.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Summary.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.Current.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Current.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Statistics, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.ValuesSequence.HasValue? PrepareTypeMatcher(((ICompound) preparable.ValuesSequence.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.IndexAll.HasValue? PrepareTypeMatcher(((ICompound) preparable.IndexAll.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.CollectOnTemporary, ctxt));
    }
    /// <summary>
    /// Unlike PrepareShowStatisticsMatcher, this omits Summary and Current. It adds the required Id
    /// and the optional ForQuery, SampleId and UsingModified after CollectOnTemporary.
    /// </summary>
    public virtual IMatcher PrepareShowStatisticsQCDMatcher(ICompound xP, IPrepareContext ctxt) {
      TdShowStatisticsQCD preparable = (TdShowStatisticsQCD) xP;
      return this.Factory.CreateTdShowStatisticsQCDMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.InXmlOption.HasValue? PrepareTypeMatcher(((ICompound) preparable.InXmlOption.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Statistics, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.ValuesSequence.HasValue? PrepareTypeMatcher(((ICompound) preparable.ValuesSequence.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.IndexAll.HasValue? PrepareTypeMatcher(((ICompound) preparable.IndexAll.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.CollectOnTemporary, ctxt), 
        PrepareTypeMatcher((ICompound) preparable.Id, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.ForQuery.HasValue? PrepareTypeMatcher(((ICompound) preparable.ForQuery.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.SampleId.HasValue? PrepareTypeMatcher(((ICompound) preparable.SampleId.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.UsingModified.HasValue? PrepareTypeMatcher(((ICompound) preparable.UsingModified.Value), ctxt): null));
    }
    /// <summary>
    /// The factory takes no children, so the resulting matcher cannot see any field of the node.
    /// The cast still rejects other node kinds before the factory call.
    /// </summary>
    public virtual IMatcher PrepareUsingModifiedMatcher(ICompound xP, IPrepareContext ctxt) {
      TdUsingModified preparable = (TdUsingModified) xP;
      return this.Factory.CreateTdUsingModifiedMatcher();
    }
    /// <summary>
    /// Like the other keyword nodes, this relies on the cast alone to check the node type, and
    /// builds a matcher with no arguments.
    /// </summary>
    public virtual IMatcher PrepareStatisticsKeywordMatcher(ICompound xP, IPrepareContext ctxt) {
      TdStatisticsKeyword preparable = (TdStatisticsKeyword) xP;
      return this.Factory.CreateTdStatisticsKeywordMatcher();
    }
    /// <summary>
    /// Same shape as PrepareStatisticsKeywordMatcher, but for the separate TdStatKeyword type and
    /// its own factory method.
    /// </summary>
    public virtual IMatcher PrepareStatKeywordMatcher(ICompound xP, IPrepareContext ctxt) {
      TdStatKeyword preparable = (TdStatKeyword) xP;
      return this.Factory.CreateTdStatKeywordMatcher();
    }
    /// <summary>
    /// Both fields are optional atoms. A node with neither field set makes two
    /// PrepareOptionTypeMatcher(false, null) calls.
    /// </summary>
    public virtual IMatcher PrepareStorageFormatMatcher(ICompound xP, IPrepareContext ctxt) {
      TdStorageFormat preparable = (TdStorageFormat) xP;
      return this.Factory.CreateTdStorageFormatMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.BinaryOption.HasValue? PrepareAtomValueMatcher(((Atom) preparable.BinaryOption.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.DatasetStorageFormat.HasValue? PrepareAtomValueMatcher(((Atom) preparable.DatasetStorageFormat.Value), ctxt): null));
    }
    /// <summary>
    /// The routine invocation is a single required compound handed to PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareSysExecSqlCallMatcher(ICompound xP, IPrepareContext ctxt) {
      TdSysExecSqlCall preparable = (TdSysExecSqlCall) xP;
      return this.Factory.CreateTdSysExecSqlCallMatcher(
        PrepareTypeMatcher((ICompound) preparable.RoutineInvocation, ctxt));
    }
    /// <summary>
    /// The optional TimeOptionExpression comes first and the required Abort comes second, matching
    /// the factory's parameter order.
    /// </summary>
    public virtual IMatcher PrepareTemporalAbortMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalAbort preparable = (TdTemporalAbort) xP;
      return this.Factory.CreateTdTemporalAbortMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.TimeOptionExpression.HasValue? PrepareTypeMatcher(((ICompound) preparable.TimeOptionExpression.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Abort, ctxt));
    }
    /// <summary>
    /// Of the five arguments, ColumnIdent, PeriodType and Time are required compounds. NotNull is
    /// an optional compound wrapped with true, and Aas is an optional atom wrapped with false.
    /// </summary>
    public virtual IMatcher PrepareTemporalColumnMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalColumn preparable = (TdTemporalColumn) xP;
      return this.Factory.CreateTdTemporalColumnMatcher(
        PrepareTypeMatcher((ICompound) preparable.ColumnIdent, ctxt), 
        PrepareTypeMatcher((ICompound) preparable.PeriodType, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.NotNull.HasValue? PrepareTypeMatcher(((ICompound) preparable.NotNull.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.Aas.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Aas.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Time, ctxt));
    }
    /// <summary>
    /// ValidTime.Value is passed without a cast, so its declared type already satisfies
    /// PrepareTypeMatcher. The insert, merge and update variants below do the same.
    /// </summary>
    public virtual IMatcher PrepareTemporalDeleteMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalDelete preparable = (TdTemporalDelete) xP;
      return this.Factory.CreateTdTemporalDeleteMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.ValidTime.HasValue? PrepareTypeMatcher(preparable.ValidTime.Value, ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Delete, ctxt));
    }
    /// <summary>
    /// Same shape as the delete variant: an optional ValidTime wrapper followed by the required
    /// Insert compound.
    /// </summary>
    public virtual IMatcher PrepareTemporalInsertMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalInsert preparable = (TdTemporalInsert) xP;
      return this.Factory.CreateTdTemporalInsertMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.ValidTime.HasValue? PrepareTypeMatcher(preparable.ValidTime.Value, ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Insert, ctxt));
    }
    /// <summary>
    /// Same shape again, with Merge as the required statement compound.
    /// </summary>
    public virtual IMatcher PrepareTemporalMergeMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalMerge preparable = (TdTemporalMerge) xP;
      return this.Factory.CreateTdTemporalMergeMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.ValidTime.HasValue? PrepareTypeMatcher(preparable.ValidTime.Value, ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Merge, ctxt));
    }
    /// <summary>
    /// The required Select sits between the optional TimeOptionExpression and three optional
    /// trailing clauses: OrderBy, ResultOffset and FetchFirstClause. Each absent clause passes null
    /// inside a true-flagged wrapper.
    /// </summary>
    public virtual IMatcher PrepareTemporalSelectMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalSelect preparable = (TdTemporalSelect) xP;
     return this.Factory.CreateTdTemporalSelectMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.TimeOptionExpression.HasValue? PrepareTypeMatcher(((ICompound) preparable.TimeOptionExpression.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Select, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.OrderBy.HasValue? PrepareTypeMatcher(((ICompound) preparable.OrderBy.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.ResultOffset.HasValue? PrepareTypeMatcher(((ICompound) preparable.ResultOffset.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.FetchFirstClause.HasValue? PrepareTypeMatcher(((ICompound) preparable.FetchFirstClause.Value), ctxt): null));
    }
    /// <summary>
    /// ConstraintCharacteristics is a required sequence, so it is cast to
    /// ISequence&lt;ICompound&gt; rather than wrapped as an option. An empty sequence still goes
    /// through PrepareCompoundSequenceTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareTemporalTableConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
    TdTemporalTableConstraintDefinition preparable = (TdTemporalTableConstraintDefinition) xP;
      return this.Factory.CreateTdTemporalTableConstraintDefinitionMatcher(       
        PrepareOptionTypeMatcher(
          true, preparable.ConstraintNameDefinition.HasValue? PrepareTypeMatcher(((ICompound) preparable.ConstraintNameDefinition.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.TimeOptionExpression.HasValue? PrepareTypeMatcher(((ICompound) preparable.TimeOptionExpression.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.TableConstraint, ctxt), 
        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) preparable.ConstraintCharacteristics, ctxt));
    }
    /// <summary>
    /// Mirrors the other temporal statements, with Update as the required compound.
    /// </summary>
    public virtual IMatcher PrepareTemporalUpdateMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporalUpdate preparable = (TdTemporalUpdate) xP;
      return this.Factory.CreateTdTemporalUpdateMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.ValidTime.HasValue? PrepareTypeMatcher(preparable.ValidTime.Value, ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Update, ctxt));
    }
    /// <summary>
    /// Temporary is an optional atom, and TableOrIndexName is the required compound after it.
    /// </summary>
    public virtual IMatcher PrepareTemporaryMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTemporary preparable = (TdTemporary) xP;
      return this.Factory.CreateTdTemporaryMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.Temporary.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Temporary.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.TableOrIndexName, ctxt));
    }
    /// <summary>
    /// The only child is an atom, so it goes straight to PrepareAtomValueMatcher without an option
    /// wrapper.
    /// </summary>
    public virtual IMatcher PrepareTimeDateWZControlMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimeDateWZControl preparable = (TdTimeDateWZControl) xP;
      return this.Factory.CreateTdTimeDateWZControlMatcher(
        PrepareAtomValueMatcher((Atom) preparable.TimeDateNumber, ctxt));
    }
    /// <summary>
    /// All five fields are optional. Aas and Of are atoms flagged false, and TimeExpression,
    /// QueryExpression and AliasName are compounds flagged true. A node with nothing set still
    /// yields five wrapper calls, each with a null inner matcher.
    /// </summary>
    public virtual IMatcher PrepareTimeOptionAsOfMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimeOptionAsOf preparable = (TdTimeOptionAsOf) xP;
      return this.Factory.CreateTdTimeOptionAsOfMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.Aas.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Aas.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.Of.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Of.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.TimeExpression.HasValue? PrepareTypeMatcher(((ICompound) preparable.TimeExpression.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.QueryExpression.HasValue? PrepareTypeMatcher(((ICompound) preparable.QueryExpression.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.AliasName.HasValue? PrepareTypeMatcher(((ICompound) preparable.AliasName.Value), ctxt): null));
    }
    /// <summary>
    /// TdTimeOption1, TdTimeOption2 and AsOf are passed uncast, like ValidTime above. The optional
    /// And atom sits between the two time options in the factory order.
    /// </summary>
    public virtual IMatcher PrepareTimeOptionExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimeOptionExpression preparable = (TdTimeOptionExpression) xP;
      return this.Factory.CreateTdTimeOptionExpressionMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.TdTimeOption1.HasValue? PrepareTypeMatcher(preparable.TdTimeOption1.Value, ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.And.HasValue? PrepareAtomValueMatcher(((Atom) preparable.And.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.TdTimeOption2.HasValue? PrepareTypeMatcher(preparable.TdTimeOption2.Value, ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.AsOf.HasValue? PrepareTypeMatcher(preparable.AsOf.Value, ctxt): null));
    }
    /// <summary>
    /// Transactiontime is a required atom and is not wrapped. It sits between the optional Keyword
    /// atom and the optional AsOf compound.
    /// </summary>
    public virtual IMatcher PrepareTimeOptionTransactionTimeMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimeOptionTransactionTime preparable = (TdTimeOptionTransactionTime) xP;
      return this.Factory.CreateTdTimeOptionTransactionTimeMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.Keyword.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Keyword.Value), ctxt): null), 
        PrepareAtomValueMatcher((Atom) preparable.Transactiontime, ctxt), 
        PrepareOptionTypeMatcher(
          true, preparable.AsOf.HasValue? PrepareTypeMatcher(preparable.AsOf.Value, ctxt): null));
    }
    /// <summary>
    /// Keyword and ValidTime are optional atoms flagged false. PeriodLiteral and PeriodConstructor
    /// are optional compounds cast to ICompound, while AsOf is passed uncast.
    /// </summary>
    public virtual IMatcher PrepareTimeOptionValidTimeMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimeOptionValidTime preparable = (TdTimeOptionValidTime) xP;
      return this.Factory.CreateTdTimeOptionValidTimeMatcher(
        PrepareOptionTypeMatcher(
          false, preparable.Keyword.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Keyword.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          false, preparable.ValidTime.HasValue? PrepareAtomValueMatcher(((Atom) preparable.ValidTime.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.PeriodLiteral.HasValue? PrepareTypeMatcher(((ICompound) preparable.PeriodLiteral.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.PeriodConstructor.HasValue? PrepareTypeMatcher(((ICompound) preparable.PeriodConstructor.Value), ctxt): null), 
        PrepareOptionTypeMatcher(
          true, preparable.AsOf.HasValue? PrepareTypeMatcher(preparable.AsOf.Value, ctxt): null));
    }
    /// <summary>
    /// WithTimeZone is optional and comes before the required Expr compound.
    /// </summary>
    public virtual IMatcher PrepareTimestampExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimestampExpression preparable = (TdTimestampExpression) xP;
      return this.Factory.CreateTdTimestampExpressionMatcher(
        PrepareOptionTypeMatcher(
          true, preparable.WithTimeZone.HasValue? PrepareTypeMatcher(((ICompound) preparable.WithTimeZone.Value), ctxt): null), 
        PrepareTypeMatcher((ICompound) preparable.Expr, ctxt));
    }
    /// <summary>
    /// The Value child is a compound, so the zone expression itself is matched through
    /// PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareTimeZoneExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTimeZoneExpression preparable = (TdTimeZoneExpression) xP;
      return this.Factory.CreateTdTimeZoneExpressionMatcher(
        PrepareTypeMatcher((ICompound) preparable.Value, ctxt));
    }
    /// <summary>
    /// Value is required and prepared as a compound. Percent is an optional atom, so a TOP without
    /// PERCENT yields PrepareOptionTypeMatcher(false, null) as the second argument.
    /// </summary>
    public virtual IMatcher PrepareTopSetQuantifierMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTopSetQuantifier preparable = (TdTopSetQuantifier) xP;
      return this.Factory.CreateTdTopSetQuantifierMatcher(
        PrepareTypeMatcher((ICompound) preparable.Value, ctxt), 
        PrepareOptionTypeMatcher(
          false, preparable.Percent.HasValue? PrepareAtomValueMatcher(((Atom) preparable.Percent.Value), ctxt): null));
    }
    /// <summary>
    /// Differs from the literal-expression variant only in its cast type and factory method. Both
    /// hand their Value compound to PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareTopSetValueHostParameterMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTopSetValueHostParameter preparable = (TdTopSetValueHostParameter) xP;
      return this.Factory.CreateTdTopSetValueHostParameterMatcher(
        PrepareTypeMatcher((ICompound) preparable.Value, ctxt));
    }
    /// <summary>
    /// The node type is fixed by the cast, so a host-parameter node passed here throws instead of
    /// being matched as a literal.
    /// </summary>
    public virtual IMatcher PrepareTopSetValueLiteralExprMatcher(ICompound xP, IPrepareContext ctxt) {
      TdTopSetValueLiteralExpr preparable = (TdTopSetValueLiteralExpr) xP;
      return this.Factory.CreateTdTopSetValueLiteralExprMatcher(
        PrepareTypeMatcher((ICompound) preparable.Value, ctxt));
    }
  }
}
