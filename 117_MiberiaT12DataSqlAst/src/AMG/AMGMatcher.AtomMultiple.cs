/*
 * Turns parsed SQL syntax nodes into matcher objects, with one virtual method per node type. Each
 * method casts the incoming ICompound to its concrete node type and builds a child matcher for
 * each field it reads. It then hands those children to the matching Create method on this.Factory.
 * Single values go through PrepareTypeMatcher or PrepareAtomValueMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, optional fields through PrepareOptionTypeMatcher and two-way
 * alternatives through PrepareChoiceTypeMatcher. The same ctxt is passed unchanged into every
 * child call, and C# evaluates arguments left to right, so children are prepared in the order they
 * are listed. Node types whose methods read no fields map straight to an argument-less factory
 * call.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Matching;

  /// <summary>
  /// This matcher processor is for internal use.
  /// </summary>
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    #region TdTrimOperands MatcherProcessor
    /// <summary>
    /// Builds the matcher for a trim operand from an optional compound Specification, an optional
    /// atom Charset and the required Source. The true flag goes with the PrepareTypeMatcher result
    /// and false with the PrepareAtomValueMatcher result. Every optional field in this class
    /// follows that pairing.
    /// </summary>
    public virtual IMatcher PrepareTrimOperandsMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // This is a direct cast, so an xP of another node type throws InvalidCastException. A null
      // xP fails with NullReferenceException at the first field read.
      var source = (TdTrimOperands)xP;
      
      // When Specification has no value, the ternary yields null and PrepareTypeMatcher is not
      // called. An absent field still fills its argument slot, so the factory gets three arguments
      // in Specification, Charset, Source order.
      return  this.Factory.CreateTdTrimOperandsMatcher(
          this.PrepareOptionTypeMatcher(true, source.Specification.HasValue ? this.PrepareTypeMatcher(source.Specification.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(false, source.Charset.HasValue ? this.PrepareAtomValueMatcher(source.Charset.Value, ctxt) : null),
          this.PrepareTypeMatcher(source.Source, ctxt));
    }
    #endregion

    #region TdUnicodeCharacterName MatcherProcessor
    /// <summary>
    /// Pairs an atom Name with a compound EscapeSpecifier. Neither field is optional, so both are
    /// prepared unconditionally.
    /// </summary>
    public virtual IMatcher PrepareUnicodeCharacterNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUnicodeCharacterName)xP;
      
      return  this.Factory.CreateTdUnicodeCharacterNameMatcher(
          this.PrepareAtomValueMatcher(source.Name, ctxt),
          this.PrepareTypeMatcher(source.EscapeSpecifier, ctxt));
    }
    #endregion

    #region TdUnicodeConcatenation MatcherProcessor
    public virtual IMatcher PrepareUnicodeConcatenationMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUnicodeConcatenation)xP;
      
      // Values is a list, so it becomes one argument through PrepareCompoundSequenceTypeMatcher,
      // not one matcher per element. EscapeSpecifier follows as a single compound.
      return  this.Factory.CreateTdUnicodeConcatenationMatcher(
          this.PrepareCompoundSequenceTypeMatcher(source.Values, ctxt),
          this.PrepareTypeMatcher(source.EscapeSpecifier, ctxt));
    }
    #endregion

    #region TdUnPivotInAsLiteral MatcherProcessor
    /// <summary>
    /// Wraps the single atom Literal, giving a matcher with exactly one child.
    /// </summary>
    public virtual IMatcher PrepareUnPivotInAsLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUnPivotInAsLiteral)xP;
      
      return  this.Factory.CreateTdUnPivotInAsLiteralMatcher(
          this.PrepareAtomValueMatcher(source.Literal, ctxt));
    }
    #endregion

    #region TdUnpivotInItem MatcherProcessor
    /// <summary>
    /// Columns holds one of two alternatives, chosen by Kind, followed by an optional compound
    /// AsLiteral.
    /// </summary>
    public virtual IMatcher PrepareUnpivotInItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUnpivotInItem)xP;
      
      // The choice matcher receives Kind as an int plus the matcher of the selected branch only,
      // because the ternary evaluates just one side. Kind 1 prepares Value1. Any other Kind, for
      // example 2, prepares Value2, and the int tag passed along keeps that actual value.
      return  this.Factory.CreateTdUnpivotInItemMatcher(
          this.PrepareChoiceTypeMatcher((int)source.Columns.Kind, 
            source.Columns.Kind == 1? this.PrepareTypeMatcher(source.Columns.Value1, ctxt): this.PrepareTypeMatcher(source.Columns.Value2, ctxt)),
          this.PrepareOptionTypeMatcher(true, source.AsLiteral.HasValue ? this.PrepareTypeMatcher(source.AsLiteral.Value, ctxt) : null));
    }
    #endregion

    #region TdUsingNameValues MatcherProcessor
    /// <summary>
    /// The only child is the UsingSpecs list, wrapped as one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareUsingNameValuesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUsingNameValues)xP;
      
      return  this.Factory.CreateTdUsingNameValuesMatcher(
          this.PrepareCompoundSequenceTypeMatcher(source.UsingSpecs, ctxt));
    }
    #endregion

    #region TdUsingRequestModifier MatcherProcessor
    /// <summary>
    /// Passes four arguments in order: optional atom Lpar, the ColumnElements list, optional atom
    /// Rpar and the StatementRequest list.
    /// </summary>
    public virtual IMatcher PrepareUsingRequestModifierMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUsingRequestModifier)xP;
      
      // Lpar and Rpar are tested independently. A node with only Lpar present produces one
      // PrepareOptionTypeMatcher call with a prepared atom and one with null.
      return  this.Factory.CreateTdUsingRequestModifierMatcher(
          this.PrepareOptionTypeMatcher(false, source.Lpar.HasValue ? this.PrepareAtomValueMatcher(source.Lpar.Value, ctxt) : null),
          this.PrepareCompoundSequenceTypeMatcher(source.ColumnElements, ctxt),
          this.PrepareOptionTypeMatcher(false, source.Rpar.HasValue ? this.PrepareAtomValueMatcher(source.Rpar.Value, ctxt) : null),
          this.PrepareCompoundSequenceTypeMatcher(source.StatementRequest, ctxt));
    }
    #endregion

    #region TdUsingRequestModifierColumn MatcherProcessor
    /// <summary>
    /// Builds six children in order: Name, optional Lpar, DataType, optional Rpar, the Attributes
    /// list and optional AsDefferredLocator. The Create method depends on this positional order.
    /// </summary>
    public virtual IMatcher PrepareUsingRequestModifierColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUsingRequestModifierColumn)xP;
      
      // DataType is required even when the surrounding Lpar and Rpar are absent, so it is always
      // prepared.
      return  this.Factory.CreateTdUsingRequestModifierColumnMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt),
          this.PrepareOptionTypeMatcher(false, source.Lpar.HasValue ? this.PrepareAtomValueMatcher(source.Lpar.Value, ctxt) : null),
          this.PrepareTypeMatcher(source.DataType, ctxt),
          this.PrepareOptionTypeMatcher(false, source.Rpar.HasValue ? this.PrepareAtomValueMatcher(source.Rpar.Value, ctxt) : null),
          this.PrepareCompoundSequenceTypeMatcher(source.Attributes, ctxt),
          this.PrepareOptionTypeMatcher(true, source.AsDefferredLocator.HasValue ? this.PrepareTypeMatcher(source.AsDefferredLocator.Value, ctxt) : null));
    }
    #endregion

    #region TdUsingSpec MatcherProcessor
    /// <summary>
    /// Name is a single compound and ExpressionList is a list; both are required.
    /// </summary>
    public virtual IMatcher PrepareUsingSpecMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdUsingSpec)xP;
      
      return  this.Factory.CreateTdUsingSpecMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt),
          this.PrepareCompoundSequenceTypeMatcher(source.ExpressionList, ctxt));
    }
    #endregion

    #region TdValidTime MatcherProcessor
    /// <summary>
    /// No fields are read after the cast, so the resulting matcher depends only on the node being a
    /// TdValidTime.
    /// </summary>
    public virtual IMatcher PrepareValidTimeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // The cast still throws InvalidCastException for a node of any other type, even though
      // nothing is read from source.
      var source = (TdValidTime)xP;
      
      return  this.Factory.CreateTdValidTimeMatcher();
    }
    #endregion

    #region TdTransactionTime MatcherProcessor
    /// <summary>
    /// Has the same shape as the valid-time case: a type-checking cast followed by a factory call
    /// with no children.
    /// </summary>
    public virtual IMatcher PrepareTransactionTimeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdTransactionTime)xP;
      
      return  this.Factory.CreateTdTransactionTimeMatcher();
    }
    #endregion

    #region TdSystemTime MatcherProcessor
    /// <summary>
    /// A field-less node, so its factory method takes no arguments.
    /// </summary>
    public virtual IMatcher PrepareSystemTimeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdSystemTime)xP;
      
      return  this.Factory.CreateTdSystemTimeMatcher();
    }
    #endregion

    #region TdValues MatcherProcessor
    /// <summary>
    /// Reads no fields; the factory call carries no child matchers.
    /// </summary>
    public virtual IMatcher PrepareValuesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdValues)xP;
      
      return  this.Factory.CreateTdValuesMatcher();
    }
    #endregion

    #region TdHash MatcherProcessor
    /// <summary>
    /// A field-less node mapped directly to its own factory method.
    /// </summary>
    public virtual IMatcher PrepareHashMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdHash)xP;
      
      return  this.Factory.CreateTdHashMatcher();
    }
    #endregion

    #region TdValuesSequence MatcherProcessor
    /// <summary>
    /// Sequenced is an optional atom. When it has no value, null is passed into
    /// PrepareOptionTypeMatcher with the false flag.
    /// </summary>
    public virtual IMatcher PrepareValuesSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdValuesSequence)xP;
      
      return  this.Factory.CreateTdValuesSequenceMatcher(
          this.PrepareOptionTypeMatcher(false, source.Sequenced.HasValue ? this.PrepareAtomValueMatcher(source.Sequenced.Value, ctxt) : null));
    }
    #endregion

    #region TdVersionChar MatcherProcessor
    /// <summary>
    /// Has a single compound child, VersionChar.
    /// </summary>
    public virtual IMatcher PrepareVersionCharMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdVersionChar)xP;
      
      return  this.Factory.CreateTdVersionCharMatcher(
          this.PrepareTypeMatcher(source.VersionChar, ctxt));
    }
    #endregion

    #region TdVolatileTableScope MatcherProcessor
    /// <summary>
    /// Reads no fields, so only the cast and an argument-less factory call remain.
    /// </summary>
    public virtual IMatcher PrepareVolatileTableScopeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdVolatileTableScope)xP;
      
      return  this.Factory.CreateTdVolatileTableScopeMatcher();
    }
    #endregion

    #region TdWhenElse MatcherProcessor
    /// <summary>
    /// Builds five children in order: Condition, the ThenList list, the AdditionalWhen list, an
    /// optional atom Else and the ElseList list.
    /// </summary>
    public virtual IMatcher PrepareWhenElseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWhenElse)xP;
      
      return  this.Factory.CreateTdWhenElseMatcher(
          this.PrepareTypeMatcher(source.Condition, ctxt),
          this.PrepareCompoundSequenceTypeMatcher(source.ThenList, ctxt),
          this.PrepareCompoundSequenceTypeMatcher(source.AdditionalWhen, ctxt),
          this.PrepareOptionTypeMatcher(false, source.Else.HasValue ? this.PrepareAtomValueMatcher(source.Else.Value, ctxt) : null),
          this.PrepareCompoundSequenceTypeMatcher(source.ElseList, ctxt));
    }
    #endregion

    #region TdWindowOrderBy MatcherProcessor
    /// <summary>
    /// Takes the Columns list, then optional atoms Reset and When, then an optional compound
    /// Expression.
    /// </summary>
    public virtual IMatcher PrepareWindowOrderByMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWindowOrderBy)xP;
      
      return  this.Factory.CreateTdWindowOrderByMatcher(
          this.PrepareCompoundSequenceTypeMatcher(source.Columns, ctxt),
          this.PrepareOptionTypeMatcher(false, source.Reset.HasValue ? this.PrepareAtomValueMatcher(source.Reset.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(false, source.When.HasValue ? this.PrepareAtomValueMatcher(source.When.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(true, source.Expression.HasValue ? this.PrepareTypeMatcher(source.Expression.Value, ctxt) : null));
    }
    #endregion

    #region TdWindowSpecification MatcherProcessor
    /// <summary>
    /// All five parts are optional compounds carrying the true flag. A node with none of them
    /// present still makes five PrepareOptionTypeMatcher calls, each given null.
    /// </summary>
    public virtual IMatcher PrepareWindowSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWindowSpecification)xP;
      
      return  this.Factory.CreateTdWindowSpecificationMatcher(
          this.PrepareOptionTypeMatcher(true, source.ExistingWindowName.HasValue ? this.PrepareTypeMatcher(source.ExistingWindowName.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(true, source.PartitionClause.HasValue ? this.PrepareTypeMatcher(source.PartitionClause.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(true, source.OrderByClause.HasValue ? this.PrepareTypeMatcher(source.OrderByClause.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(true, source.WithTies.HasValue ? this.PrepareTypeMatcher(source.WithTies.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(true, source.FrameClause.HasValue ? this.PrepareTypeMatcher(source.FrameClause.Value, ctxt) : null));
    }
    #endregion

    #region TdWithClause MatcherProcessor
    /// <summary>
    /// Expr1 and Columns are lists placed around an optional atom By. The factory receives them in
    /// the order Expr1, By, Columns.
    /// </summary>
    public virtual IMatcher PrepareWithClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithClause)xP;
      
      return  this.Factory.CreateTdWithClauseMatcher(
          this.PrepareCompoundSequenceTypeMatcher(source.Expr1, ctxt),
          this.PrepareOptionTypeMatcher(false, source.By.HasValue ? this.PrepareAtomValueMatcher(source.By.Value, ctxt) : null),
          this.PrepareCompoundSequenceTypeMatcher(source.Columns, ctxt));
    }
    #endregion

    #region TdWithDeletedRows MatcherProcessor
    /// <summary>
    /// A keyword-only node with no children.
    /// </summary>
    public virtual IMatcher PrepareWithDeletedRowsMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithDeletedRows)xP;
      
      return  this.Factory.CreateTdWithDeletedRowsMatcher();
    }
    #endregion

    #region TdWithError MatcherProcessor
    /// <summary>
    /// Mirrors the other field-less nodes: a cast, then a factory call without arguments.
    /// </summary>
    public virtual IMatcher PrepareWithErrorMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithError)xP;
      
      return  this.Factory.CreateTdWithErrorMatcher();
    }
    #endregion

    #region TdWithInsertInto MatcherProcessor
    /// <summary>
    /// Into is optional and SaveTable is required. An absent Into never skips preparing SaveTable.
    /// </summary>
    public virtual IMatcher PrepareWithInsertIntoMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithInsertInto)xP;
      
      return  this.Factory.CreateTdWithInsertIntoMatcher(
          this.PrepareOptionTypeMatcher(false, source.Into.HasValue ? this.PrepareAtomValueMatcher(source.Into.Value, ctxt) : null),
          this.PrepareTypeMatcher(source.SaveTable, ctxt));
    }
    #endregion

    #region TdWithDelete MatcherProcessor
    /// <summary>
    /// Reads no fields after the cast.
    /// </summary>
    public virtual IMatcher PrepareWithDeleteMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithDelete)xP;
      
      return  this.Factory.CreateTdWithDeleteMatcher();
    }
    #endregion

    #region TdWithIsolatedLoading MatcherProcessor
    /// <summary>
    /// No and Concurrent are independent optional atoms. All four presence combinations lead to the
    /// same two-argument factory call.
    /// </summary>
    public virtual IMatcher PrepareWithIsolatedLoadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithIsolatedLoading)xP;
      
      return  this.Factory.CreateTdWithIsolatedLoadingMatcher(
          this.PrepareOptionTypeMatcher(false, source.No.HasValue ? this.PrepareAtomValueMatcher(source.No.Value, ctxt) : null),
          this.PrepareOptionTypeMatcher(false, source.Concurrent.HasValue ? this.PrepareAtomValueMatcher(source.Concurrent.Value, ctxt) : null));
    }
    #endregion

    #region TdWithNoBom MatcherProcessor
    /// <summary>
    /// Its single optional atom No is passed with the false flag.
    /// </summary>
    public virtual IMatcher PrepareWithNoBomMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithNoBom)xP;
      
      return  this.Factory.CreateTdWithNoBomMatcher(
          this.PrepareOptionTypeMatcher(false, source.No.HasValue ? this.PrepareAtomValueMatcher(source.No.Value, ctxt) : null));
    }
    #endregion

    #region TdWithTies MatcherProcessor
    /// <summary>
    /// A field-less node mapped to an argument-less factory method.
    /// </summary>
    public virtual IMatcher PrepareWithTiesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdWithTies)xP;
      
      return  this.Factory.CreateTdWithTiesMatcher();
    }
    #endregion

    #region TdXmlAttributes MatcherProcessor
    /// <summary>
    /// The AttributesElement list is the only child.
    /// </summary>
    public virtual IMatcher PrepareXmlAttributesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdXmlAttributes)xP;
      
      return  this.Factory.CreateTdXmlAttributesMatcher(
          this.PrepareCompoundSequenceTypeMatcher(source.AttributesElement, ctxt));
    }
    #endregion

    #region TdXmlDeclaration MatcherProcessor
    /// <summary>
    /// InEx is prepared as an atom value, not as a compound.
    /// </summary>
    public virtual IMatcher PrepareXmlDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdXmlDeclaration)xP;
      
      return  this.Factory.CreateTdXmlDeclarationMatcher(
          this.PrepareAtomValueMatcher(source.InEx, ctxt));
    }
    #endregion

    #region TdXmlRegularColumnDefinition MatcherProcessor
    /// <summary>
    /// Passes the ColumnDefinition compound followed by the Element list.
    /// </summary>
    public virtual IMatcher PrepareXmlRegularColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdXmlRegularColumnDefinition)xP;
      
      return  this.Factory.CreateTdXmlRegularColumnDefinitionMatcher(
          this.PrepareTypeMatcher(source.ColumnDefinition, ctxt),
          this.PrepareCompoundSequenceTypeMatcher(source.Element, ctxt));
    }
    #endregion

    #region TdZoneRoot MatcherProcessor
    /// <summary>
    /// Has a single compound child, Name.
    /// </summary>
    public virtual IMatcher PrepareZoneRootMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdZoneRoot)xP;
      
      return  this.Factory.CreateTdZoneRootMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt));
    }
    #endregion

    #region TdAlterTrigger MatcherProcessor
    /// <summary>
    /// Name is a compound while AlterTriggerKeyword is an atom; they are passed in the order Name,
    /// then keyword.
    /// </summary>
    public virtual IMatcher PrepareAlterTriggerMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdAlterTrigger)xP;
      
      return  this.Factory.CreateTdAlterTriggerMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt),
          this.PrepareAtomValueMatcher(source.AlterTriggerKeyword, ctxt));
    }
    #endregion

    #region TdBeginAtomicTriggeredStatement MatcherProcessor
    /// <summary>
    /// The ProcedureStatements list is the sole child.
    /// </summary>
    public virtual IMatcher PrepareBeginAtomicTriggeredStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdBeginAtomicTriggeredStatement)xP;
      
      return  this.Factory.CreateTdBeginAtomicTriggeredStatementMatcher(
          this.PrepareCompoundSequenceTypeMatcher(source.ProcedureStatements, ctxt));
    }
    #endregion

    #region TdDropTrigger MatcherProcessor
    /// <summary>
    /// One compound child, Name.
    /// </summary>
    public virtual IMatcher PrepareDropTriggerMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdDropTrigger)xP;
      
      return  this.Factory.CreateTdDropTriggerMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt));
    }
    #endregion

    #region TdHelpTrigger MatcherProcessor
    /// <summary>
    /// Has the same one-child shape as the drop-trigger case; only the factory method differs.
    /// </summary>
    public virtual IMatcher PrepareHelpTriggerMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdHelpTrigger)xP;
      
      return  this.Factory.CreateTdHelpTriggerMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt));
    }
    #endregion

    #region TdProceduresTriggeredStatement MatcherProcessor
    /// <summary>
    /// Optional atoms Lpar and Rpar bracket the ProcedureStatements list, and each parenthesis is
    /// checked on its own.
    /// </summary>
    public virtual IMatcher PrepareProceduresTriggeredStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdProceduresTriggeredStatement)xP;
      
      return  this.Factory.CreateTdProceduresTriggeredStatementMatcher(
          this.PrepareOptionTypeMatcher(false, source.Lpar.HasValue ? this.PrepareAtomValueMatcher(source.Lpar.Value, ctxt) : null),
          this.PrepareCompoundSequenceTypeMatcher(source.ProcedureStatements, ctxt),
          this.PrepareOptionTypeMatcher(false, source.Rpar.HasValue ? this.PrepareAtomValueMatcher(source.Rpar.Value, ctxt) : null));
    }
    #endregion

    #region TdRenameTrigger MatcherProcessor
    /// <summary>
    /// Three required children in order: compound OldName, atom Aas, compound NewName.
    /// </summary>
    public virtual IMatcher PrepareRenameTriggerMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdRenameTrigger)xP;
      
      return  this.Factory.CreateTdRenameTriggerMatcher(
          this.PrepareTypeMatcher(source.OldName, ctxt),
          this.PrepareAtomValueMatcher(source.Aas, ctxt),
          this.PrepareTypeMatcher(source.NewName, ctxt));
    }
    #endregion

    #region TdReplaceTriggerStart MatcherProcessor
    /// <summary>
    /// Prepares only the compound Name.
    /// </summary>
    public virtual IMatcher PrepareReplaceTriggerStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdReplaceTriggerStart)xP;
      
      return  this.Factory.CreateTdReplaceTriggerStartMatcher(
          this.PrepareTypeMatcher(source.Name, ctxt));
    }
    #endregion

    #region TdSetTriggeredStatement MatcherProcessor
    /// <summary>
    /// SetClause is prepared as a single compound.
    /// </summary>
    public virtual IMatcher PrepareSetTriggeredStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdSetTriggeredStatement)xP;
      
      return  this.Factory.CreateTdSetTriggeredStatementMatcher(
          this.PrepareTypeMatcher(source.SetClause, ctxt));
    }
    #endregion

    #region TdTriggerOrder MatcherProcessor
    /// <summary>
    /// Number is prepared as an atom value.
    /// </summary>
    public virtual IMatcher PrepareTriggerOrderMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdTriggerOrder)xP;
      
      return  this.Factory.CreateTdTriggerOrderMatcher(
          this.PrepareAtomValueMatcher(source.Number, ctxt));
    }
    #endregion

    #region TdCurrentValidTimeOption MatcherProcessor
    /// <summary>
    /// This and the next three temporal-option nodes read no fields. Each maps to its own
    /// argument-less factory method.
    /// </summary>
    public virtual IMatcher PrepareCurrentValidTimeOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdCurrentValidTimeOption)xP;
      
      return  this.Factory.CreateTdCurrentValidTimeOptionMatcher();
    }
    #endregion

    #region TdNonSequencedValidTimeOption MatcherProcessor
    /// <summary>
    /// Follows the same cast-then-create pattern with no children.
    /// </summary>
    public virtual IMatcher PrepareNonSequencedValidTimeOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdNonSequencedValidTimeOption)xP;
      
      return  this.Factory.CreateTdNonSequencedValidTimeOptionMatcher();
    }
    #endregion

    #region TdNonTemporalOption MatcherProcessor
    /// <summary>
    /// Reads nothing from the cast node.
    /// </summary>
    public virtual IMatcher PrepareNonTemporalOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdNonTemporalOption)xP;
      
      return  this.Factory.CreateTdNonTemporalOptionMatcher();
    }
    #endregion

    #region TdSequencedValidTimeOption MatcherProcessor
    /// <summary>
    /// The last of the field-less temporal options.
    /// </summary>
    public virtual IMatcher PrepareSequencedValidTimeOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdSequencedValidTimeOption)xP;
      
      return  this.Factory.CreateTdSequencedValidTimeOptionMatcher();
    }
    #endregion

    #region TdNewTableTransition MatcherProcessor
    /// <summary>
    /// The new, old-new and old table transitions each carry only AsClause, prepared as a compound.
    /// Only the factory method differs between them.
    /// </summary>
    public virtual IMatcher PrepareNewTableTransitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdNewTableTransition)xP;
      
      return  this.Factory.CreateTdNewTableTransitionMatcher(
          this.PrepareTypeMatcher(source.AsClause, ctxt));
    }
    #endregion

    #region TdOldNewTableTransition MatcherProcessor
    /// <summary>
    /// Same single AsClause child as the new-table case.
    /// </summary>
    public virtual IMatcher PrepareOldNewTableTransitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdOldNewTableTransition)xP;
      
      return  this.Factory.CreateTdOldNewTableTransitionMatcher(
          this.PrepareTypeMatcher(source.AsClause, ctxt));
    }
    #endregion

    #region TdOldTableTransition MatcherProcessor
    /// <summary>
    /// Same single AsClause child, sent to the old-table factory method.
    /// </summary>
    public virtual IMatcher PrepareOldTableTransitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdOldTableTransition)xP;
      
      return  this.Factory.CreateTdOldTableTransitionMatcher(
          this.PrepareTypeMatcher(source.AsClause, ctxt));
    }
    #endregion

    #region TdCharacterSetOrStorageFormat MatcherProcessor
    /// <summary>
    /// Uses the same two-way choice as the unpivot item, but over Value instead of Columns.
    /// </summary>
    public virtual IMatcher PrepareCharacterSetOrStorageFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var source = (TdCharacterSetOrStorageFormat)xP;
      
      // Kind 1 selects Value1 and anything else selects Value2. The int Kind is passed unchanged,
      // so a Kind of 2 yields tag 2 with the Value2 matcher.
      return  this.Factory.CreateTdCharacterSetOrStorageFormatMatcher(
          this.PrepareChoiceTypeMatcher((int)source.Value.Kind, 
            source.Value.Kind == 1? this.PrepareTypeMatcher(source.Value.Value1, ctxt): this.PrepareTypeMatcher(source.Value.Value2, ctxt)));
    }
    #endregion
  }
}
