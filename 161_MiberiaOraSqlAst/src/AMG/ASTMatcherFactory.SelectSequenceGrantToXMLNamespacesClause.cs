/*
 * Builds matcher objects for nodes of an Oracle SQL syntax tree. Each public virtual method
 * constructs one new MatcherProcessor matcher and returns it typed as IMatcher. Child matchers
 * supplied by the caller are passed positionally to that matcher's constructor with no checks or
 * wrapping, so a composite matcher is built bottom-up: create the child matchers first, then pass
 * them into the factory call for the parent node. Nothing is cached or shared between calls, so
 * repeated calls yield distinct instances and the methods can be called in any order. Because
 * every method is virtual, a derived factory can swap the matcher for one node kind and inherit
 * the rest unchanged.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Takes no child matchers, because the matcher's constructor is called without arguments;
        /// the other parameterless factories below follow the same shape. A derived factory that
        /// overrides this must still return an IMatcher, since that is the declared return type.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSelectSequenceGrantMatcher()
        {
            return new MatcherProcessor.OraSelectSequenceGrantMatcher();
        }
        /// <summary>
        /// Parameterless like the previous method; each call allocates a fresh matcher, so callers
        /// that keep a reference get their own instance rather than one held by the factory.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSetContainerGrantMatcher()
        {
            return new MatcherProcessor.OraSetContainerGrantMatcher();
        }
        /// <summary>
        /// AnyPropMatcher is declared as the concrete OptionMatcher type rather than IMatcher, so
        /// callers cannot pass an arbitrary IMatcher implementation here. The argument is forwarded
        /// as is, so a null reaches the constructor unchanged.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraTranslateSqlGrantMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraTranslateSqlGrantMatcher(AnyPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUnderAnyTypeGrantMatcher()
        {
            return new MatcherProcessor.OraUnderAnyTypeGrantMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUnderAnyViewGrantMatcher()
        {
            return new MatcherProcessor.OraUnderAnyViewGrantMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUnlimitedTablespaceGrantMatcher()
        {
            return new MatcherProcessor.OraUnlimitedTablespaceGrantMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUpdateAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraUpdateAnyTableGrantMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUpdateCubeBuildProcessGrantMatcher()
        {
            return new MatcherProcessor.OraUpdateCubeBuildProcessGrantMatcher();
        }
        /// <summary>
        /// The single child parameter has the OptionMatcher type, like AnyPropMatcher above, and is
        /// forwarded unchanged to the constructor.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUpdateCubeGrantMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DimensionPropMatcher)
        {
            return new MatcherProcessor.OraUpdateCubeGrantMatcher(DimensionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUseAnyJobResourceGrantMatcher()
        {
            return new MatcherProcessor.OraUseAnyJobResourceGrantMatcher();
        }
        /// <summary>
        /// Unlike the OptionMatcher parameters in this class, TranslationProfilePropMatcher accepts
        /// any IMatcher implementation, so a custom matcher class can be supplied for the profile
        /// property.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUseSqlTranslationProfileGrantMatcher(Zenletia.Common.Tools.Matching.IMatcher TranslationProfilePropMatcher)
        {
            return new MatcherProcessor.OraUseSqlTranslationProfileGrantMatcher(TranslationProfilePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCascadeConstraintsOptionMatcher()
        {
            return new MatcherProcessor.OraCascadeConstraintsOptionMatcher();
        }
        /// <summary>
        /// The one child matcher is typed IMatcher and passed through to the constructor without
        /// inspection.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraContainerOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher AllCurrentPropMatcher)
        {
            return new MatcherProcessor.OraContainerOptionMatcher(AllCurrentPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraForceOptionMatcher()
        {
            return new MatcherProcessor.OraForceOptionMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJavaResourceObjectMatcher()
        {
            return new MatcherProcessor.OraJavaResourceObjectMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJavaSourceObjectMatcher()
        {
            return new MatcherProcessor.OraJavaSourceObjectMatcher();
        }
        /// <summary>
        /// Both parameters are IMatcher, so a call with ObjectPropMatcher and ObjectNamePropMatcher
        /// swapped still compiles; the constructor receives them strictly in the declared order,
        /// first the object matcher and then the name matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraObjectNameMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.OraObjectNameMatcher(ObjectPropMatcher, ObjectNamePropMatcher);
        }
        /// <summary>
        /// Forwards a single IMatcher; no default is substituted when the caller passes null.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraObjectPrivilegeMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectPropMatcher)
        {
            return new MatcherProcessor.OraObjectPrivilegeMatcher(ObjectPropMatcher);
        }
        /// <summary>
        /// The mining-clause matcher is built from one name matcher, forwarded positionally.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOnMiningClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.OraOnMiningClauseMatcher(ObjectNamePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSqlTranslationProfileObjectMatcher()
        {
            return new MatcherProcessor.OraSqlTranslationProfileObjectMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraDropBehaviorMatcher()
        {
            return new MatcherProcessor.OraDropBehaviorMatcher();
        }
        /// <summary>
        /// The OptionMatcher for the body property comes first and the IMatcher for the package
        /// name second. Because the types differ, reversing them is a compile error, unlike the
        /// same-typed pairs elsewhere in this class.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraDropPackageMatcher(Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PackageNamePropMatcher)
        {
            return new MatcherProcessor.OraDropPackageMatcher(BodyPropMatcher, PackageNamePropMatcher);
        }
        /// <summary>
        /// The three parameters have three distinct types (OptionMatcher, IMatcher, ISeqMatcher of
        /// IOraDropSynonymOption), so any misordering is caught at compile time. The generic
        /// argument of the sequence matcher fixes the element type it works over to
        /// IOraDropSynonymOption.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraDropSynonymMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PublicPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<IOraDropSynonymOption> DropSynonymOptionsPropMatcher)
        {
            return new MatcherProcessor.OraDropSynonymMatcher(PublicPropMatcher, SynonymNamePropMatcher, DropSynonymOptionsPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraDropSynonymForceOptionMatcher()
        {
            return new MatcherProcessor.OraDropSynonymForceOptionMatcher();
        }
        /// <summary>
        /// IfNotExistsPropMatcher and ForceOrValidatePropMatcher are both OptionMatcher with an
        /// IMatcher between them. A call that swaps the first and third arguments compiles
        /// silently, and the constructor would then apply each matcher to the other property.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraDropTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypeNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ForceOrValidatePropMatcher)
        {
            return new MatcherProcessor.OraDropTypeMatcher(IfNotExistsPropMatcher, TypeNamePropMatcher, ForceOrValidatePropMatcher);
        }
        /// <summary>
        /// All four parameters share the OptionMatcher type, so only their order tells them apart.
        /// For example, passing (into, intoName, expr, rejectLimit) gives the constructor exactly
        /// that order, while swapping expr and rejectLimit would compile and pair each matcher with
        /// the wrong property.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraErrorLoggingClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IntoNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RejectLimitPropMatcher)
        {
            return new MatcherProcessor.OraErrorLoggingClauseMatcher(IntoPropMatcher, IntoNamePropMatcher, ExprPropMatcher, RejectLimitPropMatcher);
        }
        /// <summary>
        /// The first argument is a sequence matcher over IOraExplainPlanCharacteristic items and
        /// the second a plain IMatcher for the statement; both go to the constructor in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraExplainPlanMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<IOraExplainPlanCharacteristic> ComplementPropMatcher, Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.OraExplainPlanMatcher(ComplementPropMatcher, StatementPropMatcher);
        }
        /// <summary>
        /// Wraps one table-name matcher; the created matcher holds whatever reference is passed.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraIntoMatcher(Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.OraIntoMatcher(TableNamePropMatcher);
        }
        /// <summary>
        /// Both child matchers are IMatcher, so the operator matcher and the id-value matcher must
        /// be given in that order; the compiler will not flag a swap.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSetStatementIdMatcher(Zenletia.Common.Tools.Matching.IMatcher AssignOperatorPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdValuePropMatcher)
        {
            return new MatcherProcessor.OraSetStatementIdMatcher(AssignOperatorPropMatcher, IdValuePropMatcher);
        }
        /// <summary>
        /// Single IMatcher for the database link name, forwarded unchanged.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraAtDbLinkNameExprMatcher(Zenletia.Common.Tools.Matching.IMatcher DbLinkNamePropMatcher)
        {
            return new MatcherProcessor.OraAtDbLinkNameExprMatcher(DbLinkNamePropMatcher);
        }
        /// <summary>
        /// JsonPropMatcher and OsonPropMatcher are both OptionMatcher, so their relative order is
        /// the only thing that tells the constructor which is which.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraFormatJsonMatcher(Zenletia.Common.Tools.Matching.OptionMatcher JsonPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OsonPropMatcher)
        {
            return new MatcherProcessor.OraFormatJsonMatcher(JsonPropMatcher, OsonPropMatcher);
        }
        /// <summary>
        /// One IMatcher for the tested expression, followed by four OptionMatchers in the order
        /// not, format, strict-or-lax, unique-keys clause. The last four are interchangeable to the
        /// compiler, so a reordered call still builds but matches the wrong properties.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraIsJsonExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatJsonPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StrictOrLaxPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonObjectWithUniqueKeysClausePropMatcher)
        {
            return new MatcherProcessor.OraIsJsonExprMatcher(ExprPropMatcher, NotPropMatcher, FormatJsonPropMatcher, StrictOrLaxPropMatcher, JsonObjectWithUniqueKeysClausePropMatcher);
        }
        /// <summary>
        /// A required IMatcher for the key name, followed by two OptionMatchers for the colon and
        /// the value expression, forwarded in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraExprColonExprRegularEntryMatcher(Zenletia.Common.Tools.Matching.IMatcher KeyNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValueExprPropMatcher)
        {
            return new MatcherProcessor.OraExprColonExprRegularEntryMatcher(KeyNamePropMatcher, ColonPropMatcher, ValueExprPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectAsteriskExprMatcher()
        {
            return new MatcherProcessor.OraJsonObjectAsteriskExprMatcher();
        }
        /// <summary>
        /// Five arguments: an IMatcher for the object expression, then four OptionMatchers for the
        /// on-null, returning, strict and unique-keys parts. They reach the constructor in the same
        /// positions as in this signature.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectContentMatcher(Zenletia.Common.Tools.Matching.IMatcher JsonObjectExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonOnNullClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonReturningClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StrictPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithUniqueKeysClausePropMatcher)
        {
            return new MatcherProcessor.OraJsonObjectContentMatcher(JsonObjectExprPropMatcher, JsonOnNullClausePropMatcher, JsonReturningClausePropMatcher, StrictPropMatcher, WithUniqueKeysClausePropMatcher);
        }
        /// <summary>
        /// The sequence matcher's element type comes from the Miberia.AnsiSql.AST namespace
        /// (ISqlJsonObjectEntry), not from the Oracle-specific types used by most other sequence
        /// parameters here.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectEntrySequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlJsonObjectEntry> EntryPropMatcher)
        {
            return new MatcherProcessor.OraJsonObjectEntrySequenceMatcher(EntryPropMatcher);
        }
        /// <summary>
        /// Only the content matcher is supplied, as an OptionMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectFunctionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher JsonObjectContentPropMatcher)
        {
            return new MatcherProcessor.OraJsonObjectFunctionMatcher(JsonObjectContentPropMatcher);
        }
        /// <summary>
        /// Forwards one data-type matcher; the matcher kind created differs from the similarly
        /// shaped JSON-value return factories further down.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectReturnVarcharWithTypenameMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.OraJsonObjectReturnVarcharWithTypenameMatcher(DataTypePropMatcher);
        }
        /// <summary>
        /// Single IMatcher for the with-keyword property.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectWithUniqueKeysClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher WithPropMatcher)
        {
            return new MatcherProcessor.OraJsonObjectWithUniqueKeysClauseMatcher(WithPropMatcher);
        }
        /// <summary>
        /// One IMatcher covering the absent-or-null keyword property is passed on unchanged.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonOnNullClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher AbsentOrNullKeywordPropMatcher)
        {
            return new MatcherProcessor.OraJsonOnNullClauseMatcher(AbsentOrNullKeywordPropMatcher);
        }
        /// <summary>
        /// KeyPropMatcher is an OptionMatcher while the other three are IMatcher. Because
        /// KeyExprPropMatcher, ValuePropMatcher and ValueExprPropMatcher share a type, any
        /// reordering among those three compiles without complaint.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraKeyValueRegularEntryMatcher(Zenletia.Common.Tools.Matching.OptionMatcher KeyPropMatcher, Zenletia.Common.Tools.Matching.IMatcher KeyExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueExprPropMatcher)
        {
            return new MatcherProcessor.OraKeyValueRegularEntryMatcher(KeyPropMatcher, KeyExprPropMatcher, ValuePropMatcher, ValueExprPropMatcher);
        }
        /// <summary>
        /// The regular-entry matcher is a required IMatcher; the format and json keywords arrive as
        /// OptionMatchers in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraRegularEntryWithFormatClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher RegularEntryPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonPropMatcher)
        {
            return new MatcherProcessor.OraRegularEntryWithFormatClauseMatcher(RegularEntryPropMatcher, FormatPropMatcher, JsonPropMatcher);
        }
        /// <summary>
        /// Single id matcher forwarded to the wildcard entry matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraWildCardEntryMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
        {
            return new MatcherProcessor.OraWildCardEntryMatcher(IdPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraExtraDataMatcher()
        {
            return new MatcherProcessor.OraExtraDataMatcher();
        }
        /// <summary>
        /// Eight arguments go to the constructor by position: argument one is the JSON expression
        /// IMatcher, arguments two to seven are OptionMatchers (format, json, path, returning,
        /// on-error, on-empty), and argument eight is a sequence matcher over
        /// OraJsonValueOnMismatchClause. The six OptionMatchers can be misordered without any
        /// compile error.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher JsonExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonPathExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturningClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnErrorClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnEmptyClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OraJsonValueOnMismatchClause> OnMismatchClausePropMatcher)
        {
            return new MatcherProcessor.OraJsonValueFunctionMatcher(JsonExprPropMatcher, FormatPropMatcher, JsonPropMatcher, JsonPathExprPropMatcher, ReturningClausePropMatcher, OnErrorClausePropMatcher, OnEmptyClausePropMatcher, OnMismatchClausePropMatcher);
        }
        /// <summary>
        /// The IMatcher, OptionMatcher, IMatcher layout means the first and third arguments share a
        /// type, so swapping the error-null-default matcher with the empty-error keyword matcher
        /// compiles.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueOnErrorEmptyClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ErrorNullDefaultPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LiteralPropMatcher, Zenletia.Common.Tools.Matching.IMatcher EmptyErrorKeywordPropMatcher)
        {
            return new MatcherProcessor.OraJsonValueOnErrorEmptyClauseMatcher(ErrorNullDefaultPropMatcher, LiteralPropMatcher, EmptyErrorKeywordPropMatcher);
        }
        /// <summary>
        /// A required IMatcher for the ignore, error or null choice, followed by an OptionMatcher
        /// for the values part.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueOnMismatchClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher IgnoreOrErrorOrNullPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuesPropMatcher)
        {
            return new MatcherProcessor.OraJsonValueOnMismatchClauseMatcher(IgnoreOrErrorOrNullPropMatcher, ValuesPropMatcher);
        }
        /// <summary>
        /// Takes a sequence matcher whose elements are OraOnMismatchValue, so it compares a list of
        /// values rather than one node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueOnMismatchValuesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraOnMismatchValue> ValuesPropMatcher)
        {
            return new MatcherProcessor.OraJsonValueOnMismatchValuesMatcher(ValuesPropMatcher);
        }
        /// <summary>
        /// The return-type matcher is required and the ascii matcher is an OptionMatcher; both go
        /// through in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueReturningClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ReturnTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsciiPropMatcher)
        {
            return new MatcherProcessor.OraJsonValueReturningClauseMatcher(ReturnTypePropMatcher, AsciiPropMatcher);
        }
        /// <summary>
        /// This and the next two factories share the same single-parameter shape; only the created
        /// matcher type differs, so picking the wrong factory still compiles.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueReturnTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.OraJsonValueReturnTypeMatcher(DataTypePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueReturnUserDefinedTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.OraJsonValueReturnUserDefinedTypeMatcher(DataTypePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueReturnVarcharMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.OraJsonValueReturnVarcharMatcher(DataTypePropMatcher);
        }
        /// <summary>
        /// Parameterless; returns a new instance on every call.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraMissingDataMatcher()
        {
            return new MatcherProcessor.OraMissingDataMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraTypeErrorMatcher()
        {
            return new MatcherProcessor.OraTypeErrorMatcher();
        }
        /// <summary>
        /// Seven arguments, only the first (the aggregated expression) typed IMatcher; the
        /// remaining six OptionMatchers (format, json, order by, on-null, returning, strict) must
        /// keep this exact order because the constructor receives them positionally.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonArrayAggFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnNullClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturningClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StrictPropMatcher)
        {
            return new MatcherProcessor.OraJsonArrayAggFunctionMatcher(ExprPropMatcher, FormatPropMatcher, JsonPropMatcher, OrderByPropMatcher, OnNullClausePropMatcher, ReturningClausePropMatcher, StrictPropMatcher);
        }
        /// <summary>
        /// EntryPropMatcher here is a single IMatcher, unlike the sequence matcher taken by the
        /// entry-sequence factory above; the four trailing OptionMatchers follow in on-null,
        /// returning, strict, unique-keys order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectAggFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher EntryPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnNullClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturningClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StrictPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithUniqueKeysClausePropMatcher)
        {
            return new MatcherProcessor.OraJsonObjectAggFunctionMatcher(EntryPropMatcher, OnNullClausePropMatcher, ReturningClausePropMatcher, StrictPropMatcher, WithUniqueKeysClausePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonPrettyClauseMatcher()
        {
            return new MatcherProcessor.OraJsonPrettyClauseMatcher();
        }
        /// <summary>
        /// Operand and target are required IMatchers; the default and format clauses are
        /// OptionMatchers. Swapping operand and target compiles because both are IMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCastFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher CastOperandPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TargetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FmtClausePropMatcher)
        {
            return new MatcherProcessor.OraCastFunctionMatcher(CastOperandPropMatcher, TargetPropMatcher, DefaultClausePropMatcher, FmtClausePropMatcher);
        }
        /// <summary>
        /// All three parameters are IMatcher (left punctuator, subquery, right punctuator), so
        /// their order alone decides which node part each matcher checks.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCastMultisetMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPunctuatorPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SubQueryPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPunctuatorPropMatcher)
        {
            return new MatcherProcessor.OraCastMultisetMatcher(LeftPunctuatorPropMatcher, SubQueryPropMatcher, RightPunctuatorPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraExtractAbbrRegionFieldKeywordMatcher(Zenletia.Common.Tools.Matching.IMatcher TimezoneAbbrRegionPropMatcher)
        {
            return new MatcherProcessor.OraExtractAbbrRegionFieldKeywordMatcher(TimezoneAbbrRegionPropMatcher);
        }
        /// <summary>
        /// Three IMatchers for the aggregate function, keyword and order by, then an OptionMatcher
        /// for the over-partition clause.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraFirstOrLastFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher AggregateGeneralFunctionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OverPartitionClausePropMatcher)
        {
            return new MatcherProcessor.OraFirstOrLastFunctionMatcher(AggregateGeneralFunctionPropMatcher, KeywordPropMatcher, OrderByPropMatcher, OverPartitionClausePropMatcher);
        }
        /// <summary>
        /// The keyword and value-expression matchers are IMatcher; the set quantifier and analytic
        /// clause are OptionMatchers placed second and fourth.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraGeneralSetFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetQuantifierPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OverAnalyticClausePropMatcher)
        {
            return new MatcherProcessor.OraGeneralSetFunctionMatcher(KeywordPropMatcher, SetQuantifierPropMatcher, ValueExpressionPropMatcher, OverAnalyticClausePropMatcher);
        }
        /// <summary>
        /// Same tail as the first-or-last factory: a keyword IMatcher, an order-by IMatcher, then
        /// an optional over-partition OptionMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraKeepDenseRankMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OverPartitionClausePropMatcher)
        {
            return new MatcherProcessor.OraKeepDenseRankMatcher(KeywordPropMatcher, OrderByPropMatcher, OverPartitionClausePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOverAvWindowClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher WindowsClausePropMatcher)
        {
            return new MatcherProcessor.OraOverAvWindowClauseMatcher(WindowsClausePropMatcher);
        }
        /// <summary>
        /// Both the expression and the over clause are IMatcher, passed in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraRatioToReportFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OverClausePropMatcher)
        {
            return new MatcherProcessor.OraRatioToReportFunctionMatcher(ExprPropMatcher, OverClausePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSysdateFunctionMatcher()
        {
            return new MatcherProcessor.OraSysdateFunctionMatcher();
        }
        /// <summary>
        /// An expression IMatcher, then default-date and format-nls OptionMatchers. The number and
        /// timestamp factories below use the same layout, the timestamp one with an extra leading
        /// keyword matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraToDateFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprToConvertPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultDatePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatNlsparamPropMatcher)
        {
            return new MatcherProcessor.OraToDateFunctionMatcher(ExprToConvertPropMatcher, DefaultDatePropMatcher, FormatNlsparamPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraToFunctionDefaultMatcher(Zenletia.Common.Tools.Matching.IMatcher ReturnValuePropMatcher)
        {
            return new MatcherProcessor.OraToFunctionDefaultMatcher(ReturnValuePropMatcher);
        }
        /// <summary>
        /// FormatPropMatcher is required, while the second comma and the nls parameter are
        /// OptionMatchers and are forwarded in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraToFunctionFormatNLSParamMatcher(Zenletia.Common.Tools.Matching.IMatcher FormatPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Comma2PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NlsparamPropMatcher)
        {
            return new MatcherProcessor.OraToFunctionFormatNLSParamMatcher(FormatPropMatcher, Comma2PropMatcher, NlsparamPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraToNumberFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprToConvertPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatNlsparamPropMatcher)
        {
            return new MatcherProcessor.OraToNumberFunctionMatcher(ExprToConvertPropMatcher, DefaultNumberPropMatcher, FormatNlsparamPropMatcher);
        }
        /// <summary>
        /// KeywordPropMatcher is placed first, ahead of the expression to convert, which shifts
        /// every later argument by one position compared with the date and number factories.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraToTimestampFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprToConvertPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultTimestampPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FormatNlsparamPropMatcher)
        {
            return new MatcherProcessor.OraToTimestampFunctionMatcher(KeywordPropMatcher, ExprToConvertPropMatcher, DefaultTimestampPropMatcher, FormatNlsparamPropMatcher);
        }
        /// <summary>
        /// One arguments matcher is forwarded; no count or shape of arguments is checked here.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraTruncFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher)
        {
            return new MatcherProcessor.OraTruncFunctionMatcher(ArgumentsPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUidFunctionMatcher()
        {
            return new MatcherProcessor.OraUidFunctionMatcher();
        }
        /// <summary>
        /// The expression matcher is required and the alias keyword matcher is an OptionMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraExprAsIdentifierMatcher(Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher)
        {
            return new MatcherProcessor.OraExprAsIdentifierMatcher(ExpressionPropMatcher, AasPropMatcher);
        }
        /// <summary>
        /// All three parameters are OptionMatchers, so the returning, left-paren and right-paren
        /// matchers are told apart only by position.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraReturningSequenceByRefMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ReturningPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.OraReturningSequenceByRefMatcher(ReturningPropMatcher, LparPropMatcher, RparPropMatcher);
        }
        /// <summary>
        /// The last parameter is a sequence matcher over Miberia.AnsiSql.AST.SqlExpr for the
        /// element contents. The first two are IMatcher and can be swapped without a compile error.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraXmlElementMatcher(Zenletia.Common.Tools.Matching.IMatcher NameFormPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ElementNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ContentsPropMatcher)
        {
            return new MatcherProcessor.OraXmlElementMatcher(NameFormPropMatcher, ElementNamePropMatcher, CommaPropMatcher, ContentsPropMatcher);
        }
        /// <summary>
        /// Takes one sequence matcher over SqlXmlNamespacesValue items and forwards it unchanged to
        /// the clause matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraXMLNamespacesClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlXmlNamespacesValue> NamespacesSequencePropMatcher)
        {
            return new MatcherProcessor.OraXMLNamespacesClauseMatcher(NamespacesSequencePropMatcher);
        }
    }
}
