/*
 * Extends the ANSI SQL parser with DB2 handling: extra reserved function names, extra keywords
 * that may act as identifiers, a DB2 scanner, and factory methods that turn tokens and parsed
 * parts into DB2 AST nodes. Construction first runs the base constructor with the DB2 enum
 * utilities, then merges the DB2 reserved-name sets into the inherited ones. While parsing,
 * IsIdent and IsSqlStart decide how a token is treated. The factories build the tree. A null token
 * becomes a null atom, so optional parts of a clause that were not present can be passed straight
 * through.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using RecoverySetup = Zenletia.Common.Tools.Parser.RecoverySetup;
using static Miberia.DB2.Sql.Parser.Tokens;
using static Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
        #region Collections with matching keys
        /// <summary>
        /// Token kinds added to the inherited ReservedFunctionNames by SetReservedFunctionNames.
        /// They are read once, in the constructor, so changing this property later does not change
        /// the merged set.
        /// </summary>
        protected virtual HashSet<int> Db2ReservedFunctionNames { get; set; } = new HashSet<int>()
        {
            _BIGINT,
            _BLOB,
            _BOOLEAN,
            _CHAR,
            _CLOB,
            _CONCAT_KEYWORD,
            _DEC,
            _DECFLOAT,
            _DECIMAL,
            _FLOAT,
            _GRAPHIC,
            _INT,
            _INTEGER,
            _INTERVAL,
            _LEFT,
            _NCLOB,
            _REPLACE,
            _RIGHT,
            _SMALLINT,
            _VALUES,
            _VARBINARY,
            _VARCHAR,
            _XMLCAST
        };

        /// <summary>
        /// Keyword token kinds that IsIdent accepts as identifiers before asking the base parser.
        /// Each token is matched by its kind, not its text. SET, WAIT and PERIOD are listed here
        /// and are also removed from the reserved function names at construction.
        /// </summary>
        private HashSet<int> idents = new HashSet<int>
        {
            _ACCORDING,
            _ACCTNG,
            _ACTIVATE,
            _ADAPTIVE,
            _AGE,
            _ANALYZE_TABLE,
            _APPEND,
            _APPLNAME,
            _ARRAY_EXISTS,
            _AS,
            _ASYNCHRONY,
            _AT,
            _ATTACH,
            _AUDIT,
            _BIGINT,
            _BLOB,
            _BLOCKINSERT,
            _BOOLEAN,
            _BSON,
            _BUILD,
            _CALLER,
            _CARDINALITY,
            _CHANGE,
            _CHANGED,
            _CHANGES,
            _CHAR,
            _CLIENT,
            _CLIENT_ACCTNG,
            _CLIENT_APPLNAME,
            _CLIENT_USERID,
            _CLIENT_WRKSTNNAME,
            _CLOB,
            _CODEUNITS16,
            _CODEUNITS32,
            _COLLECTION,
            _COLUMN_NAMES,
            _COMPACT,
            _COMPRESS,
            _COMPRESSION,
            _CONSTANT,
            _CONTROL,
            _COPY_,
            _CS,
            _DATETIMEDELIM,
            _DATE_FORMAT,
            _DAYS,
            _DB2SQL,
            _DB2_RETURN_STATUS,
            _DB2_SQL_NESTING_LEVEL,
            _DB2_TOKEN_STRING,
            _DBINFO,
            _DBPARTITIONNUM,
            _DEACTIVATE,
            _DEC,
            _DECIMAL,
            _DEFER,
            _DEFINE,
            _DEFINITION,
            _DEGREE,
            _DETACH,
            _DETAILED,
            _DETERMINED,
            _DETERMINISTIC,
            _DIMENSIONS,
            _DISTRIBUTION,
            _EBCDIC,
            _ENABLE,
            _EXACT,
            _EXCLUSIVE,
            _EXTEND,
            _EXTENSION,
            _EXTENTSIZE,
            _FEDERATED,
            _FEDERATED_TOOL,
            _FENCED,
            _FILE_FORMAT,
            _FILLRECORD,
            _FIXED,
            _FLOAT,
            _FREEPAGE,
            _FROM_,
            _FUNCTION,
            _G,
            _GBPCACHE,
            _GLOBAL,
            _GRAPHIC,
            _GROUP,
            _GROUPS,
            _HASHING,
            _HIDDEN,
            _HIGH,
            _HISTORY,
            _ID,
            _IGNOREZERO,
            _IMPLEMENTATION,
            _IMPLICIT,
            _IMPLICITLY,
            _INCLUDEHEADER,
            _INCLUDEHIDDEN,
            _INDEXES,
            _INSERT,
            _INT,
            _INTEGER,
            _INTERVAL,
            _JSON_EXISTS,
            _K,
            _KEYS,
            _LANGUAGE,
            _LC_MESSAGES,
            _LC_TIME,
            _LEFT,
            _LEVELTWO,
            _LFINSTRING,
            _LOCALE,
            _LOCATION,
            _LOCKED,
            _LOCKS,
            _LOGGED,
            _LONGVAR,
            _LOW,
            _MATCHING,
            _MAXERRORS,
            _MAXROWS,
            _MAX_ERRORS,
            _MAX_ROWS,
            _MDC,
            _MERIDIANDELIM,
            _MINPCTUSED,
            _MINUTES,
            _MISSING,
            _MIXED,
            _MODE,
            _MOVEMENT,
            _NAMESPACE,
            _NCLOB,
            _NEW,
            _NOLOG,
            _NOWAIT,
            _NULLVALUE,
            _NULL_VALUE,
            _NUM,
            _OCTETS,
            _OFFSET,
            _OLD,
            _OPTIONS,
            _ORGANIZATION,
            _ORGANIZE,
            _OUTCOME,
            _OWNER,
            _PACKAGE,
            _PAGE,
            _PART,
            _PARTITIONED,
            _PCTFREE,
            _PERIOD,
            _PLAN,
            _PORTION,
            _PREDICATES,
            _PREVIOUS,
            _PROFILE,
            _PROPAGATE,
            _QUOTEDNULL,
            _QUOTEDVALUE,
            _REF,
            _REMOTESOURCE,
            _REPEAT,
            _REPLICATED,
            _REQUEST,
            _REQUIRE,
            _REQUIREQUOTES,
            _REVERSE,
            _REVOKE,
            _RIGHT,
            _ROLLOUT,
            _ROUNDING,
            _ROWS,
            _RR,
            _RS,
            _SAMPLED,
            _SBCS,
            _SCANS,
            _SECURED,
            _SELECTIVITY,
            _SET,
            _SHARE,
            _SINGLE,
            _SKIPROWS,
            _SKIP_ROWS,
            _SMALLINT,
            _SNAPSHOT,
            _SOCKETBUFSIZE,
            _SPECIFICATION,
            _SPLIT,
            _SQL,
            _SQL_CCFLAGS,
            _STARTING,
            _STATISTICS,
            _STORES,
            _STRICTNUMERIC,
            _STRING_DELIMITER,
            _SYSDATE,
            _SYSPROC,
            _SYSTEM,
            _TAG,
            _TEMPORAL,
            _TEXT,
            _TIMEDELIM,
            _TIMEEXTRAZEROS,
            _TIMEOUT,
            _TIMEROUNDNANOS,
            _TIMESTAMPFORMAT,
            _TIMEZONE,
            _TIME_FORMAT,
            _TOKEN,
            _TO_,
            _TRIMBLANKS,
            _TRIM_NULLS,
            _TRUNCATE_STRING,
            _TRUNCSTRING,
            _TYPES,
            _UNCHECKED,
            _UNICODE,
            _UNSAMPLED,
            _UNTIL,
            _UR,
            _URI,
            _USE,
            _USERID,
            _VALUES,
            _VARBINARY,
            _VARCHAR,
            _WAIT,
            _WRKSTNNAME,
            _XMLCAST,
            _XMLPARSE,
            _XMLSCHEMA,
            _YES
        };
        /// <summary>
        /// Text counterpart of Db2ReservedFunctionNames, merged into ReservedFunctionNamesValues at
        /// construction. The two sets are not one-to-one: REPEAT appears only here, and VALUES and
        /// XMLCAST appear only in the token-kind set.
        /// </summary>
        protected virtual HashSet<string> Db2ReservedFunctionNamesValues { get; set; } = new HashSet<string>()
        {
            "BIGINT",
            "BLOB",
            "BOOLEAN",
            "CHAR",
            "CLOB",
            "CONCAT",
            "DEC",
            "DECFLOAT",
            "DECIMAL",
            "FLOAT",
            "GRAPHIC",
            "INT",
            "INTEGER",
            "INTERVAL",
            "LEFT",
            "NCLOB",
            "REPEAT",
            "REPLACE",
            "RIGHT",
            "SMALLINT",
            "VARBINARY",
            "VARCHAR"
        };
        #endregion

        /// <summary>
        /// Both arguments are optional, so an instance can be built with no error customizer
        /// outside a dynamic SQL context. The base constructor runs first with the DB2 enum
        /// utilities, and only then does the body merge the DB2 names into the base sets.
        /// </summary>
        public Db2Parser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, Db2EnumValuesUtils.Instance, isDynamicSqlContext)
        {
            // The base constructor has already run at this point, so the base sets exist and can
            // be extended.
            SetReservedFunctionNames();
        }

        public override bool IsSqlStart(Token token)
        {
            // Matches on the token text (token.val), not its kind. A token counts as a SQL start
            // if either SqlDataStartTokens contains its text or the base rule accepts it.
            return
                SqlDataStartTokens.Contains(token.val)
                || base.IsSqlStart(token);
        }

        /// <summary>
        /// Removals come after the unions. SET, WAIT and PERIOD therefore end up absent from both
        /// inherited sets, whichever set had contributed them. Token kinds and text values are
        /// edited in pairs so the two sets stay consistent for these names.
        /// </summary>
        private void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(Db2ReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(Db2ReservedFunctionNamesValues);

            // Each Remove call on a name that is not present just returns false, so this sequence
            // is harmless when a name was never added.
            ReservedFunctionNames.Remove(_SET);
            ReservedFunctionNamesValues.Remove("SET");
            ReservedFunctionNames.Remove(_WAIT);
            ReservedFunctionNamesValues.Remove("WAIT");
            ReservedFunctionNames.Remove(_PERIOD);
            ReservedFunctionNamesValues.Remove("PERIOD");
        }

        /// <summary>
        /// The DB2 set is checked first, so a token kind in idents is an identifier no matter what
        /// the base rule says. Every other token falls back to the base decision.
        /// </summary>
        protected override bool IsIdent(Token token)
        {
            if (idents.Contains(token.kind))
                return true;

            return base.IsIdent(token);
        }

        /// <summary>
        /// Each call creates a new DB2 Scanner over the given buffer, typed as the ANSI SQL scanner
        /// for callers that need that base type.
        /// </summary>
        protected override AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }
        /// <summary>
        /// Returns the same DB2 Scanner type as GetScanner, but typed as the common tools scanner.
        /// Keeping the two in step means both paths tokenize with DB2 rules.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        #region Atoms

        /// <summary>
        /// Builds a DB2 keyword atom from the token text and the given kind. Position and other
        /// metadata come from CreateAtomMetadata, which fills the local struct passed by reference
        /// and returns it by reference. A null token, such as an optional keyword that was absent,
        /// gives null instead of an atom.
        /// </summary>
        protected virtual Db2Keyword ToAtom(Token tk, Ast.Keyword kind)
        {
            if (tk == null)
                return null;

            AtomMetadata metadata = new AtomMetadata();

            return new Db2Keyword(tk.val, kind, ref this.CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Punctuator counterpart of the keyword ToAtom. It follows the same null rule and the same
        /// metadata steps.
        /// </summary>
        protected virtual Db2Punctuator ToAtom(Token tk, Ast.Punctuator kind)
        {
            if (tk == null)
                return null;

            AtomMetadata metadata = new AtomMetadata();

            return new Db2Punctuator(tk.val, kind, ref this.CreateAtomMetadata(tk, ref metadata, false));
        }

        #endregion

        /// <summary>
        /// The semicolon is optional: when it is null, the statement is wrapped with a null
        /// punctuator atom.
        /// </summary>
        protected virtual Db2Stat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            return new Db2Stat(stat, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));
        }

        /// <summary>
        /// Pairs the PCTFREE keyword atom with its literal value. The literal is passed on
        /// unchanged.
        /// </summary>
        protected virtual Db2Pctfree CreatePctfree(Token tkpctfree, SqlLiteralExpr literalExpr)
        {
            return new Db2Pctfree(ToAtom(tkpctfree, Ast.Keyword.PCTFREE), literalExpr);
        }

        /// <summary>
        /// Passes the column name, the starting and ending clauses and their constants straight to
        /// the node, with no token conversion. Any of them may be null if the grammar allowed it.
        /// </summary>
        protected virtual Db2SequenceKeySpecElement CreateSequenceKeySpecElement(SqlName columnName, Db2StartingClause sequenceStarting, SqlLiteralExpr constant, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2)
        {
            return new Db2SequenceKeySpecElement(columnName, sequenceStarting, constant, sequenceEnding, constant2);
        }

        /// <summary>
        /// The leading keyword is built by CreateUserGroupRoleKeyword, not by ToAtom, and is then
        /// paired with the role name.
        /// </summary>
        protected virtual Db2RoleName CreateRoleName(Token token, SqlName name)
        {
            return new Db2RoleName(CreateUserGroupRoleKeyword(token), name);
        }


        /// <summary>
        /// Wraps the single CONTROL keyword token as an action node.
        /// </summary>
        protected virtual Db2ControlAction CreateControlAction(Token control)
        {
            return new Db2ControlAction(ToAtom(control, Ast.Keyword.CONTROL));
        }

        /// <summary>
        /// Builds the two-keyword ENDING AT pair. ENDING uses the DB2 keyword enum, while AT comes
        /// from the ANSI keyword enum.
        /// </summary>
        private Db2EndingAt CreateEndingAtClause(Token endingToken, Token atToken)
        {
            return new Db2EndingAt(ToAtom(endingToken, Ast.Keyword.ENDING), ToAtom(atToken, Miberia.AnsiSql.AST.Keyword.At));
        }

        /// <summary>
        /// Uses the ANSI VALUES keyword kind rather than a DB2-specific one.
        /// </summary>
        private Db2Values CreateValuesClause(Token valuesToken)
        {
            return new Db2Values(ToAtom(valuesToken, AnsiSql.AST.Keyword.Values));
        }

        /// <summary>
        /// The mapper resolves the token to an AllowDisallow value, using the enum type name as a
        /// lookup key. The keyword atom is then built with the same metadata steps as ToAtom. A
        /// null token gives null. The other private Create...KeywordAST helpers below follow this
        /// pattern with their own enums.
        /// </summary>
        private Db2AllowDisallowKeyword CreateAllowDisallowKeywordAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(AllowDisallow).Name;
                var kind = mapper.GetKeyword<AllowDisallow>(token, name);
                var metadata = new AtomMetadata();
                return new Db2AllowDisallowKeyword(token.val, kind, ref this.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// Same mapping pattern as CreateAllowDisallowKeywordAST, using the AddSetDrop enum.
        /// </summary>
        private Db2AddSetDropKeyword CreateAddSetDropAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(AddSetDrop).Name;
                var kind = mapper.GetKeyword<AddSetDrop>(token, name);
                var metadata = new AtomMetadata();
                return new Db2AddSetDropKeyword(token.val, kind, ref this.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// Maps the token with the UniqueCheckConstraint enum, although the result is stored as a
        /// check-or-constraint keyword node.
        /// </summary>
        private Db2CheckConstraintKeyword CreateCheckOrConstraintAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(UniqueCheckConstraint).Name;
                var kind = mapper.GetKeyword<UniqueCheckConstraint>(token, name);
                var metadata = new AtomMetadata();
                return new Db2CheckConstraintKeyword(token.val, kind, ref this.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// The elements and their separating commas are combined by ToCommaSeq. The lists are
        /// passed as given, so they must line up the way ToCommaSeq expects. The token named
        /// tkvalue is classified through the AllowDisallow mapping, and tkoverflow becomes an
        /// OVERFLOW keyword. Any of these optional tokens may be null and then becomes a null atom.
        /// </summary>
        protected virtual Db2SequenceKeySpec CreateSequenceKeySpec(Token tklpar, IList<Db2SequenceKeySpecElement> elements,
            IList< Token> commas, Token tkrpar, Token tkvalue, Token tkoverflow, Db2Pctfree pctfree)
        {
            return new Db2SequenceKeySpec(ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(elements, commas), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                CreateAllowDisallowKeywordAST(tkvalue),
                    ToAtom(tkoverflow, AnsiSql.AST.Keyword.Overflow)
                , pctfree);
        }

        #region Organize By
        /// <summary>
        /// Same mapping pattern, using the RowColumn enum, for the ORGANIZE BY variant that is a
        /// single keyword.
        /// </summary>
        private Db2RowColumnKeyword CreateRowColumnKeywordAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(RowColumn).Name;
                var kind = mapper.GetKeyword<RowColumn>(token, name);
                var metadata = new AtomMetadata();
                return new Db2RowColumnKeyword(token.val, kind, ref this.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// Wraps the mapped ROW/COLUMN keyword. A null token gives a node holding a null keyword.
        /// </summary>
        protected virtual Db2OrganizeByRowColumn CreateDb2OrganizeByRowColumn(Token tk)
        {
            return new Db2OrganizeByRowColumn(CreateRowColumnKeywordAST(tk));
        }

        /// <summary>
        /// Converts four tokens, in order, into the ROW, USING, INSERT and TIME keyword atoms, all
        /// taken from the ANSI keyword enum.
        /// </summary>
        protected virtual Db2OrganizeByInsertTime CreateOrganizeByInsertTime(
            Token tkrow, Token tkusing, Token tkinsert, Token tktime)
        {
            return new Db2OrganizeByInsertTime(ToAtom(tkrow, AnsiSql.AST.Keyword.Row), ToAtom(tkusing, AnsiSql.AST.Keyword.Using),
                ToAtom(tkinsert, AnsiSql.AST.Keyword.Insert), ToAtom(tktime, AnsiSql.AST.Keyword.Time));
        }

        /// <summary>
        /// Builds the ROW, USING, KEY and SEQUENCE atoms and attaches the sequence key
        /// specification that was already parsed. SEQUENCE uses the Sequence_ member of the ANSI
        /// enum.
        /// </summary>
        protected virtual Db2OrganizeByKeySequence CreateOrganizeByKeySequence(Token tkrow, Token tkusing,
            Token tkkey, Token tkseq, Db2SequenceKeySpec sequenceKey)
        {
            return new Db2OrganizeByKeySequence(ToAtom(tkrow, AnsiSql.AST.Keyword.Row), ToAtom(tkusing, AnsiSql.AST.Keyword.Using),
                ToAtom(tkkey, AnsiSql.AST.Keyword.Key), ToAtom(tkseq, AnsiSql.AST.Keyword.Sequence_), sequenceKey);
        }

        /// <summary>
        /// DIMENSIONS keyword, parentheses and a comma-separated element list. The elements and
        /// commas are combined by ToCommaSeq in the same way as in CreateSequenceKeySpec.
        /// </summary>
        protected virtual Db2DimensionsClause CreateDimensionsClause(Token tkdimensions, Token tklpar, IList<Db2DimensionsClauseElement> elements, IList<Token> commas, Token tkrpar)
        {
            return new Db2DimensionsClause(ToAtom(tkdimensions, Ast.Keyword.DIMENSIONS), ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(elements, commas), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Prefixes the dimensions clause that was already built with the ROW and USING keyword
        /// atoms.
        /// </summary>
        protected virtual Db2OrganizeByDimensionsClause CreateOrganizeByDimensionsClause(Token tkrow, Token tkusing, Db2DimensionsClause dimensionsClause)
        {
            return new Db2OrganizeByDimensionsClause(ToAtom(tkrow, AnsiSql.AST.Keyword.Row), ToAtom(tkusing, AnsiSql.AST.Keyword.Using),
                dimensionsClause);
        }

        /// <summary>
        /// Wraps a set query as the target of an insert, with no tokens of its own.
        /// </summary>
        protected virtual Db2InsertionQueryTarget CreateInsertionTargetName(ISqlSetQuery query)
        {
            return new Db2InsertionQueryTarget(query);
        }

        /// <summary>
        /// Combines the column list, the included columns and the values statement, all already
        /// parsed and passed through unchanged.
        /// </summary>
        protected virtual Db2InsertIntoValues CreateInsertIntoValues(SqlInsertColumnList insertionColumnList, Db2IncludeColumns includeColumns, ISqlStatement values)
        {
            return new Db2InsertIntoValues(insertionColumnList, includeColumns ,values);
        }

        /// <summary>
        /// Each element holds either a single name or a column list, carried as a Choice without
        /// converting it.
        /// </summary>
        protected virtual Db2DimensionsClauseElement CreateDimensionsClauseElement(Choice<SqlName, SqlColumnNameList> value)
        {
            return new Db2DimensionsClauseElement(value);
        }

        /// <summary>
        /// Pairs the ORGANIZE and BY atoms with whichever organize-by form the parser built, such
        /// as the row/column, insert-time, key-sequence or dimensions nodes from the methods above.
        /// </summary>
        protected virtual Db2OrganizeBy CreateOrganizeBy(Token tkorganize, Token tkby, Db2OrganizeByValue value)
        {
            return new Db2OrganizeBy(ToAtom(tkorganize, Ast.Keyword.ORGANIZE), ToAtom(tkby, AnsiSql.AST.Keyword.By), value);
        }

        #endregion Organize By


        /// <summary>
        /// Same mapping pattern, using the NoneChanges enum. A null token gives null.
        /// </summary>
        private Db2NoneChangesKeyword CreateNoneChangesKeywordAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(NoneChanges).Name;
                var kind = mapper.GetKeyword<NoneChanges>(token, name);
                var metadata = new AtomMetadata();
                return new Db2NoneChangesKeyword(token.val, kind, ref this.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// Builds DATA and CAPTURE atoms, and the trailing token is classified through the
        /// NoneChanges mapping.
        /// </summary>
        protected virtual Db2DataCapture CreateDataCapture(Token tkdata, Token tkcapture, Token tk)
        {
            return new Db2DataCapture(ToAtom(tkdata, AnsiSql.AST.Keyword.Data), ToAtom(tkcapture, Ast.Keyword.CAPTURE), CreateNoneChangesKeywordAST(tk));
        }
    }
}
