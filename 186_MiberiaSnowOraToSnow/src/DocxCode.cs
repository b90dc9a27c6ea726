/*
 * Gathers fixed string keys as public constants in a static class that has no other members or
 * logic; each constant's value, not its field name, is the text other code sees. Because these are
 * const, the compiler copies each value into every assembly that reads it, so a changed value
 * reaches callers only once they are rebuilt. Related measures sit in runs, often as overall,
 * procedure and function variants, or as a conversion rate paired with a total count.
 */
namespace Miberia.Snow.OraToSnow
{
    public static class DocxCode
    {
        public const string AnyData = "@PCAAnyDa";
        public const string AnyDataset = "@PCAAnyDs";
        public const string AnyType = "@PCAAnyTy";
        public const string ArrayTypeBodies = "@PCAArTyp";
        public const string BinaryDefault = "@PCABiDef";
        public const string Blob = "@PCABlobT";
        public const string BuiltInPackagesInsideProcedures = "@PCAProBI";
        public const string CheckConstraint = "@PCACheck";
        public const string CLanguageFunctions = "@PCAFunCL";
        public const string CLobOrNCLob = "@PCACNCLo";
        public const string ColumnsWithInvalidIdentifier = "@PCAInIde";
        public const string CursorFoundUsage = "@PCACurFnd";
        public const string CursorIsOpenUsage = "@PCACurIsOpen";
        public const string CursorNotFoundUsage = "@PCACurNotFnd";
        public const string CursorRowCountUsage = "@PCACurRowCnt";
        public const string CustomTypeInViews = "@PCACstVw";
        public const string Date = "@PCADateT";
        public const string DbmsSqlPackageInProcedures = "@PCADbmPr";
        /// <summary>
        /// Default is the only value in this class that is just its own name, with no @ prefix.
        /// </summary>
        public const string Default = "Default";
        public const string DynamicSqlStatementsInProcedures = "@PCADynPr";
        public const string EmbeddedAssociativeArrayTypes = "@PCAEmbAA";
        public const string EmbeddedCursorVariableTypes = "@PCAEmbCT";
        public const string EmbeddedRecordTypes = "@PCAEmbRe";
        public const string EmbeddedVarrayTypes = "@PCAEmbVa";
        public const string EmbeddedNestedTableTypes = "@PCAEmbNT";
        public const string ExtractValueFunction = "@PCAExtra";
        public const string FloatDefault = "@PCAFlDef";
        public const string ForeignKey = "@PCAFoKey";
        public const string FunctionCallsInsideQueries = "@PCAFunIQ";
        public const string FunctionCallsOutsideQueries = "@PCAFunOQ";
        public const string FunctionsOutsidePackages = "@PCAFunOP";
        public const string FunctionsTransformedToJsFunctions = "@PCAFunJF";
        public const string FunctionsTransformedToProcedures = "@PCAFunTP";
        public const string FunctionsTransformedToSqlFunctions = "@PCAFunSF";
        public const string FunctionsWithCursorFoundUsage = "@PCAFuCurFnd";
        public const string FunctionsWithCursorIsOpenUsage = "@PCAFuCurIsOpen";
        public const string FunctionsWithCursorNotFoundUsage = "@PCAFuCurNotFnd";
        public const string FunctionsWithCursorRowCountUsage = "@PCAFuCurRowCnt";
        public const string FunctionsWithNestedCursors = "@PCAFuNeCur";
        public const string FunctionsWithParametrizedCursors = "@PCAFuParCur";
        /// <summary>
        /// The unsupported-fetch keys are numbered rather than spelled out: the general key ends in
        /// S91, views in S92, procedures in S93 and functions in S95, and no key in this class ends
        /// in S94.
        /// </summary>
        public const string FunctionsWithUnsupportedFetchClause = "@PCAS95";
        public const string IdentityColumn = "@PCAIdCol";
        public const string IdentRequiresDoubleQuotes = "@PCAIdeDQ";
        public const string IntervalType = "@PCAInter";
        public const string JavaLanguageFunctions = "@PCAFunJL";
        public const string JsonFunction = "@PCAJsonF";
        public const string KeepFunction = "@PCAKeepF";
        /// <summary>
        /// These ten entries count lines of code and single- or multi-statement functions, split by
        /// UDF or UDTF and by package or standalone; their values spell the measure out in full
        /// rather than using the short stems above.
        /// </summary>
        public const string ScalarFunctionLoc = "@PCAScalarFuncLOC";
        public const string TableValuedFunctionsLOC = "@PCATvFuncLOC";
        public const string MultiStatPackageUDFCount = "@PCAMultiStatPkgUDFCount";
        public const string MultiStatPackageUDTFCount = "@PCAMultiStatPkgUDTFCount";
        public const string MultiStatUDFCount = "@PCAMultiStatUDFCount";
        public const string MultiStatUDTFCount = "@PCAMultiStatUDTFCount";
        public const string SingleStatPackageUDFCount = "@PCASingleStatPkgUDFCount";
        public const string SingleStatPackageUDTFCount = "@PCASingleStatPkgUDTFCount";
        public const string SingleStatUDFCount = "@PCASingleStatUDFCount";
        public const string SingleStatUDTFCount = "@PCASingleStatUDTFCount";
        public const string NestedTypeBodies = "@PCANeTyp";
        public const string NestedCursors = "@PCANeCur";
        public const string NLSSortFunction = "@PCANLSSo";
        public const string NumberMaxPrecision = "@PCAMaxPr";
        public const string NumberMaxScale = "@PCAMaxSc";
        public const string NumberNegativeScale = "@PCANegativeScale";
        public const string NumberWithoutPrecision = "@PCANumWP";
        public const string ObjectTypeBodies = "@PCAObTyp";
        public const string OlapFunctionInViews = "@PCAOlpFv";
        public const string OraHashFunction = "@PCAOraHa";
        public const string PackageCursors = "@PCAPkgCur";
        public const string ParametrizedCursors = "@PCAParCur";
        public const string PartitionBy = "@PCAParBy";
        public const string PragmaAutonomousTransaction = "@PCAPraAT";
        public const string PrimaryKey = "@PCAPrKey";
        public const string ProceduresWithCursorFoundUsage = "@PCAPrCurFnd";
        public const string ProceduresWithCursorIsOpenUsage = "@PCAPrCurIsOpen";
        public const string ProceduresWithCursorNotFoundUsage = "@PCAPrCurNotFnd";
        public const string ProceduresWithCursorRowCountUsage = "@PCAPrCurRowCnt";
        public const string ProceduresWithNestedCursors = "@PCAPrNeCur";
        public const string ProceduresWithParametrizedCursors = "@PCAPrParCur";
        public const string ProceduresWithUnsupportedFetchClause = "@PCAS93";
        public const string RowId = "@PCARowId";
        public const string RowIdFunction = "@PCAFunRI";
        public const string RowIdInProcedure = "@PCARidPr";
        public const string RowNumFunction = "@PCAFunRN";
        public const string RowNumFunctionProcedures = "@PCAFrnPr";
        public const string Schemas = "@PCASchem";
        public const string Spatial = "@PCASpati";
        public const string SqlCodeInsideProcedures = "@PCASCoPr";
        public const string SqlLanguageFunctions = "@PCAFunSQ";
        public const string StatefulPackages = "@PCAStaPa";
        public const string SubtypeTypeBodies = "@PCASuTyp";
        public const string SysContextSessionIdInTables = "@PCAScsTb";
        public const string TimeDefault = "@PCATiDef";
        public const string TypeAliasCount = "@PCATypAl";
        public const string TypeObjectCount = "@PCATypOb";
        public const string TypeArrayCount = "@PCATypAr";
        public const string TypeReferencesFound = "@PCATyRFo";
        public const string TypeReferencesNotFound = "@PCATyRNF";
        public const string TypesWithoutBody = "@PCATypWB";
        public const string UniqueConstraint = "@PCAUniIn";
        public const string UnsupportedFetchClause = "@PCAS91";
        public const string UpperInTables = "@PCAUpTab";
        public const string UserDefined = "@PCAUserD";
        public const string ViewsWithSelectAsterisk = "@PCAVSEC07";
        public const string ViewsWithUnsupportedFetchClause = "@PCAS92";
        public const string WrappedFunctions = "@PCAWrFun";
        public const string WrappedObjects = "@OCS18";
        public const string WrappedPackageBodies = "@PCAWrPkB";
        public const string WrappedPackages = "@PCAWrPkg";
        public const string WrappedProcedures = "@PCAWrPro";
        public const string WrappedTypeBodies = "@PCAWrTyB";
        public const string WrappedTypes = "@PCAWrTyp";
        public const string XmlFunction = "@PCAXmlFu";
        public const string XmlType = "@PCAXmlTy";
        /// <summary>
        /// The cursor FOR loop key has procedure and function variants that insert Pr and Fu in the
        /// same place as the other cursor keys.
        /// </summary>
        public const string CursorForLoop = "@PCACurFLoop";
        public const string ProcedureCursorForLoop = "@PCAPrCurFLoop";
        public const string FunctionCursorForLoop = "@PCAFuCurFLoop";
        /// <summary>
        /// SQL*Plus keys come in pairs per command, the conversion rate ending in 01 and the total
        /// occurrences in 02; the last two keys give command counts overall rather than per
        /// command.
        /// </summary>
        public const string SqlPlusAcceptConversionRate = "@SQLPAcc01";
        public const string SqlPlusAcceptTotalOccurrences = "@SQLPAcc02";
        public const string SqlPlusAppendConversionRate = "@SQLPApp01";
        public const string SqlPlusAppendTotalOccurrences = "@SQLPApp02";
        public const string SqlPlusArchiveLogConversionRate = "@SQLPArc01";
        public const string SqlPlusArchiveLogTotalOccurrences = "@SQLPArc02";
        public const string SqlPlusAttributeConversionRate = "@SQLPAtr01";
        public const string SqlPlusAttributeTotalOccurrences = "@SQLPAtr02";
        public const string SqlPlusBreakConversionRate = "@SQLPBre01";
        public const string SqlPlusBreakTotalOccurrences = "@SQLPBre02";
        public const string SqlPlusBtitleConversionRate = "@SQLPBti01";
        public const string SqlPlusBtitleTotalOccurrences = "@SQLPBti02";
        public const string SqlPlusChangeConversionRate = "@SQLPCha01";
        public const string SqlPlusChangeTotalOccurrences = "@SQLPCha02";
        public const string SqlPlusClearConversionRate = "@SQLPCle01";
        public const string SqlPlusClearTotalOccurrences = "@SQLPCle02";
        public const string SqlPlusColumnConversionRate = "@SQLPCol01";
        public const string SqlPlusColumnTotalOccurrences = "@SQLPCol02";
        public const string SqlPlusComputeConversionRate = "@SQLPCom01";
        public const string SqlPlusComputeTotalOccurrences = "@SQLPCom02";
        public const string SqlPlusDefineConversionRate = "@SQLPDef01";
        public const string SqlPlusDefineTotalOccurrences = "@SQLPDef02";
        public const string SqlPlusHostConversionRate = "@SQLPHos01";
        public const string SqlPlusHostTotalOccurrences = "@SQLPHos02";
        public const string SqlPlusPromptConversionRate = "@SQLPPro01";
        public const string SqlPlusPromptTotalOccurrences = "@SQLPPro02";
        public const string SqlPlusRemarkConversionRate = "@SQLPRem01";
        public const string SqlPlusRemarkTotalOccurrences = "@SQLPRem02";
        public const string SqlPlusSetConversionRate = "@SQLPSet01";
        public const string SqlPlusSetTotalOccurrences = "@SQLPSet02";
        public const string SqlPlusShowConversionRate = "@SQLPSho01";
        public const string SqlPlusShowTotalOccurrences = "@SQLPSho02";
        public const string SqlPlusSpoolConversionRate = "@SQLPSpo01";
        public const string SqlPlusSpoolTotalOccurrences = "@SQLPSpo02";
        public const string SqlPlusStartConversionRate = "@SQLPSta01";
        public const string SqlPlusStartTotalOccurrences = "@SQLPSta02";
        public const string SqlPlusWheneverErrorConversionRate = "@SQLPWhe01";
        public const string SqlPlusWheneverErrorTotalOccurrences = "@SQLPWhe02";
        public const string SqlPlusTotalCommands = "@SQLPToC";
        public const string SqlPlusUniqueCommands = "@SQLPUnC";
        /// <summary>
        /// Ref cursors, built-in cursors and bulk fetch each get an overall key plus procedure and
        /// function variants; the dynamic OPEN FOR and cursor-inside-query keys below follow the
        /// same three-part form.
        /// </summary>
        public const string RefCursor = "@PCACurRef";
        public const string ProceduresWithRefCursor = "@PCAPrCurRef";
        public const string FunctionsWithRefCursor = "@PCAFuCurRef";
        public const string BuiltInCursor = "@PCABltCur";
        public const string ProceduresWithBuiltInCursor = "@PCAPrBltCur";
        public const string FunctionsWithBuiltInCursor = "@PCAFuBltCur";
        public const string FetchBulk = "@PCABlkFtch";
        public const string ProceduresWithFetchBulk = "@PCAPrBlkFtch";
        public const string FunctionsWithFetchBulk = "@PCAFuBlkFtch";
        /// <summary>
        /// Temporary table counts end in 01 and 02 and their conversion rates in 21 and 22, with
        /// private first and global second in both pairs.
        /// </summary>
        public const string PrivateTemporaryTable = "@PCATT01";
        public const string GlobalTemporaryTable = "@PCATT02";
        public const string PrivateTemporaryTableConversionRate = "@PCATT21";
        public const string GlobalTemporaryTableConversionRate = "@PCATT22";
        public const string DynamicOpenForStatements = "@PCADyOpFor";
        public const string ProceduresWithDynamicOpenForStatements = "@PCAPrDyOpFor";
        public const string FunctionsWithDynamicOpenForStatements = "@PCAFuDyOpFor";
        /// <summary>
        /// The case-insensitive collation keys step by tens: 01 for columns, 11 for tables and 21
        /// for the occurrence rate.
        /// </summary>
        public const string CaseInsensitiveCollationColumns = "@PCATUCE01";
        public const string TablesWithCaseInsensitiveCollationColumns = "@PCATUCE11";
        public const string TablesWithCaseInsensitiveCollationColumnsOccurrenceRate = "@PCATUCE21";
        /// <summary>
        /// Nested routine keys split into how many nested routines there are and how many functions
        /// or procedures contain one, each separately for functions and procedures.
        /// </summary>
        public const string NumberOfNestedRoutinesInFunctions = "@PCANestedRoutinesFunc";
        public const string NumberOfFunctionsWithNestedRoutines = "@PCAFuncWithNestedRoutines";
        public const string NumberOfNestedRoutinesInProcedures = "@PCANestedRoutinesProc";
        public const string NumberOfProceduresWithNestedRoutines = "@PCAProcWithNestedRoutines";
        public const string CursorInsideQuery = "@PCACurQuery";
        public const string ProceduresWithCursorsInsideQueries = "@PCAProcCurQuery";
        public const string FunctionsWithCursorsInsideQueries = "@PCAFuncCurQuery";

        /// <summary>
        /// Conversion setting keys run from CS01 to CS19 in field order with no gaps, one per
        /// setting.
        /// </summary>
        public const string TransformSynonyms = "@CS01";
        public const string TransformPackagesAsSchemas = "@CS02";
        public const string TransformDateAsTimestamp = "@CS03";
        public const string TransformOuterJoinsToAnsi = "@CS04";
        public const string CommentObjectsWithMissingDependencies = "@CS05";
        public const string DisableEwiCommentsGeneration = "@CS06";
        public const string EncodingOfTheInputFiles = "@CS07";
        public const string CustomDatabaseName = "@CS08";
        public const string CustomSchemaName = "@CS09";
        public const string UseNoneSchema = "@CS10";
        public const string UseExistingNameQualification = "@CS11";
        public const string PrepareMyCodeForConversion = "@CS12";
        public const string UseLinesOfCodeConversionRate = "@CS13";
        public const string UseCharactersConversionRate = "@CS14";
        public const string SnowflakeScriptingAsTargetLanguage = "@CS15";
        public const string JavaScriptAsTargetLanguage = "@CS16";
        public const string TargetLagValue = "@CS17";
        public const string WarehouseName = "@CS18";
        public const string EnableRowIdConversion = "@CS19";

        /// <summary>
        /// Trigger measures numbered 01 to 06 in field order.
        /// </summary>
        public const string SqlTriggerObjectConversionRate = "@Tri01";
        public const string SqlTriggerLoCConversionRate = "@Tri02";
        public const string SqlTriggerTotalLinesOfCode = "@Tri03";
        public const string SqlTriggerTotalOccurrences = "@Tri04";
        public const string SqlTriggerTotalParsingErrors = "@Tri05";
        public const string SqlTriggerTotalConversionErrors = "@Tri06";

        public const string TriggerObjectConversionRate = "@TRISEC01";
        public const string TriggerLoCConversionRate = "@TRISEC02";
        public const string TriggerTotalOccurrences = "@TRISEC03";
        public const string TriggerTotalLinesOfCode = "@TRISEC04";
        public const string TriggerTotalParsingErrors = "@TRISEC05";
        public const string TriggerTotalConversionErrors = "@TRISEC06";
    }
}
