/*
 * Declares a single static class of public string constants that name report fields, grouped by
 * the object kind or code construct they describe. The class has no methods and no state: callers
 * refer to a key by its identifier, and any code that reads the value sees only the quoted string,
 * never the identifier. Many object kinds repeat one ten-key block shape, so a new kind can follow
 * that shape with a fresh prefix in both identifier and value. Because each member is const, the
 * compiler copies its value into any assembly that uses it, so a changed value reaches other
 * assemblies only after they are rebuilt.
 */
using System;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Defines all field data keys utilized on report generation
    /// </summary>
    public static class ReportFieldKey
    {
        /// <summary>
        /// The identifier and the quoted value often differ, and only the value is the key text.
        /// Renaming an identifier leaves the key unchanged, but editing a quoted string changes the
        /// key that every consumer receives. Keep the value's spelling and casing exactly as
        /// written.
        /// </summary>
        public const string AnyDatasetTypesInTables = "ANYDATASETTypesInTables";
        /// <summary>
        /// These values start with the type name in upper case (ANYDATA, ANYDATASET, ANYTYPE),
        /// while the identifiers use Pascal case. A search through output or data by key must use
        /// the upper-case value, not the identifier's spelling.
        /// </summary>
        public const string AnyDataTypesInTables = "ANYDATATypesInTables";
        public const string AnyTypeTypesInTables = "ANYTYPETypesInTables";
        public const string BlobTypeInTables = "BLOBTypesInTables";
        /// <summary>
        /// The value keeps a lower-case "or" between the two upper-case type names ("CLOBorNCLOB").
        /// A default .NET string comparison is case-sensitive, so a value rewritten as
        /// "CLOBOrNCLOB" would be a different key.
        /// </summary>
        public const string ClobOrNClobInTables = "CLOBorNCLOBTypesInTables";
        /// <summary>
        /// The identifier is singular ("Identifier") but the value is plural ("Identifiers"). Code
        /// that matches by value must use the plural form.
        /// </summary>
        public const string ColumnsWithInvalidIdentifier = "ColumnsWithInvalidIdentifiers";
        public const string CustomTypeInViews = "CustomTypeInViews";
        public const string DateTypeInTables = "DATETypesInTables";
        public const string IntervalTypeInTables = "INTERVALTypesInTables";
        /// <summary>
        /// The identifier shortens the name to "Ident" and omits the context, while the value
        /// spells out "Identifier" and ends with "InTables".
        /// </summary>
        public const string IdentRequiresDoubleQuotes = "IdentifierRequiresDoubleQuotesInTables";
        public const string RowIdTypeInTables = "ROWIDTypesInTables";
        /// <summary>
        /// The identifier says "Spatial", but the value uses "GEOSPATIAL". The value is what
        /// matches.
        /// </summary>
        public const string SpatialTypeInTables = "GEOSPATIALTypesInTables";
        public const string XmlTypeTypesInTables = "XMLTYPETypesInTables";
        public const string ExtractValueFunctionInViews = "ExtractValueFunctionInViews";
        public const string XmlFunctionInViews = "XMLFunctionInViews";
        public const string NLSSortFunctionInViews = "NLSSortFunctionInViews";
        /// <summary>
        /// This identifier and the next two end in "Key", but none of their values do. Their values
        /// read NUMBERMaxPrecisionInTables, NUMBERMaxScaleInTables and NUMBERNegativeScaleInTables.
        /// </summary>
        public const string NumberMaxPrecisionKey = "NUMBERMaxPrecisionInTables";
        public const string NumberMaxScaleKey = "NUMBERMaxScaleInTables";
        public const string NumberNegativeScaleKey = "NUMBERNegativeScaleInTables";
        /// <summary>
        /// The value inserts "Types" after "NUMBER", which the identifier lacks.
        /// </summary>
        public const string NumberWithoutPrecisionInTables = "NUMBERTypesWithoutPrecisionInTables";
        public const string OlapFunctionInViews = "OlapFunctionInViews";
        public const string OraHashFunctionInViews = "OraHashFunctionInViews";
        public const string RowIdInProcedures = "RowIdInProcedures";
        public const string RowIdFunctionInViews = "RowIdFunctionInViews";
        /// <summary>
        /// A bare one-word key with no context suffix, unlike the "...InTables", "...InViews" and
        /// "...InProcedures" keys around it.
        /// </summary>
        public const string Schemas = "Schemas";
        public const string BinaryDefaultInTables = "BinaryDefaultInTables";
        public const string CheckConstraintInTables = "CheckConstraintInTables";
        /// <summary>
        /// The identifier abbreviates to "UDF", but the value spells "USERDEFINED" with no
        /// separator. Any lookup has to use the spelled-out form.
        /// </summary>
        public const string UDFTypeInTables = "USERDEFINEDTypesInTables";
        public const string FloatDefaultInTables = "FloatDefaultInTables";
        public const string ForeignKeyConstraintInTables = "ForeignKeyConstraintInTables";
        public const string IdentityColumnsInTables = "IdentityColumnsInTables";
        public const string KeepFunctionInViews = "KeepFunctionInViews";
        public const string JsonFunctionInViews = "JSONFunctionInViews";
        /// <summary>
        /// Of the four statement-count keys here, only this value writes "Multistatement" with a
        /// lower-case s. Its siblings use "SingleStatement" and "MultiStatement". Because default
        /// .NET string equality is case-sensitive, this exact spelling is the key. Note also that
        /// the identifiers say "UDF" while two values say "Function" instead.
        /// </summary>
        public const string MultiStatPackageUDFCount = "MultistatementPackageFunctionCount";
        public const string SingleStatPackageUDFCount = "SingleStatementPackageFunctionCount";
        public const string MultiStatPackageUDTFCount = "MultiStatementPackageUDTFCount";
        public const string SingleStatPackageUDTFCount = "SingleStatementPackageUDTFCount";
        public const string PartitionByInTables = "PartitionByInTables";
        public const string PragmaAutonomousTransactionInProcedures = "PragmaAutonomousTransactionInProcedures";
        public const string PrimaryKeyConstraintInTables = "PrimaryKeyConstraintInTables";
        public const string StatefulPackages = "StatefulPackages";
        /// <summary>
        /// The identifier is Pascal case ("SqlCode"), but the value is upper case ("SQLCODE").
        /// </summary>
        public const string SqlCodeInProcedures = "SQLCODEInProcedures";
        /// <summary>
        /// These two procedure keys differ only in scope. One covers built-in packages generally,
        /// and the other names a single package in its identifier and value.
        /// </summary>
        public const string BuiltInPackagesInsideProcedures = "BuiltInPackagesInsideProcedures";
        public const string DbmsSqlPackageInProcedures = "DbmsSqlPackageInProcedures";
        public const string TimeDefaultInTables = "TimeDefaultInTables";
        /// <summary>
        /// A construct seen in more than one context gets one key per context, distinguished only
        /// by the "In{Tables|Views|Procedures}" ending. The RowNum pair here and the RowId pair
        /// above show this.
        /// </summary>
        public const string RowNumFunctionInProcedures = "RowNumFunctionInProcedures";
        public const string RowNumFunctionInViews = "RowNumFunctionInViews";
        public const string SysContextSessionIdInTables = "SysContextSessionIdInTables";
        public const string UniqueConstraintInTables = "UniqueConstraintInTables";
        public const string UppercaseInTables = "UppercaseInTables";
        /// <summary>
        /// The wrapped keys pair a count with a "LinesOfCode" key for functions, package bodies,
        /// packages, procedures, type bodies and types. WrappedObjects, declared between them, has
        /// no lines-of-code partner. Within each pair, the count is plural and the lines-of-code
        /// key is singular (WrappedFunctions against WrappedFunctionLinesOfCode).
        /// </summary>
        public const string WrappedFunctions = "WrappedFunctions";
        public const string WrappedFunctionLinesOfCode = "WrappedFunctionLinesOfCode";
        public const string WrappedObjects = "WrappedObjects";
        public const string WrappedPackageBodies = "WrappedPackageBodies";
        public const string WrappedPackageBodyLinesOfCode = "WrappedPackageBodyLinesOfCode";
        public const string WrappedPackages = "WrappedPackages";
        public const string WrappedPackageLinesOfCode = "WrappedPackageLinesOfCode";
        public const string WrappedProcedures = "WrappedProcedures";
        public const string WrappedProcedureLinesOfCode = "WrappedProcedureLinesOfCode";
        public const string WrappedTypeBodies = "WrappedTypeBodies";
        public const string WrappedTypeBodyLinesOfCode = "WrappedTypeBodyLinesOfCode";
        public const string WrappedTypes = "WrappedTypes";
        public const string WrappedTypeLinesOfCode = "WrappedTypeLinesOfCode";
        /// <summary>
        /// Each SQL*Plus command here gets exactly three keys: "{Command}TotalOccurrences",
        /// "{Command}CharacterConversionRate" and "{Command}LoCConversionRate". All share the
        /// "SqlPlus" prefix in both identifier and value. A new command needs all three keys to
        /// match its siblings.
        /// </summary>
        public const string SqlPlusAcceptTotalOccurrences = "SqlPlusAcceptTotalOccurrences";
        public const string SqlPlusAcceptCharacterConversionRate = "SqlPlusAcceptCharacterConversionRate";
        public const string SqlPlusAcceptLoCConversionRate = "SqlPlusAcceptLoCConversionRate";
        public const string SqlPlusAppendTotalOccurrences = "SqlPlusAppendTotalOccurrences";
        public const string SqlPlusAppendCharacterConversionRate = "SqlPlusAppendCharacterConversionRate";
        public const string SqlPlusAppendLoCConversionRate = "SqlPlusAppendLoCConversionRate";
        public const string SqlPlusArchiveLogTotalOccurrences = "SqlPlusArchiveLogTotalOccurrences";
        public const string SqlPlusArchiveLogCharacterConversionRate = "SqlPlusArchiveLogCharacterConversionRate";
        public const string SqlPlusArchiveLogLoCConversionRate = "SqlPlusArchiveLogLoCConversionRate";
        public const string SqlPlusAttributeTotalOccurrences = "SqlPlusAttributeTotalOccurrences";
        public const string SqlPlusAttributeCharacterConversionRate = "SqlPlusAttributeCharacterConversionRate";
        public const string SqlPlusAttributeLoCConversionRate = "SqlPlusAttributeLoCConversionRate";
        /// <summary>
        /// Btitle is declared before Break, so the commands are not in strict alphabetical order.
        /// Declaration order has no effect on any value.
        /// </summary>
        public const string SqlPlusBtitleTotalOccurrences = "SqlPlusBtitleTotalOccurrences";
        public const string SqlPlusBtitleCharacterConversionRate = "SqlPlusBtitleCharacterConversionRate";
        public const string SqlPlusBtitleLoCConversionRate = "SqlPlusBtitleLoCConversionRate";
        public const string SqlPlusBreakTotalOccurrences = "SqlPlusBreakTotalOccurrences";
        public const string SqlPlusBreakCharacterConversionRate = "SqlPlusBreakCharacterConversionRate";
        public const string SqlPlusBreakLoCConversionRate = "SqlPlusBreakLoCConversionRate";
        public const string SqlPlusChangeTotalOccurrences = "SqlPlusChangeTotalOccurrences";
        public const string SqlPlusChangeCharacterConversionRate = "SqlPlusChangeCharacterConversionRate";
        public const string SqlPlusChangeLoCConversionRate = "SqlPlusChangeLoCConversionRate";
        public const string SqlPlusClearTotalOccurrences = "SqlPlusClearTotalOccurrences";
        public const string SqlPlusClearCharacterConversionRate = "SqlPlusClearCharacterConversionRate";
        public const string SqlPlusClearLoCConversionRate = "SqlPlusClearLoCConversionRate";
        public const string SqlPlusColumnTotalOccurrences = "SqlPlusColumnTotalOccurrences";
        public const string SqlPlusColumnCharacterConversionRate = "SqlPlusColumnCharacterConversionRate";
        public const string SqlPlusColumnLoCConversionRate = "SqlPlusColumnLoCConversionRate";
        public const string SqlPlusComputeTotalOccurrences = "SqlPlusComputeTotalOccurrences";
        public const string SqlPlusComputeCharacterConversionRate = "SqlPlusComputeCharacterConversionRate";
        public const string SqlPlusComputeLoCConversionRate = "SqlPlusComputeLoCConversionRate";
        /// <summary>
        /// The Define, Host and Prompt triples follow the same three-suffix shape as Accept above.
        /// Only the command word changes between identifier and value.
        /// </summary>
        public const string SqlPlusDefineTotalOccurrences = "SqlPlusDefineTotalOccurrences";
        public const string SqlPlusDefineCharacterConversionRate = "SqlPlusDefineCharacterConversionRate";
        public const string SqlPlusDefineLoCConversionRate = "SqlPlusDefineLoCConversionRate";
        public const string SqlPlusHostTotalOccurrences = "SqlPlusHostTotalOccurrences";
        public const string SqlPlusHostCharacterConversionRate = "SqlPlusHostCharacterConversionRate";
        public const string SqlPlusHostLoCConversionRate = "SqlPlusHostLoCConversionRate";
        public const string SqlPlusPromptTotalOccurrences = "SqlPlusPromptTotalOccurrences";
        public const string SqlPlusPromptCharacterConversionRate = "SqlPlusPromptCharacterConversionRate";
        public const string SqlPlusPromptLoCConversionRate = "SqlPlusPromptLoCConversionRate";
        public const string SqlPlusRemarkTotalOccurrences = "SqlPlusRemarkTotalOccurrences";
        public const string SqlPlusRemarkCharacterConversionRate = "SqlPlusRemarkCharacterConversionRate";
        public const string SqlPlusRemarkLoCConversionRate = "SqlPlusRemarkLoCConversionRate";
        /// <summary>
        /// Set, Show, Spool and Start continue the same triple. They are listed by command word,
        /// not grouped by suffix.
        /// </summary>
        public const string SqlPlusSetTotalOccurrences = "SqlPlusSetTotalOccurrences";
        public const string SqlPlusSetCharacterConversionRate = "SqlPlusSetCharacterConversionRate";
        public const string SqlPlusSetLoCConversionRate = "SqlPlusSetLoCConversionRate";
        public const string SqlPlusShowTotalOccurrences = "SqlPlusShowTotalOccurrences";
        public const string SqlPlusShowCharacterConversionRate = "SqlPlusShowCharacterConversionRate";
        public const string SqlPlusShowLoCConversionRate = "SqlPlusShowLoCConversionRate";
        public const string SqlPlusSpoolTotalOccurrences = "SqlPlusSpoolTotalOccurrences";
        public const string SqlPlusSpoolCharacterConversionRate = "SqlPlusSpoolCharacterConversionRate";
        public const string SqlPlusSpoolLoCConversionRate = "SqlPlusSpoolLoCConversionRate";
        public const string SqlPlusStartTotalOccurrences = "SqlPlusStartTotalOccurrences";
        public const string SqlPlusStartCharacterConversionRate = "SqlPlusStartCharacterConversionRate";
        public const string SqlPlusStartLoCConversionRate = "SqlPlusStartLoCConversionRate";
        /// <summary>
        /// These two keys are the only SQL*Plus keys not tied to a single command. They sit between
        /// the Start and WheneverError triples, so the command triples are not contiguous in the
        /// source.
        /// </summary>
        public const string SqlPlusTotalCommandsCount = "SqlPlusTotalCommandsCount";
        public const string SqlPlusTotalUniqueCommandsCount = "SqlPlusTotalUniqueCommandsCount";
        /// <summary>
        /// The WheneverError triple comes after the two total-count keys, yet it has the same three
        /// suffixes as every command triple above.
        /// </summary>
        public const string SqlPlusWheneverErrorTotalOccurrences = "SqlPlusWheneverErrorTotalOccurrences";
        public const string SqlPlusWheneverErrorCharacterConversionRate = "SqlPlusWheneverErrorCharacterConversionRate";
        public const string SqlPlusWheneverErrorLoCConversionRate = "SqlPlusWheneverErrorLoCConversionRate";

        /// <summary>
        /// These keys describe type declarations: types without a body, four body categories
        /// (nested, subtype, object, array) and a found/not-found pair for type references.
        /// </summary>
        public const string TypesWithoutBody = "TypesWithoutBody";
        public const string NestedTypeBodies = "NestedTypeBodies";
        public const string SubtypeTypeBodies = "SubtypeTypeBodies";
        public const string ObjectTypeBodies = "ObjectTypeBodies";
        public const string ArrayTypeBodies = "ArrayTypeBodies";
        public const string TypeReferencesFound = "TypeReferencesFound";
        public const string TypeReferencesNotFound = "TypeReferencesNotFound";
        /// <summary>
        /// Embedded type keys share the "Embedded...Types" value shape. The cursor one differs: its
        /// identifier says "CursorVariable", but its value drops "Variable" and reads
        /// "EmbeddedCursorTypes".
        /// </summary>
        public const string EmbeddedAssociativeArrayTypes = "EmbeddedAssociativeArrayTypes";
        public const string EmbeddedCursorVariableTypes = "EmbeddedCursorTypes";
        public const string EmbeddedNestedTableTypes = "EmbeddedNestedTableTypes";
        public const string EmbeddedRecordTypes = "EmbeddedRecordTypes";
        public const string EmbeddedVarrayTypes = "EmbeddedVarrayTypes";
        /// <summary>
        /// Five base keys (FetchBulk, RefCursor, BuiltInCursor, CursorForLoop,
        /// DynamicOpenForStatements) each have a "ProceduresWith..." and a "FunctionsWith..." key,
        /// declared below in the same order. The procedure key always comes first.
        /// </summary>
        public const string FetchBulk = "FetchBulk";
        public const string RefCursor = "RefCursor";
        public const string BuiltInCursor = "BuiltInCursor";
        public const string CursorForLoop = "CursorForLoop";
        public const string DynamicOpenForStatements = "DynamicOpenForStatements";
        /// <summary>
        /// From here each base construct appears twice more, with a "ProceduresWith" or
        /// "FunctionsWith" prefix added unchanged to the base value.
        /// </summary>
        public const string ProceduresWithFetchBulk = "ProceduresWithFetchBulk";
        public const string FunctionsWithFetchBulk = "FunctionsWithFetchBulk";
        public const string ProceduresWithRefCursor = "ProceduresWithRefCursor";
        public const string FunctionsWithRefCursor = "FunctionsWithRefCursor";
        public const string ProceduresWithBuiltInCursor = "ProceduresWithBuiltInCursor";
        public const string FunctionsWithBuiltInCursor = "FunctionsWithBuiltInCursor";
        public const string ProceduresWithCursorForLoop = "ProceduresWithCursorForLoop";
        public const string FunctionsWithCursorForLoop = "FunctionsWithCursorForLoop";
        public const string ProceduresWithDynamicOpenForStatements = "ProceduresWithDynamicOpenForStatements";
        public const string FunctionsWithDynamicOpenForStatements = "FunctionsWithDynamicOpenForStatements";

        /// <summary>
        /// Private and global temporary tables each get a count key and a "ConversionRate" key. The
        /// two rate keys have no LoC or character variant.
        /// </summary>
        public const string PrivateTemporaryTables = "PrivateTemporaryTables";
        public const string GlobalTemporaryTables = "GlobalTemporaryTables";
        public const string PrivateTemporaryTablesConversionRate = "PrivateTemporaryTablesConversionRate";
        public const string GlobalTemporaryTablesConversionRate = "GlobalTemporaryTablesConversionRate";

        /// <summary>
        /// Two shapes apply to both functions and procedures. "XWithNestedRoutines" names the
        /// containing object kind first, and "NestedRoutinesInX" names the routines first. A new
        /// object kind needs both shapes.
        /// </summary>
        public const string FunctionsWithNestedRoutines = "FunctionsWithNestedRoutines";
        public const string NestedRoutinesInFunctions = "NestedRoutinesInFunctions";
        public const string ProceduresWithNestedRoutines = "ProceduresWithNestedRoutines";
        public const string NestedRoutinesInProcedures = "NestedRoutinesInProcedures";

        /// <summary>
        /// The procedure and function identifiers say "CursorsInsideQueries" in the plural, but
        /// their values use the singular "CursorInsideQuery". Matching has to follow the values.
        /// </summary>
        public const string CursorInsideQuery = "CursorInsideQuery";
        public const string ProceduresWithCursorsInsideQueries = "ProceduresWithCursorInsideQuery";
        public const string FunctionsWithCursorsInsideQueries = "FunctionsWithCursorInsideQuery";

        /// <summary>
        /// These five keys start with "Transform" or "Enable" rather than naming a counted
        /// construct. Their values match their identifiers exactly.
        /// </summary>
        public const string TransformDateAsTimestamp = "TransformDateAsTimestamp";
        public const string TransformOuterJoinsToAnsi = "TransformOuterJoinsToAnsi";
        public const string EnableRowIdConversion = "EnableRowIdConversion";
        public const string TransformPackagesAsSchemas = "TransformPackagesAsSchemas";
        public const string TransformSynonyms = "TransformSynonyms";

        /// <summary>
        /// These linked-database keys spell "DatabaseLink" in full. The per-kind block further down
        /// uses the "DbLink" prefix, so the two sets of key texts never collide.
        /// </summary>
        public const string ReferencedLinkedDatabases = "ReferencedLinkedDatabases";
        public const string ObjectsReferencedViaLinkedDatabases = "ObjectsReferencedViaLinkedDatabases";
        public const string DatabaseLinks = "DatabaseLinks";
        public const string DatabaseLinkLinesOfCode = "DatabaseLinkLinesOfCode";

        /// <summary>
        /// Unlike the cursor construct groups above, the unsupported fetch clause has a third,
        /// view-level variant besides the function and procedure ones.
        /// </summary>
        public const string UnsupportedFetchClause = "UnsupportedFetchClause";
        public const string FunctionsWithUnsupportedFetchClause = "FunctionsWithUnsupportedFetchClause";
        public const string ProceduresWithUnsupportedFetchClause = "ProceduresWithUnsupportedFetchClause";
        public const string ViewsWithUnsupportedFetchClause = "ViewsWithUnsupportedFetchClause";

        /// <summary>
        /// Four cursor attribute usages (Found, IsOpen, NotFound, RowCount) each appear three
        /// times. First comes the base key, then a "FunctionsWith" key, then a "ProceduresWith"
        /// key, giving twelve keys in all.
        /// </summary>
        public const string CursorFoundUsage = "CursorFoundUsage";
        public const string CursorIsOpenUsage = "CursorIsOpenUsage";
        public const string CursorNotFoundUsage = "CursorNotFoundUsage";
        public const string CursorRowCountUsage = "CursorRowCountUsage";
        public const string FunctionsWithCursorFoundUsage = "FunctionsWithCursorFoundUsage";
        public const string FunctionsWithCursorIsOpenUsage = "FunctionsWithCursorIsOpenUsage";
        public const string FunctionsWithCursorNotFoundUsage = "FunctionsWithCursorNotFoundUsage";
        public const string FunctionsWithCursorRowCountUsage = "FunctionsWithCursorRowCountUsage";
        public const string ProceduresWithCursorFoundUsage = "ProceduresWithCursorFoundUsage";
        public const string ProceduresWithCursorIsOpenUsage = "ProceduresWithCursorIsOpenUsage";
        public const string ProceduresWithCursorNotFoundUsage = "ProceduresWithCursorNotFoundUsage";
        public const string ProceduresWithCursorRowCountUsage = "ProceduresWithCursorRowCountUsage";

        // Database link
        public const string DbLinkTotalWarnings = "DbLinkTotalWarnings";
        /// <summary>
        /// This block, which starts with the warnings key just above, sets the ten-key shape used
        /// by most object kinds below. The ten suffixes are TotalWarnings, TotalOccurrences,
        /// TotalParsingErrors, TotalLinesOfCode, TotalConversionErrors, TotalCharacters,
        /// FullyConvertedOccurrences, CharacterConversionRate, LoCConversionRate and
        /// ObjectConversionRate.
        /// </summary>
        public const string DbLinkTotalOccurrences = "DbLinkTotalOccurrences";
        public const string DbLinkTotalParsingErrors = "DbLinkTotalParsingErrors";
        public const string DbLinkTotalLinesOfCode = "DbLinkTotalLinesOfCode";
        public const string DbLinkTotalConversionErrors = "DbLinkTotalConversionErrors";
        public const string DbLinkTotalCharacters = "DbLinkTotalCharacters";
        public const string DbLinkFullyConvertedOccurrences = "DbLinkFullyConvertedOccurrences";
        public const string DbLinkCharacterConversionRate = "DbLinkCharacterConversionRate";
        public const string DbLinkLoCConversionRate = "DbLinkLoCConversionRate";
        public const string DbLinkObjectConversionRate = "DbLinkObjectConversionRate";

        // SQL Database link
        public const string SqlDbLinkTotalWarnings = "SqlDbLinkTotalWarnings";
        /// <summary>
        /// This SQL twin repeats the ten suffixes of the plain DbLink block. Its identifiers and
        /// values both add "Sql" in front, so each twin key differs from its plain counterpart only
        /// by that prefix.
        /// </summary>
        public const string SqlDbLinkTotalOccurrences = "SqlDbLinkTotalOccurrences";
        public const string SqlDbLinkTotalParsingErrors = "SqlDbLinkTotalParsingErrors";
        public const string SqlDbLinkTotalLinesOfCode = "SqlDbLinkTotalLinesOfCode";
        public const string SqlDbLinkTotalConversionErrors = "SqlDbLinkTotalConversionErrors";
        public const string SqlDbLinkTotalCharacters = "SqlDbLinkTotalCharacters";
        public const string SqlDbLinkFullyConvertedOccurrences = "SqlDbLinkFullyConvertedOccurrences";
        public const string SqlDbLinkCharacterConversionRate = "SqlDbLinkCharacterConversionRate";
        public const string SqlDbLinkLoCConversionRate = "SqlDbLinkLoCConversionRate";
        public const string SqlDbLinkObjectConversionRate = "SqlDbLinkObjectConversionRate";

        // Function inside package
        public const string FunctionInsidePackageTotalWarnings = "FunctionInsidePackageTotalWarnings";
        /// <summary>
        /// The function-inside-package block follows the full ten-suffix shape, starting with the
        /// warnings key just above.
        /// </summary>
        public const string FunctionInsidePackageTotalOccurrences = "FunctionInsidePackageTotalOccurrences";
        public const string FunctionInsidePackageTotalParsingErrors = "FunctionInsidePackageTotalParsingErrors";
        public const string FunctionInsidePackageTotalLinesOfCode = "FunctionInsidePackageTotalLinesOfCode";
        public const string FunctionInsidePackageTotalConversionErrors = "FunctionInsidePackageTotalConversionErrors";
        public const string FunctionInsidePackageTotalCharacters = "FunctionInsidePackageTotalCharacters";
        public const string FunctionInsidePackageFullyConvertedOccurrences = "FunctionInsidePackageFullyConvertedOccurrences";
        public const string FunctionInsidePackageCharacterConversionRate = "FunctionInsidePackageCharacterConversionRate";
        public const string FunctionInsidePackageLoCConversionRate = "FunctionInsidePackageLoCConversionRate";
        public const string FunctionInsidePackageObjectConversionRate = "FunctionInsidePackageObjectConversionRate";

        // Sql Function inside package
        public const string SqlFunctionInsidePackageTotalOccurrences = "SqlFunctionInsidePackageTotalOccurrences";
        /// <summary>
        /// Unlike the plain block, this SQL twin has only four keys. They are occurrences (just
        /// above), then parsing errors, lines of code and object conversion rate. It has no
        /// warnings, conversion-error, character or rate keys besides the object rate.
        /// </summary>
        public const string SqlFunctionInsidePackageTotalParsingErrors = "SqlFunctionInsidePackageTotalParsingErrors";
        public const string SqlFunctionInsidePackageTotalLinesOfCode = "SqlFunctionInsidePackageTotalLinesOfCode";
        public const string SqlFunctionInsidePackageObjectConversionRate = "SqlFunctionInsidePackageObjectConversionRate";

        // Index
        public const string IndexTotalWarnings = "IndexTotalWarnings";
        /// <summary>
        /// The index block uses the full ten suffixes, with the warnings key declared just above
        /// this line.
        /// </summary>
        public const string IndexTotalOccurrences = "IndexTotalOccurrences";
        public const string IndexTotalParsingErrors = "IndexTotalParsingErrors";
        public const string IndexTotalLinesOfCode = "IndexTotalLinesOfCode";
        public const string IndexTotalConversionErrors = "IndexTotalConversionErrors";
        public const string IndexTotalCharacters = "IndexTotalCharacters";
        public const string IndexFullyConvertedOccurrences = "IndexFullyConvertedOccurrences";
        public const string IndexCharacterConversionRate = "IndexCharacterConversionRate";
        public const string IndexLoCConversionRate = "IndexLoCConversionRate";
        public const string IndexObjectConversionRate = "IndexObjectConversionRate";

        // SQL Index
        public const string SqlIndexTotalWarnings = "SqlIndexTotalWarnings";
        /// <summary>
        /// The SQL index twin mirrors all ten suffixes of the plain index block under the
        /// "SqlIndex" prefix.
        /// </summary>
        public const string SqlIndexTotalOccurrences = "SqlIndexTotalOccurrences";
        public const string SqlIndexTotalParsingErrors = "SqlIndexTotalParsingErrors";
        public const string SqlIndexTotalLinesOfCode = "SqlIndexTotalLinesOfCode";
        public const string SqlIndexTotalConversionErrors = "SqlIndexTotalConversionErrors";
        public const string SqlIndexTotalCharacters = "SqlIndexTotalCharacters";
        public const string SqlIndexFullyConvertedOccurrences = "SqlIndexFullyConvertedOccurrences";
        public const string SqlIndexCharacterConversionRate = "SqlIndexCharacterConversionRate";
        public const string SqlIndexLoCConversionRate = "SqlIndexLoCConversionRate";
        public const string SqlIndexObjectConversionRate = "SqlIndexObjectConversionRate";

        // Package
        public const string PackageTotalWarnings = "PackageTotalWarnings";
        /// <summary>
        /// The package block holds the ten standard suffixes plus one extra key at its end.
        /// </summary>
        public const string PackageTotalOccurrences = "PackageTotalOccurrences";
        public const string PackageTotalParsingErrors = "PackageTotalParsingErrors";
        public const string PackageTotalLinesOfCode = "PackageTotalLinesOfCode";
        public const string PackageTotalConversionErrors = "PackageTotalConversionErrors";
        public const string PackageTotalCharacters = "PackageTotalCharacters";
        public const string PackageFullyConvertedOccurrences = "PackageFullyConvertedOccurrences";
        public const string PackageCharacterConversionRate = "PackageCharacterConversionRate";
        public const string PackageLoCConversionRate = "PackageLoCConversionRate";
        public const string PackageObjectConversionRate = "PackageObjectConversionRate";
        /// <summary>
        /// This is the one package key outside the ten-suffix shape. It counts a construct rather
        /// than a conversion measure, and it has no "Sql" twin in the block below.
        /// </summary>
        public const string PackageCursors = "PackageCursors";

        // SQL Package
        public const string SqlPackageTotalWarnings = "SqlPackageTotalWarnings";
        /// <summary>
        /// The SQL package twin repeats the ten suffixes under "SqlPackage" and then adds one key
        /// without that prefix.
        /// </summary>
        public const string SqlPackageTotalOccurrences = "SqlPackageTotalOccurrences";
        public const string SqlPackageTotalParsingErrors = "SqlPackageTotalParsingErrors";
        public const string SqlPackageTotalLinesOfCode = "SqlPackageTotalLinesOfCode";
        public const string SqlPackageTotalConversionErrors = "SqlPackageTotalConversionErrors";
        public const string SqlPackageTotalCharacters = "SqlPackageTotalCharacters";
        public const string SqlPackageFullyConvertedOccurrences = "SqlPackageFullyConvertedOccurrences";
        public const string SqlPackageCharacterConversionRate = "SqlPackageCharacterConversionRate";
        public const string SqlPackageLoCConversionRate = "SqlPackageLoCConversionRate";
        public const string SqlPackageObjectConversionRate = "SqlPackageObjectConversionRate";
        /// <summary>
        /// This key is declared inside the SQL package group, but neither its identifier nor its
        /// value carries the "SqlPackage" prefix.
        /// </summary>
        public const string SqlLanguageFunctions = "SqlLanguageFunctions";

        // Package body
        public const string PBodyTotalWarnings = "PBodyTotalWarnings";
        /// <summary>
        /// "PBody" is the prefix in both identifiers and values, so the key texts use it literally.
        /// Changing it in a value changes all ten keys of this block.
        /// </summary>
        public const string PBodyTotalOccurrences = "PBodyTotalOccurrences";
        public const string PBodyTotalParsingErrors = "PBodyTotalParsingErrors";
        public const string PBodyTotalLinesOfCode = "PBodyTotalLinesOfCode";
        public const string PBodyTotalConversionErrors = "PBodyTotalConversionErrors";
        public const string PBodyTotalCharacters = "PBodyTotalCharacters";
        public const string PBodyFullyConvertedOccurrences = "PBodyFullyConvertedOccurrences";
        public const string PBodyCharacterConversionRate = "PBodyCharacterConversionRate";
        public const string PBodyLoCConversionRate = "PBodyLoCConversionRate";
        public const string PBodyObjectConversionRate = "PBodyObjectConversionRate";

        // SQL Package body
        public const string SqlPBodyTotalWarnings = "SqlPBodyTotalWarnings";
        /// <summary>
        /// The SQL twin of the "PBody" block adds "Sql" to the front of the same ten suffixes.
        /// </summary>
        public const string SqlPBodyTotalOccurrences = "SqlPBodyTotalOccurrences";
        public const string SqlPBodyTotalParsingErrors = "SqlPBodyTotalParsingErrors";
        public const string SqlPBodyTotalLinesOfCode = "SqlPBodyTotalLinesOfCode";
        public const string SqlPBodyTotalConversionErrors = "SqlPBodyTotalConversionErrors";
        public const string SqlPBodyTotalCharacters = "SqlPBodyTotalCharacters";
        public const string SqlPBodyFullyConvertedOccurrences = "SqlPBodyFullyConvertedOccurrences";
        public const string SqlPBodyCharacterConversionRate = "SqlPBodyCharacterConversionRate";
        public const string SqlPBodyLoCConversionRate = "SqlPBodyLoCConversionRate";
        public const string SqlPBodyObjectConversionRate = "SqlPBodyObjectConversionRate";

        // Procedure inside package
        public const string ProcedureInsidePackageTotalWarnings = "ProcedureInsidePackageTotalWarnings";
        /// <summary>
        /// The procedure-inside-package block uses the full ten suffixes, with its warnings key
        /// just above.
        /// </summary>
        public const string ProcedureInsidePackageTotalOccurrences = "ProcedureInsidePackageTotalOccurrences";
        public const string ProcedureInsidePackageTotalParsingErrors = "ProcedureInsidePackageTotalParsingErrors";
        public const string ProcedureInsidePackageTotalLinesOfCode = "ProcedureInsidePackageTotalLinesOfCode";
        public const string ProcedureInsidePackageTotalConversionErrors = "ProcedureInsidePackageTotalConversionErrors";
        public const string ProcedureInsidePackageTotalCharacters = "ProcedureInsidePackageTotalCharacters";
        public const string ProcedureInsidePackageFullyConvertedOccurrences = "ProcedureInsidePackageFullyConvertedOccurrences";
        public const string ProcedureInsidePackageCharacterConversionRate = "ProcedureInsidePackageCharacterConversionRate";
        public const string ProcedureInsidePackageLoCConversionRate = "ProcedureInsidePackageLoCConversionRate";
        public const string ProcedureInsidePackageObjectConversionRate = "ProcedureInsidePackageObjectConversionRate";

        // SQL Procedure inside package
        public const string SqlProcedureInsidePackageTotalOccurrences = "SqlProcedureInsidePackageTotalOccurrences";
        /// <summary>
        /// Like the SQL function-inside-package twin, this block has only four keys: occurrences
        /// (just above), parsing errors, lines of code and object conversion rate.
        /// </summary>
        public const string SqlProcedureInsidePackageTotalParsingErrors = "SqlProcedureInsidePackageTotalParsingErrors";
        public const string SqlProcedureInsidePackageTotalLinesOfCode = "SqlProcedureInsidePackageTotalLinesOfCode";
        public const string SqlProcedureInsidePackageObjectConversionRate = "SqlProcedureInsidePackageObjectConversionRate";

        // Overall procedure
        public const string OverallProcedureTotalWarnings = "OverallProcedureTotalWarnings";
        /// <summary>
        /// The overall-procedure block drops CharacterConversionRate from the ten-suffix shape and
        /// ends with "TotalOtherEWIs". It still has ten keys, but not the same ten as the other
        /// blocks.
        /// </summary>
        public const string OverallProcedureTotalOccurrences = "OverallProcedureTotalOccurrences";
        public const string OverallProcedureTotalParsingErrors = "OverallProcedureTotalParsingErrors";
        public const string OverallProcedureTotalLinesOfCode = "OverallProcedureTotalLinesOfCode";
        public const string OverallProcedureTotalConversionErrors = "OverallProcedureTotalConversionErrors";
        public const string OverallProcedureTotalCharacters = "OverallProcedureTotalCharacters";
        public const string OverallProcedureFullyConvertedOccurrences = "OverallProcedureFullyConvertedOccurrences";
        public const string OverallProcedureLoCConversionRate = "OverallProcedureLoCConversionRate";
        public const string OverallProcedureObjectConversionRate = "OverallProcedureObjectConversionRate";
        /// <summary>
        /// "TotalOtherEWIs" appears only in the two overall blocks. Its value matches the
        /// identifier exactly.
        /// </summary>
        public const string OverallProcedureTotalOtherEWIs = "OverallProcedureTotalOtherEWIs";

        // Overall function (inside package and standalone)
        public const string OverallFunctionTotalWarnings = "OverallFunctionTotalWarnings";
        /// <summary>
        /// The overall-function block has the same shape as the overall-procedure block: nine
        /// standard suffixes without CharacterConversionRate, plus "TotalOtherEWIs".
        /// </summary>
        public const string OverallFunctionTotalOccurrences = "OverallFunctionTotalOccurrences";
        public const string OverallFunctionTotalParsingErrors = "OverallFunctionTotalParsingErrors";
        public const string OverallFunctionTotalLinesOfCode = "OverallFunctionTotalLinesOfCode";
        public const string OverallFunctionTotalConversionErrors = "OverallFunctionTotalConversionErrors";
        public const string OverallFunctionTotalCharacters = "OverallFunctionTotalCharacters";
        public const string OverallFunctionFullyConvertedOccurrences = "OverallFunctionFullyConvertedOccurrences";
        public const string OverallFunctionLoCConversionRate = "OverallFunctionLoCConversionRate";
        public const string OverallFunctionObjectConversionRate = "OverallFunctionObjectConversionRate";
        public const string OverallFunctionTotalOtherEWIs = "OverallFunctionTotalOtherEWIs";

        // Sequence
        public const string SequenceTotalWarnings = "SequenceTotalWarnings";
        /// <summary>
        /// The sequence block follows the full ten-suffix shape, with its warnings key just above.
        /// </summary>
        public const string SequenceTotalOccurrences = "SequenceTotalOccurrences";
        public const string SequenceTotalParsingErrors = "SequenceTotalParsingErrors";
        public const string SequenceTotalLinesOfCode = "SequenceTotalLinesOfCode";
        public const string SequenceTotalConversionErrors = "SequenceTotalConversionErrors";
        public const string SequenceTotalCharacters = "SequenceTotalCharacters";
        public const string SequenceFullyConvertedOccurrences = "SequenceFullyConvertedOccurrences";
        public const string SequenceCharacterConversionRate = "SequenceCharacterConversionRate";
        public const string SequenceLoCConversionRate = "SequenceLoCConversionRate";
        public const string SequenceObjectConversionRate = "SequenceObjectConversionRate";

        // SQL Sequence
        public const string SqlSequenceTotalWarnings = "SqlSequenceTotalWarnings";
        /// <summary>
        /// The SQL sequence twin repeats the ten suffixes under the "SqlSequence" prefix.
        /// </summary>
        public const string SqlSequenceTotalOccurrences = "SqlSequenceTotalOccurrences";
        public const string SqlSequenceTotalParsingErrors = "SqlSequenceTotalParsingErrors";
        public const string SqlSequenceTotalLinesOfCode = "SqlSequenceTotalLinesOfCode";
        public const string SqlSequenceTotalConversionErrors = "SqlSequenceTotalConversionErrors";
        public const string SqlSequenceTotalCharacters = "SqlSequenceTotalCharacters";
        public const string SqlSequenceFullyConvertedOccurrences = "SqlSequenceFullyConvertedOccurrences";
        public const string SqlSequenceCharacterConversionRate = "SqlSequenceCharacterConversionRate";
        public const string SqlSequenceLoCConversionRate = "SqlSequenceLoCConversionRate";
        public const string SqlSequenceObjectConversionRate = "SqlSequenceObjectConversionRate";

        // Synonym
        public const string SynonymTotalWarnings = "SynonymTotalWarnings";
        /// <summary>
        /// The synonym block follows the full ten-suffix shape.
        /// </summary>
        public const string SynonymTotalOccurrences = "SynonymTotalOccurrences";
        public const string SynonymTotalParsingErrors = "SynonymTotalParsingErrors";
        public const string SynonymTotalLinesOfCode = "SynonymTotalLinesOfCode";
        public const string SynonymTotalConversionErrors = "SynonymTotalConversionErrors";
        public const string SynonymTotalCharacters = "SynonymTotalCharacters";
        public const string SynonymFullyConvertedOccurrences = "SynonymFullyConvertedOccurrences";
        public const string SynonymCharacterConversionRate = "SynonymCharacterConversionRate";
        public const string SynonymLoCConversionRate = "SynonymLoCConversionRate";
        public const string SynonymObjectConversionRate = "SynonymObjectConversionRate";

        // SQL Synonym
        public const string SqlSynonymTotalWarnings = "SqlSynonymTotalWarnings";
        /// <summary>
        /// The SQL synonym twin repeats the ten suffixes under the "SqlSynonym" prefix.
        /// </summary>
        public const string SqlSynonymTotalOccurrences = "SqlSynonymTotalOccurrences";
        public const string SqlSynonymTotalParsingErrors = "SqlSynonymTotalParsingErrors";
        public const string SqlSynonymTotalLinesOfCode = "SqlSynonymTotalLinesOfCode";
        public const string SqlSynonymTotalConversionErrors = "SqlSynonymTotalConversionErrors";
        public const string SqlSynonymTotalCharacters = "SqlSynonymTotalCharacters";
        public const string SqlSynonymFullyConvertedOccurrences = "SqlSynonymFullyConvertedOccurrences";
        public const string SqlSynonymCharacterConversionRate = "SqlSynonymCharacterConversionRate";
        public const string SqlSynonymLoCConversionRate = "SqlSynonymLoCConversionRate";
        public const string SqlSynonymObjectConversionRate = "SqlSynonymObjectConversionRate";

        // Type
        public const string TypeTotalWarnings = "TypeTotalWarnings";
        /// <summary>
        /// The type block follows the full ten-suffix shape. Its "TypeTotal..." keys share no value
        /// text with the type-body counts declared earlier, such as "ObjectTypeBodies".
        /// </summary>
        public const string TypeTotalOccurrences = "TypeTotalOccurrences";
        public const string TypeTotalParsingErrors = "TypeTotalParsingErrors";
        public const string TypeTotalLinesOfCode = "TypeTotalLinesOfCode";
        public const string TypeTotalConversionErrors = "TypeTotalConversionErrors";
        public const string TypeTotalCharacters = "TypeTotalCharacters";
        public const string TypeFullyConvertedOccurrences = "TypeFullyConvertedOccurrences";
        public const string TypeCharacterConversionRate = "TypeCharacterConversionRate";
        public const string TypeLoCConversionRate = "TypeLoCConversionRate";
        public const string TypeObjectConversionRate = "TypeObjectConversionRate";

        // SQL Type
        public const string SqlTypeTotalWarnings = "SqlTypeTotalWarnings";
        /// <summary>
        /// The SQL type twin repeats the ten suffixes under the "SqlType" prefix.
        /// </summary>
        public const string SqlTypeTotalOccurrences = "SqlTypeTotalOccurrences";
        public const string SqlTypeTotalParsingErrors = "SqlTypeTotalParsingErrors";
        public const string SqlTypeTotalLinesOfCode = "SqlTypeTotalLinesOfCode";
        public const string SqlTypeTotalConversionErrors = "SqlTypeTotalConversionErrors";
        public const string SqlTypeTotalCharacters = "SqlTypeTotalCharacters";
        public const string SqlTypeFullyConvertedOccurrences = "SqlTypeFullyConvertedOccurrences";
        public const string SqlTypeCharacterConversionRate = "SqlTypeCharacterConversionRate";
        public const string SqlTypeLoCConversionRate = "SqlTypeLoCConversionRate";
        public const string SqlTypeObjectConversionRate = "SqlTypeObjectConversionRate";

        // FunctionsAndProceduresWithExternalLanguage
        public const string FunctionsAndProceduresWithUnsupportedLanguages = "FunctionsAndProceduresWithUnsupportedLanguages";

        // Procedure
        public const string TotalProcedure = "TotalProcedure";
        /// <summary>
        /// Besides the total just above, the procedure group holds three FORALL keys that differ
        /// only in their ending: NotSupported, WithDefaultTransformation and
        /// WithPatternTransformation.
        /// </summary>
        public const string ProcedureForallNotSupported = "ProcedureForallNotSupported";
        public const string ProcedureForallWithDefaultTransformation = "ProcedureForallWithDefaultTransformation";
        public const string ProcedureForallWithPatternTransformation = "ProcedureForallWithPatternTransformation";

        // Function
        public const string TotalFunction = "TotalFunction";
        /// <summary>
        /// The function-call keys come as an outside/inside pair, split by whether the call sits in
        /// a query. The value text mirrors the identifier.
        /// </summary>
        public const string FunctionCallsOutsideQueries = "FunctionCallsOutsideQueries";
        public const string FunctionCallsInsideQueries = "FunctionCallsInsideQueries";
        /// <summary>
        /// The spelling "Parametrized" is used in all three identifiers and values here, so any
        /// matching code must use it as written. The base key is followed by function and procedure
        /// variants in that order, the reverse of the procedure-first order in the cursor groups
        /// above.
        /// </summary>
        public const string ParametrizedCursors = "ParametrizedCursors";
        public const string FunctionsWithParametrizedCursors = "FunctionsWithParametrizedCursors";
        public const string ProceduresWithParametrizedCursors = "ProceduresWithParametrizedCursors";
        /// <summary>
        /// This key counts functions by their placement relative to packages. It is the last key in
        /// the class, so new keys can be appended after it without affecting any existing value.
        /// </summary>
        public const string FunctionsOutsidePackages = "FunctionsOutsidePackages";
    }
}
