using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        #region Ast Factory Methods
        #region Statement, Keyword, Punctuator and Operator

        #region Keywords

        /// <summary>
        /// <b>Terminals:</b>
        ///   "PRAGMA",
        ///   "EXCEPTION_INIT",
        ///   "("
        ///   ",",
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraPlPragmaExceptionInit PlPragmaExceptionInit(SqlName exceptionName, SqlLiteralExpr errorCode, Comments comments = default(Comments))
        {
            return this.CreatePlPragmaExceptionInit(
                      Instance.Keyword(Ast.Keyword.Pragma, comments)
                    , Instance.Keyword(Ast.Keyword.Exception_Init, comments)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , exceptionName
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
                    , errorCode
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        /// <summary>
        /// Internal builder that receives every token already made; its parameters follow the same
        /// textual order as the constructor, so anyone assembling the tokens directly must keep
        /// that order.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraPlPragmaExceptionInit CreatePlPragmaExceptionInit(OraKeyword pragma, OraKeyword exception_Init, SqlPunctuator lpar, SqlName exceptionName, SqlPunctuator comma, SqlLiteralExpr errorCode, SqlPunctuator rpar)
        {
            // No validation or defaulting happens at this level; any substitution for missing
            // parts is done only in the public factory.
            return new OraPlPragmaExceptionInit(pragma, exception_Init, lpar, exceptionName, comma, errorCode, rpar);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "PRAGMA",
        ///   "INLINE",
        ///   "("
        ///   ",",
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraPlPragmaInline PlPragmaInline(SqlName subProgram, SqlLiteralExpr yesNo, Comments comments = default(Comments))
        {
            // Unlike EXCEPTION_INIT, the INLINE keyword is taken from the ANSI keyword set through
            // SqlEmit, which is why the internal builder types that parameter as SqlKeyword. yesNo
            // is whatever literal expression the caller supplies; no value is enforced here.
            return this.CreatePlPragmaInline(
                      Instance.Keyword(Ast.Keyword.Pragma, comments)
                    , SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Inline, comments)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , subProgram
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
                    , yesNo
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraPlPragmaInline CreatePlPragmaInline(OraKeyword pragma, SqlKeyword inline, SqlPunctuator lpar, SqlName subProgram, SqlPunctuator comma, SqlLiteralExpr yesNo, SqlPunctuator rpar)
        {
            return new OraPlPragmaInline(pragma, inline, lpar, subProgram, comma, yesNo, rpar);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "PRAGMA",
        ///   "RESTRICT_REFERENCES",
        ///   "("
        ///   ",",
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraPlPragmaRestrictReferences PlPragmaRestrictReferences(Choice<SqlName, SqlKeyword> nameOrDefault, Sequence<OraRestrictReferencePragmaMode> mode = null, Comments comments = default(Comments))
        {
            return this.CreatePlPragmaRestrictReferences(
                      Instance.Keyword(Ast.Keyword.Pragma, comments)
                    , Instance.Keyword(Ast.Keyword.Restrict_References, comments)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , nameOrDefault
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
                    , mode ?? Sequence<OraRestrictReferencePragmaMode>.Empty
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        /// <summary>
        /// nameOrDefault is a Choice, so either a SqlName or a SqlKeyword fills that slot; neither
        /// factory picks between them.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraPlPragmaRestrictReferences CreatePlPragmaRestrictReferences(OraKeyword pragma, OraKeyword restrict_References, SqlPunctuator lpar, Choice<SqlName, SqlKeyword> nameOrDefault, SqlPunctuator comma, Sequence<OraRestrictReferencePragmaMode> mode, SqlPunctuator rpar)
        {
            return new OraPlPragmaRestrictReferences(pragma, restrict_References, lpar, nameOrDefault, comma, mode, rpar);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "PRAGMA",
        ///   "SERIALLY_REUSABLE"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraPlPragmaSeriallyReusable PlPragmaSeriallyReusable(Comments comments = default(Comments))
        {
            // Two keyword tokens and no punctuators; the comments value is attached to both.
            return this.CreatePlPragmaSeriallyReusable(
                      Instance.Keyword(Ast.Keyword.Pragma, comments)
                    , Instance.Keyword(Ast.Keyword.Serially_Reusable, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraPlPragmaSeriallyReusable CreatePlPragmaSeriallyReusable(OraKeyword pragma, OraKeyword serially_Reusable)
        {
            return new OraPlPragmaSeriallyReusable(pragma, serially_Reusable);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "PRAGMA",
        ///   "SUPPRESSES_WARNING_%PRAGMA",
        ///   "("
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraPlPragmaSuppressesWarning PlPragmaSuppressesWarning(SqlName plsIdentifier, Comments comments = default(Comments))
        {
            return this.CreatePlPragmaSuppressesWarning(
                      Instance.Keyword(Ast.Keyword.Pragma, comments)
                    , Instance.Keyword(Ast.Keyword.Suppress_WarningPragma, comments)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , plsIdentifier
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraPlPragmaSuppressesWarning CreatePlPragmaSuppressesWarning(OraKeyword pragma, OraKeyword suppress_WarningPragma, SqlPunctuator lpar, SqlName plsIdentifier, SqlPunctuator rpar)
        {
            return new OraPlPragmaSuppressesWarning(pragma, suppress_WarningPragma, lpar, plsIdentifier, rpar);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "PRAGMA",
        ///   "UDF"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraPlPragmaUdf PlPragmaUdf(Comments comments = default(Comments))
        {
            // Takes no arguments besides comments and creates no punctuators.
            return this.CreatePlPragmaUdf(
                      Instance.Keyword(Ast.Keyword.Pragma, comments)
                    , Instance.Keyword(Ast.Keyword.Udf, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraPlPragmaUdf CreatePlPragmaUdf(OraKeyword pragma, OraKeyword udf)
        {
            return new OraPlPragmaUdf(pragma, udf);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   ","<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraRestrictReferencePragmaMode RestrictReferencePragmaMode(OraRestrictReferencePragmaKeyword keyword, bool? comma = default(bool?), Comments comments = default(Comments))
        {
            // Whether the trailing comma exists is decided by comma ??
            // restrictReferencePragmaModeCommaDefaultValue. true gives a Comma punctuator cast to
            // Option<SqlPunctuator>, false gives Option.Empty, and null defers to the instance
            // field. For example, building two modes with comma: true for the first and comma:
            // false for the second gives the first a trailing comma token and the second none. The
            // keyword is used as given.
            return this.CreateRestrictReferencePragmaMode(
                      keyword
                    , (comma ?? this.restrictReferencePragmaModeCommaDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty
                    );
        }

        /// <summary>
        /// Receives the comma already as an Option, so callers of this builder decide its presence
        /// themselves instead of through the default field.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraRestrictReferencePragmaMode CreateRestrictReferencePragmaMode(OraRestrictReferencePragmaKeyword keyword, Option<SqlPunctuator> comma)
        {
            return new OraRestrictReferencePragmaMode(keyword, comma);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "FOR",
        ///   "QUERY HIGH",
        ///   "QUERY LOW",
        ///   "COMPRESS CAPACITY HIGH",
        ///   "COMPRESS CAPACITY LOW",
        ///   "COMPRESS FOR OLTP"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraQueryOrCapacityHighOrLowStatement QueryOrCapacityHighOrLowStatement(ForCompressKeyword keyword, OraHighOrLowKeyword keywordLH = null, Comments comments = default(Comments))
        {
            // The keyword value is turned into an OraForCompressKeyword token by
            // Instance.ForCompressKeyword, which also receives comments. keywordLH is optional,
            // wrapped with Option.New, and gets no comments value here.
            return this.CreateQueryOrCapacityHighOrLowStatement(
                      Instance.ForCompressKeyword(keyword, comments)
                    , Option.New(keywordLH)
                    );
        }

        /// <summary>
        /// Takes the converted keyword token, not the raw ForCompressKeyword value the public
        /// factory accepts.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraQueryOrCapacityHighOrLowStatement CreateQueryOrCapacityHighOrLowStatement(OraForCompressKeyword keyword, Option<OraHighOrLowKeyword> keywordLH)
        {
            return new OraQueryOrCapacityHighOrLowStatement(keyword, keywordLH);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "RETURNING",
        ///   "RETURN"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraReturningClause ReturningClause(OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence = null, SqlInto retuningIntoClause = null)
        {
            // This factory has no comments parameter and creates no tokens: keyword is used as
            // given, a null exprSequence becomes Sequence<SqlExpr, SqlComma>.Empty, and a null
            // retuningIntoClause is replaced by whatever SqlEmit.Instance.Into builds from a null
            // argument.
            return this.CreateReturningClause(
                      keyword
                    , exprSequence ?? Sequence<SqlExpr, SqlComma>.Empty
                    , retuningIntoClause ?? SqlEmit.Instance.Into(null)
                    );
        }

        /// <summary>
        /// retuningIntoClause is a plain SqlInto rather than an Option; the public factory
        /// substitutes a value for null before reaching here.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraReturningClause CreateReturningClause(OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence, SqlInto retuningIntoClause)
        {
            return new OraReturningClause(keyword, exprSequence, retuningIntoClause);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "ROWID",
        ///   "BETWEEN (...) AND (...)",
        ///   "INCLUDING ROWID RANGE",
        ///   "EXCLUDING ROWID RANGE"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraRowIdRange RowIdRange(Comments comments = default(Comments))
        {
            // Creates only two tokens, ROWID from the Oracle keyword set and RANGE from the ANSI
            // set. No caller input feeds this node apart from comments.
            return this.CreateRowIdRange(
                      Instance.Keyword(Ast.Keyword.Rowid, comments)
                    , SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments)
                    );
        }

        /// <summary>
        /// rowid is an OraKeyword and range a SqlKeyword, matching the two keyword sets used above.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraRowIdRange CreateRowIdRange(OraKeyword rowid, SqlKeyword range)
        {
            return new OraRowIdRange(rowid, range);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "SAMPLE",
        ///   "BLOCK",
        ///   "(",
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraSampleClause SampleClause(SqlExpr samplePercent, bool? block = default(bool?), OraSeed seed = null, Comments comments = default(Comments))
        {
            // Token order is SAMPLE, optional BLOCK, "(", samplePercent, ")", optional seed. BLOCK
            // is present when block is true and absent when it is false. When block is null, the
            // instance field sampleClauseBlockDefaultValue decides. A null seed is wrapped by
            // Option.New, and a seed node can be built with Seed below.
            return this.CreateSampleClause(
                      Instance.Keyword(Ast.Keyword.Sample, comments)
                    , (block ?? this.sampleClauseBlockDefaultValue) ? (Option<OraKeyword>)Instance.Keyword(Ast.Keyword.Block, comments) : Option<OraKeyword>.Empty
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , samplePercent
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    , Option.New(seed)
                    );
        }

        /// <summary>
        /// Both optional parts arrive as Options; samplePercent is the only required child besides
        /// the fixed tokens.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraSampleClause CreateSampleClause(OraKeyword sample, Option<OraKeyword> block, SqlPunctuator lpar, SqlExpr samplePercent, SqlPunctuator rpar, Option<OraSeed> seed)
        {
            return new OraSampleClause(sample, block, lpar, samplePercent, rpar, seed);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   []<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraSavepointClauseOrForceString SavepointClauseOrForceString(Choice<SqlSavepointClause, OraForceString> savepointClauseOrForceString)
        {
            // Creates no terminals of its own. It wraps whichever of a savepoint clause or a force
            // string the Choice holds, passing it through unchanged.
            return this.CreateSavepointClauseOrForceString(
                      savepointClauseOrForceString
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraSavepointClauseOrForceString CreateSavepointClauseOrForceString(Choice<SqlSavepointClause, OraForceString> savepointClauseOrForceString)
        {
            // The Choice is stored as given; this factory does not decide which alternative is
            // used.
            return new OraSavepointClauseOrForceString(savepointClauseOrForceString);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "SEED",
        ///   "(",
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraSeed Seed(SqlExpr seedValue, Comments comments = default(Comments))
        {
            // Builds SEED "(" value ")"; the value expression is the only caller input, and all
            // three tokens share the comments value.
            return this.CreateSeed(
                      Instance.Keyword(Ast.Keyword.Seed, comments)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , seedValue
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        /// <summary>
        /// Internal builder taking the SEED keyword, the two parentheses and the value in textual
        /// order.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraSeed CreateSeed(OraKeyword seed, SqlPunctuator lpar, SqlExpr seedValue, SqlPunctuator rpar)
        {
            return new OraSeed(seed, lpar, seedValue, rpar);
        }
        #endregion

        #region Punctuators
        #endregion

        #endregion

        #region Statements and Articles
        /// <summary>
        /// Pattern:
        /// <i>"SqlName" "[" SqlName ["," SqlName]* "]"</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "["
        ///   "]"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraCellAssignment CellAssignment(SqlName measureColumn, Sequence<IOraCellAssignmentElement> sequenceElements = null, Comments comments = default(Comments))
        {
            // Brackets, not parentheses, delimit the elements: measureColumn, "[", elements, "]".
            // A null sequenceElements becomes Sequence<IOraCellAssignmentElement>.Empty, so the
            // brackets are still created with nothing between them. This factory creates no comma
            // tokens between elements.
            return this.CreateCellAssignment(
                      measureColumn
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lbracket, comments)
                    , sequenceElements ?? Sequence<IOraCellAssignmentElement>.Empty
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rbracket, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraCellAssignment CreateCellAssignment(SqlName measureColumn, SqlPunctuator lbracket, Sequence<IOraCellAssignmentElement> sequenceElements, SqlPunctuator rbracket)
        {
            // measureColumn comes first in the node even though it precedes the bracket tokens
            // only in text; the constructor receives the same order.
            return new OraCellAssignment(measureColumn, lbracket, sequenceElements, rbracket);
        }

        /// <summary>
        /// Pattern:
        /// <i>"SqlExpr"</i>
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraCellAssignmentElementExpr CellAssignmentElementExpr(SqlExpr expr)
        {
            // Wraps one expression unchanged; no tokens or comments are added.
            return this.CreateCellAssignmentElementExpr(
                      expr
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraCellAssignmentElementExpr CreateCellAssignmentElementExpr(SqlExpr expr)
        {
            return new OraCellAssignmentElementExpr(expr);
        }

        /// <summary>
        /// Pattern:
        /// <i>"IGNORE | KEEP" ["NAV"] ["UNIQUE" ["DIMENSION" | "SINGLE REFERENCE"]]</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "IGNORE",
        ///   "KEEP",
        ///   "NAV"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraCellReferenceOptions CellReferenceOptions(OraIgnoreKeepKeyword ignoreKeep = null, bool? nav = default(bool?), OraCellUniqueOption cellUniqueOption = null, Comments comments = default(Comments))
        {
            // All three parts are optional. NAV is included when nav is true, left out when it is
            // false, and follows cellReferenceOptionsNavDefaultValue when it is null. ignoreKeep
            // and cellUniqueOption go through Option.New. Called with no arguments, the node's
            // content therefore depends only on that default field.
            return this.CreateCellReferenceOptions(
                      Option.New(ignoreKeep)
                    , (nav ?? this.cellReferenceOptionsNavDefaultValue) ? (Option<OraKeyword>)Instance.Keyword(Ast.Keyword.Nav, comments) : Option<OraKeyword>.Empty
                    , Option.New(cellUniqueOption)
                    );
        }

        /// <summary>
        /// Picks the constructor overload according to whether any of the three parts is present.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraCellReferenceOptions CreateCellReferenceOptions(Option<OraIgnoreKeepKeyword> ignoreKeep, Option<OraKeyword> nav, Option<OraCellUniqueOption> cellUniqueOption)
        {
            // For example, CellReferenceOptions() with a false NAV default gives three empty
            // Options and takes this branch, while passing nav: true puts a NAV keyword in nav and
            // skips it.
            if (!ignoreKeep.HasValue && !nav.HasValue && !cellUniqueOption.HasValue)
            {
                // A default LocationInfo is created locally because that overload takes it as a
                // ref parameter; it is used only in the all-empty case.
                LocationInfo locationInfo = default(LocationInfo);
                return new OraCellReferenceOptions(ignoreKeep, nav, cellUniqueOption, ref locationInfo);
            }
            // At least one part is present at this point, so the overload without a LocationInfo
            // is used.
            return new OraCellReferenceOptions(ignoreKeep, nav, cellUniqueOption);
        }

        /// <summary>
        /// Pattern:
        /// <i>"DIMENSION"</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "DIMENSION"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraCellUniqueDimension CellUniqueDimension(Comments comments = default(Comments))
        {
            // A single DIMENSION keyword token carrying the given comments.
            return this.CreateCellUniqueDimension(
                      Instance.Keyword(Ast.Keyword.Dimension, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraCellUniqueDimension CreateCellUniqueDimension(OraKeyword dimension)
        {
            return new OraCellUniqueDimension(dimension);
        }

        /// <summary>
        /// Pattern:
        /// <i>"UNIQUE" ["DIMENSION" | "SINGLE REFERENCE"]</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "UNIQUE"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraCellUniqueOption CellUniqueOption(IOraCellUniqueMode mode, Comments comments = default(Comments))
        {
            // UNIQUE comes from the ANSI keyword set. mode is required and is passed as given,
            // without Option wrapping, so the node always holds UNIQUE followed by the supplied
            // mode value.
            return this.CreateCellUniqueOption(
                      SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments)
                    , mode
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraCellUniqueOption CreateCellUniqueOption(SqlKeyword unique, IOraCellUniqueMode mode)
        {
            // unique is a SqlKeyword, and mode is typed only by the IOraCellUniqueMode interface.
            return new OraCellUniqueOption(unique, mode);
        }

        /// <summary>
        /// Pattern:
        /// <i>"SINGLE REFERENCE"</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "SINGLE REFERENCE"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraCellUniqueSingle CellUniqueSingle(Comments comments = default(Comments))
        {
            // SINGLE REFERENCE is built as two separate Oracle keyword tokens, each receiving the
            // same comments.
            return this.CreateCellUniqueSingle(
                      Instance.Keyword(Ast.Keyword.Single, comments)
                    , Instance.Keyword(Ast.Keyword.Reference, comments)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraCellUniqueSingle CreateCellUniqueSingle(OraKeyword single, OraKeyword reference)
        {
            return new OraCellUniqueSingle(single, reference);
        }

        /// <summary>
        /// Pattern:
        /// <i>["MAIN" SqlName] ModelColumnClauses [CellReferenceOptions] ModelRulesClause</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "MAIN"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraMainModel MainModel(OraModelColumnClauses modelColumnClauses, bool? main = default(bool?), SqlName name = null, OraCellReferenceOptions cellReferenceOptions = null, OraModelRulesClause modelRulesClause = null, Comments comments = default(Comments))
        {
            // MAIN follows main, or mainModelMainDefaultValue when main is null. name is wrapped
            // with Option.New independently of MAIN, so this factory does not tie a name to the
            // keyword. When modelRulesClause is null, Instance.ModelRulesClause() is called with
            // no arguments. That gives no RULES header, an empty element sequence and a "(" ")"
            // pair, and those parentheses get default comments rather than the comments passed
            // here.
            return this.CreateMainModel(
                      (main ?? this.mainModelMainDefaultValue) ? (Option<OraKeyword>)Instance.Keyword(Ast.Keyword.Main, comments) : Option<OraKeyword>.Empty
                    , Option.New(name)
                    , modelColumnClauses
                    , Option.New(cellReferenceOptions)
                    , modelRulesClause ?? Instance.ModelRulesClause()
                    );
        }

        /// <summary>
        /// modelRulesClause is not an Option, so on the public path a rules clause object is always
        /// supplied.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraMainModel CreateMainModel(Option<OraKeyword> main, Option<SqlName> name, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions, OraModelRulesClause modelRulesClause)
        {
            return new OraMainModel(main, name, modelColumnClauses, cellReferenceOptions, modelRulesClause);
        }

        /// <summary>
        /// Pattern:
        /// <i>"MODEL" [ ["CELL REFERENCE" [..], "RETURN [ALL] ROWS"] | [..] ]  [ReferenceModel]* [MainModel]</i>
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraModelClause ModelClause(OraMainModel mainModel, OraCellReferenceOptions cellReferenceOptions = null, OraReturnRowClause returnRowClause = null, OraReferenceModel referenceModel = null, Comments comments = default(Comments))
        {
            // MODEL is the only token this factory creates. cellReferenceOptions, returnRowClause
            // and referenceModel are each a single optional node wrapped with Option.New, and
            // mainModel is required and passed last.
            return this.CreateModelClause(
                      Instance.Keyword(Ast.Keyword.Model, comments)
                    , Option.New(cellReferenceOptions)
                    , Option.New(returnRowClause)
                    , Option.New(referenceModel)
                    , mainModel
                    );
        }

        /// <summary>
        /// Argument order follows the text: MODEL, cell reference options, return-row clause,
        /// reference model, main model.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraModelClause CreateModelClause(OraKeyword model, Option<OraCellReferenceOptions> cellReferenceOptions, Option<OraReturnRowClause> returnRowClause, Option<OraReferenceModel> referenceModel, OraMainModel mainModel)
        {
            return new OraModelClause(model, cellReferenceOptions, returnRowClause, referenceModel, mainModel);
        }

        /// <summary>
        /// Pattern:
        /// <i>"PARTITION BY (SqlExpr)" "DIMENSION BY (SqlExpr)" "MEASURES (SqlExpr)"</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "PARTITION BY (...)",
        ///   "DIMENSION",
        ///   "BY",
        ///   "MEASURES"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraModelColumnClauses ModelColumnClauses(SqlExpr parenthesizedDimensionExpr, SqlExpr parenthesizedMeasureExpr, OraPartitionByExpression partitionByExpr = null, Comments comments = default(Comments))
        {
            // DIMENSION, BY and MEASURES are always created, with BY taken from the ANSI set. The
            // optional PARTITION BY part comes first as a prebuilt OraPartitionByExpression. No
            // parenthesis tokens are created for the dimension and measure expressions; they are
            // used exactly as given.
            return this.CreateModelColumnClauses(
                      Option.New(partitionByExpr)
                    , Instance.Keyword(Ast.Keyword.Dimension, comments)
                    , SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments)
                    , parenthesizedDimensionExpr
                    , Instance.Keyword(Ast.Keyword.Measures, comments)
                    , parenthesizedMeasureExpr
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraModelColumnClauses CreateModelColumnClauses(Option<OraPartitionByExpression> partitionByExpr, OraKeyword dimension, SqlKeyword by, SqlExpr parenthesizedDimensionExpr, OraKeyword measures, SqlExpr parenthesizedMeasureExpr)
        {
            // Six children in textual order, of which only partitionByExpr is optional.
            return new OraModelColumnClauses(partitionByExpr, dimension, by, parenthesizedDimensionExpr, measures, parenthesizedMeasureExpr);
        }

        /// <summary>
        /// Pattern:
        /// <i>"ITERATE" "(number)" ["UNTIL" "(condition)"]</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "ITERATE",
        ///   "("
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraModelIterateClause ModelIterateClause(SqlExpr number, OraUntilCondition untilCondition = null, Comments comments = default(Comments))
        {
            // Builds ITERATE "(" number ")" followed by an optional UNTIL condition. number is any
            // SqlExpr and is not checked to be a literal.
            return this.CreateModelIterateClause(
                      Instance.Keyword(Ast.Keyword.Iterate, comments)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , number
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    , Option.New(untilCondition)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraModelIterateClause CreateModelIterateClause(OraKeyword iterate, SqlPunctuator lpar, SqlExpr number, SqlPunctuator rpar, Option<OraUntilCondition> untilCondition)
        {
            // untilCondition stays an Option, so an iterate clause without UNTIL is stored with an
            // empty value.
            return new OraModelIterateClause(iterate, lpar, number, rpar, untilCondition);
        }

        /// <summary>
        /// <b>Terminals:</b>
        ///   "(",
        ///   ")"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraModelRulesClause ModelRulesClause(OraModelRulesClauseRules rules = null, Sequence<OraModelRulesElement, SqlComma> modelRulesElement = null, Comments comments = default(Comments))
        {
            // MainModel calls this with no arguments as its default rules clause. A null rules
            // header is wrapped by Option.New and a null element sequence becomes
            // Sequence<OraModelRulesElement, SqlComma>.Empty, while "(" and ")" are always
            // created.
            return this.CreateModelRulesClause(
                      Option.New(rules)
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    , modelRulesElement ?? Sequence<OraModelRulesElement, SqlComma>.Empty
                    , SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    );
        }

        /// <summary>
        /// rules precedes the parentheses, matching the position of the RULES header before "(" in
        /// the text.
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraModelRulesClause CreateModelRulesClause(Option<OraModelRulesClauseRules> rules, SqlPunctuator lpar, Sequence<OraModelRulesElement, SqlComma> modelRulesElement, SqlPunctuator rpar)
        {
            return new OraModelRulesClause(rules, lpar, modelRulesElement, rpar);
        }

        /// <summary>
        /// 1. Pattern:
        /// <i>[1] [2] [3]</i>
        /// <br /><br />
        /// <b>Terminals:</b>
        ///   "RULES"<br />
        /// </summary>
        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        public OraModelRulesClauseRules ModelRulesClauseRules(OraUpdateUpsertAll updateUpsert = null, OraAutomaticSequentialOrder automaticSequential = null, OraModelIterateClause modelIterateClause = null, Comments comments = default(Comments))
        {
            // RULES is always created when this node is built. The three following parts are each
            // optional, wrapped with Option.New and kept in the order update/upsert,
            // automatic/sequential, iterate clause, and the last of these can come from
            // ModelIterateClause.
            return this.CreateModelRulesClauseRules(
                      Instance.Keyword(Ast.Keyword.Rules, comments)
                    , Option.New(updateUpsert)
                    , Option.New(automaticSequential)
                    , Option.New(modelIterateClause)
                    );
        }

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "Generated")]
        [ExcludeFromCodeCoverage]
        internal OraModelRulesClauseRules CreateModelRulesClauseRules(OraKeyword rules, Option<OraUpdateUpsertAll> updateUpsert, Option<OraAutomaticSequentialOrder> automaticSequential, Option<OraModelIterateClause> modelIterateClause)
        {
            // Stores the RULES keyword and the three Options as given; empty Options mark the
            // parts that were left out.
            return new OraModelRulesClauseRules(rules, updateUpsert, automaticSequential, modelIterateClause);
        }
        #endregion
        #endregion
    }
}
