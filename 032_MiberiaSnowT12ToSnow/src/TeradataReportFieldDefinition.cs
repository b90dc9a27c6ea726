/*
 * Supplies the Teradata report field catalog on top of ReportFieldDefinition. MEF builds it
 * through the importing constructor, which hands the injected conversion-rate mode selector
 * unchanged to the base. Two InitializeFields overrides fill the collections they receive: one is
 * a dictionary pairing each AssessmentKey with an at-sign token, the other an ordered list of bare
 * AssessmentKeys. The overrides share no state and neither reads the other's collection, so a
 * metric needed in both outputs must be added in both places. Many names appear in only one of
 * them.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// The export contract is this concrete type rather than ReportFieldDefinition. MEF therefore
    /// supplies the instance only to imports that ask for TeradataReportFieldDefinition; an import
    /// typed as the base class does not match this export.
    /// </summary>
    [Export(typeof(TeradataReportFieldDefinition))]
    public class TeradataReportFieldDefinition : ReportFieldDefinition
    {
        /// <summary>
        /// MEF composes the part through this constructor and resolves IConversionRateModeSelector
        /// from the container. If no export satisfies that import, composition of this part fails.
        /// The empty body means every use of the selector lives in the base constructor.
        /// </summary>
        [ImportingConstructor]
        public TeradataReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector)
            : base(conversionRateModeSelector)
        {
        }

        /// <summary>
        /// The returned text is identical to the suffix shared by keys registered below, such as
        /// BTEQLoCConversionRate, TableLoCConversionRate and SqlMacroLoCConversionRate. It is a
        /// plain string, so nothing ties it to those keys at compile time.
        /// </summary>
        protected override string ConversionRate => "LoCConversionRate";

        /// <summary>
        /// The dash returned here is the same literal that every Sql-, Script-, BTEQ-, FastLoad-,
        /// MultiLoad-, TPT- and TPump-prefixed key in the dictionary below receives as its second
        /// AssessmentKey argument. Changing one does not change the other.
        /// </summary>
        protected override string SqlFileBreakdownDefaultValue  => "-";

        /// <summary>
        /// Each Add pairs a key, sometimes built with a second string, with a token starting with
        /// "@". IDictionary.Add throws ArgumentException when an equal key is already present.
        /// Whether repeating a name throws therefore depends on how AssessmentKey defines equality,
        /// which includes how it treats a differing second argument. Tokens are values, so nothing
        /// here stops two keys sharing one token. The method only adds and never clears, so calling
        /// it twice on the same dictionary repeats every key.
        /// </summary>
        protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // These opening summary entries belong to no six-slot block. Their tokens use several
            // unrelated prefixes, and each key carries the dash second argument like the other Sql
            // and Script keys. ScriptTotalLoc, ScriptLocConversionRate,
            // ScriptsUnrecognizedElementsLOC and ScriptFileCount also appear in the list override.
            // SqlFileCount, SqlUnrecognizedElementsLOC, SqlFilesConversionRate and
            // SqlTotalConversionErrors do not.
            docxFields.Add(new AssessmentKey("SqlFileCount", "-"), "@OCS02");
            docxFields.Add(new AssessmentKey("ScriptFileCount", "-"), "@OCS03");
            docxFields.Add(new AssessmentKey("SqlUnrecognizedElementsLOC", "-"), "@SQLS06");
            docxFields.Add(new AssessmentKey("ScriptTotalLoc", "-"), "@SS01");
            docxFields.Add(new AssessmentKey("ScriptLocConversionRate", "-"), "@SS02");
            docxFields.Add(new AssessmentKey("ScriptsUnrecognizedElementsLOC", "-"), "@SS03");
            docxFields.Add(new AssessmentKey("SqlFilesConversionRate", "-"), "@SQLG01");
            docxFields.Add(new AssessmentKey("SqlTotalConversionErrors", "-"), "@SQLS05");
            // For Sql tables, views, procedures and functions only the 06 slot, conversion errors,
            // is registered. Join indexes and macros just below get all six slots. The Script and
            // unprefixed families further down register all six slots for those four kinds too.
            docxFields.Add(new AssessmentKey("SqlTableTotalConversionErrors", "-"), "@Ta06");
            docxFields.Add(new AssessmentKey("SqlViewTotalConversionErrors", "-"), "@Vi06");
            docxFields.Add(new AssessmentKey("SqlProcedureTotalConversionErrors", "-"), "@Pr06");
            docxFields.Add(new AssessmentKey("SqlFunctionTotalConversionErrors", "-"), "@Fu06");
            // Slot layout in the Sql join-index and macro blocks: 01 object conversion rate, 02
            // LoC conversion rate, 03 TotalLinesOfCode, 04 TotalOccurrences, 05 parsing errors, 06
            // conversion errors. The Script, unprefixed, trigger and index blocks put
            // TotalOccurrences in 03 and TotalLinesOfCode in 04. A slot number therefore does not
            // name the same metric in every block, so check the block's own lines before relying
            // on it.
            docxFields.Add(new AssessmentKey("SqlJoinIndexObjectConversionRate", "-"), "@Jo01");
            docxFields.Add(new AssessmentKey("SqlJoinIndexLoCConversionRate", "-"), "@Jo02");
            docxFields.Add(new AssessmentKey("SqlJoinIndexTotalLinesOfCode", "-"), "@Jo03");
            docxFields.Add(new AssessmentKey("SqlJoinIndexTotalOccurrences", "-"), "@Jo04");
            docxFields.Add(new AssessmentKey("SqlJoinIndexTotalParsingErrors", "-"), "@Jo05");
            docxFields.Add(new AssessmentKey("SqlJoinIndexTotalConversionErrors", "-"), "@Jo06");
            // This block follows the same 03-is-lines, 04-is-occurrences order as the Sql
            // join-index block above. The list override registers all six of these names too,
            // together with SqlMacroFullyConvertedOccurrences, SqlMacroTotalWarnings,
            // SqlMacroTotalCharacters and SqlMacroCharacterConversionRate, which have no entry in
            // this dictionary.
            docxFields.Add(new AssessmentKey("SqlMacroObjectConversionRate", "-"), "@Ma01");
            docxFields.Add(new AssessmentKey("SqlMacroLoCConversionRate", "-"), "@Ma02");
            docxFields.Add(new AssessmentKey("SqlMacroTotalLinesOfCode", "-"), "@Ma03");
            docxFields.Add(new AssessmentKey("SqlMacroTotalOccurrences", "-"), "@Ma04");
            docxFields.Add(new AssessmentKey("SqlMacroTotalParsingErrors", "-"), "@Ma05");
            docxFields.Add(new AssessmentKey("SqlMacroTotalConversionErrors", "-"), "@Ma06");
            // The five file-based tool blocks (BTEQ, FastLoad, MultiLoad, TPT, TPump) share one
            // slot layout: 01 FilesConversionRate, 02 LoCConversionRate, 03 FileCount, 04
            // LinesCount, 05 parsing errors, 06 conversion errors. Slots 01, 03 and 04 count files
            // and lines here, not objects, unlike the object-kind blocks.
            docxFields.Add(new AssessmentKey("BTEQFilesConversionRate", "-"), "@BTQ01");
            docxFields.Add(new AssessmentKey("BTEQLoCConversionRate", "-"), "@BTQ02");
            docxFields.Add(new AssessmentKey("BTEQFileCount", "-"), "@BTQ03");
            docxFields.Add(new AssessmentKey("BTEQLinesCount", "-"), "@BTQ04");
            docxFields.Add(new AssessmentKey("BTEQTotalParsingErrors", "-"), "@BTQ05");
            docxFields.Add(new AssessmentKey("BTEQTotalConversionErrors", "-"), "@BTQ06");
            // FastLoad keeps the BTEQ slot layout. All six names also sit in the list override's
            // fifteen-name FastLoad block, which adds size, files-not-generated, character,
            // unrecognized-element, occurrence and warning metrics absent from this dictionary.
            docxFields.Add(new AssessmentKey("FastLoadFilesConversionRate", "-"), "@FL01");
            docxFields.Add(new AssessmentKey("FastLoadLoCConversionRate", "-"), "@FL02");
            docxFields.Add(new AssessmentKey("FastLoadFileCount", "-"), "@FL03");
            docxFields.Add(new AssessmentKey("FastLoadLinesCount", "-"), "@FL04");
            docxFields.Add(new AssessmentKey("FastLoadTotalParsingErrors", "-"), "@FL05");
            docxFields.Add(new AssessmentKey("FastLoadTotalConversionErrors", "-"), "@FL06");
            // MultiLoad repeats the same six file-based slots. Its six names are likewise a subset
            // of the list override's MultiLoad block.
            docxFields.Add(new AssessmentKey("MultiLoadFilesConversionRate", "-"), "@ML01");
            docxFields.Add(new AssessmentKey("MultiLoadLoCConversionRate", "-"), "@ML02");
            docxFields.Add(new AssessmentKey("MultiLoadFileCount", "-"), "@ML03");
            docxFields.Add(new AssessmentKey("MultiLoadLinesCount", "-"), "@ML04");
            docxFields.Add(new AssessmentKey("MultiLoadTotalParsingErrors", "-"), "@ML05");
            docxFields.Add(new AssessmentKey("MultiLoadTotalConversionErrors", "-"), "@ML06");
            // TPT uses the file-based layout too. Adding a slot here does not add it to the list
            // override, which keeps its own fifteen TPT names.
            docxFields.Add(new AssessmentKey("TPTFilesConversionRate", "-"), "@TPT01");
            docxFields.Add(new AssessmentKey("TPTLoCConversionRate", "-"), "@TPT02");
            docxFields.Add(new AssessmentKey("TPTFileCount", "-"), "@TPT03");
            docxFields.Add(new AssessmentKey("TPTLinesCount", "-"), "@TPT04");
            docxFields.Add(new AssessmentKey("TPTTotalParsingErrors", "-"), "@TPT05");
            docxFields.Add(new AssessmentKey("TPTTotalConversionErrors", "-"), "@TPT06");
            // The TPump block closes the file-based tool families. Its token prefix differs from
            // the key prefix, so searching by key name alone will not find the token.
            docxFields.Add(new AssessmentKey("TPumpFilesConversionRate", "-"), "@TPP01");
            docxFields.Add(new AssessmentKey("TPumpLoCConversionRate", "-"), "@TPP02");
            docxFields.Add(new AssessmentKey("TPumpFileCount", "-"), "@TPP03");
            docxFields.Add(new AssessmentKey("TPumpLinesCount", "-"), "@TPP04");
            docxFields.Add(new AssessmentKey("TPumpTotalParsingErrors", "-"), "@TPP05");
            docxFields.Add(new AssessmentKey("TPumpTotalConversionErrors", "-"), "@TPP06");
            // Script object-kind blocks (tables, views, join indexes, macros, procedures,
            // functions) use 01 object rate, 02 LoC rate, 03 TotalOccurrences, 04
            // TotalLinesOfCode, 05 parsing errors, 06 conversion errors. Each key carries the dash
            // argument.
            docxFields.Add(new AssessmentKey("ScriptTableObjectConversionRate", "-"), "@STa01");
            docxFields.Add(new AssessmentKey("ScriptTableLoCConversionRate", "-"), "@STa02");
            docxFields.Add(new AssessmentKey("ScriptTableTotalOccurrences", "-"), "@STa03");
            docxFields.Add(new AssessmentKey("ScriptTableTotalLinesOfCode", "-"), "@STa04");
            docxFields.Add(new AssessmentKey("ScriptTableTotalParsingErrors", "-"), "@STa05");
            docxFields.Add(new AssessmentKey("ScriptTableTotalConversionErrors", "-"), "@STa06");
            // The Script view block mirrors the Script table block slot for slot. The list
            // override registers these six names plus fully-converted, character, warning and
            // character-rate metrics for Script views.
            docxFields.Add(new AssessmentKey("ScriptViewObjectConversionRate", "-"), "@SVi01");
            docxFields.Add(new AssessmentKey("ScriptViewLoCConversionRate", "-"), "@SVi02");
            docxFields.Add(new AssessmentKey("ScriptViewTotalOccurrences", "-"), "@SVi03");
            docxFields.Add(new AssessmentKey("ScriptViewTotalLinesOfCode", "-"), "@SVi04");
            docxFields.Add(new AssessmentKey("ScriptViewTotalParsingErrors", "-"), "@SVi05");
            docxFields.Add(new AssessmentKey("ScriptViewTotalConversionErrors", "-"), "@SVi06");
            // Script join indexes put occurrences in 03 and lines in 04, the reverse of the Sql
            // join-index block above. Edit each family's slots separately.
            docxFields.Add(new AssessmentKey("ScriptJoinIndexObjectConversionRate", "-"), "@SJo01");
            docxFields.Add(new AssessmentKey("ScriptJoinIndexLoCConversionRate", "-"), "@SJo02");
            docxFields.Add(new AssessmentKey("ScriptJoinIndexTotalOccurrences", "-"), "@SJo03");
            docxFields.Add(new AssessmentKey("ScriptJoinIndexTotalLinesOfCode", "-"), "@SJo04");
            docxFields.Add(new AssessmentKey("ScriptJoinIndexTotalParsingErrors", "-"), "@SJo05");
            docxFields.Add(new AssessmentKey("ScriptJoinIndexTotalConversionErrors", "-"), "@SJo06");
            // Script macros follow the Script layout, not the Sql macro layout, for the same 03
            // and 04 reason.
            docxFields.Add(new AssessmentKey("ScriptMacroObjectConversionRate", "-"), "@SMa01");
            docxFields.Add(new AssessmentKey("ScriptMacroLoCConversionRate", "-"), "@SMa02");
            docxFields.Add(new AssessmentKey("ScriptMacroTotalOccurrences", "-"), "@SMa03");
            docxFields.Add(new AssessmentKey("ScriptMacroTotalLinesOfCode", "-"), "@SMa04");
            docxFields.Add(new AssessmentKey("ScriptMacroTotalParsingErrors", "-"), "@SMa05");
            docxFields.Add(new AssessmentKey("ScriptMacroTotalConversionErrors", "-"), "@SMa06");
            // The Script procedure block is full. The Sql procedure family above only registers
            // its 06 slot.
            docxFields.Add(new AssessmentKey("ScriptProcedureObjectConversionRate", "-"), "@SPr01");
            docxFields.Add(new AssessmentKey("ScriptProcedureLoCConversionRate", "-"), "@SPr02");
            docxFields.Add(new AssessmentKey("ScriptProcedureTotalOccurrences", "-"), "@SPr03");
            docxFields.Add(new AssessmentKey("ScriptProcedureTotalLinesOfCode", "-"), "@SPr04");
            docxFields.Add(new AssessmentKey("ScriptProcedureTotalParsingErrors", "-"), "@SPr05");
            docxFields.Add(new AssessmentKey("ScriptProcedureTotalConversionErrors", "-"), "@SPr06");
            // The Script function block is the last dash-argument object block before the
            // unprefixed families.
            docxFields.Add(new AssessmentKey("ScriptFunctionObjectConversionRate", "-"), "@SFu01");
            docxFields.Add(new AssessmentKey("ScriptFunctionLoCConversionRate", "-"), "@SFu02");
            docxFields.Add(new AssessmentKey("ScriptFunctionTotalOccurrences", "-"), "@SFu03");
            docxFields.Add(new AssessmentKey("ScriptFunctionTotalLinesOfCode", "-"), "@SFu04");
            docxFields.Add(new AssessmentKey("ScriptFunctionTotalParsingErrors", "-"), "@SFu05");
            docxFields.Add(new AssessmentKey("ScriptFunctionTotalConversionErrors", "-"), "@SFu06");
            // From here the object-kind blocks are built with the one-argument AssessmentKey
            // constructor, so they carry no dash. These unprefixed table, view, join-index, macro,
            // procedure and function blocks use the 03-occurrences, 04-lines layout. The list
            // override registers none of the unprefixed table, view, procedure or function names,
            // only the macro and join-index ones.
            docxFields.Add(new AssessmentKey("TableObjectConversionRate"), "@TSEC01");
            docxFields.Add(new AssessmentKey("TableLoCConversionRate"), "@TSEC02");
            docxFields.Add(new AssessmentKey("TableTotalOccurrences"), "@TSEC03");
            docxFields.Add(new AssessmentKey("TableTotalLinesOfCode"), "@TSEC04");
            docxFields.Add(new AssessmentKey("TableTotalParsingErrors"), "@TSEC05");
            docxFields.Add(new AssessmentKey("TableTotalConversionErrors"), "@TSEC06");
            // The unprefixed view block keeps the same six-slot order as the table block above it.
            docxFields.Add(new AssessmentKey("ViewObjectConversionRate"), "@VSEC01");
            docxFields.Add(new AssessmentKey("ViewLoCConversionRate"), "@VSEC02");
            docxFields.Add(new AssessmentKey("ViewTotalOccurrences"), "@VSEC03");
            docxFields.Add(new AssessmentKey("ViewTotalLinesOfCode"), "@VSEC04");
            docxFields.Add(new AssessmentKey("ViewTotalParsingErrors"), "@VSEC05");
            docxFields.Add(new AssessmentKey("ViewTotalConversionErrors"), "@VSEC06");
            // The unprefixed join-index block has a counterpart in the list override:
            // JoinIndexObjectConversionRate through JoinIndexTotalConversionErrors all appear
            // there as well.
            docxFields.Add(new AssessmentKey("JoinIndexObjectConversionRate"), "@JISEC01");
            docxFields.Add(new AssessmentKey("JoinIndexLoCConversionRate"), "@JISEC02");
            docxFields.Add(new AssessmentKey("JoinIndexTotalOccurrences"), "@JISEC03");
            docxFields.Add(new AssessmentKey("JoinIndexTotalLinesOfCode"), "@JISEC04");
            docxFields.Add(new AssessmentKey("JoinIndexTotalParsingErrors"), "@JISEC05");
            docxFields.Add(new AssessmentKey("JoinIndexTotalConversionErrors"), "@JISEC06");
            // The unprefixed macro block's six names also appear in the list override's Macro
            // block. There the order is object rate, LoC rate, occurrences, fully converted,
            // warnings, lines, characters, parsing, conversion and character rate.
            docxFields.Add(new AssessmentKey("MacroObjectConversionRate"), "@MSEC01");
            docxFields.Add(new AssessmentKey("MacroLoCConversionRate"), "@MSEC02");
            docxFields.Add(new AssessmentKey("MacroTotalOccurrences"), "@MSEC03");
            docxFields.Add(new AssessmentKey("MacroTotalLinesOfCode"), "@MSEC04");
            docxFields.Add(new AssessmentKey("MacroTotalParsingErrors"), "@MSEC05");
            docxFields.Add(new AssessmentKey("MacroTotalConversionErrors"), "@MSEC06");
            // The unprefixed procedure block appears only in this dictionary. The list override
            // has no ProcedureObjectConversionRate-style entries.
            docxFields.Add(new AssessmentKey("ProcedureObjectConversionRate"), "@PSEC01");
            docxFields.Add(new AssessmentKey("ProcedureLoCConversionRate"), "@PSEC02");
            docxFields.Add(new AssessmentKey("ProcedureTotalOccurrences"), "@PSEC03");
            docxFields.Add(new AssessmentKey("ProcedureTotalLinesOfCode"), "@PSEC04");
            docxFields.Add(new AssessmentKey("ProcedureTotalParsingErrors"), "@PSEC05");
            docxFields.Add(new AssessmentKey("ProcedureTotalConversionErrors"), "@PSEC06");
            // The unprefixed function block is the last of the six-slot object-kind groups before
            // the table-feature series.
            docxFields.Add(new AssessmentKey("FunctionObjectConversionRate"), "@FSEC01");
            docxFields.Add(new AssessmentKey("FunctionLoCConversionRate"), "@FSEC02");
            docxFields.Add(new AssessmentKey("FunctionTotalOccurrences"), "@FSEC03");
            docxFields.Add(new AssessmentKey("FunctionTotalLinesOfCode"), "@FSEC04");
            docxFields.Add(new AssessmentKey("FunctionTotalParsingErrors"), "@FSEC05");
            docxFields.Add(new AssessmentKey("FunctionTotalConversionErrors"), "@FSEC06");
            // Table-feature metrics come in triples that share a token letter group: a 0x count
            // (for example CheckConstraintColumns), a 1x TablesWith count, and a 2x
            // TablesWith...ConversionRate. The 2x rates are all registered first, then the 0x
            // counts, then the 1x counts. The last digit stays aligned within a group, so C21, C01
            // and C11 belong to one feature.
            docxFields.Add(new AssessmentKey("TablesWithCheckConstraintColumnsConversionRate"), "@PCATC21");
            docxFields.Add(new AssessmentKey("TablesWithUniquePrimaryIndexColumnsConversionRate"), "@PCATC22");
            docxFields.Add(new AssessmentKey("TablesWithPrimaryKeyColumnsConversionRate"), "@PCATC23");
            docxFields.Add(new AssessmentKey("TablesWithForeignKeyColumnsConversionRate"), "@PCATC24");
            docxFields.Add(new AssessmentKey("TablesWithInvalidColumnNamesConversionRate"), "@PCATO21");
            docxFields.Add(new AssessmentKey("TablesWithColumnNamesThatRequireDoubleQuotesConversionRate"), "@PCATO22");
            // The T group covers four table options, each with its rate here, its count further
            // down and its TablesWith count after that.
            docxFields.Add(new AssessmentKey("TablesWithSetOptionConversionRate"), "@PCATT21");
            docxFields.Add(new AssessmentKey("TablesWithTemporalColumnsConversionRate"), "@PCATT22");
            docxFields.Add(new AssessmentKey("TablesWithGlobalTemporaryOptionConversionRate"), "@PCATT23");
            docxFields.Add(new AssessmentKey("TablesWithQueueOptionConversionRate"), "@PCATT24");
            // The DT group runs 21 to 27 for seven column data-type features. Its counts use 01 to
            // 07 and its TablesWith counts 11 to 17, so each feature keeps the same last digit
            // across all three.
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeNumberWithNoPrecisionConversionRate"), "@PCATDT21");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeIntervalConversionRate"), "@PCATDT22");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypePeriodConversionRate"), "@PCATDT23");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeBlobConversionRate"), "@PCATDT24");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeClobConversionRate"), "@PCATDT25");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeGeospatialConversionRate"), "@PCATDT26");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeXmlOrJsonConversionRate"), "@PCATDT27");
            // The DV group covers five default-value features. The rate, count and TablesWith
            // entries follow the same last-digit pairing as the other groups.
            docxFields.Add(new AssessmentKey("TablesWithBinaryTypeColumnsWithDefaultValueConversionRate"), "@PCATDV21");
            docxFields.Add(new AssessmentKey("TablesWithTimeTypeColumnsWithDefaultValueConversionRate"), "@PCATDV22");
            docxFields.Add(new AssessmentKey("TablesWithFloatTypeColumnsWithDefaultValueConversionRate"), "@PCATDV23");
            docxFields.Add(new AssessmentKey("TablesWithIdentityDefaultValueColumnsConversionRate"), "@PCATDV24");
            docxFields.Add(new AssessmentKey("TablesWithSessionDefaultValueColumnsConversionRate"), "@PCATDV25");
            // The F, P and U groups have a single feature each, so only slot 21 is used for their
            // rates.
            docxFields.Add(new AssessmentKey("TablesWithColumnsWithFormatSpecifiedConversionRate"), "@PCATF21");
            docxFields.Add(new AssessmentKey("TablesWithColumnsWithPartitionByOptionConversionRate"), "@PCATP21");
            docxFields.Add(new AssessmentKey("TablesWithColumnsWithUppercaseOptionConversionRate"), "@PCATU21");
            // This is the start of the 0x raw counts. Each one matches a 2x rate above by token
            // letters and last digit.
            docxFields.Add(new AssessmentKey("CheckConstraintColumns"), "@PCATC01");
            docxFields.Add(new AssessmentKey("UniquePrimaryIndexColumns"), "@PCATC02");
            docxFields.Add(new AssessmentKey("PrimaryKeyColumns"), "@PCATC03");
            docxFields.Add(new AssessmentKey("ForeignKeyColumns"), "@PCATC04");
            docxFields.Add(new AssessmentKey("InvalidColumnNames"), "@PCATO01");
            docxFields.Add(new AssessmentKey("ColumnNamesThatRequireDoubleQuotes"), "@PCATO02");
            // The T-group counts are SetOption through QueueOption. The list override registers
            // only their TablesWith counterparts, not these raw counts.
            docxFields.Add(new AssessmentKey("SetOption"), "@PCATT01");
            docxFields.Add(new AssessmentKey("TemporalColumns"), "@PCATT02");
            docxFields.Add(new AssessmentKey("GlobalTemporaryOption"), "@PCATT03");
            docxFields.Add(new AssessmentKey("QueueOption"), "@PCATT04");
            // The DT-group raw counts run 01 to 07 in the same feature order as the rates above.
            docxFields.Add(new AssessmentKey("ColumnsOfTypeNumberWithNoPrecision"), "@PCATDT01");
            docxFields.Add(new AssessmentKey("ColumnsOfTypeInterval"), "@PCATDT02");
            docxFields.Add(new AssessmentKey("ColumnsOfTypePeriod"), "@PCATDT03");
            docxFields.Add(new AssessmentKey("ColumnsOfTypeBlob"), "@PCATDT04");
            docxFields.Add(new AssessmentKey("ColumnsOfTypeClob"), "@PCATDT05");
            docxFields.Add(new AssessmentKey("ColumnsOfTypeGeospatial"), "@PCATDT06");
            docxFields.Add(new AssessmentKey("ColumnsOfTypeXmlOrJson"), "@PCATDT07");
            // The DV-group raw counts run 01 to 05 in the same feature order as their rates.
            docxFields.Add(new AssessmentKey("BinaryTypeColumnsWithDefaultValue"), "@PCATDV01");
            docxFields.Add(new AssessmentKey("TimeTypeColumnsWithDefaultValue"), "@PCATDV02");
            docxFields.Add(new AssessmentKey("FloatTypeColumnsWithDefaultValue"), "@PCATDV03");
            docxFields.Add(new AssessmentKey("IdentityDefaultValueColumns"), "@PCATDV04");
            docxFields.Add(new AssessmentKey("SessionDefaultValueColumns"), "@PCATDV05");
            // This is one of only two keys in the table-feature series built with a second
            // argument, "No". It has no TablesWith count or rate partner, and its token stands
            // outside the PCAT letter-group pattern.
            docxFields.Add(new AssessmentKey("ColumnsWithUniqueConstraint", "No"), "@PCAUniIn");
            // ColumnsWithFormatSpecified is the F-group 01 count. The following UniqueFormatsCount
            // takes slot 02 of the same group.
            docxFields.Add(new AssessmentKey("ColumnsWithFormatSpecified"), "@PCATF01");
            // UniqueFormatsCount is the second key in this series built with "No". Slot 02 of the
            // F group has no 12 or 22 partner.
            docxFields.Add(new AssessmentKey("UniqueFormatsCount", "No"), "@PCATF02");
            docxFields.Add(new AssessmentKey("ColumnsWithPartitionByOption"), "@PCATP01");
            docxFields.Add(new AssessmentKey("ColumnsWithUppercaseOption"), "@PCATU01");
            // This is the start of the 1x TablesWith counts, closing each triple. The list
            // override registers only some of these names: TablesWithSetOption,
            // TablesWithTemporalColumns, TablesWithGlobalTemporaryOption, TablesWithQueueOption
            // and TablesWithColumnsWithPartitionByOption.
            docxFields.Add(new AssessmentKey("TablesWithCheckConstraintColumns"), "@PCATC11");
            docxFields.Add(new AssessmentKey("TablesWithUniquePrimaryIndexColumns"), "@PCATC12");
            docxFields.Add(new AssessmentKey("TablesWithPrimaryKeyColumns"), "@PCATC13");
            docxFields.Add(new AssessmentKey("TablesWithForeignKeyColumns"), "@PCATC14");
            docxFields.Add(new AssessmentKey("TablesWithInvalidColumnNames"), "@PCATO11");
            docxFields.Add(new AssessmentKey("TablesWithColumnNamesThatRequireDoubleQuotes"), "@PCATO12");
            // The T-group TablesWith counts run 11 to 14 and pair with the T rates 21 to 24 and
            // the counts 01 to 04.
            docxFields.Add(new AssessmentKey("TablesWithSetOption"), "@PCATT11");
            docxFields.Add(new AssessmentKey("TablesWithTemporalColumns"), "@PCATT12");
            docxFields.Add(new AssessmentKey("TablesWithGlobalTemporaryOption"), "@PCATT13");
            docxFields.Add(new AssessmentKey("TablesWithQueueOption"), "@PCATT14");
            // The DT-group TablesWith counts run 11 to 17 in the same feature order as the DT
            // counts and rates.
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeNumberWithNoPrecision"), "@PCATDT11");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeInterval"), "@PCATDT12");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypePeriod"), "@PCATDT13");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeBlob"), "@PCATDT14");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeClob"), "@PCATDT15");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeGeospatial"), "@PCATDT16");
            docxFields.Add(new AssessmentKey("TablesWithColumnsOfTypeXmlOrJson"), "@PCATDT17");
            // The DV-group TablesWith counts run 11 to 15 in the same order as their counts and
            // rates.
            docxFields.Add(new AssessmentKey("TablesWithBinaryTypeColumnsWithDefaultValue"), "@PCATDV11");
            docxFields.Add(new AssessmentKey("TablesWithTimeTypeColumnsWithDefaultValue"), "@PCATDV12");
            docxFields.Add(new AssessmentKey("TablesWithFloatTypeColumnsWithDefaultValue"), "@PCATDV13");
            docxFields.Add(new AssessmentKey("TablesWithIdentityDefaultValueColumns"), "@PCATDV14");
            docxFields.Add(new AssessmentKey("TablesWithSessionDefaultValueColumns"), "@PCATDV15");
            // The single-feature F, P and U groups end the triple series with slot 11.
            docxFields.Add(new AssessmentKey("TablesWithColumnsWithFormatSpecified"), "@PCATF11");
            docxFields.Add(new AssessmentKey("TablesWithColumnsWithPartitionByOption"), "@PCATP11");
            docxFields.Add(new AssessmentKey("TablesWithColumnsWithUppercaseOption"), "@PCATU11");
            // These standalone object-level counts have tokens that fit no shared slot scheme.
            // DynamicResultSetsCount and ActivityCountOcurrences are also in the list override,
            // spelled identically.
            docxFields.Add(new AssessmentKey("ViewsWithMoreThanTenSelects"), "@PCAVSEC08");
            docxFields.Add(new AssessmentKey("ProceduresWithOutOrInOutParameters"), "@PCAPSEC07");
            docxFields.Add(new AssessmentKey("DynamicResultSetsCount"), "@PCAP07");
            docxFields.Add(new AssessmentKey("ActivityCountOcurrences"), "@PCAP10");
            docxFields.Add(new AssessmentKey("FunctionsWithSQLBody"), "@PCAFSEC10");
            docxFields.Add(new AssessmentKey("NumberOfDatabasesThatContainObjects"), "@PCADS01");
            // The cursor-related metrics come in pairs: an occurrence count and a Procedures-with
            // count on consecutive tokens. CursorForLoop takes the lowest pair numbers yet is
            // added last, so insertion order does not follow token numbers. The list override
            // registers the same eight names in this same insertion order.
            docxFields.Add(new AssessmentKey("FetchFirstOccurences"), "@PCATCB09");
            docxFields.Add(new AssessmentKey("ProceduresWithFetchFirstOccurences"), "@PCATCB10");
            docxFields.Add(new AssessmentKey("UpdateWhereCurrentOfOccurences"), "@PCATCB11");
            docxFields.Add(new AssessmentKey("ProceduresWithUpdateWhereCurrentOfOccurences"), "@PCATCB12");
            docxFields.Add(new AssessmentKey("DeleteWhereCurrentOfOccurences"), "@PCATCB13");
            docxFields.Add(new AssessmentKey("ProceduresWithDeleteWhereCurrentOfOccurences"), "@PCATCB14");
            docxFields.Add(new AssessmentKey("CursorForLoopOccurences"), "@PCATCB07");
            docxFields.Add(new AssessmentKey("ProceduresWithCursorForLoopOccurences"), "@PCATCB08");
            // The seven macro subquery counts all have tokens ending in 4 with differing tens
            // digits. None of these names is in the list override.
            docxFields.Add(new AssessmentKey("MacrosWithCorrelatedSubqueries"), "@PCAS14");
            docxFields.Add(new AssessmentKey("MacrosWithSubqueries"), "@PCAS04");
            docxFields.Add(new AssessmentKey("MacrosWithSubqueriesInsideSubqueryOperators"), "@PCAS84");
            docxFields.Add(new AssessmentKey("MacrosWithSubqueriesOutsideWhereClause"), "@PCAS54");
            docxFields.Add(new AssessmentKey("MacrosWithSubqueriesWithMoreThanOneResultColumn"), "@PCAS24");
            docxFields.Add(new AssessmentKey("MacrosWithSubqueryOperatorsInsideOrOperators"), "@PCAS74");
            docxFields.Add(new AssessmentKey("MacrosWithSubqueryOperatorsOutsideWhereClause"), "@PCAS64");
            // JoinIndexesReferencingMultipleObjects and ViewsWithSelectAsteriskOnly also appear in
            // the list override. The view token here pairs with the view token used for
            // ViewsWithMoreThanTenSelects above.
            docxFields.Add(new AssessmentKey("JoinIndexesReferencingMultipleObjects"), "@PCAJISEC07");
            docxFields.Add(new AssessmentKey("ViewsWithSelectAsteriskOnly"), "@PCAVSEC07");
            // This collation triple follows the count, TablesWith, rate pattern with 01, 11 and
            // 21, but its third member is named OccurrenceRate rather than ConversionRate. The
            // list override registers only the first two.
            docxFields.Add(new AssessmentKey("CaseInsensitiveCollationColumns"), "@PCATNCS01");
            docxFields.Add(new AssessmentKey("TablesWithCaseInsensitiveCollationColumns"), "@PCATNCS11");
            docxFields.Add(new AssessmentKey("TablesWithCaseInsensitiveCollationColumnsOccurrenceRate"), "@PCATNCS21");
            // The conversion-settings series uses CS tokens. Insertion order runs 01, 02, 18 to
            // 23, then 03 to 17, so token numbers do not reflect position. SplitPeriodDatatype and
            // DisableTopologicalLevelReorder have no list-override counterpart.
            docxFields.Add(new AssessmentKey("CommentObjectsWithMissingDependencies"), "@CS01");
            docxFields.Add(new AssessmentKey("DisableEwiCommentsGeneration"), "@CS02");
            docxFields.Add(new AssessmentKey("SplitPeriodDatatype"), "@CS18");
            docxFields.Add(new AssessmentKey("DisableTopologicalLevelReorder"), "@CS19");
            // TargetLagValue is built with "1 day" as its second argument. The list override adds
            // TargetLagValue with the one-argument form, so whether the two keys compare equal
            // depends on AssessmentKey equality.
            docxFields.Add(new AssessmentKey("TargetLagValue", "1 day"), "@CS20");
            // WarehouseName carries the second argument shown here, while its list-override entry
            // has none. Together with TargetLagValue, these are the only dictionary keys whose
            // second argument is neither the dash nor "No".
            docxFields.Add(new AssessmentKey("WarehouseName", "UPDATE_DUMMY_WAREHOUSE"), "@CS21");
            docxFields.Add(new AssessmentKey("SessionMode"), "@CS22");
            docxFields.Add(new AssessmentKey("DisableCollateForCaseSpecification"), "@CS23");
            // CS03 to CS17 are added in token order. The list override registers most of these
            // names again, but spread across two alphabetically ordered runs.
            docxFields.Add(new AssessmentKey("GenerateXmlTagsForSqlStatementsInStoredProcedures"), "@CS03");
            docxFields.Add(new AssessmentKey("EncodingOfTheInputFiles"), "@CS04");
            docxFields.Add(new AssessmentKey("CustomDatabaseName"), "@CS05");
            docxFields.Add(new AssessmentKey("CustomSchemaName"), "@CS06");
            docxFields.Add(new AssessmentKey("UseNoneSchema"), "@CS07");
            docxFields.Add(new AssessmentKey("UseExistingNameQualification"), "@CS08");
            docxFields.Add(new AssessmentKey("KeepTeradataDatabaseAsSnowflakeDataWarehouse"), "@CS09");
            docxFields.Add(new AssessmentKey("PrepareMyCodeForConversion"), "@CS10");
            docxFields.Add(new AssessmentKey("CharacterToNumberDefaultScale"), "@CS11");
            docxFields.Add(new AssessmentKey("DefaultDateFormat"), "@CS12");
            docxFields.Add(new AssessmentKey("DefaultTimeFormat"), "@CS13");
            docxFields.Add(new AssessmentKey("DefaultTimestampFormat"), "@CS14");
            docxFields.Add(new AssessmentKey("DefaultTimezoneFormat"), "@CS15");
            // The dictionary registers these two target-language settings. The list override
            // additionally registers JavaScriptAsTargetLanguage and
            // SnowflakeScriptingAsTargetLanguage, which have no token here.
            docxFields.Add(new AssessmentKey("BteqTargetLanguage"), "@CS16");
            docxFields.Add(new AssessmentKey("ProceduresMacrosTargetLanguage"), "@CS17");
            // The trigger families repeat the object-kind pattern three times: Sql with the dash,
            // Script with the dash, and unprefixed without it. Each uses 03 for occurrences and 04
            // for lines.
            docxFields.Add(new AssessmentKey("SqlTriggerObjectConversionRate", "-"), "@Tri01");
            docxFields.Add(new AssessmentKey("SqlTriggerLoCConversionRate", "-"), "@Tri02");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalOccurrences", "-"), "@Tri03");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalLinesOfCode", "-"), "@Tri04");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalParsingErrors", "-"), "@Tri05");
            docxFields.Add(new AssessmentKey("SqlTriggerTotalConversionErrors", "-"), "@Tri06");
            // The Script trigger block mirrors the Sql trigger block slot for slot. Only the token
            // prefix differs.
            docxFields.Add(new AssessmentKey("ScriptTriggerObjectConversionRate", "-"), "@STri01");
            docxFields.Add(new AssessmentKey("ScriptTriggerLoCConversionRate", "-"), "@STri02");
            docxFields.Add(new AssessmentKey("ScriptTriggerTotalOccurrences", "-"), "@STri03");
            docxFields.Add(new AssessmentKey("ScriptTriggerTotalLinesOfCode", "-"), "@STri04");
            docxFields.Add(new AssessmentKey("ScriptTriggerTotalParsingErrors", "-"), "@STri05");
            docxFields.Add(new AssessmentKey("ScriptTriggerTotalConversionErrors", "-"), "@STri06");
            // The unprefixed trigger block uses the one-argument constructor like the other
            // unprefixed families. Unlike the unprefixed table, view, procedure and function
            // blocks, it does have counterparts in the list override.
            docxFields.Add(new AssessmentKey("TriggerObjectConversionRate"), "@TRISEC01");
            docxFields.Add(new AssessmentKey("TriggerLoCConversionRate"), "@TRISEC02");
            docxFields.Add(new AssessmentKey("TriggerTotalOccurrences"), "@TRISEC03");
            docxFields.Add(new AssessmentKey("TriggerTotalLinesOfCode"), "@TRISEC04");
            docxFields.Add(new AssessmentKey("TriggerTotalParsingErrors"), "@TRISEC05");
            docxFields.Add(new AssessmentKey("TriggerTotalConversionErrors"), "@TRISEC06");
            // The index blocks fill only slots 03 to 06; no object-rate or LoC-rate key exists for
            // Sql or Script indexes. The list override mirrors this with counts only.
            docxFields.Add(new AssessmentKey("SqlIndexTotalOccurrences", "-"), "@In03");
            docxFields.Add(new AssessmentKey("SqlIndexTotalLinesOfCode", "-"), "@In04");
            docxFields.Add(new AssessmentKey("SqlIndexTotalParsingErrors", "-"), "@In05");
            docxFields.Add(new AssessmentKey("SqlIndexTotalConversionErrors", "-"), "@In06");
            // The Script index block keeps the Sql index slot numbers under its own token prefix.
            docxFields.Add(new AssessmentKey("ScriptIndexTotalOccurrences", "-"), "@SIn03");
            docxFields.Add(new AssessmentKey("ScriptIndexTotalLinesOfCode", "-"), "@SIn04");
            docxFields.Add(new AssessmentKey("ScriptIndexTotalParsingErrors", "-"), "@SIn05");
            docxFields.Add(new AssessmentKey("ScriptIndexTotalConversionErrors", "-"), "@SIn06");
            // These three type counts use lettered tokens rather than numbered ones. None of them
            // appears in the list override.
            docxFields.Add(new AssessmentKey("TypeAliasCount"), "@PCATypAl");
            docxFields.Add(new AssessmentKey("TypeObjectCount"), "@PCATypOb");
            docxFields.Add(new AssessmentKey("TypeArrayCount"), "@PCATypAr");
            // This unsupported-language count is followed by object and LoC pairs for functions
            // and procedures. All five names appear in the list override in the same order.
            docxFields.Add(new AssessmentKey("FunctionsWithUnsupportedLanguages"), "@OCS19");
            docxFields.Add(new AssessmentKey("UnScopeCppFunctionsObjects"), "@USLnCppFun01");
            docxFields.Add(new AssessmentKey("UnScopeCppFunctionsLoC"), "@USLnCppFun02");
            docxFields.Add(new AssessmentKey("UnScopeCppProceduresObjects"), "@USLnCppProc01");
            docxFields.Add(new AssessmentKey("UnScopeCppProceduresLoC"), "@USLnCppProc02");
        }

        /// <summary>
        /// List&lt;T&gt;.Add keeps insertion order and accepts duplicates, so the order of these
        /// calls is the order the list holds. A repeated name would simply appear twice rather than
        /// throw. Every key here uses the one-argument constructor, including names that the
        /// dictionary override builds with a dash, "No" or another second string. As with the
        /// dictionary, the method only appends and never clears.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // The list opens with the four T-group TablesWith counts and the partition-by
            // TablesWith count. The matching raw counts and rates for these features are not
            // registered in the list.
            csvFields.Add(new AssessmentKey("TablesWithSetOption"));
            csvFields.Add(new AssessmentKey("TablesWithTemporalColumns"));
            csvFields.Add(new AssessmentKey("TablesWithGlobalTemporaryOption"));
            csvFields.Add(new AssessmentKey("TablesWithQueueOption"));
            csvFields.Add(new AssessmentKey("TablesWithColumnsWithPartitionByOption"));
            // IdentifiedObjectsLoc and its conversion rate exist only in the list. The dictionary
            // has no entry for either.
            csvFields.Add(new AssessmentKey("IdentifiedObjectsLoc"));
            csvFields.Add(new AssessmentKey("IdentifiedObjectsLocConversionRate"));
            // This name keeps the same spelling as the dictionary entry, so both collections hold
            // identical key text for it.
            csvFields.Add(new AssessmentKey("ActivityCountOcurrences")); 
            // The file-based blocks in the list share a fifteen-name order: lines, files, size,
            // files not generated, LoC rate, character rate, unrecognized elements, their LOC,
            // occurrences, fully converted, files rate, parsing errors, conversion errors,
            // warnings and characters. ScriptSQL, FastLoad, MultiLoad, TPT and TPump repeat this
            // exact sequence.
            csvFields.Add(new AssessmentKey("BTEQLinesCount"));
            csvFields.Add(new AssessmentKey("BTEQFileCount"));
            csvFields.Add(new AssessmentKey("BTEQSizeMB"));
            csvFields.Add(new AssessmentKey("BTEQFilesNotGenerated"));
            csvFields.Add(new AssessmentKey("BTEQLoCConversionRate"));
            csvFields.Add(new AssessmentKey("BTEQCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("BTEQUnrecognizedElements"));
            csvFields.Add(new AssessmentKey("BTEQUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("BTEQTotalOccurrences"));
            csvFields.Add(new AssessmentKey("BTEQFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("BTEQFilesConversionRate"));
            csvFields.Add(new AssessmentKey("BTEQTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("BTEQTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("BTEQTotalWarnings"));
            csvFields.Add(new AssessmentKey("BTEQTotalCharacters"));
            // The ScriptSQL family exists only in the list. The dictionary's Script entries use
            // different names, such as ScriptTotalLoc and ScriptFileCount.
            csvFields.Add(new AssessmentKey("ScriptSQLLinesCount"));
            csvFields.Add(new AssessmentKey("ScriptSQLFileCount"));
            csvFields.Add(new AssessmentKey("ScriptSQLSizeMB"));
            csvFields.Add(new AssessmentKey("ScriptSQLFilesNotGenerated"));
            csvFields.Add(new AssessmentKey("ScriptSQLLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptSQLCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptSQLUnrecognizedElements"));
            csvFields.Add(new AssessmentKey("ScriptSQLUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("ScriptSQLTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptSQLFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptSQLFilesConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptSQLTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptSQLTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptSQLTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptSQLTotalCharacters"));
            // These two counts sit between the ScriptSQL and FastLoad blocks. Because list
            // position is insertion position, they appear there and not with the other
            // table-feature names.
            csvFields.Add(new AssessmentKey("DynamicResultSetsCount")); 
            csvFields.Add(new AssessmentKey("ColumnsWithPartitionByOption")); 
            // The FastLoad block follows the fifteen-name sequence. The dictionary registers six
            // of these names.
            csvFields.Add(new AssessmentKey("FastLoadLinesCount"));
            csvFields.Add(new AssessmentKey("FastLoadFileCount"));
            csvFields.Add(new AssessmentKey("FastLoadSizeMB"));
            csvFields.Add(new AssessmentKey("FastLoadFilesNotGenerated"));
            csvFields.Add(new AssessmentKey("FastLoadLoCConversionRate"));
            csvFields.Add(new AssessmentKey("FastLoadCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("FastLoadUnrecognizedElements"));
            csvFields.Add(new AssessmentKey("FastLoadUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("FastLoadTotalOccurrences"));
            csvFields.Add(new AssessmentKey("FastLoadFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("FastLoadFilesConversionRate"));
            csvFields.Add(new AssessmentKey("FastLoadTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("FastLoadTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("FastLoadTotalWarnings"));
            csvFields.Add(new AssessmentKey("FastLoadTotalCharacters"));
            // The MultiLoad block follows the same fifteen-name sequence as BTEQ.
            csvFields.Add(new AssessmentKey("MultiLoadLinesCount"));
            csvFields.Add(new AssessmentKey("MultiLoadFileCount"));
            csvFields.Add(new AssessmentKey("MultiLoadSizeMB"));
            csvFields.Add(new AssessmentKey("MultiLoadFilesNotGenerated"));
            csvFields.Add(new AssessmentKey("MultiLoadLoCConversionRate"));
            csvFields.Add(new AssessmentKey("MultiLoadCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("MultiLoadUnrecognizedElements"));
            csvFields.Add(new AssessmentKey("MultiLoadUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("MultiLoadTotalOccurrences"));
            csvFields.Add(new AssessmentKey("MultiLoadFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("MultiLoadFilesConversionRate"));
            csvFields.Add(new AssessmentKey("MultiLoadTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("MultiLoadTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("MultiLoadTotalWarnings"));
            csvFields.Add(new AssessmentKey("MultiLoadTotalCharacters"));
            // The TPT block follows the same fifteen-name sequence.
            csvFields.Add(new AssessmentKey("TPTLinesCount"));
            csvFields.Add(new AssessmentKey("TPTFileCount"));
            csvFields.Add(new AssessmentKey("TPTSizeMB"));
            csvFields.Add(new AssessmentKey("TPTFilesNotGenerated"));
            csvFields.Add(new AssessmentKey("TPTLoCConversionRate"));
            csvFields.Add(new AssessmentKey("TPTCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("TPTUnrecognizedElements"));
            csvFields.Add(new AssessmentKey("TPTUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("TPTTotalOccurrences"));
            csvFields.Add(new AssessmentKey("TPTFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("TPTFilesConversionRate"));
            csvFields.Add(new AssessmentKey("TPTTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("TPTTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("TPTTotalWarnings"));
            csvFields.Add(new AssessmentKey("TPTTotalCharacters"));
            // The TPump block is the last of the file-based groups in the list.
            csvFields.Add(new AssessmentKey("TPumpLinesCount"));
            csvFields.Add(new AssessmentKey("TPumpFileCount"));
            csvFields.Add(new AssessmentKey("TPumpSizeMB"));
            csvFields.Add(new AssessmentKey("TPumpFilesNotGenerated"));
            csvFields.Add(new AssessmentKey("TPumpLoCConversionRate"));
            csvFields.Add(new AssessmentKey("TPumpCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("TPumpUnrecognizedElements"));
            csvFields.Add(new AssessmentKey("TPumpUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("TPumpTotalOccurrences"));
            csvFields.Add(new AssessmentKey("TPumpFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("TPumpFilesConversionRate"));
            csvFields.Add(new AssessmentKey("TPumpTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("TPumpTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("TPumpTotalWarnings"));
            csvFields.Add(new AssessmentKey("TPumpTotalCharacters"));
            // These nine Script summary names are list entries. ScriptTotalParsingErrors,
            // ScriptTotalConversionErrors, ScriptFilesConversionRate, ScriptIdentifiedObjects and
            // ScriptObjectConversionRate have no dictionary counterpart.
            csvFields.Add(new AssessmentKey("ScriptTotalLoc"));
            csvFields.Add(new AssessmentKey("ScriptTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptFilesConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptIdentifiedObjects"));
            csvFields.Add(new AssessmentKey("ScriptObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptLocConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptsUnrecognizedElementsLOC"));
            csvFields.Add(new AssessmentKey("ScriptFileCount"));
            // The object-kind blocks in the list hold ten names: object rate, LoC rate,
            // occurrences, fully converted, warnings, lines, characters, parsing errors,
            // conversion errors and character rate. Their order varies. Here warnings are fifth,
            // the Script view, procedure and function blocks put them ninth, and the Sql
            // join-index block puts them eighth.
            csvFields.Add(new AssessmentKey("ScriptTableObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptTableLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptTableTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptTableFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptTableTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptTableTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptTableTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptTableTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptTableTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptTableCharacterConversionRate"));
            // In the Script view block warnings sit ninth, after conversion errors, unlike the
            // Script table block just above.
            csvFields.Add(new AssessmentKey("ScriptViewObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptViewLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptViewTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptViewFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptViewTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptViewTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptViewTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptViewTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptViewTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptViewCharacterConversionRate"));
            // The Script procedure block uses the same order as the Script view block.
            csvFields.Add(new AssessmentKey("ScriptProcedureObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptProcedureLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptProcedureTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptProcedureFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptProcedureTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptProcedureTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptProcedureTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptProcedureTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptProcedureTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptProcedureCharacterConversionRate"));
            // The Script function block uses the same order as the Script view and procedure
            // blocks.
            csvFields.Add(new AssessmentKey("ScriptFunctionObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptFunctionLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptFunctionTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptFunctionFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptFunctionTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptFunctionTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptFunctionTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptFunctionTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptFunctionTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptFunctionCharacterConversionRate"));
            // Script indexes get four counts in the order occurrences, conversion errors, parsing
            // errors, lines. There are no rates, matching the dictionary's index blocks.
            csvFields.Add(new AssessmentKey("ScriptIndexTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptIndexTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptIndexTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptIndexTotalLinesOfCode"));
            // This unprefixed Macro block is one of only two unprefixed object-kind blocks in the
            // list, the other being JoinIndex. The list has no unprefixed Table, View, Procedure
            // or Function blocks.
            csvFields.Add(new AssessmentKey("MacroObjectConversionRate"));
            csvFields.Add(new AssessmentKey("MacroLoCConversionRate"));
            csvFields.Add(new AssessmentKey("MacroTotalOccurrences"));
            csvFields.Add(new AssessmentKey("MacroFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("MacroTotalWarnings"));
            csvFields.Add(new AssessmentKey("MacroTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("MacroTotalCharacters"));
            csvFields.Add(new AssessmentKey("MacroTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("MacroTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("MacroCharacterConversionRate"));
            // The Sql macro block keeps the same ten-name order as the unprefixed Macro block,
            // with warnings fifth.
            csvFields.Add(new AssessmentKey("SqlMacroObjectConversionRate"));
            csvFields.Add(new AssessmentKey("SqlMacroLoCConversionRate"));
            csvFields.Add(new AssessmentKey("SqlMacroTotalOccurrences"));
            csvFields.Add(new AssessmentKey("SqlMacroFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("SqlMacroTotalWarnings"));
            csvFields.Add(new AssessmentKey("SqlMacroTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("SqlMacroTotalCharacters"));
            csvFields.Add(new AssessmentKey("SqlMacroTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("SqlMacroTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("SqlMacroCharacterConversionRate"));
            // The Script macro block also puts warnings fifth, the same order as the two macro
            // blocks above.
            csvFields.Add(new AssessmentKey("ScriptMacroObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptMacroLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptMacroTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptMacroFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptMacroTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptMacroTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptMacroTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptMacroTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptMacroTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptMacroCharacterConversionRate"));
            // The unprefixed join-index block uses the macro order, with warnings fifth.
            csvFields.Add(new AssessmentKey("JoinIndexObjectConversionRate"));
            csvFields.Add(new AssessmentKey("JoinIndexLoCConversionRate"));
            csvFields.Add(new AssessmentKey("JoinIndexTotalOccurrences"));
            csvFields.Add(new AssessmentKey("JoinIndexFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("JoinIndexTotalWarnings"));
            csvFields.Add(new AssessmentKey("JoinIndexTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("JoinIndexTotalCharacters"));
            csvFields.Add(new AssessmentKey("JoinIndexTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("JoinIndexTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("JoinIndexCharacterConversionRate"));
            // In the Sql join-index block warnings come eighth, between parsing and conversion
            // errors. It is the only block in the list with that position.
            csvFields.Add(new AssessmentKey("SqlJoinIndexObjectConversionRate"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexLoCConversionRate"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexTotalOccurrences"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexTotalCharacters"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexTotalWarnings"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("SqlJoinIndexCharacterConversionRate"));
            // The Script join-index block returns to the macro order, with warnings fifth.
            csvFields.Add(new AssessmentKey("ScriptJoinIndexObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexTotalWarnings"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptJoinIndexCharacterConversionRate"));
            // Sql indexes get the same four counts as Script indexes, in the same occurrences,
            // parsing, conversion, lines order? No: here the order is occurrences, parsing errors,
            // conversion errors, lines, which differs from the Script index order above.
            csvFields.Add(new AssessmentKey("SqlIndexTotalOccurrences"));
            csvFields.Add(new AssessmentKey("SqlIndexTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("SqlIndexTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("SqlIndexTotalLinesOfCode"));
            // The eight cursor-related names match the dictionary's names and insertion order
            // exactly, occurrence count first and Procedures-with count second.
            csvFields.Add(new AssessmentKey("FetchFirstOccurences"));
            csvFields.Add(new AssessmentKey("ProceduresWithFetchFirstOccurences"));
            csvFields.Add(new AssessmentKey("UpdateWhereCurrentOfOccurences"));
            csvFields.Add(new AssessmentKey("ProceduresWithUpdateWhereCurrentOfOccurences"));
            csvFields.Add(new AssessmentKey("DeleteWhereCurrentOfOccurences"));
            csvFields.Add(new AssessmentKey("ProceduresWithDeleteWhereCurrentOfOccurences"));
            csvFields.Add(new AssessmentKey("CursorForLoopOccurences"));
            csvFields.Add(new AssessmentKey("ProceduresWithCursorForLoopOccurences"));
            // These four names are also registered in the dictionary. The collation OccurrenceRate
            // key that the dictionary adds is not included here.
            csvFields.Add(new AssessmentKey("JoinIndexesReferencingMultipleObjects"));
            csvFields.Add(new AssessmentKey("ViewsWithSelectAsteriskOnly"));
            csvFields.Add(new AssessmentKey("CaseInsensitiveCollationColumns"));
            csvFields.Add(new AssessmentKey("TablesWithCaseInsensitiveCollationColumns"));
            // ProceduresWithDynamicProcedureCallStatements appears only in the list.
            csvFields.Add(new AssessmentKey("ProceduresWithDynamicProcedureCallStatements"));
            // The settings names from here through UseNoneSchema are in alphabetical order. The
            // run that follows starts again at BteqTargetLanguage and is alphabetical within
            // itself. UseCharactersConversionRate and UseLinesOfCodeConversionRate have no
            // dictionary counterpart.
            csvFields.Add(new AssessmentKey("CommentObjectsWithMissingDependencies"));
            csvFields.Add(new AssessmentKey("CustomDatabaseName"));
            csvFields.Add(new AssessmentKey("CustomSchemaName"));
            csvFields.Add(new AssessmentKey("DisableEwiCommentsGeneration"));
            csvFields.Add(new AssessmentKey("EncodingOfTheInputFiles"));
            csvFields.Add(new AssessmentKey("JavaScriptAsTargetLanguage"));
            csvFields.Add(new AssessmentKey("PrepareMyCodeForConversion"));
            csvFields.Add(new AssessmentKey("SnowflakeScriptingAsTargetLanguage"));
            csvFields.Add(new AssessmentKey("UseCharactersConversionRate"));
            csvFields.Add(new AssessmentKey("UseExistingNameQualification"));
            csvFields.Add(new AssessmentKey("UseLinesOfCodeConversionRate"));
            csvFields.Add(new AssessmentKey("UseNoneSchema"));
            // This second alphabetical settings run matches names the dictionary registers under
            // its CS tokens.
            csvFields.Add(new AssessmentKey("BteqTargetLanguage"));
            csvFields.Add(new AssessmentKey("CharacterToNumberDefaultScale"));
            csvFields.Add(new AssessmentKey("DefaultDateFormat"));
            csvFields.Add(new AssessmentKey("DefaultTimeFormat"));
            csvFields.Add(new AssessmentKey("DefaultTimestampFormat"));
            csvFields.Add(new AssessmentKey("DefaultTimezoneFormat"));
            csvFields.Add(new AssessmentKey("GenerateXmlTagsForSqlStatementsInStoredProcedures"));
            csvFields.Add(new AssessmentKey("KeepTeradataDatabaseAsSnowflakeDataWarehouse"));
            csvFields.Add(new AssessmentKey("ProceduresMacrosTargetLanguage"));
            // The trigger blocks use their own ten-name order: object rate, character rate, LoC
            // rate, occurrences, fully converted, characters, lines, parsing errors, conversion
            // errors and warnings last. The Sql, Script and unprefixed trigger blocks all follow
            // it.
            csvFields.Add(new AssessmentKey("SqlTriggerObjectConversionRate"));
            csvFields.Add(new AssessmentKey("SqlTriggerCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("SqlTriggerLoCConversionRate"));
            csvFields.Add(new AssessmentKey("SqlTriggerTotalOccurrences"));
            csvFields.Add(new AssessmentKey("SqlTriggerFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("SqlTriggerTotalCharacters"));
            csvFields.Add(new AssessmentKey("SqlTriggerTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("SqlTriggerTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("SqlTriggerTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("SqlTriggerTotalWarnings"));
            // The Script trigger block repeats the Sql trigger order name for name.
            csvFields.Add(new AssessmentKey("ScriptTriggerObjectConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptTriggerCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptTriggerLoCConversionRate"));
            csvFields.Add(new AssessmentKey("ScriptTriggerTotalOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptTriggerFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("ScriptTriggerTotalCharacters"));
            csvFields.Add(new AssessmentKey("ScriptTriggerTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("ScriptTriggerTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("ScriptTriggerTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("ScriptTriggerTotalWarnings"));
            // The unprefixed trigger block repeats the same order and ends the trigger groups.
            csvFields.Add(new AssessmentKey("TriggerObjectConversionRate"));
            csvFields.Add(new AssessmentKey("TriggerCharacterConversionRate"));
            csvFields.Add(new AssessmentKey("TriggerLoCConversionRate"));
            csvFields.Add(new AssessmentKey("TriggerTotalOccurrences"));
            csvFields.Add(new AssessmentKey("TriggerFullyConvertedOccurrences"));
            csvFields.Add(new AssessmentKey("TriggerTotalCharacters"));
            csvFields.Add(new AssessmentKey("TriggerTotalLinesOfCode"));
            csvFields.Add(new AssessmentKey("TriggerTotalParsingErrors"));
            csvFields.Add(new AssessmentKey("TriggerTotalConversionErrors"));
            csvFields.Add(new AssessmentKey("TriggerTotalWarnings"));
            // These five names match the dictionary's unsupported-language and UnScopeCpp entries,
            // in the same order.
            csvFields.Add(new AssessmentKey("FunctionsWithUnsupportedLanguages"));
            csvFields.Add(new AssessmentKey("UnScopeCppFunctionsObjects"));
            csvFields.Add(new AssessmentKey("UnScopeCppFunctionsLoC"));
            csvFields.Add(new AssessmentKey("UnScopeCppProceduresObjects"));
            csvFields.Add(new AssessmentKey("UnScopeCppProceduresLoC"));
            // WarehouseName and TargetLagValue are built here without the second argument the
            // dictionary gives them. SessionMode and DisableCollateForCaseSpecification match
            // their dictionary entries, which also have none.
            csvFields.Add(new AssessmentKey("WarehouseName"));
            csvFields.Add(new AssessmentKey("TargetLagValue"));
            csvFields.Add(new AssessmentKey("SessionMode"));
            csvFields.Add(new AssessmentKey("DisableCollateForCaseSpecification"));
            // These two upper-case names exist only in the list. They are the only keys in either
            // override written in this style.
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_UDF_COUNT"));
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_NONDET_COUNT"));
            // The three error-logging names are list-only. They are appended last, so they end the
            // list's order.
            csvFields.Add(new AssessmentKey("TableForErrorLogging"));
            csvFields.Add(new AssessmentKey("DmlErrorLoggingClauseCount"));
            csvFields.Add(new AssessmentKey("ErrorLoggingEnabledTableCount"));
        }
    }
}
