using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common.Models;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using SnowFlake.Common.Script.Ast;
namespace Miberia.Snow.Common;

/// <summary>
/// Extension methods that store and read per-node annotations through an IDecorable instance. Each
/// annotation is keyed by one of the long constants below, so a node can carry many independent
/// values. Readers go through the private GetDecoration helper, which returns the caller's default
/// when the instance is null or the node has no stored value.
/// </summary>
public static class Decorations
{
    private const long ConvertedRedshiftOuterJoinSelect = 639262764000000003;

    public const long CastToInteger = 637430333138411337;
    public const long CastToJson = 637430333138440258;
    public const long IsForeignKeyKey = 637393831586627005;
    public const long ShouldRemoveGroupByKey = 637408506456694656;
    private const long OptionTransformedKey = 638346264260952190;
    private const long TdQueryCountKey = 481148152123797370;
    private const long MissingObjectsKey = 637105585869222980;
    private const long AtTimeZoneKey = 637261666360587259;
    private const long DontBindKey = 637364751568107640;
    private const long BindingKey = 637364751568107093;
    private const long MissingDependenciesKey = 637364751783107093;
    private const long TopLevelKey = 612344123468132140;
    private const long OrphanObjectKey = 987344151369127111;
    private const long ReferencedItemKey = 918441351392132117;
    private const long ReferencedItemDataTypeKey = 918441351392132118;
    private const long StructContextInformationKey = 984521844163891217;
    private const long FormatValueKey = 637424366391138146;
    private const long WasTdsLabel = 712412371325476866;
    private const long WasTdsGoto = 311133659747147489;
    private const long TdsGotoShouldNotBeReplacedWithLabelSection = 637430333138804835;
    private const long FirstPeriodColumn =638065628134119590;
    private const long SubqueryTypeKey = 638091481261924260;
    private const long PotentialAliasReference = 789343132463818158;
    private const long WithNoData = 637430333138492777;
    private const long SelectsFromErrorTableKey = 637430333138492778;
    private const long TopLevelCustomName = 637530433831497737;
    private const long BindingInsideCast = 637520858449990690;
    private const long UnsupportedStructTupleKey = 666868249515862341;
    private const long ConstantsUsedKey = 637641080742432361;
    private const long IgnoreUnusableObject = 637665269472809362;
    private const long TableHasCustomType = 637686981868005239;
    private const long SelectBodyHasAsterisk = 637695407082897033;
    private const long RecoverablePartitionPredicate = 829417365201938477;
    private const long ErrorTransforming = 637704132296668925;
    private const long CustomTypeTransformationMethod = 637757866014874415;
    private const long DontBindFunction = 631737866011804411;
    private const long StructNestingLevelKey = 960000826414124400;
    private const long StructLocationKey = 960000826414124401;
    private const long WhereClauseReferencesStruct = 960500826400004401;
    private const long ForceTypeLabel = 6378321675979310;
    private const long ShouldTransformFunction = 637842599799951307;
    private const long LimitCommaSyntax = 637642599799851307;
    private const long OffsetClause = 637642589798851307;
    private const long IntervalOperationKey = 637867860590865508;
    private const long IntervalLiteralUnderBinaryKey = 6383932230590865509;
    private const long HasNonLiteralExceptionMessage = 637916656099750510;
    private const long SelectTopPercentageKey =637989427965748240;
    private const long IsParentProcedureBodyKey = 638017775948748107;
    private const long SelectHasRestWhenConditionKey = 638013349963260976;
    private const long IsInsideCallSysExecSQL= 638059345929749888;
    private const long SourceSystemBuiltinObjectKey = 638102429999107035;
    private const long SystemCatalogRetainedKindLabel= 638937451200000000;
    private const long LegacyCatalogRerouteTargetKey = 638102429999107036;
    private const long LegacyCatalogJoinPredicateKindKey = 638102429999107037;
    private const long ExtendedPropertiesSourceAlias = 639147744318260101;
    private const long ExtendedPropertiesDescribedAlias = 639147744318260102;

    private const long SelectHasExpandOnClause = 638109258855629910;
    private const long FunctionTargetTransformationKey = 638108463919194993;
    private const long IsClockTimestampOnSelect = 638059341675179729;
    private const long AddIntoToSelect = 6383059341675179729;
    private const long UpdateNameRepeated = 638151672423320268;
    private const long DynamicSqlUsage = 638162985652427960;
    private const long IsDynamicSqlExpressionKey = 639051234567890123;
    private const long EwiRenderedAsDifferenceNoteKey = 639051234567890146;
    private const long HasDynamicSqlParsingErrorKey = 639051234567890124;
    private const long HasInvalidResolvedQueryKey = 639051234567890143;
    private const long BackPropIdKey = 639051234567890125;
    private const long BackPropTableKey = 639051234567890126;
    private const long ResolvedDynamicSqlBranchKey = 639051234567890142;
    private const long IsBackPropagatedKey = 639051234567890127;
    private const long WasAnalyzedForDynamicSqlKey = 639051234567890128;
    private const long HasMalformedMarkersKey = 639051234567890129;
    private const long DynamicSqlMarkersConsumedKey = 639051234567890139;
    private const long ExpectedBackPropIdsKey = 639051234567890130;
    private const long AllBranchesCommentedOutKey = 639051234567890131;
    private const long HasCommentOutMarkerKey = 639051234567890132;
    private const long SomeBranchesCommentedOutKey = 639051234567890133;
    private const long PreservedBranchEwisKey = 639051234567890134;
    private const long PreservedBranchEwisFallbackKey = 639051234567890135;
    private const long BackPropStatementNodeMapKey = 639051234567890136;
    private const long BackPropNodeMapKey = 639051234567890137;
    private const long LastBackPropIdKey = 639293145834564236;
    private const long InlineDeliveredEwiKeysKey = 639051234567890138;
    private const long BranchCapCollapsedIdsKey = 639051234567890139;
    private const long IsAbsorbedByDynamicSqlAnalyzerKey = 639051234567890140;
    private const long IsDynamicSqlBindParameterKey = 639051234567890141;
    private const long DynamicSqlBindPositionsKey = 639051234567890147;
    private const long DynamicSqlTextNotRecoveredKey = 639051234567890144;
    private const long DynamicSqlSourceTextResolvedKey = 639051234567890145;
    private const long DynamicSqlResolvesToCommentOnlyKey = 639051234567890148;
    private const long DynamicSqlAbandonedBranchAssignmentIdsKey = 639051234567890149;
    private const long EmbeddedSqlConvertedKey = 639051234567890151;
    private const long DynamicSqlUnparsedBranchDroppedKey = 639051234567890152;
    private const long DynamicSqlTextLeftUntranslatedKey = 639051234567890153;
    private const long ShouldSkip = 638191403328321327;
    private const long MainFromKey = 608918679744792644;
    private const long SubQueryOperatorValid = 638301144763454590;
    private const long ObjectLabels = 648301143471205434;
    private const long HasNestedCursors = 638222838457409930;
    private const long CastVariant = 635222818457209930;
    private const long JavascriptFunction = 635222818457210840;
    private const long IgnoreRemovedNodes = 638308161731638550;
    private const long AnonymousCallResultDeclaration = 638343564384913360;
    private const long AnonymousErrorResultDeclaration = 638355701718558850;
    private const long AnonymousBlockNeeded= 638367683202720840;
    private const long TopLevelStatementKey = 638363437211798100;
    private const long TableDependencyKey = 638386601080897880;
    private const long XmlValue = 638398696666134690;
    private const long IsTopLevelCodeUnitKey = 638424598900389910;
    private const long InvalidCode = 638398692769114690;
    private const long IsCheckConstraintInsideAlterTableKey = 638451834957346164;
    private const long WasDynamicTableAMaterializedView = 638636442772172580;
    private const long IsCorrelatedSubqueryKey = 638641626772172544;
    private const long InterpolatedExpression = 638603876142324050;
    private const long CorrelatedSubqueryRequiresAggregateFunction = 638689262132389470;
    private const long SafeCorrelatedScalarAggregateKey = 639189437505742464;
    private const long LiftedFunctionQueryRequiresAggregateFunction = 639201736284591230;
    private const long SafeCorrelatedExistsSubqueryKey = 639412233445566780;
    private const long SubqueryScopeUnresolvedKey = 639413318250000000;
    private const long CorrelatedScalarRowLimitRewriteKey = 639420411730000000;
    private const long SuppressCorrelatedSubqueryNorvevexKey = 639420411740000000;
    private const long LabelOfLoopKey = 638750721714061776;
    private const long CountOfTransactionControlStatements= 638739294780574660;
    
    private const long RollbackOfDdlStatements = 638742771241753780;
    private const long InsertCommitAsLastStat = 638743626112240030;
    private const long InsertBeginTransactionAsFirstStat = 638743640623746070;
    private const long IsFileFormatOptionKey = 638780870519290510;
    
    private const long DynamicAstSourceDecoration = 638830064043918760;
    
    private const long ValidNestedProcedure = 638877538109879260;
    private const long SequenceCurrvalCaptureVariable = 639412233445566770;
    private const long SequenceCurrvalSetStatements = 639412233445566771;
    private const long SequenceCurrvalDeclareVariables = 639412233445566772;
    private const long InvalidNestingLevelForNestingProcedure = 638877551122574660;
    private const long SsUdfUnsupportedElementsList = 638908064248725056;
    private const long ExternalTableFileType = 638780130327452170;
    private const long IsSpreadsheetsTableKey = 638785355342526130;
    private const long IsCollectionTypeKey = 638920064248725099;
    
    private const long ShouldNodeBeRemoved= 638380707507953090;
    private const long IssueToCommentNode = 639039491486139530;
    private const long IssueToCommentNodeParams = 639039491486139531;

    private const long ShouldAddStoredAsNorvevexKey = 638858324916889780;
    private const long ScopeOpenCountKey = 638858324916889781;
    private const long SplitObjectCandidate = 638320324401292184;
    private const long CompoundStatWithExceptionHandler = 638858328435229784;
    private const long ResolvedConditionSqlStateKey = 639122873041856210;
    private const long ShouldTransformSelectToAssign= 638980584450093784;
    private const long LoweredInSsUdf = 640454018000000004;
    private const long SelectIntoWriteBackStatementKey = 639491183000000003;
    private const long SelectIntoRewriteCompletedKey = 639491183000000005;

    private const long UnsupportedComputedColumnKey = 639243266657213564;
    private const long TableUnsupportedComputedColumnsListKey = 639243266657213567;  
    private const long UnsupportedComputedColumnReasonKey = 639243266657213568;
    private const long IsUdfHelperInvocationKey = 639243266657213570; 

    private const long UnsupportedCheckConstraintKey = 638924532067874001;
    private const long ErrorLoggingClauseTargetTableNameKey = 639023456789012347;

    private const long VolatileTableAliasKey = 639051234567890150;
    
    /// <summary>
    /// Separators for the packed per-table list of unsupported computed columns. \x1E splits a
    /// column name from its reason code, and \x1F splits one column entry from the next. These
    /// control characters are not expected inside exported column names.
    /// </summary>
    private const char UnsupportedComputedColumnFieldSeparator = '\x1E';
    private const char UnsupportedComputedColumnEntrySeparator = '\x1F';
    
    private const long FunctionRequiresOrderBy = 638792147836247980;
    private const long FetchBulkUsage = 638173096763538071;
    private const long IsInvalidSubqueryKey = 638155517338886710;

    public static void SetConvertedOuterJoinSelect(this SqlSelectBody node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ConvertedRedshiftOuterJoinSelect, true);
    }

    public static bool IsConvertedOuterJoinSelect(this SqlSelectBody node, IDecorable instance)
    {
        return GetDecoration(node, instance, ConvertedRedshiftOuterJoinSelect, false);
    }

    /// <summary>
    /// True when any SELECT body under the node was produced by the outer-join conversion. It also
    /// checks SELECT bodies inside resolved dynamic SQL branches, because those branch trees are
    /// stored as decorations rather than as children and so are not reached by Descendants().
    /// </summary>
    public static bool ContainsConvertedOuterJoin(this ICompound node, IDecorable instance)
    {
        // The list is materialized once because it is enumerated twice below.
        var descendants = node.Descendants().ToList();

        if (descendants.OfType<SqlSelectBody>().Any(select => IsConvertedOuterJoinSelect(select, instance)))
        {
            return true;
        }

        // Only one level of indirection is followed: SELECTs inside a resolved branch are checked,
        // but branches resolved from within that branch are not looked up again.
        return descendants
            .OfType<ICompound>()
            .Select(compound => compound.GetResolvedDynamicSqlBranch(instance))
            .Where(branch => branch != null)
            .SelectMany(branch => branch.Descendants().OfType<SqlSelectBody>())
            .Any(select => IsConvertedOuterJoinSelect(select, instance));
    }


    public static bool IsCompoundStatWithExceptionHandler(this SqlCompoundStat node, IDecorable instance)
    {
        return GetDecoration(node, instance, CompoundStatWithExceptionHandler, false);
    }
    public static void MarkAsCompoundStatWithExceptionHandler(this SqlCompoundStat node, IDecorable instance)
    {
        instance.GetDecoration<bool>(CompoundStatWithExceptionHandler).Save(node, true);
    }
    public static void SetDecorationResolvedConditionSqlState(
        ICompound node,
        IDecorable instance,
        string sqlState)
    {
        instance.GetDecoration<string>(ResolvedConditionSqlStateKey).Save(node, sqlState);
    }
    public static string GetDecorationResolvedConditionSqlState(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, ResolvedConditionSqlStateKey, (string)null);
    }
    public static int GetSplitObjectCandidateDecoration(ICompound node, IDecorable instance)
    {
        // -1 means no split-object candidate key was stored.
        return GetDecoration(node, instance, SplitObjectCandidate, -1);
    }

    public static void SetSplitObjectCandidateDecoration(
        this ISqlTopLevelStatement node,
        int key,
        IDecorable instance)
    {
        instance.GetDecoration<int>(SplitObjectCandidate).Save(node, key);
    }

    public static bool IsSpreadsheetsTable(this SqlCreateExternalTable node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsSpreadsheetsTableKey, false);
    }

    public static void MarkAsSpreadsheetsTable(this SqlCreateExternalTable node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsSpreadsheetsTableKey).Save(node, true);
    }

    public static void SetExternalTableFileType(this SqlCreateExternalTable node, IDecorable instance, int type)
    {
        instance.GetDecoration<int>(ExternalTableFileType).Save(node, type);
    }

    public static int GetExternalTableFileType(this SqlCreateExternalTable node, IDecorable instance)
    {
        // -1 means no file type was recorded for the external table.
        return GetDecoration(node, instance, ExternalTableFileType, -1);
    }


    public static void SetCheckConstraintInsideAlterTable(this SqlAlterTableStatement node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsCheckConstraintInsideAlterTableKey).Save(node, true);
    }

    public static bool IsCheckConstraintInsideAlterTable(this SqlAlterTableStatement node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsCheckConstraintInsideAlterTableKey, false);
    }

    public static void SetErrorLoggingClauseTargetTableName(this ICompound node, IDecorable instance, string targetTableName)
    {
        // Null is stored as string.Empty. The getter also maps null to string.Empty, so callers
        // never see null.
        instance.GetDecoration<string>(ErrorLoggingClauseTargetTableNameKey).Save(node, targetTableName ?? string.Empty);
    }

    public static string GetErrorLoggingClauseTargetTableName(this ICompound node, IDecorable instance)
    {
        // The "?? string.Empty" covers a null that was stored through another path under the same
        // key.
        return GetDecoration(node, instance, ErrorLoggingClauseTargetTableNameKey, string.Empty) ?? string.Empty;
    }

    public static void SetIsTopLevelCodeUnit(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsTopLevelCodeUnitKey).Save(node, true);
    }

    public static bool IsTopLevelCodeUnit(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsTopLevelCodeUnitKey, false);
    }
    
    public static void SetInvalidTopLevelObject(this IDecorable instance, ICompound node)
    {
        instance.GetDecoration<bool>(InvalidCode).Save(node, true);
    }

    public static void SetXmlValue(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(XmlValue).Save(node, true);
    }

    public static bool IsXmlValue(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, XmlValue, false);
    }

    public static void MarkAsTableDependency(this ISqlTopLevelStatement node, IDecorable instance)
    {
        instance.GetDecoration<bool>(TableDependencyKey).Save(node, true);
    }

    public static bool IsTableDependency(this IScriptTopLevelElement node, IDecorable instance)
    {
        return GetDecoration(node, instance, TableDependencyKey, false);
    }
    
    public static void SetAnonymousBlockNeeded(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AnonymousBlockNeeded).Save(node, true);
    }
    
    public static bool IsAnonymousBlockNeeded(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, AnonymousBlockNeeded, false);
    }
    
    public static void SetAnonymousErrorResultDeclaration(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AnonymousErrorResultDeclaration).Save(node, true);
    }
    
    public static void SetAsTopLevelStatement(this ISqlTopLevelStatement node, IDecorable instance)
    {
        instance.GetDecoration<bool>(TopLevelStatementKey).Save(node, true);
    }
    
    public static bool IsTopLevelStatement(this ISqlTopLevelStatement node, IDecorable instance)
    {
        return GetDecoration(node, instance, TopLevelStatementKey, false);
    }
    
    public static bool IsAnonymousErrorResultDeclaration(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, AnonymousErrorResultDeclaration, false);
    }
    
    public static void SetAnonymousCallResultDeclaration(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AnonymousCallResultDeclaration).Save(node, true);
    }
    
    public static bool IsAnonymousCallResultDeclaration(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, AnonymousCallResultDeclaration, false);
    }

    /// <summary>
    /// Stores the name of the user variable in which the <c>CURRVAL(seq)</c>
    /// value was captured for a given <see cref="SqlCreateProcedure" /> node.
    /// Set by <see cref="Transformers.SequentialValueTransformers.ProcedureSequenceCurrvalTransformer" />
    /// so that the corresponding <c>CURRVAL(seq)</c> reference elsewhere in the
    /// procedure body can be rewritten to the local user variable instead of
    /// being emitted as the bare <c>CURRVAL(seq)</c> function call.
    /// </summary>
    public static void SetSequenceCurrvalCaptureVariable(this ICompound node, IDecorable instance, string variableName)
    {
        instance.GetDecoration<string>(SequenceCurrvalCaptureVariable).Save(node, variableName);
    }

    /// <summary>
    /// Returns the user variable name that should hold the CURRVAL capture for
    /// the given procedure node, or <c>null</c> when no capture variable was
    /// registered.
    /// </summary>
    public static string GetSequenceCurrvalCaptureVariable(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, SequenceCurrvalCaptureVariable, (string)null);
    }

    /// <summary>
    /// Stores the list of synthesized SET statements ("SET _snow_seq_currval_name =
    /// seq.CURRVAL;") on the given procedure body statement. Only the statement
    /// that opens the procedure code should carry this list.
    /// </summary>
    public static void SetSequenceCurrvalSetStatements(this ICompound node, IDecorable instance, List<SequenceCurrvalCapture> captures)
    {
        instance.GetDecoration<List<SequenceCurrvalCapture>>(SequenceCurrvalSetStatements).Save(node, captures);
    }

    /// <summary>
    /// Returns the synthesized SET statements recorded for the given procedure
    /// body statement, or <c>null</c> when none were recorded.
    /// </summary>
    public static List<SequenceCurrvalCapture> GetSequenceCurrvalSetStatements(this ICompound node, IDecorable instance)
    {
        return GetDecoration<List<SequenceCurrvalCapture>>(node, instance, SequenceCurrvalSetStatements, null);
    }

    /// <summary>
    /// Stores the list of synthesized variable declarations
    /// ("DECLARE _snow_seq_currval_name DECIMAL;") on the given procedure body
    /// statement. Only the statement that opens the procedure code should
    /// carry this list.
    /// </summary>
    public static void SetSequenceCurrvalDeclareVariables(this ICompound node, IDecorable instance, List<string> variableNames)
    {
        instance.GetDecoration<List<string>>(SequenceCurrvalDeclareVariables).Save(node, variableNames);
    }

    /// <summary>
    /// Returns the synthesized DECLARE variable names recorded for the given
    /// procedure body statement, or <c>null</c> when none were recorded.
    /// </summary>
    public static List<string> GetSequenceCurrvalDeclareVariables(this ICompound node, IDecorable instance)
    {
        return GetDecoration<List<string>>(node, instance, SequenceCurrvalDeclareVariables, null);
    }

    public static void MarkOptionAsTransformed(this ISqlDdlOption node, IDecorable instance)
    {
        instance.GetDecoration<bool>(OptionTransformedKey).Save(node, true);
    }
    
    public static bool WasOptionTransformed(this ISqlDdlOption node, IDecorable instance)
    {
        return GetDecoration(node, instance, OptionTransformedKey, false);
    }

    public static void SetObjectLabels(this ISqlObjectWithOptions node, IDecorable instance,IList<string> labels)
    {
        instance.GetDecoration<IList<string>>(ObjectLabels).Save(node, labels);
    }

    /// <summary>
    /// The default is a fresh empty list, so labels is never null unless null itself was stored.
    /// Either way, the method returns true only when at least one label exists.
    /// </summary>
    public static bool HasLabels(this ISqlObjectWithOptions node, IDecorable instance,out IList<string> labels)
    {
        labels = GetDecoration(node, instance, ObjectLabels, new List<string>());
        return labels != null && labels.Any();
    }
    
    public static void SetSubQueryOperatorValid(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(SubQueryOperatorValid).Save(node, true);
    }

    public static bool IsSubQueryOperatorValid(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, SubQueryOperatorValid, false);
    }
    
    public static void SetShouldSkip(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ShouldSkip).Save(node, true);
    }

    public static bool IsShouldSkip(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, ShouldSkip, false);
    }

    public static void SetIsDynamicSqlUsage(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlUsage).Save(node, true);
    }

    public static bool IsDynamicSqlUsage(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlUsage, false);
    }

    public static void SetEwiRenderedAsDifferenceNote(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(EwiRenderedAsDifferenceNoteKey).Save(node, true);
    }

    public static bool IsEwiRenderedAsDifferenceNote(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, EwiRenderedAsDifferenceNoteKey, false);
    }

    public static void SetIsDynamicSqlExpression(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsDynamicSqlExpressionKey).Save(node, true);
    }

    public static bool IsDynamicSqlExpression(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsDynamicSqlExpressionKey, false);
    }

    public static void SetDynamicSqlMarkersConsumed(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlMarkersConsumedKey).Save(node, true);
    }

    public static bool HasDynamicSqlMarkersConsumed(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlMarkersConsumedKey, false);
    }

    public static void SetHasDynamicSqlParsingError(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasDynamicSqlParsingErrorKey).Save(node, true);
    }

    public static bool HasDynamicSqlParsingError(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, HasDynamicSqlParsingErrorKey, false);
    }

    public static void SetHasInvalidResolvedQuery(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasInvalidResolvedQueryKey).Save(node, true);
    }

    public static bool HasInvalidResolvedQuery(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, HasInvalidResolvedQueryKey, false);
    }

    public static void SetBackPropId(this ICompound node, IDecorable instance, int id)
    {
        instance.GetDecoration<int>(BackPropIdKey).Save(node, id);
    }

    /// <summary>
    /// 0 doubles as "no id", consistent with NextBackPropId never returning 0 when it has a root.
    /// </summary>
    public static bool HasBackPropId(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, BackPropIdKey, 0) != 0;
    }

    public static int GetBackPropId(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, BackPropIdKey, 0);
    }

    /// <summary>
    /// Hands out back-propagation ids. The counter is stored on the script root, so ids are unique
    /// within one source tree. Ids start at 1 because 0 is reserved to mean "no id" (see
    /// HasBackPropId and the Register methods, which ignore 0).
    /// </summary>
    public static int NextBackPropId(this IDecorable instance, ICompound node)
    {
        // Ids are scoped to the AstSourceBuilder's origin root; other IDecorable implementations
        // have no root.
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        // When the instance is not an AstSourceBuilder with a known root, there is nowhere to keep
        // a counter. The node's hash code is used instead, so these ids are not sequential and are
        // not guaranteed to be unique.
        if (root is null)
        {
            var hash = node.GetHashCode();
            // A hash of 0 would read as "no id", so it is moved to 1.
            return hash == 0 ? 1 : hash;
        }

        var lastKnown = 0;
        // TryGetValue leaves lastKnown at 0 on the first call for a root, so the first id handed
        // out is 1. Example: successive calls return 1, 2, 3, and the root then stores 3.
        instance.GetDecoration<int>(LastBackPropIdKey).TryGetValue(root, out lastKnown);
        var next = lastKnown + 1;
        // The new value is saved before returning, so the next call continues from it. Two callers
        // that interleave on the same root must not both read before either writes.
        instance.GetDecoration<int>(LastBackPropIdKey).Save(root, next);
        return next;
    }

    /// <summary>
    /// Records which node owns a back-propagation id. The map lives on the script root, so lookups
    /// work from any node of the same tree. An id of 0, a null node or an unknown root is silently
    /// ignored.
    /// </summary>
    public static void RegisterBackPropNode(this IDecorable instance, int id, ICompound node)
    {
        if (id == 0 || node is null) return;
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return;
        var map = instance.GetDecoration<Dictionary<int, ICompound>>(BackPropNodeMapKey);
        // The per-root dictionary is created lazily and saved once. Later calls mutate that same
        // dictionary in place rather than saving it again.
        if (!map.TryGetValue(root, out var existing) || existing is null)
        {
            existing = new Dictionary<int, ICompound>();
            map.Save(root, existing);
        }
        // TryAdd keeps the first node registered for an id; a later registration with the same id
        // is ignored.
        existing.TryAdd(id, node);
    }

    /// <summary>
    /// Returns false when there is no root, when no map has been created yet, or when the id was
    /// never registered.
    /// </summary>
    public static bool TryGetBackPropNode(this IDecorable instance, int id, out ICompound node)
    {
        node = null;
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return false;
        var map = GetDecoration<Dictionary<int, ICompound>>(root, instance, BackPropNodeMapKey, null);
        // A root with no registrations yet has no map, so both the null check and the key lookup
        // are needed.
        return map is not null && map.TryGetValue(id, out node);
    }

    /// <summary>
    /// Same per-root, first-wins registry as RegisterBackPropNode, but for the statement that
    /// contains the id. It is kept under its own key, so node and statement lookups for the same id
    /// do not collide.
    /// </summary>
    public static void RegisterBackPropStatement(this IDecorable instance, int id, ICompound statement)
    {
        if (id == 0 || statement is null) return;
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return;
        var map = instance.GetDecoration<Dictionary<int, ICompound>>(BackPropStatementNodeMapKey);
        if (!map.TryGetValue(root, out var existing) || existing is null)
        {
            existing = new Dictionary<int, ICompound>();
            map.Save(root, existing);
        }
        existing.TryAdd(id, statement);
    }

    public static bool TryGetBackPropStatement(this IDecorable instance, int id, out ICompound statement)
    {
        statement = null;
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return false;
        var map = GetDecoration<Dictionary<int, ICompound>>(root, instance, BackPropStatementNodeMapKey, null);
        // Same lookup rules as TryGetBackPropNode, against the statement map.
        return map is not null && map.TryGetValue(id, out statement);
    }

    /// <summary>
    /// Per-root set of back-propagation ids collapsed by a branch cap. Id 0 and an unknown root are
    /// ignored, matching the other id registries.
    /// </summary>
    public static void RegisterBranchCapCollapsedId(this IDecorable instance, int id)
    {
        if (id == 0) return;
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return;
        var map = instance.GetDecoration<HashSet<int>>(BranchCapCollapsedIdsKey);
        if (!map.TryGetValue(root, out var ids) || ids is null)
        {
            ids = new HashSet<int>();
            map.Save(root, ids);
        }
        ids.Add(id);
    }

    public static bool IsBranchCapCollapsedId(this IDecorable instance, int id)
    {
        if (id == 0) return false;
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return false;
        var ids = GetDecoration<HashSet<int>>(root, instance, BranchCapCollapsedIdsKey, null);
        // No set exists until the first id is registered for this root.
        return ids is not null && ids.Contains(id);
    }

    /// <summary>
    /// Per-root set of EWI delivery keys already emitted inline. It lets a later stage check
    /// whether an EWI was already delivered. Unlike the id registries, deliveryKey 0 is a valid
    /// entry here.
    /// </summary>
    public static void RegisterInlineDeliveredEwi(this IDecorable instance, long deliveryKey)
    {
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return;
        var map = instance.GetDecoration<HashSet<long>>(InlineDeliveredEwiKeysKey);
        if (!map.TryGetValue(root, out var set) || set is null)
        {
            set = new HashSet<long>();
            map.Save(root, set);
        }
        set.Add(deliveryKey);
    }

    /// <summary>
    /// Without a root nothing could have been registered, so this reports false.
    /// </summary>
    public static bool WasEwiDeliveredInline(this IDecorable instance, long deliveryKey)
    {
        var root = (instance as AstSourceBuilder)?.Origin?.Root;
        if (root is null) return false;
        var set = GetDecoration<HashSet<long>>(root, instance, InlineDeliveredEwiKeysKey, null);
        return set is not null && set.Contains(deliveryKey);
    }

    public static void SetBackPropTable(this ICompound node, IDecorable instance, Dictionary<int, SqlExpr> table)
    {
        instance.GetDecoration<Dictionary<int, SqlExpr>>(BackPropTableKey).Save(node, table);
    }

    public static Dictionary<int, SqlExpr> GetBackPropTable(this ICompound node, IDecorable instance)
    {
        return GetDecoration<Dictionary<int, SqlExpr>>(node, instance, BackPropTableKey, null);
    }

    public static bool HasBackPropTable(this ICompound node, IDecorable instance)
    {
        // A table stored as null reads as absent, the same as never set.
        return node.GetBackPropTable(instance) is not null;
    }

    public static void SetResolvedDynamicSqlBranch(this ICompound node, IDecorable instance, ICompound branch)
    {
        instance.GetDecoration<ICompound>(ResolvedDynamicSqlBranchKey).Save(node, branch);
    }

    public static ICompound GetResolvedDynamicSqlBranch(this ICompound node, IDecorable instance)
    {
        return GetDecoration<ICompound>(node, instance, ResolvedDynamicSqlBranchKey, null);
    }

    public static void SetDynamicSqlTextNotRecovered(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlTextNotRecoveredKey).Save(node, true);
    }

    public static bool DynamicSqlTextNotRecovered(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlTextNotRecoveredKey, false);
    }

    public static void SetDynamicSqlSourceTextResolved(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlSourceTextResolvedKey).Save(node, true);
    }

    public static void SetDynamicSqlResolvesToCommentOnly(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlResolvesToCommentOnlyKey).Save(node, true);
    }

    public static bool DynamicSqlSourceTextResolved(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlSourceTextResolvedKey, false);
    }

    public static bool DynamicSqlResolvesToCommentOnly(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlResolvesToCommentOnlyKey, false);
    }

    public static void SetDynamicSqlAbandonedBranchAssignmentIds(this ICompound node, IDecorable instance, HashSet<int> assignmentIds)
    {
        instance.GetDecoration<HashSet<int>>(DynamicSqlAbandonedBranchAssignmentIdsKey).Save(node, assignmentIds);
    }

    public static HashSet<int> GetDynamicSqlAbandonedBranchAssignmentIds(this ICompound node, IDecorable instance)
    {
        return GetDecoration<HashSet<int>>(node, instance, DynamicSqlAbandonedBranchAssignmentIdsKey, null);
    }

    public static void SetEmbeddedSqlConverted(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(EmbeddedSqlConvertedKey).Save(node, true);
    }

    public static bool IsEmbeddedSqlConverted(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, EmbeddedSqlConvertedKey, false);
    }

    public static void SetDynamicSqlUnparsedBranchDropped(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlUnparsedBranchDroppedKey).Save(node, true);
    }

    public static bool DynamicSqlUnparsedBranchDropped(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlUnparsedBranchDroppedKey, false);
    }

    public static void SetDynamicSqlTextLeftUntranslated(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DynamicSqlTextLeftUntranslatedKey).Save(node, true);
    }

    public static bool DynamicSqlTextLeftUntranslated(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DynamicSqlTextLeftUntranslatedKey, false);
    }

    public static void SetHasMalformedMarkers(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasMalformedMarkersKey).Save(node, true);
    }

    /// <summary>
    /// Saves false instead of removing the entry. Reads then return false, the same as never set.
    /// </summary>
    public static void ClearHasMalformedMarkers(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasMalformedMarkersKey).Save(node, false);
    }

    public static bool HasMalformedMarkers(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, HasMalformedMarkersKey, false);
    }

    public static void SetAllBranchesCommentedOut(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AllBranchesCommentedOutKey).Save(node, true);
    }

    public static bool AllBranchesCommentedOut(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, AllBranchesCommentedOutKey, false);
    }

    /// <summary>
    /// Saves false instead of removing the entry, so AllBranchesCommentedOut reads false
    /// afterwards.
    /// </summary>
    public static void ClearAllBranchesCommentedOut(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AllBranchesCommentedOutKey).Save(node, false);
    }

    public static void SetSomeBranchesCommentedOut(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(SomeBranchesCommentedOutKey).Save(node, true);
    }

    public static bool SomeBranchesCommentedOut(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, SomeBranchesCommentedOutKey, false);
    }

    public static void SetPreservedBranchEwisById(
        this ICompound node,
        IDecorable instance,
        Dictionary<int, List<Ewi>> ewisById)
    {
        instance.GetDecoration<Dictionary<int, List<Ewi>>>(PreservedBranchEwisKey).Save(node, ewisById);
    }

    public static Dictionary<int, List<Ewi>> GetPreservedBranchEwisById(
        this ICompound node,
        IDecorable instance)
    {
        return GetDecoration<Dictionary<int, List<Ewi>>>(node, instance, PreservedBranchEwisKey, null);
    }

    public static void SetPreservedBranchEwisFallback(this ICompound node, IDecorable instance, List<Ewi> ewis)
    {
        instance.GetDecoration<List<Ewi>>(PreservedBranchEwisFallbackKey).Save(node, ewis);
    }

    /// <summary>
    /// Always returns a list. An unset or null value yields a new empty list that is not attached
    /// to the node.
    /// </summary>
    public static List<Ewi> GetPreservedBranchEwisFallback(this ICompound node, IDecorable instance)
    {
        // The "?? new List" handles a null stored explicitly through the setter.
        return GetDecoration(node, instance, PreservedBranchEwisFallbackKey, new List<Ewi>()) ?? new List<Ewi>();
    }

    public static void SetHasCommentOutMarker(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasCommentOutMarkerKey).Save(node, true);
    }

    public static bool HasCommentOutMarker(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, HasCommentOutMarkerKey, false);
    }

    public static void SetExpectedBackPropIds(this ICompound node, IDecorable instance, HashSet<int> ids)
    {
        instance.GetDecoration<HashSet<int>>(ExpectedBackPropIdsKey).Save(node, ids);
    }

    public static HashSet<int> GetExpectedBackPropIds(this ICompound node, IDecorable instance)
    {
        return GetDecoration<HashSet<int>>(node, instance, ExpectedBackPropIdsKey, null);
    }

    public static void SetIsBackPropagated(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsBackPropagatedKey).Save(node, true);
    }

    public static bool IsBackPropagated(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsBackPropagatedKey, false);
    }

    public static void SetWasAnalyzedForDynamicSql(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(WasAnalyzedForDynamicSqlKey).Save(node, true);
    }

    public static bool WasAnalyzedForDynamicSql(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, WasAnalyzedForDynamicSqlKey, false);
    }

    /// <summary>
    /// Returns true when a dynamic SQL text body on <paramref name="ctx"/>'s
    /// current tree was visited by a dynamic-SQL analyzer at an earlier transform
    /// stage (e.g. the snow cli pre-commenting pass). Survives across transforms
    /// because the marker decoration lives on the top-level script AST root.
    /// </summary>
    public static bool WasAnalyzedForDynamicSql(this ToSnowContext ctx)
    {
        // ctx is null-checked, but CurrentItem is dereferenced without a check.
        var root = ctx?.CurrentItem.SourceBuilder?.Origin?.Root;
        return root is not null && WasAnalyzedForDynamicSql(root, ctx.ItemInstance);
    }

    /// <summary>
    /// Marks a branch expression as produced by the dynamic-SQL analyzer
    /// migration.
    /// </summary>
    public static void SetIsAbsorbedByDynamicSqlAnalyzer(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsAbsorbedByDynamicSqlAnalyzerKey).Save(node, true);
    }

    /// <summary>
    /// Checks the <c>IsAbsorbedByDynamicSqlAnalyzer</c> decoration.
    /// </summary>
    public static bool IsAbsorbedByDynamicSqlAnalyzer(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsAbsorbedByDynamicSqlAnalyzerKey, false);
    }

    /// <summary>
    /// Marks a <see cref="SqlNameExpr"/> as a positional bind parameter
    /// (<c>?N</c>) emitted by the migrated branch. Consumed by the backpropagation
    /// walk to rewrite the expression back to <c>?N</c> in the <c>EXECUTE IMMEDIATE</c>
    /// text node on the already-reconstructed branch text.
    /// </summary>
    public static void SetIsDynamicSqlBindParameter(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsDynamicSqlBindParameterKey).Save(node, true);
    }

    /// <summary>
    /// Checks the <c>IsDynamicSqlBindParameter</c> decoration.
    /// </summary>
    public static bool IsDynamicSqlBindParameter(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsDynamicSqlBindParameterKey, false);
    }

    /// <summary>
    /// The positions are wrapped in a DynamicSqlBindPositions object before saving, and the getter
    /// unwraps it. Callers therefore always get a list back, and an empty array when nothing was
    /// set.
    /// </summary>
    public static void SetDynamicSqlBindPositions(this ICompound node, IDecorable instance, IReadOnlyList<int> positions)
    {
        instance.GetDecoration<DynamicSqlBindPositions>(DynamicSqlBindPositionsKey).Save(node, new DynamicSqlBindPositions(positions));
    }

    public static IReadOnlyList<int> GetDynamicSqlBindPositions(this ICompound node, IDecorable instance)
    {
        var wrapper = GetDecoration<DynamicSqlBindPositions>(node, instance, DynamicSqlBindPositionsKey, null);
        // The wrapper's Positions list is returned as stored, not copied.
        return wrapper is null ? Array.Empty<int>() : wrapper.Positions;
    }


    /// <summary>
    /// Marks a <see cref="SqlFunctionExpr"/> as FETCH ... BULK COLLECT marker call.
    /// </summary>
    public static void SetIsFetchBulkUsage(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(FetchBulkUsage).Save(node, true);
    }

    /// <summary>
    /// Checks the <c>FetchBulkUsage</c> decoration.
    /// </summary>
    public static bool IsFetchBulkUsage(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, FetchBulkUsage, false);
    }

    public static void SetDecorationForUpdate(this SqlUpdateStatement node, IDecorable instance, SqlName value)
    {
        instance.GetDecoration<SqlName>(UpdateNameRepeated).Save(node, value);
    }

    public static SqlName GetDecorationForUpdate(this SqlUpdateStatement node, IDecorable instance)
    {
        return GetDecoration<SqlName>(node, instance, UpdateNameRepeated, null);
    }

    /// <summary>
    /// Shares the UpdateNameRepeated key with SetDecorationForUpdate, but stores a bool on a FROM
    /// table factor rather than a SqlName on an UPDATE.
    /// </summary>
    public static void SetDecorationForFromRepeated(this SqlTableOrQueryFactor node, IDecorable instance)
    {
        instance.GetDecoration<bool>(UpdateNameRepeated).Save(node, true);
    }

    public static bool GetDecorationForFromRepeated(this SqlTableOrQueryFactor node, IDecorable instance)
    {
        return GetDecoration(node, instance, UpdateNameRepeated, false);
    }

    /// <summary>
    /// Stores the temp table name that a volatile table alias (e.g. t0 from SELECT INTO #temp)
    /// was replaced with, so the FROM clause and column references can be corrected in a second pass.
    /// </summary>
    public static void SetVolatileTableName(this SqlQualifiedNameExpr node, IDecorable instance, string tableName)
    {
        instance.GetDecoration<string>(VolatileTableAliasKey).Save(node, tableName);
    }

    /// <summary>
    /// Returns the volatile table name that this alias was replaced with, or null if not set.
    /// </summary>
    public static string GetVolatileTableName(this SqlQualifiedNameExpr node, IDecorable instance)
    {
        return GetDecoration<string>(node, instance, VolatileTableAliasKey, null);
    }

    public static void SetDecorationClockTimestampOnSelect(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsClockTimestampOnSelect).Save(node, true);
    }

    public static bool GetDecorationClockTimestampOnSelect(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsClockTimestampOnSelect, false);
    }

    /// <summary>
    /// An unset value comes back as (FunctionTargetTransformation)(-1). Callers compare against
    /// that value rather than against a named member.
    /// </summary>
    public static FunctionTargetTransformation GetDecorationFunctionTargetTransformation(this SqlCreateFunction node, IDecorable instance)
    {
        return (FunctionTargetTransformation)GetDecoration(node, instance, FunctionTargetTransformationKey, -1);
    }

    public static void SetDecorationFunctionTargetTransformation(this SqlCreateFunction node, IDecorable instance, FunctionTargetTransformation functionTarget)
    {
        // Stored as int so the enum round-trips through the int decoration. -1 is reserved by the
        // getter for "unset".
        instance.GetDecoration<int>(FunctionTargetTransformationKey).Save(node, (int)functionTarget);
    }
    
    public static bool GetDecorationAddIntoToSelect(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, AddIntoToSelect, false);
    }

    public static void SetDecorationAddIntoToSelect(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AddIntoToSelect).Save(node, true);
    }

    public static void SetDecorationShouldTransformFunction(this ICompound node, IDecorable instance,bool shouldTransform)
    {
        instance.GetDecoration<bool>(ShouldTransformFunction).Save(node, shouldTransform);
    }

    /// <summary>
    /// Defaults to true: a function is transformed unless a pass explicitly saved false for it.
    /// </summary>
    public static bool GetDecorationShouldTransformFunction(this SqlFunctionExpr node, IDecorable instance)
    {
        return GetDecoration(node, instance, ShouldTransformFunction, true);
    }

    public static void SetDecorationForceType(this SqlDefaultOptionExpression node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ForceTypeLabel).Save(node, true);
    }

    public static bool GetDecorationForceType(this SqlDefaultOptionExpression node, IDecorable instance)
    {
        return GetDecoration(node, instance, ForceTypeLabel, false);
    }

    /// <summary>
    /// Sets a decoration to know if a column's SqlQualifiedName is the first period that we find when we obtain the parts
    /// </summary>
    /// <param name="node">Node that represents a column's naqme</param>
    /// <param name="instance">Instance IDecoration</param>
    public static void SetDecorationFirstPeriodColumn(SqlExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(FirstPeriodColumn).Save(node, true);
    }

    /// <summary>
    /// Sets a decoration to know what kind of subquery the node represents.
    /// </summary>
    /// <param name="node">Node that represents a SqlSubquery</param>
    /// <param name="type">Kind of subquery that we will send it to the Decorations</param>
    /// <param name="instance">Instance IDecoration</param>
    public static void SetDecorationSubqueryType(SqlSubQuery node, SubQueryTypes type, IDecorable instance)
    {
        // The subquery kind is stored as its int value and cast back in GetDecorationSubQueryType.
        instance.GetDecoration<int>(SubqueryTypeKey).Save(node, (int)type);
    }
 
    public static void SetDecorationIsParentProcedureBody(this ISqlStatement node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsParentProcedureBodyKey).Save(node, true);
    }
 
    public static bool GetDecorationIsParentProcedureBody(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsParentProcedureBodyKey, false);
    }



    public static void SetDecorationDontBindFunction(this SqlFunctionExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DontBindFunction).Save(node, true);
    }

    public static void SetDecorationCustomTypeKind(this ICompound node, IDecorable instance, int customTypeKind)
    {
        instance.GetDecoration<int>(CustomTypeTransformationMethod).Save(node, customTypeKind);
    }

    public static int GetDecorationCustomTypeKind(this SqlUserDefinedType node, IDecorable instance)
    {
        // 0 is what callers see when no custom type kind was stored.
        return GetDecoration(node, instance, CustomTypeTransformationMethod, 0);
    }

    public static void SetDecorationIsCollectionType(this SqlUserDefinedType node, IDecorable instance, bool value)
    {
        instance.GetDecoration<bool>(IsCollectionTypeKey).Save(node, value);
    }

    public static bool GetDecorationIsCollectionType(this SqlUserDefinedType node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsCollectionTypeKey, false);
    }

    public static void SetDecorationSelectBodyHasAsterisk(this OraSelectBody node, IDecorable instance)
    {
        instance.GetDecoration<bool>(SelectBodyHasAsterisk).Save(node, true);
    }

    public static void SetDecorationRecoverablePartitionPredicate(
        this ICompound node,
        IDecorable instance,
        SqlExpr predicate)
    {
        instance.GetDecoration<SqlExpr>(RecoverablePartitionPredicate).Save(node, predicate);
    }

    public static SqlExpr GetDecorationRecoverablePartitionPredicate(this ICompound node, IDecorable instance)
    {
        return GetDecoration<SqlExpr>(node, instance, RecoverablePartitionPredicate, null);
    }

    public static void SetDecorationIntervalOperation(this SqlBinaryOperation node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IntervalOperationKey).Save(node, true);
    }

    public static bool GetDecorationIntervalOperation(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IntervalOperationKey, false);
    }

    public static void SetDecorationIntervalLiteralUnderBinary(this SqlIntervalLiteral node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IntervalLiteralUnderBinaryKey).Save(node, true);
    }

    public static bool GetDecorationIntervalLiteralUnderBinary(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IntervalLiteralUnderBinaryKey, false);
    }
    
    public static bool GetDecorationSelectBodyHasAsterisk(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, SelectBodyHasAsterisk, false);
    }

    public static void SetDecorationTableHasCustomType(this SqlCreateTable node, IDecorable instance)
    {
        instance.GetDecoration<bool>(TableHasCustomType).Save(node, true);
    }

    public static void SetDecorationLimitCommaSyntax(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(LimitCommaSyntax).Save(node, true);
    }

    public static bool GetDecorationLimitCommaSyntax(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, LimitCommaSyntax, false);
    }

    public static void SetDecorationSelectHasOffsetClause(SqlSelectBody node, IDecorable instance)
    {
        instance.GetDecoration<bool>(OffsetClause).Save(node, true);
    }

    public static bool GetDecorationSelectHasOffsetClause(SqlSelectBody node, IDecorable instance)
    {
        return GetDecoration(node, instance, OffsetClause, false);
    }
    
   
    public static bool GetDecorationDontBindFunction(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DontBindFunction, false);
    }

    public static bool GetDecorationTableHasCustomType(this SqlCreateTable node, IDecorable instance)
    {
        return GetDecoration(node, instance, TableHasCustomType, false);
    }

    /// <summary>
    /// Returns if a castOperand must be treated as CAST( ... as Integer) where ... must evaluate as Integer number
    /// </summary>
    /// <param name="node">CastOperand node from the AST</param>
    /// <param name="instance">The AstBuilder instance that manages the AST</param>
    /// <returns>MustBeCastToInteger, true if castOperand must be treated as CAST( ... as Integer) where ... must evaluate as Integer number</returns>
    public static bool GetDecorationForCastToInteger(SqlCastOperand node, IDecorable instance)
    {
        return GetDecoration(node, instance, CastToInteger, false);
    }

    public static bool GetDecorationForCastToJson(SqlCastOperand node, IDecorable instance)
    {
        return GetDecoration(node, instance, CastToJson, false);
    }


    /// <summary>
    /// Gets the decorationFor was tds label.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="instance">The instance.</param>
    /// <returns>System.String.</returns>
    public static string GetDecorationForWasTdsLabel(ISqlStatement node, IDecorable instance)
    {
        // A label decoration that is unset, or stored as null, reads as string.Empty.
        return GetDecoration<string>(node, instance, WasTdsLabel, null) ?? string.Empty;
    }

    /// <summary>
    /// Gets the decorationFor was tds goto.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="instance">The instance.</param>
    /// <returns>System.String.</returns>
    public static string GetDecorationForWasTdsGoto(ISqlStatement node, IDecorable instance)
    {
        // Same as the label getter: an unset or null goto target reads as string.Empty.
        return GetDecoration<string>(node, instance, WasTdsGoto, null) ?? string.Empty;
    }
    public static bool GetDecorationFirstPeriodColumn(SqlExpr node, IDecorable instance)
    {
        return GetDecoration(node, instance, FirstPeriodColumn, false);
    }

    /// <summary>
    /// Gets a decoration of a subquey to know what type of subIsComplexQuery it represents.
    /// </summary>
    /// <param name="node">Node that represents a SqlSubquery</param>
    /// <param name="instance">Instance IDecoration</param>
    /// <returns>Type of subquery</returns>
    public static SubQueryTypes GetDecorationSubQueryType(SqlSubQuery node, IDecorable instance)
    {
        // An unset subquery reads as (SubQueryTypes)0.
        return (SubQueryTypes)GetDecoration(node, instance, SubqueryTypeKey, 0);
    }
 
    /// <summary>
    /// Defaults to true: a single name is treated as a potential alias reference unless a pass
    /// saved false.
    /// </summary>
    public static bool GetDecorationForPotentialAliasReference(SqlSingleNameExpr node, IDecorable instance)
    {
        return GetDecoration(node, instance, PotentialAliasReference, true);
    }

    public static void SetDecorationTimestamp(SqlTimestamp node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AtTimeZoneKey).Save(node, true);
    }

    public static bool GetDecorationForTimestamp(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, AtTimeZoneKey, false);
    }
    
    public static void SetDecorationTopLevel(ICompound node, IDecorable instance, int value)
    {
        instance.GetDecoration<int>(TopLevelKey).Save(node, value);
    }

    public static void SetDecorationCTAWithNoData(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(WithNoData).Save(node, true);
    }
    
    public static bool GetDecorationCTAWithNoData(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, WithNoData, false);
    }

    public static void SetDecorationSelectsFromErrorTable(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(SelectsFromErrorTableKey).Save(node, true);
    }
    
    public static bool GetDecorationSelectsFromErrorTable(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, SelectsFromErrorTableKey, false);
    }

    public static void SetDecorationOrphanObject(IScriptTopLevelElement node, IDecorable instance, int value)
    {
        instance.GetDecoration<int>(OrphanObjectKey).Save(node, value);
    }

    public static int GetDecorationOrphanObject(ICompound node, IDecorable instance)
    {
        // -1 means the orphan-object value was never set.
        return GetDecoration(node, instance, OrphanObjectKey, -1);
    }

    public static bool GetDecorationForTdsGotoShouldNotBeReplacedWithLabelSection(ISqlStatement node, IDecorable instance)
    {
        return GetDecoration(node, instance, TdsGotoShouldNotBeReplacedWithLabelSection, false);
    }
    public static void SaveDecorationTdQuery(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(TdQueryCountKey).Save(node, true);
    }
    public static bool GetDecorationForTdQuery(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, TdQueryCountKey, false);
    }
    public static void SetDecorationDontBind(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(DontBindKey).Save(node, true);
    }


    /// <summary>
    /// Sets the flag which marks a SqlSingleNameExpr node as a binding element inside a cast.
    /// </summary>
    /// <param name="node">The node to be decorated.</param>
    /// <param name="instance">Instance of the Decorable.</param>
    public static void SetDecorationForBindingInCast(SqlSingleNameExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(BindingInsideCast).Save(node, true);
    }

    public static void SetDecorationIsBinding(ICompound node, IDecorable instance, bool isBinding )
    {
        instance.GetDecoration<bool>(BindingKey).Save(node, isBinding);
    }

    public static void SetDecorationForWasGotoDecoration(SqlStat node, IDecorable instance, string labelText)
    {
        instance.GetDecoration<string>(WasTdsGoto).Save(node, labelText);
    }

    public static void SetDecorationForTdsGotoShouldNotBeReplacedWithLabelSection(SqlStat node, IDecorable instance)
    {
        instance.GetDecoration<bool>(TdsGotoShouldNotBeReplacedWithLabelSection).Save(node, true);
    }

    /// <summary>
    /// Sets decoration in order to know if a ISqlStatemen was label decorated
    /// </summary>
    /// <param name="node">ISqlStatement</param>
    /// <param name="instance">IDecorable instance</param>
    public static void SetDecorationForWasLabelDecoration(ISqlStatement node, IDecorable instance, string labelText)
    {
        instance.GetDecoration<string>(WasTdsLabel).Save(node, labelText);
    }
    
    public static void SetDecorationHasMissingDependencies(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(MissingDependenciesKey).Save(node, true);
    }
    
    /// <summary>
    /// Gets the decoration for a node to know if a SqlSingleNameExpr is a binding element inside a cast.
    /// </summary>
    /// <param name="node">The node to be decorated.</param>
    /// <param name="instance">Instance of the Decorable.</param>
    public static bool GetDecorationForBindingInCast(SqlExpr node, IDecorable instance)
    {
        return GetDecoration(node, instance, BindingInsideCast, false);
    }
    
    /// <summary>
    /// Gets if the node should not be bound.
    /// </summary>
    /// <param name="node">The node to be decorated.</param>
    /// <param name="instance">Instance of the Decorable.</param>
    public static bool GetDecorationDontBind(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, DontBindKey, false);
    }

    /// <summary>
    /// Gets the decoration if a node refers to a binding object
    /// </summary>
    /// <param name="node"></param>
    /// <param name="instance"></param>
    /// <returns></returns>
    public static bool GetDecorationIsBinding(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, BindingKey, false);
    }
    
    public static bool GetDecorationHasMissingDependencies(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, MissingDependenciesKey, false);
    }
    
    // ==================================================
    // MISSING OBJETCS DECORATIONS
    // ==================================================

    public static void SetMissingObjects(this ICompound node, IDecorable instance, HashSet<string> values)
    {
        // A null instance makes this a no-op, so callers without a decoration context can still
        // call it.
        if (instance is null)
            return;
        instance.GetDecoration<HashSet<string>>(MissingObjectsKey).Save(node, values);
    }

    public static HashSet<string> GetMissingObjects(this ICompound node, IDecorable instance)
    {
        // A null instance yields null. This is the same result as "no missing objects recorded".
        if (instance is null)
            return null;
        return GetDecoration<HashSet<string>>(node, instance, MissingObjectsKey, null);
    }

    public static void SetDecorationFormatValue(ICompound node, IDecorable instance, string format)
    {
        instance.GetDecoration<string>(FormatValueKey).Save(node, format);
    }

    public static string GetDecorationFormatValue(ICompound node, IDecorable instance)
    {
        // Unset reads as string.Empty. Unlike other string getters there is no "??" fallback, so a
        // stored null is returned as null.
        return GetDecoration(node, instance, FormatValueKey, string.Empty);
    }

    /// <summary>
    /// Stores the count of currently open "scopes" at the moment we are about to build a body
    /// that may itself be wrapped in an exception-handler structure. Used by the post-build
    /// <see cref="NestedProcedureSignalPropagator"/> to detect block keywords without an
    /// <c>END</c> during the ANTLR → AST build phase
    /// (which complements the token-level check done by the post-render
    /// <see cref="Miberia.Snow.Common.Helpers.SqlGenerationHelper.TryToRemoveNestedBlockKeywordsWithoutEnd"/>
    /// for the cases where the malformed input gets partially recovered by the parser).
    /// </summary>
    public static void SetScopeOpenCount(this ICompound node, IDecorable instance, int count)
    {
        instance.GetDecoration<int>(ScopeOpenCountKey).Save(node, count);
    }

    public static int GetScopeOpenCount(this ICompound node, IDecorable instance)
    {
        // Unset reads as 0 open scopes.
        return GetDecoration(node, instance, ScopeOpenCountKey, 0);
    }

    public static void SetDecorationStructContextInformation(ISqlCompound node, StructContextInformation ctxStructContextInformation, IDecorable instance)
    {
        instance.GetDecoration<StructContextInformation>(StructContextInformationKey).Save(node, ctxStructContextInformation);
    }

    public static StructContextInformation GetDecorationStructContextInformation(SqlCompound node, IDecorable instance)
    {
        return GetDecoration<StructContextInformation>(node, instance, StructContextInformationKey, null);
    }

    public static void SetDecorationStructNestingLevel(SqlCompound node, IDecorable instance, int nestingLevel)
    {
        instance.GetDecoration<int>(StructNestingLevelKey).Save(node, nestingLevel);
    }

    public static int GetDecorationStructNestingLevel(SqlCompound node, IDecorable instance)
    {
        // -1 means no nesting level was recorded. A stored 0 is a real level.
        return GetDecoration(node, instance, StructNestingLevelKey, -1);
    }

    public static void SetDecorationStructLocation(SqlCompound node, List<int> location, IDecorable instance)
    {
        instance.GetDecoration<List<int>>(StructLocationKey).Save(node, location);
    }

    public static List<int> GetDecorationStructLocation(SqlCompound node, IDecorable instance)
    {
        // Always returns a list: a new empty one when the value is unset or when null was stored.
        // An empty list returned this way is not attached to the node.
        return GetDecoration<List<int>>(node, instance, StructLocationKey, new List<int>()) ?? new List<int>();
    }

    public static void SetDecorationWhereClauseReferencesStruct(SqlWhereClause node, IDecorable instance)
    {
        instance.GetDecoration<bool>(WhereClauseReferencesStruct).Save(node, true);
    }

    public static bool GetDecorationWhereClauseReferencesStruct(SqlWhereClause node, IDecorable instance)
    {
        return GetDecoration(node, instance, WhereClauseReferencesStruct, false);
    }
    
    /// <summary>
    /// Adds the decoration of constants items used.
    /// </summary>
    /// <param name="renamedConstant">The key name for the CONSTANT declaration data.</param>
    /// <param name="packageConstantName">The value of the data set from the original [Package].[CONSTANT] item.</param>
    /// <param name="instance">The decorator instance.</param>
    /// <param name="node">The node to add dictionary item.</param>
    public static void AddDecorationOfConstantsUsed(ICompound node, IDecorable instance, string renamedConstant, string packageConstantName)
    {
        // On first use this is a new dictionary that is not yet stored, so it must be saved below.
        // When a dictionary already exists the call returns that stored instance, and the Add
        // mutates it directly.
        var constantsCollection = GetDecoration(node, instance, ConstantsUsedKey, new Dictionary<string, string>());
        if (!constantsCollection.ContainsKey(renamedConstant))
        {
            constantsCollection.Add(renamedConstant, packageConstantName);
            instance.GetDecoration<Dictionary<string, string>>(ConstantsUsedKey).Save(node, constantsCollection);
        }
    }

    public static Dictionary<string, string> GetDecorationConstantsUsed(this ICompound node, IDecorable instance)
    {
        return GetDecoration<Dictionary<string, string>>(node, instance, ConstantsUsedKey, null);
    }

    public static string GetDecorationTopLevelCustomName(ICompound node, IDecorable instance)
    {
        // A null node short-circuits to string.Empty before any lookup.
        if (node == null)
            return string.Empty;

        return GetDecoration(node, instance, TopLevelCustomName, string.Empty);
    }


    public static void SetDecorationIgnoreUnusableObject(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IgnoreUnusableObject).Save(node, true);
    }

    public static bool GetDecorationIgnoreUnusableObject(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IgnoreUnusableObject, false);
    }

    public static void SetDecorationErrorTransforming(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ErrorTransforming).Save(node, true);
    }

    public static void SetDecorationReferencedItem(SqlExpr node, string referencedItem, IDecorable instance)
    {
        instance.GetDecoration<string>(ReferencedItemKey).Save(node, referencedItem);
    }

    public static void SetDecorationReferencedItemDataType(SqlExpr node, SqlDataType referencedItemDataType, IDecorable instance)
    {
        instance.GetDecoration<SqlDataType>(ReferencedItemDataTypeKey).Save(node, referencedItemDataType);
    }

    public static string GetDecorationReferencedItem(SqlExpr node, IDecorable instance)
    {
        // Unset and stored-null both read as string.Empty.
        return GetDecoration(node, instance, ReferencedItemKey, string.Empty) ?? string.Empty;
    }

    public static SqlDataType GetDecorationReferencedItemDataType(SqlExpr node, IDecorable instance)
    {
        return GetDecoration<SqlDataType>(node, instance, ReferencedItemDataTypeKey, null);
    }

    public static void SetDecorationPotentialAliasReference(SqlSingleNameExpr node, IDecorable instance, bool isPotentialAliasReference)
    {
        instance.GetDecoration<bool>(PotentialAliasReference).Save(node, isPotentialAliasReference);
    }

    public static bool GetDecorationErrorTransforming(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, ErrorTransforming, false);
    }

    public static void SetDecorationHasNonLiteralExceptionMessage(ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasNonLiteralExceptionMessage).Save(node, true);
    }

    public static bool GetDecorationHasNonLiteralExceptionMessage(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, HasNonLiteralExceptionMessage, false);
    }

    public static void SetTopPercentageDecoration(
        ICompound node,
        IDecorable instance,
        IQueryCollector data)
    {
        instance.GetDecoration<IQueryCollector>(SelectTopPercentageKey).Save(node, data);
    }
    
    /// <summary>
    /// The two values are stored in a string-keyed dictionary. Readers must use exactly the keys
    /// "windowFunctionColumnIndex" (boxed int) and "windowOrderByExpression" (SqlExpr).
    /// </summary>
    public static void SetDecorationSelectHasResetWhenCondition(
        ICompound node,
        IDecorable instance,
        int windowFunctionColumnIndex,
        SqlExpr windowOrderByExpression)
    {
        var data = new Dictionary<string, object>
        {
            ["windowFunctionColumnIndex"] = windowFunctionColumnIndex,
            ["windowOrderByExpression"] = windowOrderByExpression
        };
        instance.GetDecoration<Dictionary<string, object>>(SelectHasRestWhenConditionKey)
            .Save(node, data);
    }
    
    public static Dictionary<string, object> GetDecorationSelectHasResetWhenCondition(ICompound node, IDecorable instance)
    {
        return GetDecoration<Dictionary<string, object>>(node, instance, SelectHasRestWhenConditionKey, null);
    }

    public static IQueryCollector GetTopPercentageDecoration(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration<IQueryCollector>(node, instance, SelectTopPercentageKey, null);
    }

    public static bool IsSelectWithTop(
        this ICompound node,
        IDecorable instance)
    {
        // Explicit null guard, so a missing instance reports "no TOP" instead of relying on the
        // helper.
        if (instance is null)
            return false;

        // The presence of any stored collector, not its contents, is what marks the SELECT as
        // having TOP.
        return GetDecoration<IQueryCollector>(node, instance, SelectTopPercentageKey, null) is not null;
    }

    /// <summary>
    /// The comment-out decoration is a separate map provided by the instance. A node counts as
    /// commented when it has any entry there. A null map reports false.
    /// </summary>
    public static bool IsCommented(this ICompound node, IDecorable instance)
    {
        // Only key presence matters; the stored EWI value is discarded.
        return instance.GetCommentOutDecoration()?.TryGetValue(node, out _) ?? false;
    }

    public static bool IsInvalidTopLevelObject(this ICompound node, IDecorable instance)
    {
         // A node is an invalid top-level object either when marked by SetInvalidTopLevelObject or
         // when it has been commented out.
         return GetDecoration(node, instance, InvalidCode, false) || node.IsCommented(instance);
    }

    /// <summary>
    /// Returns the EWI codes attached when the node was commented out, or null when it was not.
    /// This getter has no null guard on the comment-out map, unlike IsCommented.
    /// </summary>
    public static ImmutableArray<string>? GetEwiFromNode(this ICompound node, IDecorable instance)
    {
        // The result is nullable only to express "not commented"; the stored array itself is
        // returned unchanged.
        if (instance.GetCommentOutDecoration().TryGetValue(node, out var ewi))
        {
            return ewi;
        }

        return null;
    }
    
    public static void SetDecorationIsInsideCallSysExecSql(this SqlExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsInsideCallSysExecSQL).Save(node, true);
    }

    public static bool GetDecorationIsInsideCallSysExecSql(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsInsideCallSysExecSQL, false);
    }

    public static void SetDecorationSelectWithExpandOn(ICompound node, IDecorable itemInstance)
    {
        itemInstance.GetDecoration<bool>(SelectHasExpandOnClause).Save(node, true);
    }

    public static bool GetDecorationSelectWithExpandOn(ICompound node, IDecorable itemInstance)
    {
        return GetDecoration(node, itemInstance, SelectHasExpandOnClause, false);
    }

    public static void SetDecorationInvalidSubquery(SqlSubQuery node, IDecorable itemInstance)
    {
        itemInstance.GetDecoration<bool>(IsInvalidSubqueryKey).Save(node, true);
    }

    public static bool GetDecorationIsInvalidSubquery(SqlSubQuery node, IDecorable itemInstance)
    {
        return GetDecoration(node, itemInstance, IsInvalidSubqueryKey, false);
    }

    public static void SetDecorationCorrelatedSubquery(SqlSubQuery node, IDecorable itemInstance)
    {
        itemInstance.GetDecoration<bool>(IsCorrelatedSubqueryKey).Save(node, true);
    }

    public static bool GetDecorationIsCorrelatedSubquery(SqlSubQuery node, IDecorable itemInstance)
    {
        return GetDecoration(node, itemInstance, IsCorrelatedSubqueryKey, false);
    }

    public static void SetDecorationMainFrom(SqlFromClause node, IDecorable itemInstance)
    {
        itemInstance.GetDecoration<bool>(MainFromKey).Save(node, true);
    }

   
    public static bool GetDecorationMainFrom(SqlFromClause node, IDecorable itemInstance)
    {
        return GetDecoration(node, itemInstance, MainFromKey, false);
    }

    public static void SetDecorationUnsupportedStructTuple(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(UnsupportedStructTupleKey).Save(node, true);
    }
    public static bool GetDecorationUnsupportedStructTuple(ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, UnsupportedStructTupleKey, false);
    }

    public static void SetNestedCursor(ISqlCompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasNestedCursors).Save(node, true);
    }
    
    public static bool GetNestedCursor(ISqlCompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, HasNestedCursors, false);
    }

    public static void SetDecorationCastVariant(ISqlCompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(CastVariant).Save(node, true);
    }

    public static bool ShouldIgnoreRemovedNodes(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, IgnoreRemovedNodes, false);
    }
    public static void SetShouldIgnoreRemovedNodes(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IgnoreRemovedNodes).Save(node, true);
    }

    public static bool GetDecorationCastVariant(ISqlCompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, CastVariant, false);
    }


    public static void SetDecorationJavascriptFunction(ISqlCompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(JavascriptFunction).Save(node, true);
    }

    public static bool GetJavascriptFunction(ISqlCompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, JavascriptFunction, false);
    }

    public static void SetWasDynamicTableAMaterializedViewDecoration(
        SfCreateDynamicTable dynamicTable, IDecorable instance)
    {
        instance.GetDecoration<bool>(WasDynamicTableAMaterializedView).Save(dynamicTable, true);
    }

    public static bool GetWasDynamicTableAMaterializedViewDecoration(
        SfCreateDynamicTable dynamicTable, IDecorable instance)
    {
        return GetDecoration(dynamicTable, instance, WasDynamicTableAMaterializedView, false);
    }

    public static void SetDecorationInterpolatedExpression(ICompound node, string expressionKey, IDecorable instance)
    {
        instance.GetDecoration<string>(InterpolatedExpression).Save(node, expressionKey);
    }

    public static string GetDecorationInterpolatedExpression(ICompound node, IDecorable instance)
    {
        // Unset reads as string.Empty. A stored null is returned as null.
        return GetDecoration<string>(node, instance, InterpolatedExpression, string.Empty);
    }

    /// <summary>
    /// Marks a scalar (row ≤ 1) subquery whose shape carries no aggregation (no GROUP
    /// BY and no distinct-aggregate column) but that still requires a groupless
    /// aggregate function (e.g. MAX, COUNT) to satisfy Snowflake's
    /// "single row subquery must use aggregate functions when referenced in a scalar
    /// context" constraint (error 200003). The FunctionDefinitionMapper reads this
    /// from the scalar-row-limit pass-in (tryingToMapCorrelatedSubquery); the simple
    /// query translator injects the aggregate onto SELECT * in the select decorator.
    /// </summary>
    public static void SetDecorationCorrelatedSubqueryRequiresAggregateFunction(
        ICompound node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(CorrelatedSubqueryRequiresAggregateFunction).Save(node, true);
    }

    /// <summary>
    /// Saves false instead of removing the entry, so the getter reads false afterwards.
    /// </summary>
    public static void ClearDecorationCorrelatedSubqueryRequiresAggregateFunction(
        ICompound node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(CorrelatedSubqueryRequiresAggregateFunction).Save(node, false);
    }
    public static bool GetDecorationCorrelatedSubqueryRequiresAggregateFunction(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, CorrelatedSubqueryRequiresAggregateFunction, false);
    }

    /// <summary>
    /// Marks the FROM-subquery table-operator function subquery produced by
    /// ScalarFunctionWithResultSetTransformer from a correlated scalar lifted-function
    /// query that itself requires an aggregate (Path 2). The shared qualified-name
    /// resolver picks this up via the "requiresAggregate" path kwarg and injects
    /// aggregateColumns:true onto the first SELECT, so Snowflake accepts the lifted
    /// query under the "empty group by schema and correlated columns" constraint.
    /// </summary>
    public static void SetDecorationLiftedFunctionQueryRequiresAggregateFunction(
        ICompound node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(LiftedFunctionQueryRequiresAggregateFunction).Save(node, true);
    }

    public static bool GetDecorationLiftedFunctionQueryRequiresAggregateFunction(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, LiftedFunctionQueryRequiresAggregateFunction, false);
    }

    /// <summary>
    /// Marks a correlated scalar aggregate subquery (single SELECT <agg> FROM <outer>
    /// WHERE <outer-col> = <subq-col>) whose entire FROM clause is itself aggregation-safe,
    /// so the post-mapping correlation rewriter can lower it to a
    /// "GROUP BY <subq-col> JOIN ON Outer.<outer-col> = a.<group-key>" without losing the
    /// per-outer-row scalar-subquery semantics. The decoration is set on the subquery's
    /// SqlSubQuery node during FunctionDefinitionMapper.MapAggregationFunctionToSnowflake.
    /// </summary>
    public static void SetDecorationIsSafeCorrelatedScalarAggregate(
        ICompound node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(SafeCorrelatedScalarAggregateKey).Save(node, true);
    }

    public static bool GetDecorationIsSafeCorrelatedScalarAggregate(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, SafeCorrelatedScalarAggregateKey, false);
    }

    /// <summary>
    /// Marks a correlated subquery nested under an EXISTS predicate whose body lowers
    /// 1:1 to a Snowflake-safe mapped form (one active non-aggregate table with a single
    /// inner correlation column in WHERE). The post-mapping rewriter
    /// CorrelatedExistsSubqueryRewriter consults this decoration before lifting EXISTS(...)
    /// to a FlatJoin; without it, mapped EXISTS forms are left in place since the lifting
    /// could change semantics on aggregate / GROUP BY inner queries.
    /// </summary>
    public static void SetDecorationIsSafeCorrelatedExistsSubquery(
        ICompound node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(SafeCorrelatedExistsSubqueryKey).Save(node, true);
    }

    public static bool GetDecorationIsSafeCorrelatedExistsSubquery(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, SafeCorrelatedExistsSubqueryKey, false);
    }

    /// <summary>
    /// Records how a correlated scalar-context subquery is made single-row at the
    /// pre-mapping stage. NoLimitNeeded = no enclosing window function (existing
    /// direct-emission path). LimitInsideSubquery = wrap "TOP 1" inside the subquery
    /// body (suffix PREVENT_SLICING). LimitOutsideSubquery = wrap "TOP 1" around the
    /// subquery expression position (suffix DISABLE_SLICING). Consumed in
    /// ScalarSubqueryTransformer; applied in SqlExpressionOperationExtensions.ToString.
    /// </summary>
    public static void SetDecorationCorrelatedScalarRowLimitRewrite(
        SqlSubQuery node,
        CorrelatedScalarRowLimitRewrite rewrite,
        IDecorable instance)
    {
        // Stored as int; the getter maps an absent value to None.
        DecorationUtils.SetDecoration(node, instance, CorrelatedScalarRowLimitRewriteKey, (int)rewrite);
    }

    public static CorrelatedScalarRowLimitRewrite GetDecorationCorrelatedScalarRowLimitRewrite(
        SqlSubQuery node,
        IDecorable instance)
    {
        // An unset subquery reads as CorrelatedScalarRowLimitRewrite.None.
        return (CorrelatedScalarRowLimitRewrite)GetDecoration(node, instance, CorrelatedScalarRowLimitRewriteKey, (int)CorrelatedScalarRowLimitRewrite.None);
    }

    public static void SetDecorationSuppressCorrelatedSubqueryNorvevex(
        ICompound node,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, SuppressCorrelatedSubqueryNorvevexKey, true);
    }

    public static bool GetDecorationSuppressCorrelatedSubqueryNorvevex(
        ICompound node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, SuppressCorrelatedSubqueryNorvevexKey, false);
    }

    /// <summary>
    /// Marks a subquery whose SqlSubQuery wrapper was introduced without its own
    /// scope push/pop (ScopedTableForFunctionPass re-parents unaliased
    /// qualified-name scalars into a subquery without opening a scope), so the
    /// immediate AST parent does NOT own the scope holding the inner correlated
    /// columns. FunctionDefinitionMapper._MapNameExprValue falls back to the
    /// ancestors' enclosing scope, and the fully-correlated scalar-context rewrite
    /// lifts the table-operator instead of emitting TOP 1.
    /// </summary>
    public static void SetDecorationSubqueryScopeUnresolved(
        SqlSubQuery node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(SubqueryScopeUnresolvedKey).Save(node, true);
    }

    public static bool GetDecorationSubqueryScopeUnresolved(
        SqlSubQuery node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, SubqueryScopeUnresolvedKey, false);
    }

    public static void SetDecorationLabelOfLoop(ICompound node, IDecorable instance, string label)
    {
        // A null node is ignored, so callers may pass the result of a lookup that may not find a
        // loop.
        if (node is null)
            return;

        instance.GetDecoration<string>(LabelOfLoopKey).Save(node, label);
    }

    public static string GetDecorationLabelOfLoop(ICompound node, IDecorable instance)
    {
        // Unset and stored-null both read as string.Empty.
        return GetDecoration<string>(node, instance, LabelOfLoopKey, string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// Sets decoration in order to know if the current procedure body has no more than one statement
    /// inside it. That happens because a procedure body with only one statement is syntactically and
    /// semantically wrong for Snowflake, so this decoration is meant to help the corresponding
    /// transformer inserting a BEGIN TRANSACTION or COMMIT statement.
    /// If a body has only one transaction control statement and its a Commit, we need to insert a
    /// BEGIN TRANSACTION statement as first statement. On the other hand, if a body has just one transaction
    /// statement and its the Begin Transaction, we need to insert a "COMMIT;" statement as last statement.
    /// </summary>
    /// <param name="node">Procedure body node as ICompound.</param>
    /// <param name="instance">Instance of the decoration.</param>
    /// <param name="statementsCount">Count of transaction controlo statements for the current procedure.</param>
    public static void SetDecorationCountOfTransactionControlStatements(this SqlCreateProcedure node, IDecorable instance, int statementsCount)
    {
        instance.GetDecoration<int>(CountOfTransactionControlStatements).Save(node, statementsCount);
    }

    /// <summary>
    /// Gets decoration that represents the amound of transaction control statementes for the 
    /// current procedure
    /// </summary>
    /// <param name="node">Node from the ast that represents a sp body as ICompound</param>
    /// <param name="instance">Instance of the decoration</param>
    /// <returns>The count or amount of transaction control statements for the current body.</returns>
    public static int GetDecorationCountOfTransactionControlStatements(this SqlCreateProcedure node, IDecorable instance)
    {
        // Unset reads as 0 transaction control statements.
        return GetDecoration<int>(node, instance, CountOfTransactionControlStatements, 0);
    }

    /// <summary>
    /// Sets the decoration for a Rollback statement inside a procedure body
    /// to know if the current rollback statement is part of a ddl statement.
    /// If the rollback is part of a DDL inside a procedure,a comment must be added
    /// because snowflake will not be able to rollback ddls.
    /// </summary>
    /// <param name="node">The Rollback node from the ast.</param>
    /// <param name="instance">Instance of the decoration</param>
    public static void SetDecorationRollbackOfDdlStatements(this SqlRollback node, IDecorable instance)
    {
        instance.GetDecoration<bool>(RollbackOfDdlStatements).Save(node, true);
    }

    /// <summary>
    /// Gets the decoration for a Rollback statement to know
    /// if it represents a rollback of a DDL statement.
    /// </summary>
    /// <param name="node">The rollback as ast node.</param>
    /// <param name="instance">Instance of the decoration</param>
    /// <returns>True if the current node is a rollback of a ddl statement</returns>
    public static bool GetDecorationRollbackOfDdlStatements(this SqlRollback node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance,RollbackOfDdlStatements, false);
    }

    /// <summary>
    /// Sets the decoration for a compound statement to know if its the last statement
    /// and we must add a COMMIT; statement after it.
    /// </summary>
    /// <param name="node">The compound statement node as ast node.</param>
    /// <param name="instance">Instance of the decorarion for the ast.</param>
    public static void SetDecorationInsertCommitAsLastStat(this SqlCompoundStat node, IDecorable instance)
    {
        instance.GetDecoration<bool>(InsertCommitAsLastStat).Save(node, true);
    }

    /// <summary>
    /// Gets the decoration for a compound statement to know if it must add a commit as
    /// last statement for the procedure body.
    /// </summary>
    /// <param name="node">The node to be checked</param>
    /// <param name="instance">The instance of the decoration</param>
    /// <returns>True if COMMIT must be added as latest statement</returns>
    public static bool GetDecorationInsertCommitAsLastStat(this SqlCompoundStat node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance,InsertCommitAsLastStat, false);
    }

    /// <summary>
    /// Sets the decoration for a compound statement to know that it must BEGIN TRANSACTION after it.
    /// </summary>
    /// <param name="node">The compound statement node as ast node.</param>
    /// <param name="instance">Instance of the decorarion for the ast.</param>
    public static void SetDecorationInsertBeginTransactionAsFirstStat(this SqlCompoundStat node, IDecorable instance)
    {
        instance.GetDecoration<bool>(InsertBeginTransactionAsFirstStat).Save(node, true);
    }

    /// <summary>
    /// Gets the decoration for a compound statement to know if it must add a BEGIN TRANSACTION as
    /// first statement for the procedure body.
    /// </summary>
    /// <param name="node">The node to be checked</param>
    /// <param name="instance">The instance of the decoration</param>
    /// <returns>True if BEGIN TRANSACTION must be added as first statement</returns>
    public static bool GetDecorationInsertBeginTransactionAsFirstStat(this SqlCompoundStat node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, InsertBeginTransactionAsFirstStat, false);
    }

    /// <summary>
    /// Marks the option as a file format definition to which the mapping ignores and set FILE_FORMAT in them.
    /// </summary>
    /// <param name="node">Option that needs the special format file treatment</param>
    /// <param name="instance">Instance of the decorable</param>
    public static void MarkAsFileFormatOption(this SqlNameExprValue node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsFileFormatOptionKey).Save(node, true);
    }

    /// <summary>
    /// Says whether an option is a file format definition or not.
    /// </summary>
    /// <param name="node">Option node to check</param>
    /// <param name="instance">Instance of the decorable</param>
    /// <returns>Value of the decorator</returns>
    public static bool IsFileFormatOption(this SqlNameExprValue node, IDecorable instance)
    {
        return GetDecoration(node, instance, IsFileFormatOptionKey, false);
    }

    public static void SetSqlSource(
        this ICompound node,
        AstSource source,
        IDecorable instance)
    {
        instance.GetDecoration<AstSource>(DynamicAstSourceDecoration).Save(node, source);
    }

    public static AstSource GetSqlSource(
        this ICompound node,
        IDecorable instance)
    {
        return GetDecoration<AstSource>(node, instance, DynamicAstSourceDecoration, null);
    }

    public static void SetShouldBeRemoved(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ShouldNodeBeRemoved).Save(node, true);
    }

    public static bool GetShouldNodeBeRemoved(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, ShouldNodeBeRemoved, false);
    }

    public static void SetIssueCodeForComment(this ICompound node, IDecorable instance, IssueName issue)
    {
        // The issue is stored as its int value. -1 must stay unused, because the getter treats it
        // as "no issue".
        instance.GetDecoration<int>(IssueToCommentNode).Save(node, (int)issue);
    }

    /// <summary>
    /// The parameters are saved only when at least one is given. Calling this with no parameters
    /// leaves any previously stored parameters on the node unchanged.
    /// </summary>
    public static void SetIssueCodeForComment(this ICompound node, IDecorable instance, IssueName issue, params string[] issueParams)
    {
        instance.GetDecoration<int>(IssueToCommentNode).Save(node, (int)issue);
        if (issueParams is { Length: > 0 })
        {
            instance.GetDecoration<string[]>(IssueToCommentNodeParams).Save(node, issueParams);
        }
    }

    /// <summary>
    /// -1 is the "not set" sentinel, so an IssueName whose numeric value is -1 cannot be stored
    /// with this decoration.
    /// </summary>
    public static IssueName? GetIssueCodeForComment(this ICompound node, IDecorable instance)
    {
        var issueCode = GetDecoration(node, instance, IssueToCommentNode, -1);

        if (issueCode == -1)
        {
            return null;
        }

        return (IssueName)issueCode;
    }

    public static string[] GetIssueCodeForCommentParams(this ICompound node, IDecorable instance)
    {
        // An empty array is returned rather than null, so callers can always enumerate the result.
        return GetDecoration<string[]>(node, instance, IssueToCommentNodeParams, null) ?? [];
    }

    /// <summary>
    /// Marks a SELECT as a synthesized comment-source for an unresolved
    /// object_source in sp_create_extended_properties, recording the source
    /// alias and the inner (described) alias for downstream unification.
    /// </summary>
    public static void SetExtendedPropertiesCommentSource(
        this SqlSelectBody node,
        string sourceAlias,
        string describedAlias,
        IDecorable instance)
    {
        // Both aliases are stored together. Each getter reads its own key and returns string.Empty
        // for a SELECT that was not marked.
        instance.GetDecoration<string>(ExtendedPropertiesSourceAlias).Save(node, sourceAlias);
        instance.GetDecoration<string>(ExtendedPropertiesDescribedAlias).Save(node, describedAlias);
    }

    public static string GetExtendedPropertiesSourceAlias(this SqlSelectBody node, IDecorable instance)
    {
        // string.Empty means the SELECT was never marked as an extended-properties comment source.
        return GetDecoration(node, instance, ExtendedPropertiesSourceAlias, string.Empty);
    }

    public static string GetExtendedPropertiesDescribedAlias(this SqlSelectBody node, IDecorable instance)
    {
        return GetDecoration(node, instance, ExtendedPropertiesDescribedAlias, string.Empty);
    }

    public static void SetSourceSystemBuiltinObjectKey(this SqlSelectBody node, string originSystemSymbol, IDecorable instance)
    {
        instance.GetDecoration<string>(SourceSystemBuiltinObjectKey).Save(node, originSystemSymbol);
    }

    public static string GetSourceSystemBuiltinObjectKey(this SqlSelectBody node, IDecorable instance)
    {
        // string.Empty means no source-system builtin object key was recorded.
        return GetDecoration(node, instance, SourceSystemBuiltinObjectKey, string.Empty);
    }

    public static void SetSystemCatalogRetainedKindLabel(this SqlWhereClause node, string kindLabel, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, SystemCatalogRetainedKindLabel, kindLabel);
    }

    public static string GetSystemCatalogRetainedKindLabel(this SqlWhereClause node, IDecorable instance)
    {
        // string.Empty means no retained kind label was recorded.
        return GetDecoration(node, instance, SystemCatalogRetainedKindLabel, string.Empty);
    }

    public static void SetLegacyCatalogRerouteKey(this ICompound node, string catalogKey, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, LegacyCatalogRerouteTargetKey, catalogKey);
    }

    public static string GetLegacyCatalogRerouteKey(this ICompound node, IDecorable instance)
    {
        // string.Empty means no reroute target was recorded.
        return GetDecoration(node, instance, LegacyCatalogRerouteTargetKey, string.Empty);
    }

    public static void SetLegacyCatalogJoinPredicateKind(
        this ICompound node,
        LegacyCatalogJoinPredicateKind predicateKind,
        IDecorable instance)
    {
        // Stored as int; 0 is what an unset node reads back.
        DecorationUtils.SetDecoration(node, instance, LegacyCatalogJoinPredicateKindKey, (int)predicateKind);
    }

    public static LegacyCatalogJoinPredicateKind GetLegacyCatalogJoinPredicateKind(this ICompound node, IDecorable instance)
    {
        // An unset node reads as (LegacyCatalogJoinPredicateKind)0.
        return (LegacyCatalogJoinPredicateKind)GetDecoration(node, instance, LegacyCatalogJoinPredicateKindKey, 0);
    }

    public static void SetShouldAddStoredAsNorvevexKey(this SqlCreateExternalTable node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ShouldAddStoredAsNorvevexKey).Save(node, true);
    }

    public static bool GetShouldAddStoredAsNorvevexKey(this SqlCreateExternalTable node, IDecorable instance)
    {
        return GetDecoration(node, instance, ShouldAddStoredAsNorvevexKey, false);
    }

    public static void SetValidNestedProcedure(this ISqlNestedProcedureDefinition node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ValidNestedProcedure).Save(node, true);
    }

    public static bool IsValidNestedProcedure(
        this ISqlNestedProcedureDefinition node, 
        IDecorable instance)
    {
        return GetDecoration(node, instance, ValidNestedProcedure, false);
    }

    public static void SetInvalidNestingLevelForNestedProcedure(this ISqlNestedProcedureDefinition node, IDecorable instance)
    {
        instance.GetDecoration<bool>(InvalidNestingLevelForNestingProcedure).Save(node, true);
    }

    public static bool IsInvalidNestingLevelForNestedProcedure(
        this ISqlNestedProcedureDefinition node, 
        IDecorable instance)
    {
        return GetDecoration(node, instance, InvalidNestingLevelForNestingProcedure, false);
    }

    public static void SetDecorationFunctionRequiresOrderBy(SqlWindowSpecification node, IDecorable instance, SqlExpr expr)
    {
        instance.GetDecoration<SqlExpr>(FunctionRequiresOrderBy).Save(node, expr);
    }

    public static SqlExpr GetDecorationFunctionRequiresOrderBy(this ICompound node, IDecorable instance)
    {
        return GetDecoration<SqlExpr>(node, instance, FunctionRequiresOrderBy, null);
    }

    public static void SetSsUdfUnsupportedElementsList(this ISqlFunctionDefinition node, List<string> unsupportedElements, IDecorable instance)
    {
        instance.GetDecoration<List<string>>(SsUdfUnsupportedElementsList).Save(node, unsupportedElements);
    }

    public static List<string> GetSsUdfUnsupportedElementsList(this ISqlFunctionDefinition node, IDecorable instance)
    {
        // Unset reads as a new empty list that is not stored, so adding to it does not change the
        // decoration.
        return GetDecoration<List<string>>(node, instance, SsUdfUnsupportedElementsList, new List<string>());
    }

    public static void SetShouldTransformISqlSelectToAssign(this ISqlCompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ShouldTransformSelectToAssign).Save(node, true);
    }
    public static bool ShouldTransformISqlSelectToAssign(this ISqlCompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, ShouldTransformSelectToAssign, false);
    }

    /// <summary>
    /// Stamps a node as already lowered by the SQL Server UDF body conversion
    /// (converted nodes are not re-walked).
    /// </summary>
    public static void MarkLoweredInSsUdf(this ICompound node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, LoweredInSsUdf, true);
    }

    /// <summary>
    /// True when the SQL Server UDF body conversion has already converted the node.
    /// </summary>
    public static bool IsLoweredInSsUdf(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, LoweredInSsUdf, false);
    }

    /// <summary>
    /// Stores the synthesized UPDATE statement registered by
    /// OracleBulkCollectIntoSelectTransformer for a MSSQL SELECT INTO write-back. The node may
    /// be an ISqlSelectStatement that the framework still generates a default SELECT INTO for
    /// (which the comment fallback then must remove), or a SqlAssignment whose default
    /// SELECT-INTO is already removed (RemoveSELECTINTO) where attaching the generation to the
    /// right operand is what renders it inline. SelectIntoAssignmentRewritePass collects these
    /// decorations and renders them.
    /// </summary>
    public static void SetSelectIntoWriteBackStatement(
        this ICompound node,
        IDecorable instance,
        SqlStat writeBack)
    {
        instance.GetDecoration<SqlStat>(SelectIntoWriteBackStatementKey).Save(node, writeBack);
    }

    /// <summary>
    /// Returns the synthesized write-back statement registered on a node, or null when none
    /// was registered (non MSSQL targets, or when the per-type rewrite was not needed because
    /// the default SELECT-INTO generation is correct as-is).
    /// </summary>
    public static SqlStat GetSelectIntoWriteBackStatement(this ICompound node, IDecorable instance)
    {
        return GetDecoration<SqlStat>(node, instance, SelectIntoWriteBackStatementKey, null);
    }

    /// <summary>
    /// Marks a SELECT INTO statement whose write-back has been rewritten into the
    /// INITIALIZE_HOST_VARIABLES_VALUE(COUNT-gated SET) pair by SelectIntoAssignmentRewritePass, so the
    /// framework fallback comment cannot re-insert the default generation (which would read
    /// a SNOWFLAKE_SAMPLE_DATA sample table and truncate the __last_query_id to NULL). A
    /// default generation that was legitimately rendered (FROM path) is intentionally not
    /// marked, so the fallback still clears non-converted INTO statements.
    /// </summary>
    public static void SetSelectIntoRewriteCompleted(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(SelectIntoRewriteCompletedKey).Save(node, true);
    }

    /// <summary>
    /// True when SelectIntoAssignmentRewritePass already replaced the node's write-back.
    /// </summary>
    public static bool IsSelectIntoRewriteCompleted(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, SelectIntoRewriteCompletedKey, false);
    }

    /// <summary>
    /// Marks a SqlColumnDefinition as a computed column whose expression has been replaced
    /// with a NULL placeholder because SnowFlake does not support the original computed expression.
    /// </summary>
    public static void SetUnsupportedComputedColumn(
        this SqlColumnDefinition node,
        UnsupportedComputedColumnReason reason,
        IDecorable instance)
    {
        // Two decorations are written: the flag and the reason. IsUnsupportedComputedColumn reads
        // only the flag, and GetUnsupportedComputedColumnReason reads only the reason.
        instance.GetDecoration<bool>(UnsupportedComputedColumnKey).Save(node, true);
        instance.GetDecoration<int>(UnsupportedComputedColumnReasonKey).Save(node, (int)reason);
    }

    /// <summary>
    /// Checks the UnsupportedComputedColumn decoration on a column definition node.
    /// </summary>
    public static bool IsUnsupportedComputedColumn(
        this SqlColumnDefinition node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, UnsupportedComputedColumnKey, false);
    }

    /// <summary>
    /// Gets the reason why the computed column is unsupported, or null if not set.
    /// </summary>
    public static UnsupportedComputedColumnReason? GetUnsupportedComputedColumnReason(
        this SqlColumnDefinition node,
        IDecorable instance)
    {
        var decoration = instance.GetDecoration<int>(UnsupportedComputedColumnReasonKey);
        // A null check is applied here, so a null decoration handle yields null instead of
        // throwing. The instance itself is still dereferenced.
        if (decoration is not null &&
            decoration.TryGetValue(node, out var value))
        {
            return (UnsupportedComputedColumnReason)value;
        }

        return null;
    }

    /// <summary>
    /// Adds a column to the unsupported computed columns list on the parent table by name,
    /// with its unsupported reason. Searches ancestor statements for a SqlCreateTable within
    /// the given parent collection — handles table constraints inside CREATE TABLE.
    /// </summary>
    public static void AddToParentTableAsUnsupported(
        this SqlColumnDefinition node,
        UnsupportedComputedColumnReason reason,
        Miberia.Common.Collections.ArrayList<Compound>.Array parents,
        IDecorable instance)
    {
        // Only the first SqlCreateTable found while walking the given parents receives the entry.
        // If none of the parents is a CREATE TABLE, nothing is recorded.
        foreach (var statement in parents)
        {
            if (statement is SqlCreateTable table)
            {
                table.AddUnsupportedComputedColumnToTable(node, reason, instance);
                return;
            }
        }
    }

    /// <summary>
    /// Adds a column to the unsupported computed columns list on the table,
    /// with its unsupported reason.
    /// </summary>
    public static void AddUnsupportedComputedColumnToTable(
        this SqlCreateTable node,
        SqlColumnDefinition column,
        UnsupportedComputedColumnReason reason,
        IDecorable instance)
    {
        // Entries are appended to a single string per table as "name<RS>reason". Example: column
        // Total with reason 2 gives "Total\x1E2". Adding column Amount with reason 1 then gives
        // "Total\x1E2\x1FAmount\x1E1".
        var columnName = column.ColumnName.GetName(NameFormat.SimpleQualified);
        var entry = $"{columnName}{UnsupportedComputedColumnFieldSeparator}{(int)reason}";

        var decoration = instance.GetDecoration<string>(TableUnsupportedComputedColumnsListKey);
        // A missing or empty string starts the list without a leading entry separator. Adding the
        // same column twice produces two entries.
        if (!decoration.TryGetValue(node, out var existing) || string.IsNullOrEmpty(existing))
        {
            decoration.Save(node, entry);
        }
        else
        {
            decoration.Save(node, $"{existing}{UnsupportedComputedColumnEntrySeparator}{entry}");
        }
    }

    /// <summary>
    /// Gets the list of unsupported computed column names with reasons on a table node.
    /// </summary>
    public static List<(string ColumnName, UnsupportedComputedColumnReason Reason)> GetUnsupportedComputedColumnsWithReasons(
        this SqlCreateTable node,
        IDecorable instance)
    {
        var result = new List<(string, UnsupportedComputedColumnReason)>();
        var decoration = instance.GetDecoration<string>(TableUnsupportedComputedColumnsListKey);
        if (decoration?.TryGetValue(node, out var value) == true && !string.IsNullOrEmpty(value))
        {
            // Each entry is split on the last field separator, so a name is read correctly even if
            // it contains \x1E. Entries with no separator, or with an empty name (index 0), are
            // skipped.
            foreach (var entry in value.Split(UnsupportedComputedColumnEntrySeparator))
            {
                var separatorIndex = entry.LastIndexOf(UnsupportedComputedColumnFieldSeparator);
                if (separatorIndex <= 0)
                {
                    continue;
                }

                var columnName = entry[..separatorIndex];
                var reasonText = entry[(separatorIndex + 1)..];
                // Entries whose reason is not an integer are dropped rather than failing the whole
                // list.
                if (!int.TryParse(reasonText, out var reasonValue))
                {
                    continue;
                }

                // The parsed integer is cast without range checks, so any int stored by the writer
                // comes back as-is.
                var reason = (UnsupportedComputedColumnReason)reasonValue;
                result.Add((columnName, reason));
            }
        }

        return result;
    }

    /// <summary>
    /// Marks a SqlFunctionExpr as a UDF helper invocation so the SqlGenerator
    /// emits the bare function name without database/schema prefix.
    /// </summary>
    public static void SetIsUdfHelperInvocation(
        this SqlFunctionExpr node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(IsUdfHelperInvocationKey).Save(node, true);
    }

    /// <summary>
    /// Checks the IsUdfHelperInvocation decoration on a SqlFunctionExpr node.
    /// </summary>
    public static bool IsUdfHelperInvocation(
        this SqlFunctionExpr node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, IsUdfHelperInvocationKey, false);
    }

    /// <summary>
    /// Returns true if the expression tree contains any SqlFunctionExpr marked
    /// with the IsUdfHelperInvocation decoration (regardless of schema prefix).
    /// </summary>
    public static bool ContainsUdfHelperInvocation(
        this SqlExpr node,
        IDecorable instance)
    {
        if (node is SqlFunctionExpr funcExpr && funcExpr.IsUdfHelperInvocation(instance))
        {
            return true;
        }

        // Children are checked in order, and the search returns on the first hit.
        foreach (var child in node.Children())
        {
            if (child is SqlExpr childExpr && childExpr.ContainsUdfHelperInvocation(instance))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Marks a node as carrying a CHECK constraint that had to be
    /// dropped because SnowFlake does not support it.
    /// The <paramref name="reasons"/> list contains one human-readable reason per
    /// unsupported fragment found inside the CHECK expression, so the
    /// transformer can build a combined EWI message.
    /// </summary>
    public static void SetUnsupportedCheckConstraintReasons(
        this ICompound node,
        IReadOnlyList<string> reasons,
        IDecorable instance)
    {
        instance.GetDecoration<UnsupportedCheckConstraintInfo>(UnsupportedCheckConstraintKey)
            .Save(node, new UnsupportedCheckConstraintInfo(reasons));
    }

    /// <summary>
    /// Checks the UnsupportedCheckConstraint decoration on a node.
    /// </summary>
    public static bool IsUnsupportedCheckConstraint(
        this ICompound node,
        IDecorable instance)
    {
        var info = GetDecoration<UnsupportedCheckConstraintInfo>(node, instance, UnsupportedCheckConstraintKey, null);
        return info?.Reasons is { Count: > 0 };
    }

    /// <summary>
    /// Gets the list of unsupported reasons for a CHECK constraint node,
    /// or null if the node is not marked as unsupported.
    /// </summary>
    public static IReadOnlyList<string> GetUnsupportedCheckConstraintReasons(
        this ICompound node,
        IDecorable instance)
    {
        return GetDecoration<UnsupportedCheckConstraintInfo>(node, instance, UnsupportedCheckConstraintKey, null)?.Reasons;
    }

    /// <summary>
    /// Shared reader behind every getter. A null instance, or a node with no stored value, yields
    /// defaultValue. The getters therefore decide what "unset" means: false, -1, 0, null or
    /// string.Empty. A value stored as null comes back as null rather than as the default, which is
    /// why several string and list getters add their own "?? fallback".
    /// </summary>
    private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
    {
        // The null-conditional lets getters be called with no decoration instance at all; they
        // then simply report the default.
        var decoration = instance?.GetDecoration<T>(decorationKey);
        if (decoration is not null && decoration.TryGetValue(node, out var value))
        {
            return value;
        }

        return defaultValue;        
    }
}
