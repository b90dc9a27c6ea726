/*
 * Tokenizes PostgreSQL input on top of the ANSI SQL scanner it derives from. It adds PostgreSQL
 * keyword literals, a table-driven automaton for dollar-quoted strings, quoted hex-digit literals
 * and multi-character operators, and hand-written routines for E-strings, dollar tags, END$ and
 * user-defined operators. NextTokenImpl runs the automaton only for characters listed in the
 * static start table, and hands control to the base scanner otherwise or when a match cannot
 * complete. ExtendedScan and ExtendedOnNextToken share the base scanner's state stack and two
 * instance fields, so that after AS in a create state an opening $$ or $tag$ switches to a body
 * state that lasts until the closing delimiter is scanned. The keyword table is built once per
 * process and reused by every instance that runs InitLiterals.
 */
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser {


/// <summary>
/// The flag constants below are OR-ed into the base scanner's integer ScanState. IsInCurrentState
/// tests them with a bitwise AND, so a check passes when any one of the tested bits is set in the
/// current state.
/// </summary>
public class Scanner : Miberia.AnsiSql.Parser.Scanner {
    protected const int NextFlag = 0x01000000;
    private const int AsStatementFlag = 0x08000000;  // Represents that the current token is within an AS statement.
    private const int DollarTagFlag = 0x04000000;  // Represents a start dollar tag.
    private const int DoubleDollarFlag = 0x02000000; // Represents a start double dollar sign.
    /// <summary>
    /// ExtendedOnNextToken reacts to AS only when the current scan state already carries this bit
    /// without AsStatementFlag.
    /// </summary>
    private const int CreateStatementFlag = 0x20000000;

    /// <summary>
    /// Composite state pushed after AS. It keeps the create bit, adds the AS bit and one more high
    /// bit, so an AS body still passes the create-flag checks in ExtendedScan.
    /// </summary>
    private const int InAsStatement = 0x40000000 | CreateStatementFlag | AsStatementFlag;
    /// <summary>
    /// The two body states differ from InAsStatement only by the dollar-tag or double-dollar bit.
    /// That bit lets ScanAsDoubleDollarOrDollarSign and ExtendedOnNextToken tell which kind of
    /// delimiter opened the body.
    /// </summary>
    private const int InDollarTagStatement = InAsStatement | DollarTagFlag;
    private const int InDoubleDollarStatement = InAsStatement | DoubleDollarFlag;

    /// <summary>
    /// True while a dollar-quoted body is open. ExtendedOnNextToken sets it after it handles an
    /// opening $$ or tag. The scanning routine for each $$ or tag token clears it, which is how
    /// ExtendedOnNextToken tells an opening delimiter from a closing one.
    /// </summary>
    private bool requiredEndDollarSign = false;
    /// <summary>
    /// Most recent dollar-tag token. ScanDollarTagIntoFunction compares later '$' sequences against
    /// its text, and ExtendedOnNextToken resets it to null when a body closes so that a new tag can
    /// open.
    /// </summary>
    private Token openingTagToken = null;
    


    /// <summary>
    /// Single quote, used for E-strings, the four-quote pattern and doubled-quote handling in
    /// PeekAddQuote.
    /// </summary>
    const char Quote = '\'';

    // The maximum number of characters needed when scanning operators (i.e. $++)
    const int OperatorCandidateWindow = 6;
	const char EOL = '\n';
	/// <summary>
	/// Kind 0 marks end of input. The automaton assigns it from state -1, the entry for the
	/// end-of-input character.
	/// </summary>
	const int eofSym = 0; /* pdt */
    /// <summary>
    /// maxT and noSym both sit one past Tokens.Extent + 46, the highest kind NextTokenImpl assigns.
    /// </summary>
    static readonly int maxT = Tokens.Extent + 47;
	static readonly int noSym = Tokens.Extent + 47;

  /// <summary>
  /// Process-wide keyword table for this scanner type, published once by InitLiterals. It hides the
  /// base class field of the same name, which is why InitLiterals names the base one with its full
  /// class path.
  /// </summary>
  protected static ImmutableDictionary<string, int> literalKinds0;
  /// <summary>
  /// Adds the PostgreSQL spellings after the base entries, mapping each spelling to its token kind.
  /// ImmutableDictionary's Builder.Add throws on a key that is already present, so a new keyword
  /// must not repeat a key added here or by base.SetupLiterals. Include, Parallel and Template map
  /// to kinds from the ANSI token set rather than the PostgreSQL one.
  /// </summary>
  protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds) {
    base.SetupLiterals(literalKinds);

    literalKinds.Add("Aggregate", Tokens._AGGREGATE);
    literalKinds.Add("Alias", Tokens._ALIAS);
    literalKinds.Add("Analyse", Tokens._ANALYSE);
    literalKinds.Add("Anyarray", Tokens._ANYARRAY);
    literalKinds.Add("Anycompatible", Tokens._ANYCOMPATIBLE);
    literalKinds.Add("Anycompatiblearray", Tokens._ANYCOMPATIBLEARRAY);
    literalKinds.Add("Anycompatiblemultirange", Tokens._ANYCOMPATIBLEMULTIRANGE);
    literalKinds.Add("Anycompatiblenonarray", Tokens._ANYCOMPATIBLENONARRAY);
    literalKinds.Add("Anycompatiblerange", Tokens._ANYCOMPATIBLERANGE);
    literalKinds.Add("Anyelement", Tokens._ANYELEMENT);
    literalKinds.Add("Anyenum", Tokens._ANYENUM);
    literalKinds.Add("Anymultirange", Tokens._ANYMULTIRANGE);
    literalKinds.Add("Anynonarray", Tokens._ANYNONARRAY);
    literalKinds.Add("Anyrange", Tokens._ANYRANGE);
    literalKinds.Add("Backward", Tokens._BACKWARD);
    literalKinds.Add("Basetype", Tokens._BASETYPE);
    literalKinds.Add("BigSerial", Tokens._BIGSERIAL);
    literalKinds.Add("Box", Tokens._BOX);
    literalKinds.Add("Bpchar", Tokens._BPCHAR);
    literalKinds.Add("Bypassrls", Tokens._BYPASSRLS);
    literalKinds.Add("Bytea", Tokens._BYTEA);
    literalKinds.Add("Cidr", Tokens._CIDR);
    literalKinds.Add("Circle", Tokens._CIRCLE);
    literalKinds.Add("Class", Tokens._CLASS);
    literalKinds.Add("Combinefunc", Tokens._COMBINEFUNC);
    literalKinds.Add("Comments", Tokens._COMMENTS);
    literalKinds.Add("Concurrently", Tokens._CONCURRENTLY);
    literalKinds.Add("Configuration", Tokens._CONFIGURATION);
    literalKinds.Add("Conflict", Tokens._CONFLICT);
    literalKinds.Add("Constant", Tokens._CONSTANT);
    literalKinds.Add("Conversion", Tokens._CONVERSION);
    literalKinds.Add("Createdb", Tokens._CREATEDB);
    literalKinds.Add("Createrole", Tokens._CREATEROLE);
    literalKinds.Add("Createuser", Tokens._CREATEUSER);
    literalKinds.Add("Cstring", Tokens._CSTRING);
    literalKinds.Add("Daterange", Tokens._DATERANGE);
    literalKinds.Add("Delimiter", Tokens._DELIMITER);
    literalKinds.Add("Delimiters", Tokens._DELIMITERS);
    literalKinds.Add("Depends", Tokens._DEPENDS);
    literalKinds.Add("Deserialfunc", Tokens._DESERIALFUNC);
    literalKinds.Add("Dictionary", Tokens._DICTIONARY);
    literalKinds.Add("Duplicates", Tokens._DUPLICATES);
    literalKinds.Add("Encoding", Tokens._ENCODING);
    literalKinds.Add("Encrypted", Tokens._ENCRYPTED);
    literalKinds.Add("Estring", Tokens._ESTRING);
    literalKinds.Add("Event", Tokens._EVENT);
    literalKinds.Add("Event_trigger", Tokens._EVENT_TRIGGER);
    literalKinds.Add("Exclusive", Tokens._EXCLUSIVE);
    literalKinds.Add("Extended", Tokens._EXTENDED);
    literalKinds.Add("Extension", Tokens._EXTENSION);
    literalKinds.Add("Family", Tokens._FAMILY);
    literalKinds.Add("Fdw_handler", Tokens._FDW_HANDLER);
    literalKinds.Add("Fields", Tokens._FIELDS);
    literalKinds.Add("Finalfunc", Tokens._FINALFUNC);
    literalKinds.Add("Finalfunc_extra", Tokens._FINALFUNC_EXTRA);
    literalKinds.Add("Finalfunc_modify", Tokens._FINALFUNC_MODIFY);
    literalKinds.Add("Finalize", Tokens._FINALIZE);
    literalKinds.Add("Force_not_null", Tokens._FORCE_NOT_NULL);
    literalKinds.Add("Force_null", Tokens._FORCE_NULL);
    literalKinds.Add("Force_quote", Tokens._FORCE_QUOTE);
    literalKinds.Add("Foreach", Tokens._FOREACH);
    literalKinds.Add("Forward", Tokens._FORWARD);
    literalKinds.Add("Freeze", Tokens._FREEZE);
    literalKinds.Add("Functions", Tokens._FUNCTIONS);
    literalKinds.Add("Gzip", Tokens._GZIP);
    literalKinds.Add("Header", Tokens._HEADER);
    literalKinds.Add("Hypothetical", Tokens._HYPOTHETICAL);
    literalKinds.Add("Include", AnsiSql.Parser.Tokens._INCLUDE);
    literalKinds.Add("Index_am_handler", Tokens._INDEX_AM_HANDLER);
    literalKinds.Add("Indexes", Tokens._INDEXES);
    literalKinds.Add("Inet", Tokens._INET);
    literalKinds.Add("Info", Tokens._INFO);
    literalKinds.Add("Inherit", Tokens._INHERIT);
    literalKinds.Add("Inherits", Tokens._INHERITS);
    literalKinds.Add("Initcond", Tokens._INITCOND);
    literalKinds.Add("Int2", Tokens._INT2);
    literalKinds.Add("Int4", Tokens._INT4);
    literalKinds.Add("Int4range", Tokens._INT4RANGE);
    literalKinds.Add("Int8range", Tokens._INT8RANGE);
    literalKinds.Add("Internal", Tokens._INTERNAL);
    literalKinds.Add("Isnull", Tokens._ISNULL);
    literalKinds.Add("Jsonb", Tokens._JSONB);
    literalKinds.Add("Language_handler", Tokens._LANGUAGE_HANDLER);
    literalKinds.Add("Leakproof", Tokens._LEAKPROOF);
    literalKinds.Add("Library", Tokens._LIBRARY);
    literalKinds.Add("Line", Tokens._LINE);
    literalKinds.Add("Linestring", Tokens._LINESTRING);
    literalKinds.Add("List", Tokens._LIST);
    literalKinds.Add("Lock", Tokens._LOCK);
    literalKinds.Add("Locked", Tokens._LOCKED);
    literalKinds.Add("Logged", Tokens._LOGGED);
    literalKinds.Add("Login", Tokens._LOGIN);
    literalKinds.Add("Lseg", Tokens._LSEG);
    literalKinds.Add("Macaddr", Tokens._MACADDR);
    literalKinds.Add("Macaddr8", Tokens._MACADDR8);
    literalKinds.Add("Main", Tokens._MAIN);
    literalKinds.Add("Mfinalfunc", Tokens._MFINALFUNC);
    literalKinds.Add("Mfinalfunc_extra", Tokens._MFINALFUNC_EXTRA);
    literalKinds.Add("Mfinalfunc_modify", Tokens._MFINALFUNC_MODIFY);
    literalKinds.Add("Minitcond", Tokens._MINITCOND);
    literalKinds.Add("Minvfunc", Tokens._MINVFUNC);
    literalKinds.Add("Mode", Tokens._MODE);
    literalKinds.Add("Modulus", Tokens._MODULUS);
    literalKinds.Add("Money", Tokens._MONEY);
    literalKinds.Add("Msfunc", Tokens._MSFUNC);
    literalKinds.Add("Msspace", Tokens._MSSPACE);
    literalKinds.Add("Mstype", Tokens._MSTYPE);
    literalKinds.Add("Multipolygon", Tokens._MULTIPOLYGON);
    literalKinds.Add("Nobypassrls", Tokens._NOBYPASSRLS);
    literalKinds.Add("Nocreatedb", Tokens._NOCREATEDB);
    literalKinds.Add("Nocreaterole", Tokens._NOCREATEROLE);
    literalKinds.Add("Nocreateuser", Tokens._NOCREATEUSER);
    literalKinds.Add("Noinherit", Tokens._NOINHERIT);
    literalKinds.Add("Nologin", Tokens._NOLOGIN);
    literalKinds.Add("Noreplication", Tokens._NOREPLICATION);
    literalKinds.Add("Nosuperuser", Tokens._NOSUPERUSER);
    literalKinds.Add("Nothing", Tokens._NOTHING);
    literalKinds.Add("Notice", Tokens._NOTICE);
    literalKinds.Add("Notnull", Tokens._NOTNULL);
    literalKinds.Add("Nowait", Tokens._NOWAIT);
    literalKinds.Add("Numrange", Tokens._NUMRANGE);
    literalKinds.Add("Oid", Tokens._OID);
    literalKinds.Add("Oids", Tokens._OIDS);
    literalKinds.Add("Operator", Tokens._OPERATOR);
    literalKinds.Add("Options", Tokens._OPTIONS);
    literalKinds.Add("Owned", Tokens._OWNED);
    literalKinds.Add("Parallel", AnsiSql.Parser.Tokens._PARALLEL);
    literalKinds.Add("Parser", Tokens._PARSER);
    literalKinds.Add("Password", Tokens._PASSWORD);
    literalKinds.Add("Perform", Tokens._PERFORM);
    literalKinds.Add("Pg_ddl_command", Tokens._PG_DDL_COMMAND);
    literalKinds.Add("Pg_lsn", Tokens._PG_LSN);
    literalKinds.Add("Pg_snapshot", Tokens._PG_SNAPSHOT);
    literalKinds.Add("Plain", Tokens._PLAIN);
    literalKinds.Add("Plpgsql", Tokens._PLPGSQL);
    literalKinds.Add("Plpythonu", Tokens._PLPYTHONU);
    literalKinds.Add("Plpython3u", Tokens._PLPYTHON3U);
    literalKinds.Add("Point", Tokens._POINT);
    literalKinds.Add("Polygon", Tokens._POLYGON);
    literalKinds.Add("Procedural", Tokens._PROCEDURAL);
    literalKinds.Add("Procedures", Tokens._PROCEDURES);
    literalKinds.Add("Program", Tokens._PROGRAM);
    literalKinds.Add("Publication", Tokens._PUBLICATION);
    literalKinds.Add("Quote", Tokens._QUOTE);
    literalKinds.Add("Read_Write", Tokens._READ_WRITE);
    literalKinds.Add("Read_only", Tokens._READ_ONLY);
    literalKinds.Add("Record", Tokens._RECORD);
    literalKinds.Add("Refcursor", Tokens._REFCURSOR);
    literalKinds.Add("Regclass", Tokens._REGCLASS);
    literalKinds.Add("Regcollation", Tokens._REGCOLLATION);
    literalKinds.Add("Regconfig", Tokens._REGCONFIG);
    literalKinds.Add("Regdictionary", Tokens._REGDICTIONARY);
    literalKinds.Add("Regnamespace", Tokens._REGNAMESPACE);
    literalKinds.Add("Regoper", Tokens._REGOPER);
    literalKinds.Add("Regoperator", Tokens._REGOPERATOR);
    literalKinds.Add("Regproc", Tokens._REGPROC);
    literalKinds.Add("Regprocedure", Tokens._REGPROCEDURE);
    literalKinds.Add("Regrole", Tokens._REGROLE);
    literalKinds.Add("Regtype", Tokens._REGTYPE);
    literalKinds.Add("Remainder", Tokens._REMAINDER);
    literalKinds.Add("Remove", Tokens._REMOVE);
    literalKinds.Add("Replica", Tokens._REPLICA);
    literalKinds.Add("Replication", Tokens._REPLICATION);
    literalKinds.Add("Repsafe", Tokens._REPSAFE);
    literalKinds.Add("Reset", Tokens._RESET);
    literalKinds.Add("Restricted", Tokens._RESTRICTED);
    literalKinds.Add("Routines", Tokens._ROUTINES);
    literalKinds.Add("Rowtype", Tokens._ROWTYPE);
    literalKinds.Add("Rule", Tokens._RULE);
    literalKinds.Add("STDIN", Tokens._STDIN);
    literalKinds.Add("STDOUT", Tokens._STDOUT);
    literalKinds.Add("Safe", Tokens._SAFE);
    literalKinds.Add("Sequences", Tokens._SEQUENCES);
    literalKinds.Add("Serial", Tokens._SERIAL);
    literalKinds.Add("Serial2", Tokens._SERIAL2);
    literalKinds.Add("Serial4", Tokens._SERIAL4);
    literalKinds.Add("Serial8", Tokens._SERIAL8);
    literalKinds.Add("Serialfunc", Tokens._SERIALFUNC);
    literalKinds.Add("SetOf", Tokens._SETOF);
    literalKinds.Add("Sfunc", Tokens._SFUNC);
    literalKinds.Add("Share", Tokens._SHARE);
    literalKinds.Add("Shareable", Tokens._SHAREABLE);
    literalKinds.Add("Skip_locked", Tokens._SKIP_LOCKED);
    literalKinds.Add("Slice", Tokens._SLICE);
    literalKinds.Add("SmallSerial", Tokens._SMALLSERIAL);
    literalKinds.Add("Sortop", Tokens._SORTOP);
    literalKinds.Add("Sspace", Tokens._SSPACE);
    literalKinds.Add("Stable", Tokens._STABLE);
    literalKinds.Add("Storage", Tokens._STORAGE);
    literalKinds.Add("Stored", Tokens._STORED);
    literalKinds.Add("Stype", Tokens._STYPE);
    literalKinds.Add("Subscription", Tokens._SUBSCRIPTION);
    literalKinds.Add("Superuser", Tokens._SUPERUSER);
    literalKinds.Add("Support", Tokens._SUPPORT);
    literalKinds.Add("Sysid", Tokens._SYSID);
    literalKinds.Add("Table_am_handler", Tokens._TABLE_AM_HANDLER);
    literalKinds.Add("Template", AnsiSql.Parser.Tokens._TEMPLATE);
    literalKinds.Add("Tsm_handler", Tokens._TSM_HANDLER);
    literalKinds.Add("Tsquery", Tokens._TSQUERY);
    literalKinds.Add("Tsrange", Tokens._TSRANGE);
    literalKinds.Add("Tstzrange", Tokens._TSTZRANGE);
    literalKinds.Add("Tsvector", Tokens._TSVECTOR);
    literalKinds.Add("Txid_snapshot", Tokens._TXID_SNAPSHOT);
    literalKinds.Add("UUID", Tokens._UUID);
    literalKinds.Add("Unlimited", Tokens._UNLIMITED);
    literalKinds.Add("Unlogged", Tokens._UNLOGGED);
    literalKinds.Add("Unsafe", Tokens._UNSAFE);
    literalKinds.Add("Vacuum", Tokens._VACUUM);
    literalKinds.Add("Valid", Tokens._VALID);
    literalKinds.Add("Validate", Tokens._VALIDATE);
    literalKinds.Add("Varbit", Tokens._VARBIT);
    literalKinds.Add("Variadic", Tokens._VARIADIC);
    literalKinds.Add("Verbose", Tokens._VERBOSE);
    literalKinds.Add("Void", Tokens._VOID);
    literalKinds.Add("Warning", Tokens._WARNING);
  }

    /// <summary>
    /// Runs before base.ExtendedScan for each token and acts only while the scan state carries the
    /// AS or create bit. The patterns are tried in order, so the three-character '||/' is tested
    /// before the two-character '||'. The first argument to ScanExtensionAssignToken equals the
    /// number of pattern characters after the current one: 2 for '||/', 1 for ':=', '&amp;&amp;'
    /// and '||', 3 for four quotes. base.ExtendedScan runs in every case, including after a token
    /// was built here.
    /// </summary>
    protected override void ExtendedScan(ref int tstart) {
        // Only the AS bit matters for '$'. In a create state before AS, a '$' goes on to the
        // pattern checks below and is not treated as a delimiter.
        if (IsInCurrentState(AsStatementFlag) && ch == '$') {
            ScanAsDoubleDollarOrDollarSign(ref tstart);
        } else if (IsInCurrentState(AsStatementFlag | CreateStatementFlag)) {
            // Three characters after the current one. The checks below index at most position 2.
            char[] scanPeekChars = GetPeekCharacters(3);
            if (ch == '|' && scanPeekChars[0] == '|' && scanPeekChars[1] == '/') {
                ScanExtensionAssignToken(2, Tokens._CUBEROOT);
            } else if (ch == ':' && scanPeekChars[0] == '=') {
                ScanExtensionAssignToken(1, AnsiSql.Parser.Tokens._COLONASSIGN);
            } else if (ch == '&' && scanPeekChars[0] == '&') {
                ScanExtensionAssignToken(1, Tokens._OVERLAP);
            } else if (ch == '|' && scanPeekChars[0] == '|') {
                ScanExtensionAssignToken(1, AnsiSql.Parser.Tokens._CONCAT);
            } else if (ch == Quote && AreAllCharsEqual(scanPeekChars, Quote)) {
                ScanExtensionAssignToken(3, AnsiSql.Parser.Tokens._STRINGCON);
            } else if ((ch == 'E' || ch == 'e') && scanPeekChars[0] == Quote) {
                ScanAlternativeNString(ref tstart);
            } else if ((ch == 'E' || ch == 'e') && (scanPeekChars[0] == 'N' || scanPeekChars[0] == 'n') && (scanPeekChars[1] == 'D' || scanPeekChars[1] == 'd')) {
                ScanEndKeyWord();
            } else if (PgOperatorExt.GetOperatorCharSet().Contains(ch)) {
                ScanOperator();
            }
        }
        base.ExtendedScan(ref tstart);
    }

    /// <summary>
    /// Runs after each token and keeps the body state in step with it. The checks are ordered, and
    /// each one that acts returns. Trace for AS $$ x $$: AS pushes InAsStatement. The opening $$
    /// was scanned with the field cleared, so it skips the pop and is swapped to
    /// InDoubleDollarStatement with the field set. Token x leaves the state alone because the field
    /// is true. The closing $$ clears the field while scanning, so the third check resets
    /// openingTagToken and pops.
    /// </summary>
    protected override void ExtendedOnNextToken() {
        // The !AsStatementFlag test keeps a second AS inside an AS state from pushing again.
        if (IsInCurrentState(CreateStatementFlag) && !IsInCurrentState(AsStatementFlag) && t.kind == AnsiSql.Parser.Tokens._AS) {
            PushState(InAsStatement);
            return;
        }

        // A token other than a delimiter right after AS, with no body open, ends the AS state. AS
        // followed by a plain string or identifier therefore pops back at once.
        if (IsInCurrentState(AsStatementFlag) && t.kind != AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN && t.kind != Tokens._DOLLARTAG && !requiredEndDollarSign) {
            PopState();
            return;
        }

        // A delimiter seen in a body state while the field is false is the closing one, because
        // scanning that delimiter cleared the field.
        if (IsInCurrentState(DollarTagFlag) || IsInCurrentState(DoubleDollarFlag)) {
            if (t.kind == AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN || t.kind == Tokens._DOLLARTAG) {
                if (!requiredEndDollarSign) {
                    openingTagToken = null;
                    PopState();
                    return;
                }
            }
        }
        // An opening tag replaces InAsStatement instead of stacking on top of it. The single pop
        // at the close then returns to the state that was active before AS.
        if (IsInCurrentState(AsStatementFlag) && t.kind == Tokens._DOLLARTAG) {
            PopState();
            PushState(InDollarTagStatement);
            requiredEndDollarSign = true;
            return;
        }

        // Same swap for $$. The body bit chosen here later steers ScanAsDoubleDollarOrDollarSign.
        if (IsInCurrentState(AsStatementFlag) && t.kind == AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN) {
            PopState();
            PushState(InDoubleDollarStatement);
            requiredEndDollarSign = true;
            return;
        }

        // Tokens that none of the checks above handled reach the base hook.
        base.ExtendedOnNextToken();
    }

    /// <summary>
    /// Entered with ch on E or e, and N or n and D or d already checked by ExtendedScan. Only when
    /// the third peeked character is '$' are the three letters added and the kind set to END_. The
    /// '$' stays as the current character for the next token. Otherwise nothing is consumed.
    /// </summary>
    void ScanEndKeyWord() {
        char[] scanPeekChars = GetPeekCharacters(3);
        if (scanPeekChars.Length > 0 && scanPeekChars[2] == '$') {
            AddCh();
            AddCh();
            AddCh();
            t.kind = AnsiSql.Parser.Tokens._END_;
        }
    }

    /// <summary>
    /// Consumes a run of operator characters as one user-defined operator token, but only when
    /// IsUserDefinedOperator approves the lookahead; otherwise nothing is consumed. The run stops
    /// before a character outside the operator set, or before a '-' or '/' that opens a comment.
    /// Example: if '@' and '#' are operator characters, '@#--c' yields the token '@#' and leaves
    /// '--c' in the input.
    /// </summary>
    void ScanOperator() {
        if (!IsUserDefinedOperator()) {
            return;
        }
        while (PgOperatorExt.GetOperatorCharSet().Contains(ch)) {
            char c = (char)ch;
            // Handle the special case where a '-' or '/' character is followed by another of its kind, indicating a comment ('--' or '/*').
            if (c == '-' || c == '/') {
                // Peeks one character so that a comment opener is not swallowed into the operator.
                var nextChar = GetPeekCharacters(1)[0];
                string commentString = $"{c}{nextChar}";

                if (commentString == "--" || commentString == "/*") {
                    break;
                }
            }

            AddCh();
        }
        t.kind = Tokens._USER_DEFINED_OPERATOR;
    }

    /// <summary>
    /// Reads the lookahead operator text and rejects it when PgOperatorExt already knows it, or
    /// when it is a known operator followed by a unary '+' or '-'. Anything else counts as
    /// user-defined. Example: if '=' is a known operator, '=-' is rejected and ScanOperator
    /// consumes nothing.
    /// </summary>
    bool IsUserDefinedOperator() {
        // Check if the lookahead is a user defined operator or defined operator followed by a unary posfix operator.
        string userDefinedOperatorCandidate = ReadOperatorCandidate();

        bool isDefinedOperator = PgOperatorExt.IsOperator(userDefinedOperatorCandidate);
        if (isDefinedOperator) {
            return false;
        }

        bool followedByPosFixOperator = IsOperatorFollowedByUnarySign(userDefinedOperatorCandidate);

        return !followedByPosFixOperator;
    }

    /// <summary>
    /// Builds the candidate from the current character plus at most OperatorCandidateWindow - 1
    /// peeked ones, stopping at the first non-operator character. Unfilled slots keep '\0', which
    /// UserDefinedOperatorString strips. Example: current '&lt;' with peeked '&lt;|&gt;a' gives
    /// '&lt;&lt;|&gt;' if those four are operator characters, since 'a' ends the copy.
    /// </summary>
    string ReadOperatorCandidate() {
        char[] chars = GetPeekCharacters(OperatorCandidateWindow - 1);
        char[] charsToRight = new char[OperatorCandidateWindow];
        // Always include the current operator
        charsToRight[0] = (char)ch;
        // The loop bound is the peeked length, so a shorter peek just leaves more '\0' slots.
        for (int i = 0; i < chars.Length; i++) {
            char nextChar = chars[i];
            if (!PgOperatorExt.GetOperatorCharSet().Contains(nextChar)) {
                break;
            }
            // Set chars to the right until we run out.
            charsToRight[i + 1] = chars[i];
        }

        return UserDefinedOperatorString(charsToRight);
    }

    /// <summary>
    /// Treats the candidate as a known operator plus a trailing sign. It strips a final '+' or '-'
    /// and asks PgOperatorExt whether the rest is an operator. Candidates shorter than two
    /// characters return false, and so do remainders containing an exception character. Example:
    /// '*-' gives the remainder '*', so the result is IsOperator("*").
    /// </summary>
    static bool IsOperatorFollowedByUnarySign(string candidate) {
        if (candidate.Length < 2) {
            return false;
        }
        char lastChar = candidate[candidate.Length - 1];
        // A unary sign is either + or -. This defines the matrix for determining whether the candidate is [Defined Operator](+ or -) . 
        if (lastChar != '+' && lastChar != '-') {
            return false;
        }
        string unarySigless = candidate.Substring(0, candidate.Length - 1);
        // Unary signaless string must not contain any of the main operator exception chars. [~!@$%^&]
        foreach (var c in unarySigless) {
            if (PgOperatorExt.IsOperatorExceptionChar(c)) {
                return false;
            }
        }
        // The remainder must itself be a known operator; a sign after unknown text leaves the
        // whole candidate user-defined.
        return PgOperatorExt.IsOperator(unarySigless);
    }

    string UserDefinedOperatorString(char[] chars) {
        // '\0' doesn't seem to show up in strings, but let's exclude anyways for robustness.
        string candidate = new string(chars).Replace("\0", string.Empty);
        // Check for first comment occurrence (first one takes precedence)
        if (candidate.Contains("--")) {
            return candidate.Split("--") [0];
        }
        return candidate.Split("/*")[0];
    }

    /// <summary>
    /// Chooses between $$ and a $tag$. Two dollars form $$ unless a tag body is open, and a lone
    /// '$' starts or tries to close a tag unless a $$ body is open. Inside a $$ body a single '$'
    /// matches neither branch and is left unconsumed here. Inside a tag body, '$$' falls through to
    /// the tag branch.
    /// </summary>
    void ScanAsDoubleDollarOrDollarSign(ref int tstart) {
        if (buffer.Peek() == '$' && !IsInCurrentState(DollarTagFlag) ) {
            ScanDoubleDollarIntoFunction(ref tstart);
        } else if (!IsInCurrentState(DoubleDollarFlag)) {
            ScanDollarTagIntoFunction(ref tstart);
        }
    }

    /// <summary>
    /// Bitwise test: true when any bit of the argument is set in ScanState, so a combined mask
    /// means either flag, not both.
    /// </summary>
    bool IsInCurrentState(int stateToFind) {
        return (ScanState & stateToFind) != 0;
    }

    /// <summary>
    /// Consumes both dollars and clears requiredEndDollarSign. ExtendedOnNextToken reads that field
    /// to decide whether this $$ opens or closes a body.
    /// </summary>
    void ScanDoubleDollarIntoFunction(ref int tstart) {
        AddCh();
        AddCh();
        t.kind = AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN;
        requiredEndDollarSign = false;
    }

    /// <summary>
    /// Scans a $name$ tag. With no tag recorded it always scans. Once a tag is recorded, it scans
    /// only when the characters after the current '$' equal the rest of the recorded text, so
    /// another tag inside the body is not consumed here. Example: a recorded '$fn$' has length 4,
    /// so three characters are peeked and compared with 'fn$'. The loop steps past a '$' that is
    /// followed by a quote, and otherwise consumes up to the closing '$'.
    /// </summary>
    void ScanDollarTagIntoFunction(ref int tstart) {
        // If there is an tag that hasn't been recorded yet OR the last dollar tag has been ended, we can start looking for a new tag.
        if (openingTagToken == null || CompareCharArrayAgainstString(GetPeekCharacters(openingTagToken.val.Length - 1), openingTagToken.val.Substring(1))) {
            AddCh();
            while (ch != '$' || PeekAddQuote()) {
                AddCh();
                // End of file signed.
                if (ch == 65536) {
                    return;
                }
            }
            AddCh();
            t.kind = Tokens._DOLLARTAG;
            // The token is recorded whether it opens or closes a body. ExtendedOnNextToken sets
            // the field back to null on close.
            openingTagToken = t;
            requiredEndDollarSign = false;
        }
    }

    /// <summary>
    /// Ordinal, case-sensitive comparison. A length difference alone returns false.
    /// </summary>
    bool CompareCharArrayAgainstString(char[] charArrayValue, string stringValue) {
        if (charArrayValue.Length != stringValue.Length) {
            return false;
        }
        for (int i = 0; i < charArrayValue.Length; i++) {
            if (charArrayValue[i] != stringValue[i]) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Consumes the E and the opening quote, then runs to the closing quote. A backslash adds
    /// itself and the next character. A doubled quote is consumed as a pair through PeekAddQuote
    /// and does not end the string. Trace: E'a\'b''c' reads a, then \ with ', then b, then the pair
    /// '', then c, then the final quote, giving one ESTRING token. Reaching end of input returns
    /// without setting a kind.
    /// </summary>
    void ScanAlternativeNString(ref int tstart) {
        /*
            Postgres allows you to specify a table with alternative characters for 
            anything that may need to designate a newline character. So for example, in a string
            this can be designated using a \n character. See:
            https://stackoverflow.com/questions/2324825/why-does-postgres-9-1-escape-format-c-style-escape-sequences
        */
        AddCh();
        AddCh();
        while (ch != '\'' || PeekAddQuote()) {
            // If a \' is found, add another quote to the buffer. (Postgres accepts \')
            if (ch == '\\') {
                AddCh();
            }
            AddCh();
            // End of file signed.
            if (ch == 65536) {
                return;
            }
        }

        AddCh();
        t.kind = Tokens._ESTRING;
    }

    /// <summary>
    /// Looks one character past ch. On a quote it adds the current character and returns true,
    /// which is how the callers' loop conditions step over a doubled quote or a '$' followed by a
    /// quote.
    /// </summary>
    bool PeekAddQuote() {
        if (buffer.Peek() == Quote) {
            AddCh();
            return true;
        }
        return false;
    }

    // Finds if all chars are the same as the char.
    static bool AreAllCharsEqual(IEnumerable<char> chars, char character) {
        // LINQ All returns true for an empty sequence, so an empty peek would count as all quotes.
        return chars.All(ch => ch == character);
    }

    /// <summary>
    /// Maps a character code to the automaton state entered on it. NextTokenImpl treats a missing
    /// key as state 0 and defers to the base scanner.
    /// </summary>
    static Dictionary<int, int> start;
	/// <summary>
	/// Only the listed characters start an automaton path here. 65536, the end-of-input code, maps
	/// to -1, which NextTokenImpl turns into the end-of-file kind.
	/// </summary>
	static Scanner() {
		start = new Dictionary<int, int>(128);
        start[69] = 1; 
        start[66] = 5; 
        start[98] = 6; 
        start[88] = 7; 
        start[120] = 8; 
        start[36] = 52; 
        start[124] = 53; 
        start[35] = 54; 
        start[64] = 55; 
        start[60] = 56; 
        start[38] = 57; 
        start[45] = 58; 
        start[62] = 59; 
        start[63] = 60; 
        start[126] = 61; 
        start[33] = 62; 
        start[65536] = -1;
    }

    /// <summary>
    /// Passes the buffer to the base scanner. The dollar-quote fields start as false and null.
    /// </summary>
    public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) {
    }

	/// <summary>
	/// Builds this class's table from the base table plus the entries from SetupLiterals.
	/// CompareExchange stores the new table only if the field is still null. When two threads build
	/// at once, the first stored table wins, the other build is dropped, and both instances then
	/// read the stored one.
	/// </summary>
	protected override void InitLiterals() {	
        if (literalKinds == null) {

            if (literalKinds0 == null) {
                // For performance we need to ensure SetupLiterals() is only called
                // once. So we use the class fields in a thread safe manner with
                // Interlocked.

                // BaseX.InitLiterals() may not have been the thing that did the
                // population of base classes' portion of 'literalKinds0' yet. So we
                // call it instead of SetupLiterals(). (BaseX.InitLiterals() must
                // ensure that SetupLiterals() it calls is written in an
                // idempotent way.)
                base.InitLiterals(); 
                
                // Starts from a builder over the base table, which base.InitLiterals has just
                // ensured exists.
                var literalKindsBuilder = Miberia.AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
                SetupLiterals(literalKindsBuilder);
                System.Threading.Interlocked.CompareExchange(
                    ref literalKinds0,
                    literalKindsBuilder.ToImmutable(),
                    null);
            }

            // Multiple Scanner instances in this process will all racelessly get
            // the same immutable Dictionary instance.
            literalKinds = Scanner.literalKinds0;
        }
    }


	/// <summary>
	/// Runs the automaton for characters in the start table. Each case looks at the current
	/// character, consumes it and jumps on; a case that sets t.kind accepts the token. States that
	/// assign recEnd = pos mark a point where a shorter token is complete, and the done label trims
	/// the token back to that point. Example: state 67 records recEnd and accepts Extent + 17,
	/// unless a further '&gt;' leads to state 26 and Extent + 18.
	/// </summary>
	protected override Token NextTokenImpl(int recEnd) {

		int state;
        // TryGetValue leaves state at 0 for characters not in the table.
        start.TryGetValue(ch, out state);
		// State 0 means no automaton path starts here, so the base scanner tokenizes from the
		// current character.
		if (state  == 0)        
			return base.NextTokenImpl(recEnd);
		
		// The entry character is consumed before the switch, so every case tests the character
		// after it.
		AddCh();		
		switch (state) {
			case -1: t.kind = eofSym; break;
			case 0: goto done;
			// State 1 needs a quote next, then state 2 reads string characters. A quote moves to
			// 63, which accepts Extent + 1 unless another string character or quote follows.
			// Doubled quotes therefore stay inside the literal.
			case 1: 
				if (ch == '\'') {AddCh(); goto case 2;}
				else goto done;
			case 2: 
				if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 33) || (ch >= 35 && ch <= 38) || 
					(ch >= 40 && ch <= 91) || (ch >= 93 && ch <= 65535)) {AddCh(); goto case 2;}
				else if (ch == '\'') {AddCh(); goto case 63;}
				else goto done;
			// States 5 to 8 each need a quote and then join state 3, which needs at least one hex
			// digit. State 4 loops over hex digits, and a quote completes Extent + 2 in state 9.
			// Example: entry, quote, '0A', quote.
			case 3: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 4;}
				else goto done;
			case 4: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 4;}
				else if (ch == '\'') {AddCh(); goto case 9;}
				else goto done;
			case 5: 
				if (ch == '\'') {AddCh(); goto case 3;}
				else goto done;
			case 6: 
				if (ch == '\'') {AddCh(); goto case 3;}
				else goto done;
			case 7: 
				if (ch == '\'') {AddCh(); goto case 3;}
				else goto done;
			case 8: 
				if (ch == '\'') {AddCh(); goto case 3;}
				else goto done;
			case 9: { t.kind = Tokens.Extent + 2; break; }
			// Each bit table holds one bit per character in 16-character words: (ch - 32) >> 4
			// picks the word and ch & 15 picks the bit. State 10 loops over characters in such a
			// set. A '$' then leads to 11, which needs at least one body character before 12 loops
			// on to the next '$'.
			case 10: {
				while (true) {
					if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.regularDollarStringCharTag[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh();}
					else break;
				}
				if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			}
			case 11: 
				if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 35) || (ch >= 37 && ch <= 65535)) {AddCh(); goto case 12;}
				else goto done;
			case 12: 
				if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 35) || (ch >= 37 && ch <= 65535)) {AddCh(); goto case 12;}
				else if (ch == '$') {AddCh(); goto case 13;}
				else goto done;
			// State 13 reads tag characters after the body. A '$' there completes the whole dollar
			// string as Extent + 4 in state 14.
			case 13: 
				if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.regularDollarStringCharTag[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 13;}
				else if (ch == '$') {AddCh(); goto case 14;}
				else goto done;
			case 14: { t.kind = Tokens.Extent + 4; break; }
			case 15: 
				if (ch == '/') {AddCh(); goto case 16;}
				else goto done;
			case 16: { t.kind = Tokens.Extent + 5; break; }
			// States between 16 and 51 with no condition are pure accept states. They are reached
			// only by a jump from a state that consumed the matching character.
			case 17: { t.kind = Tokens.Extent + 6; break; }
			case 18: { t.kind = Tokens.Extent + 8; break; }
			case 19: { t.kind = Tokens.Extent + 9; break; }
			case 20: { t.kind = Tokens.Extent + 11; break; }
			case 21: 
				if (ch == '-') {AddCh(); goto case 22;}
				else goto done;
			case 22: { t.kind = Tokens.Extent + 12; break; }
			case 23: { t.kind = Tokens.Extent + 13; break; }
			case 24: { t.kind = Tokens.Extent + 14; break; }
			case 25: { t.kind = Tokens.Extent + 16; break; }
			case 26: { t.kind = Tokens.Extent + 18; break; }
			case 27: { t.kind = Tokens.Extent + 20; break; }
			case 28: { t.kind = Tokens.Extent + 21; break; }
			case 29: { t.kind = Tokens.Extent + 22; break; }
			case 30: { t.kind = Tokens.Extent + 24; break; }
			case 31: 
				if (ch == '>') {AddCh(); goto case 32;}
				else goto done;
			case 32: { t.kind = Tokens.Extent + 25; break; }
			case 33: 
				if (ch == '@') {AddCh(); goto case 34;}
				else goto done;
			case 34: { t.kind = Tokens.Extent + 26; break; }
			case 35: { t.kind = Tokens.Extent + 27; break; }
			case 36: { t.kind = Tokens.Extent + 28; break; }
			case 37: { t.kind = Tokens.Extent + 29; break; }
			case 38: 
				if (ch == '>') {AddCh(); goto case 39;}
				else goto done;
			case 39: { t.kind = Tokens.Extent + 30; break; }
			case 40: { t.kind = Tokens.Extent + 31; break; }
			case 41: { t.kind = Tokens.Extent + 32; break; }
			case 42: { t.kind = Tokens.Extent + 33; break; }
			case 43: { t.kind = Tokens.Extent + 35; break; }
			case 44: { t.kind = Tokens.Extent + 36; break; }
			case 45: { t.kind = Tokens.Extent + 37; break; }
			case 46: { t.kind = Tokens.Extent + 38; break; }
			case 47: { t.kind = Tokens.Extent + 39; break; }
			case 48: { t.kind = Tokens.Extent + 41; break; }
			case 49: { t.kind = Tokens.Extent + 43; break; }
			case 50: { t.kind = Tokens.Extent + 44; break; }
			case 51: { t.kind = Tokens.Extent + 46; break; }
			// Branches on the second character. A letter, '_' or a Bits.startLetter character goes
			// to 64; other characters in a bit-table set go to 10; a backslash goes to 65 for an
			// escape; a '$' goes to 66, which needs one character and then loops in 81 until a
			// '$'.
			case 52: { 
				if ((ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= 'a' && ch <= 'z') || ch == 170 || ch == 181 || (ch >= 186 && ch <= 65535 && (Bits.startLetter[(ch - 176) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 64;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym2[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '\\') {AddCh(); goto case 65;}
				else if (ch == '$') {AddCh(); goto case 66;}
				else goto done;
			}
			// A second '|' must be followed by '/' (15 to 16, Extent + 5); '/' accepts Extent + 6;
			// '&' needs '>' for Extent + 30. Any other character falls to done.
			case 53: 
				if (ch == '|') {AddCh(); goto case 15;}
				else if (ch == '/') {AddCh(); goto case 17;}
				else if (ch == '&') {AddCh(); goto case 38;}
				else goto done;
			// Records recEnd first, so the entry character alone is a complete token (Extent + 7)
			// when no listed second character follows.
			case 54: 
				recEnd = pos;
				if (ch == '>') {AddCh(); goto case 67;}
				else if (ch == '-') {AddCh(); goto case 28;}
				else if (ch == '#') {AddCh(); goto case 30;}
				else { t.kind = Tokens.Extent + 7; break; }
			case 55: 
				if (ch == '>') {AddCh(); goto case 18;}
				else if (ch == '?') {AddCh(); goto case 29;}
				else if (ch == '@') {AddCh(); goto case 68;}
				else if (ch == '-') {AddCh(); goto case 33;}
				else goto done;
			case 56: 
				if (ch == '@') {AddCh(); goto case 19;}
				else if (ch == '<') {AddCh(); goto case 69;}
				else if (ch == '-') {AddCh(); goto case 31;}
				else if (ch == '^') {AddCh(); goto case 40;}
				else goto done;
			case 57: 
				if (ch == '<') {AddCh(); goto case 70;}
				else if (ch == '>') {AddCh(); goto case 20;}
				else goto done;
			case 58: 
				if (ch == '|') {AddCh(); goto case 21;}
				else if (ch == '>') {AddCh(); goto case 71;}
				else goto done;
			case 59: 
				if (ch == '>') {AddCh(); goto case 72;}
				else if (ch == '^') {AddCh(); goto case 41;}
				else goto done;
			case 60: 
				if (ch == '|') {AddCh(); goto case 73;}
				else if (ch == '&') {AddCh(); goto case 27;}
				else if (ch == '#') {AddCh(); goto case 42;}
				else if (ch == '-') {AddCh(); goto case 74;}
				else goto done;
			case 61: 
				if (ch == '=') {AddCh(); goto case 44;}
				else if (ch == '~') {AddCh(); goto case 75;}
				else if (ch == '*') {AddCh(); goto case 50;}
				else goto done;
			case 62: 
				if (ch == '!') {AddCh(); goto case 47;}
				else if (ch == '~') {AddCh(); goto case 76;}
				else goto done;
			case 63: 
				recEnd = pos;
				if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 33) || (ch >= 35 && ch <= 38) || 
					(ch >= 40 && ch <= 91) || (ch >= 93 && ch <= 65535)) {AddCh(); goto case 2;}
				else if (ch == '\'') {AddCh(); goto case 63;}
				else { t.kind = Tokens.Extent + 1; break; }
			// Loops over digits, ASCII letters, '_' and Bits.partLetter characters. A '$' then
			// goes to 77, which accepts Extent + 3 unless a body character follows, in which case
			// 12 continues toward a closing '$'. A backslash goes to 78 for the same escape
			// handling as 65.
			case 64: {
				while (true) {
					if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= 'a' && ch <= 'z') || (ch >= 170 && ch <= 65535 && (Bits.partLetter[(ch - 160) >> 4] & (1 << (ch & 15))) != 0)) {AddCh();}
					else break;
				}
				if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym4[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 77;}
				else if (ch == '\\') {AddCh(); goto case 78;}
				else goto done;
			}
			// After a backslash, 'u' starts a chain needing four hex digits (79, 85, 90, 94) and
			// 'U' one needing eight (80, 86, 91, 95, 98, 100, 102, 104) before returning to 64. A
			// non-hex character in a bit-table set leaves a chain for 10, and '$' leaves it for
			// 11.
			case 65: 
				if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym6[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == 'u') {AddCh(); goto case 79;}
				else if (ch == 'U') {AddCh(); goto case 80;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 66: 
				if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 35) || (ch >= 37 && ch <= 65535)) {AddCh(); goto case 81;}
				else goto done;
			case 67: 
				recEnd = pos;
				if (ch == '>') {AddCh(); goto case 26;}
				else { t.kind = Tokens.Extent + 17; break; }
			// Each state that sets recEnd before testing the next character accepts the shorter
			// token in its else branch. The longest listed operator form therefore wins.
			case 68: 
				recEnd = pos;
				if (ch == '@') {AddCh(); goto case 46;}
				else { t.kind = Tokens.Extent + 23; break; }
			case 69: 
				if (ch == '=') {AddCh(); goto case 23;}
				else if (ch == '|') {AddCh(); goto case 35;}
				else goto done;
			case 70: 
				recEnd = pos;
				if (ch == '|') {AddCh(); goto case 37;}
				else { t.kind = Tokens.Extent + 10; break; }
			case 71: 
				recEnd = pos;
				if (ch == '>') {AddCh(); goto case 25;}
				else { t.kind = Tokens.Extent + 15; break; }
			case 72: 
				if (ch == '=') {AddCh(); goto case 24;}
				else if (ch == '|') {AddCh(); goto case 36;}
				else goto done;
			case 73: 
				recEnd = pos;
				if (ch == '|') {AddCh(); goto case 43;}
				else { t.kind = Tokens.Extent + 19; break; }
			case 74: 
				recEnd = pos;
				if (ch == '|') {AddCh(); goto case 45;}
				else { t.kind = Tokens.Extent + 34; break; }
			case 75: 
				recEnd = pos;
				if (ch == '*') {AddCh(); goto case 48;}
				else { t.kind = Tokens.Extent + 40; break; }
			case 76: 
				recEnd = pos;
				if (ch == '~') {AddCh(); goto case 82;}
				else if (ch == '*') {AddCh(); goto case 51;}
				else { t.kind = Tokens.Extent + 45; break; }
			case 77: 
				recEnd = pos;
				if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 35) || (ch >= 37 && ch <= 65535)) {AddCh(); goto case 12;}
				else { t.kind = Tokens.Extent + 3; break; }
			// Same as 65, with chains 83, 88, 92, 96 for four digits and 84, 89, 93, 97, 99, 101,
			// 103, 105 for eight.
			case 78: 
				if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym6[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == 'u') {AddCh(); goto case 83;}
				else if (ch == 'U') {AddCh(); goto case 84;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 79: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 85;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 80: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 86;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			// Body loop for the form entered by a second '$' in state 52. Any character outside
			// the listed ranges other than '$' ends the path at done.
			case 81: {
				while (true) {
					if (ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 35) || (ch >= 37 && ch <= 65535)) {AddCh();}
					else break;
				}
				if (ch == '$') {AddCh(); goto case 87;}
				else goto done;
			}
			case 82: 
				recEnd = pos;
				if (ch == '*') {AddCh(); goto case 49;}
				else { t.kind = Tokens.Extent + 42; break; }
			case 83: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 88;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 84: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 89;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 85: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 90;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 86: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 91;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			// After the '$' that ends the body, either a second '$' completes the string or tag
			// characters lead to 13, which reads a tag up to its '$'.
			case 87: 
				if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.regularDollarStringCharTag[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 13;}
				else if (ch == '$') {AddCh(); goto case 14;}
				else goto done;
			case 88: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 92;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 89: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 93;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 90: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 94;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 91: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 95;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 92: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 96;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 93: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 97;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 94: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 64;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 95: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 98;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 96: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 64;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 97: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 99;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 98: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 100;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 99: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 101;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 100: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 102;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 101: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 103;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 102: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 104;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 103: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 105;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 104: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 64;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			case 105: 
				if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f')) {AddCh(); goto case 64;}
				else if (ch <= 8 || (ch >= 14 && ch <= 31) || (ch >= 33 && ch <= 35) || (ch >= 37 && ch <= 65535 && (Bits.anonym7[(ch - 32) >> 4] & (1 << (ch & 15))) != 0)) {AddCh(); goto case 10;}
				else if (ch == '$') {AddCh(); goto case 11;}
				else goto done;
			default: break;
		}
		// Accepted tokens take their text from the consumed characters in tval and go through
		// OnNextTokenCore before they are returned.
		t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
		OnNextTokenCore();
		return t;

// Reached when a path cannot complete. The token length is cut back to recEnd, the scanner is
// reset behind t, and the base scanner runs with the same recEnd.
done: 
		tlen = recEnd - t.pos;
		SetScannerBehindT();
		return base.NextTokenImpl(recEnd);
	}
}
}
