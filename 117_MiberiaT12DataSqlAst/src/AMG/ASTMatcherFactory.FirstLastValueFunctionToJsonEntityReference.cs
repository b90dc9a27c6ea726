/*
 * Supplies one virtual factory method per Td-prefixed matcher type. Each method takes the
 * sub-matchers for that node's properties, passes them in the same order to a new instance of the
 * like-named type nested in MatcherProcessor, and returns it as IMatcher. No state is kept and no
 * argument is checked, so every call yields a fresh, independent matcher and a null argument
 * reaches the constructor unchanged. Callers build the inner property matchers first and hand them
 * to the outer factory method. A subclass can override any single method to supply a different
 * matcher for that node kind without touching the rest.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
  using Zenletia.Common.Tools.Matching;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;
  public partial class ASTMatcherFactory
  {
    /// <summary>
    /// All three sub-matchers are forwarded by position. Name and expression accept any IMatcher,
    /// but the null-treatment slot is declared as OptionMatcher, so only an instance of that class
    /// can be passed there.
    /// </summary>
    public virtual IMatcher CreateTdFirstLastValueFunctionMatcher(IMatcher NamePropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher NullTreatmentPropMatcher)
    {
      return new MatcherProcessor.TdFirstLastValueFunctionMatcher(NamePropMatcher, ExpressionPropMatcher, NullTreatmentPropMatcher);
    }
    /// <summary>
    /// The set quantifier sits between two IMatcher slots and is the only one of the three declared
    /// as OptionMatcher; the computational operation and value expression matchers are passed on
    /// exactly as given.
    /// </summary>
    public virtual IMatcher CreateTdGeneralSetFunctionMatcher(IMatcher ComputationalOperationPropMatcher, OptionMatcher SetQuantifierPropMatcher, IMatcher ValueExpressionPropMatcher)
    {
      return new MatcherProcessor.TdGeneralSetFunctionMatcher(ComputationalOperationPropMatcher, SetQuantifierPropMatcher, ValueExpressionPropMatcher);
    }
    /// <summary>
    /// The four matchers go to the constructor in the order on expression, using name values, as
    /// clause, column list. CreateTdJsonPublishMatcher has the identical signature, so calling the
    /// wrong one of the two still compiles and builds the other matcher type.
    /// </summary>
    public virtual IMatcher CreateTdGeometryToRowsMatcher(OptionMatcher OnExpressionPropMatcher, OptionMatcher UsingNameValuesPropMatcher, IMatcher AsClausePropMatcher, OptionMatcher ColumnNameListPropMatcher)
    {
      return new MatcherProcessor.TdGeometryToRowsMatcher(OnExpressionPropMatcher, UsingNameValuesPropMatcher, AsClausePropMatcher, ColumnNameListPropMatcher);
    }
    /// <summary>
    /// Both arguments are declared as OptionMatcher and forwarded unchanged.
    /// CreateTdHashbakampFunctionMatcher below has exactly the same parameter list, so mixing the
    /// two up compiles and silently yields the other matcher type.
    /// </summary>
    public virtual IMatcher CreateTdHashampFunctionMatcher(OptionMatcher ValuePropMatcher, OptionMatcher MapOptionPropMatcher)
    {
      return new MatcherProcessor.TdHashampFunctionMatcher(ValuePropMatcher, MapOptionPropMatcher);
    }
    public virtual IMatcher CreateTdHashbakampFunctionMatcher(OptionMatcher ValuePropMatcher, OptionMatcher MapOptionPropMatcher)
    {
      return new MatcherProcessor.TdHashbakampFunctionMatcher(ValuePropMatcher, MapOptionPropMatcher);
    }
    /// <summary>
    /// The column matcher is an ISeqMatcher whose element type is SqlName. Nothing here checks its
    /// contents, so how an empty sequence is handled is left entirely to that matcher.
    /// </summary>
    public virtual IMatcher CreateTdHashByMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
    {
      return new MatcherProcessor.TdHashByMatcher(ColumnsPropMatcher);
    }
    /// <summary>
    /// Alias and returns clause stay single matchers, while the parameter list is a sequence
    /// matcher over TdParamFormatAsName. All three are passed on in declaration order.
    /// </summary>
    public virtual IMatcher CreateTdJsonAggOrComposeMatcher(IMatcher AliasPropMatcher, ISeqMatcher<TdParamFormatAsName> ParamListPropMatcher, OptionMatcher ReturnsClausePropMatcher)
    {
      return new MatcherProcessor.TdJsonAggOrComposeMatcher(AliasPropMatcher, ParamListPropMatcher, ReturnsClausePropMatcher);
    }
    public virtual IMatcher CreateTdJsonGetValueFunctionMatcher(IMatcher JsonObjectPropMatcher, IMatcher JsonPathPropMatcher, IMatcher AsDataTypePropMatcher)
    {
      return new MatcherProcessor.TdJsonGetValueFunctionMatcher(JsonObjectPropMatcher, JsonPathPropMatcher, AsDataTypePropMatcher);
    }
    public virtual IMatcher CreateTdJsonPublishMatcher(OptionMatcher OnExpressionPropMatcher, OptionMatcher UsingNameValuesPropMatcher, IMatcher AsClausePropMatcher, OptionMatcher ColumnNameListPropMatcher)
    {
      return new MatcherProcessor.TdJsonPublishMatcher(OnExpressionPropMatcher, UsingNameValuesPropMatcher, AsClausePropMatcher, ColumnNameListPropMatcher);
    }
    /// <summary>
    /// Only the first of the five parameters is an OptionMatcher; the next four are all IMatcher.
    /// Swapping, for example, the input query and shred statement arguments compiles without
    /// complaint and changes which property each matcher is bound to.
    /// </summary>
    public virtual IMatcher CreateTdJsonShredBatchFunctionMatcher(OptionMatcher TdSyslibDotPropMatcher, IMatcher JsonShredBatchAliasPropMatcher, IMatcher InputQueryPropMatcher, IMatcher ShredStatementPropMatcher, IMatcher ResultCodePropMatcher)
    {
      return new MatcherProcessor.TdJsonShredBatchFunctionMatcher(TdSyslibDotPropMatcher, JsonShredBatchAliasPropMatcher, InputQueryPropMatcher, ShredStatementPropMatcher, ResultCodePropMatcher);
    }
    /// <summary>
    /// LocalOrderBy, Quantile and Rank all use ISeqMatcher&lt;SqlOrderDirection&gt; for their
    /// column or sort sequence. The local flag comes first here, as an OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateTdLocalOrderByMatcher(OptionMatcher LocalPropMatcher, ISeqMatcher<SqlOrderDirection> ColumnsPropMatcher)
    {
      return new MatcherProcessor.TdLocalOrderByMatcher(LocalPropMatcher, ColumnsPropMatcher);
    }
    /// <summary>
    /// The null handling, output and using phase factories each take one QuotedString matcher and
    /// forward it. They differ only in the type they construct, so the method chosen alone decides
    /// which matcher comes back.
    /// </summary>
    public virtual IMatcher CreateTdNullHandlingMatcher(IMatcher QuotedStringPropMatcher)
    {
      return new MatcherProcessor.TdNullHandlingMatcher(QuotedStringPropMatcher);
    }
    public virtual IMatcher CreateTdOutputMatcher(IMatcher QuotedStringPropMatcher)
    {
      return new MatcherProcessor.TdOutputMatcher(QuotedStringPropMatcher);
    }
    /// <summary>
    /// The quantile literal is a single IMatcher and the sort expression a sequence matcher. They
    /// are forwarded in that order, literal first.
    /// </summary>
    public virtual IMatcher CreateTdQuantileFunctionMatcher(IMatcher QuantileLiteralPropMatcher, ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher)
    {
      return new MatcherProcessor.TdQuantileFunctionMatcher(QuantileLiteralPropMatcher, SortExpressionPropMatcher);
    }
    /// <summary>
    /// Worked case: two calls with the same sort matcher return two distinct TdRankFunctionMatcher
    /// objects, because new runs on every call. Comparing the two results by reference therefore
    /// gives false, even though their inputs are identical.
    /// </summary>
    public virtual IMatcher CreateTdRankFunctionMatcher(ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher)
    {
      return new MatcherProcessor.TdRankFunctionMatcher(SortExpressionPropMatcher);
    }
    public virtual IMatcher CreateTdReturnsElementsMatcher(IMatcher ReturnsKeywordPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DataTypeAttributePropMatcher)
    {
      return new MatcherProcessor.TdReturnsElementsMatcher(ReturnsKeywordPropMatcher, DataTypePropMatcher, DataTypeAttributePropMatcher);
    }
    /// <summary>
    /// The returns value is declared as a ChoiceMatcher rather than OptionMatcher or plain
    /// IMatcher, and that declared type is the only constraint imposed here. The returns slot of
    /// CreateTdUDFMatcher below uses the same type.
    /// </summary>
    public virtual IMatcher CreateTdReturnsNameOrListMatcher(ChoiceMatcher ReturnsValuePropMatcher)
    {
      return new MatcherProcessor.TdReturnsNameOrListMatcher(ReturnsValuePropMatcher);
    }
    /// <summary>
    /// Sysfnlib is an OptionMatcher, values a plain IMatcher, and returns elements a sequence
    /// matcher over TdReturnsElements. All three reach the constructor in that order.
    /// </summary>
    public virtual IMatcher CreateTdSplitToTableMatcher(OptionMatcher SysfnlibPropMatcher, IMatcher ValuesPropMatcher, ISeqMatcher<TdReturnsElements> ReturnsElementsPropMatcher)
    {
      return new MatcherProcessor.TdSplitToTableMatcher(SysfnlibPropMatcher, ValuesPropMatcher, ReturnsElementsPropMatcher);
    }
    /// <summary>
    /// The Sysfnlib, SysFnLibDot and SysLibDot matchers take no constructor arguments, so this
    /// factory cannot configure them. Overriding these methods is the way to substitute a different
    /// matcher.
    /// </summary>
    public virtual IMatcher CreateTdSysfnlibMatcher()
    {
      return new MatcherProcessor.TdSysfnlibMatcher();
    }
    public virtual IMatcher CreateTdSysFnLibDotMatcher()
    {
      return new MatcherProcessor.TdSysFnLibDotMatcher();
    }
    public virtual IMatcher CreateTdSysLibDotMatcher()
    {
      return new MatcherProcessor.TdSysLibDotMatcher();
    }
    /// <summary>
    /// Options are a sequence matcher over the interface type ITdTableFunctionOption. The as clause
    /// and column-names sequence are OptionMatcher, and the function matcher is the only plain
    /// IMatcher.
    /// </summary>
    public virtual IMatcher CreateTdTableFunctionMatcher(IMatcher FunctionPropMatcher, ISeqMatcher<ITdTableFunctionOption> OptionsPropMatcher, OptionMatcher AsClausePropMatcher, OptionMatcher ColumnNamesSequencePropMatcher)
    {
      return new MatcherProcessor.TdTableFunctionMatcher(FunctionPropMatcher, OptionsPropMatcher, AsClausePropMatcher, ColumnNamesSequencePropMatcher);
    }
    public virtual IMatcher CreateTdTryCastMatcher(IMatcher InstringPropMatcher, IMatcher TypePropMatcher)
    {
      return new MatcherProcessor.TdTryCastMatcher(InstringPropMatcher, TypePropMatcher);
    }
    /// <summary>
    /// The function matcher is paired with a ChoiceMatcher for returns. The window UDF factory
    /// further down pairs the function matcher with a plain IMatcher instead.
    /// </summary>
    public virtual IMatcher CreateTdUDFMatcher(IMatcher FunctionPropMatcher, ChoiceMatcher ReturnsPropMatcher)
    {
      return new MatcherProcessor.TdUDFMatcher(FunctionPropMatcher, ReturnsPropMatcher);
    }
    /// <summary>
    /// The sysfnlib dot and with ordinality matchers are both OptionMatcher and sit on either side
    /// of the argument list matcher. Positional forwarding preserves that first, middle, last
    /// order.
    /// </summary>
    public virtual IMatcher CreateTdUnnestFunctionMatcher(OptionMatcher SysfnlibDotPropMatcher, IMatcher ArgListPropMatcher, OptionMatcher WithOrdinalityPropMatcher)
    {
      return new MatcherProcessor.TdUnnestFunctionMatcher(SysfnlibDotPropMatcher, ArgListPropMatcher, WithOrdinalityPropMatcher);
    }
    public virtual IMatcher CreateTdUsingPhaseMatcher(IMatcher QuotedStringPropMatcher)
    {
      return new MatcherProcessor.TdUsingPhaseMatcher(QuotedStringPropMatcher);
    }
    public virtual IMatcher CreateTdNameOnOptionMatcher(IMatcher NamePropMatcher)
    {
      return new MatcherProcessor.TdNameOnOptionMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateTdQueryOnOptionMatcher(IMatcher QueryPropMatcher)
    {
      return new MatcherProcessor.TdQueryOnOptionMatcher(QueryPropMatcher);
    }
    public virtual IMatcher CreateTdWindowUDFMatcher(IMatcher FunctionPropMatcher, IMatcher NameOrSpecificationPropMatcher)
    {
      return new MatcherProcessor.TdWindowUDFMatcher(FunctionPropMatcher, NameOrSpecificationPropMatcher);
    }
    /// <summary>
    /// The strip and preserve keyword matchers take no arguments, so each call simply yields a new
    /// instance.
    /// </summary>
    public virtual IMatcher CreateTdStripKeywordMatcher()
    {
      return new MatcherProcessor.TdStripKeywordMatcher();
    }
    public virtual IMatcher CreateTdPreserveKeywordMatcher()
    {
      return new MatcherProcessor.TdPreserveKeywordMatcher();
    }
    public virtual IMatcher CreateTdXmlAggMatcher(IMatcher XmlValueExprPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ReturningPropMatcher)
    {
      return new MatcherProcessor.TdXmlAggMatcher(XmlValueExprPropMatcher, OrderByPropMatcher, ReturningPropMatcher);
    }
    public virtual IMatcher CreateTdXmlCommonFunctionsMatcher(IMatcher FunctionNamePropMatcher, OptionMatcher NamePropMatcher, ISeqMatcher<SqlExpr> ExprPropMatcher, OptionMatcher ReturningPropMatcher)
    {
      return new MatcherProcessor.TdXmlCommonFunctionsMatcher(FunctionNamePropMatcher, NamePropMatcher, ExprPropMatcher, ReturningPropMatcher);
    }
    /// <summary>
    /// Nine arguments: one IMatcher followed by eight OptionMatcher values, among them Comma,
    /// Comma1 and Comma2. Because the eight share a type, a reordering at the call site compiles.
    /// The constructor receives them exactly as listed, so Comma1 is always the fourth argument and
    /// Comma2 the sixth.
    /// </summary>
    public virtual IMatcher CreateTdXmlElementMatcher(IMatcher ElementNamePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher NamespaceDeclarationPropMatcher, OptionMatcher Comma1PropMatcher, OptionMatcher AttributesPropMatcher, OptionMatcher Comma2PropMatcher, OptionMatcher XmlValueExprPropMatcher, OptionMatcher OptionOnNullPropMatcher, OptionMatcher ReturningPropMatcher)
    {
      return new MatcherProcessor.TdXmlElementMatcher(ElementNamePropMatcher, CommaPropMatcher, NamespaceDeclarationPropMatcher, Comma1PropMatcher, AttributesPropMatcher, Comma2PropMatcher, XmlValueExprPropMatcher, OptionOnNullPropMatcher, ReturningPropMatcher);
    }
    /// <summary>
    /// The namespaces and comma options come first, then the forest element values as a sequence
    /// matcher over SqlExpr, then the on-null and returning options.
    /// </summary>
    public virtual IMatcher CreateTdXmlForestMatcher(OptionMatcher NamespacesPropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<SqlExpr> ForestElementValuePropMatcher, OptionMatcher OptionOnNullPropMatcher, OptionMatcher ReturningPropMatcher)
    {
      return new MatcherProcessor.TdXmlForestMatcher(NamespacesPropMatcher, CommaPropMatcher, ForestElementValuePropMatcher, OptionOnNullPropMatcher, ReturningPropMatcher);
    }
    public virtual IMatcher CreateTdXmlParseMatcher(IMatcher DocumentContentPropMatcher, IMatcher ExprPropMatcher, IMatcher PreserveOrStripPropMatcher)
    {
      return new MatcherProcessor.TdXmlParseMatcher(DocumentContentPropMatcher, ExprPropMatcher, PreserveOrStripPropMatcher);
    }
    public virtual IMatcher CreateTdXmlQueryMatcher(IMatcher XQueryExpressionPropMatcher, OptionMatcher PassingClausePropMatcher, OptionMatcher ReturningPropMatcher, OptionMatcher OnEmptyPropMatcher)
    {
      return new MatcherProcessor.TdXmlQueryMatcher(XQueryExpressionPropMatcher, PassingClausePropMatcher, ReturningPropMatcher, OnEmptyPropMatcher);
    }
    /// <summary>
    /// Eight arguments: document content and expression as plain IMatcher, then six OptionMatcher
    /// values from data type through indent. Counting from one, XML declaration is the seventh
    /// constructor argument and indent the eighth; misplacing them compiles because they share a
    /// type.
    /// </summary>
    public virtual IMatcher CreateTdXmlSerializeMatcher(IMatcher DocumentContentPropMatcher, IMatcher ExprPropMatcher, OptionMatcher AsDataTypePropMatcher, OptionMatcher EncodingXmlPropMatcher, OptionMatcher WithNoBomPropMatcher, OptionMatcher VersionCharPropMatcher, OptionMatcher XmlDeclarationPropMatcher, OptionMatcher IndentPropMatcher)
    {
      return new MatcherProcessor.TdXmlSerializeMatcher(DocumentContentPropMatcher, ExprPropMatcher, AsDataTypePropMatcher, EncodingXmlPropMatcher, WithNoBomPropMatcher, VersionCharPropMatcher, XmlDeclarationPropMatcher, IndentPropMatcher);
    }
    /// <summary>
    /// The keyword slot is a ChoiceMatcher, followed by two IMatcher expression slots and three
    /// OptionMatcher slots. All six are forwarded by position.
    /// </summary>
    public virtual IMatcher CreateTdXmlValidateMatcher(ChoiceMatcher KeywordPropMatcher, IMatcher XmlValueExprPropMatcher, IMatcher XmlValueExpr2PropMatcher, OptionMatcher NamespaceValuePropMatcher, OptionMatcher ElementPropMatcher, OptionMatcher XmlValidNamePropMatcher)
    {
      return new MatcherProcessor.TdXmlValidateMatcher(KeywordPropMatcher, XmlValueExprPropMatcher, XmlValueExpr2PropMatcher, NamespaceValuePropMatcher, ElementPropMatcher, XmlValidNamePropMatcher);
    }
    /// <summary>
    /// Most grant factories from here on take no arguments and return a freshly built matcher on
    /// each call. The exceptions are the glop create and drop methods, which take a set option, and
    /// CreateTdUdtGrantMatcher, which takes one grant matcher.
    /// </summary>
    public virtual IMatcher CreateTdAbortSessionMatcher()
    {
      return new MatcherProcessor.TdAbortSessionMatcher();
    }
    public virtual IMatcher CreateTdCheckpointGrantMatcher()
    {
      return new MatcherProcessor.TdCheckpointGrantMatcher();
    }
    public virtual IMatcher CreateTdConnectThroughMatcher()
    {
      return new MatcherProcessor.TdConnectThroughMatcher();
    }
    public virtual IMatcher CreateTdConstraintAssignmentMatcher()
    {
      return new MatcherProcessor.TdConstraintAssignmentMatcher();
    }
    public virtual IMatcher CreateTdConstraintDefinitionMatcher()
    {
      return new MatcherProcessor.TdConstraintDefinitionMatcher();
    }
    public virtual IMatcher CreateTdCreateDatabaseGrantMatcher()
    {
      return new MatcherProcessor.TdCreateDatabaseGrantMatcher();
    }
    public virtual IMatcher CreateTdCreateDatasetSchemaGrantMatcher()
    {
      return new MatcherProcessor.TdCreateDatasetSchemaGrantMatcher();
    }
    /// <summary>
    /// The set option is the only argument, and CreateTdDropGlopGrantMatcher mirrors this signature
    /// exactly.
    /// </summary>
    public virtual IMatcher CreateTdCreateGlopGrantMatcher(OptionMatcher SetPropMatcher)
    {
      return new MatcherProcessor.TdCreateGlopGrantMatcher(SetPropMatcher);
    }
    public virtual IMatcher CreateTdCreateMacroGrantMatcher()
    {
      return new MatcherProcessor.TdCreateMacroGrantMatcher();
    }
    public virtual IMatcher CreateTdCreateMapGrantMatcher()
    {
      return new MatcherProcessor.TdCreateMapGrantMatcher();
    }
    public virtual IMatcher CreateTdCreateOwnerProcedureGrantMatcher()
    {
      return new MatcherProcessor.TdCreateOwnerProcedureGrantMatcher();
    }
    public virtual IMatcher CreateTdCreateServerGrantMatcher()
    {
      return new MatcherProcessor.TdCreateServerGrantMatcher();
    }
    public virtual IMatcher CreateTdCreateZoneGrantMatcher()
    {
      return new MatcherProcessor.TdCreateZoneGrantMatcher();
    }
    public virtual IMatcher CreateTdDatabaseGrantMatcher()
    {
      return new MatcherProcessor.TdDatabaseGrantMatcher();
    }
    public virtual IMatcher CreateTdDropDatabaseGrantMatcher()
    {
      return new MatcherProcessor.TdDropDatabaseGrantMatcher();
    }
    public virtual IMatcher CreateTdDropDatasetSchemaGrantMatcher()
    {
      return new MatcherProcessor.TdDropDatasetSchemaGrantMatcher();
    }
    public virtual IMatcher CreateTdDropGlopGrantMatcher(OptionMatcher SetPropMatcher)
    {
      return new MatcherProcessor.TdDropGlopGrantMatcher(SetPropMatcher);
    }
    public virtual IMatcher CreateTdDropMacroGrantMatcher()
    {
      return new MatcherProcessor.TdDropMacroGrantMatcher();
    }
    public virtual IMatcher CreateTdDropMapGrantMatcher()
    {
      return new MatcherProcessor.TdDropMapGrantMatcher();
    }
    public virtual IMatcher CreateTdDropServerGrantMatcher()
    {
      return new MatcherProcessor.TdDropServerGrantMatcher();
    }
    public virtual IMatcher CreateTdDropZoneGrantMatcher()
    {
      return new MatcherProcessor.TdDropZoneGrantMatcher();
    }
    public virtual IMatcher CreateTdDumpGrantMatcher()
    {
      return new MatcherProcessor.TdDumpGrantMatcher();
    }
    public virtual IMatcher CreateTdGlopMemberGrantMatcher()
    {
      return new MatcherProcessor.TdGlopMemberGrantMatcher();
    }
    public virtual IMatcher CreateTdMacroGrantMatcher()
    {
      return new MatcherProcessor.TdMacroGrantMatcher();
    }
    public virtual IMatcher CreateTdMonitorResourceGrantMatcher()
    {
      return new MatcherProcessor.TdMonitorResourceGrantMatcher();
    }
    public virtual IMatcher CreateTdMonitorSessionGrantMatcher()
    {
      return new MatcherProcessor.TdMonitorSessionGrantMatcher();
    }
    public virtual IMatcher CreateTdOverrideDeleteGrantMatcher()
    {
      return new MatcherProcessor.TdOverrideDeleteGrantMatcher();
    }
    public virtual IMatcher CreateTdOverrideDumpGrantMatcher()
    {
      return new MatcherProcessor.TdOverrideDumpGrantMatcher();
    }
    public virtual IMatcher CreateTdOverrideInsertGrantMatcher()
    {
      return new MatcherProcessor.TdOverrideInsertGrantMatcher();
    }
    public virtual IMatcher CreateTdOverrideRestoreGrantMatcher()
    {
      return new MatcherProcessor.TdOverrideRestoreGrantMatcher();
    }
    public virtual IMatcher CreateTdOverrideSelectGrantMatcher()
    {
      return new MatcherProcessor.TdOverrideSelectGrantMatcher();
    }
    public virtual IMatcher CreateTdOverrideUpdateGrantMatcher()
    {
      return new MatcherProcessor.TdOverrideUpdateGrantMatcher();
    }
    public virtual IMatcher CreateTdRestoreGrantMatcher()
    {
      return new MatcherProcessor.TdRestoreGrantMatcher();
    }
    public virtual IMatcher CreateTdRollbackDatabaseGrantMatcher()
    {
      return new MatcherProcessor.TdRollbackDatabaseGrantMatcher();
    }
    public virtual IMatcher CreateTdRollforwardDatabaseGrantMatcher()
    {
      return new MatcherProcessor.TdRollforwardDatabaseGrantMatcher();
    }
    public virtual IMatcher CreateTdSetResourceRateGrantMatcher()
    {
      return new MatcherProcessor.TdSetResourceRateGrantMatcher();
    }
    public virtual IMatcher CreateTdSetSessionRateGrantMatcher()
    {
      return new MatcherProcessor.TdSetSessionRateGrantMatcher();
    }
    /// <summary>
    /// This is the one UDT grant factory that takes a sub-matcher. The method, type and usage
    /// variants that follow take none, so they cannot be parameterised through this class.
    /// </summary>
    public virtual IMatcher CreateTdUdtGrantMatcher(IMatcher GrantPropMatcher)
    {
      return new MatcherProcessor.TdUdtGrantMatcher(GrantPropMatcher);
    }
    public virtual IMatcher CreateTdUdtmethodGrantMatcher()
    {
      return new MatcherProcessor.TdUdtmethodGrantMatcher();
    }
    public virtual IMatcher CreateTdUdttypeGrantMatcher()
    {
      return new MatcherProcessor.TdUdttypeGrantMatcher();
    }
    public virtual IMatcher CreateTdUdtusageGrantMatcher()
    {
      return new MatcherProcessor.TdUdtusageGrantMatcher();
    }
    public virtual IMatcher CreateTdWithDatasetSchemaGrantMatcher()
    {
      return new MatcherProcessor.TdWithDatasetSchemaGrantMatcher();
    }
    public virtual IMatcher CreateTdZoneOverrideGrantMatcher()
    {
      return new MatcherProcessor.TdZoneOverrideGrantMatcher();
    }
    /// <summary>
    /// The single name matcher is passed straight to the view matcher with no checks.
    /// </summary>
    public virtual IMatcher CreateTdHelpViewMatcher(IMatcher NamePropMatcher)
    {
      return new MatcherProcessor.TdHelpViewMatcher(NamePropMatcher);
    }
    /// <summary>
    /// The double dot option comes first and the array matcher second. This is the reverse of the
    /// slice factory below, where the OptionMatcher is last.
    /// </summary>
    public virtual IMatcher CreateTdJsonArrayAccessMatcher(OptionMatcher DoubleDotPropMatcher, IMatcher ArrayPropMatcher)
    {
      return new MatcherProcessor.TdJsonArrayAccessMatcher(DoubleDotPropMatcher, ArrayPropMatcher);
    }
    public virtual IMatcher CreateTdJsonArrayStepMatcher(IMatcher StepElementPropMatcher)
    {
      return new MatcherProcessor.TdJsonArrayStepMatcher(StepElementPropMatcher);
    }
    public virtual IMatcher CreateTdJsonArrayStepIndexListMatcher(ISeqMatcher<SqlExpr> IndexListPropMatcher)
    {
      return new MatcherProcessor.TdJsonArrayStepIndexListMatcher(IndexListPropMatcher);
    }
    /// <summary>
    /// The integer matcher is forwarded unchanged. The slice part factory below has the same
    /// one-argument shape and constructs a different type.
    /// </summary>
    public virtual IMatcher CreateTdJsonArrayStepIntegerMatcher(IMatcher IntegerPropMatcher)
    {
      return new MatcherProcessor.TdJsonArrayStepIntegerMatcher(IntegerPropMatcher);
    }
    public virtual IMatcher CreateTdJsonArrayStepPointerMatcher()
    {
      return new MatcherProcessor.TdJsonArrayStepPointerMatcher();
    }
    /// <summary>
    /// Start and stop are plain IMatcher and step is an OptionMatcher, so only the step argument is
    /// restricted to that class.
    /// </summary>
    public virtual IMatcher CreateTdJsonArrayStepSliceMatcher(IMatcher IntegerStartPropMatcher, IMatcher StopPartPropMatcher, OptionMatcher StepPartPropMatcher)
    {
      return new MatcherProcessor.TdJsonArrayStepSliceMatcher(IntegerStartPropMatcher, StopPartPropMatcher, StepPartPropMatcher);
    }
    public virtual IMatcher CreateTdJsonArrayStepSlicePartMatcher(IMatcher IntegerPropMatcher)
    {
      return new MatcherProcessor.TdJsonArrayStepSlicePartMatcher(IntegerPropMatcher);
    }
    /// <summary>
    /// The JSON expression matcher comes first, followed by the access chain as a sequence matcher
    /// over TdJsonAccess. This method neither inspects nor reorders that sequence.
    /// </summary>
    public virtual IMatcher CreateTdJsonEntityReferenceMatcher(IMatcher JsonExprPropMatcher, ISeqMatcher<TdJsonAccess> JsonAccessSequencePropMatcher)
    {
      return new MatcherProcessor.TdJsonEntityReferenceMatcher(JsonExprPropMatcher, JsonAccessSequencePropMatcher);
    }
  }
}
