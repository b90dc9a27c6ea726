/*
 * Builds the Oracle syntax-tree nodes for external-table and loader clauses: LLS, loader
 * transforms, LOBFILE, position increments, compression, encryption, datapump, record formats,
 * delimiters and terminators. Each node has a public method that takes the caller's content and a
 * Comments value, creates the fixed keyword, operator and punctuator tokens itself, and passes
 * them with the content to an internal Create method that calls the node constructor.
 * Oracle-specific keywords come from this class's Instance as OraKeyword, while shared ANSI tokens
 * come from SqlEmit.Instance as SqlKeyword, SqlOperator or SqlPunctuator, and each Create
 * signature mirrors which factory supplied each token. Optional children are wrapped with
 * Option.New, and omitted sequences or parenthesized parts are replaced by empty ones so those
 * parameters never receive null. Three Create methods switch to a different constructor overload
 * when all of their parts are empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// The LLS keyword is always created and carries the comments, while the name, which
        /// defaults to null, is wrapped with Option.New before it reaches the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLLSClause LLSClause(SqlName name = null, Comments comments = default)
        {
            return CreateLLSClause(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.LLS, comments),
                    Option.New<SqlName>(name)
                    );
        }

        /// <summary>
        /// Takes the already built tokens and applies no defaulting of its own; every public method
        /// in this class hands off to its matching Create method in the same way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLLSClause CreateLLSClause(OraKeyword lLS, Option<SqlName> name)
        {
            return new OraLLSClause(lLS, name);
        }

        /// <summary>
        /// FROM is an ANSI keyword, so it comes from SqlEmit.Instance and is typed SqlKeyword; it
        /// is the only token this method creates, so the comments attach to it alone. The column
        /// name and transform option are passed on as given, with no null substitution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLoaderTransform LoaderTransform(SqlName columnName, OraLoaderTransformOption transformOption, Comments comments = default)
        {
            return CreateLoaderTransform(
                    columnName,
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments),
                    transformOption
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraLoaderTransform CreateLoaderTransform(SqlName columnName, SqlKeyword from, OraLoaderTransformOption transformOption)
        {
            return new OraLoaderTransform(columnName, from, transformOption);
        }

        [ExcludeFromCodeCoverage]
        public OraLoaderTransformNull LoaderTransformNull(Comments comments = default)
        {
            return CreateLoaderTransformNull(
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraLoaderTransformNull CreateLoaderTransformNull(SqlKeyword @null)
        {
            return new OraLoaderTransformNull(@null);
        }

        /// <summary>
        /// The same comments value is given to the LOBFILE keyword and to both parentheses, so all
        /// three created tokens carry it. A null field-or-constant sequence or attribute list
        /// becomes the matching Sequence Empty, so LobfileDefinition() yields LOBFILE with an empty
        /// parenthesized list and no attributes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobfileDefinition LobfileDefinition(Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence = null, Sequence<IOraLobfileAttr> lobfileAttrList = null, Comments comments = default)
        {
            return CreateLobfileDefinition(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Lobfile, comments),
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    fieldOrConstantSequence ?? Sequence<OraFieldOrConstantDefinition, SqlComma>.Empty,
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                    lobfileAttrList ?? Sequence<IOraLobfileAttr>.Empty
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraLobfileDefinition CreateLobfileDefinition(OraKeyword lobfile, SqlPunctuator lpar, Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar, Sequence<IOraLobfileAttr> lobfileAttrList)
        {
            return new OraLobfileDefinition(lobfile, lpar, fieldOrConstantSequence, rpar, lobfileAttrList);
        }

        /// <summary>
        /// Each bool? flag decides whether its token is present: true creates the token and casts
        /// it to an Option, false gives Option Empty, and null falls back to the matching
        /// posSpecIncrement...DefaultValue field. For example, plus: true with minus: false puts a
        /// Plus operator in the plus slot and leaves the minus slot empty, while pointer and
        /// increment follow their default fields. The increment value is wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPosSpecIncrement PosSpecIncrement(bool? pointer = null, bool? plus = null, bool? minus = null, bool? increment = null, SqlLiteral incrementValue = null, Comments comments = default)
        {
            return CreatePosSpecIncrement(
                    (pointer ?? posSpecIncrementPointerDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Pointer, comments) : Option<SqlPunctuator>.Empty,
                    (plus ?? posSpecIncrementPlusDefaultValue) ? (Option<SqlOperator>)SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Plus, comments) : Option<SqlOperator>.Empty,
                    (minus ?? posSpecIncrementMinusDefaultValue) ? (Option<SqlOperator>)SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Minus, comments) : Option<SqlOperator>.Empty,
                    (increment ?? posSpecIncrementIncrementDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Increment, comments) : Option<SqlKeyword>.Empty,
                    Option.New<SqlLiteral>(incrementValue)
                    );
        }

        /// <summary>
        /// When none of the five options has a value, the node holds no tokens at all, and the
        /// constructor overload taking a LocationInfo by reference is used with a
        /// default-initialised local. If any part is present, the overload without a location is
        /// used instead. Passing Option Empty for all five arguments, for example, takes the first
        /// branch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPosSpecIncrement CreatePosSpecIncrement(Option<SqlPunctuator> pointer, Option<SqlOperator> plus, Option<SqlOperator> minus, Option<SqlKeyword> increment, Option<SqlLiteral> incrementValue)
        {
            if (!pointer.HasValue && !plus.HasValue && !minus.HasValue && !increment.HasValue && !incrementValue.HasValue)
            {
                // The local variable is needed because the overload takes the location by ref,
                // which requires a variable rather than a plain value.
                LocationInfo location = default(LocationInfo);
                return new OraPosSpecIncrement(pointer, plus, minus, increment, incrementValue, ref location);
            }
            else
                return new OraPosSpecIncrement(pointer, plus, minus, increment, incrementValue);
        }

        /// <summary>
        /// Creates no tokens; it wraps an existing reject limit value, unchanged, in a node of a
        /// different type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRejectLimitValueAsFieldListIem RejectLimitValueAsFieldListIem(OraRejectLimitValue reject)
        {
            return CreateRejectLimitValueAsFieldListIem(reject);
        }

        [ExcludeFromCodeCoverage]
        internal OraRejectLimitValueAsFieldListIem CreateRejectLimitValueAsFieldListIem(OraRejectLimitValue reject)
        {
            return new OraRejectLimitValueAsFieldListIem(reject);
        }

        /// <summary>
        /// A null length is replaced by SqlEmit.Instance.DataTypeSize() called with no arguments,
        /// so the constructor receives a size node rather than null; the source field is passed on
        /// as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraStartofDefinition StartofDefinition(SqlName sourceField, SqlDataTypeSize length = null, Comments comments = default)
        {
            return CreateStartofDefinition(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Startof, comments),
                    sourceField,
                    length ?? SqlEmit.Instance.DataTypeSize()
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraStartofDefinition CreateStartofDefinition(OraKeyword startof, SqlName sourceField, SqlDataTypeSize length)
        {
            return new OraStartofDefinition(startof, sourceField, length);
        }

        /// <summary>
        /// Wraps a ready-made keyword node without creating any tokens, which is why no comments
        /// parameter is taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCompatibleLatestOption CompatibleLatestOption(OraCompatibleLatestKeyword compatibleLatest)
        {
            return CreateCompatibleLatestOption(compatibleLatest);
        }

        [ExcludeFromCodeCoverage]
        internal OraCompatibleLatestOption CreateCompatibleLatestOption(OraCompatibleLatestKeyword compatibleLatest)
        {
            return new OraCompatibleLatestOption(compatibleLatest);
        }

        /// <summary>
        /// COMPRESSION is taken from the ANSI keyword set, whereas ENCRYPTION in EncryptionClause
        /// comes from the Ora set, so the two Create methods take SqlKeyword and OraKeyword
        /// respectively. The enabled/disabled keyword and the compression level are each optional
        /// and wrapped independently of one another.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCompressionClause CompressionClause(SqlEnabledDisabledKeyword enabledDisabled = null, OraCriticalHighLowMediumNoneKeyword compressionOption = null, Comments comments = default)
        {
            return CreateCompressionClause(
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Compression, comments),
                    Option.New<SqlEnabledDisabledKeyword>(enabledDisabled),
                    Option.New<OraCriticalHighLowMediumNoneKeyword>(compressionOption)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraCompressionClause CreateCompressionClause(SqlKeyword compression, Option<SqlEnabledDisabledKeyword> enabledDisabled, Option<OraCriticalHighLowMediumNoneKeyword> compressionOption)
        {
            return new OraCompressionClause(compression, enabledDisabled, compressionOption);
        }

        [ExcludeFromCodeCoverage]
        public OraDatapumpAccessParameter DatapumpAccessParameter(OraDatapumpAccessParameterKeyword datapumpAccessParameter)
        {
            return CreateDatapumpAccessParameter(datapumpAccessParameter);
        }

        [ExcludeFromCodeCoverage]
        internal OraDatapumpAccessParameter CreateDatapumpAccessParameter(OraDatapumpAccessParameterKeyword datapumpAccessParameter)
        {
            return new OraDatapumpAccessParameter(datapumpAccessParameter);
        }

        /// <summary>
        /// Creates three fixed tokens that all carry the same comments, DATAPUMP and INTERNAL from
        /// the Ora set and TABLE from the ANSI set, followed by the caller's table name, which is
        /// the only variable part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDatapumpClause DatapumpClause(SqlName tableName, Comments comments = default)
        {
            return CreateDatapumpClause(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Datapump, comments),
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Internal, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
                    tableName
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraDatapumpClause CreateDatapumpClause(OraKeyword datapump, OraKeyword @internal, SqlKeyword table, SqlName tableName)
        {
            return new OraDatapumpClause(datapump, @internal, table, tableName);
        }

        /// <summary>
        /// Creates DEBUG and the Equal operator. A null parenthesized expression is replaced by
        /// SqlEmit.Instance.ParenthesizedExpr() with no arguments, so DebugClause() still passes a
        /// parenthesized node to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDebugClause DebugClause(SqlParenthesizedExpr parenthesizedExpr = null, Comments comments = default)
        {
            return CreateDebugClause(
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Debug, comments),
                    SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
                    parenthesizedExpr ?? SqlEmit.Instance.ParenthesizedExpr()
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraDebugClause CreateDebugClause(SqlKeyword debug, SqlOperator equal, SqlParenthesizedExpr parenthesizedExpr)
        {
            return new OraDebugClause(debug, equal, parenthesizedExpr);
        }

        /// <summary>
        /// The value is a Choice between a hexadecimal string and a detected-newline node and is
        /// passed through unchanged; this method adds only the DELIMITED keyword from the Ora set
        /// and BY from the ANSI set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDelimitedBy DelimitedBy(Zenletia.Common.AST.Choice<OraHexadecimalString, OraDetectedNewline> value, Comments comments = default)
        {
            return CreateDelimitedBy(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Delimited, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                    value
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraDelimitedBy CreateDelimitedBy(OraKeyword delimited, SqlKeyword by, Zenletia.Common.AST.Choice<OraHexadecimalString, OraDetectedNewline> value)
        {
            return new OraDelimitedBy(delimited, by, value);
        }

        /// <summary>
        /// NEWLINE is always created. DETECTED appears only when the flag is true, or, when the
        /// flag is null, when detectedNewlineDetectedDefaultValue is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDetectedNewline DetectedNewline(bool? detected = null, Comments comments = default)
        {
            return CreateDetectedNewline(
                    (detected ?? detectedNewlineDetectedDefaultValue) ? (Option<OraKeyword>)Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Detected, comments) : Option<OraKeyword>.Empty,
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Newline, comments)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraDetectedNewline CreateDetectedNewline(Option<OraKeyword> detected, OraKeyword newline)
        {
            return new OraDetectedNewline(detected, newline);
        }

        [ExcludeFromCodeCoverage]
        public OraEnclosedBy EnclosedBy(SqlLiteral @string, bool? and = null, SqlLiteral string2 = null, Comments comments = default)
        {
            return CreateEnclosedBy(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Enclosed, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                    @string,
                    (and ?? enclosedByAndDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments) : Option<SqlKeyword>.Empty,
                    Option.New<SqlLiteral>(string2)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraEnclosedBy CreateEnclosedBy(OraKeyword enclosed, SqlKeyword by, SqlLiteral @string, Option<SqlKeyword> and, Option<SqlLiteral> string2)
        {
            return new OraEnclosedBy(enclosed, by, @string, and, string2);
        }

        /// <summary>
        /// ENCRYPTION comes from the Ora keyword set and carries the comments; the enabled/disabled
        /// keyword is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEncryptionClause EncryptionClause(SqlEnabledDisabledKeyword enabledDisabled = null, Comments comments = default)
        {
            return CreateEncryptionClause(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Encryption, comments),
                    Option.New<SqlEnabledDisabledKeyword>(enabledDisabled)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraEncryptionClause CreateEncryptionClause(OraKeyword encryption, Option<SqlEnabledDisabledKeyword> enabledDisabled)
        {
            return new OraEncryptionClause(encryption, enabledDisabled);
        }

        /// <summary>
        /// Creates no tokens and takes no comments; each of its three parts is optional and wrapped
        /// with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExternalDataProps ExternalDataProps(OraDefaultDirectory defaultDirectory = null, OraAccessParameters accessParameters = null, OraDirectoryLocation directoryLocation = null)
        {
            return CreateExternalDataProps(
                    Option.New<OraDefaultDirectory>(defaultDirectory),
                    Option.New<OraAccessParameters>(accessParameters),
                    Option.New<OraDirectoryLocation>(directoryLocation)
                    );
        }

        /// <summary>
        /// Follows the same rule as CreatePosSpecIncrement: with no default directory, access
        /// parameters or directory location, it calls the overload that takes a default
        /// LocationInfo by reference; otherwise it calls the plain overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExternalDataProps CreateExternalDataProps(Option<OraDefaultDirectory> defaultDirectory, Option<OraAccessParameters> accessParameters, Option<OraDirectoryLocation> directoryLocation)
        {
            if (!defaultDirectory.HasValue && !accessParameters.HasValue && !directoryLocation.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new OraExternalDataProps(defaultDirectory, accessParameters, directoryLocation, ref location);
            }
            else
                return new OraExternalDataProps(defaultDirectory, accessParameters, directoryLocation);
        }

        /// <summary>
        /// Both parentheses are always created and carry the comments. The TYPE keyword, driver
        /// keyword and data properties sit between them as optionals, and the reject limit and
        /// inmemory clause come after rpar in the constructor arguments. A null type flag falls
        /// back to externalTableClauseTypeDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExternalTableClause ExternalTableClause(bool? type = null, OraAccessDriverTypesKeyword accessDriverKeyword = null, OraExternalDataProps dataProps = null, OraRejectLimitValue reject = null, OraInmemoryTableClause inmemory = null, Comments comments = default)
        {
            return CreateExternalTableClause(
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    (type ?? externalTableClauseTypeDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments) : Option<SqlKeyword>.Empty,
                    Option.New<OraAccessDriverTypesKeyword>(accessDriverKeyword),
                    Option.New<OraExternalDataProps>(dataProps),
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                    Option.New<OraRejectLimitValue>(reject),
                    Option.New<OraInmemoryTableClause>(inmemory)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraExternalTableClause CreateExternalTableClause(SqlPunctuator lpar, Option<SqlKeyword> type, Option<OraAccessDriverTypesKeyword> accessDriverKeyword, Option<OraExternalDataProps> dataProps, SqlPunctuator rpar, Option<OraRejectLimitValue> reject, Option<OraInmemoryTableClause> inmemory)
        {
            return new OraExternalTableClause(lpar, type, accessDriverKeyword, dataProps, rpar, reject, inmemory);
        }

        /// <summary>
        /// The keyword comes from the Ora set as the Hadoop_Trailers member, and the
        /// enabled/disabled keyword is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraHadoopTrailersClause HadoopTrailersClause(SqlEnabledDisabledKeyword enabledDisabled = null, Comments comments = default)
        {
            return CreateHadoopTrailersClause(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Hadoop_Trailers, comments),
                    Option.New<SqlEnabledDisabledKeyword>(enabledDisabled)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraHadoopTrailersClause CreateHadoopTrailersClause(OraKeyword hadoop_Trailers, Option<SqlEnabledDisabledKeyword> enabledDisabled)
        {
            return new OraHadoopTrailersClause(hadoop_Trailers, enabledDisabled);
        }

        /// <summary>
        /// Takes no comments and creates no tokens; the first literal, the identifier and the
        /// second literal are each optional and wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraHexadecimalString HexadecimalString(SqlLiteral firstLiteral = null, SqlIdent ident = null, SqlLiteral secondLiteral = null)
        {
            return CreateHexadecimalString(
                    Option.New<SqlLiteral>(firstLiteral),
                    Option.New<SqlIdent>(ident),
                    Option.New<SqlLiteral>(secondLiteral)
                    );
        }

        /// <summary>
        /// Uses the same all-empty rule as the other location-taking Create methods: three empty
        /// parts select the overload that receives a default LocationInfo by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraHexadecimalString CreateHexadecimalString(Option<SqlLiteral> firstLiteral, Option<SqlIdent> ident, Option<SqlLiteral> secondLiteral)
        {
            if (!firstLiteral.HasValue && !ident.HasValue && !secondLiteral.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new OraHexadecimalString(firstLiteral, ident, secondLiteral, ref location);
            }
            else
                return new OraHexadecimalString(firstLiteral, ident, secondLiteral);
        }

        /// <summary>
        /// JOB comes from the Ora set. As in DebugClause, a null parenthesized expression is
        /// replaced by SqlEmit.Instance.ParenthesizedExpr(), but no equal operator is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJobClause JobClause(SqlParenthesizedExpr parenthesizedExpr = null, Comments comments = default)
        {
            return CreateJobClause(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Job, comments),
                    parenthesizedExpr ?? SqlEmit.Instance.ParenthesizedExpr()
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraJobClause CreateJobClause(OraKeyword job, SqlParenthesizedExpr parenthesizedExpr)
        {
            return new OraJobClause(job, parenthesizedExpr);
        }

        /// <summary>
        /// The LOGFILE/NOLOGFILE keyword node is supplied by the caller, so no token is created and
        /// no comments are taken; the label with colon and the file name are optional and wrapped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLogfileNologfileClause LogfileNologfileClause(OraLogfileNologfileKeyword logfileNologfile, SqlLabelNameColon labelNameColon = null, SqlName logFileName = null)
        {
            return CreateLogfileNologfileClause(
                    logfileNologfile,
                    Option.New<SqlLabelNameColon>(labelNameColon),
                    Option.New<SqlName>(logFileName)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraLogfileNologfileClause CreateLogfileNologfileClause(OraLogfileNologfileKeyword logfileNologfile, Option<SqlLabelNameColon> labelNameColon, Option<SqlName> logFileName)
        {
            return new OraLogfileNologfileClause(logfileNologfile, labelNameColon, logFileName);
        }

        /// <summary>
        /// Creates only the two parentheses, both carrying the comments. A null format list becomes
        /// Sequence&lt;IOraOpaqueFormat&gt;.Empty, so OpaqueFormatSpec() yields an empty pair of
        /// parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOpaqueFormatSpec OpaqueFormatSpec(Sequence<IOraOpaqueFormat> opaqueFormat = null, Comments comments = default)
        {
            return CreateOpaqueFormatSpec(
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    opaqueFormat ?? Sequence<IOraOpaqueFormat>.Empty,
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraOpaqueFormatSpec CreateOpaqueFormatSpec(SqlPunctuator lpar, Sequence<IOraOpaqueFormat> opaqueFormat, SqlPunctuator rpar)
        {
            return new OraOpaqueFormatSpec(lpar, opaqueFormat, rpar);
        }

        /// <summary>
        /// The RECORDS keyword is created, the caller's record option is required, and the two spec
        /// options are optional. The constructor takes leadingSpecOption before recordOption, but
        /// the public signature lists recordOption first because C# requires parameters without
        /// defaults to precede optional ones; the method reorders them when calling Create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRecordFormatInfo RecordFormatInfo(Zenletia.Common.AST.Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption, OraRecordSpecOption leadingSpecOption = null, OraRecordSpecOption specOption = null, Comments comments = default)
        {
            return CreateRecordFormatInfo(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Records, comments),
                    Option.New<OraRecordSpecOption>(leadingSpecOption),
                    recordOption,
                    Option.New<OraRecordSpecOption>(specOption)
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraRecordFormatInfo CreateRecordFormatInfo(OraKeyword records, Option<OraRecordSpecOption> leadingSpecOption, Zenletia.Common.AST.Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption, Option<OraRecordSpecOption> specOption)
        {
            return new OraRecordFormatInfo(records, leadingSpecOption, recordOption, specOption);
        }

        /// <summary>
        /// Works like DelimitedBy but with a three-way Choice that also allows a bare OraKeyword.
        /// TERMINATED comes from the Ora set and BY from the ANSI set, and both carry the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTerminatedBy TerminatedBy(Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value, Comments comments = default)
        {
            return CreateTerminatedBy(
                    Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Terminated, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                    value
                    );
        }

        [ExcludeFromCodeCoverage]
        internal OraTerminatedBy CreateTerminatedBy(OraKeyword terminated, SqlKeyword by, Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value)
        {
            return new OraTerminatedBy(terminated, by, value);
        }
    }
}
