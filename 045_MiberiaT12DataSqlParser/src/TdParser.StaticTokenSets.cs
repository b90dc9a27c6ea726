/*
 * Holds TdParser's static lookup tables: case-insensitive word sets keyed by token text, integer
 * sets and maps keyed by token id, and the start, follow and recovery sets for each kind of
 * statement. Every field is static readonly, so all parser instances share one copy, built once
 * when the type is initialized. Token ids come from two classes: the fully qualified
 * Miberia.AnsiSql.Parser.Tokens and an unqualified Tokens, which C# looks up in the enclosing
 * namespaces before the using directives. Start and follow sets are built with builder
 * initializers and joined with +. The RecoverySetup fields at the end read those sets, so they
 * depend on the sets above being initialized first.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using ParserBase = Miberia.AnsiSql.Parser.SqlParser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : ParserBase
{
    /// <summary>
    /// Set of raw token texts compared with OrdinalIgnoreCase, so "BT", "bt" and "Bt" all match one
    /// entry. It holds words and also the punctuation text "(", so lookups here go by source text,
    /// not by token id. Short forms such as "bt", "et", "ins" and "ss" are separate entries next to
    /// the long keywords, so each spelling has to be listed on its own.
    /// </summary>
    static readonly System.Collections.Generic.HashSet<string> SqlDataStartTokens =
        new(System.StringComparer.OrdinalIgnoreCase)
        {
            "(", "abort", "bt", "cd", "checkpoint", "cm", "collect", "ct", "cv",
            "database", "echo", "end", "et", "explain", "flush", "help", "ins",
            "lock", "locking", "modify", "query_band", "rename", "replace", "set",
            "show", "ss", "using",
        };

    /// <summary>
    /// Second text-keyed, case-insensitive set, with seven words. The ordinary words "as" and
    /// "current" sit beside the temporal qualifiers, so a membership test returns true for them
    /// too.
    /// </summary>
    static readonly System.Collections.Generic.HashSet<string> T12TemporalTableSupportTokens =
        new(System.StringComparer.OrdinalIgnoreCase)
        {
            "as", "current", "nonsequenced", "nontemporal", "sequenced", "transactiontime", "validtime",
        };

    /// <summary>
    /// Set of integer token ids, so a lookup is a hash test on the id and ignores spelling and
    /// case. Each entry belongs to the class written on it, for example _DATE from the base class
    /// and _DEL from the dialect class. The HashSet collection initializer calls Add, which returns
    /// false instead of throwing on a repeated id, so a duplicate line here would be silently
    /// dropped. Dialect short forms such as _CD, _CT, _CV and _DEL are included alongside full
    /// words.
    /// </summary>
    public static readonly System.Collections.Generic.HashSet<int> idents = new System.Collections.Generic.HashSet<int>
    {
        Miberia.AnsiSql.Parser.Tokens._ABSENT,
        Tokens._ACCORDING,
        Tokens._ACCOUNT,
        Tokens._ALLDBQL,
        Tokens._ALLOCATION,
        Tokens._ALLTDWM,
        Tokens._AMP,
        Tokens._AMPCOUNT,
        Miberia.AnsiSql.Parser.Tokens._ANALYZE,
        Tokens._ANCHOR,
        Tokens._APPLNAME,
        Miberia.AnsiSql.Parser.Tokens._APPLY,
        Miberia.AnsiSql.Parser.Tokens._ARE,
        Miberia.AnsiSql.Parser.Tokens._ARRAY,
        Miberia.AnsiSql.Parser.Tokens._ARRAY_AGG,
        Tokens._ASSIGNMENT,
        Miberia.AnsiSql.Parser.Tokens._ATTACH,
        Miberia.AnsiSql.Parser.Tokens._ATTRIBUTE,
        Tokens._AUTO,
        Tokens._AUTOTEMP,
        Miberia.AnsiSql.Parser.Tokens._BEGIN,
        Tokens._BLOCKCOMPRESSION,
        Tokens._BLOCKCOMPRESSIONALGORITHM,
        Tokens._BLOCKCOMPRESSIONLEVEL,
        Tokens._BOM,
        Miberia.AnsiSql.Parser.Tokens._BOOL,
        Miberia.AnsiSql.Parser.Tokens._BOOLEAN,
        Tokens._BSON,
        Miberia.AnsiSql.Parser.Tokens._BREAK,
        Tokens._BYTE,
        Tokens._BYTES,
        Tokens._CALENDAR,
        Tokens._CALCMATRIX,
        Tokens._CALCTYPE,
        Tokens._CALLER,
        Miberia.AnsiSql.Parser.Tokens._CALLED,
        Tokens._CAPTURE,
        Tokens._CASESPECIFIC,
        Tokens._CD,
        Miberia.AnsiSql.Parser.Tokens._CHAIN,
        Miberia.AnsiSql.Parser.Tokens._CHAR,
        Tokens._CHARSET_COLL,
        Tokens._CHECKSUM,
        Tokens._CLIENT,
        Miberia.AnsiSql.Parser.Tokens._CLONE,
        Miberia.AnsiSql.Parser.Tokens._COLLATE,
        Tokens._COLOCATE,
        Miberia.AnsiSql.Parser.Tokens._COLUMNS,
        Miberia.AnsiSql.Parser.Tokens._COMMITTED,
        Miberia.AnsiSql.Parser.Tokens._COMPATIBLE,
        Tokens._CONCURRENT,
        Miberia.AnsiSql.Parser.Tokens._CONDITION,
        Tokens._CONDITION_IDENTIFIER,
        Tokens._CONSUME,
        Miberia.AnsiSql.Parser.Tokens._CONVERT,
        Miberia.AnsiSql.Parser.Tokens._COST,
        Tokens._CPP,
        Tokens._CPUTIME,
        Tokens._CPUTIMENORM,
        Tokens._CREATOR,
        Tokens._CT,
        Tokens._CTCONTROL,
        Tokens._CV,
        Tokens._D,
        Miberia.AnsiSql.Parser.Tokens._DATABASE,
        Tokens._DATASET,
        Miberia.AnsiSql.Parser.Tokens._DATE,
        Miberia.AnsiSql.Parser.Tokens._DAYS,
        Tokens._DBA,
        Miberia.AnsiSql.Parser.Tokens._DEFAULT,
        Tokens._DEL,
        Tokens._DELETED,
        Miberia.AnsiSql.Parser.Tokens._DEBUG,
        Tokens._DECOMPRESS,
        Tokens._DENIALS,
        Tokens._DETAILED,
        Tokens._DIMENSION,
        Miberia.AnsiSql.Parser.Tokens._DISABLE,
        Miberia.AnsiSql.Parser.Tokens._DISABLED,
        Miberia.AnsiSql.Parser.Tokens._DISCONNECT,
        Tokens._DOCUMENT,
        Tokens._DOTKEYWORD,
        Tokens._DOWN,
        Tokens._DUAL,
        Tokens._DUMP,
        Tokens._E,
        Tokens._EBCDIC,
        Tokens._ELAPSEDSEC,
        Tokens._ELAPSEDTIME,
        Miberia.AnsiSql.Parser.Tokens._EMPTY,
        Miberia.AnsiSql.Parser.Tokens._ENABLE,
        Miberia.AnsiSql.Parser.Tokens._ENABLED,
        Tokens._ENCODING,
        Miberia.AnsiSql.Parser.Tokens._ERROR,
        Tokens._ERRORS,
        Tokens._EXCL,
        Miberia.AnsiSql.Parser.Tokens._EXCLUDE,
        Miberia.AnsiSql.Parser.Tokens._EXCLUDING,
        Tokens._EXCLUSIVE,
        Miberia.AnsiSql.Parser.Tokens._EXIT,
        Tokens._EXPORTWIDTH,
        Tokens._FALLBACK,
        Tokens._FEATUREINFO,
        Miberia.AnsiSql.Parser.Tokens._FILE,
        Miberia.AnsiSql.Parser.Tokens._FILTER,
        Tokens._FLUSH,
        Miberia.AnsiSql.Parser.Tokens._FORMAT,
        Miberia.AnsiSql.Parser.Tokens._GLOBAL,
        Tokens._GLOP,
        Tokens._GRAPHIC,
        Miberia.AnsiSql.Parser.Tokens._GROUPS,
        Miberia.AnsiSql.Parser.Tokens._GROUPING,
        Tokens._HEADER,
        Tokens._HOST,
        Miberia.AnsiSql.Parser.Tokens._IGNORE_,
        Miberia.AnsiSql.Parser.Tokens._INCLUDE,
        Tokens._INDENT,
        Tokens._INDEX_ANALYSIS,
        Miberia.AnsiSql.Parser.Tokens._INLINE,
        Tokens._IOCOUNT,
        Tokens._ISO,
        Tokens._ISOLATED,
        Tokens._JIS_COLL,
        Tokens._JOURNAL,
        Miberia.AnsiSql.Parser.Tokens._JSON,
        Tokens._JSON_AGG,
        Tokens._JSON_COMPOSE,
        Tokens._JSON_KEYS,
        Miberia.AnsiSql.Parser.Tokens._JSON_TABLE,
        Tokens._KANJI1,
        Tokens._KANJISJIS,
        Tokens._KBYTES,
        Tokens._KILOBYTES,
        Miberia.AnsiSql.Parser.Tokens._LAG,
        Miberia.AnsiSql.Parser.Tokens._LATEST,
        Tokens._LATIN,
        Tokens._LDIFF,
        Miberia.AnsiSql.Parser.Tokens._LEAD,
        Tokens._LIST,
        Tokens._LOAD,
        Tokens._LOCK,
        Tokens._LOCKING,
        Miberia.AnsiSql.Parser.Tokens._LOG,
        Tokens._MANUAL,
        Tokens._MAPPING,
        Miberia.AnsiSql.Parser.Tokens._MATCH,
        Tokens._MAXVALUELENGTH,
        Tokens._MAXINTERVALS,
        Tokens._MEETS,
        Tokens._MERGEBLOCKRATIO,
        Tokens._MODE,
        Tokens._MODIFIED,
        Tokens._MONITOR,
        Tokens._MONRESOURCE,
        Tokens._MONSESSION,
        Miberia.AnsiSql.Parser.Tokens._MOVE,
        Miberia.AnsiSql.Parser.Tokens._MODULE,
        Miberia.AnsiSql.Parser.Tokens._MULTISET,
        Tokens._MULTIPLE,
        Tokens._MULTINATIONAL,
        Tokens._NAMESPACE,
        Miberia.AnsiSql.Parser.Tokens._NATIONAL,
        Miberia.AnsiSql.Parser.Tokens._NCLOB,
        Tokens._NEW_TABLE,
        Tokens._NIL,
        Tokens._NONTEMPORAL,
        Tokens._NONSEQUENCED,
        Tokens._NOTATION,
        Tokens._NOWAIT,
        Miberia.AnsiSql.Parser.Tokens._NUMBER,
        Tokens._NULL_HANDLING,
        Miberia.AnsiSql.Parser.Tokens._OFF,
        Miberia.AnsiSql.Parser.Tokens._OFFSET,
        Tokens._OLD_NEW_TABLE,
        Tokens._OLD_TABLE,
        Miberia.AnsiSql.Parser.Tokens._OMIT,
        Miberia.AnsiSql.Parser.Tokens._ORDINALITY,
        Miberia.AnsiSql.Parser.Tokens._OVERFLOW,
        Miberia.AnsiSql.Parser.Tokens._OVERLAY,
        Tokens._OVERRIDE,
        Miberia.AnsiSql.Parser.Tokens._OVERWRITE,
        Miberia.AnsiSql.Parser.Tokens._OWNER,
        Tokens._PARAMINFO,
        Miberia.AnsiSql.Parser.Tokens._PARTITIONS,
        Tokens._PARTITIONED,
        Miberia.AnsiSql.Parser.Tokens._PASSING,
        Tokens._PASSWORD,
        Miberia.AnsiSql.Parser.Tokens._PERIOD,
        Miberia.AnsiSql.Parser.Tokens._PIVOT,
        Miberia.AnsiSql.Parser.Tokens._PLACING,
        Miberia.AnsiSql.Parser.Tokens._POSITION,
        Tokens._PHASE,
        Tokens._PRINT,
        Miberia.AnsiSql.Parser.Tokens._PROFILE,
        Tokens._PROTECTION,
        Miberia.AnsiSql.Parser.Tokens._PURGE,
        Miberia.AnsiSql.Parser.Tokens._QUERY,
        Tokens._QUERY_BAND,
        Tokens._RDIFF,
        Tokens._RANDOMIZED,
        Miberia.AnsiSql.Parser.Tokens._RANGE,
        Tokens._RATE,
        Miberia.AnsiSql.Parser.Tokens._REF,
        Miberia.AnsiSql.Parser.Tokens._REFERENCE,
        Tokens._RELEASE,
        Tokens._REPLACEMENT,
        Tokens._REQUEST,
        Tokens._RESET,
        Tokens._RESIGNAL,
        Miberia.AnsiSql.Parser.Tokens._RESPECT,
        Tokens._RESTORE,
        Miberia.AnsiSql.Parser.Tokens._REVERSE,
        Miberia.AnsiSql.Parser.Tokens._REVOKE,
        Tokens._RLS,
        Tokens._ROLLFORWARD,
        Tokens._ROOT,
        Miberia.AnsiSql.Parser.Tokens._ROW,
        Tokens._RU,
        Tokens._SAMPLEID,
        Tokens._SEQUENCED,
        Tokens._SETRESRATE,
        Tokens._SETSESSRATE,
        Miberia.AnsiSql.Parser.Tokens._SCOPE,
        Tokens._SHARE,
        Miberia.AnsiSql.Parser.Tokens._SKIP,
        Tokens._SINGLE,
        Tokens._SQLEXCEPTION,
        Miberia.AnsiSql.Parser.Tokens._SQLSTATE,
        Tokens._SQLTABLE,
        Tokens._SR,
        Tokens._ST_GEOMETRY,
        Tokens._STAT,
        Miberia.AnsiSql.Parser.Tokens._STATISTICS,
        Tokens._STATS,
        Tokens._STATSUSAGE,
        Tokens._STATUSAGE,
        Tokens._STEPINFO,
        Tokens._STORAGE,
        Tokens._STRIP,
        Miberia.AnsiSql.Parser.Tokens._STYLE,
        Miberia.AnsiSql.Parser.Tokens._SUCCEEDS,
        Tokens._SUMMARY,
        Miberia.AnsiSql.Parser.Tokens._SYSTEM,
        Tokens._SYSTEM_DEFINED,
        Miberia.AnsiSql.Parser.Tokens._SYSTEM_TIME,
        Tokens._SYSTEMTIME,
        Tokens._SYSUDTLIB,
        Miberia.AnsiSql.Parser.Tokens._TABLE,
        Tokens._TERADATA,
        Tokens._TD_SYSLIB,
        Tokens._TD_SYSFNLIB,
        Tokens._TDWMEVENT,
        Tokens._TDWMEXCEPTION,
        Tokens._TDWMHISTORY,
        Miberia.AnsiSql.Parser.Tokens._TEXT,
        Tokens._THROUGH,
        Miberia.AnsiSql.Parser.Tokens._TIME,
        Tokens._TIMECOLUMN,
        Tokens._TIMEDATEWZCONTROL,
        Miberia.AnsiSql.Parser.Tokens._TIMEZONE_HOUR,
        Miberia.AnsiSql.Parser.Tokens._TIMEZONE_MINUTE,
        Tokens._TITLE,
        Miberia.AnsiSql.Parser.Tokens._TABLESPACE,
        Miberia.AnsiSql.Parser.Tokens._TRAN,
        Miberia.AnsiSql.Parser.Tokens._TRANSLATION,
        Miberia.AnsiSql.Parser.Tokens._TREAT,
        Tokens._UBJSON,
        Tokens._UDT,
        Tokens._UDTMETHOD,
        Tokens._UDTTYPE,
        Tokens._UDTUSAGE,
        Tokens._UNICODE,
        Miberia.AnsiSql.Parser.Tokens._UNKNOWN,
        Miberia.AnsiSql.Parser.Tokens._UNPIVOT,
        Tokens._UNTIL_CHANGED,
        Tokens._UNTIL_CLOSED,
        Tokens._USECOUNT,
        Tokens._UTILITYINFO,
        Tokens._U_GRAPHIC,
        Tokens._U_KANJISJIS,
        Tokens._U_LATIN,
        Tokens._U_UNICODE,
        Tokens._VALIDTIME,
        Tokens._VARDATE,
        Tokens._VARGRAPHIC,
        Tokens._VERBOSE,
        Miberia.AnsiSql.Parser.Tokens._VERSION,
        Miberia.AnsiSql.Parser.Tokens._VERSIONING,
        Tokens._WHITESPACE,
        Miberia.AnsiSql.Parser.Tokens._WINDOW,
        Tokens._WORKLOAD,
        Miberia.AnsiSql.Parser.Tokens._XML,
        Tokens._XMLAGG,
        Tokens._XMLDECLARATION,
        Tokens._XMLPLAN,
        Tokens._XMLTYPE,
        Tokens._X,
        Tokens._XB,
        Tokens._XC,
        Tokens._XI,
    };

    /// <summary>
    /// Maps a dialect token id to the base id with the same role, for example _SEL to _SELECT and
    /// _INS to _INSERT. Several keys can share one value: _CNEExt, _NEExt and _NOTEQExt all map to
    /// _DIF. Keys must stay unique, because the Dictionary initializer calls Add. A repeated key
    /// throws ArgumentException during static initialization, and that makes the whole TdParser
    /// type unusable.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<int, int> aliases = new System.Collections.Generic.Dictionary<int, int>
    {
        { Tokens._SEL, Miberia.AnsiSql.Parser.Tokens._SELECT },
        { Tokens._DEL, Miberia.AnsiSql.Parser.Tokens._DELETE },
        { Tokens._INS, Miberia.AnsiSql.Parser.Tokens._INSERT },
        { Tokens._LTExt, Miberia.AnsiSql.Parser.Tokens._LT },
        { Tokens._GTExt, Miberia.AnsiSql.Parser.Tokens._GT },
        { Tokens._LEExt, Miberia.AnsiSql.Parser.Tokens._LTEQ },
        { Tokens._GEExt, Miberia.AnsiSql.Parser.Tokens._GTEQ },
        { Tokens._CNEExt, Miberia.AnsiSql.Parser.Tokens._DIF },
        { Tokens._NEExt, Miberia.AnsiSql.Parser.Tokens._DIF },
        { Tokens._NOTEQExt, Miberia.AnsiSql.Parser.Tokens._DIF },
        { Tokens._EQExt, Miberia.AnsiSql.Parser.Tokens._EQ },
    };

    /// <summary>
    /// Six base-dialect token ids: _UNPIVOT, _PIVOT, _SET, _LEFT, _RIGHT and _INNER. Membership is
    /// tested by id, so how the source text is cased or spelled does not matter.
    /// </summary>
    public static readonly System.Collections.Generic.HashSet<int> NamesValidation = new System.Collections.Generic.HashSet<int>
    {
        Miberia.AnsiSql.Parser.Tokens._UNPIVOT,
        Miberia.AnsiSql.Parser.Tokens._PIVOT,
        Miberia.AnsiSql.Parser.Tokens._SET,
        Miberia.AnsiSql.Parser.Tokens._LEFT,
        Miberia.AnsiSql.Parser.Tokens._RIGHT,
        Miberia.AnsiSql.Parser.Tokens._INNER,
    };

    /// <summary>
    /// One keyword mapper, taken from the Instance property of the generic base closed over
    /// TdKeywordMapper. Because the field is static, every TdParser works with the same object, so
    /// any state it keeps is shared across parsers.
    /// </summary>
    static readonly Miberia.AnsiSql.Parser.KeywordMapping.SqlKeywordMapperBase<TdKeywordMapper> mapper = Miberia.AnsiSql.Parser.KeywordMapping.SqlKeywordMapperBase<TdKeywordMapper>.Instance;

    /// <summary>
    /// Maps six extended comparison tokens to Operator members that keep the Ext variant, while
    /// aliases maps the same tokens to base ids such as _LT. _CNEExt and _NOTEQExt have entries in
    /// aliases but none here, so looking either of them up in this map finds nothing. The same
    /// duplicate-key rule as aliases applies.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<int, global::Miberia.T12Data.Sql.Ast.Operator> operatorMap = new System.Collections.Generic.Dictionary<int, global::Miberia.T12Data.Sql.Ast.Operator>
    {
        { Tokens._EQExt, global::Miberia.T12Data.Sql.Ast.Operator.EQExt },
        { Tokens._NEExt, global::Miberia.T12Data.Sql.Ast.Operator.NEExt },
        { Tokens._GTExt, global::Miberia.T12Data.Sql.Ast.Operator.GTExt },
        { Tokens._GEExt, global::Miberia.T12Data.Sql.Ast.Operator.GEExt },
        { Tokens._LTExt, global::Miberia.T12Data.Sql.Ast.Operator.LTExt },
        { Tokens._LEExt, global::Miberia.T12Data.Sql.Ast.Operator.LEExt },
    };

    /// <summary>
    /// Start set for inserts that lists both the full _INSERT id and the short _INS form;
    /// TdInsertRecovery passes it. Each StartSet in this file is written as a StartSet.Builder
    /// collection initializer assigned directly to a StartSet field, which relies on a conversion
    /// from builder to set.
    /// </summary>
    static readonly StartSet InsertStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._INSERT,
        Tokens._INS,
    };

    /// <summary>
    /// _SET is the only token here; AssigmentRecovery passes this set.
    /// </summary>
    static readonly StartSet AssignmentStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._SET
    };

    /// <summary>
    /// Single-token start set for CALL, passed by CallRecovery.
    /// </summary>
    static readonly StartSet CallStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._CALL
    };

    /// <summary>
    /// Single-token start set for MERGE, passed by MergeRecovery.
    /// </summary>
    static readonly StartSet MergeStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._MERGE
    };

    /// <summary>
    /// Holds only the base _DELETE id. Unlike InsertStart, it does not list the short dialect form,
    /// even though aliases maps _DEL to _DELETE.
    /// </summary>
    static readonly StartSet DeleteStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._DELETE
    };

    /// <summary>
    /// Holds only _SELECT, without the _SEL short form; TdSelectRecovery passes it.
    /// </summary>
    static readonly StartSet SelectStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._SELECT
    };

    /// <summary>
    /// Broad start set of 43 ids that QueryRecovery2 passes. Besides statement keywords and
    /// control-flow openers, it includes _IDENT, _COMMA, _IN, _NOT and _POSITION, so a plain
    /// identifier or a comma is also a member. _ABORT, _CT, _CV, _INS and _LOCKING come from the
    /// unqualified dialect class.
    /// </summary>
    static readonly StartSet StatementStart = new StartSet.Builder
    {
        Tokens._ABORT,
        Miberia.AnsiSql.Parser.Tokens._ALLOCATE,
        Miberia.AnsiSql.Parser.Tokens._ALTER,
        Miberia.AnsiSql.Parser.Tokens._BEGIN,
        Miberia.AnsiSql.Parser.Tokens._CALL,
        Miberia.AnsiSql.Parser.Tokens._CASE,
        Miberia.AnsiSql.Parser.Tokens._CLOSE,
        Miberia.AnsiSql.Parser.Tokens._COLLECT,
        Miberia.AnsiSql.Parser.Tokens._COMMA,
        Miberia.AnsiSql.Parser.Tokens._COMMENT,
        Miberia.AnsiSql.Parser.Tokens._CREATE,
        Tokens._CT,
        Tokens._CV,
        Miberia.AnsiSql.Parser.Tokens._DEALLOCATE,
        Miberia.AnsiSql.Parser.Tokens._DECLARE,
        Miberia.AnsiSql.Parser.Tokens._DELETE,
        Miberia.AnsiSql.Parser.Tokens._DROP,
        Miberia.AnsiSql.Parser.Tokens._EXEC,
        Miberia.AnsiSql.Parser.Tokens._EXECUTE,
        Miberia.AnsiSql.Parser.Tokens._FETCH,
        Miberia.AnsiSql.Parser.Tokens._FOR,
        Miberia.AnsiSql.Parser.Tokens._FROM_,
        Miberia.AnsiSql.Parser.Tokens._IDENT,
        Miberia.AnsiSql.Parser.Tokens._IF_,
        Tokens._INS,
        Miberia.AnsiSql.Parser.Tokens._IN,
        Miberia.AnsiSql.Parser.Tokens._INSERT,
        Tokens._LOCKING,
        Miberia.AnsiSql.Parser.Tokens._LOOP,
        Miberia.AnsiSql.Parser.Tokens._MERGE,
        Miberia.AnsiSql.Parser.Tokens._NOT,
        Miberia.AnsiSql.Parser.Tokens._OPEN,
        Miberia.AnsiSql.Parser.Tokens._POSITION,
        Miberia.AnsiSql.Parser.Tokens._PREPARE,
        Miberia.AnsiSql.Parser.Tokens._REPEAT,
        Miberia.AnsiSql.Parser.Tokens._REPLACE,
        Miberia.AnsiSql.Parser.Tokens._ROLLBACK,
        Miberia.AnsiSql.Parser.Tokens._SELECT,
        Miberia.AnsiSql.Parser.Tokens._SET,
        Miberia.AnsiSql.Parser.Tokens._SIGNAL,
        Miberia.AnsiSql.Parser.Tokens._UPDATE,
        Miberia.AnsiSql.Parser.Tokens._VALUES,
        Miberia.AnsiSql.Parser.Tokens._WHILE,
    };

    /// <summary>
    /// Update start set that lists both _UPDATE and the short _UPD form; UpdateRecovery passes it.
    /// </summary>
    static readonly StartSet UpdateStartSet = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._UPDATE,
        Tokens._UPD,
    };

    /// <summary>
    /// Follow set holding only the semicolon. Nine of the recovery setups below pass it.
    /// </summary>
    static readonly FollowSet SColonFollow = new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._SCOLON
    };

    /// <summary>
    /// Follow set of sixteen keywords, including _ELSE, _ELSEIF, _WHEN, _UNTIL and _TRANSACTION,
    /// joined with + to EndFollow and SemicolonFollow. RecoverUntilSColon is the only setup in this
    /// file that uses it.
    /// </summary>
    static readonly FollowSet StatementFollow = new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._ALTER,
        Miberia.AnsiSql.Parser.Tokens._BEGIN,
        Miberia.AnsiSql.Parser.Tokens._CREATE,
        Miberia.AnsiSql.Parser.Tokens._DECLARE,
        Miberia.AnsiSql.Parser.Tokens._DELETE,
        Miberia.AnsiSql.Parser.Tokens._ELSE,
        Miberia.AnsiSql.Parser.Tokens._ELSEIF,
        Miberia.AnsiSql.Parser.Tokens._EXEC,
        Miberia.AnsiSql.Parser.Tokens._IF_,
        Miberia.AnsiSql.Parser.Tokens._MERGE,
        Miberia.AnsiSql.Parser.Tokens._ROLLBACK,
        Miberia.AnsiSql.Parser.Tokens._SET,
        Miberia.AnsiSql.Parser.Tokens._UPDATE,
        Miberia.AnsiSql.Parser.Tokens._WHEN,
        Miberia.AnsiSql.Parser.Tokens._UNTIL,
        Miberia.AnsiSql.Parser.Tokens._TRANSACTION,
    } + EndFollow + SemicolonFollow;

    /// <summary>
    /// Follow set for OptionPrimaryTimeIndexRecovery. It holds time and column keywords, the
    /// qualifiers _SEQUENCED and _NONSEQUENCED, and the comma and closing parenthesis.
    /// </summary>
    static readonly FollowSet OptionPrimaryTimeFollow = new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._TIMESTAMP,
        Miberia.AnsiSql.Parser.Tokens._DATE,
        Miberia.AnsiSql.Parser.Tokens._HOURS,
        Miberia.AnsiSql.Parser.Tokens._COLUMNS,
        Tokens._NONSEQUENCED,
        Tokens._SEQUENCED,
        Miberia.AnsiSql.Parser.Tokens._COMMA,
        Miberia.AnsiSql.Parser.Tokens._RPAR,
    };

    /// <summary>
    /// Follow set made from a bare builder, so it holds no tokens of its own; MacroFollow builds on
    /// it.
    /// </summary>
    static readonly FollowSet ProcedureFollow = new FollowSet.Builder();

    /// <summary>
    /// ProcedureFollow plus _RPAR; because ProcedureFollow is empty, only the closing parenthesis
    /// is contributed. This reads ProcedureFollow, which works because that field appears earlier
    /// in this file and static initializers in one file run top to bottom.
    /// </summary>
    static readonly FollowSet MacroFollow = ProcedureFollow + new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._RPAR
    };

    /// <summary>
    /// Same single _SCOLON content as SColonFollow but kept as a separate field; QueryRecovery2
    /// pairs it with the broad StatementStart.
    /// </summary>
    static readonly FollowSet StatementFollow2 = new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._SCOLON
    };

    /// <summary>
    /// Five DDL keywords: CREATE, DROP, TRUNCATE, ALTER and REPLACE. CreateProcedureRecovery,
    /// MacroRecovery and CreateFunctionRecovery all pass this set as their follow set.
    /// </summary>
    static readonly FollowSet DDLFollows = new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._CREATE,
        Miberia.AnsiSql.Parser.Tokens._DROP,
        Miberia.AnsiSql.Parser.Tokens._TRUNCATE,
        Miberia.AnsiSql.Parser.Tokens._ALTER,
        Miberia.AnsiSql.Parser.Tokens._REPLACE,
    };

    /// <summary>
    /// Empty builder joined with SemicolonFollow, so every token comes from SemicolonFollow;
    /// RoutineBodyRecovery uses it.
    /// </summary>
    static readonly FollowSet StatFollow = new FollowSet.Builder() + SemicolonFollow;

    /// <summary>
    /// Follow set of one token, the opening parenthesis; TableOptionsRecovery passes it.
    /// </summary>
    static readonly FollowSet TableOptionsFollow = new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._LPAR
    };

    /// <summary>
    /// SemicolonFollow plus _COMMA and _RPAR. Those two use the two-value initializer form that
    /// tags them FollowKind.Breaking, while every other follow entry in this file uses the
    /// one-value form. ParameterDeclarationRecovery passes this set.
    /// </summary>
    static readonly FollowSet ParameterDeclarationFollow = SemicolonFollow + new FollowSet.Builder
    {
        { Miberia.AnsiSql.Parser.Tokens._COMMA, FollowKind.Breaking },
        { Miberia.AnsiSql.Parser.Tokens._RPAR, FollowKind.Breaking },
    };

    /// <summary>
    /// Each RecoverySetup takes an integer, a name string, a start set, a follow set, a nesting
    /// value and a flag. The 24 setups in this file use every integer from 65 to 88 exactly once.
    /// Setups without start tokens pass default(StartSet). These fields sit below the sets they
    /// read because static initializers in one file run in textual order; a setup moved above its
    /// set would capture that field's default value.
    /// </summary>
    static readonly RecoverySetup RecoverUntilSColon = new RecoverySetup(65, "STATEMENT", default(StartSet), StatementFollow, StandardNesting, false);
    /// <summary>
    /// Create-table recovery with no start set and the semicolon-only follow set, the same pairing
    /// as CreateJoinIndexRecovery.
    /// </summary>
    static readonly RecoverySetup CreateTableRecovery = new RecoverySetup(66, "Create table Statement", default(StartSet), SColonFollow, StandardNesting, false);
    /// <summary>
    /// Its follow set is only the opening parenthesis, taken from TableOptionsFollow.
    /// </summary>
    static readonly RecoverySetup TableOptionsRecovery = new RecoverySetup(71, "Table Option", default(StartSet), TableOptionsFollow, StandardNesting, false);
    /// <summary>
    /// Uses the DDL keyword follow set instead of a semicolon, shared with MacroRecovery and
    /// CreateFunctionRecovery.
    /// </summary>
    static readonly RecoverySetup CreateProcedureRecovery = new RecoverySetup(67, "Create Procedure Statement", default(StartSet), DDLFollows, StandardNesting, false);
    /// <summary>
    /// Uses StatFollow, whose tokens all come from SemicolonFollow.
    /// </summary>
    static readonly RecoverySetup RoutineBodyRecovery = new RecoverySetup(87, "Routine Body", default(StartSet), StatFollow, StandardNesting, false);
    /// <summary>
    /// Passes ParameterDeclarationFollow, the only follow set here whose entries carry
    /// FollowKind.Breaking.
    /// </summary>
    static readonly RecoverySetup ParameterDeclarationRecovery = new RecoverySetup(88, "Parameter element", default(StartSet), ParameterDeclarationFollow, StandardNesting, false);
    /// <summary>
    /// Same arguments as CreateTableRecovery apart from the integer and the name.
    /// </summary>
    static readonly RecoverySetup CreateJoinIndexRecovery = new RecoverySetup(70, "Create Index Join Statement", default(StartSet), SColonFollow, StandardNesting, false);
    /// <summary>
    /// Shares DDLFollows with the procedure and function setups; it does not use MacroFollow.
    /// </summary>
    static readonly RecoverySetup MacroRecovery = new RecoverySetup(68, "Macros Statement", default(StartSet), DDLFollows, StandardNesting, false);
    static readonly RecoverySetup CreateFunctionRecovery = new RecoverySetup(69, "Create Function Statement", default(StartSet), DDLFollows, StandardNesting, false);
    /// <summary>
    /// First setup in this file with a real start set: InsertStart, which covers both _INSERT and
    /// _INS.
    /// </summary>
    static readonly RecoverySetup TdInsertRecovery = new RecoverySetup(73, "Insert", InsertStart, SColonFollow, StandardNesting, false);
    /// <summary>
    /// Its start set is SelectStart, which has _SELECT only.
    /// </summary>
    static readonly RecoverySetup TdSelectRecovery = new RecoverySetup(74, "Select", SelectStart, SColonFollow, StandardNesting, false);
    /// <summary>
    /// Starts on _SET only and follows on the semicolon.
    /// </summary>
    static readonly RecoverySetup AssigmentRecovery = new RecoverySetup(75, "Assigment", AssignmentStart, SColonFollow, StandardNesting, false);

    /// <summary>
    /// Single-token start sets for the six control-flow statements, each passed by the matching
    /// recovery setup below.
    /// </summary>
    static readonly StartSet IfStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._IF_
    };

    static readonly StartSet WhileStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._WHILE
    };

    static readonly StartSet LoopStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._LOOP
    };

    static readonly StartSet ForStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._FOR
    };

    static readonly StartSet RepeatStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._REPEAT
    };

    static readonly StartSet CaseStart = new StartSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._CASE
    };

    /// <summary>
    /// The six control-flow setups are the only ones that pass true as the last argument. Each
    /// passes its own nesting value and an End...UnNestedFollow set instead of StandardNesting.
    /// </summary>
    static readonly RecoverySetup IfStatRecovery = new RecoverySetup(76, "IF Statement", IfStart, EndIfUnNestedFollow, IfStatNesting, true);
    static readonly RecoverySetup WhileStatRecovery = new RecoverySetup(77, "WHILE Statement", WhileStart, EndWhileUnNestedFollow, WhileStatNesting, true);
    static readonly RecoverySetup LoopStatRecovery = new RecoverySetup(78, "LOOP Statement", LoopStart, EndLoopUnNestedFollow, LoopStatNesting, true);
    static readonly RecoverySetup ForStatRecovery = new RecoverySetup(79, "FOR Statement", ForStart, EndForUnNestedFollow, ForStatNesting, true);
    static readonly RecoverySetup RepeatStatRecovery = new RecoverySetup(80, "REPEAT Statement", RepeatStart, EndRepeatUnNestedFollow, RepeatStatNesting, true);
    static readonly RecoverySetup CaseStatRecovery = new RecoverySetup(81, "CASE Statement", CaseStart, EndCaseUnNestedFollow, CaseStatNesting, true);
    /// <summary>
    /// Call, merge, delete and update setups each pair their single-statement start set with the
    /// semicolon-only follow set.
    /// </summary>
    static readonly RecoverySetup CallRecovery = new RecoverySetup(82, "Call", CallStart, SColonFollow, StandardNesting, false);
    static readonly RecoverySetup MergeRecovery = new RecoverySetup(83, "Merge", MergeStart, SColonFollow, StandardNesting, false);
    static readonly RecoverySetup DeleteRecovery = new RecoverySetup(84, "Delete", DeleteStart, SColonFollow, StandardNesting, false);
    /// <summary>
    /// Passes UpdateStartSet, so both _UPDATE and _UPD are in its start set.
    /// </summary>
    static readonly RecoverySetup UpdateRecovery = new RecoverySetup(85, "Update", UpdateStartSet, SColonFollow, StandardNesting, false);
    /// <summary>
    /// Pairs the 43-token StatementStart with StatementFollow2's lone semicolon.
    /// </summary>
    static readonly RecoverySetup QueryRecovery2 = new RecoverySetup(86, "QUERY", StatementStart, StatementFollow2, StandardNesting, false);
    /// <summary>
    /// Declared last even though its integer, 72, falls in the middle of the range; the integers do
    /// not follow declaration order.
    /// </summary>
    static readonly RecoverySetup OptionPrimaryTimeIndexRecovery = new RecoverySetup(72, "Option Primary Time Index", default(StartSet), OptionPrimaryTimeFollow, StandardNesting, false);
}
