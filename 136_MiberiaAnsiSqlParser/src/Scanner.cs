// Miberia.AnsiSql.Parser.Scanner is not in the first commit: SqlParser creates it (CreateScanner,
// GetScanner) and asks it which tokens end a statement (FinishingToken), and every dialect scanner
// derives from it (it adds its keywords in SetupLiterals, its own token shapes in NextTokenImpl with a
// fallback to this one, and its modes in ExtendedScan/ExtendedOnNextToken). Written from those callers
// and from the token kinds of Tokens.cs: identifiers and keywords (the keywords are the kinds 12-628
// and the word operators, case-insensitive), quoted, back-ticked, U&"..." and $ identifiers, numbers,
// strings ('...', N'...'), the operators and punctuators, comments (kinds 20002 and 20004, text with
// markers) and runs of special whitespace (688), which the comments filter keeps as comments.
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.AnsiSql.Parser
{
    /// <summary>
    /// Turns the characters of a buffer into SQL tokens for the parser. NextToken drives each step.
    /// It skips plain whitespace, records where the token starts, lets a dialect's ExtendedScan
    /// claim the token first, and otherwise falls back to NextTokenImpl, which picks a branch by
    /// the current character. The keyword table is built once per process from AddAnsiLiterals and
    /// shared by every instance that has no table of its own. The scanner keeps one character of
    /// look-ahead in ch, so each NextToken call begins with the token's first character already
    /// read.
    /// </summary>
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>Scanner options a parser sets when it creates the scanner.</summary>
        [System.Flags]
        public enum Flag
        {
            /// <summary>
            /// Each option owns one bit, so options combine with | and are tested with &amp;. None
            /// is the empty set. A new option must take the next free power of two (16), or it
            /// would overlap an existing one.
            /// </summary>
            None = 0,
            /// <summary>Comments are handed out as tokens (they always are here; dialects may test it).</summary>
            KeepComments = 1,
            /// <summary>A "*/" that closes nothing is dropped (dialect option).</summary>
            DropNestedCommentCloses = 2,
            /// <summary>The scanner reads a procedural dialect (PL/pgSQL bodies; the PostgreSQL parser sets it).</summary>
            IsPlSqlScanner = 4,
            /// <summary>Backslashes in string literals are plain characters (standard_conforming_strings; the Redshift parser sets it).</summary>
            StandardConformingStrings = 8,
        }

        /// <summary>The kind of a character that starts no token (Coco's noSym: one past the last terminal, 686).</summary>
        protected const int noSym = 687;

        /// <summary>The keyword table of ANSI SQL, shared by all scanners of this class.</summary>
        protected static ImmutableDictionary<string, int> literalKinds0;

        /// <summary>
        /// The buffer supplies the characters. Construction runs Init, so when this returns the
        /// first character is already in ch and the keyword table is in place, ready for the first
        /// NextToken call.
        /// </summary>
        public Scanner(Buffer buffer)
            : base(buffer)
        {
            // Init calls the virtual InitLiterals and the hooks, so a dialect's overrides run
            // here, before the dialect's own constructor body. An override must not rely on
            // anything that body sets.
            Init();
        }

        /// <summary>The options set by the parser.</summary>
        public Flag Flags { get; set; }

        /// <summary>Whether a token of kind <paramref name="kind"/> ends a statement (a semicolon or the end of the input).</summary>
        public Func<int, bool> FinishingFunction { get; set; } = kind => kind == Tokens._SCOLON || kind == Tokens._EOF;

        /// <summary>
        /// Puts the counters just before the first character and then reads it. NextCh adds one to
        /// col and charPos on each read, so the first character ends at col 1 and charPos 0, while
        /// line starts at 1.
        /// </summary>
        private void Init()
        {
            // pos stays -1 only until the first read, which takes it from buffer.Pos.
            pos = -1;
            line = 1;
            col = 0;
            // Starts at -1 so that the increment in NextCh gives the first character position 0.
            charPos = -1;
            // No pending line ends yet; while oldEols is above zero, NextCh hands out line feeds
            // instead of reading the buffer.
            oldEols = 0;
            // The hook runs before any character is read, so what it sets up is in place when the
            // first NextCh may already call OnNewLineCore for a leading line end.
            OnInitCore();
            // Loads the first character into ch; NextToken relies on ch always holding the next
            // character not yet part of a token.
            NextCh();
            // Runs last, after the first character is read, and is virtual, so a dialect's
            // override decides which table this instance uses.
            InitLiterals();
        }

        /// <summary>
        /// Advances ch by one character and keeps pos, line, col and charPos in step with it. While
        /// oldEols is above zero it returns a line feed without touching the buffer, the counters
        /// or the line count.
        /// </summary>
        protected override void NextCh()
        {
            if (oldEols > 0)
            {
                ch = LineFeed;
                oldEols--;
                return;
            }
            // pos is read before Read, so it is the offset of the character that lands in ch, not
            // of the one after it.
            pos = buffer.Pos;
            ch = buffer.Read();
            col++;
            charPos++;
            // An isolated '\r' is a line end; in "\r\n" the '\n' counts the line.
            if (ch == CarriageReturn && buffer.Peek() != LineFeed)
                ch = LineFeed;
            // Only a line feed counts a line, whether it came from the buffer or from a lone '\r'
            // turned into one above. col goes to 0, so the first character of the new line gets
            // col 1 when it is read.
            if (ch == LineFeed)
            {
                line++;
                col = 0;
                // Called once per counted line end, after line already holds the new line's
                // number.
                OnNewLineCore();
            }
        }

        /// <summary>
        /// Gives the instance its keyword table. The first instance anywhere builds the shared ANSI
        /// table; later instances reuse it, so the words are added once per process, not once per
        /// scanner.
        /// </summary>
        protected override void InitLiterals()
        {
            // An instance that already holds a table keeps it, and nothing below runs.
            if (literalKinds == null)
            {
                if (literalKinds0 == null)
                {
                    // The ANSI words only: each dialect scanner copies this table and adds its own words
                    // (its InitLiterals), so a dialect's SetupLiterals must not fill it.
                    var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
                    // The builder compares keys with OrdinalIgnoreCase, so "select", "Select" and
                    // "SELECT" all find the same kind.
                    AddAnsiLiterals(builder);
                    // Two threads can both find the table null and both build one. CompareExchange
                    // stores only the first; the other copy is dropped, and both threads then read
                    // the stored table, so every instance shares one table.
                    Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
                }
                // The shared table is immutable, so one scanner cannot change the words another
                // scanner sees.
                literalKinds = literalKinds0;
            }
        }

        /// <summary>
        /// Fills a builder it is given with the ANSI words. Builder.Add throws ArgumentException on
        /// a key already there, as judged by the builder's comparer. So this throws if the builder
        /// already holds one of these words, and a later Add of one of them throws too.
        /// </summary>
        protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds) => AddAnsiLiterals(literalKinds);

        /// <summary>
        /// Maps every keyword to its token kind. Add throws ArgumentException on a key already in
        /// the builder, so each word may appear here only once. With the case-insensitive builder
        /// of InitLiterals, that rule holds across case as well. The order of the calls plays no
        /// part in lookups.
        /// </summary>
        private static void AddAnsiLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
        {
        // Single letters such as A, C and M are keywords. An identifier written a, c or m, in any
        // case, therefore scans with the keyword's kind, not _IDENT.
        literalKinds.Add("A", Tokens._A);
        literalKinds.Add("ABSENT", Tokens._ABSENT);
        literalKinds.Add("ABSOLUTE", Tokens._ABSOLUTE);
        literalKinds.Add("ACCESS", Tokens._ACCESS);
        literalKinds.Add("ACTION", Tokens._ACTION);
        literalKinds.Add("ADA", Tokens._ADA);
        literalKinds.Add("ADD", Tokens._ADD);
        literalKinds.Add("ADMIN", Tokens._ADMIN);
        literalKinds.Add("AFTER", Tokens._AFTER);
        literalKinds.Add("ALLOCATE", Tokens._ALLOCATE);
        literalKinds.Add("ALTER", Tokens._ALTER);
        literalKinds.Add("ALWAYS", Tokens._ALWAYS);
        literalKinds.Add("ANALYZE", Tokens._ANALYZE);
        literalKinds.Add("ANY", Tokens._ANY_);
        literalKinds.Add("APPLY", Tokens._APPLY);
        literalKinds.Add("ARRAY", Tokens._ARRAY);
        literalKinds.Add("ARRAY_AGG", Tokens._ARRAY_AGG);
        literalKinds.Add("ARE", Tokens._ARE);
        literalKinds.Add("AS", Tokens._AS);
        literalKinds.Add("ASC", Tokens._ASC);
        literalKinds.Add("ASCII", Tokens._ASCII);
        literalKinds.Add("ASENSITIVE", Tokens._ASENSITIVE);
        literalKinds.Add("ASSERTION", Tokens._ASSERTION);
        literalKinds.Add("AT", Tokens._AT);
        literalKinds.Add("ATOMIC", Tokens._ATOMIC);
        literalKinds.Add("ATTACH", Tokens._ATTACH);
        literalKinds.Add("ATTRIBUTE", Tokens._ATTRIBUTE);
        literalKinds.Add("ATTRIBUTES", Tokens._ATTRIBUTES);
        literalKinds.Add("ASYMMETRIC", Tokens._ASYMMETRIC);
        literalKinds.Add("AUTHORIZATION", Tokens._AUTHORIZATION);
        literalKinds.Add("AVG", Tokens._AVG);
        literalKinds.Add("AVRO", Tokens._AVRO);
        literalKinds.Add("BACKUP", Tokens._BACKUP);
        literalKinds.Add("BEFORE", Tokens._BEFORE);
        literalKinds.Add("BEGIN", Tokens._BEGIN);
        literalKinds.Add("BERNOULLI", Tokens._BERNOULLI);
        literalKinds.Add("BETWEEN", Tokens._BETWEEN);
        literalKinds.Add("BIGINT", Tokens._BIGINT);
        literalKinds.Add("BINARY", Tokens._BINARY);
        literalKinds.Add("BIT", Tokens._BIT);
        literalKinds.Add("BLOB", Tokens._BLOB);
        literalKinds.Add("BOOL", Tokens._BOOL);
        literalKinds.Add("BOOLEAN", Tokens._BOOLEAN);
        literalKinds.Add("BOTH", Tokens._BOTH);
        literalKinds.Add("BREADTH", Tokens._BREADTH);
        literalKinds.Add("BREAK", Tokens._BREAK);
        literalKinds.Add("BUILD", Tokens._BUILD);
        literalKinds.Add("BUSINESS_TIME", Tokens._BUSINESS_TIME);
        literalKinds.Add("BY", Tokens._BY);
        literalKinds.Add("BYTEINT", Tokens._BYTEINT);
        literalKinds.Add("C", Tokens._C);
        literalKinds.Add("CACHE", Tokens._CACHE);
        literalKinds.Add("CALL", Tokens._CALL);
        literalKinds.Add("CALLED", Tokens._CALLED);
        literalKinds.Add("CASCADE", Tokens._CASCADE);
        literalKinds.Add("CASCADED", Tokens._CASCADED);
        literalKinds.Add("CASE", Tokens._CASE);
        literalKinds.Add("CAST", Tokens._CAST);
        literalKinds.Add("CATALOG", Tokens._CATALOG);
        literalKinds.Add("CATALOG_NAME", Tokens._CATALOG_NAME);
        literalKinds.Add("CHAIN", Tokens._CHAIN);
        literalKinds.Add("CHANGE_TRACKING", Tokens._CHANGE_TRACKING);
        literalKinds.Add("CHAR", Tokens._CHAR);
        literalKinds.Add("CHAR_LARGE_OBJECT", Tokens._CHAR_LARGE_OBJECT);
        // A keyword with underscores is one word to the scanner: "CHAR_VARYING" is a single token
        // of this kind, while "CHAR VARYING" scans as CHAR, then VARYING.
        literalKinds.Add("CHAR_VARYING", Tokens._CHAR_VARYING);
        literalKinds.Add("CHARACTER", Tokens._CHARACTER);
        literalKinds.Add("CHARACTERS", Tokens._CHARACTERS_);
        literalKinds.Add("CHARACTER_LENGTH", Tokens._CHARACTER_LENGTH);
        literalKinds.Add("CHAR_LENGTH", Tokens._CHAR_LENGTH);
        literalKinds.Add("CHARACTERISTICS", Tokens._CHARACTERISTICS);
        literalKinds.Add("CHECK", Tokens._CHECK);
        literalKinds.Add("CLASS_ORIGIN", Tokens._CLASS_ORIGIN);
        literalKinds.Add("CLOB", Tokens._CLOB);
        literalKinds.Add("CLONE", Tokens._CLONE);
        literalKinds.Add("CLOSE", Tokens._CLOSE);
        literalKinds.Add("CLUSTER", Tokens._CLUSTER);
        literalKinds.Add("COBOL", Tokens._COBOL);
        literalKinds.Add("CONDITION_IDENTIFIER", Tokens._CONDITION_IDENTIFIER);
        literalKinds.Add("COLLATE", Tokens._COLLATE);
        literalKinds.Add("COLLATION", Tokens._COLLATION);
        literalKinds.Add("COLLECT", Tokens._COLLECT);
        literalKinds.Add("COLUMN", Tokens._COLUMN);
        literalKinds.Add("COLUMNS", Tokens._COLUMNS);
        literalKinds.Add("COLUMN_NAME", Tokens._COLUMN_NAME);
        literalKinds.Add("COMMAND_FUNCTION", Tokens._COMMAND_FUNCTION);
        literalKinds.Add("COMMAND_FUNCTION_CODE", Tokens._COMMAND_FUNCTION_CODE);
        literalKinds.Add("COMMENT", Tokens._COMMENT);
        literalKinds.Add("COMMIT", Tokens._COMMIT);
        literalKinds.Add("COMMITTED", Tokens._COMMITTED);
        literalKinds.Add("COMPATIBLE", Tokens._COMPATIBLE);
        literalKinds.Add("COMPRESSION", Tokens._COMPRESSION);
        literalKinds.Add("COMPUTE", Tokens._COMPUTE);
        literalKinds.Add("CONDITIONAL", Tokens._CONDITIONAL);
        literalKinds.Add("CONDITION", Tokens._CONDITION);
        literalKinds.Add("CONDITION_NUMBER", Tokens._CONDITION_NUMBER);
        literalKinds.Add("CONNECT", Tokens._CONNECT);
        literalKinds.Add("CONNECTION", Tokens._CONNECTION);
        literalKinds.Add("CONNECTION_NAME", Tokens._CONNECTION_NAME);
        literalKinds.Add("CONSTRAINT", Tokens._CONSTRAINT);
        literalKinds.Add("CONSTRAINT_CATALOG", Tokens._CONSTRAINT_CATALOG);
        literalKinds.Add("CONSTRAINT_NAME", Tokens._CONSTRAINT_NAME);
        literalKinds.Add("CONSTRAINT_SCHEMA", Tokens._CONSTRAINT_SCHEMA);
        literalKinds.Add("CONSTRAINTS", Tokens._CONSTRAINTS);
        literalKinds.Add("CONSTRUCTOR", Tokens._CONSTRUCTOR);
        literalKinds.Add("CONTINUE", Tokens._CONTINUE);
        literalKinds.Add("CONVERT", Tokens._CONVERT);
        literalKinds.Add("CORRESPONDING", Tokens._CORRESPONDING);
        literalKinds.Add("COST", Tokens._COST);
        literalKinds.Add("COPY", Tokens._COPY_);
        literalKinds.Add("COUNT", Tokens._COUNT);
        literalKinds.Add("CREATE", Tokens._CREATE);
        literalKinds.Add("CROSS", Tokens._CROSS);
        literalKinds.Add("CSV", Tokens._CSV);
        literalKinds.Add("CUBE", Tokens._CUBE);
        literalKinds.Add("CUME_DIST", Tokens._CUME_DIST);
        literalKinds.Add("CURRENT", Tokens._CURRENT);
        literalKinds.Add("CURRENT_CATALOG", Tokens._CURRENT_CATALOG);
        literalKinds.Add("CURRENT_DATE", Tokens._CURRENT_DATE);
        literalKinds.Add("CURRENT_MEMBER", Tokens._CURRENT_MEMBER);
        literalKinds.Add("CURRENT_PATH", Tokens._CURRENT_PATH);
        literalKinds.Add("CURRENT_ROLE", Tokens._CURRENT_ROLE);
        literalKinds.Add("CURRENT_SCHEMA", Tokens._CURRENT_SCHEMA);
        literalKinds.Add("CURRENT_TIME", Tokens._CURRENT_TIME);
        literalKinds.Add("CURRENT_TIMESTAMP", Tokens._CURRENT_TIMESTAMP);
        literalKinds.Add("CURRENT_USER", Tokens._CURRENT_USER);
        literalKinds.Add("CURSOR", Tokens._CURSOR);
        literalKinds.Add("CURSOR_NAME", Tokens._CURSOR_NAME);
        literalKinds.Add("CYCLE", Tokens._CYCLE);
        literalKinds.Add("DATA", Tokens._DATA);
        literalKinds.Add("DATABASE", Tokens._DATABASE);
        literalKinds.Add("DATE", Tokens._DATE);
        literalKinds.Add("DATETIME", Tokens._DATETIME);
        literalKinds.Add("DAY", Tokens._DAY);
        literalKinds.Add("DAYS", Tokens._DAYS);
        literalKinds.Add("DEALLOCATE", Tokens._DEALLOCATE);
        literalKinds.Add("DEC", Tokens._DEC);
        literalKinds.Add("DECFLOAT", Tokens._DECFLOAT);
        literalKinds.Add("DECIMAL", Tokens._DECIMAL);
        literalKinds.Add("DECLARE", Tokens._DECLARE);
        literalKinds.Add("DEFAULT", Tokens._DEFAULT);
        literalKinds.Add("DEFAULTS", Tokens._DEFAULTS);
        literalKinds.Add("DEFERRABLE", Tokens._DEFERRABLE);
        literalKinds.Add("DEFERRED", Tokens._DEFERRED);
        literalKinds.Add("DEFINER", Tokens._DEFINER);
        literalKinds.Add("DEFINITION", Tokens._DEFINITION);
        literalKinds.Add("DEBUG", Tokens._DEBUG);
        literalKinds.Add("DELETE", Tokens._DELETE);
        literalKinds.Add("DELTA", Tokens._DELTA);
        literalKinds.Add("DENSE_RANK", Tokens._DENSE_RANK);
        literalKinds.Add("DESC", Tokens._DESC);
        literalKinds.Add("DESCRIBE", Tokens._DESCRIBE);
        literalKinds.Add("DESCRIPTOR", Tokens._DESCRIPTOR);
        literalKinds.Add("DETACH", Tokens._DETACH);
        literalKinds.Add("DETERMINISTIC", Tokens._DETERMINISTIC);
        literalKinds.Add("DEPTH", Tokens._DEPTH);
        literalKinds.Add("DIAGNOSTICS", Tokens._DIAGNOSTICS);
        literalKinds.Add("DISABLE", Tokens._DISABLE);
        literalKinds.Add("DISABLED", Tokens._DISABLED);
        literalKinds.Add("DISCONNECT", Tokens._DISCONNECT);
        literalKinds.Add("DISPATCH", Tokens._DISPATCH);
        literalKinds.Add("DISTINCT", Tokens._DISTINCT);
        literalKinds.Add("DO", Tokens._DO);
        literalKinds.Add("DOMAIN", Tokens._DOMAIN);
        literalKinds.Add("DOUBLE", Tokens._DOUBLE);
        literalKinds.Add("DYNAMIC", Tokens._DYNAMIC);
        literalKinds.Add("DYNAMIC_FUNCTION", Tokens._DYNAMIC_FUNCTION);
        literalKinds.Add("DYNAMIC_FUNCTION_CODE", Tokens._DYNAMIC_FUNCTION_CODE);
        literalKinds.Add("EACH", Tokens._EACH);
        literalKinds.Add("EXTERNAL", Tokens._EXTERNAL);
        literalKinds.Add("DROP", Tokens._DROP);
        literalKinds.Add("ELEMENT", Tokens._ELEMENT);
        literalKinds.Add("ELSE", Tokens._ELSE);
        literalKinds.Add("ELSEIF", Tokens._ELSEIF);
        literalKinds.Add("ELSIF", Tokens._ELSIF);
        literalKinds.Add("EMPTY", Tokens._EMPTY);
        literalKinds.Add("ENABLE", Tokens._ENABLE);
        literalKinds.Add("ENABLED", Tokens._ENABLED);
        literalKinds.Add("END", Tokens._END_);
        literalKinds.Add("ENFORCED", Tokens._ENFORCED);
        literalKinds.Add("ERROR", Tokens._ERROR);
        literalKinds.Add("ESCAPE", Tokens._ESCAPE);
        literalKinds.Add("EXCEPTION", Tokens._EXCEPTION);
        literalKinds.Add("EXCLUDE", Tokens._EXCLUDE);
        literalKinds.Add("EXCLUDING", Tokens._EXCLUDING);
        literalKinds.Add("EXEC", Tokens._EXEC);
        literalKinds.Add("EXECUTE", Tokens._EXECUTE);
        literalKinds.Add("EXISTS", Tokens._EXISTS);
        literalKinds.Add("EXIT", Tokens._EXIT);
        literalKinds.Add("EXPRESSION", Tokens._EXPRESSION);
        literalKinds.Add("EXTRACT", Tokens._EXTRACT);
        literalKinds.Add("EVERY", Tokens._EVERY);
        literalKinds.Add("FALSE", Tokens._FALSE);
        literalKinds.Add("FETCH", Tokens._FETCH);
        literalKinds.Add("FILE", Tokens._FILE);
        literalKinds.Add("FILTER", Tokens._FILTER);
        literalKinds.Add("FINAL", Tokens._FINAL);
        literalKinds.Add("FIRST", Tokens._FIRST);
        literalKinds.Add("FIRST_VALUE", Tokens._FIRST_VALUE);
        literalKinds.Add("FLAG", Tokens._FLAG);
        literalKinds.Add("FLOAT", Tokens._FLOAT);
        // Digits may follow the first letter of a word, so "FLOAT4" and "INT8" are read whole and
        // found here. "4FLOAT" scans as the integer 4, then the word FLOAT.
        literalKinds.Add("FLOAT4", Tokens._FLOAT4);
        literalKinds.Add("FLOAT8", Tokens._FLOAT8);
        literalKinds.Add("FOLLOWING", Tokens._FOLLOWING);
        literalKinds.Add("FOR", Tokens._FOR);
        literalKinds.Add("FORCE", Tokens._FORCE);
        literalKinds.Add("FOREIGN", Tokens._FOREIGN);
        literalKinds.Add("FORTRAN", Tokens._FORTRAN);
        literalKinds.Add("FORMAT", Tokens._FORMAT);
        literalKinds.Add("FOUND", Tokens._FOUND);
        literalKinds.Add("FROM", Tokens._FROM_);
        literalKinds.Add("FUNCTION", Tokens._FUNCTION);
        literalKinds.Add("FULL", Tokens._FULL);
        literalKinds.Add("FUSION", Tokens._FUSION);
        literalKinds.Add("GENERAL", Tokens._GENERAL);
        literalKinds.Add("GENERATED", Tokens._GENERATED);
        literalKinds.Add("GEOGRAPHY", Tokens._GEOGRAPHY);
        literalKinds.Add("GEOMETRY", Tokens._GEOMETRY);
        literalKinds.Add("GET", Tokens._GET);
        literalKinds.Add("GLOBAL", Tokens._GLOBAL);
        literalKinds.Add("GOTO", Tokens._GOTO);
        literalKinds.Add("GRANT", Tokens._GRANT);
        literalKinds.Add("GRANTED", Tokens._GRANTED);
        literalKinds.Add("GROUP", Tokens._GROUP);
        literalKinds.Add("GROUPING", Tokens._GROUPING);
        literalKinds.Add("GROUPS", Tokens._GROUPS);
        literalKinds.Add("HANDLER", Tokens._HANDLER);
        literalKinds.Add("HASH", Tokens._HASH);
        literalKinds.Add("HAVING", Tokens._HAVING);
        literalKinds.Add("HIERARCHY", Tokens._HIERARCHY);
        literalKinds.Add("HOLD", Tokens._HOLD);
        literalKinds.Add("HOUR", Tokens._HOUR);
        literalKinds.Add("HOURS", Tokens._HOURS);
        literalKinds.Add("IDENTITY", Tokens._IDENTITY);
        literalKinds.Add("IF", Tokens._IF_);
        literalKinds.Add("IGNORE", Tokens._IGNORE_);
        literalKinds.Add("IMMEDIATE", Tokens._IMMEDIATE);
        literalKinds.Add("IMMEDIATELY", Tokens._IMMEDIATELY);
        literalKinds.Add("IMMUTABLE", Tokens._IMMUTABLE);
        literalKinds.Add("IN", Tokens._IN);
        literalKinds.Add("INCLUDE", Tokens._INCLUDE);
        literalKinds.Add("INCLUDING", Tokens._INCLUDING);
        literalKinds.Add("INCREMENT", Tokens._INCREMENT);
        literalKinds.Add("INDEX", Tokens._INDEX);
        literalKinds.Add("INLINE", Tokens._INLINE);
        literalKinds.Add("INOUT", Tokens._INOUT);
        literalKinds.Add("INDICATOR", Tokens._INDICATOR);
        literalKinds.Add("INITIALLY", Tokens._INITIALLY);
        literalKinds.Add("INNER", Tokens._INNER);
        literalKinds.Add("INPUT", Tokens._INPUT);
        literalKinds.Add("INSENSITIVE", Tokens._INSENSITIVE);
        literalKinds.Add("INSERT", Tokens._INSERT);
        literalKinds.Add("INSTANCE", Tokens._INSTANCE);
        literalKinds.Add("INSTANTIABLE", Tokens._INSTANTIABLE);
        literalKinds.Add("INSTEAD", Tokens._INSTEAD);
        literalKinds.Add("INT", Tokens._INT);
        literalKinds.Add("INTEGER", Tokens._INTEGER);
        literalKinds.Add("INTERSECTION", Tokens._INTERSECTION);
        literalKinds.Add("INTERVAL", Tokens._INTERVAL);
        literalKinds.Add("INTO", Tokens._INTO);
        literalKinds.Add("INT8", Tokens._INT8);
        literalKinds.Add("INVOKER", Tokens._INVOKER);
        literalKinds.Add("IS", Tokens._IS);
        literalKinds.Add("ISOLATION", Tokens._ISOLATION);
        literalKinds.Add("ITERATE", Tokens._ITERATE);
        literalKinds.Add("JOIN", Tokens._JOIN);
        literalKinds.Add("JSON", Tokens._JSON);
        literalKinds.Add("JSON_TABLE", Tokens._JSON_TABLE);
        literalKinds.Add("KEEP", Tokens._KEEP);
        literalKinds.Add("KEY", Tokens._KEY);
        literalKinds.Add("KEYS", Tokens._KEYS);
        literalKinds.Add("LAG", Tokens._LAG);
        literalKinds.Add("LATERAL", Tokens._LATERAL);
        literalKinds.Add("LATEST", Tokens._LATEST);
        literalKinds.Add("LANGUAGE", Tokens._LANGUAGE);
        literalKinds.Add("LARGE", Tokens._LARGE);
        literalKinds.Add("LAST", Tokens._LAST);
        literalKinds.Add("LAST_VALUE", Tokens._LAST_VALUE);
        literalKinds.Add("LEAD", Tokens._LEAD);
        literalKinds.Add("LEADING", Tokens._LEADING);
        literalKinds.Add("LEAVE", Tokens._LEAVE);
        literalKinds.Add("LEFT", Tokens._LEFT);
        literalKinds.Add("LENGTH", Tokens._LENGTH);
        literalKinds.Add("LEVEL", Tokens._LEVEL);
        literalKinds.Add("LIMIT", Tokens._LIMIT);
        literalKinds.Add("LISTAGG", Tokens._LISTAGG);
        literalKinds.Add("LOCAL", Tokens._LOCAL);
        literalKinds.Add("LOCALTIME", Tokens._LOCALTIME);
        literalKinds.Add("LOCALTIMESTAMP", Tokens._LOCALTIMESTAMP);
        literalKinds.Add("LOCATION", Tokens._LOCATION);
        literalKinds.Add("LOCATOR", Tokens._LOCATOR);
        literalKinds.Add("LOG", Tokens._LOG);
        literalKinds.Add("LOGON", Tokens._LOGON);
        literalKinds.Add("LONG", Tokens._LONG);
        literalKinds.Add("LOOP", Tokens._LOOP);
        literalKinds.Add("LOWER", Tokens._LOWER);
        literalKinds.Add("M", Tokens._M);
        literalKinds.Add("MANIFEST", Tokens._MANIFEST);
        literalKinds.Add("MASTER", Tokens._MASTER);
        literalKinds.Add("MAP", Tokens._MAP);
        literalKinds.Add("MATCH", Tokens._MATCH);
        literalKinds.Add("MATCHED", Tokens._MATCHED);
        literalKinds.Add("MATERIALIZED", Tokens._MATERIALIZED);
        literalKinds.Add("MAX", Tokens._MAX);
        literalKinds.Add("MAXVALUE", Tokens._MAXVALUE);
        literalKinds.Add("MEMBER", Tokens._MEMBER);
        literalKinds.Add("MERGE", Tokens._MERGE);
        literalKinds.Add("MESSAGE_LENGTH", Tokens._MESSAGE_LENGTH);
        literalKinds.Add("MESSAGE_OCTET_LENGTH", Tokens._MESSAGE_OCTET_LENGTH);
        literalKinds.Add("MESSAGE_TEXT", Tokens._MESSAGE_TEXT);
        literalKinds.Add("METHOD", Tokens._METHOD);
        literalKinds.Add("MICROSECOND", Tokens._MICROSECOND);
        literalKinds.Add("MICROSECONDS", Tokens._MICROSECONDS);
        literalKinds.Add("MILLISECOND", Tokens._MILLISECOND);
        literalKinds.Add("MILLISECONDS", Tokens._MILLISECONDS);
        literalKinds.Add("MIN", Tokens._MIN);
        literalKinds.Add("MINUSSET", Tokens._MINUSSET);
        literalKinds.Add("MINUTE", Tokens._MINUTE);
        literalKinds.Add("MINUTES", Tokens._MINUTES);
        literalKinds.Add("MINVALUE", Tokens._MINVALUE);
        literalKinds.Add("MOD", Tokens._MOD);
        literalKinds.Add("MODIFIES", Tokens._MODIFIES);
        literalKinds.Add("MODIFY", Tokens._MODIFY);
        literalKinds.Add("MODULE", Tokens._MODULE);
        literalKinds.Add("MONTH", Tokens._MONTH);
        literalKinds.Add("MONTHS", Tokens._MONTHS);
        literalKinds.Add("MOVE", Tokens._MOVE);
        literalKinds.Add("MULTISET", Tokens._MULTISET);
        literalKinds.Add("MUMPS", Tokens._MUMPS);
        literalKinds.Add("NAME", Tokens._NAME);
        literalKinds.Add("NAMES", Tokens._NAMES);
        literalKinds.Add("NATIONAL", Tokens._NATIONAL);
        literalKinds.Add("NATURAL", Tokens._NATURAL);
        literalKinds.Add("NCHAR", Tokens._NCHAR);
        literalKinds.Add("NCLOB", Tokens._NCLOB);
        literalKinds.Add("NESTED", Tokens._NESTED_);
        literalKinds.Add("NEVER", Tokens._NEVER);
        literalKinds.Add("NEW", Tokens._NEW);
        literalKinds.Add("NEXT", Tokens._NEXT);
        literalKinds.Add("NFC", Tokens._NFC);
        literalKinds.Add("NFD", Tokens._NFD);
        literalKinds.Add("NFKC", Tokens._NFKC);
        literalKinds.Add("NFKD", Tokens._NFKD);
        literalKinds.Add("NO", Tokens._NO);
        literalKinds.Add("NOCACHE", Tokens._NOCACHE);
        literalKinds.Add("NOCYCLE", Tokens._NOCYCLE);
        literalKinds.Add("NOMAXVALUE", Tokens._NOMAXVALUE);
        literalKinds.Add("NOMINVALUE", Tokens._NOMINVALUE);
        literalKinds.Add("NONE", Tokens._NONE);
        literalKinds.Add("NORELY", Tokens._NORELY);
        literalKinds.Add("NOORDER", Tokens._NOORDER);
        literalKinds.Add("NORMALIZE", Tokens._NORMALIZE);
        literalKinds.Add("NORMALIZED", Tokens._NORMALIZED);
        literalKinds.Add("NULL", Tokens._NULL);
        literalKinds.Add("NULLS", Tokens._NULLS);
        literalKinds.Add("NULLIF", Tokens._NULLIF);
        literalKinds.Add("NUMERIC", Tokens._NUMERIC);
        literalKinds.Add("NUMBER", Tokens._NUMBER);
        literalKinds.Add("NVARCHAR", Tokens._NVARCHAR);
        literalKinds.Add("OCTETS", Tokens._OCTETS);
        literalKinds.Add("OCTET_LENGTH", Tokens._OCTET_LENGTH);
        literalKinds.Add("OBJECT", Tokens._OBJECT);
        literalKinds.Add("OF", Tokens._OF);
        literalKinds.Add("OFF", Tokens._OFF);
        literalKinds.Add("OFFSET", Tokens._OFFSET);
        literalKinds.Add("OLD", Tokens._OLD);
        literalKinds.Add("OMIT", Tokens._OMIT);
        literalKinds.Add("ON", Tokens._ON);
        literalKinds.Add("ONLY", Tokens._ONLY);
        literalKinds.Add("OPEN", Tokens._OPEN);
        literalKinds.Add("OPTION", Tokens._OPTION);
        literalKinds.Add("ORC", Tokens._ORC);
        literalKinds.Add("ORDER", Tokens._ORDER);
        literalKinds.Add("ORDINALITY", Tokens._ORDINALITY);
        literalKinds.Add("OTHERS", Tokens._OTHERS);
        literalKinds.Add("OUTER", Tokens._OUTER);
        literalKinds.Add("OUT", Tokens._OUT);
        literalKinds.Add("OUTPUT", Tokens._OUTPUT);
        literalKinds.Add("OVER", Tokens._OVER);
        literalKinds.Add("OVERFLOW", Tokens._OVERFLOW);
        literalKinds.Add("OVERLAPS", Tokens._OVERLAPS);
        literalKinds.Add("OVERLAY", Tokens._OVERLAY);
        literalKinds.Add("OVERRIDING", Tokens._OVERRIDING);
        literalKinds.Add("OWNER", Tokens._OWNER);
        literalKinds.Add("OVERWRITE", Tokens._OVERWRITE);
        literalKinds.Add("PAD", Tokens._PAD);
        literalKinds.Add("PARALLEL", Tokens._PARALLEL);
        literalKinds.Add("PARAMETER", Tokens._PARAMETER);
        literalKinds.Add("PARAMETERS", Tokens._PARAMETERS);
        literalKinds.Add("PARAMETER_MODE", Tokens._PARAMETER_MODE);
        literalKinds.Add("PARAMETER_NAME", Tokens._PARAMETER_NAME);
        literalKinds.Add("PARAMETER_ORDINAL_POSITION", Tokens._PARAMETER_ORDINAL_POSITION);
        literalKinds.Add("PARQUET", Tokens._PARQUET);
        literalKinds.Add("PARTIAL", Tokens._PARTIAL);
        literalKinds.Add("PARTITION", Tokens._PARTITION);
        literalKinds.Add("PARTITIONS", Tokens._PARTITIONS);
        literalKinds.Add("PATH", Tokens._PATH);
        literalKinds.Add("PASCAL", Tokens._PASCAL);
        literalKinds.Add("PASSING", Tokens._PASSING);
        literalKinds.Add("POLICY", Tokens._POLICY);
        literalKinds.Add("POSITION", Tokens._POSITION);
        literalKinds.Add("PERCENT", Tokens._PERCENT);
        literalKinds.Add("PERC_RANK", Tokens._PERC_RANK);
        literalKinds.Add("PERCENT_RANK", Tokens._PERCENT_RANK);
        literalKinds.Add("PERCENTILE_CONT", Tokens._PERCENTILE_CONT);
        literalKinds.Add("PERCENTILE_DISC", Tokens._PERCENTILE_DISC);
        literalKinds.Add("PRECISION", Tokens._PRECISION);
        literalKinds.Add("PERIOD", Tokens._PERIOD);
        literalKinds.Add("PIVOT", Tokens._PIVOT);
        literalKinds.Add("PLACING", Tokens._PLACING);
        literalKinds.Add("PLI", Tokens._PLI);
        literalKinds.Add("PRECEDING", Tokens._PRECEDING);
        literalKinds.Add("PREPARE", Tokens._PREPARE);
        literalKinds.Add("PRESERVE", Tokens._PRESERVE);
        literalKinds.Add("PRIMARY", Tokens._PRIMARY);
        literalKinds.Add("PRIOR", Tokens._PRIOR);
        literalKinds.Add("PRIVILEGES", Tokens._PRIVILEGES);
        literalKinds.Add("PROCEDURE", Tokens._PROCEDURE);
        literalKinds.Add("PROFILE", Tokens._PROFILE);
        literalKinds.Add("PUBLIC", Tokens._PUBLIC);
        literalKinds.Add("PURGE", Tokens._PURGE);
        literalKinds.Add("QUALIFY", Tokens._QUALIFY);
        literalKinds.Add("QUARTER", Tokens._QUARTER);
        literalKinds.Add("QUERY", Tokens._QUERY);
        literalKinds.Add("QUEUE", Tokens._QUEUE);
        literalKinds.Add("QUOTES", Tokens._QUOTES);
        literalKinds.Add("RAISE", Tokens._RAISE);
        literalKinds.Add("RANK", Tokens._RANK);
        literalKinds.Add("RANGE", Tokens._RANGE);
        literalKinds.Add("READ", Tokens._READ);
        literalKinds.Add("READS", Tokens._READS);
        literalKinds.Add("REAL", Tokens._REAL);
        literalKinds.Add("RECURSIVE", Tokens._RECURSIVE);
        literalKinds.Add("REF", Tokens._REF);
        literalKinds.Add("REFERENCE", Tokens._REFERENCE);
        literalKinds.Add("REFERENCES", Tokens._REFERENCES);
        literalKinds.Add("REFERENCING", Tokens._REFERENCING);
        literalKinds.Add("REFRESH", Tokens._REFRESH);
        literalKinds.Add("RELATIVE", Tokens._RELATIVE);
        literalKinds.Add("RELY", Tokens._RELY);
        literalKinds.Add("RENAME", Tokens._RENAME);
        literalKinds.Add("REPEAT", Tokens._REPEAT);
        literalKinds.Add("REPEATABLE", Tokens._REPEATABLE);
        literalKinds.Add("REPLACE", Tokens._REPLACE);
        literalKinds.Add("RESIGNAL", Tokens._RESIGNAL);
        literalKinds.Add("RESOURCE", Tokens._RESOURCE);
        literalKinds.Add("RESPECT", Tokens._RESPECT);
        literalKinds.Add("RESTART", Tokens._RESTART);
        literalKinds.Add("RESTRICT", Tokens._RESTRICT);
        literalKinds.Add("RESULT", Tokens._RESULT);
        literalKinds.Add("RETRIEVE", Tokens._RETRIEVE);
        literalKinds.Add("RETURN", Tokens._RETURN);
        literalKinds.Add("RETURNED_SQLSTATE", Tokens._RETURNED_SQLSTATE);
        literalKinds.Add("RETURNING", Tokens._RETURNING);
        literalKinds.Add("RETURNS", Tokens._RETURNS);
        literalKinds.Add("REVERSE", Tokens._REVERSE);
        literalKinds.Add("REVOKE", Tokens._REVOKE);
        literalKinds.Add("RIGHT", Tokens._RIGHT);
        literalKinds.Add("RLIKE", Tokens._RLIKE);
        literalKinds.Add("ROLE", Tokens._ROLE);
        literalKinds.Add("ROLLBACK", Tokens._ROLLBACK);
        literalKinds.Add("ROLLUP", Tokens._ROLLUP);
        literalKinds.Add("ROUTINE", Tokens._ROUTINE);
        literalKinds.Add("ROUTINE_CATALOG", Tokens._ROUTINE_CATALOG);
        literalKinds.Add("ROUTINE_NAME", Tokens._ROUTINE_NAME);
        literalKinds.Add("ROUTINE_SCHEMA", Tokens._ROUTINE_SCHEMA);
        literalKinds.Add("ROW_NUMBER", Tokens._ROW_NUMBER);
        literalKinds.Add("ROW", Tokens._ROW);
        literalKinds.Add("ROW_COUNT", Tokens._ROW_COUNT);
        literalKinds.Add("ROWS", Tokens._ROWS);
        literalKinds.Add("SAVEPOINT", Tokens._SAVEPOINT);
        literalKinds.Add("SCALAR", Tokens._SCALAR);
        literalKinds.Add("SCALE", Tokens._SCALE);
        literalKinds.Add("SCHEMA", Tokens._SCHEMA);
        literalKinds.Add("SCHEMA_NAME", Tokens._SCHEMA_NAME);
        literalKinds.Add("SCOPE", Tokens._SCOPE);
        literalKinds.Add("SCROLL", Tokens._SCROLL);
        literalKinds.Add("SEARCH", Tokens._SEARCH);
        literalKinds.Add("SECOND", Tokens._SECOND);
        literalKinds.Add("SECONDS", Tokens._SECONDS);
        literalKinds.Add("SECTION", Tokens._SECTION);
        literalKinds.Add("SECURITY", Tokens._SECURITY);
        literalKinds.Add("SELECT", Tokens._SELECT);
        literalKinds.Add("SENSITIVE", Tokens._SENSITIVE);
        literalKinds.Add("SEQUENCE", Tokens._SEQUENCE);
        literalKinds.Add("SERIALIZABLE", Tokens._SERIALIZABLE);
        literalKinds.Add("SERVER", Tokens._SERVER);
        literalKinds.Add("SERVER_NAME", Tokens._SERVER_NAME);
        literalKinds.Add("SESSION", Tokens._SESSION);
        literalKinds.Add("SESSION_USER", Tokens._SESSION_USER);
        literalKinds.Add("SET", Tokens._SET);
        literalKinds.Add("SETS", Tokens._SETS);
        literalKinds.Add("SHOW", Tokens._SHOW);
        literalKinds.Add("SIGNAL", Tokens._SIGNAL);
        literalKinds.Add("SIMPLE", Tokens._SIMPLE);
        literalKinds.Add("SIZE", Tokens._SIZE);
        literalKinds.Add("SKIP", Tokens._SKIP);
        literalKinds.Add("SMALLINT", Tokens._SMALLINT);
        literalKinds.Add("SOME", Tokens._SOME);
        literalKinds.Add("SOURCE", Tokens._SOURCE);
        literalKinds.Add("SPACE", Tokens._SPACE);
        literalKinds.Add("SPECIFIC", Tokens._SPECIFIC);
        literalKinds.Add("SPECIFICATION", Tokens._SPECIFICATION);
        literalKinds.Add("SPECIFIC_NAME", Tokens._SPECIFIC_NAME);
        literalKinds.Add("SQL", Tokens._SQL);
        literalKinds.Add("SQLCODE", Tokens._SQLCODE);
        literalKinds.Add("SQLEXCEPTION", Tokens._SQLEXCEPTION);
        literalKinds.Add("SQLSTATE", Tokens._SQLSTATE);
        literalKinds.Add("SQLWARNING", Tokens._SQLWARNING);
        literalKinds.Add("START", Tokens._START);
        literalKinds.Add("STATEMENT", Tokens._STATEMENT);
        literalKinds.Add("STATIC", Tokens._STATIC);
        literalKinds.Add("STATISTICS", Tokens._STATISTICS);
        literalKinds.Add("STRICT", Tokens._STRICT);
        literalKinds.Add("STRING", Tokens._STRING);
        literalKinds.Add("STRUCT", Tokens._STRUCT);
        literalKinds.Add("STYLE", Tokens._STYLE);
        literalKinds.Add("SUBMULTISET", Tokens._SUBMULTISET);
        literalKinds.Add("SUBSTRING", Tokens._SUBSTRING);
        literalKinds.Add("SUM", Tokens._SUM);
        literalKinds.Add("STDDEV_POP", Tokens._STDDEV_POP);
        literalKinds.Add("STDDEV_SAMP", Tokens._STDDEV_SAMP);
        literalKinds.Add("SUBCLASS_ORIGIN", Tokens._SUBCLASS_ORIGIN);
        literalKinds.Add("SYMMETRIC", Tokens._SYMMETRIC);
        literalKinds.Add("SYNONYM", Tokens._SYNONYM);
        literalKinds.Add("SYSTEM", Tokens._SYSTEM);
        literalKinds.Add("SYSTEM_TIME", Tokens._SYSTEM_TIME);
        literalKinds.Add("SYSTEM_USER", Tokens._SYSTEM_USER);
        literalKinds.Add("TABLE", Tokens._TABLE);
        literalKinds.Add("TABLES", Tokens._TABLES);
        literalKinds.Add("TABLESAMPLE", Tokens._TABLESAMPLE);
        literalKinds.Add("TABLESPACE", Tokens._TABLESPACE);
        literalKinds.Add("TABLE_NAME", Tokens._TABLE_NAME);
        literalKinds.Add("TARGET", Tokens._TARGET);
        literalKinds.Add("TEMP", Tokens._TEMP);
        literalKinds.Add("TEMPLATE", Tokens._TEMPLATE);
        literalKinds.Add("TEMPORARY", Tokens._TEMPORARY);
        literalKinds.Add("TEXT", Tokens._TEXT);
        literalKinds.Add("THEN", Tokens._THEN);
        literalKinds.Add("TIES", Tokens._TIES);
        literalKinds.Add("TIME", Tokens._TIME);
        literalKinds.Add("TIMESTAMP", Tokens._TIMESTAMP);
        literalKinds.Add("TIMESTAMP_LTZ", Tokens._TIMESTAMP_LTZ);
        literalKinds.Add("TIMESTAMP_NTZ", Tokens._TIMESTAMP_NTZ);
        literalKinds.Add("TIMESTAMPTZ", Tokens._TIMESTAMPTZ);
        literalKinds.Add("TIMETZ", Tokens._TIMETZ);
        literalKinds.Add("TIMEZONE_HOUR", Tokens._TIMEZONE_HOUR);
        literalKinds.Add("TIMEZONE_MINUTE", Tokens._TIMEZONE_MINUTE);
        literalKinds.Add("TINYINT", Tokens._TINYINT);
        literalKinds.Add("TO", Tokens._TO_);
        literalKinds.Add("TRAILING", Tokens._TRAILING);
        literalKinds.Add("TRANSACTION", Tokens._TRANSACTION);
        literalKinds.Add("TRANSACTION_ACTIVE", Tokens._TRANSACTION_ACTIVE);
        literalKinds.Add("TRANSACTIONS_COMMITTED", Tokens._TRANSACTIONS_COMMITTED);
        literalKinds.Add("TRANSACTIONS_ROLLED_BACK", Tokens._TRANSACTIONS_ROLLED_BACK);
        literalKinds.Add("TRANSFORM", Tokens._TRANSFORM);
        literalKinds.Add("TRANSLATE", Tokens._TRANSLATE);
        literalKinds.Add("TRAN", Tokens._TRAN);
        literalKinds.Add("TRANSLATION", Tokens._TRANSLATION);
        literalKinds.Add("TREAT", Tokens._TREAT);
        literalKinds.Add("TRIGGER", Tokens._TRIGGER);
        literalKinds.Add("TRIGGER_CATALOG", Tokens._TRIGGER_CATALOG);
        literalKinds.Add("TRIGGER_NAME", Tokens._TRIGGER_NAME);
        literalKinds.Add("TRIGGER_SCHEMA", Tokens._TRIGGER_SCHEMA);
        literalKinds.Add("TRIM", Tokens._TRIM);
        literalKinds.Add("TRUE", Tokens._TRUE);
        literalKinds.Add("TRUNCATE", Tokens._TRUNCATE);
        literalKinds.Add("TRUSTED", Tokens._TRUSTED);
        literalKinds.Add("TYPE", Tokens._TYPE);
        literalKinds.Add("UESCAPE", Tokens._UESCAPE);
        literalKinds.Add("UNBOUNDED", Tokens._UNBOUNDED);
        literalKinds.Add("UNCOMMITTED", Tokens._UNCOMMITTED);
        literalKinds.Add("UNCONDITIONAL", Tokens._UNCONDITIONAL);
        literalKinds.Add("UNDER", Tokens._UNDER);
        literalKinds.Add("UNDO", Tokens._UNDO);
        literalKinds.Add("UNIQUE", Tokens._UNIQUE);
        literalKinds.Add("UNKNOWN", Tokens._UNKNOWN);
        literalKinds.Add("UNNEST", Tokens._UNNEST);
        literalKinds.Add("UNTIL", Tokens._UNTIL);
        literalKinds.Add("UNPIVOT", Tokens._UNPIVOT);
        literalKinds.Add("UNSIGNED", Tokens._UNSIGNED);
        literalKinds.Add("UPDATE", Tokens._UPDATE);
        literalKinds.Add("USAGE", Tokens._USAGE);
        literalKinds.Add("USE", Tokens._USE);
        literalKinds.Add("USER", Tokens._USER);
        literalKinds.Add("USING", Tokens._USING);
        literalKinds.Add("VALUE", Tokens._VALUE);
        literalKinds.Add("VALUES", Tokens._VALUES);
        literalKinds.Add("VARIANT", Tokens._VARIANT);
        literalKinds.Add("VARCHAR", Tokens._VARCHAR);
        literalKinds.Add("VARBINARY", Tokens._VARBINARY);
        literalKinds.Add("VARBYTE", Tokens._VARBYTE);
        literalKinds.Add("VAR_SAMP", Tokens._VAR_SAMP);
        literalKinds.Add("VAR_POP", Tokens._VAR_POP);
        literalKinds.Add("VERSION", Tokens._VERSION);
        literalKinds.Add("VERSIONING", Tokens._VERSIONING);
        literalKinds.Add("VARYING", Tokens._VARYING);
        literalKinds.Add("VIEW", Tokens._VIEW);
        literalKinds.Add("VOLATILE", Tokens._VOLATILE);
        literalKinds.Add("WEEK", Tokens._WEEK);
        literalKinds.Add("WEEKS", Tokens._WEEKS);
        literalKinds.Add("WHEN", Tokens._WHEN);
        literalKinds.Add("WHERE", Tokens._WHERE);
        literalKinds.Add("WHILE", Tokens._WHILE);
        literalKinds.Add("WINDOW", Tokens._WINDOW);
        literalKinds.Add("WITH", Tokens._WITH);
        literalKinds.Add("WITHIN", Tokens._WITHIN);
        literalKinds.Add("WITHOUT", Tokens._WITHOUT);
        literalKinds.Add("WORK", Tokens._WORK);
        literalKinds.Add("WRAPPER", Tokens._WRAPPER);
        literalKinds.Add("WRITE", Tokens._WRITE);
        literalKinds.Add("XML", Tokens._XML);
        literalKinds.Add("XMLNAMESPACES", Tokens._XMLNAMESPACES);
        literalKinds.Add("XMLQUERY", Tokens._XMLQUERY);
        literalKinds.Add("XMLTABLE", Tokens._XMLTABLE);
        literalKinds.Add("YEAR", Tokens._YEAR);
        literalKinds.Add("YEARS", Tokens._YEARS);
        literalKinds.Add("ZONE", Tokens._ZONE);
        // The words from here to the end follow the alphabetical run of keywords. A new keyword
        // must not repeat any of them, or Add throws.
        literalKinds.Add("ALL", Tokens._ALL);
        literalKinds.Add("AND", Tokens._AND);
        literalKinds.Add("CONTAINS", Tokens._CONTAINS);
        literalKinds.Add("CONTENT", Tokens._CONTENT);
        literalKinds.Add("EXCEPT", Tokens._EXCEPT);
        literalKinds.Add("ILIKE", Tokens._ILIKE);
        literalKinds.Add("INTERSECT", Tokens._INTERSECT);
        literalKinds.Add("LIKE", Tokens._LIKE);
        literalKinds.Add("LIKE_REGEX", Tokens._LIKE_REGEX);
        literalKinds.Add("MORE", Tokens._MORE);
        literalKinds.Add("NOT", Tokens._NOT);
        literalKinds.Add("OR", Tokens._OR);
        literalKinds.Add("PRECEDES", Tokens._PRECEDES);
        literalKinds.Add("SIMILAR", Tokens._SIMILAR);
        literalKinds.Add("SUCCEEDS", Tokens._SUCCEEDS);
        literalKinds.Add("UNION", Tokens._UNION);
        }

        /// <summary>
        /// Scans one token and records its extent. Plain whitespace is skipped first, then the
        /// start position is stored. A dialect's ExtendedScan gets the first chance to claim the
        /// token; if it leaves the kind at -1, NextTokenImpl scans it. On both paths the end
        /// position is set and ExtendedOnNextToken runs last.
        /// </summary>
        protected override Token NextToken()
        {
            // Only these four characters are skipped; any other whitespace reaches NextTokenImpl
            // and becomes a token. The '\r' case covers the '\r' of "\r\n", which NextCh leaves as
            // it is.
            while (ch == ' ' || ch == '\t' || ch == LineFeed || ch == CarriageReturn)
            {
                // The hook sees each skipped character before NextCh moves past it.
                OnCharReadCore();
                NextCh();
            }
            // recEnd is the offset of the token's first character, and it is handed to
            // NextTokenImpl.
            int recEnd = pos;
            // The start positions are taken before any scanning, while ch is still the token's
            // first character.
            t = NewToken();
            t.pos = pos;
            t.col = col;
            t.line = line;
            t.charPos = charPos;
            // Runs once the start position is known, before any character of the token is taken.
            OnNewTokenCore();
            // tlen counts the characters collected in tval for this token, and zero empties it. A
            // kind of -1 marks the token as unclaimed, which is how the test below tells whether
            // ExtendedScan took it.
            tlen = 0;
            t.kind = -1;
            // ExtendedScan may raise tstart to leave leading characters out of the value. With
            // five characters taken and tstart 2, the value is the last three.
            int tstart = 0;
            ExtendedScan(ref tstart);
            if (t.kind >= 0)
            {
                // A tstart at or past tlen gives an empty value instead of a negative length,
                // which new string would reject.
                t.val = tlen - tstart <= 0 ? string.Empty : new string(tval, tstart, tlen - tstart);
                OnNextTokenCore();
            }
            else
            {
                // NextTokenImpl fills and returns the token. The result is stored back, so an
                // override that returns a different token object is the one handed out.
                t = NextTokenImpl(recEnd);
            }
            // pos, line and col now describe ch, the first character after the token, so these
            // ends are exclusive. For "ab;", the token ab starts at pos 0 and col 1 and ends with
            // pos2 2 and col2 3, which is where the ';' is.
            t.pos2 = pos;
            t.line2 = line;
            t.col2 = col;
            // Runs after the end position is set, so a dialect sees the finished token.
            ExtendedOnNextToken();
            return t;
        }

        /// <summary>Scans an ANSI SQL token from the current character (the end-of-input token at the end).</summary>
        protected override Token NextTokenImpl(int recEnd)
        {
            // The branches are tried in order, and the order matters: the N' and U&" tests come
            // before the identifier test, or N and U would be read as identifiers. Every branch
            // except end of input takes at least one character, so each call moves the scanner
            // forward.
            if (ch == Buffer.EOF)
            {
                // No character is taken, so the end-of-input token has an empty value.
                t.kind = Tokens._EOF;
            }
            else if (IsSpecialWhitespace(ch))
            {
                // A run of such characters becomes one token: three in a row give one token of
                // length three.
                while (IsSpecialWhitespace(ch))
                    AddCh();
                t.kind = Tokens._SPECIALWHITESPACECOMMENT;
            }
            else if ((ch == 'N' || ch == 'n') && buffer.Peek() == '\'')
            {
                // The N goes into the value along with the quotes, so N'ab' has the value "N'ab'".
                // A doubled quote inside stays doubled.
                AddCh();
                ScanQuoted('\'');
                t.kind = Tokens._NSTRING;
            }
            else if ((ch == 'U' || ch == 'u') && buffer.Peek() == '&' && PeekAt(1) == '"')
            {
                // The U and the & are taken, then ScanQuoted starts at the '"'. The value is the
                // whole U&"..." text, and anything after the closing quote is left for later
                // tokens.
                AddCh();
                AddCh();
                ScanQuoted('"');
                t.kind = Tokens._UESCAPEIDENTIFIER;
            }
            else if (IsIdentStart(ch))
            {
                // Letters, digits, '_', '$' and '#' continue an identifier, so "a1$#b" is one
                // token. The test above has already checked that the first character may start
                // one.
                while (IsIdentPart(ch))
                    AddCh();
                t.kind = Tokens._IDENT;
                // The value is set before the lookup, and the lookup ignores case. So "select"
                // gets the kind of SELECT but keeps its own spelling as the value.
                t.val = new string(tval, 0, tlen);
                if (literalKinds.TryGetValue(t.val, out int keyword))
                    t.kind = keyword;
                // Returns here rather than at the shared tail, because the value is already set
                // and the tail would build the same string a second time.
                OnNextTokenCore();
                return t;
            }
            else if (IsDigit(ch) || (ch == '.' && IsDigit(buffer.Peek())))
            {
                // A leading '.' counts only when a digit follows, so ".5" is a number, while "."
                // and ".." go to ScanSymbol.
                ScanNumber();
            }
            else
            {
                // Everything else ends up here: strings, quoted identifiers, comments, operators
                // and single characters with no token of their own.
                ScanSymbol();
            }
            // For every branch above, the value is the whole text taken, including quotes,
            // prefixes and comment markers.
            t.val = tlen == 0 ? string.Empty : new string(tval, 0, tlen);
            OnNextTokenCore();
            return t;
        }

        /// <summary>
        /// Reads digits, an optional fraction and an optional exponent; either of the last two
        /// makes the token a real. "12" is an integer, while "1.5", "1." and "2e10" are reals.
        /// </summary>
        private void ScanNumber()
        {
            bool real = false;
            while (IsDigit(ch))
                AddCh();
            // A '.' followed by another '.' is left alone, so "1..2" scans as 1, "..", 2 rather
            // than starting with the real "1.".
            if (ch == '.' && buffer.Peek() != '.')
            {
                real = true;
                AddCh();
                while (IsDigit(ch))
                    AddCh();
            }
            // The exponent is taken only when a digit follows the e, either directly or after one
            // sign. "1e5" and "1e-5" are reals, but in "1e" or "1ex" the number ends at 1 and the
            // e starts an identifier. PeekAt(1) looks past the sign.
            if ((ch == 'e' || ch == 'E') && (IsDigit(buffer.Peek()) || ((buffer.Peek() == '+' || buffer.Peek() == '-') && IsDigit(PeekAt(1)))))
            {
                real = true;
                AddCh();
                if (ch == '+' || ch == '-')
                    AddCh();
                while (IsDigit(ch))
                    AddCh();
            }
            // real is set by the fraction or the exponent; without either, the token is an
            // integer, however many digits it has.
            t.kind = real ? Tokens._REALCON : Tokens._INTCON;
        }

        /// <summary>Takes a text between <paramref name="quote"/>s (a doubled quote stands for one); the current character is the opening quote.</summary>
        private void ScanQuoted(char quote)
        {
            // Takes the opening quote. A quote inside the text closes it unless another quote
            // follows right away. For 'it''s', the loop takes both quotes of the pair and runs on
            // to the last one. The pair stays doubled in the value, since nothing is unescaped.
            AddCh();
            // A text with no closing quote runs to the end of input, and the token holds all of
            // it.
            while (ch != Buffer.EOF)
            {
                if (ch == quote)
                {
                    AddCh();
                    // The quote just taken closes the text unless the next character repeats it.
                    if (ch != quote)
                        return;
                }
                // Takes an ordinary character, or the second quote of a doubled pair.
                AddCh();
            }
        }

        private void ScanSymbol()
        {
            // next is the character after ch, peeked from the buffer. Only two-character operators
            // use it, so no operator is longer than two characters: "<<=" scans as "<<" then "=".
            int c = ch;
            int next = buffer.Peek();
            switch (c)
            {
                case '\'':
                    ScanQuoted('\'');
                    // A string keeps its quotes in the value, and a doubled quote inside stays
                    // doubled.
                    t.kind = Tokens._STRINGCON;
                    return;
                case '"':
                {
                    // The check comes after the scan: a line end inside the quotes raises line. So
                    // "a" on one line gives a quoted identifier, while quoted text spread over two
                    // lines gives the multiline kind.
                    int startLine = line;
                    ScanQuoted('"');
                    t.kind = line == startLine ? Tokens._QUOTEDIDENTIFIER : Tokens._QUOTEDMULTILINEIDENTIFIER;
                    return;
                }
                case '`':
                    ScanQuoted('`');
                    t.kind = Tokens._BTICKIDENT;
                    return;
                case '-':
                    // A "--" comment runs up to the line feed and leaves it for NextToken to skip.
                    // A lone '\r' ends the comment too, since NextCh turned it into a line feed,
                    // but with "\r\n" the '\r' is kept at the end of the comment's value.
                    if (next == '-')
                    {
                        while (ch != Buffer.EOF && ch != LineFeed)
                            AddCh();
                        t.kind = Tokens.LINECOMMENT;
                        return;
                    }
                    // "->" is one token and a lone '-' is a minus. A sign never joins a number, so
                    // "-1" scans as a minus, then 1.
                    Take(next == '>' ? 2 : 1, next == '>' ? Tokens._DEFERENCE : Tokens._MINUS);
                    return;
                case '/':
                    if (next == '*')
                    {
                        AddCh();
                        AddCh();
                        while (ch != Buffer.EOF && !(ch == '*' && buffer.Peek() == '/'))
                            AddCh();
                        AddCh();
                        AddCh();
                        t.kind = Tokens.BLOCKCOMMENT;
                        return;
                    }
                    Take(1, Tokens._SLASH);
                    return;
                case '$':
                    // "$$" is tested first because '$' is also an identifier character, so the
                    // next test would otherwise take "$$" as a dollar identifier. After a lone
                    // '$', any identifier character, a digit included, joins it in one token, so
                    // "$1" and "$x" are dollar identifiers.
                    if (next == '$')
                        Take(2, Tokens._DOUBLEDOLLARSIGN);
                    else if (IsIdentPart(next))
                    {
                        AddCh();
                        while (IsIdentPart(ch))
                            AddCh();
                        t.kind = Tokens._DOLLARIDENT;
                    }
                    else
                        Take(1, Tokens._DOLLARSIGN);
                    return;
                case '&':
                    // After '&', the next character must be able to start an identifier, not
                    // merely continue one. "&x1" is one token, while "&1" gives '&' alone with the
                    // noSym kind, then 1.
                    if (next == '&')
                        Take(2, Tokens._LOGICALAND);
                    else if (IsIdentStart(next))
                    {
                        AddCh();
                        while (IsIdentPart(ch))
                            AddCh();
                        t.kind = Tokens._NAMEREPLACEMENT;
                    }
                    else
                        Take(1, noSym);
                    return;
                case '(': Take(1, Tokens._LPAR); return;
                case ')': Take(1, Tokens._RPAR); return;
                case ',': Take(1, Tokens._COMMA); return;
                case ';': Take(1, Tokens._SCOLON); return;
                // ".." is one token. A '.' with a digit after it never reaches this point, because
                // NextTokenImpl sends it to ScanNumber.
                case '.': Take(next == '.' ? 2 : 1, next == '.' ? Tokens._DOUBLEDOT : Tokens._DOT); return;
                case '+': Take(next == '=' ? 2 : 1, next == '=' ? Tokens._PLUSASSGN : Tokens._PLUS); return;
                case '*': Take(1, Tokens._TIMES); return;
                case '%': Take(next == '=' ? 2 : 1, next == '=' ? Tokens._MODASSGN : Tokens._PERC); return;
                case '=':
                    // Three tokens start with '=': "==", "=>" and a lone "=".
                    if (next == '=') Take(2, Tokens._EQUALS);
                    else if (next == '>') Take(2, Tokens._NAMEDANNOTATION);
                    else Take(1, Tokens._EQ);
                    return;
                case '<':
                    // "<=", "<>" and "<<" take two characters; otherwise "<" is taken alone.
                    if (next == '=') Take(2, Tokens._LTEQ);
                    else if (next == '>') Take(2, Tokens._DIF);
                    else if (next == '<') Take(2, Tokens.DOUBLELT);
                    else Take(1, Tokens._LT);
                    return;
                case '>':
                    if (next == '=') Take(2, Tokens._GTEQ);
                    else if (next == '>') Take(2, Tokens.DOUBLEGT);
                    else Take(1, Tokens._GT);
                    return;
                case '!': Take(next == '=' ? 2 : 1, next == '=' ? Tokens._NOTEQ : Tokens._EXCLAMATIONMARK); return;
                // A lone '|' has no token of its own and gets the noSym kind; only "||" is a
                // token.
                case '|': Take(next == '|' ? 2 : 1, next == '|' ? Tokens._CONCAT : noSym); return;
                case ':':
                    // "::" and ":=" take two characters; otherwise ":" is taken alone.
                    if (next == ':') Take(2, Tokens._DOUBLECOLON);
                    else if (next == '=') Take(2, Tokens._COLONASSIGN);
                    else Take(1, Tokens._COLON);
                    return;
                case '^': Take(1, Tokens._CIRCUMFLEX); return;
                case '~': Take(1, Tokens._BITWISENOT); return;
                case '@': Take(1, Tokens._ARROBA); return;
                case '?': Take(1, Tokens._QUESTIONMARK); return;
                case '[': Take(1, Tokens._LBRACK); return;
                case ']': Take(1, Tokens._RBRACK); return;
                case '{': Take(1, Tokens._LBRACE); return;
                case '}': Take(1, Tokens._RBRACE); return;
                // Any other character is taken alone with the noSym kind, so unknown input is
                // passed on one character at a time instead of stopping the scan.
                default: Take(1, noSym); return;
            }
        }

        /// <summary>Takes <paramref name="count"/> characters as a token of kind <paramref name="kind"/>.</summary>
        private void Take(int count, int kind)
        {
            // Each AddCh moves to the next character. Every call site passes 2 only after checking
            // that next holds the second character.
            for (int i = 0; i < count; i++)
                AddCh();
            t.kind = kind;
        }

        /// <summary>The character <paramref name="offset"/> + 1 places after the current one.</summary>
        private int PeekAt(int offset)
        {
            // A new array of offset + 1 characters is filled from the buffer. The return value,
            // compared with offset, tells whether the wanted character exists, and Buffer.EOF
            // comes back when it does not. In U&", PeekAt(1) from the 'U' gives the '"'.
            var chars = new char[offset + 1];
            return buffer.Peek(offset + 1, chars) > offset ? chars[offset] : Buffer.EOF;
        }

        /// <summary>
        /// Only ASCII digits count, so other Unicode digits never start a number here, though
        /// IsIdentPart still lets them continue an identifier.
        /// </summary>
        protected static bool IsDigit(int c) => c >= '0' && c <= '9';

        /// <summary>
        /// ASCII letters, '_' and any non-ASCII letter start an identifier; digits, '$' and '#'
        /// cannot. The c &lt;= char.MaxValue test keeps values outside the char range from being
        /// cast.
        /// </summary>
        protected static bool IsIdentStart(int c)
            => c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c == '_' || c > 127 && c <= char.MaxValue && char.IsLetter((char)c);

        /// <summary>
        /// '$' and '#' may appear after the first character, so "a$b" and "t#1" are single
        /// identifiers.
        /// </summary>
        protected static bool IsIdentPart(int c)
            => IsIdentStart(c) || IsDigit(c) || c == '$' || c == '#' || c > 127 && c <= char.MaxValue && char.IsLetterOrDigit((char)c);

        /// <summary>
        /// At the start of a token this sees only characters other than the four that NextToken
        /// skips.
        /// </summary>
        protected static bool IsSpecialWhitespace(int c) => Zenletia.Common.Tools.Parser.SpecialWhitespace.IsSpecial(c);
    }
}
