/*
 * Scans Oracle SQL text by building on the ANSI SQL scanner. It adds a shared keyword table,
 * Oracle operators and quoted-string forms, and a small character state machine for a few '$'- and
 * '^'-led tokens. InitLiterals builds the keyword table by copying the base table and adding this
 * class's entries through SetupLiterals, then publishes it once so every instance points at the
 * same immutable table. NextTokenImpl looks up the current character in start: characters it does
 * not know go straight to the base scanner, and a partial match that fails is handed to the base
 * scanner too. ExtendedScan tries the Oracle literal and operator forms only while the
 * OraScanState bit is set in ScanState, and always continues into the base ExtendedScan
 * afterwards.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Ora.Parser
{
    /// <summary>
    /// Instances share the static tables start and literalKinds0. These are written only by the
    /// static constructor and by the one-time publish in InitLiterals. Each instance has its own
    /// literals scratch array and its own specialQuotes map, so neither is shared between scanners.
    /// </summary>
    public class Scanner : Miberia.AnsiSql.Parser.Scanner
    {
        const char EOL = '\n';
        /// <summary>
        /// Kind 0 marks end of input; NextTokenImpl assigns it when start sends Buffer.EOF to state
        /// -1.
        /// </summary>
        const int eofSym = 0;
        /// <summary>
        /// Set in the static constructor to Extent + 7, one past Extent + 6, the highest kind
        /// NextTokenImpl assigns; noSym gets the same value.
        /// </summary>
        private static readonly int maxT;
        static readonly int noSym;

        /// <summary>
        /// Hides the base class's static field of the same name, so the base table and this larger
        /// table live in separate fields. InitLiterals reads the base one through its qualified
        /// name and publishes this one.
        /// </summary>
        protected static new ImmutableDictionary<string, int> literalKinds0;
        /// <summary>
        /// Maps a character code to the first state of NextTokenImpl's machine; a character with no
        /// entry yields state 0, meaning the base scanner handles the whole token.
        /// </summary>
        private static readonly Dictionary<int, int> start;

        /// <summary>
        /// Two-character scratch array that buffer.Peek fills in IsNQLiteral; it belongs to the
        /// instance, and a local variable of the same name in InitLiterals shadows it there.
        /// </summary>
        char[] literals = new char[2];
        /// <summary>
        /// Pairs each bracket-style opening delimiter with its closer for q'...' and nq'...'
        /// literals; any delimiter not listed closes with itself, so q'[x]' ends at ]' while q'!x!'
        /// ends at !'.
        /// </summary>
        IImmutableDictionary<int, int> specialQuotes = ImmutableDictionary.ToImmutableDictionary(new Dictionary<int, int>
        {
            { '<', '>' },
            { '(', ')' },
            { '[', ']' },
            { '{', '}' },
        });

        /// <summary>
        /// Registers the literals for this scanner.
        /// </summary>
        protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
        {
            // Base entries are added first, then the ones below. An ImmutableDictionary builder
            // throws ArgumentException when Add receives a key that is already present, so each
            // word here must not already be in the builder, whether it came from the copied base
            // table or from base.SetupLiterals.
            base.SetupLiterals(literalKinds);

            // Each key maps a word's text to a token kind. Most kinds come from this namespace's
            // Tokens class; entries written with Miberia.AnsiSql.Parser.Tokens reuse the base
            // parser's kind, so that word carries the same kind value in both scanners.
            literalKinds.Add("Accessible", Tokens._ACCESSIBLE);
            literalKinds.Add("Across", Tokens._ACROSS);
            literalKinds.Add("Administer", Tokens._ADMINISTER);
            literalKinds.Add("Advanced", Tokens._ADVANCED);
            literalKinds.Add("Advisor", Tokens._ADVISOR);
            literalKinds.Add("Agent", Tokens._AGENT);
            literalKinds.Add("Aggregate", Tokens._AGGREGATE);
            literalKinds.Add("Allow", Tokens._ALLOW);
            literalKinds.Add("Analytic", Tokens._ANALYTIC);
            literalKinds.Add("Ancestor", Tokens._ANCESTOR);
            literalKinds.Add("Anydata", Tokens._ANYDATA);
            literalKinds.Add("Anydataset", Tokens._ANYDATASET);
            literalKinds.Add("Anytype", Tokens._ANYTYPE);
            literalKinds.Add("Anyschema", Tokens._ANYSCHEMA);
            literalKinds.Add("Archival", Tokens._ARCHIVAL);
            literalKinds.Add("Archive", Tokens._ARCHIVE);
            literalKinds.Add("Archivelog", Tokens._ARCHIVELOG);
            literalKinds.Add("Arraylen", Tokens._ARRAYLEN);
            literalKinds.Add("Associate", Tokens._ASSOCIATE);
            literalKinds.Add("Audit", Tokens._AUDIT);
            literalKinds.Add("Authenticated", Tokens._AUTHENTICATED);
            literalKinds.Add("Authid", Tokens._AUTHID);
            literalKinds.Add("Auto", Tokens._AUTO);
            literalKinds.Add("Automatic", Tokens._AUTOMATIC);
            literalKinds.Add("Autonomous_Transaction", Tokens._AUTONOMOUS_TRANSACTION);
            literalKinds.Add("Average_Rank", Tokens._AVERAGE_RANK);
            literalKinds.Add("Badfile", Tokens._BADFILE);
            literalKinds.Add("Basic", Tokens._BASIC);
            literalKinds.Add("Basicfile", Tokens._BASICFILE);
            literalKinds.Add("Batch", Tokens._BATCH);
            literalKinds.Add("Become", Tokens._BECOME);
            literalKinds.Add("Beginning", Tokens._BEGINNING);
            literalKinds.Add("Bequeath", Tokens._BEQUEATH);
            literalKinds.Add("Bfile", Tokens._BFILE);
            literalKinds.Add("Big", Tokens._BIG);
            literalKinds.Add("Binary_Double", Tokens._BINARY_DOUBLE);
            literalKinds.Add("Binary_Float", Tokens._BINARY_FLOAT);
            literalKinds.Add("Binary_Integer", Tokens._BINARY_INTEGER);
            literalKinds.Add("Bitmap", Tokens._BITMAP);
            literalKinds.Add("Block", Tokens._BLOCK);
            literalKinds.Add("Blockchain", Tokens._BLOCKCHAIN);
            literalKinds.Add("Body", Tokens._BODY);
            literalKinds.Add("Buffer_Pool", Tokens._BUFFER_POOL);
            literalKinds.Add("Bulk", Tokens._BULK);
            literalKinds.Add("Bulk_Exceptions", Tokens._BULK_EXCEPTIONS);
            literalKinds.Add("Bulk_Rowcount", Tokens._BULK_ROWCOUNT);
            literalKinds.Add("Byte", Tokens._BYTE);
            literalKinds.Add("Byteordermark", Tokens._BYTEORDERMARK);
            literalKinds.Add("Bytes", Tokens._BYTES);
            literalKinds.Add("Cancel", Tokens._CANCEL);
            literalKinds.Add("Capacity", Tokens._CAPACITY);
            literalKinds.Add("Cell_Flash_Cache", Tokens._CELL_FLASH_CACHE);
            literalKinds.Add("Change", Tokens._CHANGE);
            literalKinds.Add("Characterset", Tokens._CHARACTERSET);
            literalKinds.Add("Charsetform", Tokens._CHARSETFORM);
            literalKinds.Add("Charsetid", Tokens._CHARSETID);
            literalKinds.Add("Checkpoint", Tokens._CHECKPOINT);
            literalKinds.Add("Chr", Tokens._CHR);
            literalKinds.Add("Chunk", Tokens._CHUNK);
            literalKinds.Add("Class", Tokens._CLASS);
            literalKinds.Add("Clustering", Tokens._CLUSTERING);
            literalKinds.Add("Column_value", Tokens._COLUMN_VALUE);
            literalKinds.Add("Compact", Tokens._COMPACT);
            literalKinds.Add("Compile", Tokens._COMPILE);
            literalKinds.Add("Complete", Tokens._COMPLETE);
            literalKinds.Add("Compound", Tokens._COMPOUND);
            literalKinds.Add("Compress", Tokens._COMPRESS);
            literalKinds.Add("Computation", Tokens._COMPUTATION);
            literalKinds.Add("Concat", Tokens._CONCAT_);
            literalKinds.Add("Connect_By_Root", Tokens._CONNECT_BY_ROOT);
            literalKinds.Add("Container", Tokens._CONTAINER);
            literalKinds.Add("Container_Map", Tokens._CONTAINER_MAP);
            literalKinds.Add("Containers", Tokens._CONTAINERS);
            literalKinds.Add("Containers_Default", Tokens._CONTAINERS_DEFAULT);
            literalKinds.Add("Constant", Tokens._CONSTANT);
            literalKinds.Add("Contents", Tokens._CONTENTS);
            literalKinds.Add("Context", Tokens._CONTEXT);
            literalKinds.Add("Controlfile", Tokens._CONTROLFILE);
            literalKinds.Add("Conversion", Tokens._CONVERSION);
            literalKinds.Add("Counted", Tokens._COUNTED);
            literalKinds.Add("Coverage", Tokens._COVERAGE);
            literalKinds.Add("Creation", Tokens._CREATION);
            literalKinds.Add("Credential", Tokens._CREDENTIAL);
            literalKinds.Add("Critical", Tokens._CRITICAL);
            literalKinds.Add("Crossedition", Tokens._CROSSEDITION);
            literalKinds.Add("Currval", Tokens._CURRVAL);
            literalKinds.Add("Datapump", Tokens._DATAPUMP);
            literalKinds.Add("Datafile", Tokens._DATAFILE);
            literalKinds.Add("Date_Cache", Tokens._DATE_CACHE);
            literalKinds.Add("Date_Format", Tokens._DATE_FORMAT);
            literalKinds.Add("Dba", Tokens._DBA);
            literalKinds.Add("Dba_Recyclebin", Tokens._DBA_RECYCLEBIN);
            literalKinds.Add("Dburitype", Tokens._DBURITYPE);
            literalKinds.Add("Db_Role_Change", Tokens._DB_ROLE_CHANGE);
            literalKinds.Add("Ddl", Tokens._DDL);
            literalKinds.Add("Decrypt", Tokens._DECRYPT);
            literalKinds.Add("Deduplicate", Tokens._DEDUPLICATE);
            literalKinds.Add("Defaultif", Tokens._DEFAULTIF);
            literalKinds.Add("Define", Tokens._DEFINE);
            literalKinds.Add("Degree", Tokens._DEGREE);
            literalKinds.Add("Delete_All", Tokens._DELETE_ALL);
            literalKinds.Add("Deleting", Tokens._DELETING);
            literalKinds.Add("Delimited", Tokens._DELIMITED);
            literalKinds.Add("Demand", Tokens._DEMAND);
            literalKinds.Add("Deprecate", Tokens._DEPRECATE);
            literalKinds.Add("Detected", Tokens._DETECTED);
            literalKinds.Add("Dictionary", Tokens._DICTIONARY);
            literalKinds.Add("Dimension", Tokens._DIMENSION);
            literalKinds.Add("Document", Tokens._DOCUMENT);
            literalKinds.Add("Directio", Tokens._DIRECTIO);
            literalKinds.Add("Directory", Tokens._DIRECTORY);
            // This entry and the other qualified ones (Enable, Including, Immediate, Loop and so
            // on) take the base kind, so replacing one with a Tokens kind would change the kind
            // number the parser receives for that word.
            literalKinds.Add("Disable", Miberia.AnsiSql.Parser.Tokens._DISABLE);
            literalKinds.Add("Disable_All", Tokens._DISABLE_ALL);
            literalKinds.Add("Disable_Directory_Link_Check", Tokens._DISABLE_DIRECTORY_LINK_CHECK);
            literalKinds.Add("Disallow", Tokens._DISALLOW);
            literalKinds.Add("Disassociate", Tokens._DISASSOCIATE);
            literalKinds.Add("Discardfile", Tokens._DISCARDFILE);
            literalKinds.Add("Dismount", Tokens._DISMOUNT);
            literalKinds.Add("Distribute", Tokens._DISTRIBUTE);
            literalKinds.Add("Dml", Tokens._DML);
            literalKinds.Add("Dnfs_Disable", Tokens._DNFS_DISABLE);
            literalKinds.Add("Dnfs_Enable", Tokens._DNFS_ENABLE);
            literalKinds.Add("Dnfs_Readbuffers", Tokens._DNFS_READBUFFERS);
            literalKinds.Add("Dump", Tokens._DUMP);
            literalKinds.Add("Duplicate", Tokens._DUPLICATE);
            literalKinds.Add("Duplicated", Tokens._DUPLICATED);
            literalKinds.Add("Duration", Tokens._DURATION);
            // Single-letter words such as E, G, K, P and T are ordinary entries here, each with
            // its own kind, just like the longer words.
            literalKinds.Add("E", Tokens._E);
            literalKinds.Add("Edition", Tokens._EDITION);
            literalKinds.Add("Editionable", Tokens._EDITIONABLE);
            literalKinds.Add("Editioning", Tokens._EDITIONING);
            literalKinds.Add("Embedded", Tokens._EMBEDDED);
            literalKinds.Add("Enable", Miberia.AnsiSql.Parser.Tokens._ENABLE);
            literalKinds.Add("Enable_All", Tokens._ENABLE_ALL);
            literalKinds.Add("Enclosed", Tokens._ENCLOSED);
            literalKinds.Add("Encrypt", Tokens._ENCRYPT);
            literalKinds.Add("Encryption", Tokens._ENCRYPTION);
            literalKinds.Add("Encryptpasswordisnull", Tokens._ENCRYPTPASSWORDISNULL);
            literalKinds.Add("Endian", Tokens._ENDIAN);
            // The list is only roughly alphabetical (Errors comes before Equal, Sort before
            // Sqlbuf), so before adding a word, search the whole list for it instead of relying on
            // its position; a repeat would make Add throw.
            literalKinds.Add("Errors", Tokens._ERRORS);
            literalKinds.Add("Equal", Tokens._EQUAL);
            literalKinds.Add("Error_Code", Tokens._ERROR_CODE);
            literalKinds.Add("Error_Index", Tokens._ERROR_INDEX);
            literalKinds.Add("Evalname", Tokens._EVALNAME);
            literalKinds.Add("Evaluate", Tokens._EVALUATE);
            literalKinds.Add("Events", Tokens._EVENTS);
            literalKinds.Add("Exception_Init", Tokens._EXCEPTION_INIT);
            literalKinds.Add("Exceptions", Tokens._EXCEPTIONS);
            literalKinds.Add("Exchange", Tokens._EXCHANGE);
            literalKinds.Add("Exclusive", Tokens._EXCLUSIVE);
            literalKinds.Add("Exempt", Tokens._EXEMPT);
            literalKinds.Add("Explain", Tokens._EXPLAIN);
            literalKinds.Add("Extend", Tokens._EXTEND);
            literalKinds.Add("Extended", Tokens._EXTENDED);
            literalKinds.Add("Extent", Tokens._EXTENT);
            literalKinds.Add("Externally", Tokens._EXTERNALLY);
            literalKinds.Add("Extra", Tokens._EXTRA);
            literalKinds.Add("Fact", Tokens._FACT);
            literalKinds.Add("Fast", Tokens._FAST);
            literalKinds.Add("Field", Tokens._FIELD);
            literalKinds.Add("Field_Names", Tokens._FIELD_NAMES);
            literalKinds.Add("Fields", Tokens._FIELDS);
            literalKinds.Add("Files", Tokens._FILES);
            literalKinds.Add("FileSystem_Like_Logging", Tokens._FILESYSTEM_LIKE_LOGGING);
            literalKinds.Add("Fixed", Tokens._FIXED);
            literalKinds.Add("Flashback", Tokens._FLASHBACK);
            literalKinds.Add("Flash_Cache", Tokens._FLASH_CACHE);
            literalKinds.Add("Flush", Tokens._FLUSH);
            literalKinds.Add("Folder", Tokens._FOLDER);
            literalKinds.Add("Follows", Tokens._FOLLOWS);
            literalKinds.Add("ForAll", Tokens._FORALL);
            literalKinds.Add("Forward", Tokens._FORWARD);
            literalKinds.Add("Freelist", Tokens._FREELIST);
            literalKinds.Add("Freelists", Tokens._FREELISTS);
            literalKinds.Add("Freepools", Tokens._FREEPOOLS);
            literalKinds.Add("G", Tokens._G);
            literalKinds.Add("Hadoop_Trailers", Tokens._HADOOP_TRAILERS);
            literalKinds.Add("Heap", Tokens._HEAP);
            literalKinds.Add("Hierarchies", Tokens._HIERARCHIES);
            literalKinds.Add("Hier_Ancestor", Tokens._HIER_ANCESTOR);
            literalKinds.Add("Hier_Caption", Tokens._HIER_CAPTION);
            literalKinds.Add("Hier_Depth", Tokens._HIER_DEPTH);
            literalKinds.Add("Hier_Description", Tokens._HIER_DESCRIPTION);
            literalKinds.Add("Hier_Lag", Tokens._HIER_LAG);
            literalKinds.Add("Hier_Lead", Tokens._HIER_LEAD);
            literalKinds.Add("Hier_Level", Tokens._HIER_LEVEL);
            literalKinds.Add("Hier_Member_Name", Tokens._HIER_MEMBER_NAME);
            literalKinds.Add("Hier_Member_Unique_Name", Tokens._HIER_MEMBER_UNIQUE_NAME);
            literalKinds.Add("Hier_Parent", Tokens._HIER_PARENT);
            literalKinds.Add("High", Tokens._HIGH);
            literalKinds.Add("Httpuritype", Tokens._HTTPURITYPE);
            literalKinds.Add("Id", Tokens._ID);
            literalKinds.Add("Identified", Tokens._IDENTIFIED);
            literalKinds.Add("Identifier", Tokens._IDENTIFIER);
            literalKinds.Add("Ignore_chars_after_eor", Tokens._IGNORE_CHARS_AFTER_EOR);
            literalKinds.Add("Ignore_header", Tokens._IGNORE_HEADER);
            literalKinds.Add("Ilm", Tokens._ILM);
            literalKinds.Add("Indent", Tokens._INDENT);
            literalKinds.Add("Including", Miberia.AnsiSql.Parser.Tokens._INCLUDING);
            literalKinds.Add("Indexing", Tokens._INDEXING);
            literalKinds.Add("Indexes", Tokens._INDEXES);
            literalKinds.Add("Indextype", Tokens._INDEXTYPE);
            literalKinds.Add("Indices", Tokens._INDICES);
            literalKinds.Add("Inherit", Tokens._INHERIT);
            literalKinds.Add("Initial", Tokens._INITIAL);
            literalKinds.Add("Initrans", Tokens._INITRANS);
            literalKinds.Add("Immediate", Miberia.AnsiSql.Parser.Tokens._IMMEDIATE);
            literalKinds.Add("Inmemory", Tokens._INMEMORY);
            literalKinds.Add("Inserting", Tokens._INSERTING);
            literalKinds.Add("Instances", Tokens._INSTANCES);
            literalKinds.Add("Internal", Tokens._INTERNAL);
            literalKinds.Add("Invalidate", Tokens._INVALIDATE);
            literalKinds.Add("Invalidation", Tokens._INVALIDATION);
            literalKinds.Add("Invisible", Tokens._INVISIBLE);
            literalKinds.Add("IO_Options", Tokens._IO_OPTIONS);
            literalKinds.Add("Isopen", Tokens._ISOPEN);
            literalKinds.Add("Java", Tokens._JAVA);
            literalKinds.Add("Job", Tokens._JOB);
            literalKinds.Add("Json_Arrayagg", Tokens._JSON_ARRAYAGG);
            literalKinds.Add("Json_Object", Tokens._JSON_OBJECT);
            literalKinds.Add("Json_Objectagg", Tokens._JSON_OBJECTAGG);
            literalKinds.Add("JSON_VALUE", Tokens._JSON_VALUE);
            literalKinds.Add("K", Tokens._K);
            literalKinds.Add("Keep_duplicates", Tokens._KEEP_DUPLICATES);
            literalKinds.Add("LAG_DIFF", Tokens._LAG_DIFF);
            literalKinds.Add("LAG_DIFF_PERCENT", Tokens._LAG_DIFF_PERCENT);
            literalKinds.Add("LAX", Tokens._LAX);
            literalKinds.Add("Layer", Tokens._LAYER);
            literalKinds.Add("Ldrtrim", Tokens._LDRTRIM);
            literalKinds.Add("LEAD_DIFF", Tokens._LEAD_DIFF);
            literalKinds.Add("LEAD_DIFF_PERCENT", Tokens._LEAD_DIFF_PERCENT);
            literalKinds.Add("Less", Tokens._LESS);
            literalKinds.Add("Levels", Tokens._LEVELS);
            literalKinds.Add("Library", Tokens._LIBRARY);
            literalKinds.Add("Link", Tokens._LINK);
            literalKinds.Add("List", Tokens._LIST);
            literalKinds.Add("Lists", Tokens._LISTS);
            literalKinds.Add("Little", Tokens._LITTLE);
            literalKinds.Add("LLS", Tokens._LLS);
            literalKinds.Add("Load", Tokens._LOAD);
            literalKinds.Add("Locked", Tokens._LOCKED);
            literalKinds.Add("Lob", Tokens._LOB);
            literalKinds.Add("Lobfile", Tokens._LOBFILE);
            literalKinds.Add("Lobs", Tokens._LOBS);
            literalKinds.Add("Lock", Tokens._LOCK);
            literalKinds.Add("Locking", Tokens._LOCKING);
            literalKinds.Add("Logfile", Tokens._LOGFILE);
            literalKinds.Add("Logging", Tokens._LOGGING);
            literalKinds.Add("Logical", Tokens._LOGICAL);
            literalKinds.Add("Logmining", Tokens._LOGMINING);
            literalKinds.Add("Logoff", Tokens._LOGOFF);
            literalKinds.Add("Loop", Miberia.AnsiSql.Parser.Tokens._LOOP);
            literalKinds.Add("Low", Tokens._LOW);
            literalKinds.Add("Low_Cost_Tbs", Tokens._LOW_COST_TBS);
            literalKinds.Add("Lrtrim", Tokens._LRTRIM);
            literalKinds.Add("Lockdown", Tokens._LOCKDOWN);
            literalKinds.Add("Ltrim", Tokens._LTRIM);
            literalKinds.Add("Main", Tokens._MAIN);
            literalKinds.Add("Manage", Tokens._MANAGE);
            literalKinds.Add("Management", Tokens._MANAGEMENT);
            literalKinds.Add("Manual", Tokens._MANUAL);
            literalKinds.Add("Mapping", Tokens._MAPPING);
            literalKinds.Add("Mask", Tokens._MASK);
            literalKinds.Add("Match_Recognize", Tokens._MATCH_RECOGNIZE);
            literalKinds.Add("Maxdatafiles", Tokens._MAXDATAFILES);
            literalKinds.Add("Maxextents", Tokens._MAXEXTENTS);
            literalKinds.Add("Maxinstances", Tokens._MAXINSTANCES);
            literalKinds.Add("Maxlen", Tokens._MAXLEN);
            literalKinds.Add("Maxlogfiles", Tokens._MAXLOGFILES);
            literalKinds.Add("Maxloghistory", Tokens._MAXLOGHISTORY);
            literalKinds.Add("Maxlogmembers", Tokens._MAXLOGMEMBERS);
            literalKinds.Add("Maxsize", Tokens._MAXSIZE);
            literalKinds.Add("Maxtrans", Tokens._MAXTRANS);
            literalKinds.Add("Mdsys", Tokens._MDSYS);
            literalKinds.Add("Measure", Tokens._MEASURE);
            literalKinds.Add("Measures", Tokens._MEASURES);
            literalKinds.Add("Medium", Tokens._MEDIUM);
            literalKinds.Add("Memcompress", Tokens._MEMCOMPRESS);
            literalKinds.Add("Memoptimize", Tokens._MEMOPTIMIZE);
            literalKinds.Add("Metadata", Tokens._METADATA);
            literalKinds.Add("Minextents", Tokens._MINEXTENTS);
            literalKinds.Add("Mining", Tokens._MINING);
            literalKinds.Add("Mismatch", Tokens._MISMATCH);
            literalKinds.Add("Missing", Tokens._MISSING);
            literalKinds.Add("Mode", Tokens._MODE);
            literalKinds.Add("Model", Tokens._MODEL);
            literalKinds.Add("Modification", Tokens._MODIFICATION);
            literalKinds.Add("Monitoring", Tokens._MONITORING);
            literalKinds.Add("Mount", Tokens._MOUNT);
            literalKinds.Add("Movement", Tokens._MOVEMENT);
            literalKinds.Add("Multivalue", Tokens._MULTIVALUE);
            literalKinds.Add("Mutable", Tokens._MUTABLE);
            literalKinds.Add("Newline", Tokens._NEWLINE);
            literalKinds.Add("Nextval", Tokens._NEXTVAL);
            literalKinds.Add("Noarchivelog", Tokens._NOARCHIVELOG);
            literalKinds.Add("Noaudit", Tokens._NOAUDIT);
            literalKinds.Add("Nobadfile", Tokens._NOBADFILE);
            literalKinds.Add("Nocheck", Tokens._NOCHECK);
            literalKinds.Add("Nocompress", Tokens._NOCOMPRESS);
            literalKinds.Add("Nocopy", Tokens._NOCOPY);
            literalKinds.Add("Nodirectio", Tokens._NODIRECTIO);
            literalKinds.Add("Nodiscardfile", Tokens._NODISCARDFILE);
            literalKinds.Add("NoExtend", Tokens._NOEXTEND);
            literalKinds.Add("Nokeep", Tokens._NOKEEP);
            literalKinds.Add("Nologfile", Tokens._NOLOGFILE);
            literalKinds.Add("NoLogging", Tokens._NOLOGGING);
            literalKinds.Add("Nomapping", Tokens._NOMAPPING);
            literalKinds.Add("Nomonitoring", Tokens._NOMONITORING);
            literalKinds.Add("Noneditionable", Tokens._NONEDITIONABLE);
            literalKinds.Add("Nonschema", Tokens._NONSCHEMA);
            literalKinds.Add("Nonullif", Tokens._NONULLIF);
            literalKinds.Add("Noparallel", Tokens._NOPARALLEL);
            literalKinds.Add("NoPartition", Tokens._NOPARTITION);
            literalKinds.Add("NoPrecheck", Tokens._NOPRECHECK);
            literalKinds.Add("Norely", Miberia.AnsiSql.Parser.Tokens._NORELY);
            literalKinds.Add("Noresetlogs", Tokens._NORESETLOGS);
            literalKinds.Add("Normal", Tokens._NORMAL);
            literalKinds.Add("Norowdependencies", Tokens._NOROWDEPENDENCIES);
            literalKinds.Add("NoScale", Tokens._NOSCALE);
            literalKinds.Add("NoShard", Tokens._NOSHARD);
            literalKinds.Add("Nosort", Tokens._NOSORT);
            literalKinds.Add("Notfound", Tokens._NOTFOUND);
            literalKinds.Add("Notification", Tokens._NOTIFICATION);
            literalKinds.Add("Notrim", Tokens._NOTRIM);
            literalKinds.Add("Novalidate", Tokens._NOVALIDATE);
            literalKinds.Add("Nowait", Tokens._NOWAIT);
            // The key '#' is also registered and maps to _NUMERAL, so the table is not limited to
            // alphabetic words.
            literalKinds.Add("#", Tokens._NUMERAL);
            literalKinds.Add("Nvarchar2", Tokens._NVARCHAR2);
            literalKinds.Add("Nvl", Tokens._NVL);
            literalKinds.Add("Nvl2", Tokens._NVL2);
            literalKinds.Add("Offline", Tokens._OFFLINE);
            literalKinds.Add("Oid", Tokens._OID);
            literalKinds.Add("Oidindex", Tokens._OIDINDEX);
            literalKinds.Add("Oltp", Tokens._OLTP);
            literalKinds.Add("Online", Tokens._ONLINE);
            literalKinds.Add("Opaque", Tokens._OPAQUE);
            literalKinds.Add("Operator", Tokens._OPERATOR);
            literalKinds.Add("Optimal", Tokens._OPTIMAL);
            literalKinds.Add("Optimize", Tokens._OPTIMIZE);
            literalKinds.Add("Optionally", Tokens._OPTIONALLY);
            literalKinds.Add("Oracle_datapump", Tokens._ORACLE_DATAPUMP);
            literalKinds.Add("Oracle_hdfs", Tokens._ORACLE_HDFS);
            literalKinds.Add("Oracle_hive", Tokens._ORACLE_HIVE);
            literalKinds.Add("Oracle_loader", Tokens._ORACLE_LOADER);
            literalKinds.Add("Organization", Tokens._ORGANIZATION);
            literalKinds.Add("Oson", Tokens._OSON);
            literalKinds.Add("Outline", Tokens._OUTLINE);
            literalKinds.Add("Override", Tokens._OVERRIDE);
            literalKinds.Add("Own", Tokens._OWN);
            literalKinds.Add("P", Tokens._P);
            literalKinds.Add("Package", Tokens._PACKAGE);
            literalKinds.Add("Pairs", Tokens._PAIRS);
            literalKinds.Add("Parallel_enable", Tokens._PARALLEL_ENABLE);
            literalKinds.Add("Parent", Tokens._PARENT);
            literalKinds.Add("Pattern", Tokens._PATTERN);
            literalKinds.Add("Pctfree", Tokens._PCTFREE);
            literalKinds.Add("Pctincrease", Tokens._PCTINCREASE);
            literalKinds.Add("Pctthreshold", Tokens._PCTTHRESHOLD);
            literalKinds.Add("Pctused", Tokens._PCTUSED);
            literalKinds.Add("Pctversion", Tokens._PCTVERSION);
            literalKinds.Add("Persistable", Tokens._PERSISTABLE);
            literalKinds.Add("Pipe", Tokens._PIPE);
            literalKinds.Add("Pipelined", Tokens._PIPELINED);
            literalKinds.Add("Plan", Tokens._PLAN);
            literalKinds.Add("Pls_Integer", Tokens._PLS_INTEGER);
            literalKinds.Add("Pluggable", Tokens._PLUGGABLE);
            literalKinds.Add("Polymorphic", Tokens._POLYMORPHIC);
            literalKinds.Add("Pragma", Tokens._PRAGMA);
            literalKinds.Add("Prebuilt", Tokens._PREBUILT);
            literalKinds.Add("Precedes", Miberia.AnsiSql.Parser.Tokens._PRECEDES);
            literalKinds.Add("Precheck", Tokens._PRECHECK);
            literalKinds.Add("Preprocessor", Tokens._PREPROCESSOR);
            literalKinds.Add("Priority", Tokens._PRIORITY);
            literalKinds.Add("Private", Tokens._PRIVATE);
            literalKinds.Add("Privilege", Tokens._PRIVILEGE);
            literalKinds.Add("Process", Tokens._PROCESS);
            literalKinds.Add("Program", Tokens._PROGRAM);
            literalKinds.Add("Purge", Miberia.AnsiSql.Parser.Tokens._PURGE);
            literalKinds.Add("Qualify", Miberia.AnsiSql.Parser.Tokens._QUALIFY);
            literalKinds.Add("Queue", Miberia.AnsiSql.Parser.Tokens._QUEUE);
            literalKinds.Add("Quota", Tokens._QUOTA);
            literalKinds.Add("Raw", Tokens._RAW);
            literalKinds.Add("Ratio_to_report", Tokens._RATIO_TO_REPORT);
            literalKinds.Add("Reads", Miberia.AnsiSql.Parser.Tokens._READS);
            literalKinds.Add("Readsize", Tokens._READSIZE);
            literalKinds.Add("Record", Tokens._RECORD);
            literalKinds.Add("Recover", Tokens._RECOVER);
            literalKinds.Add("Records", Tokens._RECORDS);
            literalKinds.Add("Recycle", Tokens._RECYCLE);
            literalKinds.Add("Redaction", Tokens._REDACTION);
            literalKinds.Add("Redefine", Tokens._REDEFINE);
            literalKinds.Add("Reduced", Tokens._REDUCED);
            literalKinds.Add("Reject", Tokens._REJECT);
            literalKinds.Add("Rekey", Tokens._REKEY);
            literalKinds.Add("Relational", Tokens._RELATIONAL);
            literalKinds.Add("Replication", Tokens._REPLICATION);
            literalKinds.Add("Relies_on", Tokens._RELIES_ON);
            literalKinds.Add("Rely", Miberia.AnsiSql.Parser.Tokens._RELY);
            literalKinds.Add("Remote", Tokens._REMOTE);
            literalKinds.Add("Resetlogs", Tokens._RESETLOGS);
            literalKinds.Add("Restrict_References", Tokens._RESTRICT_REFERENCES);
            literalKinds.Add("Restricted", Tokens._RESTRICTED);
            literalKinds.Add("Result_cache", Tokens._RESULT_CACHE);
            literalKinds.Add("Resumable", Tokens._RESUMABLE);
            literalKinds.Add("Retention", Tokens._RETENTION);
            literalKinds.Add("Reuse", Tokens._REUSE);
            literalKinds.Add("Rewrite", Tokens._REWRITE);
            literalKinds.Add("RNDS", Tokens._RNDS);
            literalKinds.Add("RNPS", Tokens._RNPS);
            literalKinds.Add("Roles", Tokens._ROLES);
            literalKinds.Add("Round", Tokens._ROUND);
            literalKinds.Add("Rowcount", Tokens._ROWCOUNT);
            literalKinds.Add("Rowdependencies", Tokens._ROWDEPENDENCIES);
            literalKinds.Add("Rowid", Tokens._ROWID);
            literalKinds.Add("Rowlabel", Tokens._ROWLABEL);
            literalKinds.Add("Rownum", Tokens._ROWNUM);
            literalKinds.Add("Rowtype", Tokens._ROWTYPE);
            literalKinds.Add("Rtrim", Tokens._RTRIM);
            literalKinds.Add("Rules", Tokens._RULES);
            literalKinds.Add("Salt", Tokens._SALT);
            literalKinds.Add("Sample", Tokens._SAMPLE);
            literalKinds.Add("Save", Tokens._SAVE);
            literalKinds.Add("Scheduler", Tokens._SCHEDULER);
            literalKinds.Add("Scn", Tokens._SCN);
            literalKinds.Add("Sdo_Geometry", Tokens._SDO_GEOMETRY);
            literalKinds.Add("Sdo_Georaster", Tokens._SDO_GEORASTER);
            literalKinds.Add("Sdo_Topo_Geometry", Tokens._SDO_TOPO_GEOMETRY);
            literalKinds.Add("Securefile", Tokens._SECUREFILE);
            literalKinds.Add("Seed", Tokens._SEED);
            literalKinds.Add("SERIALLY_REUSABLE", Tokens._SERIALLY_REUSABLE);
            literalKinds.Add("Segment", Tokens._SEGMENT);
            literalKinds.Add("Self", Tokens._SELF);
            literalKinds.Add("Servererror", Tokens._SERVERERROR);
            literalKinds.Add("Settings", Tokens._SETTINGS);
            literalKinds.Add("Service", Tokens._SERVICE);
            literalKinds.Add("Shard", Tokens._SHARD);
            literalKinds.Add("Sharded", Tokens._SHARDED);
            literalKinds.Add("Shards", Tokens._SHARDS);
            literalKinds.Add("Share", Tokens._SHARE);
            literalKinds.Add("Shared", Tokens._SHARED);
            literalKinds.Add("Share_of", Tokens._SHARE_OF);
            literalKinds.Add("Sharing", Tokens._SHARING);
            literalKinds.Add("Shrink", Tokens._SHRINK);
            literalKinds.Add("Shutdown", Tokens._SHUTDOWN);
            literalKinds.Add("Siblings", Tokens._SIBLINGS);
            literalKinds.Add("Sizes", Tokens._SIZES);
            literalKinds.Add("Snapshot", Tokens._SNAPSHOT);
            literalKinds.Add("Sort", Tokens._SORT);
            literalKinds.Add("Sqlbuf", Tokens._SQLBUF);
            literalKinds.Add("Sqlerror", Tokens._SQLERROR);
            literalKinds.Add("Sql_macro", Tokens._SQL_MACRO);
            literalKinds.Add("Startof", Tokens._STARTOF);
            literalKinds.Add("Startup", Tokens._STARTUP);
            literalKinds.Add("Statement_id", Tokens._STATEMENT_ID);
            literalKinds.Add("Stddev", Tokens._STDDEV);
            literalKinds.Add("Stop", Tokens._STOP);
            literalKinds.Add("Storage", Tokens._STORAGE);
            literalKinds.Add("Store", Tokens._STORE);
            literalKinds.Add("Subpartition", Tokens._SUBPARTITION);
            literalKinds.Add("Subpartitions", Tokens._SUBPARTITIONS);
            literalKinds.Add("Substitutable", Tokens._SUBSTITUTABLE);
            literalKinds.Add("Subtype", Tokens._SUBTYPE);
            literalKinds.Add("Successful", Tokens._SUCCESSFUL);
            literalKinds.Add("Supplemental", Tokens._SUPPLEMENTAL);
            literalKinds.Add("Suppresses_Warning_6009", Tokens._SUPPRESSES_WARNING_6009);
            literalKinds.Add("Suspend", Tokens._SUSPEND);
            literalKinds.Add("Switch", Tokens._SWITCH);
            literalKinds.Add("Sys", Tokens._SYS);
            literalKinds.Add("Sysbackup", Tokens._SYSBACKUP);
            literalKinds.Add("Sysdate", Tokens._SYSDATE);
            literalKinds.Add("Sysdba", Tokens._SYSDBA);
            literalKinds.Add("Sysdg", Tokens._SYSDG);
            literalKinds.Add("Sysguid", Tokens._SYSGUID);
            literalKinds.Add("Syskm", Tokens._SYSKM);
            literalKinds.Add("Sysoper", Tokens._SYSOPER);
            literalKinds.Add("Sys_Refcursor", Tokens._SYS_REFCURSOR);
            literalKinds.Add("T", Tokens._T);
            literalKinds.Add("Tableexists", Tokens._TABLEEXISTS);
            literalKinds.Add("Template", Miberia.AnsiSql.Parser.Tokens._TEMPLATE);
            literalKinds.Add("Terminated", Tokens._TERMINATED);
            literalKinds.Add("Territory", Tokens._TERRITORY);
            literalKinds.Add("Tdo", Tokens._TDO);
            literalKinds.Add("Than", Tokens._THAN);
            literalKinds.Add("These", Tokens._THESE);
            literalKinds.Add("Thread", Tokens._THREAD);
            literalKinds.Add("Tier", Tokens._TIER);
            literalKinds.Add("Timezone_abbr", Tokens._TIMEZONE_ABBR);
            literalKinds.Add("Timezone_region", Tokens._TIMEZONE_REGION);
            literalKinds.Add("To_date", Tokens._TO_DATE);
            literalKinds.Add("To_number", Tokens._TO_NUMBER);
            literalKinds.Add("To_timestamp", Tokens._TO_TIMESTAMP);
            literalKinds.Add("To_timestamp_tz", Tokens._TO_TIMESTAMP_TZ);
            literalKinds.Add("Tracing", Tokens._TRACING);
            literalKinds.Add("Transforms", Tokens._TRANSFORMS);
            literalKinds.Add("Triggers", Tokens._TRIGGERS);
            literalKinds.Add("Trunc", Tokens._TRUNC);
            literalKinds.Add("Trust", Tokens._TRUST);
            literalKinds.Add("Tuning", Tokens._TUNING);
            literalKinds.Add("Typename", Tokens._TYPENAME);
            literalKinds.Add("Udf", Tokens._UDF);
            literalKinds.Add("Uid", Tokens._UID);
            literalKinds.Add("Under", Miberia.AnsiSql.Parser.Tokens._UNDER);
            literalKinds.Add("Unlimited", Tokens._UNLIMITED);
            literalKinds.Add("Unplug", Tokens._UNPLUG);
            literalKinds.Add("Unusable", Tokens._UNUSABLE);
            literalKinds.Add("Updated", Tokens._UPDATED);
            literalKinds.Add("Updating", Tokens._UPDATING);
            literalKinds.Add("Uritype", Tokens._URITYPE);
            literalKinds.Add("Urowid", Tokens._UROWID);
            literalKinds.Add("Usable", Tokens._USABLE);
            literalKinds.Add("Validate", Tokens._VALIDATE);
            literalKinds.Add("Variance", Tokens._VARIANCE);
            literalKinds.Add("Varray", Tokens._VARRAY);
            literalKinds.Add("Varchar2", Tokens._VARCHAR2);
            literalKinds.Add("Variable", Tokens._VARIABLE);
            literalKinds.Add("Varrays", Tokens._VARRAYS);
            literalKinds.Add("Versions", Tokens._VERSIONS);
            literalKinds.Add("Virtual", Tokens._VIRTUAL);
            literalKinds.Add("Visible", Tokens._VISIBLE);
            literalKinds.Add("Wait", Tokens._WAIT);
            literalKinds.Add("Whitespace", Tokens._WHITESPACE);
            literalKinds.Add("WNDS", Tokens._WNDS);
            literalKinds.Add("WNPS", Tokens._WNPS);
            literalKinds.Add("Workerid", Tokens._WORKERID);
            literalKinds.Add("Wrapped", Tokens._WRAPPED);
            literalKinds.Add("Xdb", Tokens._XDB);
            literalKinds.Add("Xdburitype", Tokens._XDBURITYPE);
            literalKinds.Add("XmlElement", Tokens._XMLELEMENT);
            literalKinds.Add("XMLIndex", Tokens._XMLINDEX);
            literalKinds.Add("XmlPi", Tokens._XMLPI);
            literalKinds.Add("XmlSchema", Tokens._XMLSCHEMA);
            literalKinds.Add("XmlSequence", Tokens._XMLSEQUENCE);
            literalKinds.Add("XmlSerialize", Tokens._XMLSERIALIZE);
            literalKinds.Add("XmlTag", Tokens._XMLTAG);
            literalKinds.Add("XmlType", Tokens._XMLTYPE);
            literalKinds.Add("Years", Miberia.AnsiSql.Parser.Tokens._YEARS);
            literalKinds.Add("Zoned", Tokens._ZONED);
        }

        /// <summary>
        /// A single bit, 1 &lt;&lt; 29, of ScanState. ExtendedScan tests it with a bitwise AND, so
        /// other bits in ScanState can be set or cleared without affecting these checks.
        /// </summary>
        private const int
                        OraScanState = 536870912;

        /// <summary>
        /// Extends the ANSI SQL scanner with the Oracle operators and string literal forms.
        /// </summary>
        /// <param name="tstart">The start location of this token.</param>
        protected override void ExtendedScan(ref int tstart)
        {
            // When the bit is clear, none of the Oracle forms below are tried and control goes
            // straight to the base ExtendedScan.
            if ((this.ScanState & OraScanState) != 0)
            {
                // Each branch needs both ch and the following character from buffer.Peek to match.
                // Order matters only where prefixes overlap, as with the n' and nq' branches
                // below, so a lone ':' or '*' reaches none of these and falls through to the base.
                if (this.ch == ':' && this.buffer.Peek() == '=')
                {
                    ScanColonAssignExtension(ref tstart);
                }
                else if (ch == '*' && buffer.Peek() == '*')
                {
                    // '**' is consumed as one exponent token instead of two separate '*'
                    // characters.
                    ExponentExtension(ref tstart);
                }
                else if ((ch == 'q' || ch == 'Q') && buffer.Peek() == '\'')
                {
                    // q' or Q' opens an alternative-quote literal whose closing delimiter depends
                    // on the character right after the opening quote.
                    ScanAlternativeQuote(ref tstart, Tokens._QSTRING);
                }
                else if ((ch == 'u' || ch == 'U') && buffer.Peek() == '\'')
                {
                    // u'...' and n'...' share one scanning routine with ordinary doubled-quote
                    // escaping; only the token kind passed in tells them apart.
                    ScanAlternativeNStringAndUString(ref tstart, Tokens._USTRING);
                }
                else if ((ch == 'n' || ch == 'N') && buffer.Peek() == '\'')
                {
                    // The n' form reuses the base _NSTRING kind, the same kind the nq' branch
                    // below produces, so the parser cannot tell the two spellings apart by kind.
                    ScanAlternativeNStringAndUString(ref tstart, Miberia.AnsiSql.Parser.Tokens._NSTRING);
                }
                else if (IsNQLiteral())
                {
                    // This runs after the n' test on purpose: for nq'[x]' the character after n is
                    // q, not a quote, so the n' test fails and this branch matches, scanning one
                    // extra prefix character.
                    ScanAlternativeQuote(ref tstart, Miberia.AnsiSql.Parser.Tokens._NSTRING);
                }
            }

            // Runs after every branch, including those that set t.kind above, so a change to the
            // base ExtendedScan also affects the tokens recognised here.
            base.ExtendedScan(ref tstart);
        }

        /// <summary>
        /// True when ch is n or N and the next two characters are q or Q followed by a quote.
        /// Peek(2, literals) must report at least two characters, so text that ends right after nq
        /// yields false.
        /// </summary>
        private bool IsNQLiteral()
        {
            if ((ch == 'N' || ch == 'n') && buffer.Peek(2, literals) >= 2 && (literals[0] == 'Q' || literals[0] == 'q') && literals[1] == '\'')
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans q'd...c' and, for N strings, nq'd...c'. Here d is the character after the opening
        /// quote, c is its pair from specialQuotes or d itself, and the literal ends only at c
        /// immediately followed by a quote. Example q'!it's!': the inner quote after t does not
        /// follow '!', so it stays in the text, and the loop stops at the last '!', whose next
        /// character is the quote.
        /// </summary>
        void ScanAlternativeQuote(ref int tstart, int tokenValue)
        {
            // The nq form has one more prefix character than q, so the N is consumed here first.
            if (tokenValue == Miberia.AnsiSql.Parser.Tokens._NSTRING)
            {
                AddCh();
            }

            // Consumes q and the opening quote; afterwards ch is the delimiter.
            AddCh();
            AddCh();

            // TryGetValue leaves finalQuote at 0 when the delimiter is not one of the four opening
            // brackets.
            specialQuotes.TryGetValue(ch, out var finalQuote);

            // Zero means the delimiter has no pair, so it closes itself: for q'#a#' the closer is
            // '#'.
            finalQuote = finalQuote == 0 ? ch : finalQuote;

            // Consumes the delimiter so that the loop starts on the first character of the text.
            AddCh();

            // A closer not followed by a quote is ordinary text, so q'(a)b)' keeps a)b as content
            // and stops at the final )'.
            while (ch != finalQuote || buffer.Peek() != '\'')
            {
                AddCh();

                // On end of input the method returns without setting t.kind, so an unterminated
                // literal never receives the string kind.
                if (ch == Buffer.EOF)
                    return;
            }

            // Consumes the closing delimiter and then the final quote, so both belong to the token
            // text.
            AddCh();
            AddCh();

            // The kind is set only after a complete literal has been consumed.
            t.kind = tokenValue;
        }

        /// <summary>
        /// Scans u'...' or n'...', where a doubled quote inside the text stands for one quote
        /// character; both quotes of a pair stay in the token text. Trace N'it''s': after the
        /// prefix the text runs to the first quote, PeekAddQuote sees a second one and takes the
        /// first, the loop body takes the second, and scanning resumes at s. The last quote has no
        /// quote after it, so the loop ends.
        /// </summary>
        void ScanAlternativeNStringAndUString(ref int tstart, int tokenValue)
        {
            // Consumes the prefix letter and the opening quote, so ch is the first text character.
            AddCh();
            AddCh();

            // The order of the two tests matters: PeekAddQuote runs only when ch is a quote,
            // because it consumes a character when it finds a second quote.
            while (ch != '\'' || PeekAddQuote())
            {
                AddCh();

                // On end of input the method returns with t.kind unchanged, as in
                // ScanAlternativeQuote.
                if (ch == Buffer.EOF)
                    return;
            }

            // Consumes the closing quote, the one PeekAddQuote found no partner for.
            AddCh();

            t.kind = tokenValue;
        }

        /// <summary>
        /// Returns true and consumes the current quote when the next character is also a quote, so
        /// the caller's loop goes on with the second one as ordinary text; otherwise nothing is
        /// consumed and the caller sees the closing quote.
        /// </summary>
        bool PeekAddQuote()
        {
            if (buffer.Peek() == '\'')
            {
                AddCh();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Consumes ':' and '=' as one token carrying the base kind _COLONASSIGN.
        /// </summary>
        void ScanColonAssignExtension(ref int tstart)
        {
            AddCh();
            AddCh();

            t.kind = Miberia.AnsiSql.Parser.Tokens._COLONASSIGN;
        }

        /// <summary>
        /// Consumes both asterisks and tags the pair with this namespace's exponent kind.
        /// </summary>
        void ExponentExtension(ref int tStart)
        {
            AddCh();
            AddCh();

            t.kind = Tokens._EXPONENT;
        }

        /// <summary>
        /// Runs once before the class is first used, so start, maxT and noSym are set before any
        /// instance scans.
        /// </summary>
        static Scanner()
        {
            // Kinds Extent + 1 to Extent + 6 are assigned in NextTokenImpl, so Extent + 7 lies
            // past every kind this class produces.
            maxT = Miberia.AnsiSql.Parser.Tokens.Extent + 7;
            noSym = Miberia.AnsiSql.Parser.Tokens.Extent + 7;

            // Code 36 ('$') enters the letter tree for else, elsif, end, if and then. Code 94
            // ('^') is a one-character token. Buffer.EOF goes to state -1, the end-of-input kind.
            start = new Dictionary<int, int> {
                {36, 13},
                {94, 12},
                {Buffer.EOF, -1},
            };
        }

        /// <summary>
        /// Adds no state of its own; the shared tables are already set by the static constructor.
        /// </summary>
        public Scanner(Buffer buffer)
            : base(buffer)
        {
        }

        /// <summary>
        /// Gives this instance the shared Oracle keyword table and builds that table on first need
        /// from the base table plus SetupLiterals.
        /// </summary>
        protected override void InitLiterals()
        {
            // Only the first call on an instance does any work; later calls find literalKinds
            // already set.
            if (literalKinds is null)
            {
                // The shared table is built only while this class's literalKinds0 is null, and
                // concurrent first calls may each build one.
                if (literalKinds0 is null)
                {
                    // The next line reads the base class's literalKinds0, so it has to be filled
                    // before the copy; that is why base.InitLiterals runs first.
                    base.InitLiterals();
                    // ToBuilder copies the base entries into a new builder and leaves the base
                    // table unchanged; this local shadows the char[] field of the same name.
                    var literals = Miberia.AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
                    // This is a virtual call, so a subclass's SetupLiterals override would also
                    // run here.
                    this.SetupLiterals(literals);
                    // Stores the new table only if the field is still null. If another thread
                    // stored first, its table stays and this one is discarded, so every instance
                    // ends up with the same table.
                    Interlocked.CompareExchange(ref Scanner.literalKinds0, literals.ToImmutable(), null);
                }

                // Reads the static field after the exchange, so the instance gets whichever table
                // was actually published.
                literalKinds = literalKinds0;
            }
        }

        /// <summary>
        /// Recognises tokens that start with a character listed in start by walking numbered states
        /// with goto. A complete match sets t.kind and t.val and returns t; anything else goes to
        /// the base scanner. Trace $elsif: '$' gives 13, e gives 14, l gives 15, s gives 16, i
        /// gives 2, f gives 3, and the kind is Extent + 2.
        /// </summary>
        protected override Token NextTokenImpl(int recEnd)
        {
            int state;

            // TryGetValue leaves state at 0 for any character that has no entry in start.
            start.TryGetValue(ch, out state);
            // Unknown first characters are not consumed here, so the base scanner starts from the
            // token's first character.
            if (state == 0)
                return base.NextTokenImpl(recEnd);
            // The first character is consumed before the switch, so each case tests the character
            // after the ones already matched.
            AddCh();
            switch (state)
            {
                case -1: { t.kind = eofSym; break; } // NextCh already done
                case 0:
                    {
                        goto error;
                    }
                // States 1, 3, 5, 7 and 11 end the match for $else, $elsif, $end, $if and $then
                // and set kinds Extent + 1 to Extent + 5 in that order.
                case 1:
                    {
                        t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;
                    }
                // Reached from 16 on i; needs f to finish $elsif.
                case 2:
                    if (ch == 'f') { AddCh(); goto case 3; }
                    else { goto error; }
                case 3:
                    {
                        t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 2; break;
                    }
                // Reached from 14 on n; needs d to finish $end.
                case 4:
                    if (ch == 'd') { AddCh(); goto case 5; }
                    else { goto error; }
                case 5:
                    {
                        t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 3; break;
                    }
                // Reached from 13 on i; needs f to finish $if.
                case 6:
                    if (ch == 'f') { AddCh(); goto case 7; }
                    else { goto error; }
                case 7:
                    {
                        t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 4; break;
                    }
                // States 8 to 10 match h, e and n after $t to finish $then.
                case 8:
                    if (ch == 'h') { AddCh(); goto case 9; }
                    else { goto error; }
                case 9:
                    if (ch == 'e') { AddCh(); goto case 10; }
                    else { goto error; }
                case 10:
                    if (ch == 'n') { AddCh(); goto case 11; }
                    else { goto error; }
                case 11:
                    {
                        t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 5; break;
                    }
                // A '^' alone is a complete token, so no further character is examined.
                case 12:
                    {
                        t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 6; break;
                    }
                // After '$', e can lead to else, elsif or end, i to if and t to then; any other
                // character goes to the error path.
                case 13:
                    if (ch == 'e') { AddCh(); goto case 14; }
                    else if (ch == 'i') { AddCh(); goto case 6; }
                    else if (ch == 't') { AddCh(); goto case 8; }
                    else { goto error; }
                // After $e, l continues toward else or elsif and n toward end.
                case 14:
                    if (ch == 'l') { AddCh(); goto case 15; }
                    else if (ch == 'n') { AddCh(); goto case 4; }
                    else { goto error; }
                case 15:
                    if (ch == 's') { AddCh(); goto case 16; }
                    else { goto error; }
                // After $els, e completes $else in state 1 and i leads through state 2 to $elsif.
                case 16:
                    if (ch == 'e') { AddCh(); goto case 1; }
                    else if (ch == 'i') { AddCh(); goto case 2; }
                    else { goto error; }
            }
            // Builds the token text from the characters added so far; an empty buffer gives an
            // empty string instead of a new zero-length one.
            t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
            // Called on every successful path here before t is returned.
            this.OnNextTokenCore();
            return t;

            // Reached when a letter does not fit the tree, as with $x. It sets tlen to the span
            // from the token's start position to recEnd, calls SetScannerBehindT, and hands over
            // to base.NextTokenImpl with the same recEnd, so the token becomes whatever the base
            // scanner produces.
            error:
            this.tlen = recEnd - this.t.pos;
            SetScannerBehindT();
            return base.NextTokenImpl(recEnd);
        }

    }
}
