/*
 * Builds the fixed catalogue of assessment report fields by overriding two hooks of
 * ReportFieldDefinition. One overload fills a dictionary that maps each AssessmentKey to a token
 * string starting with "@". The other appends a flat list of AssessmentKey entries. Neither method
 * reads its argument or branches, so the output is the same on every call except for the inherited
 * ConversionRate text that completes some key names. The two outputs share many key names but are
 * not the same set, so a metric added to one method does not appear in the other. MEF creates the
 * class and supplies the conversion-rate mode selector through the importing constructor.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exports the part under its own concrete type rather than under ReportFieldDefinition. An
    /// import therefore has to request OraReportFieldDefinition by that type to receive this
    /// instance; an import typed as the base class does not match this contract.
    /// </summary>
    [Export(typeof(OraReportFieldDefinition))]
    public class OraReportFieldDefinition : ReportFieldDefinition {

        /// <summary>
        /// The attribute makes MEF build the part through this constructor, so an
        /// IConversionRateModeSelector export must be available or MEF cannot create the part. The
        /// body is empty: the selector is only forwarded to the base constructor, and this class
        /// never uses it directly.
        /// </summary>
        [ImportingConstructor]
        public OraReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector)
        {
                
        }

        /// <summary>
        /// Adds every report token mapping to the caller's dictionary with Add rather than the
        /// indexer. The IDictionary contract makes Add throw when an equal key is already present,
        /// so each key here must differ from every other key and from any entry the dictionary
        /// already holds, as judged by AssessmentKey's equality. Add checks only keys: two keys
        /// mapped to the same token string would both be accepted. The method never reads from
        /// docxFields, so the order of the calls only decides insertion order, not which key wins.
        /// </summary>
        protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // The object groups that start here share one five-token scheme, with the group prefix
            // followed by a two-digit suffix. 01 is the ObjectConversionRate key, 02 the stem
            // joined with the inherited ConversionRate, 03 TotalLinesOfCode, 04 TotalOccurrences
            // and 05 TotalParsingErrors. For the "SqlPackage" stem this gives @Pa01 through @Pa05.
            // In each group the 02 key is added before the 01 key, so insertion order does not
            // follow the suffix number.
            docxFields.Add(new AssessmentKey("SqlPackage"+ConversionRate), "@Pa02");
            // The key built on the previous line takes its tail from the inherited ConversionRate
            // member, while this key spells "ObjectConversionRate" as a literal. If AssessmentKey
            // compares by name and ConversionRate held exactly that text, the two keys would be
            // equal and this Add would throw. The pair therefore depends on the two names
            // differing. A null ConversionRate would leave the concatenated key as the bare stem,
            // because C# string concatenation treats null as empty.
            docxFields.Add(new AssessmentKey("SqlPackageObjectConversionRate"), "@Pa01");
            docxFields.Add(new AssessmentKey("SqlPackageTotalLinesOfCode"), "@Pa03");
            docxFields.Add(new AssessmentKey("SqlPackageTotalOccurrences"), "@Pa04");
            docxFields.Add(new AssessmentKey("SqlPackageTotalParsingErrors"), "@Pa05");
            // Same five-token scheme with the prefix "PB" and the stem "SqlPBody". The list
            // overload registers both the SqlPBody names and the unprefixed PBody names for the
            // ten-metric set. Only the Sql-prefixed stem receives tokens in this dictionary.
            docxFields.Add(new AssessmentKey("SqlPBody" + ConversionRate), "@PB02");
            docxFields.Add(new AssessmentKey("SqlPBodyObjectConversionRate"), "@PB01");
            docxFields.Add(new AssessmentKey("SqlPBodyTotalLinesOfCode"), "@PB03");
            docxFields.Add(new AssessmentKey("SqlPBodyTotalOccurrences"), "@PB04");
            docxFields.Add(new AssessmentKey("SqlPBodyTotalParsingErrors"), "@PB05");
            // Sequence group, prefix "Se". The 02 key again comes from the stem plus the inherited
            // ConversionRate, so changing that member renames all five 02 keys in these groups at
            // once.
            docxFields.Add(new AssessmentKey("SqlSequence" + ConversionRate), "@Se02");
            docxFields.Add(new AssessmentKey("SqlSequenceObjectConversionRate"), "@Se01");
            docxFields.Add(new AssessmentKey("SqlSequenceTotalLinesOfCode"), "@Se03");
            docxFields.Add(new AssessmentKey("SqlSequenceTotalOccurrences"), "@Se04");
            docxFields.Add(new AssessmentKey("SqlSequenceTotalParsingErrors"), "@Se05");
            // Synonym group, prefix "Sy". It follows the 02, 01, 03, 04, 05 insertion order used
            // by the package, package-body and sequence groups.
            docxFields.Add(new AssessmentKey("SqlSynonym" + ConversionRate), "@Sy02");
            docxFields.Add(new AssessmentKey("SqlSynonymObjectConversionRate"), "@Sy01");
            docxFields.Add(new AssessmentKey("SqlSynonymTotalLinesOfCode"), "@Sy03");
            docxFields.Add(new AssessmentKey("SqlSynonymTotalOccurrences"), "@Sy04");
            docxFields.Add(new AssessmentKey("SqlSynonymTotalParsingErrors"), "@Sy05");
            // Materialized-view group, prefix "Ma". It is the only object group that goes past the
            // five-token scheme; the sixth entry follows.
            docxFields.Add(new AssessmentKey("SqlMaterializedView" + ConversionRate), "@Ma02");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewObjectConversionRate"), "@Ma01");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewTotalLinesOfCode"), "@Ma03");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewTotalOccurrences"), "@Ma04");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewTotalParsingErrors"), "@Ma05");
            // @Ma06 is a sixth token outside the five-suffix scheme. Like the keys around it, it
            // uses the one-argument AssessmentKey constructor here, whereas the list overload
            // registers the same name with a second argument of "0".
            docxFields.Add(new AssessmentKey("MaterializedViewsReferencingMultipleObjects"), "@Ma06");
            // Type group, prefix "Ty". It is the last group with all five suffixes; the next two
            // groups have fewer.
            docxFields.Add(new AssessmentKey("SqlType" + ConversionRate), "@Ty02");
            docxFields.Add(new AssessmentKey("SqlTypeObjectConversionRate"), "@Ty01");
            docxFields.Add(new AssessmentKey("SqlTypeTotalLinesOfCode"), "@Ty03");
            docxFields.Add(new AssessmentKey("SqlTypeTotalOccurrences"), "@Ty04");
            docxFields.Add(new AssessmentKey("SqlTypeTotalParsingErrors"), "@Ty05");
            // The database-link and index groups register only suffixes 03 to 05, with no 01 or 02
            // tokens. The list overload still carries SqlDbLinkObjectConversionRate and
            // SqlIndexObjectConversionRate, so those rates are written to the list output but have
            // no token in this dictionary.
            docxFields.Add(new AssessmentKey("SqlDbLinkTotalLinesOfCode"), "@Db03");
            docxFields.Add(new AssessmentKey("SqlDbLinkTotalOccurrences"), "@Db04");
            docxFields.Add(new AssessmentKey("SqlDbLinkTotalParsingErrors"), "@Db05");
            // Index group, prefix "In", limited like the database-link group to lines of code,
            // occurrences and parsing errors.
            docxFields.Add(new AssessmentKey("SqlIndexTotalLinesOfCode"), "@In03");
            docxFields.Add(new AssessmentKey("SqlIndexTotalOccurrences"), "@In04");
            docxFields.Add(new AssessmentKey("SqlIndexTotalParsingErrors"), "@In05");

            // The prefix widens here to "PrPkg", and 01 is added before 02, the reverse of the
            // groups above. The list overload has no SqlProcedureInsidePackage names; it uses
            // ProcedureInsidePackage without the Sql prefix. As a result, none of these five key
            // names is shared between the two outputs.
            docxFields.Add(new AssessmentKey("SqlProcedureInsidePackageObjectConversionRate"), "@PrPkg01");
            docxFields.Add(new AssessmentKey("SqlProcedureInsidePackage"+ConversionRate), "@PrPkg02");
            docxFields.Add(new AssessmentKey("SqlProcedureInsidePackageTotalLinesOfCode"), "@PrPkg03");
            docxFields.Add(new AssessmentKey("SqlProcedureInsidePackageTotalOccurrences"), "@PrPkg04");
            docxFields.Add(new AssessmentKey("SqlProcedureInsidePackageTotalParsingErrors"), "@PrPkg05");

            // Function-inside-package group, prefix "FuPkg", built the same way as the procedure
            // group above. It has the same naming split with the list overload, which uses
            // FunctionInsidePackage without "Sql".
            docxFields.Add(new AssessmentKey("SqlFunctionInsidePackageObjectConversionRate"), "@FuPkg01");
            docxFields.Add(new AssessmentKey("SqlFunctionInsidePackage" + ConversionRate), "@FuPkg02");
            docxFields.Add(new AssessmentKey("SqlFunctionInsidePackageTotalLinesOfCode"), "@FuPkg03");
            docxFields.Add(new AssessmentKey("SqlFunctionInsidePackageTotalOccurrences"), "@FuPkg04");
            docxFields.Add(new AssessmentKey("SqlFunctionInsidePackageTotalParsingErrors"), "@FuPkg05");

            // Like every key added so far, these two use the one-argument AssessmentKey
            // constructor. Their tokens end in "Total" rather than a number. From the next entry
            // on, most keys pass a second argument, and the list overload registers both names
            // with "0".
            docxFields.Add(new AssessmentKey("TotalProcedure"), "@PrTotal");
            docxFields.Add(new AssessmentKey("TotalFunction"), "@FuTotal");

            // Most keys from here on pass a second string argument, "0" throughout this block.
            // These constraint counts, and the column-type counts after them, do not appear in the
            // list overload, so they reach only this dictionary output.
            docxFields.Add(new AssessmentKey("CheckConstraintInTables", "0"), "@PCACheck");
            docxFields.Add(new AssessmentKey("PrimaryKeyConstraintInTables", "0"), "@PCAPrKey");
            docxFields.Add(new AssessmentKey("ForeignKeyConstraintInTables", "0"), "@PCAFoKey");
            docxFields.Add(new AssessmentKey("UniqueConstraintInTables", "0"), "@PCAUniIn");


            // Column data-type counts. Tokens in this stretch use @PCA plus five characters, but
            // later tokens in the same family vary in length, such as @PCAScalarFuncLOC and
            // @PCANegativeScale. The dictionary only stores these strings, so no length rule is
            // enforced on them.
            docxFields.Add(new AssessmentKey("ANYTYPETypesInTables", "0"), "@PCAAnyTy");
            docxFields.Add(new AssessmentKey("ANYDATATypesInTables", "0"), "@PCAAnyDa");
            docxFields.Add(new AssessmentKey("ANYDATASETTypesInTables", "0"), "@PCAAnyDs");
            docxFields.Add(new AssessmentKey("XMLTYPETypesInTables", "0"), "@PCAXmlTy");
            docxFields.Add(new AssessmentKey("BLOBTypesInTables", "0"), "@PCABlobT");
            docxFields.Add(new AssessmentKey("CLOBorNCLOBTypesInTables", "0"), "@PCACNCLo");
            docxFields.Add(new AssessmentKey("DATETypesInTables", "0"), "@PCADateT");
            docxFields.Add(new AssessmentKey("INTERVALTypesInTables", "0"), "@PCAInter");
            // ScalarFunctionLoc sits among the table column-type entries, but unlike its
            // neighbours it is also registered by the list overload. Its spelling uses "Loc",
            // while TableValuedFunctionsLOC further down uses "LOC"; a lookup by name has to match
            // each exactly.
            docxFields.Add(new AssessmentKey("ScalarFunctionLoc", "0"), "@PCAScalarFuncLOC");
            // Four NUMBER-related counts. @PCANegativeScale is written out at full length while
            // its neighbours @PCAMaxPr and @PCAMaxSc are abbreviated. Anything that searches for
            // these tokens has to use the exact string, since no pattern ties the key name to the
            // token.
            docxFields.Add(new AssessmentKey("NUMBERTypesWithoutPrecisionInTables", "0"), "@PCANumWP");
            docxFields.Add(new AssessmentKey("NUMBERMaxPrecisionInTables", "0"), "@PCAMaxPr");
            docxFields.Add(new AssessmentKey("NUMBERMaxScaleInTables", "0"), "@PCAMaxSc");
            docxFields.Add(new AssessmentKey("NUMBERNegativeScaleInTables", "0"), "@PCANegativeScale");
            // Partitioning, row-id, spatial, user-defined-type, uppercase and identity counts for
            // tables. All pass "0" and none appears in the list overload.
            docxFields.Add(new AssessmentKey("PartitionByInTables", "0"), "@PCAParBy");
            docxFields.Add(new AssessmentKey("ROWIDTypesInTables", "0"), "@PCARowId");
            docxFields.Add(new AssessmentKey("GEOSPATIALTypesInTables", "0"), "@PCASpati");
            docxFields.Add(new AssessmentKey("USERDEFINEDTypesInTables", "0"), "@PCAUserD");
            docxFields.Add(new AssessmentKey("UppercaseInTables", "0"), "@PCAUpTab");
            docxFields.Add(new AssessmentKey("IdentityColumnsInTables", "0"), "@PCAIdCol");
            // Counts of specific functions used in views. Each maps to a distinct token; only the
            // keys, not the token values, are checked for repeats by Add.
            docxFields.Add(new AssessmentKey("ExtractValueFunctionInViews", "0"), "@PCAExtra");
            docxFields.Add(new AssessmentKey("JSONFunctionInViews", "0"), "@PCAJsonF");
            docxFields.Add(new AssessmentKey("KeepFunctionInViews", "0"), "@PCAKeepF");
            docxFields.Add(new AssessmentKey("NLSSortFunctionInViews", "0"), "@PCANLSSo");
            docxFields.Add(new AssessmentKey("OraHashFunctionInViews", "0"), "@PCAOraHa");
            docxFields.Add(new AssessmentKey("RowIdFunctionInViews", "0"), "@PCAFunRI");
            docxFields.Add(new AssessmentKey("RowNumFunctionInViews", "0"), "@PCAFunRN");
            docxFields.Add(new AssessmentKey("XMLFunctionInViews", "0"), "@PCAXmlFu");
            // Procedure-level counts, followed by type counts. Like the column-type block above,
            // these keys exist only in this dictionary output.
            docxFields.Add(new AssessmentKey("PragmaAutonomousTransactionInProcedures", "0"), "@PCAPraAT");
            docxFields.Add(new AssessmentKey("RowIdInProcedures", "0"), "@PCARidPr");
            docxFields.Add(new AssessmentKey("SQLCODEInProcedures", "0"), "@PCASCoPr");
            docxFields.Add(new AssessmentKey("TypeAliasCount", "0"), "@PCATypAl");
            docxFields.Add(new AssessmentKey("TypeObjectCount", "0"), "@PCATypOb");
            docxFields.Add(new AssessmentKey("TypeArrayCount", "0"), "@PCATypAr");
            docxFields.Add(new AssessmentKey("TypeReferencesFound", "0"), "@PCATyRFo");
            docxFields.Add(new AssessmentKey("TypeReferencesNotFound", "0"), "@PCATyRNF");
            // Type-body counts followed by embedded type counts; tokens use @PCA plus five
            // characters.
            docxFields.Add(new AssessmentKey("TypesWithoutBody", "0"), "@PCATypWB");
            docxFields.Add(new AssessmentKey("ObjectTypeBodies", "0"), "@PCAObTyp");
            docxFields.Add(new AssessmentKey("SubtypeTypeBodies", "0"), "@PCASuTyp");
            docxFields.Add(new AssessmentKey("ArrayTypeBodies", "0"), "@PCAArTyp");
            docxFields.Add(new AssessmentKey("NestedTypeBodies", "0"), "@PCANeTyp");
            docxFields.Add(new AssessmentKey("EmbeddedRecordTypes", "0"), "@PCAEmbRe");
            docxFields.Add(new AssessmentKey("EmbeddedAssociativeArrayTypes", "0"), "@PCAEmbAA");
            docxFields.Add(new AssessmentKey("EmbeddedVarrayTypes", "0"), "@PCAEmbVa");
            docxFields.Add(new AssessmentKey("EmbeddedNestedTableTypes", "0"), "@PCAEmbNT");
            docxFields.Add(new AssessmentKey("EmbeddedCursorTypes", "0"), "@PCAEmbCT");
            // The three FunctionsTransformedTo entries here cover SQL functions, procedures and
            // JavaScript functions. The list overload also registers
            // FunctionsTransformedToSnowScript, which has no token in this dictionary. These
            // three, and the next three function keys, are shared with the list output.
            docxFields.Add(new AssessmentKey("FunctionsTransformedToSQLFunctions", "0"), "@PCAFunSF");
            docxFields.Add(new AssessmentKey("FunctionsTransformedToProcedures", "0"), "@PCAFunTP");
            docxFields.Add(new AssessmentKey("FunctionsTransformedToJavascriptFunctions", "0"), "@PCAFunJF");
            docxFields.Add(new AssessmentKey("FunctionsOutsidePackages", "0"), "@PCAFunOP");
            docxFields.Add(new AssessmentKey("FunctionCallsInsideQueries", "0"), "@PCAFunIQ");
            docxFields.Add(new AssessmentKey("FunctionCallsOutsideQueries", "0"), "@PCAFunOQ");
            // Default-value counts for tables, then identifier and view counts. Among these, only
            // SqlLanguageFunctions also appears in the list overload.
            docxFields.Add(new AssessmentKey("BinaryDefaultInTables", "0"), "@PCABiDef");
            docxFields.Add(new AssessmentKey("TimeDefaultInTables", "0"), "@PCATiDef");
            docxFields.Add(new AssessmentKey("FloatDefaultInTables", "0"), "@PCAFlDef");
            docxFields.Add(new AssessmentKey("IdentifierRequiresDoubleQuotesInTables", "0"), "@PCAIdeDQ");
            docxFields.Add(new AssessmentKey("RowNumFunctionInProcedures", "0"), "@PCAFrnPr");
            docxFields.Add(new AssessmentKey("SysContextSessionIdInTables", "0"), "@PCAScsTb");
            docxFields.Add(new AssessmentKey("CustomTypeInViews", "0"), "@PCACstVw");
            docxFields.Add(new AssessmentKey("OlapFunctionInViews", "0"), "@PCAOlpFv");
            docxFields.Add(new AssessmentKey("SqlLanguageFunctions", "0"), "@PCAFunSQ");
            docxFields.Add(new AssessmentKey("ColumnsWithInvalidIdentifiers", "0"), "@PCAInIde");

            // StatefulPackages, BuiltInPackagesInsideProcedures, DbmsSqlPackageInProcedures and
            // Schemas are registered only here; the list overload has none of the four.
            docxFields.Add(new AssessmentKey("StatefulPackages", "0"), "@PCAStaPa");
            docxFields.Add(new AssessmentKey("BuiltInPackagesInsideProcedures", "0"), "@PCAProBI");
            docxFields.Add(new AssessmentKey("DbmsSqlPackageInProcedures", "0"), "@PCADbmPr");
            docxFields.Add(new AssessmentKey("Schemas", "0"), "@PCASchem");


      // Each SQL*Plus command gets two tokens, numbered the other way round from the object
      // groups: 02 is TotalOccurrences and 01 is the ConversionRate-built key. For example, the
      // "Accept" stem gives @SQLPAcc02 and @SQLPAcc01. The occurrence keys pass "0", while the
      // ConversionRate keys use the one-argument constructor. The list overload has no
      // ConversionRate-built names for these commands; it carries CharacterConversionRate and
      // LoCConversionRate names instead.
      docxFields.Add(new AssessmentKey("SqlPlusAcceptTotalOccurrences", "0"), "@SQLPAcc02");
      docxFields.Add(new AssessmentKey("SqlPlusAccept" + ConversionRate), "@SQLPAcc01");
      docxFields.Add(new AssessmentKey("SqlPlusAppendTotalOccurrences", "0"), "@SQLPApp02");
      docxFields.Add(new AssessmentKey("SqlPlusAppend" + ConversionRate), "@SQLPApp01");
      docxFields.Add(new AssessmentKey("SqlPlusArchiveLogTotalOccurrences", "0"), "@SQLPArc02");
      docxFields.Add(new AssessmentKey("SqlPlusArchiveLog" + ConversionRate), "@SQLPArc01");
      docxFields.Add(new AssessmentKey("SqlPlusAttributeTotalOccurrences", "0"), "@SQLPAtr02");
      docxFields.Add(new AssessmentKey("SqlPlusAttribute" + ConversionRate), "@SQLPAtr01");
      docxFields.Add(new AssessmentKey("SqlPlusBtitleTotalOccurrences", "0"), "@SQLPBti02");
      docxFields.Add(new AssessmentKey("SqlPlusBtitle" + ConversionRate), "@SQLPBti01");
      docxFields.Add(new AssessmentKey("SqlPlusBreakTotalOccurrences", "0"), "@SQLPBre02");
      docxFields.Add(new AssessmentKey("SqlPlusBreak" + ConversionRate), "@SQLPBre01");
      docxFields.Add(new AssessmentKey("SqlPlusChangeTotalOccurrences", "0"), "@SQLPCha02");
      docxFields.Add(new AssessmentKey("SqlPlusChange" + ConversionRate), "@SQLPCha01");
      docxFields.Add(new AssessmentKey("SqlPlusClearTotalOccurrences", "0"), "@SQLPCle02");
      docxFields.Add(new AssessmentKey("SqlPlusClear" + ConversionRate), "@SQLPCle01");
      // Column is added before Compute here, while the list overload lists Compute first. The
      // dictionary ignores insertion order for lookup, but positions in the list output differ
      // between the two.
      docxFields.Add(new AssessmentKey("SqlPlusColumnTotalOccurrences", "0"), "@SQLPCol02");
      docxFields.Add(new AssessmentKey("SqlPlusColumn" + ConversionRate), "@SQLPCol01");
      docxFields.Add(new AssessmentKey("SqlPlusComputeTotalOccurrences", "0"), "@SQLPCom02");
      docxFields.Add(new AssessmentKey("SqlPlusCompute" + ConversionRate), "@SQLPCom01");
      docxFields.Add(new AssessmentKey("SqlPlusDefineTotalOccurrences", "0"), "@SQLPDef02");
      docxFields.Add(new AssessmentKey("SqlPlusDefine" + ConversionRate), "@SQLPDef01");
      // Host, Prompt, Remark, Set, Show, Spool and Start follow the same two-token pattern. The
      // three-letter part of each token comes from the command name, as in @SQLPHos01.
      docxFields.Add(new AssessmentKey("SqlPlusHostTotalOccurrences", "0"), "@SQLPHos02");
      docxFields.Add(new AssessmentKey("SqlPlusHost" + ConversionRate), "@SQLPHos01");
      docxFields.Add(new AssessmentKey("SqlPlusPromptTotalOccurrences", "0"), "@SQLPPro02");
      docxFields.Add(new AssessmentKey("SqlPlusPrompt" + ConversionRate), "@SQLPPro01");
      docxFields.Add(new AssessmentKey("SqlPlusRemarkTotalOccurrences", "0"), "@SQLPRem02");
      docxFields.Add(new AssessmentKey("SqlPlusRemark" + ConversionRate), "@SQLPRem01");
      docxFields.Add(new AssessmentKey("SqlPlusSetTotalOccurrences", "0"), "@SQLPSet02");
      docxFields.Add(new AssessmentKey("SqlPlusSet" + ConversionRate), "@SQLPSet01");
      docxFields.Add(new AssessmentKey("SqlPlusShowTotalOccurrences", "0"), "@SQLPSho02");
      docxFields.Add(new AssessmentKey("SqlPlusShow" + ConversionRate), "@SQLPSho01");
      docxFields.Add(new AssessmentKey("SqlPlusSpoolTotalOccurrences", "0"), "@SQLPSpo02");
      docxFields.Add(new AssessmentKey("SqlPlusSpool" + ConversionRate), "@SQLPSpo01");
      docxFields.Add(new AssessmentKey("SqlPlusStartTotalOccurrences", "0"), "@SQLPSta02");
      docxFields.Add(new AssessmentKey("SqlPlusStart" + ConversionRate), "@SQLPSta01");

      // WheneverError completes the per-command pairs with the same 02 occurrences and 01 rate
      // numbering.
      docxFields.Add(new AssessmentKey("SqlPlusWheneverErrorTotalOccurrences", "0"), "@SQLPWhe02");
      docxFields.Add(new AssessmentKey("SqlPlusWheneverError" + ConversionRate), "@SQLPWhe01");

      // Two SQL*Plus aggregate counts with tokens that have no numeric suffix. Both names, with
      // "0", also appear in the list overload.
      docxFields.Add(new AssessmentKey("SqlPlusTotalCommandsCount", "0"), "@SQLPToC");
      docxFields.Add(new AssessmentKey("SqlPlusTotalUniqueCommandsCount", "0"), "@SQLPUnC");

            // Eight function counts split by multi or single statement, UDF or UDTF, and package
            // or not. The key spelling changes case between "Multistatement" and "MultiStatement",
            // so a lookup has to use each name exactly as written here. All eight also appear in
            // the list overload, in a different order.
            docxFields.Add(new AssessmentKey("MultistatementFunctionCount", "0"), "@PCAMultiStatUDFCount");
            docxFields.Add(new AssessmentKey("MultiStatementUDTFCount", "0"), "@PCAMultiStatUDTFCount");
            docxFields.Add(new AssessmentKey("SingleStatementFunctionCount", "0"), "@PCASingleStatUDFCount");
            docxFields.Add(new AssessmentKey("SingleStatementUDTFCount", "0"), "@PCASingleStatUDTFCount");
            docxFields.Add(new AssessmentKey("MultistatementPackageFunctionCount", "0"), "@PCAMultiStatPkgUDFCount");
            docxFields.Add(new AssessmentKey("MultiStatementPackageUDTFCount", "0"), "@PCAMultiStatPkgUDTFCount");
            docxFields.Add(new AssessmentKey("SingleStatementPackageFunctionCount", "0"), "@PCASingleStatPkgUDFCount");
            docxFields.Add(new AssessmentKey("SingleStatementPackageUDTFCount", "0"), "@PCASingleStatPkgUDTFCount");
            // TableValuedFunctionsLOC uses an upper-case "LOC", unlike ScalarFunctionLoc, and is
            // shared with the list overload.
            docxFields.Add(new AssessmentKey("TableValuedFunctionsLOC", "0"), "@PCATvFuncLOC");
            // From here most cursor metrics come in threes: a total, a ProceduresWith count and a
            // FunctionsWith count. Their tokens are @PCA, @PCAPr and @PCAFu plus a shared stem;
            // CursorFoundUsage, for example, gives @PCACurFnd, @PCAPrCurFnd and @PCAFuCurFnd.
            // PackageCursors stands alone without the procedure and function pair.
            docxFields.Add(new AssessmentKey("PackageCursors", "0"), "@PCAPkgCur");
            docxFields.Add(new AssessmentKey("ParametrizedCursors", "0"), "@PCAParCur");
            docxFields.Add(new AssessmentKey("ProceduresWithParametrizedCursors", "0"), "@PCAPrParCur");
            docxFields.Add(new AssessmentKey("FunctionsWithParametrizedCursors", "0"), "@PCAFuParCur");
            docxFields.Add(new AssessmentKey("CursorFoundUsage", "0"), "@PCACurFnd");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorFoundUsage", "0"), "@PCAPrCurFnd");
            docxFields.Add(new AssessmentKey("FunctionsWithCursorFoundUsage", "0"), "@PCAFuCurFnd");
            // The NotFound triple is added before IsOpen here, while the list overload has IsOpen
            // first. This changes only list position, not dictionary lookup.
            docxFields.Add(new AssessmentKey("CursorNotFoundUsage", "0"), "@PCACurNotFnd");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorNotFoundUsage", "0"), "@PCAPrCurNotFnd");
            docxFields.Add(new AssessmentKey("FunctionsWithCursorNotFoundUsage", "0"), "@PCAFuCurNotFnd");
            docxFields.Add(new AssessmentKey("CursorIsOpenUsage", "0"), "@PCACurIsOpen");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorIsOpenUsage", "0"), "@PCAPrCurIsOpen");
            docxFields.Add(new AssessmentKey("FunctionsWithCursorIsOpenUsage", "0"), "@PCAFuCurIsOpen");
            docxFields.Add(new AssessmentKey("CursorRowCountUsage", "0"), "@PCACurRowCnt");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorRowCountUsage", "0"), "@PCAPrCurRowCnt");
            docxFields.Add(new AssessmentKey("FunctionsWithCursorRowCountUsage", "0"), "@PCAFuCurRowCnt");
            docxFields.Add(new AssessmentKey("CursorForLoop", "0"), "@PCACurFLoop");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorForLoop", "0"), "@PCAPrCurFLoop");
            docxFields.Add(new AssessmentKey("FunctionsWithCursorForLoop", "0"), "@PCAFuCurFLoop");
            docxFields.Add(new AssessmentKey("RefCursor", "0"), "@PCACurRef");
            docxFields.Add(new AssessmentKey("ProceduresWithRefCursor", "0"), "@PCAPrCurRef");
            docxFields.Add(new AssessmentKey("FunctionsWithRefCursor", "0"), "@PCAFuCurRef");
            docxFields.Add(new AssessmentKey("BuiltInCursor", "0"), "@PCABltCur");
            docxFields.Add(new AssessmentKey("ProceduresWithBuiltInCursor", "0"), "@PCAPrBltCur");
            docxFields.Add(new AssessmentKey("FunctionsWithBuiltInCursor", "0"), "@PCAFuBltCur");
            // FetchBulk tokens abbreviate to "BlkFtch" and follow the @PCA, @PCAPr, @PCAFu triple
            // pattern. All three names are also in the list overload.
            docxFields.Add(new AssessmentKey("FetchBulk", "0"), "@PCABlkFtch");
            docxFields.Add(new AssessmentKey("ProceduresWithFetchBulk", "0"), "@PCAPrBlkFtch");
            docxFields.Add(new AssessmentKey("FunctionsWithFetchBulk", "0"), "@PCAFuBlkFtch");
            // These four do not use the stem pattern. Their tokens are @PCAS91, @PCAS93, @PCAS95
            // and @PCAS92, added in that order, so the number does not follow insertion order.
            // None of the four unsupported-fetch-clause keys is in the list overload.
            docxFields.Add(new AssessmentKey("UnsupportedFetchClause", "0"), "@PCAS91");
            docxFields.Add(new AssessmentKey("ProceduresWithUnsupportedFetchClause", "0"), "@PCAS93");
            docxFields.Add(new AssessmentKey("FunctionsWithUnsupportedFetchClause", "0"), "@PCAS95");
            docxFields.Add(new AssessmentKey("ViewsWithUnsupportedFetchClause", "0"), "@PCAS92");
            // @PCATT01 and @PCATT02 hold the two temporary-table counts, and 21 and 22 hold their
            // ConversionRate-named keys. The list overload has the two count names but neither of
            // the ConversionRate names.
            docxFields.Add(new AssessmentKey("PrivateTemporaryTables", "0"), "@PCATT01");
            docxFields.Add(new AssessmentKey("GlobalTemporaryTables", "0"), "@PCATT02");
            docxFields.Add(new AssessmentKey("PrivateTemporaryTablesConversionRate", "0"), "@PCATT21");
            docxFields.Add(new AssessmentKey("GlobalTemporaryTablesConversionRate", "0"), "@PCATT22");
            // Dynamic OPEN FOR triple with the usual total, procedure and function split; all
            // three are shared with the list overload.
            docxFields.Add(new AssessmentKey("DynamicOpenForStatements", "0"), "@PCADyOpFor");
            docxFields.Add(new AssessmentKey("ProceduresWithDynamicOpenForStatements", "0"), "@PCAPrDyOpFor");
            docxFields.Add(new AssessmentKey("FunctionsWithDynamicOpenForStatements", "0"), "@PCAFuDyOpFor");
            docxFields.Add(new AssessmentKey("ViewsWithSelectAsteriskOnly", "0"), "@PCAVSEC07");
            // Three collation tokens numbered 01, 11 and 21. The list overload includes the first
            // two names but not the OccurrenceRate one.
            docxFields.Add(new AssessmentKey("CaseInsensitiveCollationColumns", "0"), "@PCATUCE01");
            docxFields.Add(new AssessmentKey("TablesWithCaseInsensitiveCollationColumns", "0"), "@PCATUCE11");
            docxFields.Add(new AssessmentKey("TablesWithCaseInsensitiveCollationColumnsOccurrenceRate", "0"), "@PCATUCE21");
            // Nested routines come in pairs per routine kind rather than the cursor triples. The
            // NestedRoutinesIn key is added before the WithNestedRoutines key, while the list
            // overload adds the With key first. The tokens spell Func and Proc in full.
            docxFields.Add(new AssessmentKey("NestedRoutinesInFunctions", "0"), "@PCANestedRoutinesFunc");
            docxFields.Add(new AssessmentKey("FunctionsWithNestedRoutines", "0"), "@PCAFuncWithNestedRoutines");
            docxFields.Add(new AssessmentKey("NestedRoutinesInProcedures", "0"), "@PCANestedRoutinesProc");
            docxFields.Add(new AssessmentKey("ProceduresWithNestedRoutines", "0"), "@PCAProcWithNestedRoutines");
            // CursorInsideQuery triple; its tokens use "Proc" and "Func" rather than the "Pr" and
            // "Fu" used by the earlier cursor triples.
            docxFields.Add(new AssessmentKey("CursorInsideQuery", "0"), "@PCACurQuery");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorInsideQuery", "0"), "@PCAProcCurQuery");
            docxFields.Add(new AssessmentKey("FunctionsWithCursorInsideQuery", "0"), "@PCAFuncCurQuery");

            
            // Settings keys with CS-numbered tokens. The numbers run 01 to 04, then 19 for
            // EnableRowIdConversion, then 05 onward, so the token number does not follow insertion
            // order. The list overload registers the same names, from TransformSynonyms through
            // JavaScriptAsTargetLanguage, in the same order.
            docxFields.Add(new AssessmentKey("TransformSynonyms", "0"), "@CS01");
            docxFields.Add(new AssessmentKey("TransformPackagesAsSchemas", "0"), "@CS02");
            docxFields.Add(new AssessmentKey("TransformDateAsTimestamp", "0"), "@CS03");
            docxFields.Add(new AssessmentKey("TransformOuterJoinsToAnsi", "0"), "@CS04");
            docxFields.Add(new AssessmentKey("EnableRowIdConversion", "0"), "@CS19");
            docxFields.Add(new AssessmentKey("CommentObjectsWithMissingDependencies", "0"), "@CS05");
            docxFields.Add(new AssessmentKey("DisableEwiCommentsGeneration", "0"), "@CS06");
            // Name-like settings such as the encoding and the custom database and schema names
            // also pass "0" as the second argument, the same as the flag-like settings around
            // them.
            docxFields.Add(new AssessmentKey("EncodingOfTheInputFiles", "0"), "@CS07");
            docxFields.Add(new AssessmentKey("CustomDatabaseName", "0"), "@CS08");
            docxFields.Add(new AssessmentKey("CustomSchemaName", "0"), "@CS09");
            docxFields.Add(new AssessmentKey("UseNoneSchema", "0"), "@CS10");
            docxFields.Add(new AssessmentKey("UseExistingNameQualification", "0"), "@CS11");
            docxFields.Add(new AssessmentKey("PrepareMyCodeForConversion", "0"), "@CS12");
            docxFields.Add(new AssessmentKey("UseLinesOfCodeConversionRate", "0"), "@CS13");
            docxFields.Add(new AssessmentKey("UseCharactersConversionRate", "0"), "@CS14");
            docxFields.Add(new AssessmentKey("SnowflakeScriptingAsTargetLanguage", "0"), "@CS15");
            docxFields.Add(new AssessmentKey("JavaScriptAsTargetLanguage", "0"), "@CS16");
            // TargetLagValue and WarehouseName are the only keys in this method whose second
            // argument is not "0"; here they pass "1 day" and "UPDATE_DUMMY_WAREHOUSE". The list
            // overload registers both names with "0", so the two outputs build the same names with
            // different second arguments.
            docxFields.Add(new AssessmentKey("TargetLagValue", "1 day"), "@CS17");
            docxFields.Add(new AssessmentKey("WarehouseName", "UPDATE_DUMMY_WAREHOUSE"), "@CS18");
            // Trigger keys return to the one-argument constructor, while the list overload passes
            // "0" for each of them. The suffixes are 01 object rate, 02 LoC rate, 03 lines of
            // code, 04 occurrences, 05 parsing errors and 06 conversion errors. The 04 key is
            // added before 03.
            docxFields.Add(new AssessmentKey("SqlTriggerObjectConversionRate"), "@Tri01");
            // This rate key is the literal name "SqlTriggerLoCConversionRate", not a stem joined
            // with the inherited ConversionRate. Unlike the object groups' 02 keys, it keeps the
            // same name whatever value that member holds.
            docxFields.Add(new AssessmentKey("SqlTriggerLoCConversionRate"), "@Tri02");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalOccurrences"), "@Tri04");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalLinesOfCode"), "@Tri03");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalParsingErrors"), "@Tri05");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalConversionErrors"), "@Tri06");
            // The TRISEC tokens cover the same six measures as the trigger group above, but number
            // them differently: 03 is TotalOccurrences and 04 is TotalLinesOfCode. Code that reads
            // these tokens by number has to follow each group's own order.
            docxFields.Add(new AssessmentKey("TriggerObjectConversionRate"), "@TRISEC01");
            docxFields.Add(new AssessmentKey("TriggerLoCConversionRate"), "@TRISEC02");
            docxFields.Add(new AssessmentKey("TriggerTotalOccurrences"), "@TRISEC03");
            docxFields.Add(new AssessmentKey("TriggerTotalLinesOfCode"), "@TRISEC04");
            docxFields.Add(new AssessmentKey("TriggerTotalParsingErrors"), "@TRISEC05");
            docxFields.Add(new AssessmentKey("TriggerTotalConversionErrors"), "@TRISEC06");

            // Linked-database pair with tokens in yet another naming style. Both names appear in
            // the list overload with "0".
            docxFields.Add(new AssessmentKey("ReferencedLinkedDatabases", "0"), "@TRefLiDa01");
            docxFields.Add(new AssessmentKey("ObjectsReferencedViaLinkedDatabases", "0"), "@UDaLiObj01");

            // Wrapped-object counts come in count and LinesOfCode pairs numbered 01 and 02 per
            // object kind, as in @USWrFun01 and @USWrFun02. These names, through
            // FunctionsAndProceduresWithUnsupportedLanguages, appear in the list overload in the
            // same order.
            docxFields.Add(new AssessmentKey("WrappedFunctions", "0"), "@USWrFun01");
            docxFields.Add(new AssessmentKey("WrappedFunctionLinesOfCode", "0"), "@USWrFun02");
            docxFields.Add(new AssessmentKey("WrappedProcedures", "0"), "@USWrProc01");
            docxFields.Add(new AssessmentKey("WrappedProcedureLinesOfCode", "0"), "@USWrProc02");
            docxFields.Add(new AssessmentKey("WrappedPackages", "0"), "@USWrPack01");
            docxFields.Add(new AssessmentKey("WrappedPackageLinesOfCode", "0"), "@USWrPack02");
            docxFields.Add(new AssessmentKey("WrappedPackageBodies", "0"), "@USWrPackBo01");
            docxFields.Add(new AssessmentKey("WrappedPackageBodyLinesOfCode", "0"), "@USWrPackBo02");
            docxFields.Add(new AssessmentKey("WrappedTypes", "0"), "@USWrTyp01");
            docxFields.Add(new AssessmentKey("WrappedTypeLinesOfCode", "0"), "@USWrTyp02");
            docxFields.Add(new AssessmentKey("WrappedTypeBodies", "0"), "@USWrTypBo01");
            docxFields.Add(new AssessmentKey("WrappedTypeBodyLinesOfCode", "0"), "@USWrTypBo02");
            // WrappedObjects and FunctionsAndProceduresWithUnsupportedLanguages use @OCS18 and
            // @OCS19, a token family separate from the USWr tokens around them.
            docxFields.Add(new AssessmentKey("WrappedObjects", "0"), "@OCS18");
            // DatabaseLinks and DatabaseLinkLinesOfCode take @USDLD01 and @USDLD02. They are
            // separate keys from the SqlDbLink group registered at the top.
            docxFields.Add(new AssessmentKey("DatabaseLinks", "0"), "@USDLD01");
            docxFields.Add(new AssessmentKey("DatabaseLinkLinesOfCode", "0"), "@USDLD02");
            docxFields.Add(new AssessmentKey("FunctionsAndProceduresWithUnsupportedLanguages", "0"), "@OCS19");
        }

        /// <summary>
        /// Appends the key list in one AddRange call, so the keys land after any entries already in
        /// the list, in exactly the array's order. A List accepts repeats, so unlike the dictionary
        /// overload a name listed twice raises no error and would simply appear twice. Every entry
        /// passes "0" as its second argument, including WarehouseName and TargetLagValue.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // The array opens with ten-key groups per object kind: ObjectConversionRate,
            // CharacterConversionRate, LoCConversionRate, FullyConvertedOccurrences,
            // TotalOccurrences, TotalParsingErrors, TotalConversionErrors, TotalWarnings,
            // TotalCharacters and TotalLinesOfCode. These appear first with the Sql prefix, then
            // without it. The Overall procedure and function groups drop CharacterConversionRate
            // and add TotalOtherEWIs. The ForAll pattern counts, nested-cursor counts,
            // error-logging counts and hybrid-table counts near the end have no token in the
            // dictionary overload.
            csvFields.AddRange(new[] {
                new AssessmentKey("SqlSynonymObjectConversionRate", "0"),
                new AssessmentKey("SqlSynonymCharacterConversionRate", "0"),
                new AssessmentKey("SqlSynonymLoCConversionRate", "0"),
                new AssessmentKey("SqlSynonymFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlSynonymTotalOccurrences", "0"),
                new AssessmentKey("SqlSynonymTotalParsingErrors", "0"),
                new AssessmentKey("SqlSynonymTotalConversionErrors", "0"),
                new AssessmentKey("SqlSynonymTotalWarnings", "0"),
                new AssessmentKey("SqlSynonymTotalCharacters", "0"),
                new AssessmentKey("SqlSynonymTotalLinesOfCode", "0"),

                new AssessmentKey("SqlSequenceObjectConversionRate", "0"),
                new AssessmentKey("SqlSequenceCharacterConversionRate", "0"),
                new AssessmentKey("SqlSequenceLoCConversionRate", "0"),
                new AssessmentKey("SqlSequenceFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlSequenceTotalOccurrences", "0"),
                new AssessmentKey("SqlSequenceTotalParsingErrors", "0"),
                new AssessmentKey("SqlSequenceTotalConversionErrors", "0"),
                new AssessmentKey("SqlSequenceTotalWarnings", "0"),
                new AssessmentKey("SqlSequenceTotalCharacters", "0"),
                new AssessmentKey("SqlSequenceTotalLinesOfCode", "0"),

                new AssessmentKey("SqlPackageObjectConversionRate", "0"),
                new AssessmentKey("SqlPackageCharacterConversionRate", "0"),
                new AssessmentKey("SqlPackageLoCConversionRate", "0"),
                new AssessmentKey("SqlPackageFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlPackageTotalOccurrences", "0"),
                new AssessmentKey("SqlPackageTotalParsingErrors", "0"),
                new AssessmentKey("SqlPackageTotalConversionErrors", "0"),
                new AssessmentKey("SqlPackageTotalWarnings", "0"),
                new AssessmentKey("SqlPackageTotalCharacters", "0"),
                new AssessmentKey("SqlPackageTotalLinesOfCode", "0"),

                new AssessmentKey("SqlPBodyObjectConversionRate", "0"),
                new AssessmentKey("SqlPBodyCharacterConversionRate", "0"),
                new AssessmentKey("SqlPBodyLoCConversionRate", "0"),
                new AssessmentKey("SqlPBodyFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlPBodyTotalOccurrences", "0"),
                new AssessmentKey("SqlPBodyTotalParsingErrors", "0"),
                new AssessmentKey("SqlPBodyTotalConversionErrors", "0"),
                new AssessmentKey("SqlPBodyTotalWarnings", "0"),
                new AssessmentKey("SqlPBodyTotalCharacters", "0"),
                new AssessmentKey("SqlPBodyTotalLinesOfCode", "0"),

                new AssessmentKey("SqlDbLinkObjectConversionRate", "0"),
                new AssessmentKey("SqlDbLinkCharacterConversionRate", "0"),
                new AssessmentKey("SqlDbLinkLoCConversionRate", "0"),
                new AssessmentKey("SqlDbLinkFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlDbLinkTotalOccurrences", "0"),
                new AssessmentKey("SqlDbLinkTotalParsingErrors", "0"),
                new AssessmentKey("SqlDbLinkTotalConversionErrors", "0"),
                new AssessmentKey("SqlDbLinkTotalWarnings", "0"),
                new AssessmentKey("SqlDbLinkTotalCharacters", "0"),
                new AssessmentKey("SqlDbLinkTotalLinesOfCode", "0"),

                new AssessmentKey("SqlIndexObjectConversionRate", "0"),
                new AssessmentKey("SqlIndexCharacterConversionRate", "0"),
                new AssessmentKey("SqlIndexLoCConversionRate", "0"),
                new AssessmentKey("SqlIndexFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlIndexTotalOccurrences", "0"),
                new AssessmentKey("SqlIndexTotalParsingErrors", "0"),
                new AssessmentKey("SqlIndexTotalConversionErrors", "0"),
                new AssessmentKey("SqlIndexTotalWarnings", "0"),
                new AssessmentKey("SqlIndexTotalCharacters", "0"),
                new AssessmentKey("SqlIndexTotalLinesOfCode", "0"),

                new AssessmentKey("SqlTypeObjectConversionRate", "0"),
                new AssessmentKey("SqlTypeCharacterConversionRate", "0"),
                new AssessmentKey("SqlTypeLoCConversionRate", "0"),
                new AssessmentKey("SqlTypeFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlTypeTotalOccurrences", "0"),
                new AssessmentKey("SqlTypeTotalParsingErrors", "0"),
                new AssessmentKey("SqlTypeTotalConversionErrors", "0"),
                new AssessmentKey("SqlTypeTotalWarnings", "0"),
                new AssessmentKey("SqlTypeTotalCharacters", "0"),
                new AssessmentKey("SqlTypeTotalLinesOfCode", "0"),

                new AssessmentKey("SynonymObjectConversionRate", "0"),
                new AssessmentKey("SynonymCharacterConversionRate", "0"),
                new AssessmentKey("SynonymLoCConversionRate", "0"),
                new AssessmentKey("SynonymFullyConvertedOccurrences", "0"),
                new AssessmentKey("SynonymTotalOccurrences", "0"),
                new AssessmentKey("SynonymTotalParsingErrors", "0"),
                new AssessmentKey("SynonymTotalConversionErrors", "0"),
                new AssessmentKey("SynonymTotalWarnings", "0"),
                new AssessmentKey("SynonymTotalCharacters", "0"),
                new AssessmentKey("SynonymTotalLinesOfCode", "0"),

                new AssessmentKey("SequenceObjectConversionRate", "0"),
                new AssessmentKey("SequenceCharacterConversionRate", "0"),
                new AssessmentKey("SequenceLoCConversionRate", "0"),
                new AssessmentKey("SequenceFullyConvertedOccurrences", "0"),
                new AssessmentKey("SequenceTotalOccurrences", "0"),
                new AssessmentKey("SequenceTotalParsingErrors", "0"),
                new AssessmentKey("SequenceTotalConversionErrors", "0"),
                new AssessmentKey("SequenceTotalWarnings", "0"),
                new AssessmentKey("SequenceTotalCharacters", "0"),
                new AssessmentKey("SequenceTotalLinesOfCode", "0"),

                new AssessmentKey("PackageObjectConversionRate", "0"),
                new AssessmentKey("PackageCharacterConversionRate", "0"),
                new AssessmentKey("PackageLoCConversionRate", "0"),
                new AssessmentKey("PackageFullyConvertedOccurrences", "0"),
                new AssessmentKey("PackageTotalOccurrences", "0"),
                new AssessmentKey("PackageTotalParsingErrors", "0"),
                new AssessmentKey("PackageTotalConversionErrors", "0"),
                new AssessmentKey("PackageTotalWarnings", "0"),
                new AssessmentKey("PackageTotalCharacters", "0"),
                new AssessmentKey("PackageTotalLinesOfCode", "0"),

                new AssessmentKey("PBodyObjectConversionRate", "0"),
                new AssessmentKey("PBodyCharacterConversionRate", "0"),
                new AssessmentKey("PBodyLoCConversionRate", "0"),
                new AssessmentKey("PBodyFullyConvertedOccurrences", "0"),
                new AssessmentKey("PBodyTotalOccurrences", "0"),
                new AssessmentKey("PBodyTotalParsingErrors", "0"),
                new AssessmentKey("PBodyTotalConversionErrors", "0"),
                new AssessmentKey("PBodyTotalWarnings", "0"),
                new AssessmentKey("PBodyTotalCharacters", "0"),
                new AssessmentKey("PBodyTotalLinesOfCode", "0"),

                new AssessmentKey("DbLinkObjectConversionRate", "0"),
                new AssessmentKey("DbLinkCharacterConversionRate", "0"),
                new AssessmentKey("DbLinkLoCConversionRate", "0"),
                new AssessmentKey("DbLinkFullyConvertedOccurrences", "0"),
                new AssessmentKey("DbLinkTotalOccurrences", "0"),
                new AssessmentKey("DbLinkTotalParsingErrors", "0"),
                new AssessmentKey("DbLinkTotalConversionErrors", "0"),
                new AssessmentKey("DbLinkTotalWarnings", "0"),
                new AssessmentKey("DbLinkTotalCharacters", "0"),
                new AssessmentKey("DbLinkTotalLinesOfCode", "0"),

                new AssessmentKey("IndexObjectConversionRate", "0"),
                new AssessmentKey("IndexCharacterConversionRate", "0"),
                new AssessmentKey("IndexLoCConversionRate", "0"),
                new AssessmentKey("IndexFullyConvertedOccurrences", "0"),
                new AssessmentKey("IndexTotalOccurrences", "0"),
                new AssessmentKey("IndexTotalParsingErrors", "0"),
                new AssessmentKey("IndexTotalConversionErrors", "0"),
                new AssessmentKey("IndexTotalWarnings", "0"),
                new AssessmentKey("IndexTotalCharacters", "0"),
                new AssessmentKey("IndexTotalLinesOfCode", "0"),

                new AssessmentKey("TypeObjectConversionRate", "0"),
                new AssessmentKey("TypeCharacterConversionRate", "0"),
                new AssessmentKey("TypeLoCConversionRate", "0"),
                new AssessmentKey("TypeFullyConvertedOccurrences", "0"),
                new AssessmentKey("TypeTotalOccurrences", "0"),
                new AssessmentKey("TypeTotalParsingErrors", "0"),
                new AssessmentKey("TypeTotalConversionErrors", "0"),
                new AssessmentKey("TypeTotalWarnings", "0"),
                new AssessmentKey("TypeTotalCharacters", "0"),
                new AssessmentKey("TypeTotalLinesOfCode", "0"),

                new AssessmentKey("ProcedureInsidePackageObjectConversionRate", "0"),
                new AssessmentKey("ProcedureInsidePackageCharacterConversionRate", "0"),
                new AssessmentKey("ProcedureInsidePackageLoCConversionRate", "0"),
                new AssessmentKey("ProcedureInsidePackageFullyConvertedOccurrences", "0"),
                new AssessmentKey("ProcedureInsidePackageTotalOccurrences", "0"),
                new AssessmentKey("ProcedureInsidePackageTotalParsingErrors", "0"),
                new AssessmentKey("ProcedureInsidePackageTotalConversionErrors", "0"),
                new AssessmentKey("ProcedureInsidePackageTotalWarnings", "0"),
                new AssessmentKey("ProcedureInsidePackageTotalCharacters", "0"),
                new AssessmentKey("ProcedureInsidePackageTotalLinesOfCode", "0"),

                new AssessmentKey("FunctionInsidePackageObjectConversionRate", "0"),
                new AssessmentKey("FunctionInsidePackageCharacterConversionRate", "0"),
                new AssessmentKey("FunctionInsidePackageLoCConversionRate", "0"),
                new AssessmentKey("FunctionInsidePackageFullyConvertedOccurrences", "0"),
                new AssessmentKey("FunctionInsidePackageTotalOccurrences", "0"),
                new AssessmentKey("FunctionInsidePackageTotalParsingErrors", "0"),
                new AssessmentKey("FunctionInsidePackageTotalConversionErrors", "0"),
                new AssessmentKey("FunctionInsidePackageTotalWarnings", "0"),
                new AssessmentKey("FunctionInsidePackageTotalCharacters", "0"),
                new AssessmentKey("FunctionInsidePackageTotalLinesOfCode", "0"),

                new AssessmentKey("MaterializedViewObjectConversionRate", "0"),
                new AssessmentKey("MaterializedViewCharacterConversionRate", "0"),
                new AssessmentKey("MaterializedViewLoCConversionRate", "0"),
                new AssessmentKey("MaterializedViewFullyConvertedOccurrences", "0"),
                new AssessmentKey("MaterializedViewTotalOccurrences", "0"),
                new AssessmentKey("MaterializedViewTotalParsingErrors", "0"),
                new AssessmentKey("MaterializedViewTotalConversionErrors", "0"),
                new AssessmentKey("MaterializedViewTotalWarnings", "0"),
                new AssessmentKey("MaterializedViewTotalCharacters", "0"),
                new AssessmentKey("MaterializedViewTotalLinesOfCode", "0"),
                new AssessmentKey("MaterializedViewsReferencingMultipleObjects", "0"),

                new AssessmentKey("MultiStatementPackageUDTFCount", "0"),
                new AssessmentKey("MultistatementPackageFunctionCount", "0"),
                new AssessmentKey("MultiStatementUDTFCount", "0"),
                new AssessmentKey("MultistatementFunctionCount", "0"),
                new AssessmentKey("ScalarFunctionLoc", "0"),

                new AssessmentKey("TotalProcedure", "0"),
                new AssessmentKey("TotalFunction", "0"),
                new AssessmentKey("OverallProcedureObjectConversionRate", "0"),
                new AssessmentKey("OverallProcedureLoCConversionRate", "0"),
                new AssessmentKey("OverallProcedureFullyConvertedOccurrences", "0"),
                new AssessmentKey("OverallProcedureTotalOccurrences", "0"),
                new AssessmentKey("OverallProcedureTotalParsingErrors", "0"),
                new AssessmentKey("OverallProcedureTotalConversionErrors", "0"),
                new AssessmentKey("OverallProcedureTotalWarnings", "0"),
                new AssessmentKey("OverallProcedureTotalOtherEWIs", "0"),
                new AssessmentKey("OverallProcedureTotalCharacters", "0"),
                new AssessmentKey("OverallProcedureTotalLinesOfCode", "0"),
                new AssessmentKey("OverallFunctionObjectConversionRate", "0"),
                new AssessmentKey("OverallFunctionLoCConversionRate", "0"),
                new AssessmentKey("OverallFunctionFullyConvertedOccurrences", "0"),
                new AssessmentKey("OverallFunctionTotalOccurrences", "0"),
                new AssessmentKey("OverallFunctionTotalParsingErrors", "0"),
                new AssessmentKey("OverallFunctionTotalConversionErrors", "0"),
                new AssessmentKey("OverallFunctionTotalWarnings", "0"),
                new AssessmentKey("OverallFunctionTotalOtherEWIs", "0"),
                new AssessmentKey("OverallFunctionTotalCharacters", "0"),
                new AssessmentKey("OverallFunctionTotalLinesOfCode", "0"),

                new AssessmentKey("FunctionCallsInsideQueries", "0"),
                new AssessmentKey("FunctionCallsOutsideQueries", "0"),
                new AssessmentKey("FunctionsOutsidePackages", "0"),

                new AssessmentKey("FunctionsTransformedToSQLFunctions", "0"),
                new AssessmentKey("FunctionsTransformedToProcedures", "0"),
                new AssessmentKey("FunctionsTransformedToJavascriptFunctions", "0"),
                new AssessmentKey("FunctionsTransformedToSnowScript", "0"),

                new AssessmentKey("SqlLanguageFunctions", "0"),

                // Snow FOR ALL Patterns
                new AssessmentKey("ProcedureForallWithPatternTransformation", "0"),
                new AssessmentKey("ProcedureForallWithDefaultTransformation", "0"),
                new AssessmentKey("ProcedureForallNotSupported", "0"),

                // SQL*Plus
                new AssessmentKey("SqlPlusAcceptTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusAcceptCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusAcceptLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusAppendTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusAppendCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusAppendLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusArchiveLogTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusArchiveLogCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusArchiveLogLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusAttributeTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusAttributeCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusAttributeLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusBtitleTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusBtitleCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusBtitleLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusBreakTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusBreakCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusBreakLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusChangeTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusChangeCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusChangeLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusClearTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusClearCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusClearLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusComputeTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusComputeCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusComputeLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusColumnTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusColumnCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusColumnLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusDefineTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusDefineCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusDefineLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusHostTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusHostCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusHostLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusPromptTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusPromptCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusPromptLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusRemarkTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusRemarkCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusRemarkLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusSetTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusSetCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusSetLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusShowTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusShowCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusShowLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusSpoolTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusSpoolCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusSpoolLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusStartTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusStartCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusStartLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusWheneverErrorTotalOccurrences", "0"),
                new AssessmentKey("SqlPlusWheneverErrorCharacterConversionRate", "0"),
                new AssessmentKey("SqlPlusWheneverErrorLoCConversionRate", "0"),

                new AssessmentKey("SqlPlusTotalCommandsCount", "0"),
                new AssessmentKey("SqlPlusTotalUniqueCommandsCount", "0"),


                new AssessmentKey("SingleStatementPackageFunctionCount", "0"),
                new AssessmentKey("SingleStatementPackageUDTFCount", "0"),

                new AssessmentKey("SingleStatementFunctionCount", "0"),
                new AssessmentKey("SingleStatementUDTFCount", "0"),

                new AssessmentKey("TableValuedFunctionsLOC", "0"),



                new AssessmentKey("PackageCursors", "0"),
                new AssessmentKey("ParametrizedCursors", "0"),
                new AssessmentKey("ProceduresWithParametrizedCursors", "0"),
                new AssessmentKey("FunctionsWithParametrizedCursors", "0"),
                new AssessmentKey("CursorFoundUsage", "0"),
                new AssessmentKey("ProceduresWithCursorFoundUsage", "0"),
                new AssessmentKey("FunctionsWithCursorFoundUsage", "0"),
                new AssessmentKey("CursorIsOpenUsage", "0"),
                new AssessmentKey("ProceduresWithCursorIsOpenUsage", "0"),
                new AssessmentKey("FunctionsWithCursorIsOpenUsage", "0"),
                new AssessmentKey("CursorNotFoundUsage", "0"),
                new AssessmentKey("ProceduresWithCursorNotFoundUsage", "0"),
                new AssessmentKey("FunctionsWithCursorNotFoundUsage", "0"),
                new AssessmentKey("CursorRowCountUsage", "0"),
                new AssessmentKey("ProceduresWithCursorRowCountUsage", "0"),
                new AssessmentKey("FunctionsWithCursorRowCountUsage", "0"),
                new AssessmentKey("CursorForLoop", "0"),
                new AssessmentKey("ProceduresWithCursorForLoop", "0"),
                new AssessmentKey("FunctionsWithCursorForLoop", "0"),
                new AssessmentKey("RefCursor", "0"),
                new AssessmentKey("ProceduresWithRefCursor", "0"),
                new AssessmentKey("FunctionsWithRefCursor", "0"),
                new AssessmentKey("BuiltInCursor", "0"),
                new AssessmentKey("ProceduresWithBuiltInCursor", "0"),
                new AssessmentKey("FunctionsWithBuiltInCursor", "0"),
                new AssessmentKey("FetchBulk", "0"),
                new AssessmentKey("ProceduresWithFetchBulk", "0"),
                new AssessmentKey("FunctionsWithFetchBulk", "0"),
                new AssessmentKey("PrivateTemporaryTables", "0"),
                new AssessmentKey("GlobalTemporaryTables", "0"),
                new AssessmentKey("DynamicOpenForStatements", "0"),
                new AssessmentKey("ProceduresWithDynamicOpenForStatements", "0"),
                new AssessmentKey("FunctionsWithDynamicOpenForStatements", "0"),
                new AssessmentKey("ViewsWithSelectAsteriskOnly", "0"),
                new AssessmentKey("CaseInsensitiveCollationColumns", "0"),
                new AssessmentKey("TablesWithCaseInsensitiveCollationColumns", "0"),

                new AssessmentKey("ProceduresWithDynamicProcedureCallStatements", "0"),
                new AssessmentKey("FunctionsWithDynamicProcedureCallStatements", "0"),

                new AssessmentKey("FunctionsWithNestedRoutines", "0"),
                new AssessmentKey("NestedRoutinesInFunctions", "0"),
                new AssessmentKey("ProceduresWithNestedRoutines", "0"),
                new AssessmentKey("NestedRoutinesInProcedures", "0"),

                new AssessmentKey("NestedCursors", "0"),
                new AssessmentKey("ProceduresWithNestedCursors", "0"),
                new AssessmentKey("FunctionsWithNestedCursors", "0"),

                new AssessmentKey("CursorInsideQuery", "0"),
                new AssessmentKey("ProceduresWithCursorInsideQuery", "0"),
                new AssessmentKey("FunctionsWithCursorInsideQuery", "0"),

                new AssessmentKey("TransformSynonyms", "0"),
                new AssessmentKey("TransformPackagesAsSchemas", "0"),
                new AssessmentKey("TransformDateAsTimestamp", "0"),
                new AssessmentKey("TransformOuterJoinsToAnsi", "0"),
                new AssessmentKey("EnableRowIdConversion", "0"),
                new AssessmentKey("CommentObjectsWithMissingDependencies", "0"),
                new AssessmentKey("DisableEwiCommentsGeneration", "0"),
                new AssessmentKey("EncodingOfTheInputFiles", "0"),
                new AssessmentKey("CustomDatabaseName", "0"),
                new AssessmentKey("CustomSchemaName", "0"),
                new AssessmentKey("UseNoneSchema", "0"),
                new AssessmentKey("UseExistingNameQualification", "0"),
                new AssessmentKey("PrepareMyCodeForConversion", "0"),
                new AssessmentKey("UseLinesOfCodeConversionRate", "0"),
                new AssessmentKey("UseCharactersConversionRate", "0"),
                new AssessmentKey("SnowflakeScriptingAsTargetLanguage", "0"),
                new AssessmentKey("JavaScriptAsTargetLanguage", "0"),

                new AssessmentKey("SqlTriggerObjectConversionRate", "0"),
                new AssessmentKey("SqlTriggerCharacterConversionRate", "0"),
                new AssessmentKey("SqlTriggerLoCConversionRate", "0"),
                new AssessmentKey("SqlTriggerTotalOccurrences", "0"),
                new AssessmentKey("SqlTriggerFullyConvertedOccurrences", "0"),
                new AssessmentKey("SqlTriggerTotalCharacters", "0"),
                new AssessmentKey("SqlTriggerTotalLinesOfCode", "0"),
                new AssessmentKey("SqlTriggerTotalParsingErrors", "0"),
                new AssessmentKey("SqlTriggerTotalConversionErrors", "0"),
                new AssessmentKey("SqlTriggerTotalWarnings", "0"),
                new AssessmentKey("TriggerObjectConversionRate", "0"),
                new AssessmentKey("TriggerCharacterConversionRate", "0"),
                new AssessmentKey("TriggerLoCConversionRate", "0"),
                new AssessmentKey("TriggerTotalOccurrences", "0"),
                new AssessmentKey("TriggerFullyConvertedOccurrences", "0"),
                new AssessmentKey("TriggerTotalCharacters", "0"),
                new AssessmentKey("TriggerTotalLinesOfCode", "0"),
                new AssessmentKey("TriggerTotalParsingErrors", "0"),
                new AssessmentKey("TriggerTotalConversionErrors", "0"),
                new AssessmentKey("TriggerTotalWarnings", "0"),

                new AssessmentKey("ReferencedLinkedDatabases", "0"),
                new AssessmentKey("ObjectsReferencedViaLinkedDatabases", "0"),

                new AssessmentKey("WrappedFunctions", "0"),
                new AssessmentKey("WrappedFunctionLinesOfCode", "0"),
                new AssessmentKey("WrappedProcedures", "0"),
                new AssessmentKey("WrappedProcedureLinesOfCode", "0"),
                new AssessmentKey("WrappedPackages", "0"),
                new AssessmentKey("WrappedPackageLinesOfCode", "0"),
                new AssessmentKey("WrappedPackageBodies", "0"),
                new AssessmentKey("WrappedPackageBodyLinesOfCode", "0"),
                new AssessmentKey("WrappedTypes", "0"),
                new AssessmentKey("WrappedTypeLinesOfCode", "0"),
                new AssessmentKey("WrappedTypeBodies", "0"),
                new AssessmentKey("WrappedTypeBodyLinesOfCode", "0"),
                new AssessmentKey("WrappedObjects", "0"),
                new AssessmentKey("DatabaseLinks", "0"),
                new AssessmentKey("DatabaseLinkLinesOfCode", "0"),
                new AssessmentKey("FunctionsAndProceduresWithUnsupportedLanguages", "0"),

                new AssessmentKey("WarehouseName", "0"),

                new AssessmentKey("TargetLagValue", "0"),

                new AssessmentKey("CC_UNSUPPORTED_EXPR_UDF_COUNT", "0"),
                new AssessmentKey("CC_UNSUPPORTED_EXPR_NONDET_COUNT", "0"),
                new AssessmentKey("TableForErrorLogging", "0"),
                new AssessmentKey("DmlErrorLoggingClauseCount", "0"),
                new AssessmentKey("ErrorLoggingEnabledTableCount", "0"),
                new AssessmentKey("HybridTablesEvaluated", "0"),
                new AssessmentKey("HybridTablesSelected", "0"),
                new AssessmentKey("HybridTablesSkipped", "0"),
                new AssessmentKey("HybridTablesSkippedMissingPrimaryKey", "0"),
                new AssessmentKey("HybridTablesSkippedUnsupportedIndexedDataType", "0"),
                new AssessmentKey("HybridTablesSkippedModeDisabled", "0"),
                new AssessmentKey("HybridTablesSkippedExcludedByPattern", "0"),
                new AssessmentKey("HybridTablesSkippedNoMatchingCriterion", "0"),
                new AssessmentKey("HybridTablesSkippedAnalyticalNamePattern", "0"),
                new AssessmentKey("HybridTablesSkippedSizeLimitExceeded", "0"),
                new AssessmentKey("HybridTablesSkippedOther", "0"),
                new AssessmentKey("HybridSecondaryIndexesGenerated", "0"),
                new AssessmentKey("HybridTablesWithSecondaryIndexesGenerated", "0"),
                new AssessmentKey("HybridInlineProceduresGenerated", "0"),
                new AssessmentKey("HybridInlineProceduresGeneratedWithAssumptions", "0"),
                new AssessmentKey("HybridInlineProcedureGenerationRate", "0")
            });
        }

    }
}
