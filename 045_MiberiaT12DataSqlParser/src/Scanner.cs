// Miberia.T12Data.Sql.Parser.Scanner is not in the first commit: TdParser creates it (CreateScanner,
// GetScanner), combines two of its tokens into one (Scanner.Combine for NOT= and ^=) and asks it which
// "!!" concatenations it made by splitting a name (SplitConcatTokenPositions). Written from those callers,
// from the token kinds of Tokens.cs and from the way TdParser reads them: the dialect keywords (the kinds
// of Tokens.cs; EQ, NE, GT, GE, LT and LE are the word comparison operators, _LATIN, _UNICODE, ... the
// character set names), "!!" (concatenation), "^=" (not equal), character strings with a character set
// (_Latin'...'), national strings (N'...'), triple-quoted names ("""..."""), ${...} and @...@
// placeholders. Everything else is scanned as in ANSI SQL.
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.T12Data.Sql.Parser
{
    /// <summary>
    /// Splits source text into tokens for the dialect parser, adding dialect keywords and lexemes
    /// on top of the ANSI scanner it derives from. Keyword lookup uses a case-insensitive table
    /// that InitLiterals builds once through SetupLiterals, with ANSI entries first and dialect
    /// entries overwriting them, and then keeps in a static field for later scanners to reuse.
    /// NextTokenImpl looks at the current character and the one after it. It takes the dialect
    /// lexemes itself with Take, ScanQuoted and ScanTripleQuoted, and hands every other character
    /// to the base scanner. The lookahead checks ClosingAtFollows and CharacterSetStringFollows
    /// only peek through PeekAt and consume nothing, so a failed check leaves the position where
    /// the base scanner expects it.
    /// </summary>
    public class Scanner : Miberia.AnsiSql.Parser.Scanner
    {
        /// <summary>The keyword table of the dialect (the ANSI keywords and the dialect ones), shared by all its scanners.</summary>
        protected static new ImmutableDictionary<string, int> literalKinds0;

        /// <summary>The character sets a character string may be introduced with (_Latin'...').</summary>
        private static readonly string[] CharacterSets = { "LATIN", "UNICODE", "KANJISJIS", "KANJI1", "GRAPHIC" };

        public Scanner(Buffer buffer)
            : base(buffer)
        {
        }

        /// <summary>
        /// The character positions of the "!!" concatenation tokens the scanner made by splitting a name
        /// (TdParser marks the concatenations there). This scanner reads "!!" only where it stands between
        /// tokens, never out of a name, so the set stays empty.
        /// </summary>
        public HashSet<int> SplitConcatTokenPositions { get; } = new HashSet<int>();

        /// <summary>
        /// Sets a lookup table only when none is set yet; the dialect table is built on first use
        /// and reused afterwards.
        /// </summary>
        protected override void InitLiterals()
        {
            if (literalKinds == null)
            {
                if (literalKinds0 == null)
                {
                    // OrdinalIgnoreCase makes every key match in any letter case, so SEL, Sel and
                    // sel all give the same kind.
                    var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
                    SetupLiterals(builder);
                    // If two scanners build the table at once, CompareExchange stores only the
                    // first finished table and discards the other, so every scanner ends up with
                    // the same instance.
                    Interlocked.CompareExchange(ref Miberia.T12Data.Sql.Parser.Scanner.literalKinds0, builder.ToImmutable(), null);
                }
                // Reads the static field again rather than the local build, so a scanner that lost
                // the race still gets the stored table.
                literalKinds = literalKinds0;
            }
        }

        /// <summary>
        /// The dialect keywords over the ANSI ones; a word both know (RESIGNAL, ...) takes the dialect's kind, the
        /// one its rules test. SQLEXCEPTION and SQLWARNING keep their ANSI kinds: the ANSI handler condition rule
        /// (ExceptionCondition), which the dialect does not override, tests those.
        /// </summary>
        protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
        {
            // Must run first: the builder's indexer replaces an existing key, so the entries below
            // win over ANSI ones for the same word; calling the base last would put the ANSI kinds
            // back.
            base.SetupLiterals(literalKinds);
            // Each line adds or replaces one word; a word added twice keeps the kind of the later
            // line.
            literalKinds["ABORT"] = Tokens._ABORT;
            literalKinds["ABORTSESSION"] = Tokens._ABORTSESSION;
            literalKinds["ACCOUNT"] = Tokens._ACCOUNT;
            literalKinds["ACCORDING"] = Tokens._ACCORDING;
            literalKinds["ALLDBQL"] = Tokens._ALLDBQL;
            literalKinds["ALLOCATION"] = Tokens._ALLOCATION;
            literalKinds["ALLTDWM"] = Tokens._ALLTDWM;
            literalKinds["AMP"] = Tokens._AMP;
            literalKinds["AMPCOUNT"] = Tokens._AMPCOUNT;
            literalKinds["ANCHOR"] = Tokens._ANCHOR;
            literalKinds["ANSIDATE"] = Tokens._ANSIDATE;
            literalKinds["APPLNAME"] = Tokens._APPLNAME;
            literalKinds["ASSIGNMENT"] = Tokens._ASSIGNMENT;
            literalKinds["AUTO"] = Tokens._AUTO;
            literalKinds["AUTOTEMP"] = Tokens._AUTOTEMP;
            literalKinds["AVE"] = Tokens._AVE;
            literalKinds["AVERAGE"] = Tokens._AVERAGE;
            literalKinds["BOM"] = Tokens._BOM;
            literalKinds["BLOCKCOMPRESSION"] = Tokens._BLOCKCOMPRESSION;
            literalKinds["BLOCKCOMPRESSIONALGORITHM"] = Tokens._BLOCKCOMPRESSIONALGORITHM;
            literalKinds["BLOCKCOMPRESSIONLEVEL"] = Tokens._BLOCKCOMPRESSIONLEVEL;
            literalKinds["BSON"] = Tokens._BSON;
            literalKinds["BT"] = Tokens._BT;
            literalKinds["BUT"] = Tokens._BUT;
            literalKinds["BYTE"] = Tokens._BYTE;
            literalKinds["BYTES"] = Tokens._BYTES;
            literalKinds["CALENDAR"] = Tokens._CALENDAR;
            literalKinds["CALCMATRIX"] = Tokens._CALCMATRIX;
            literalKinds["CALCTYPE"] = Tokens._CALCTYPE;
            literalKinds["CALLER"] = Tokens._CALLER;
            literalKinds["CAPTURE"] = Tokens._CAPTURE;
            literalKinds["CASESPECIFIC"] = Tokens._CASESPECIFIC;
            literalKinds["CD"] = Tokens._CD;
            literalKinds["CHARSET_COLL"] = Tokens._CHARSET_COLL;
            literalKinds["CASE_N"] = Tokens._CASE_N;
            literalKinds["CHECKPOINT"] = Tokens._CHECKPOINT;
            literalKinds["CHECKSUM"] = Tokens._CHECKSUM;
            literalKinds["CLIENT"] = Tokens._CLIENT;
            literalKinds["CM"] = Tokens._CM;
            literalKinds["COLOCATE"] = Tokens._COLOCATE;
            literalKinds["COMPRESS"] = Tokens._COMPRESS;
            literalKinds["CONDITION_IDENTIFIER"] = Tokens._CONDITION_IDENTIFIER;
            literalKinds["CONSUME"] = Tokens._CONSUME;
            literalKinds["CONCURRENT"] = Tokens._CONCURRENT;
            literalKinds["CPP"] = Tokens._CPP;
            literalKinds["CPUTIME"] = Tokens._CPUTIME;
            literalKinds["CPUTIMENORM"] = Tokens._CPUTIMENORM;
            literalKinds["CREATOR"] = Tokens._CREATOR;
            literalKinds["CS"] = Tokens._CS;
            literalKinds["CSUM"] = Tokens._CSUM;
            literalKinds["CT"] = Tokens._CT;
            literalKinds["CTCONTROL"] = Tokens._CTCONTROL;
            literalKinds["CV"] = Tokens._CV;
            // Single letters such as D, E and X are in the table as well, so the word D is looked
            // up like any longer keyword.
            literalKinds["D"] = Tokens._D;
            literalKinds["DATABLOCKSIZE"] = Tokens._DATABLOCKSIZE;
            literalKinds["DATASET"] = Tokens._DATASET;
            literalKinds["DATEFORM"] = Tokens._DATEFORM;
            literalKinds["DBA"] = Tokens._DBA;
            literalKinds["DECOMPRESS"] = Tokens._DECOMPRESS;
            literalKinds["DEL"] = Tokens._DEL;
            literalKinds["DELETED"] = Tokens._DELETED;
            literalKinds["DENIALS"] = Tokens._DENIALS;
            literalKinds["DETAILED"] = Tokens._DETAILED;
            literalKinds["DIMENSION"] = Tokens._DIMENSION;
            literalKinds["DOCUMENT"] = Tokens._DOCUMENT;
            literalKinds["DOT"] = Tokens._DOTKEYWORD;
            literalKinds["DOWN"] = Tokens._DOWN;
            literalKinds["DUAL"] = Tokens._DUAL;
            literalKinds["DUMP"] = Tokens._DUMP;
            literalKinds["E"] = Tokens._E;
            literalKinds["EBCDIC"] = Tokens._EBCDIC;
            literalKinds["ECHO"] = Tokens._ECHO;
            literalKinds["ELAPSEDSEC"] = Tokens._ELAPSEDSEC;
            literalKinds["ELAPSEDTIME"] = Tokens._ELAPSEDTIME;
            literalKinds["ENCODING"] = Tokens._ENCODING;
            literalKinds["EQ"] = Tokens._EQExt;
            literalKinds["ERRORS"] = Tokens._ERRORS;
            literalKinds["ET"] = Tokens._ET;
            literalKinds["EXCL"] = Tokens._EXCL;
            literalKinds["EXCLUSIVE"] = Tokens._EXCLUSIVE;
            literalKinds["EXPAND"] = Tokens._EXPAND;
            literalKinds["EXPLAIN"] = Tokens._EXPLAIN;
            literalKinds["EXPORTWIDTH"] = Tokens._EXPORTWIDTH;
            literalKinds["FALLBACK"] = Tokens._FALLBACK;
            literalKinds["FEATUREINFO"] = Tokens._FEATUREINFO;
            literalKinds["FLUSH"] = Tokens._FLUSH;
            literalKinds["FORMATIN"] = Tokens._FORMATIN;
            literalKinds["FORMATOUT"] = Tokens._FORMATOUT;
            literalKinds["FREESPACE"] = Tokens._FREESPACE;
            literalKinds["GE"] = Tokens._GEExt;
            literalKinds["GEOMETRYTOROWS"] = Tokens._GEOMETRYTOROWS;
            literalKinds["GLOP"] = Tokens._GLOP;
            literalKinds["GRAPHIC"] = Tokens._GRAPHIC;
            literalKinds["GT"] = Tokens._GTExt;
            literalKinds["HASHAMP"] = Tokens._HASHAMP;
            literalKinds["HASHBAKAMP"] = Tokens._HASHBAKAMP;
            literalKinds["HEADER"] = Tokens._HEADER;
            literalKinds["HELP"] = Tokens._HELP;
            literalKinds["HOST"] = Tokens._HOST;
            literalKinds["INS"] = Tokens._INS;
            literalKinds["INCONSISTENT"] = Tokens._INCONSISTENT;
            literalKinds["INDENT"] = Tokens._INDENT;
            literalKinds["INDEX_ANALYSIS"] = Tokens._INDEX_ANALYSIS;
            literalKinds["INTEGERDATE"] = Tokens._INTEGERDATE;
            literalKinds["IOCOUNT"] = Tokens._IOCOUNT;
            literalKinds["ISO"] = Tokens._ISO;
            literalKinds["ISOLATED"] = Tokens._ISOLATED;
            literalKinds["JAVA"] = Tokens._JAVA;
            literalKinds["JIS_COLL"] = Tokens._JIS_COLL;
            literalKinds["JOURNAL"] = Tokens._JOURNAL;
            literalKinds["JSON_AGG"] = Tokens._JSON_AGG;
            literalKinds["JSON_COMPOSE"] = Tokens._JSON_COMPOSE;
            literalKinds["JSON_KEYS"] = Tokens._JSON_KEYS;
            literalKinds["JSON_PUBLISH"] = Tokens._JSON_PUBLISH;
            literalKinds["JSON_SHRED_BATCH"] = Tokens._JSON_SHRED_BATCH;
            literalKinds["JSON_SHRED_BATCH_U"] = Tokens._JSON_SHRED_BATCH_U;
            literalKinds["JSONGETVALUE"] = Tokens._JSONGETVALUE;
            literalKinds["KANJI1"] = Tokens._KANJI1;
            literalKinds["KANJISJIS"] = Tokens._KANJISJIS;
            literalKinds["KBYTES"] = Tokens._KBYTES;
            literalKinds["KILOBYTES"] = Tokens._KILOBYTES;
            literalKinds["KURTOSIS"] = Tokens._KURTOSIS;
            literalKinds["LATIN"] = Tokens._LATIN;
            literalKinds["LE"] = Tokens._LEExt;
            literalKinds["LDIFF"] = Tokens._LDIFF;
            literalKinds["LIST"] = Tokens._LIST;
            literalKinds["LOAD"] = Tokens._LOAD;
            literalKinds["LOADING"] = Tokens._LOADING;
            literalKinds["LOCK"] = Tokens._LOCK;
            literalKinds["LOCKING"] = Tokens._LOCKING;
            literalKinds["LOGGING"] = Tokens._LOGGING;
            literalKinds["LT"] = Tokens._LTExt;
            literalKinds["MACRO"] = Tokens._MACRO;
            literalKinds["MANUAL"] = Tokens._MANUAL;
            literalKinds["MAPPING"] = Tokens._MAPPING;
            literalKinds["MAVG"] = Tokens._MAVG;
            literalKinds["MAXIMUM"] = Tokens._MAXIMUM;
            literalKinds["MAXINTERVALS"] = Tokens._MAXINTERVALS;
            literalKinds["MAXVALUELENGTH"] = Tokens._MAXVALUELENGTH;
            literalKinds["MDIFF"] = Tokens._MDIFF;
            literalKinds["MEETS"] = Tokens._MEETS;
            literalKinds["MERGEBLOCKRATIO"] = Tokens._MERGEBLOCKRATIO;
            literalKinds["MINIMUM"] = Tokens._MINIMUM;
            literalKinds["MLINREG"] = Tokens._MLINREG;
            literalKinds["MODE"] = Tokens._MODE;
            literalKinds["MODIFIED"] = Tokens._MODIFIED;
            literalKinds["MONITOR"] = Tokens._MONITOR;
            literalKinds["MONRESOURCE"] = Tokens._MONRESOURCE;
            literalKinds["MONSESSION"] = Tokens._MONSESSION;
            literalKinds["MSUM"] = Tokens._MSUM;
            literalKinds["MULTINATIONAL"] = Tokens._MULTINATIONAL;
            literalKinds["MULTIPLE"] = Tokens._MULTIPLE;
            literalKinds["NAMED"] = Tokens._NAMED;
            literalKinds["NAMESPACE"] = Tokens._NAMESPACE;
            literalKinds["NE"] = Tokens._NEExt;
            literalKinds["NEW_TABLE"] = Tokens._NEW_TABLE;
            literalKinds["NIL"] = Tokens._NIL;
            literalKinds["NONSEQUENCED"] = Tokens._NONSEQUENCED;
            literalKinds["NONTEMPORAL"] = Tokens._NONTEMPORAL;
            literalKinds["NOTATION"] = Tokens._NOTATION;
            literalKinds["NOWAIT"] = Tokens._NOWAIT;
            literalKinds["NULL_HANDLING"] = Tokens._NULL_HANDLING;
            literalKinds["OBJECTS"] = Tokens._OBJECTS;
            literalKinds["OLD_NEW_TABLE"] = Tokens._OLD_NEW_TABLE;
            literalKinds["OLD_TABLE"] = Tokens._OLD_TABLE;
            literalKinds["OVERRIDE"] = Tokens._OVERRIDE;
            literalKinds["P_INTERSECT"] = Tokens._P_INTERSECT;
            literalKinds["PATHPATTERN"] = Tokens._PATHPATTERN;
            literalKinds["PARAMINFO"] = Tokens._PARAMINFO;
            literalKinds["PARTITIONED"] = Tokens._PARTITIONED;
            literalKinds["PASSWORD"] = Tokens._PASSWORD;
            literalKinds["PHASE"] = Tokens._PHASE;
            literalKinds["PERMANENT"] = Tokens._PERMANENT;
            literalKinds["PERM"] = Tokens._PERM;
            literalKinds["PRINT"] = Tokens._PRINT;
            literalKinds["PROTECTION"] = Tokens._PROTECTION;
            literalKinds["QUANTILE"] = Tokens._QUANTILE;
            literalKinds["QUERY_BAND"] = Tokens._QUERY_BAND;
            literalKinds["RANDOMIZED"] = Tokens._RANDOMIZED;
            literalKinds["RANGE_N"] = Tokens._RANGE_N;
            literalKinds["RATE"] = Tokens._RATE;
            literalKinds["RDIFF"] = Tokens._RDIFF;
            literalKinds["RELEASE"] = Tokens._RELEASE;
            literalKinds["REPLACEMENT"] = Tokens._REPLACEMENT;
            literalKinds["REQUEST"] = Tokens._REQUEST;
            literalKinds["RESET"] = Tokens._RESET;
            literalKinds["RESIGNAL"] = Tokens._RESIGNAL;
            literalKinds["RESTORE"] = Tokens._RESTORE;
            literalKinds["RLS"] = Tokens._RLS;
            literalKinds["ROLLFORWARD"] = Tokens._ROLLFORWARD;
            literalKinds["ROOT"] = Tokens._ROOT;
            literalKinds["ROWFORMAT"] = Tokens._ROWFORMAT;
            literalKinds["RU"] = Tokens._RU;
            literalKinds["SCANPCT"] = Tokens._SCANPCT;
            literalKinds["SAMPLE"] = Tokens._SAMPLE;
            literalKinds["SAMPLEID"] = Tokens._SAMPLEID;
            literalKinds["SEL"] = Tokens._SEL;
            literalKinds["SEQUENCED"] = Tokens._SEQUENCED;
            literalKinds["SETRESRATE"] = Tokens._SETRESRATE;
            literalKinds["SETSESSRATE"] = Tokens._SETSESSRATE;
            literalKinds["SINGLE"] = Tokens._SINGLE;
            literalKinds["SHARE"] = Tokens._SHARE;
            literalKinds["SKEW"] = Tokens._SKEW;
            literalKinds["SPARSE"] = Tokens._SPARSE;
            literalKinds["SPOOL"] = Tokens._SPOOL;
            literalKinds["SQLTABLE"] = Tokens._SQLTABLE;
            literalKinds["SQLTEXT"] = Tokens._SQLTEXT;
            literalKinds["SS"] = Tokens._SS;
            literalKinds["SR"] = Tokens._SR;
            literalKinds["STARTUP"] = Tokens._STARTUP;
            literalKinds["STAT"] = Tokens._STAT;
            literalKinds["STATS"] = Tokens._STATS;
            literalKinds["STATSUSAGE"] = Tokens._STATSUSAGE;
            literalKinds["STATUSAGE"] = Tokens._STATUSAGE;
            literalKinds["STEPINFO"] = Tokens._STEPINFO;
            literalKinds["STRIP"] = Tokens._STRIP;
            literalKinds["STRIP_ENCLOSING_CHAR"] = Tokens._STRIP_ENCLOSING_CHAR;
            literalKinds["STRIP_EXTERIOR_SPACES"] = Tokens._STRIP_EXTERIOR_SPACES;
            literalKinds["STRTOK_SPLIT_TO_TABLE"] = Tokens._STRTOK_SPLIT_TO_TABLE;
            literalKinds["STORAGE"] = Tokens._STORAGE;
            literalKinds["STOREDAS"] = Tokens._STOREDAS;
            literalKinds["ST_GEOMETRY"] = Tokens._ST_GEOMETRY;
            literalKinds["SUBSTR"] = Tokens._SUBSTR;
            literalKinds["SUMMARY"] = Tokens._SUMMARY;
            literalKinds["SYSTEM_DEFINED"] = Tokens._SYSTEM_DEFINED;
            literalKinds["SYSTEMTIME"] = Tokens._SYSTEMTIME;
            literalKinds["SYSUDTLIB"] = Tokens._SYSUDTLIB;
            literalKinds["TABLE_FORMAT"] = Tokens._TABLE_FORMAT;
            literalKinds["TERADATA"] = Tokens._TERADATA;
            literalKinds["TD_GENERAL"] = Tokens._TD_GENERAL;
            literalKinds["TD_SYSFNLIB"] = Tokens._TD_SYSFNLIB;
            literalKinds["TD_SYSLIB"] = Tokens._TD_SYSLIB;
            literalKinds["THRESHOLD"] = Tokens._THRESHOLD;
            literalKinds["THROUGH"] = Tokens._THROUGH;
            literalKinds["TIMECOLUMN"] = Tokens._TIMECOLUMN;
            literalKinds["TIMEDATEWZCONTROL"] = Tokens._TIMEDATEWZCONTROL;
            literalKinds["TITLE"] = Tokens._TITLE;
            literalKinds["TOP"] = Tokens._TOP;
            literalKinds["TRACE"] = Tokens._TRACE;
            literalKinds["TRANSLATE_CHK"] = Tokens._TRANSLATE_CHK;
            literalKinds["TRANSACTIONTIME"] = Tokens._TRANSACTIONTIME;
            literalKinds["TRYCAST"] = Tokens._TRYCAST;
            literalKinds["TDWMEVENT"] = Tokens._TDWMEVENT;
            literalKinds["TDWMEXCEPTION"] = Tokens._TDWMEXCEPTION;
            literalKinds["TDWMHISTORY"] = Tokens._TDWMHISTORY;
            literalKinds["UBJSON"] = Tokens._UBJSON;
            literalKinds["UC"] = Tokens._UC;
            literalKinds["UDT"] = Tokens._UDT;
            literalKinds["UDTMETHOD"] = Tokens._UDTMETHOD;
            literalKinds["UDTTYPE"] = Tokens._UDTTYPE;
            literalKinds["UDTUSAGE"] = Tokens._UDTUSAGE;
            literalKinds["UNICODE"] = Tokens._UNICODE;
            literalKinds["UNTIL_CHANGED"] = Tokens._UNTIL_CHANGED;
            literalKinds["UNTIL_CLOSED"] = Tokens._UNTIL_CLOSED;
            literalKinds["UPD"] = Tokens._UPD;
            literalKinds["UPPERCASE"] = Tokens._UPPERCASE;
            literalKinds["USECOUNT"] = Tokens._USECOUNT;
            literalKinds["UTILITYINFO"] = Tokens._UTILITYINFO;
            // These underscore words are reached only by lookup; an underscore name directly
            // followed by a quote, as in _Latin'x', is taken whole by NextTokenImpl before any
            // lookup.
            literalKinds["_LATIN"] = Tokens._U_LATIN;
            literalKinds["_UNICODE"] = Tokens._U_UNICODE;
            literalKinds["_KANJISJIS"] = Tokens._U_KANJISJIS;
            literalKinds["_GRAPHIC"] = Tokens._U_GRAPHIC;
            literalKinds["VALIDTIME"] = Tokens._VALIDTIME;
            literalKinds["VARDATE"] = Tokens._VARDATE;
            literalKinds["VARGRAPHIC"] = Tokens._VARGRAPHIC;
            literalKinds["VERBOSE"] = Tokens._VERBOSE;
            literalKinds["WHITESPACE"] = Tokens._WHITESPACE;
            literalKinds["WORKLOAD"] = Tokens._WORKLOAD;
            literalKinds["X"] = Tokens._X;
            literalKinds["XB"] = Tokens._XB;
            literalKinds["XBF"] = Tokens._XBF;
            literalKinds["XBV"] = Tokens._XBV;
            literalKinds["XC"] = Tokens._XC;
            literalKinds["XCF"] = Tokens._XCF;
            literalKinds["XCV"] = Tokens._XCV;
            literalKinds["XI"] = Tokens._XI;
            literalKinds["XI1"] = Tokens._XI1;
            literalKinds["XI2"] = Tokens._XI2;
            literalKinds["XI4"] = Tokens._XI4;
            literalKinds["XI8"] = Tokens._XI8;
            literalKinds["XMLAGG"] = Tokens._XMLAGG;
            literalKinds["XMLATTRIBUTES"] = Tokens._XMLATTRIBUTES;
            literalKinds["XMLCOMMENT"] = Tokens._XMLCOMMENT;
            literalKinds["XMLCONCAT"] = Tokens._XMLCONCAT;
            literalKinds["XMLDECLARATION"] = Tokens._XMLDECLARATION;
            literalKinds["XMLDOCUMENT"] = Tokens._XMLDOCUMENT;
            literalKinds["XMLELEMENT"] = Tokens._XMLELEMENT;
            literalKinds["XMLFOREST"] = Tokens._XMLFOREST;
            literalKinds["XMLPARSE"] = Tokens._XMLPARSE;
            literalKinds["XMLPI"] = Tokens._XMLPI;
            literalKinds["XMLPLAN"] = Tokens._XMLPLAN;
            literalKinds["XMLSCHEMA"] = Tokens._XMLSCHEMA;
            literalKinds["XMLSERIALIZE"] = Tokens._XMLSERIALIZE;
            literalKinds["XMLTEXT"] = Tokens._XMLTEXT;
            literalKinds["XMLTYPE"] = Tokens._XMLTYPE;
            literalKinds["XMLVALIDATE"] = Tokens._XMLVALIDATE;
        }

        /// <summary>
        /// Each case tests the current character ch and its guard in order, and a case whose guard
        /// fails falls to default. A lone '!', a '^' without '=', or an N not followed by a quote
        /// is therefore scanned by the base scanner.
        /// </summary>
        protected override Token NextTokenImpl(int recEnd)
        {
            // The character after ch, not consumed; PeekAt(1) is the one after that.
            int next = buffer.Peek();
            switch (ch)
            {
                // Both characters go into one token, so the text !! gives t.val "!!" of kind
                // _T12CONCAT.
                case '!' when next == '!':
                    Take(2, Tokens._T12CONCAT);
                    break;
                // The pair ^= becomes the single not-equal kind _CNEExt.
                case '^' when next == '=':
                    Take(2, Tokens._CNEExt);
                    break;
                // For N'ab''c' AddCh takes the N and ScanQuoted takes the quoted rest with its
                // doubled quote, so t.val is N'ab''c' of kind _STRINGN; a lower-case n works the
                // same.
                case 'N' or 'n' when next == '\'':
                    AddCh();
                    ScanQuoted('\'');
                    t.kind = Tokens._STRINGN;
                    break;
                // Only three double quotes in a row open a triple-quoted name; one or two quotes
                // go to the base scanner.
                case '"' when next == '"' && PeekAt(1) == '"':
                    ScanTripleQuoted();
                    break;
                // The loop stops at a closing brace, a line feed or the end of input. So ${a}b
                // gives ${a}, and an unclosed ${a at a line end gives ${a without a brace, still
                // of kind _DOLLARBRACEIDENTIFIER.
                case '$' when next == '{':
                    AddCh();
                    while (ch != Buffer.EOF && ch != '}' && ch != LineFeed)
                        AddCh();
                    if (ch == '}')
                        AddCh();
                    t.kind = Tokens._DOLLARBRACEIDENTIFIER;
                    break;
                // ClosingAtFollows has already proved that identifier characters run up to a
                // second '@'. The loop stops exactly there, and the AddCh after it takes that '@',
                // so @abc@ gives t.val @abc@. An '@' without such a closing one goes to the base
                // scanner.
                case '@' when IsIdentPart(next) && ClosingAtFollows():
                    AddCh();
                    while (IsIdentPart(ch))
                        AddCh();
                    AddCh();
                    t.kind = Tokens._ATIDENT;
                    break;
                // The loop copies the underscore and the set name up to the quote that
                // CharacterSetStringFollows found right after the name. ScanQuoted then adds 'x',
                // so _Latin'x' gives t.val _Latin'x' with the name in its written case.
                case '_' when CharacterSetStringFollows():
                    while (ch != '\'')
                        AddCh();
                    ScanQuoted('\'');
                    t.kind = Tokens._CHARSETSUFFIXEDSTRING;
                    break;
                default:
                    // The base scanner's token is returned as it is, so the two lines below run
                    // only for the dialect cases above.
                    return base.NextTokenImpl(recEnd);
            }
            // Each dialect case has collected its text in tval up to tlen; t.val copies exactly
            // those characters.
            t.val = new string(tval, 0, tlen);
            OnNextTokenCore();
            return t;
        }

        /// <summary>Takes <paramref name="count"/> characters as a token of kind <paramref name="kind"/>.</summary>
        private void Take(int count, int kind)
        {
            // AddCh puts the current character into the token text and moves on, so after count
            // calls the character following the token is current.
            for (int i = 0; i < count; i++)
                AddCh();
            t.kind = kind;
        }

        /// <summary>Takes a text between <paramref name="quote"/>s (a doubled quote stands for one); the current character is the opening quote.</summary>
        private void ScanQuoted(char quote)
        {
            // Takes the opening quote; the loop then runs to the first quote not followed by
            // another one.
            AddCh();
            // Without a closing quote the text runs to the end of the input.
            while (ch != Buffer.EOF)
            {
                // At a quote, take it and look at the next character. A second quote is an escaped
                // one: the AddCh below takes it and the loop goes on. Anything else ends the text,
                // so in 'a''b' the pair is kept and the last quote closes it.
                if (ch == quote)
                {
                    AddCh();
                    if (ch != quote)
                        return;
                }
                AddCh();
            }
        }

        /// <summary>Takes a name between three double quotes on each side; the current character is the first quote.</summary>
        private void ScanTripleQuoted()
        {
            // The three opening quotes are taken before the search, so they cannot be read as the
            // closing run.
            AddCh();
            AddCh();
            AddCh();
            // Ends at the first run of three quotes, so in """a"b""" the single inner quote stays
            // part of the name.
            while (ch != Buffer.EOF && !(ch == '"' && buffer.Peek() == '"' && PeekAt(1) == '"'))
                AddCh();
            // Takes the closing three quotes.
            AddCh();
            AddCh();
            AddCh();
            // The kind is set here rather than in NextTokenImpl, so the case there only calls this
            // method.
            t.kind = Tokens._TRIPLEQUOTEDIDENTIFIER;
        }

        /// <summary>Whether the name after the current '@' is closed by another '@' (@name@).</summary>
        private bool ClosingAtFollows()
        {
            // PeekAt(0) is the character right after the '@'; each step looks one further without
            // consuming anything.
            for (int i = 0; ; i++)
            {
                int c = PeekAt(i);
                // A second '@' directly after the first gives i == 0 and is rejected, since no
                // name lies between them.
                if (c == '@')
                    return i > 0;
                // Any other character, such as the space in @a b@, means the '@' does not start a
                // placeholder.
                if (!IsIdentPart(c))
                    return false;
            }
        }

        /// <summary>Whether the current '_' starts a character set name directly followed by a quote (_Latin'...').</summary>
        private bool CharacterSetStringFollows()
        {
            // The characters after '_' are upper-cased before comparing, so _latin and _Latin both
            // match. The name must be followed at once by a quote, so _Latin 'x' with a space
            // fails.
            foreach (var name in CharacterSets)
            {
                bool same = true;
                // same turns false at the first mismatch and ends the comparison for this name.
                for (int i = 0; i < name.Length && same; i++)
                    same = char.ToUpperInvariant((char)PeekAt(i)) == name[i];
                // For LATIN, five letters long, this checks the sixth character after '_' for the
                // quote.
                if (same && PeekAt(name.Length) == '\'')
                    return true;
            }
            // No listed name matched with a quote after it, so the '_' is left to the base
            // scanner.
            return false;
        }

        /// <summary>The character <paramref name="offset"/> + 1 places after the current one.</summary>
        private int PeekAt(int offset)
        {
            // PeekAt(0) is the same character as buffer.Peek(). Each call fills a fresh array of
            // offset + 1 characters and returns the last one, or Buffer.EOF when the returned
            // count is not above offset.
            var chars = new char[offset + 1];
            return buffer.Peek(offset + 1, chars) > offset ? chars[offset] : Buffer.EOF;
        }
    }
}
