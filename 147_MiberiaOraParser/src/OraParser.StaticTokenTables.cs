/*
 * Builds the static lookup tables that OraParser consults while parsing Oracle SQL and PL/SQL, all
 * inside one static constructor that runs once for the type. It fills a case-insensitive set of
 * statement-start words, several sets of integer token codes, dictionaries from token codes to AST
 * enum values, start and follow token sets, and error-recovery descriptors. The order of
 * assignments matters because later entries read earlier ones. The follow sets are joined from
 * EndFollow and SemicolonFollow, UsageQueueNamesValidation copies NamesValidation, and each
 * RecoverySetup takes start, follow and nesting values that must already be set. Token codes come
 * from two Tokens classes, the fully qualified ANSI one and the unqualified one, and most tables
 * mix the two freely. Some inputs are read here but never assigned in this constructor:
 * SemicolonFollow, SemicolonSet, StandardNesting, IfStatNesting, CaseStatNesting and the EndIf,
 * EndLoop and EndCase un-nested follows.
 */
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// The runtime runs this static constructor once, before the first OraParser instance is
        /// created or any static member is read, so every parser instance shares the tables it
        /// fills. If any initializer throws, the type fails to initialize and later uses of
        /// OraParser see a TypeInitializationException. The dictionary initializers below call
        /// Dictionary.Add, which throws on a repeated key. The HashSet initializers do not throw on
        /// repeats. Assignments that read other fields must stay below the fields they read.
        /// </summary>
        static OraParser()
        {
            // Data commands - This token table comes from OraKeywordMapper._keywords
            // Since most of the tokens in that list receive reserved code,
            // then it is easier to list here the few keywords that do not have reserved code.
            SqlDataStartTokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                //BEGIN_KIWORDMAP
                {
                    "replace",
                    "lock",
                    "explain",
                }
                //END_KIWORDMAP
            ;
            // Keyword tokens the parser may still accept where an identifier is expected. Codes
            // come from two distinct classes: the fully qualified Miberia.AnsiSql.Parser.Tokens
            // for codes shared with the ANSI parser, and the unqualified Tokens for
            // Oracle-specific ones. Taking a name from the wrong class yields a different integer,
            // so the keyword would silently stay reserved. A repeated entry is harmless because
            // HashSet.Add returns false instead of throwing. Keep new entries between the
            // BEGIN_IDENTS and END_IDENTS markers.
            idents = new HashSet<int>()
                //BEGIN_IDENTS
                {
                    Tokens._ACCESSIBLE,
                    Tokens._ACROSS,
                    Tokens._ADMINISTER,
                    Tokens._ADVANCED,
                    Tokens._ADVISOR,
                    Miberia.AnsiSql.Parser.Tokens._AFTER,
                    Tokens._AGENT,
                    Tokens._AGGREGATE,
                    Tokens._ALLOW,
                    Tokens._ANALYTIC,
                    Miberia.AnsiSql.Parser.Tokens._ANALYZE,
                    Tokens._ANCESTOR,
                    Tokens._ANYDATA,
                    Tokens._ANYDATASET,
                    Tokens._ANYSCHEMA,
                    Tokens._ANYTYPE,
                    Miberia.AnsiSql.Parser.Tokens._APPLY,
                    Tokens._ARCHIVAL,
                    Tokens._ARCHIVE,
                    Tokens._ARCHIVELOG,
                    Miberia.AnsiSql.Parser.Tokens._ARE,
                    Miberia.AnsiSql.Parser.Tokens._ARRAY,
                    Tokens._ARRAYLEN,
                    Tokens._ASSOCIATE,
                    Miberia.AnsiSql.Parser.Tokens._AT,
                    Miberia.AnsiSql.Parser.Tokens._ATOMIC,
                    Miberia.AnsiSql.Parser.Tokens._ATTACH,
                    Miberia.AnsiSql.Parser.Tokens._ATTRIBUTE,
                    Tokens._AUDIT,
                    Tokens._AUTHENTICATED,
                    Tokens._AUTHID,
                    Miberia.AnsiSql.Parser.Tokens._AUTHORIZATION,
                    Tokens._AUTO,
                    Tokens._AUTOMATIC,
                    Tokens._AUTONOMOUS_TRANSACTION,
                    Tokens._AVERAGE_RANK,
                    Miberia.AnsiSql.Parser.Tokens._AVG,
                    Miberia.AnsiSql.Parser.Tokens._BACKUP,
                    Tokens._BADFILE,
                    Tokens._BASIC,
                    Tokens._BASICFILE,
                    Tokens._BATCH,
                    Tokens._BECOME,
                    Miberia.AnsiSql.Parser.Tokens._BEFORE,
                    Tokens._BEGINNING,
                    Tokens._BEQUEATH,
                    Tokens._BFILE,
                    Tokens._BIG,
                    Tokens._BINARY_DOUBLE,
                    Tokens._BINARY_FLOAT,
                    Tokens._BINARY_INTEGER,
                    Tokens._BITMAP,
                    Tokens._BLOCK,
                    Tokens._BLOCKCHAIN,
                    Tokens._BODY,
                    Miberia.AnsiSql.Parser.Tokens._BOOL,
                    Tokens._BUFFER_POOL,
                    Tokens._BULK,
                    Tokens._BULK_EXCEPTIONS,
                    Tokens._BULK_ROWCOUNT,
                    Tokens._BYTE,
                    Tokens._BYTEORDERMARK,
                    Tokens._BYTES,
                    Miberia.AnsiSql.Parser.Tokens._CALL,
                    Miberia.AnsiSql.Parser.Tokens._CALLED,
                    Tokens._CANCEL,
                    Tokens._CAPACITY,
                    Miberia.AnsiSql.Parser.Tokens._CASCADE,
                    Miberia.AnsiSql.Parser.Tokens._CASE,
                    Tokens._CELL_FLASH_CACHE,
                    Tokens._CHANGE,
                    Miberia.AnsiSql.Parser.Tokens._CHARACTER,
                    Tokens._CHARACTERSET,
                    Tokens._CHARSETFORM,
                    Tokens._CHARSETID,
                    Tokens._CHECKPOINT,
                    Tokens._CHR,
                    Tokens._CHUNK,
                    Tokens._CLASS,
                    Miberia.AnsiSql.Parser.Tokens._CLOB,
                    Miberia.AnsiSql.Parser.Tokens._CLOSE,
                    Miberia.AnsiSql.Parser.Tokens._CLONE,
                    Miberia.AnsiSql.Parser.Tokens._CLUSTER,
                    Tokens._CLUSTERING,
                    Miberia.AnsiSql.Parser.Tokens._COLUMN,
                    Tokens._COLUMN_VALUE,
                    Miberia.AnsiSql.Parser.Tokens._COMMENT,
                    Miberia.AnsiSql.Parser.Tokens._COMMIT,
                    Tokens._COMPACT,
                    Tokens._COMPILE,
                    Tokens._COMPLETE,
                    Tokens._COMPOUND,
                    Tokens._COMPUTATION,
                    Miberia.AnsiSql.Parser.Tokens._COMPUTE,
                    Tokens._CONCAT_,
                    Miberia.AnsiSql.Parser.Tokens._CONDITION,
                    Tokens._CONSTANT,
                    Miberia.AnsiSql.Parser.Tokens._CONSTRAINT,
                    Tokens._CONTAINER,
                    Tokens._CONTAINERS,
                    Tokens._CONTAINERS_DEFAULT,
                    Tokens._CONTAINER_MAP,
                    Miberia.AnsiSql.Parser.Tokens._CONTAINS,
                    Tokens._CONTENTS,
                    Tokens._CONTEXT,
                    Miberia.AnsiSql.Parser.Tokens._CONTINUE,
                    Tokens._CONTROLFILE,
                    Tokens._CONVERSION,
                    Miberia.AnsiSql.Parser.Tokens._CONVERT,
                    Miberia.AnsiSql.Parser.Tokens._COPY_,
                    Miberia.AnsiSql.Parser.Tokens._COUNT,
                    Tokens._COUNTED,
                    Tokens._COVERAGE,
                    Tokens._CREATION,
                    Tokens._CREDENTIAL,
                    Tokens._CRITICAL,
                    Miberia.AnsiSql.Parser.Tokens._CROSS,
                    Tokens._CROSSEDITION,
                    Miberia.AnsiSql.Parser.Tokens._CSV,
                    Miberia.AnsiSql.Parser.Tokens._CUBE,
                    Miberia.AnsiSql.Parser.Tokens._CURRENT,
                    Tokens._CURRVAL,
                    Tokens._DATAFILE,
                    Tokens._DATE_CACHE,
                    Tokens._DATE_FORMAT,
                    Miberia.AnsiSql.Parser.Tokens._DAYS,
                    Tokens._DBA,
                    Tokens._DBA_RECYCLEBIN,
                    Tokens._DBURITYPE,
                    Tokens._DB_ROLE_CHANGE,
                    Tokens._DDL,
                    Miberia.AnsiSql.Parser.Tokens._DEBUG,
                    Miberia.AnsiSql.Parser.Tokens._DEC,
                    Miberia.AnsiSql.Parser.Tokens._DECLARE,
                    Tokens._DECRYPT,
                    Tokens._DEDUPLICATE,
                    Tokens._DEFAULTIF,
                    Tokens._DEFINE,
                    Miberia.AnsiSql.Parser.Tokens._DEFINITION,
                    Tokens._DEGREE,
                    Miberia.AnsiSql.Parser.Tokens._DELETE,
                    Tokens._DELETE_ALL,
                    Tokens._DELETING,
                    Tokens._DELIMITED,
                    Tokens._DEMAND,
                    Tokens._DEPRECATE,
                    Miberia.AnsiSql.Parser.Tokens._DETACH,
                    Tokens._DETECTED,
                    Miberia.AnsiSql.Parser.Tokens._DETERMINISTIC,
                    Tokens._DICTIONARY,
                    Tokens._DIMENSION,
                    Tokens._DOCUMENT,
                    Tokens._DIRECTIO,
                    Tokens._DIRECTORY,
                    Miberia.AnsiSql.Parser.Tokens._DISABLE,
                    Tokens._DISABLE_ALL,
                    Tokens._DISABLE_DIRECTORY_LINK_CHECK,
                    Tokens._DISALLOW,
                    Tokens._DISASSOCIATE,
                    Tokens._DISCARDFILE,
                    Tokens._DISMOUNT,
                    Tokens._DISTRIBUTE,
                    Tokens._DML,
                    Tokens._DNFS_DISABLE,
                    Tokens._DNFS_ENABLE,
                    Tokens._DNFS_READBUFFERS,
                    Miberia.AnsiSql.Parser.Tokens._DO,
                    Miberia.AnsiSql.Parser.Tokens._DOUBLE,
                    Tokens._DUMP,
                    Tokens._DUPLICATE,
                    Tokens._DUPLICATED,
                    Tokens._DURATION,
                    Tokens._E,
                    Miberia.AnsiSql.Parser.Tokens._EACH,
                    Tokens._EDITIONABLE,
                    Tokens._EDITIONING,
                    Tokens._EMBEDDED,
                    Miberia.AnsiSql.Parser.Tokens._EMPTY,
                    Miberia.AnsiSql.Parser.Tokens._ENABLE,
                    Tokens._ENABLE_ALL,
                    Tokens._ENCLOSED,
                    Tokens._ENCRYPT,
                    Tokens._ENCRYPTION,
                    Miberia.AnsiSql.Parser.Tokens._END_,
                    Tokens._ENDIAN,
                    Miberia.AnsiSql.Parser.Tokens._EQUALS,
                    Miberia.AnsiSql.Parser.Tokens._ERROR,
                    Tokens._ERRORS,
                    Tokens._ERROR_CODE,
                    Tokens._ERROR_INDEX,
                    Miberia.AnsiSql.Parser.Tokens._ESCAPE,
                    Tokens._EVALNAME,
                    Tokens._EVALUATE,
                    Tokens._EVENTS,
                    Miberia.AnsiSql.Parser.Tokens._EXCEPT,
                    Tokens._EXCEPTIONS,
                    Tokens._EXCEPTION_INIT,
                    Tokens._EXCHANGE,
                    Miberia.AnsiSql.Parser.Tokens._EXEC,
                    Miberia.AnsiSql.Parser.Tokens._EXECUTE,
                    Tokens._EXEMPT,
                    Miberia.AnsiSql.Parser.Tokens._EXIT,
                    Tokens._EXPLAIN,
                    Tokens._EXTEND,
                    Tokens._EXTENDED,
                    Tokens._EXTENT,
                    Miberia.AnsiSql.Parser.Tokens._EXTERNAL,
                    Tokens._EXTERNALLY,
                    Tokens._EXTRA,
                    Miberia.AnsiSql.Parser.Tokens._EXTRACT,
                    Tokens._FACT,
                    Tokens._FAST,
                    Miberia.AnsiSql.Parser.Tokens._FETCH,
                    Tokens._FIELD,
                    Tokens._FIELDS,
                    Tokens._FIELD_NAMES,
                    Miberia.AnsiSql.Parser.Tokens._FILE,
                    Tokens._FILES,
                    Tokens._FILESYSTEM_LIKE_LOGGING,
                    Miberia.AnsiSql.Parser.Tokens._FILTER,
                    Miberia.AnsiSql.Parser.Tokens._FIRST_VALUE,
                    Tokens._FIXED,
                    Tokens._FLASHBACK,
                    Tokens._FLASH_CACHE,
                    Tokens._FLUSH,
                    Tokens._FOLDER,
                    Tokens._FOLLOWS,
                    Tokens._FORALL,
                    Miberia.AnsiSql.Parser.Tokens._FORCE,
                    Tokens._FORWARD,
                    Miberia.AnsiSql.Parser.Tokens._FOUND,
                    Tokens._FREELIST,
                    Tokens._FREELISTS,
                    Tokens._FREEPOOLS,
                    Miberia.AnsiSql.Parser.Tokens._FULL,
                    Miberia.AnsiSql.Parser.Tokens._FUNCTION,
                    Tokens._G,
                    Miberia.AnsiSql.Parser.Tokens._GET,
                    Miberia.AnsiSql.Parser.Tokens._GLOBAL,
                    Miberia.AnsiSql.Parser.Tokens._GROUPS,
                    Tokens._HEAP,
                    Tokens._HIERARCHIES,
                    Tokens._HIER_ANCESTOR,
                    Tokens._HIER_CAPTION,
                    Tokens._HIER_DEPTH,
                    Tokens._HIER_DESCRIPTION,
                    Tokens._HIER_LAG,
                    Tokens._HIER_LEAD,
                    Tokens._HIER_LEVEL,
                    Tokens._HIER_MEMBER_NAME,
                    Tokens._HIER_MEMBER_UNIQUE_NAME,
                    Tokens._HIER_PARENT,
                    Tokens._HIGH,
                    Tokens._HTTPURITYPE,
                    Tokens._ID,
                    Tokens._IDENTIFIER,
                    Miberia.AnsiSql.Parser.Tokens._IF_,
                    Tokens._IGNORE_CHARS_AFTER_EOR,
                    Tokens._IGNORE_HEADER,
                    Tokens._ILM,
                    Miberia.AnsiSql.Parser.Tokens._INCLUDE,
                    Miberia.AnsiSql.Parser.Tokens._INDEX,
                    Tokens._INDENT,
                    Tokens._INDEXING,
                    Tokens._INDEXES,
                    Tokens._INDEXTYPE,
                    Miberia.AnsiSql.Parser.Tokens._INDICATOR,
                    Tokens._INDICES,
                    Tokens._INHERIT,
                    Tokens._INITRANS,
                    Miberia.AnsiSql.Parser.Tokens._INLINE,
                    Tokens._INMEMORY,
                    Miberia.AnsiSql.Parser.Tokens._INNER,
                    Tokens._INSERTING,
                    Tokens._INSTANCES,
                    Miberia.AnsiSql.Parser.Tokens._INT,
                    Tokens._INTERNAL,
                    Miberia.AnsiSql.Parser.Tokens._INTERVAL,
                    Tokens._INVALIDATE,
                    Tokens._INVALIDATION,
                    Tokens._INVISIBLE,
                    Tokens._IO_OPTIONS,
                    Tokens._ISOPEN,
                    Tokens._JAVA,
                    Tokens._JOB,
                    Miberia.AnsiSql.Parser.Tokens._JOIN,
                    Miberia.AnsiSql.Parser.Tokens._JSON,
                    Tokens._JSON_ARRAYAGG,
                    Tokens._JSON_OBJECT,
                    Tokens._JSON_OBJECTAGG,
                    Tokens._K,
                    Tokens._KEEP_DUPLICATES,
                    Miberia.AnsiSql.Parser.Tokens._KEY,
                    Miberia.AnsiSql.Parser.Tokens._LAG,
                    Tokens._LAG_DIFF,
                    Tokens._LAG_DIFF_PERCENT,
                    Miberia.AnsiSql.Parser.Tokens._LANGUAGE,
                    Miberia.AnsiSql.Parser.Tokens._LARGE,
                    Miberia.AnsiSql.Parser.Tokens._LAST_VALUE,
                    Miberia.AnsiSql.Parser.Tokens._LATERAL,
                    Miberia.AnsiSql.Parser.Tokens._LATEST,
                    Tokens._LAX,
                    Tokens._LAYER,
                    Tokens._LDRTRIM,
                    Miberia.AnsiSql.Parser.Tokens._LEAD,
                    Tokens._LEAD_DIFF,
                    Tokens._LEAD_DIFF_PERCENT,
                    Miberia.AnsiSql.Parser.Tokens._LEFT,
                    Tokens._LESS,
                    Tokens._LEVELS,
                    Tokens._LIBRARY,
                    Tokens._LINK,
                    Tokens._LIST,
                    Miberia.AnsiSql.Parser.Tokens._LISTAGG,
                    Tokens._LISTS,
                    Tokens._LITTLE,
                    Tokens._LLS,
                    Tokens._LOAD,
                    Tokens._LOB,
                    Tokens._LOBFILE,
                    Tokens._LOBS,
                    Miberia.AnsiSql.Parser.Tokens._LOCAL,
                    Miberia.AnsiSql.Parser.Tokens._LOCATION,
                    Miberia.AnsiSql.Parser.Tokens._LOCATOR,
                    Tokens._LOCKDOWN,
                    Tokens._LOCKED,
                    Tokens._LOCKING,
                    Miberia.AnsiSql.Parser.Tokens._LOG,
                    Tokens._LOGICAL,
                    Tokens._LOGFILE,
                    Tokens._LOGGING,
                    Tokens._LOGMINING,
                    Tokens._LOGOFF,
                    Miberia.AnsiSql.Parser.Tokens._LOGON,
                    Miberia.AnsiSql.Parser.Tokens._LOOP,
                    Tokens._LOW,
                    Miberia.AnsiSql.Parser.Tokens._LOWER,
                    Tokens._LOW_COST_TBS,
                    Tokens._LRTRIM,
                    Tokens._LTRIM,
                    Miberia.AnsiSql.Parser.Tokens._M,
                    Tokens._MAIN,
                    Tokens._MANAGE,
                    Tokens._MANAGEMENT,
                    Tokens._MANUAL,
                    Tokens._MAPPING,
                    Tokens._MASK,
                    Miberia.AnsiSql.Parser.Tokens._MATCH,
                    Tokens._MATCH_RECOGNIZE,
                    Miberia.AnsiSql.Parser.Tokens._MAX,
                    Tokens._MAXDATAFILES,
                    Tokens._MAXINSTANCES,
                    Tokens._MAXLEN,
                    Tokens._MAXLOGFILES,
                    Tokens._MAXLOGHISTORY,
                    Tokens._MAXLOGMEMBERS,
                    Tokens._MAXSIZE,
                    Tokens._MAXTRANS,
                    Miberia.AnsiSql.Parser.Tokens._MAXVALUE,
                    Tokens._MDSYS,
                    Tokens._MEASURE,
                    Tokens._MEASURES,
                    Tokens._MEDIUM,
                    Tokens._MEMCOMPRESS,
                    Tokens._MEMOPTIMIZE,
                    Miberia.AnsiSql.Parser.Tokens._MERGE,
                    Tokens._METADATA,
                    Miberia.AnsiSql.Parser.Tokens._METHOD,
                    Miberia.AnsiSql.Parser.Tokens._MIN,
                    Tokens._MINEXTENTS,
                    Tokens._MINING,
                    Miberia.AnsiSql.Parser.Tokens._MINVALUE,
                    Tokens._MISMATCH,
                    Tokens._MISSING,
                    Tokens._MODEL,
                    Tokens._MODIFICATION,
                    Miberia.AnsiSql.Parser.Tokens._MODULE,
                    Tokens._MONITORING,
                    Miberia.AnsiSql.Parser.Tokens._MONTHS,
                    Tokens._MOUNT,
                    Miberia.AnsiSql.Parser.Tokens._MOVE,
                    Tokens._MOVEMENT,
                    Tokens._MULTIVALUE,
                    Tokens._MUTABLE,
                    Miberia.AnsiSql.Parser.Tokens._NATIONAL,
                    Miberia.AnsiSql.Parser.Tokens._NESTED_,
                    Miberia.AnsiSql.Parser.Tokens._NEW,
                    Tokens._NEWLINE,
                    Miberia.AnsiSql.Parser.Tokens._NEXT,
                    Tokens._NEXTVAL,
                    Miberia.AnsiSql.Parser.Tokens._NO,
                    Tokens._NOARCHIVELOG,
                    Tokens._NOBADFILE,
                    Tokens._NOCHECK,
                    Tokens._NOCOPY,
                    Tokens._NODIRECTIO,
                    Tokens._NODISCARDFILE,
                    Tokens._NOEXTEND,
                    Tokens._NOKEEP,
                    Tokens._NOLOGFILE,
                    Tokens._NOLOGGING,
                    Tokens._NOMAPPING,
                    Tokens._NOMONITORING,
                    Miberia.AnsiSql.Parser.Tokens._NONE,
                    Tokens._NONEDITIONABLE,
                    Tokens._NONSCHEMA,
                    Tokens._NONULLIF,
                    Tokens._NOPARALLEL,
                    Tokens._NOPARTITION,
                    Miberia.AnsiSql.Parser.Tokens._NORELY,
                    Tokens._NORESETLOGS,
                    Tokens._NORMAL,
                    Miberia.AnsiSql.Parser.Tokens._NORMALIZE,
                    Tokens._NOROWDEPENDENCIES,
                    Tokens._NOSCALE,
                    Tokens._NOSHARD,
                    Tokens._NOSORT,
                    Tokens._NOTFOUND,
                    Tokens._NOTIFICATION,
                    Tokens._NOTRIM,
                    Tokens._NOVALIDATE,
                    Miberia.AnsiSql.Parser.Tokens._NUMERIC,
                    Tokens._NVARCHAR2,
                    Tokens._NVL,
                    Tokens._NVL2,
                    Miberia.AnsiSql.Parser.Tokens._OFF,
                    Miberia.AnsiSql.Parser.Tokens._OFFSET,
                    Tokens._OID,
                    Tokens._OIDINDEX,
                    Miberia.AnsiSql.Parser.Tokens._OLD,
                    Miberia.AnsiSql.Parser.Tokens._ONLY,
                    Tokens._OPAQUE,
                    Miberia.AnsiSql.Parser.Tokens._OPEN,
                    Tokens._OPERATOR,
                    Tokens._OPTIMAL,
                    Tokens._OPTIMIZE,
                    Tokens._OPTIONALLY,
                    Tokens._ORACLE_DATAPUMP,
                    Tokens._ORACLE_HDFS,
                    Tokens._ORACLE_HIVE,
                    Tokens._ORACLE_LOADER,
                    Tokens._ORGANIZATION,
                    Tokens._OSON,
                    Miberia.AnsiSql.Parser.Tokens._OUTER,
                    Tokens._OUTLINE,
                    Miberia.AnsiSql.Parser.Tokens._OVER,
                    Miberia.AnsiSql.Parser.Tokens._OVERLAPS,
                    Miberia.AnsiSql.Parser.Tokens._OVERLAY,
                    Tokens._OVERRIDE,
                    Tokens._OWN,
                    Miberia.AnsiSql.Parser.Tokens._OWNER,
                    Tokens._P,
                    Tokens._PACKAGE,
                    Tokens._PAIRS,
                    Miberia.AnsiSql.Parser.Tokens._PARALLEL,
                    Tokens._PARALLEL_ENABLE,
                    Miberia.AnsiSql.Parser.Tokens._PARAMETER,
                    Miberia.AnsiSql.Parser.Tokens._PARAMETERS,
                    Tokens._PARENT,
                    Miberia.AnsiSql.Parser.Tokens._PARTITIONS,
                    Tokens._PATTERN,
                    Tokens._PCTINCREASE,
                    Tokens._PCTTHRESHOLD,
                    Tokens._PCTUSED,
                    Tokens._PCTVERSION,
                    Miberia.AnsiSql.Parser.Tokens._PERIOD,
                    Tokens._PIPE,
                    Tokens._PIPELINED,
                    Miberia.AnsiSql.Parser.Tokens._PIVOT,
                    Tokens._PLAN,
                    Tokens._PLS_INTEGER,
                    Tokens._PLUGGABLE,
                    Tokens._POLYMORPHIC,
                    Miberia.AnsiSql.Parser.Tokens._POSITION,
                    Tokens._PRAGMA,
                    Tokens._PREBUILT,
                    Miberia.AnsiSql.Parser.Tokens._PRECEDES,
                    Miberia.AnsiSql.Parser.Tokens._PRECISION,
                    Tokens._PREPROCESSOR,
                    Miberia.AnsiSql.Parser.Tokens._PRIMARY,
                    Tokens._PRIORITY,
                    Tokens._PRIVATE,
                    Tokens._PRIVILEGE,
                    Miberia.AnsiSql.Parser.Tokens._PROCEDURE,
                    Tokens._PROCESS,
                    Miberia.AnsiSql.Parser.Tokens._PROFILE,
                    Tokens._PROGRAM,
                    Miberia.AnsiSql.Parser.Tokens._PURGE,
                    Miberia.AnsiSql.Parser.Tokens._QUALIFY,
                    Miberia.AnsiSql.Parser.Tokens._QUERY,
                    Tokens._QUOTA,
                    Miberia.AnsiSql.Parser.Tokens._RAISE,
                    Miberia.AnsiSql.Parser.Tokens._RANGE,
                    Tokens._RATIO_TO_REPORT,
                    Miberia.AnsiSql.Parser.Tokens._READ,
                    Miberia.AnsiSql.Parser.Tokens._READS,
                    Tokens._READSIZE,
                    Miberia.AnsiSql.Parser.Tokens._REAL,
                    Tokens._RECORD,
                    Tokens._RECORDS,
                    Tokens._RECOVER,
                    Tokens._RECYCLE,
                    Tokens._REDACTION,
                    Tokens._REDEFINE,
                    Tokens._REDUCED,
                    Miberia.AnsiSql.Parser.Tokens._REF,
                    Miberia.AnsiSql.Parser.Tokens._REFERENCE,
                    Miberia.AnsiSql.Parser.Tokens._REFERENCES,
                    Miberia.AnsiSql.Parser.Tokens._REFERENCING,
                    Tokens._REJECT,
                    Tokens._REKEY,
                    Tokens._RELATIONAL,
                    Tokens._RELIES_ON,
                    Miberia.AnsiSql.Parser.Tokens._RELY,
                    Tokens._REMOTE,
                    Miberia.AnsiSql.Parser.Tokens._RENAME,
                    Miberia.AnsiSql.Parser.Tokens._REPEAT,
                    Miberia.AnsiSql.Parser.Tokens._REPLACE,
                    Tokens._RESETLOGS,
                    Tokens._RESTRICTED,
                    Tokens._RESTRICT_REFERENCES,
                    Tokens._RESULT_CACHE,
                    Tokens._RESUMABLE,
                    Tokens._RETENTION,
                    Miberia.AnsiSql.Parser.Tokens._RETURNS,
                    Tokens._REUSE,
                    Miberia.AnsiSql.Parser.Tokens._REVERSE,
                    Miberia.AnsiSql.Parser.Tokens._REVOKE,
                    Tokens._REWRITE,
                    Miberia.AnsiSql.Parser.Tokens._RIGHT,
                    Tokens._RNDS,
                    Tokens._RNPS,
                    Miberia.AnsiSql.Parser.Tokens._ROLE,
                    Tokens._ROLES,
                    Miberia.AnsiSql.Parser.Tokens._ROLLBACK,
                    Miberia.AnsiSql.Parser.Tokens._ROLLUP,
                    Tokens._ROUND,
                    Miberia.AnsiSql.Parser.Tokens._ROW,
                    Tokens._ROWCOUNT,
                    Tokens._ROWDEPENDENCIES,
                    Tokens._ROWID,
                    Tokens._ROWLABEL,
                    Tokens._ROWNUM,
                    Miberia.AnsiSql.Parser.Tokens._ROWS,
                    Tokens._ROWTYPE,
                    Miberia.AnsiSql.Parser.Tokens._ROW_NUMBER,
                    Tokens._RTRIM,
                    Tokens._RULES,
                    Tokens._SALT,
                    Tokens._SAMPLE,
                    Tokens._SAVE,
                    Tokens._SCHEDULER,
                    Tokens._SCN,
                    Miberia.AnsiSql.Parser.Tokens._SCOPE,
                    Tokens._SDO_GEOMETRY,
                    Tokens._SDO_GEORASTER,
                    Tokens._SDO_TOPO_GEOMETRY,
                    Tokens._SECUREFILE,
                    Tokens._SEED,
                    Tokens._SEGMENT,
                    Tokens._SELF,
                    Miberia.AnsiSql.Parser.Tokens._SEQUENCE,
                    Tokens._SERIALLY_REUSABLE,
                    Tokens._SERVERERROR,
                    Tokens._SERVICE,
                    Tokens._SETTINGS,
                    Tokens._SHARD,
                    Tokens._SHARDED,
                    Tokens._SHARDS,
                    Tokens._SHARED,
                    Tokens._SHARE_OF,
                    Tokens._SHARING,
                    Tokens._SHRINK,
                    Tokens._SHUTDOWN,
                    Tokens._SIBLINGS,
                    Tokens._SIZES,
                    Miberia.AnsiSql.Parser.Tokens._SKIP,
                    Tokens._SNAPSHOT,
                    Miberia.AnsiSql.Parser.Tokens._SOME,
                    Tokens._SORT,
                    Miberia.AnsiSql.Parser.Tokens._SPECIFIC,
                    Miberia.AnsiSql.Parser.Tokens._SQL,
                    Tokens._SQLBUF,
                    Tokens._SQLERROR,
                    Tokens._STARTOF,
                    Tokens._STARTUP,
                    Tokens._STATEMENT_ID,
                    Miberia.AnsiSql.Parser.Tokens._STATISTICS,
                    Tokens._STDDEV,
                    Tokens._STOP,
                    Tokens._STORAGE,
                    Tokens._STORE,
                    Tokens._SUBPARTITION,
                    Tokens._SUBPARTITIONS,
                    Tokens._SUBSTITUTABLE,
                    Tokens._SUBTYPE,
                    Miberia.AnsiSql.Parser.Tokens._SUM,
                    Tokens._SUPPLEMENTAL,
                    Tokens._SUSPEND,
                    Tokens._SWITCH,
                    Tokens._SYS,
                    Tokens._SYSBACKUP,
                    Tokens._SYSDATE,
                    Tokens._SYSDBA,
                    Tokens._SYSDG,
                    Tokens._SYSGUID,
                    Tokens._SYSKM,
                    Tokens._SYSOPER,
                    Tokens._SYS_REFCURSOR,
                    Miberia.AnsiSql.Parser.Tokens._SYSTEM,
                    Tokens._T,
                    Tokens._TABLEEXISTS,
                    Miberia.AnsiSql.Parser.Tokens._TABLESPACE,
                    Tokens._TDO,
                    Miberia.AnsiSql.Parser.Tokens._TEMPLATE,
                    Miberia.AnsiSql.Parser.Tokens._TEMPORARY,
                    Tokens._TERMINATED,
                    Tokens._TERRITORY,
                    Miberia.AnsiSql.Parser.Tokens._TEXT,
                    Tokens._THAN,
                    Tokens._THESE,
                    Tokens._THREAD,
                    Tokens._TIER,
                    Miberia.AnsiSql.Parser.Tokens._TIME,
                    Tokens._TIMEZONE_ABBR,
                    Miberia.AnsiSql.Parser.Tokens._TIMEZONE_HOUR,
                    Miberia.AnsiSql.Parser.Tokens._TIMEZONE_MINUTE,
                    Tokens._TIMEZONE_REGION,
                    Tokens._TO_DATE,
                    Tokens._TO_NUMBER,
                    Tokens._TO_TIMESTAMP,
                    Tokens._TO_TIMESTAMP_TZ,
                    Tokens._TRACING,
                    Miberia.AnsiSql.Parser.Tokens._TRAN,
                    Miberia.AnsiSql.Parser.Tokens._TRANSACTION,
                    Tokens._TRANSFORMS,
                    Miberia.AnsiSql.Parser.Tokens._TRANSLATE,
                    Miberia.AnsiSql.Parser.Tokens._TRANSLATION,
                    Tokens._TRIGGERS,
                    Tokens._TRUNC,
                    Miberia.AnsiSql.Parser.Tokens._TRUNCATE,
                    Tokens._TRUST,
                    Tokens._TUNING,
                    Miberia.AnsiSql.Parser.Tokens._TYPE,
                    Tokens._TYPENAME,
                    Tokens._UDF,
                    Tokens._UID,
                    Miberia.AnsiSql.Parser.Tokens._UNKNOWN,
                    Tokens._UNLIMITED,
                    Miberia.AnsiSql.Parser.Tokens._UNPIVOT,
                    Tokens._UNPLUG,
                    Miberia.AnsiSql.Parser.Tokens._UNSIGNED,
                    Miberia.AnsiSql.Parser.Tokens._UNTIL,
                    Tokens._UNUSABLE,
                    Tokens._UPDATED,
                    Tokens._UPDATING,
                    Tokens._URITYPE,
                    Tokens._UROWID,
                    Tokens._USABLE,
                    Miberia.AnsiSql.Parser.Tokens._USE,
                    Tokens._VALIDATE,
                    Miberia.AnsiSql.Parser.Tokens._VALUE,
                    Tokens._VARIABLE,
                    Tokens._VARIANCE,
                    Tokens._VARRAY,
                    Tokens._VARRAYS,
                    Tokens._VIRTUAL,
                    Tokens._VISIBLE,
                    Tokens._WAIT,
                    Tokens._WHITESPACE,
                    Tokens._WNDS,
                    Tokens._WNPS,
                    Miberia.AnsiSql.Parser.Tokens._WORK,
                    Tokens._WRAPPED,
                    Miberia.AnsiSql.Parser.Tokens._WRITE,
                    Tokens._XDB,
                    Tokens._XDBURITYPE,
                    Miberia.AnsiSql.Parser.Tokens._XML,
                    Tokens._XMLELEMENT,
                    Tokens._XMLINDEX,
                    Miberia.AnsiSql.Parser.Tokens._XMLNAMESPACES,
                    Tokens._XMLPI,
                    Tokens._XMLSCHEMA,
                    Tokens._XMLSEQUENCE,
                    Tokens._XMLSERIALIZE,
                    Miberia.AnsiSql.Parser.Tokens._XMLTABLE,
                    Tokens._XMLTAG,
                    Tokens._XMLTYPE,
                    Miberia.AnsiSql.Parser.Tokens._YEARS,
                    Tokens._ZONED,
                }
                //END_IDENTS
            ;
            // NamesValidation holds 18 token codes. WHEN, IN, BEGIN and the ANSI PARTITION code
            // appear here but not in idents, so these four are in this set without being in the
            // identifier-keyword list. The other fourteen entries, from UNPIVOT to PARALLEL, are
            // also listed in idents. As in idents, an entry only matches when its code comes from
            // the right Tokens class.
            NamesValidation = new HashSet<int>()
                //BEGIN_NAMES
                {
                    Miberia.AnsiSql.Parser.Tokens._UNPIVOT,
                    Miberia.AnsiSql.Parser.Tokens._JOIN,
                    Tokens._HIERARCHIES,
                    Miberia.AnsiSql.Parser.Tokens._NESTED_,
                    Miberia.AnsiSql.Parser.Tokens._WHEN,
                    Miberia.AnsiSql.Parser.Tokens._IN,
                    Miberia.AnsiSql.Parser.Tokens._BEGIN,
                    Tokens._CONTAINER_MAP,
                    Miberia.AnsiSql.Parser.Tokens._PARTITION,
                    Tokens._SUBPARTITION,
                    Tokens._SAMPLE,
                    Tokens._PRAGMA,
                    Miberia.AnsiSql.Parser.Tokens._LEFT,
                    Miberia.AnsiSql.Parser.Tokens._RIGHT,
                    Tokens._ORGANIZATION,
                    Tokens._VARRAY,
                    Miberia.AnsiSql.Parser.Tokens._ENABLE,
                    Miberia.AnsiSql.Parser.Tokens._PARALLEL,
                }
                //END_NAMES
            ;
            // The HashSet copy constructor takes the entries NamesValidation holds at this moment
            // and then the initializer adds SEGMENT, giving 19 codes. This line must stay after
            // NamesValidation is filled. The copy is independent, so later changes to
            // NamesValidation do not reach this set and must be repeated here if both sets should
            // agree.
            UsageQueueNamesValidation = new HashSet<int>(NamesValidation)
                //BEGIN_USAGE_NAMES
                {
                    Tokens._SEGMENT,
                }
                //END_USAGE_NAMES
            ;
            // This single-entry set holds only the ANSI PARTITION code. It is not the same integer
            // as SUBPARTITION or the ANSI PARTITIONS code that idents lists, so neither of those
            // is matched by a lookup in this set.
            NotParsePartition = new HashSet<int>()
                //BEGIN_NOT_PARSE_PARTITION
                {
                    Miberia.AnsiSql.Parser.Tokens._PARTITION,
                }
                //END_NOT_PARSE_PARTITION
            ;
            // This single-entry set holds only the Oracle ALLOW code, which idents also lists.
            // NotParseAllowStore below repeats ALLOW and adds STORE, so code that tests membership
            // in one set or the other gets a different answer only for STORE.
            NotParseAllow = new HashSet<int>()
                //BEGIN_NOT_PARSE_ALLOW
                {
                    Tokens._ALLOW,
                }
                //END_NOT_PARSE_ALLOW
            ;
            // This single-entry set holds the Oracle VARRAY code, which also appears in idents and
            // NamesValidation. It does not hold VARRAYS, a separate Oracle code listed in idents.
            NotParseVarray = new HashSet<int>()
                //BEGIN_NOT_PARSE_VARRAY
                {
                    Tokens._VARRAY,
                }
                //END_NOT_PARSE_VARRAY
            ;
            // This set is a superset of NotParseAllow, holding ALLOW plus the Oracle STORE code.
            // STORE is also in idents.
            NotParseAllowStore = new HashSet<int>()
                //BEGIN_NOT_PARSE_ALLOW_STORE
                {
                    Tokens._ALLOW,
                    Tokens._STORE,
                }
                //END_NOT_PARSE_ALLOW_STORE
            ;
            // This set holds the ANSI ELSIF code only. StatementFollow below lists both ELSIF and
            // ELSEIF as separate codes, and this set matches just the first of the two.
            NotParseElsIf = new HashSet<int>()
                //BEGIN_NOT_PARSE_ELSIF
                {
                    Miberia.AnsiSql.Parser.Tokens._ELSIF,
                }
                //END_NOT_PARSE_ELSIF
            ;
            // This set extends NotParseElsIf with the ANSI END_ code, the same code EndFollow and
            // EndExpect use. Any token that reaches a membership test here as either ELSIF or END_
            // returns true, and every other code returns false.
            NotParseInvalidProcedureCalls = new HashSet<int>()
                //BEGIN_NOT_PARSE_INVALID_PROCEDURE_CALLS
                {
                    Miberia.AnsiSql.Parser.Tokens._ELSIF,
                    Miberia.AnsiSql.Parser.Tokens._END_,
                }
                //END_NOT_PARSE_INVALID_PROCEDURE_CALLS
            ;
            // Both codes here, the ANSI CURRENT and CONSTRAINT, are also in idents. A check
            // against this set is therefore the only place in these tables where those two are
            // singled out from the general identifier keywords.
            InvalidTableAndColumnNames = new HashSet<int>()
                //BEGIN_INVALID_TABLE_COLUMN_NAMES
                {
                    Miberia.AnsiSql.Parser.Tokens._CURRENT,
                    Miberia.AnsiSql.Parser.Tokens._CONSTRAINT,
                }
                //END_INVALID_TABLE_COLUMN_NAMES
            ;
            // The Oracle BODY code is the only entry and is also listed in idents. A HashSet<int>
            // lookup for any other code, including the ANSI TYPE code, returns false.
            InvalidTypeNames = new HashSet<int>()
                //BEGIN_INVALID_TYPE_NAMES
                {
                    Tokens._BODY,
                }
                //END_INVALID_TYPE_NAMES
            ;
            // ValidLobSegnames has a first part mostly of unqualified Oracle codes and a second
            // part, from ABSOLUTE onward, of ANSI codes. Most entries in the second part do not
            // appear in idents. The ANSI FOUND, PARALLEL and LOOP codes each appear twice. The
            // second Add returns false instead of throwing, so the set holds each code once and
            // its Count is lower than the number of lines. Keep new entries between the
            // BEGIN_LOB_SEG_NAMES and END_LOB_SEG_NAMES markers like the other lists.
            ValidLobSegnames = new HashSet<int>()
                //BEGIN_LOB_SEG_NAMES
                {
                    Tokens._ACCESSIBLE,
                    Tokens._AGENT,
                    Tokens._ANYDATA,
                    Tokens._ANYDATASET,
                    Tokens._ANYTYPE,
                    Miberia.AnsiSql.Parser.Tokens._ARE,
                    Tokens._ARRAYLEN,
                    Tokens._AUTONOMOUS_TRANSACTION,
                    Tokens._BADFILE,
                    Tokens._BIG,
                    Tokens._BINARY_INTEGER,
                    Tokens._BULK_EXCEPTIONS,
                    Tokens._BULK_ROWCOUNT,
                    Tokens._BYTEORDERMARK,
                    Tokens._BYTES,
                    Miberia.AnsiSql.Parser.Tokens._CHARACTERS_,
                    Tokens._CHARACTERSET,
                    Tokens._CHARSETFORM,
                    Tokens._CHARSETID,
                    Miberia.AnsiSql.Parser.Tokens._CONTAINS,
                    Tokens._COUNTED,
                    Tokens._COVERAGE,
                    Tokens._CREDENTIAL,
                    Miberia.AnsiSql.Parser.Tokens._CSV,
                    Tokens._CURRVAL,
                    Tokens._DATE_CACHE,
                    Tokens._DATE_FORMAT,
                    Tokens._DEFAULTIF,
                    Tokens._DELETING,
                    Tokens._DELIMITED,
                    Tokens._DEPRECATE,
                    Tokens._DETECTED,
                    Tokens._DIRECTIO,
                    Tokens._DISABLE_DIRECTORY_LINK_CHECK,
                    Tokens._DISCARDFILE,
                    Tokens._DNFS_DISABLE,
                    Tokens._DNFS_ENABLE,
                    Tokens._DNFS_READBUFFERS,
                    Tokens._DURATION,
                    Tokens._EMBEDDED,
                    Tokens._ENCLOSED,
                    Tokens._ENDIAN,
                    Tokens._ERROR_CODE,
                    Tokens._ERROR_INDEX,
                    Tokens._EXCEPTION_INIT,
                    Miberia.AnsiSql.Parser.Tokens._EXEC,
                    Miberia.AnsiSql.Parser.Tokens._EXIT,
                    Tokens._FIELD,
                    Tokens._FIELD_NAMES,
                    Tokens._FIELDS,
                    Tokens._FILES,
                    Tokens._FIXED,
                    Tokens._FORALL,
                    Miberia.AnsiSql.Parser.Tokens._FOUND,
                    Tokens._IGNORE_CHARS_AFTER_EOR,
                    Tokens._IGNORE_HEADER,
                    Tokens._INDICES,
                    Tokens._INMEMORY,
                    Tokens._INSERTING,
                    Tokens._INTERNAL,
                    Tokens._IO_OPTIONS,
                    Tokens._ISOPEN,
                    Tokens._LDRTRIM,
                    Tokens._LISTS,
                    Tokens._LITTLE,
                    Tokens._LLS,
                    Tokens._LOBFILE,
                    Tokens._LOGGING,
                    Miberia.AnsiSql.Parser.Tokens._LOOP,
                    Tokens._LOW_COST_TBS,
                    Tokens._LRTRIM,
                    Tokens._MASK,
                    Tokens._MAXLEN,
                    Tokens._MDSYS,
                    Tokens._MUTABLE,
                    Tokens._NEWLINE,
                    Tokens._NEXTVAL,
                    Tokens._NOBADFILE,
                    Tokens._NOCHECK,
                    Tokens._NODIRECTIO,
                    Tokens._NODISCARDFILE,
                    Tokens._NOLOGFILE,
                    Tokens._NOLOGGING,
                    Tokens._NONULLIF,
                    Tokens._NOPARALLEL,
                    Tokens._NOPARTITION,
                    Tokens._NOTFOUND,
                    Tokens._NOTRIM,
                    Tokens._OPTIONALLY,
                    Tokens._ORACLE_DATAPUMP,
                    Tokens._ORACLE_HDFS,
                    Tokens._ORACLE_HIVE,
                    Tokens._ORACLE_LOADER,
                    Tokens._OVERRIDE,
                    Tokens._PAIRS,
                    Miberia.AnsiSql.Parser.Tokens._PARALLEL,
                    Tokens._PARALLEL_ENABLE,
                    Miberia.AnsiSql.Parser.Tokens._PARAMETER,
                    Tokens._PIPE,
                    Tokens._PIPELINED,
                    Tokens._PLS_INTEGER,
                    Tokens._POLYMORPHIC,
                    Tokens._PRAGMA,
                    Tokens._PREPROCESSOR,
                    Miberia.AnsiSql.Parser.Tokens._RAISE,
                    Tokens._READSIZE,
                    Tokens._RECORD,
                    Tokens._RECORDS,
                    Tokens._RELIES_ON,
                    Tokens._RESTRICT_REFERENCES,
                    Miberia.AnsiSql.Parser.Tokens._RETURNS,
                    Tokens._RNDS,
                    Tokens._RNPS,
                    Tokens._ROWCOUNT,
                    Tokens._ROWLABEL,
                    Tokens._ROWTYPE,
                    Tokens._SDO_GEOMETRY,
                    Tokens._SDO_GEORASTER,
                    Tokens._SDO_TOPO_GEOMETRY,
                    Tokens._SERIALLY_REUSABLE,
                    Tokens._SIZES,
                    Tokens._SQLBUF,
                    Tokens._SQLERROR,
                    Tokens._STARTOF,
                    Tokens._SUBTYPE,
                    Tokens._SYS,
                    Tokens._TERMINATED,
                    Tokens._TERRITORY,
                    Tokens._TDO,
                    Tokens._THESE,
                    Tokens._TRANSFORMS,
                    Tokens._UDF,
                    Miberia.AnsiSql.Parser.Tokens._UNKNOWN,
                    Miberia.AnsiSql.Parser.Tokens._UNSIGNED,
                    Tokens._DBURITYPE,
                    Tokens._HTTPURITYPE,
                    Tokens._UPDATING,
                    Tokens._URITYPE,
                    Tokens._VARIABLE,
                    Tokens._WNDS,
                    Tokens._WNPS,
                    Tokens._XDB,
                    Tokens._XDBURITYPE,
                    Tokens._XMLINDEX,
                    Tokens._XMLSEQUENCE,
                    Tokens._XMLTAG,
                    Miberia.AnsiSql.Parser.Tokens._ABSOLUTE,
                    Miberia.AnsiSql.Parser.Tokens._ADA,
                    Miberia.AnsiSql.Parser.Tokens._ARRAY_AGG,
                    Miberia.AnsiSql.Parser.Tokens._ASENSITIVE,
                    Miberia.AnsiSql.Parser.Tokens._ASSERTION,
                    Miberia.AnsiSql.Parser.Tokens._BERNOULLI,
                    Miberia.AnsiSql.Parser.Tokens._BIT,
                    Miberia.AnsiSql.Parser.Tokens._BUSINESS_TIME,
                    Miberia.AnsiSql.Parser.Tokens._C,
                    Miberia.AnsiSql.Parser.Tokens._CACHE,
                    Miberia.AnsiSql.Parser.Tokens._CATALOG,
                    Miberia.AnsiSql.Parser.Tokens._CATALOG_NAME,
                    Miberia.AnsiSql.Parser.Tokens._CHAIN,
                    Miberia.AnsiSql.Parser.Tokens._CHANGE_TRACKING,
                    Miberia.AnsiSql.Parser.Tokens._CHAR_LENGTH,
                    Miberia.AnsiSql.Parser.Tokens._CHARACTER_LENGTH,
                    Miberia.AnsiSql.Parser.Tokens._CHARACTERISTICS,
                    Miberia.AnsiSql.Parser.Tokens._CLASS_ORIGIN,
                    Miberia.AnsiSql.Parser.Tokens._COBOL,
                    Miberia.AnsiSql.Parser.Tokens._COLUMN_NAME,
                    Miberia.AnsiSql.Parser.Tokens._COMMAND_FUNCTION,
                    Miberia.AnsiSql.Parser.Tokens._COMMAND_FUNCTION_CODE,
                    Miberia.AnsiSql.Parser.Tokens._CONDITION_NUMBER,
                    Miberia.AnsiSql.Parser.Tokens._CONNECTION,
                    Miberia.AnsiSql.Parser.Tokens._CONNECTION_NAME,
                    Miberia.AnsiSql.Parser.Tokens._CONSTRAINT_CATALOG,
                    Miberia.AnsiSql.Parser.Tokens._CONSTRAINT_NAME,
                    Miberia.AnsiSql.Parser.Tokens._CONSTRAINT_SCHEMA,
                    Miberia.AnsiSql.Parser.Tokens._CONSTRUCTOR,
                    Miberia.AnsiSql.Parser.Tokens._CURRENT_CATALOG,
                    Miberia.AnsiSql.Parser.Tokens._CURRENT_MEMBER,
                    Miberia.AnsiSql.Parser.Tokens._CURRENT_PATH,
                    Miberia.AnsiSql.Parser.Tokens._CURRENT_ROLE,
                    Miberia.AnsiSql.Parser.Tokens._CURSOR_NAME,
                    Miberia.AnsiSql.Parser.Tokens._DESCRIPTOR,
                    Miberia.AnsiSql.Parser.Tokens._DISPATCH,
                    Miberia.AnsiSql.Parser.Tokens._DOMAIN,
                    Miberia.AnsiSql.Parser.Tokens._DYNAMIC_FUNCTION,
                    Miberia.AnsiSql.Parser.Tokens._DYNAMIC_FUNCTION_CODE,
                    Miberia.AnsiSql.Parser.Tokens._ELSIF,
                    Miberia.AnsiSql.Parser.Tokens._EXCEPTION,
                    Miberia.AnsiSql.Parser.Tokens._EXPRESSION,
                    Miberia.AnsiSql.Parser.Tokens._FLAG,
                    Miberia.AnsiSql.Parser.Tokens._FLOAT4,
                    Miberia.AnsiSql.Parser.Tokens._FLOAT8,
                    Miberia.AnsiSql.Parser.Tokens._FORTRAN,
                    Miberia.AnsiSql.Parser.Tokens._FOUND,
                    Miberia.AnsiSql.Parser.Tokens._FUSION,
                    Miberia.AnsiSql.Parser.Tokens._GENERAL,
                    Miberia.AnsiSql.Parser.Tokens._HOLD,
                    Miberia.AnsiSql.Parser.Tokens._IDENT,
                    Miberia.AnsiSql.Parser.Tokens._IMMEDIATELY,
                    Miberia.AnsiSql.Parser.Tokens._INOUT,
                    Miberia.AnsiSql.Parser.Tokens._INPUT,
                    Miberia.AnsiSql.Parser.Tokens._INT8,
                    Miberia.AnsiSql.Parser.Tokens._INTERSECTION,
                    Miberia.AnsiSql.Parser.Tokens._INVOKER,
                    Miberia.AnsiSql.Parser.Tokens._LOOP,
                    Miberia.AnsiSql.Parser.Tokens._MESSAGE_LENGTH,
                    Miberia.AnsiSql.Parser.Tokens._MESSAGE_OCTET_LENGTH,
                    Miberia.AnsiSql.Parser.Tokens._MESSAGE_TEXT,
                    Miberia.AnsiSql.Parser.Tokens._MICROSECOND,
                    Miberia.AnsiSql.Parser.Tokens._MICROSECONDS,
                    Miberia.AnsiSql.Parser.Tokens._MORE,
                    Miberia.AnsiSql.Parser.Tokens._MUMPS,
                    Miberia.AnsiSql.Parser.Tokens._NFC,
                    Miberia.AnsiSql.Parser.Tokens._NFD,
                    Miberia.AnsiSql.Parser.Tokens._NFKC,
                    Miberia.AnsiSql.Parser.Tokens._NFKD,
                    Miberia.AnsiSql.Parser.Tokens._NOCACHE,
                    Miberia.AnsiSql.Parser.Tokens._NORMALIZED,
                    Miberia.AnsiSql.Parser.Tokens._OUT,
                    Miberia.AnsiSql.Parser.Tokens._OUTPUT,
                    Miberia.AnsiSql.Parser.Tokens._OVERRIDING,
                    Miberia.AnsiSql.Parser.Tokens._PAD,
                    Miberia.AnsiSql.Parser.Tokens._PARALLEL,
                    Miberia.AnsiSql.Parser.Tokens._PARAMETER_MODE,
                    Miberia.AnsiSql.Parser.Tokens._PARAMETER_NAME,
                    Miberia.AnsiSql.Parser.Tokens._PARAMETER_ORDINAL_POSITION,
                    Miberia.AnsiSql.Parser.Tokens._PASCAL,
                    Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER,
                    Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER,
                    Miberia.AnsiSql.Parser.Tokens._RECURSIVE,
                    Miberia.AnsiSql.Parser.Tokens._RELATIVE,
                    Miberia.AnsiSql.Parser.Tokens._REPEATABLE,
                    Miberia.AnsiSql.Parser.Tokens._RESULT,
                    Miberia.AnsiSql.Parser.Tokens._RETURNED_SQLSTATE,
                    Miberia.AnsiSql.Parser.Tokens._ROUTINE,
                    Miberia.AnsiSql.Parser.Tokens._ROUTINE_CATALOG,
                    Miberia.AnsiSql.Parser.Tokens._ROUTINE_NAME,
                    Miberia.AnsiSql.Parser.Tokens._ROUTINE_SCHEMA,
                    Miberia.AnsiSql.Parser.Tokens._ROW_COUNT,
                    Miberia.AnsiSql.Parser.Tokens._SCHEMA_NAME,
                    Miberia.AnsiSql.Parser.Tokens._SECTION,
                    Miberia.AnsiSql.Parser.Tokens._SERVER_NAME,
                    Miberia.AnsiSql.Parser.Tokens._SESSION_USER,
                    Miberia.AnsiSql.Parser.Tokens._SPECIFIC_NAME,
                    Miberia.AnsiSql.Parser.Tokens._SQLCODE,
                    Miberia.AnsiSql.Parser.Tokens._SQLSTATE,
                    Miberia.AnsiSql.Parser.Tokens._STYLE,
                    Miberia.AnsiSql.Parser.Tokens._SUBCLASS_ORIGIN,
                    Miberia.AnsiSql.Parser.Tokens._SUBSTRING,
                    Miberia.AnsiSql.Parser.Tokens._SYSTEM_TIME,
                    Miberia.AnsiSql.Parser.Tokens._SYSTEM_USER,
                    Miberia.AnsiSql.Parser.Tokens._TABLE_NAME,
                    Miberia.AnsiSql.Parser.Tokens._TIMESTAMPTZ,
                    Miberia.AnsiSql.Parser.Tokens._TIMETZ,
                    Miberia.AnsiSql.Parser.Tokens._TRANSACTION_ACTIVE,
                    Miberia.AnsiSql.Parser.Tokens._TRANSACTIONS_COMMITTED,
                    Miberia.AnsiSql.Parser.Tokens._TRANSACTIONS_ROLLED_BACK,
                    Miberia.AnsiSql.Parser.Tokens._TRIGGER_CATALOG,
                    Miberia.AnsiSql.Parser.Tokens._TRIGGER_NAME,
                    Miberia.AnsiSql.Parser.Tokens._TRIGGER_SCHEMA,
                    Miberia.AnsiSql.Parser.Tokens._UNCOMMITTED,
                    Miberia.AnsiSql.Parser.Tokens._VOLATILE,
                    Miberia.AnsiSql.Parser.Tokens._WHILE,
                }
                //END_LOB_SEG_NAMES
            ;
            // The field keeps whatever OraKeywordMapper.Instance returns when the type
            // initializes, and it is not reassigned anywhere in this constructor. The first
            // comment in this constructor ties SqlDataStartTokens to that mapper's keyword list.
            mapper = OraKeywordMapper.Instance;
            // This map turns a token code into an OraCriticalHighLowMediumNone value. Four keys
            // are Oracle codes and NONE is the ANSI code, so a lookup with an Oracle-class NONE
            // integer, if one existed, would not find it. Each of the five keys is also in idents.
            // If two keys evaluated to the same integer, Add would throw during type
            // initialization.
            criticalHighLowMediumNoneKeywordMap = new Dictionary<int, OraCriticalHighLowMediumNone>
            {
                { Tokens._CRITICAL, OraCriticalHighLowMediumNone.Critical },
                { Tokens._HIGH, OraCriticalHighLowMediumNone.High },
                { Tokens._LOW, OraCriticalHighLowMediumNone.Low },
                { Tokens._MEDIUM, OraCriticalHighLowMediumNone.Medium },
                { Miberia.AnsiSql.Parser.Tokens._NONE, OraCriticalHighLowMediumNone.None },
            }
            ;
            // Lead and lag names map to LeadLagFunctionName. LAG and LEAD come from the ANSI
            // class, and the four DIFF and DIFF_PERCENT variants come from the Oracle class. For
            // example, a token whose code equals Tokens._LAG_DIFF_PERCENT yields
            // LeadLagFunctionName.LagDifPercent, while the ANSI _LAG code yields Lag. The enum
            // names are used exactly as declared.
            oraLeadLagFunctionNameMap = new Dictionary<int, LeadLagFunctionName>
            {
                { Miberia.AnsiSql.Parser.Tokens._LAG, LeadLagFunctionName.Lag },
                { Tokens._LAG_DIFF, LeadLagFunctionName.LagDiff },
                { Tokens._LAG_DIFF_PERCENT, LeadLagFunctionName.LagDifPercent },
                { Miberia.AnsiSql.Parser.Tokens._LEAD, LeadLagFunctionName.Lead },
                { Tokens._LEAD_DIFF, LeadLagFunctionName.LeadDiff },
                { Tokens._LEAD_DIFF_PERCENT, LeadLagFunctionName.LeadDiffPercent },
            }
            ;
            // Six HIER_ function codes map to HierFunctionName. HIER_ANCESTOR, HIER_LAG, HIER_LEAD
            // and HIER_PARENT are in idents but have no entry here. A TryGetValue for them returns
            // false, and the indexer throws KeyNotFoundException.
            hierFunctionNameMap = new Dictionary<int, HierFunctionName>
            {
                { Tokens._HIER_CAPTION, HierFunctionName.HierCaption },
                { Tokens._HIER_DEPTH, HierFunctionName.HierDepth },
                { Tokens._HIER_DESCRIPTION, HierFunctionName.HierDescription },
                { Tokens._HIER_LEVEL, HierFunctionName.HierLevel },
                { Tokens._HIER_MEMBER_NAME, HierFunctionName.HierMemberName },
                { Tokens._HIER_MEMBER_UNIQUE_NAME, HierFunctionName.HierMemberUniqueName },
            }
            ;
            // Three Oracle codes and the ANSI SKIP code map to DnfsSkipDateCacheReadsize. For
            // example, Tokens._DATE_CACHE yields Date_Cache and the ANSI _SKIP yields Skip.
            // DNFS_ENABLE and DNFS_DISABLE are in idents but are not keys here.
            dnfsSkipDateCacheReadsizeKeywordMap = new Dictionary<int, DnfsSkipDateCacheReadsize>
            {
                { Tokens._DNFS_READBUFFERS, DnfsSkipDateCacheReadsize.DNSF_Readbuffers },
                { Tokens._DATE_CACHE, DnfsSkipDateCacheReadsize.Date_Cache },
                { Tokens._READSIZE, DnfsSkipDateCacheReadsize.Readsize },
                { Miberia.AnsiSql.Parser.Tokens._SKIP, DnfsSkipDateCacheReadsize.Skip },
            }
            ;
            // The values are written with the fully qualified Miberia.Ora.Sql.Ast.TrimSpec, while
            // the dictionary's type argument is the unqualified TrimSpec. The file compiles only
            // while that unqualified name resolves to the same enum, because enum values do not
            // convert implicitly between types. All five keys are Oracle codes that also appear in
            // idents.
            trimSpecKeywordMap = new Dictionary<int, TrimSpec>
            {
                { Tokens._LTRIM, Miberia.Ora.Sql.Ast.TrimSpec.Ltrim },
                { Tokens._LDRTRIM, Miberia.Ora.Sql.Ast.TrimSpec.Ldrtrim },
                { Tokens._LRTRIM, Miberia.Ora.Sql.Ast.TrimSpec.Lrtrim },
                { Tokens._RTRIM, Miberia.Ora.Sql.Ast.TrimSpec.Rtrim },
                { Tokens._NOTRIM, Miberia.Ora.Sql.Ast.TrimSpec.Notrim },
            }
            ;
            // Seven aggregate names map to AggregateFuncKeywords. AVG, COUNT, MAX, MIN and SUM use
            // ANSI codes, and STDDEV and VARIANCE use Oracle codes. The ANSI COUNT code is also a
            // key in collectionMethodNoParamKeywordMap, where it maps to a different enum. The
            // result for COUNT therefore depends on which dictionary the caller consults.
            aggregateFuncKeywordMap = new Dictionary<int, AggregateFuncKeywords>
            {
                { Miberia.AnsiSql.Parser.Tokens._AVG, AggregateFuncKeywords.Avg },
                { Miberia.AnsiSql.Parser.Tokens._COUNT, AggregateFuncKeywords.Count },
                { Miberia.AnsiSql.Parser.Tokens._MAX, AggregateFuncKeywords.Max },
                { Miberia.AnsiSql.Parser.Tokens._MIN, AggregateFuncKeywords.Min },
                { Tokens._STDDEV, AggregateFuncKeywords.Stddev },
                { Miberia.AnsiSql.Parser.Tokens._SUM, AggregateFuncKeywords.Sum },
                { Tokens._VARIANCE, AggregateFuncKeywords.Variance },
            }
            ;
            // All four keys are ANSI codes and map to CollectionMethodNoParam. FIRST, LAST and
            // LIMIT are not in idents, unlike COUNT. This map and aggregateFuncKeywordMap are
            // separate instances, so sharing the COUNT key does not trigger a duplicate-key error.
            collectionMethodNoParamKeywordMap = new Dictionary<int, CollectionMethodNoParam>
            {
                { Miberia.AnsiSql.Parser.Tokens._COUNT, CollectionMethodNoParam.Count },
                { Miberia.AnsiSql.Parser.Tokens._FIRST, CollectionMethodNoParam.First },
                { Miberia.AnsiSql.Parser.Tokens._LAST, CollectionMethodNoParam.Last },
                { Miberia.AnsiSql.Parser.Tokens._LIMIT, CollectionMethodNoParam.Limit },
            }
            ;
            // LENGTH comes from the ANSI class, and DURATION, MAXLEN, CHARSETID and CHARSETFORM
            // come from the Oracle class. Each maps to a CDeclarationProperty value of the same
            // name. The four Oracle keys are also in idents and in ValidLobSegnames.
            cDeclarationPropertyKeywordMap = new Dictionary<int, CDeclarationProperty>
            {
                { Miberia.AnsiSql.Parser.Tokens._LENGTH, CDeclarationProperty.Length },
                { Tokens._DURATION, CDeclarationProperty.Duration },
                { Tokens._MAXLEN, CDeclarationProperty.Maxlen },
                { Tokens._CHARSETID, CDeclarationProperty.Charsetid },
                { Tokens._CHARSETFORM, CDeclarationProperty.Charsetform },
            }
            ;
            StatementStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._ALTER,
                Miberia.AnsiSql.Parser.Tokens._BEGIN,
                Miberia.AnsiSql.Parser.Tokens._CALL,
                Miberia.AnsiSql.Parser.Tokens._CASE,
                Miberia.AnsiSql.Parser.Tokens._CLOSE,
                Miberia.AnsiSql.Parser.Tokens._COMMIT,
                Miberia.AnsiSql.Parser.Tokens._COMMENT,
                Miberia.AnsiSql.Parser.Tokens._CONNECT,
                Miberia.AnsiSql.Parser.Tokens._CONTINUE,
                Miberia.AnsiSql.Parser.Tokens._CREATE,
                Miberia.AnsiSql.Parser.Tokens._DECLARE,
                Miberia.AnsiSql.Parser.Tokens._DELETE,
                Miberia.AnsiSql.Parser.Tokens._DESCRIBE,
                Miberia.AnsiSql.Parser.Tokens._DISCONNECT,
                Miberia.AnsiSql.Parser.Tokens._DROP,
                Miberia.AnsiSql.Parser.Tokens._EXEC,
                Miberia.AnsiSql.Parser.Tokens._EXECUTE,
                Miberia.AnsiSql.Parser.Tokens._EXIT,
                Miberia.AnsiSql.Parser.Tokens._FETCH,
                Miberia.AnsiSql.Parser.Tokens._FOR,
                Tokens._FORALL,
                Miberia.AnsiSql.Parser.Tokens._GET,
                Miberia.AnsiSql.Parser.Tokens._GOTO,
                Miberia.AnsiSql.Parser.Tokens._GRANT,
                Miberia.AnsiSql.Parser.Tokens._IDENT,
                Miberia.AnsiSql.Parser.Tokens._IF_,
                Miberia.AnsiSql.Parser.Tokens._INSERT,
                Miberia.AnsiSql.Parser.Tokens._LOOP,
                Miberia.AnsiSql.Parser.Tokens._MERGE,
                Miberia.AnsiSql.Parser.Tokens._NULL,
                Miberia.AnsiSql.Parser.Tokens._OPEN,
                Tokens._PIPE,
                Tokens._PRAGMA,
                Miberia.AnsiSql.Parser.Tokens._PREPARE,
                Miberia.AnsiSql.Parser.Tokens._RAISE,
                Miberia.AnsiSql.Parser.Tokens._REPLACE,
                Miberia.AnsiSql.Parser.Tokens._ROLLBACK,
                Miberia.AnsiSql.Parser.Tokens._SAVEPOINT,
                Miberia.AnsiSql.Parser.Tokens._SELECT,
                Miberia.AnsiSql.Parser.Tokens._SET,
                Miberia.AnsiSql.Parser.Tokens._TRUNCATE,
                Miberia.AnsiSql.Parser.Tokens._UPDATE,
                Miberia.AnsiSql.Parser.Tokens._WHILE,
                Tokens._EXPLAIN
            }
            ;
            // The start set for table options holds only the comma. TableOptionsRecovery below is
            // built with default(StartSet) rather than with this builder.
            TableOptionsStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._COMMA, };
            // Like TableOptionsStart, this start set holds only the comma code. It is a separate
            // builder, so adding a token to one does not change the other.
            TableElementStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._COMMA, };
            PackageItemDeclarationStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._IDENT, Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, Miberia.AnsiSql.Parser.Tokens._PROCEDURE, Miberia.AnsiSql.Parser.Tokens._FUNCTION, Miberia.AnsiSql.Parser.Tokens._TYPE, Tokens._SUBTYPE, Tokens._PRAGMA, Miberia.AnsiSql.Parser.Tokens._CURSOR, };
            // WITH is the only start token for WithRecovery, which pairs it with WithFollow.
            WithStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._WITH, };
            // CONSTRAINT is the only start token for ConstraintRecovery, which pairs it with
            // ConstraintFollow. The same ANSI CONSTRAINT code is listed in idents and in
            // InvalidTableAndColumnNames.
            ConstraintStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, };
            // CURSOR is the only start token for PlCursorRecovery.
            CursorStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._CURSOR, };
            // TypePlStart accepts both TYPE and SUBTYPE, so PlTypeRecovery starts on either
            // keyword.
            TypePlStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._TYPE, Tokens._SUBTYPE, };
            PragmaStart = new StartSet.Builder() { Tokens._PRAGMA, };
            // FunctionStart is shared by PlFunctionDefinitionRecovery and
            // PlFunctionDeclarationRecovery. Those two differ only in their follow set.
            FunctionStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._FUNCTION, };
            // ProcedureStart is shared by PlProcedureDefinitionRecovery and
            // PlProcedureDeclarationRecovery. As with functions, the definition stops at
            // ItemMemberFollow and the declaration stops at SemicolonFollow.
            ProcedureStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._PROCEDURE, };
            // CREATE is the only start token for CreateStatementRecovery at the end of this
            // constructor.
            CreateStart = new StartSet.Builder() { Miberia.AnsiSql.Parser.Tokens._CREATE, };
            // ItemMemberStart has five codes. Compared with PackageItemDeclarationStart it lacks
            // SUBTYPE and the identifier codes. It contains CURSOR, which ItemMemberFollow does
            // not.
            ItemMemberStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._PROCEDURE,
                Miberia.AnsiSql.Parser.Tokens._FUNCTION,
                Miberia.AnsiSql.Parser.Tokens._TYPE,
                Tokens._PRAGMA,
                Miberia.AnsiSql.Parser.Tokens._CURSOR
            }
            ;
            // EndFollow holds only the ANSI END_ code. StatementFollow and IfStatFollow read it,
            // and EndBlockFollow and ElseStatFollow copy it, so it must be assigned before all of
            // them.
            EndFollow = new FollowSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._END_
            }
            ;
            // StatementFollow combines eight codes with EndFollow and SemicolonFollow through the
            // builder + operator. The eight are EXCEPTION, WHEN, ELSE, both ELSEIF and ELSIF, and
            // the Oracle DOLLAR_END, DOLLAR_ELSE and DOLLAR_ELSIF codes. SemicolonFollow is read
            // here without being assigned in this constructor. StatRecovery and
            // CreateStatementRecovery both take this set, so it must be complete before them.
            StatementFollow = new FollowSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._EXCEPTION,
                Miberia.AnsiSql.Parser.Tokens._WHEN,
                Miberia.AnsiSql.Parser.Tokens._ELSE,
                Miberia.AnsiSql.Parser.Tokens._ELSEIF,
                Miberia.AnsiSql.Parser.Tokens._ELSIF,
                Tokens._DOLLAR_END,
                Tokens._DOLLAR_ELSE,
                Tokens._DOLLAR_ELSIF
            }
            + EndFollow
            + SemicolonFollow
            ;
            // Only the left parenthesis is in this follow set, and TableOptionsRecovery is its one
            // user in this constructor.
            TableOptionsFollow = new FollowSet.Builder() { Miberia.AnsiSql.Parser.Tokens._LPAR, };
            // IfStatFollow is ELSE joined with EndFollow. It contains neither ELSIF nor ELSEIF,
            // unlike StatementFollow. IfStatRecovery does not use it; that recovery takes
            // EndIfUnNestedFollow.
            IfStatFollow = new FollowSet.Builder() { Miberia.AnsiSql.Parser.Tokens._ELSE }
            + EndFollow
            ;
            // ItemMemberFollow is used by the procedure and function definition recoveries and by
            // ItemMemberRecovery. It has SUBTYPE but not CURSOR, the reverse of ItemMemberStart.
            ItemMemberFollow = new FollowSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._PROCEDURE,
                Miberia.AnsiSql.Parser.Tokens._FUNCTION,
                Miberia.AnsiSql.Parser.Tokens._TYPE,
                Tokens._PRAGMA,
                Tokens._SUBTYPE,
            }
            ;
            // SemicolonSet is joined with COMMA and RPAR, both marked FollowKind.Include, unlike
            // the plain one-argument entries in the other builders. SemicolonSet is a different
            // name from SemicolonFollow, and this constructor assigns neither.
            ParameterDeclarationFollow = SemicolonSet
                + new FollowSet.Builder
                {
                    { Miberia.AnsiSql.Parser.Tokens._COMMA, FollowKind.Include },
                    { Miberia.AnsiSql.Parser.Tokens._RPAR, FollowKind.Include },
                }
            ;
            // This set has the same contents as ParameterDeclarationFollow but is a separate
            // value. ColumnFieldDefinitionRecovery and PartitionDefinitionRecovery both use this
            // set.
            ColumnFieldDefinitionRecoveryFollow = SemicolonSet
                + new FollowSet.Builder()
                {
                    { Miberia.AnsiSql.Parser.Tokens._COMMA, FollowKind.Include },
                    { Miberia.AnsiSql.Parser.Tokens._RPAR, FollowKind.Include },
                }
            ;
            // All four entries, IDENT, COMMA, QUOTEDIDENTIFIER and RPAR, are marked
            // FollowKind.Include. Unlike ParameterDeclarationFollow, no semicolon set is joined
            // in.
            TableElementFollow = new FollowSet.Builder()
            {
                { Miberia.AnsiSql.Parser.Tokens._IDENT, FollowKind.Include },
                { Miberia.AnsiSql.Parser.Tokens._COMMA, FollowKind.Include },
                { Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, FollowKind.Include },
                { Miberia.AnsiSql.Parser.Tokens._RPAR, FollowKind.Include },
            }
            ;
            // ArgumentListFollow is SemicolonSet plus COMMA marked Include. Unlike
            // ParameterDeclarationFollow, it has no RPAR entry. ArgumentRecovery is built from it.
            ArgumentListFollow = SemicolonSet
                + new FollowSet.Builder
                {
                    { Miberia.AnsiSql.Parser.Tokens._COMMA, FollowKind.Include },
                }
            ;
            // WithFollow is the semicolon plus the Oracle CONTAINER_MAP and CONTAINERS_DEFAULT
            // codes, as plain entries. It does not start from SemicolonFollow or SemicolonSet.
            WithFollow = new FollowSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._SCOLON,
                Tokens._CONTAINER_MAP,
                Tokens._CONTAINERS_DEFAULT,
            }
            ;
            // ConstraintFollow lists the same three codes as WithFollow but is a separate builder,
            // so editing one leaves the other unchanged.
            ConstraintFollow = new FollowSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._SCOLON,
                Tokens._CONTAINER_MAP,
                Tokens._CONTAINERS_DEFAULT,
            }
            ;
            // In CreateIndexFollow only DELETE is marked FollowKind.Include. The other twelve
            // codes, from the semicolon to EXPLAIN, use the builder's one-argument form.
            CreateIndexFollow = new FollowSet.Builder()
            {
                { Miberia.AnsiSql.Parser.Tokens._DELETE, FollowKind.Include },
                Miberia.AnsiSql.Parser.Tokens._SCOLON,
                Miberia.AnsiSql.Parser.Tokens._SELECT,
                Miberia.AnsiSql.Parser.Tokens._INSERT,
                Miberia.AnsiSql.Parser.Tokens._CREATE,
                Miberia.AnsiSql.Parser.Tokens._REPLACE,
                Miberia.AnsiSql.Parser.Tokens._DROP,
                Miberia.AnsiSql.Parser.Tokens._BEGIN,
                Miberia.AnsiSql.Parser.Tokens._UPDATE,
                Miberia.AnsiSql.Parser.Tokens._FOR,
                Miberia.AnsiSql.Parser.Tokens._COMMENT,
                Miberia.AnsiSql.Parser.Tokens._SET,
                Tokens._EXPLAIN
            }
            ;
            // DDLFollows lists CREATE, DROP, TRUNCATE, ALTER and EXPLAIN and has no semicolon. The
            // package, package body, procedure and function recoveries use it. The table, synonym,
            // link, index and materialized view recoveries stop at SemicolonFollow instead.
            DDLFollows = new FollowSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._CREATE,
                Miberia.AnsiSql.Parser.Tokens._DROP,
                Miberia.AnsiSql.Parser.Tokens._TRUNCATE,
                Miberia.AnsiSql.Parser.Tokens._ALTER,
                Tokens._EXPLAIN
            }
            ;
            // EndBlockFollow takes the value EndFollow holds at this point, so this line must stay
            // after EndFollow is built.
            EndBlockFollow = EndFollow;
            // ElseStatFollow is chained through EndBlockFollow and therefore ends up with the same
            // END_-only follow set as EndFollow.
            ElseStatFollow = EndBlockFollow;
            // Tokens
            EndExpect = new ExpectedTokenSetup(98, "End", Miberia.AnsiSql.Parser.Tokens._END_, "END", ImmutableHashSet<int>.Empty);
            // Like EndExpect just above, SemicolonExpect pairs a number, a name, a token code, a
            // string and an empty ImmutableHashSet. Here the values are 99, "Semicolon", the ANSI
            // _SCOLON code and ";". The numbers 98 and 99 do not appear among the RecoverySetup
            // numbers in this constructor, which run from 64 to 97.
            SemicolonExpect = new ExpectedTokenSetup(99, "Semicolon", Miberia.AnsiSql.Parser.Tokens._SCOLON, ";", ImmutableHashSet<int>.Empty);
            // Recoveries
            StatRecovery = new RecoverySetup(64, "STATEMENT", default(StartSet), StatementFollow, StandardNesting, false);
            // IfStart is one of five one-token start sets, through CaseStart, that the
            // compound-statement recoveries below read. Each must be assigned before the
            // RecoverySetup that uses it. StatRecovery, just above, passes default(StartSet) and
            // StatementFollow.
            IfStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._IF_
            }
            ;
            // WHILE is the only start token for WhileStatRecovery.
            WhileStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._WHILE
            }
            ;
            // LOOP is the only start token for LoopStatRecovery.
            LoopStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._LOOP
            }
            ;
            // FOR is the only start token for ForLoopStatRecovery. FOR also appears in
            // StatementStart and CreateIndexFollow.
            ForStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._FOR
            }
            ;
            // CASE is the only start token for CaseStatRecovery. CASE is also listed in idents and
            // StatementStart.
            CaseStart = new StartSet.Builder()
            {
                Miberia.AnsiSql.Parser.Tokens._CASE
            }
            ;
            // IfStatRecovery pairs IfStart with EndIfUnNestedFollow and IfStatNesting, neither of
            // which is assigned in this constructor. Its last argument is true, which it shares
            // only with the WHILE, LOOP, FOR and CASE recoveries; every other RecoverySetup here
            // passes false.
            IfStatRecovery = new RecoverySetup(93, "IF Statement", IfStart, EndIfUnNestedFollow, IfStatNesting, true);
            // The while-statement nesting comes from CreateOraWhileStatNesting and must exist
            // before WhileStatRecovery, two lines down, reads it.
            OraWhileStatNesting = CreateOraWhileStatNesting();
            // The for-loop nesting is created here, ahead of the while recovery.
            // ForLoopStatRecovery reads it a few lines below.
            OraForLoopStatNesting = CreateOraForLoopStatNesting();
            // WhileStatRecovery, LoopStatRecovery and ForLoopStatRecovery all stop at
            // EndLoopUnNestedFollow and differ in their start set and nesting.
            WhileStatRecovery = new RecoverySetup(94, "WHILE Statement", WhileStart, EndLoopUnNestedFollow, OraWhileStatNesting, true);
            // The loop nesting is created between the while and loop recoveries, which is late
            // enough for LoopStatRecovery on the next line.
            OraLoopStatNesting = CreateOraLoopStatNesting();
            // LoopStatRecovery uses number 95, LOOP as its start and the nesting created on the
            // line above.
            LoopStatRecovery = new RecoverySetup(95, "LOOP Statement", LoopStart, EndLoopUnNestedFollow, OraLoopStatNesting, true);
            // ForLoopStatRecovery uses number 96, FOR as its start and OraForLoopStatNesting.
            ForLoopStatRecovery = new RecoverySetup(96, "FOR Statement", ForStart, EndLoopUnNestedFollow, OraForLoopStatNesting, true);
            // CaseStatRecovery uses number 97, pairing CaseStart with EndCaseUnNestedFollow and
            // CaseStatNesting, both read without assignment in this constructor.
            CaseStatRecovery = new RecoverySetup(97, "CASE Statement", CaseStart, EndCaseUnNestedFollow, CaseStatNesting, true);
            // TableOptionsRecovery has no start set and stops at TableOptionsFollow, the
            // left-parenthesis set.
            TableOptionsRecovery = new RecoverySetup(77, "Table Option", default(StartSet), TableOptionsFollow, StandardNesting, false);
            // WithRecovery uses WITH as its start and stops at the semicolon or the two CONTAINER
            // codes of WithFollow.
            WithRecovery = new RecoverySetup(83, "With item member", WithStart, WithFollow, StandardNesting, false);
            // ConstraintRecovery, number 84, mirrors WithRecovery but is keyed on CONSTRAINT and
            // uses ConstraintFollow.
            ConstraintRecovery = new RecoverySetup(84, "Constraint item member", ConstraintStart, ConstraintFollow, StandardNesting, false);
            // ColumnFieldDefinitionRecovery has no start set and stops at SemicolonSet, COMMA or
            // RPAR.
            ColumnFieldDefinitionRecovery = new RecoverySetup(78, "Field element", default(StartSet), ColumnFieldDefinitionRecoveryFollow, StandardNesting, false);
            // PartitionDefinitionRecovery reuses ColumnFieldDefinitionRecoveryFollow, so changes
            // to that follow set affect both field and partition recovery.
            PartitionDefinitionRecovery = new RecoverySetup(80, "Partition element", default(StartSet), ColumnFieldDefinitionRecoveryFollow, StandardNesting, false);
            // PackageItemDeclarationRecovery uses number 81, PackageItemDeclarationStart as its
            // start and SemicolonFollow as its follow.
            PackageItemDeclarationRecovery = new RecoverySetup(81, "Package item declaration", PackageItemDeclarationStart, SemicolonFollow, StandardNesting, false);
            // ArgumentRecovery has no start set and stops at ArgumentListFollow, which is
            // SemicolonSet plus the comma.
            ArgumentRecovery = new RecoverySetup(82, "Argument List", default(StartSet), ArgumentListFollow, StandardNesting, false);
            // CreatePackageRecovery and CreatePackageBodyRecovery use numbers 66 and 67 and both
            // stop at DDLFollows, which holds no semicolon.
            CreatePackageRecovery = new RecoverySetup(66, "Create Package Statement", default(StartSet), DDLFollows, StandardNesting, false);
            // CreatePackageBodyRecovery matches CreatePackageRecovery except for its number and
            // name.
            CreatePackageBodyRecovery = new RecoverySetup(67, "Create Package Body Statement", default(StartSet), DDLFollows, StandardNesting, false);
            // The CREATE TABLE, SYNONYM, LINK, INDEX and MATERIALIZED VIEW recoveries, numbers 68,
            // 69 and 72 to 74, all have no start set and stop at SemicolonFollow.
            CreateTableRecovery = new RecoverySetup(68, "Create Table Statement", default(StartSet), SemicolonFollow, StandardNesting, false);
            CreateSynonymRecovery = new RecoverySetup(69, "Create Synonym Statement", default(StartSet), SemicolonFollow, StandardNesting, false);
            // The procedure and function creation recoveries, numbers 70 and 71, stop at
            // DDLFollows, like the package recoveries.
            CreateProcedureRecovery = new RecoverySetup(70, "Create Procedure Statement", default(StartSet), DDLFollows, StandardNesting, false);
            CreateFunctionRecovery = new RecoverySetup(71, "Create Function Statement", default(StartSet), DDLFollows, StandardNesting, false);
            CreateLinkRecovery = new RecoverySetup(72, "Create Link Statement", default(StartSet), SemicolonFollow, StandardNesting, false);
            CreateIndexRecovery = new RecoverySetup(73, "Create Index Statement", default(StartSet), SemicolonFollow, StandardNesting, false);
            CreateMaterializedViewRecovery = new RecoverySetup(74, "Create Materialized View Statement", default(StartSet), SemicolonFollow, StandardNesting, false);
            // The PL item recoveries, numbers 85 to 92, stop at SemicolonFollow, except the
            // procedure and function definitions, which stop at ItemMemberFollow.
            // PlConstantRecovery alone among them has no start set.
            PlCursorRecovery = new RecoverySetup(85, "Cursor item declaration", CursorStart, SemicolonFollow, StandardNesting, false);
            PlConstantRecovery = new RecoverySetup(86, "Constant item declaration", default(StartSet), SemicolonFollow, StandardNesting, false);
            PlTypeRecovery = new RecoverySetup(87, "Type item declaration", TypePlStart, SemicolonFollow, StandardNesting, false);
            PlPragmaRecovery = new RecoverySetup(88, "Pragma item declaration", PragmaStart, SemicolonFollow, StandardNesting, false);
            // PlProcedureDefinitionRecovery, number 89, stops at ItemMemberFollow. The declaration
            // form, number 90, uses the same start but stops at SemicolonFollow.
            PlProcedureDefinitionRecovery = new RecoverySetup(89, "Procedure definition", ProcedureStart, ItemMemberFollow, StandardNesting, false);
            PlProcedureDeclarationRecovery = new RecoverySetup(90, "Procedure declaration", ProcedureStart, SemicolonFollow, StandardNesting, false);
            // PlFunctionDefinitionRecovery, number 91, and PlFunctionDeclarationRecovery, number
            // 92, follow the same definition and declaration split as the procedure pair.
            PlFunctionDefinitionRecovery = new RecoverySetup(91, "Function definition", FunctionStart, ItemMemberFollow, StandardNesting, false);
            PlFunctionDeclarationRecovery = new RecoverySetup(92, "Function declaration", FunctionStart, SemicolonFollow, StandardNesting, false);
            // StatRecovery2 copies StatRecovery through With, replacing only the start argument
            // with new StartSet(). It must stay after StatRecovery is built.
            StatRecovery2 = StatRecovery.With(start: new StartSet());
            // ItemMemberRecovery uses ItemMemberStart and ItemMemberFollow and shares the number
            // 81 with PackageItemDeclarationRecovery.
            ItemMemberRecovery = new RecoverySetup(81, "Declared item member", ItemMemberStart, ItemMemberFollow, StandardNesting, false);
            // CreateStatementRecovery reuses the number 64 and the StatementFollow set of
            // StatRecovery but adds CreateStart as its start set.
            CreateStatementRecovery = new RecoverySetup(64, "CREATE STATEMENT", CreateStart, StatementFollow, StandardNesting, false);
        }
    }
}
