// Added: the scanner of the Hive SQL parser, which HvParser creates (GetScanner/CreateScanner: `new
// Scanner(buffer)`) and the Spark scanner (189) derives from, but which the first commit does not hold;
// written from those callers on the ANSI scanner it extends: the keyword table of ANSI SQL with the Hive
// keywords of Tokens (ANTI ... VARCHAR2), kept in a table of its own (literalKinds0, which the Spark
// scanner copies), and Hive's operators == and <=>.
using System;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;

namespace Miberia.Hv.Sql.Parser
{
    public class Scanner : Miberia.AnsiSql.Parser.Scanner
    {
        /// <summary>The keyword table of Hive: ANSI SQL's and the Hive keywords, shared by all Hive scanners.</summary>
        protected static new ImmutableDictionary<string, int> literalKinds0;

        public Scanner(Zenletia.Parsers.Coco.Buffer buffer)
            : base(buffer)
        {
        }

        /// <summary>Fills the instance table from the shared Hive table, building that table once.</summary>
        protected override void InitLiterals()
        {
            if (literalKinds != null)
                return;
            if (literalKinds0 == null)
            {
                // The ANSI keywords (the base's own list, called directly: the base's InitLiterals
                // would call this class's SetupLiterals), then the Hive keywords.
                var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
                base.SetupLiterals(builder);
                AddHiveLiterals(builder);
                Interlocked.CompareExchange(ref Scanner.literalKinds0, builder.ToImmutable(), null);
            }
            literalKinds = literalKinds0;
        }

        /// <summary>Adds the Hive keywords (a derived scanner's table starts from the Hive table, so this adds nothing twice).</summary>
        protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
            => AddHiveLiterals(literalKinds);

        /// <summary>
        /// The Hive keywords; a word ANSI SQL already has (STRUCT) keeps its ANSI kind, which the ANSI
        /// rules the Hive parser inherits read.
        /// </summary>
        private static void AddHiveLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
        {
            void Add(string text, int kind)
            {
                if (!literalKinds.ContainsKey(text))
                    literalKinds.Add(text, kind);
            }
            Add("ANTI", Tokens._ANTI);
            Add("BUCKETS", Tokens._BUCKETS);
            Add("CLUSTERED", Tokens._CLUSTERED);
            Add("COLLECTION", Tokens._COLLECTION);
            Add("CONNECTOR", Tokens._CONNECTOR);
            Add("CONSTANT", Tokens._CONSTANT);
            Add("DEFINED", Tokens._DEFINED);
            Add("DELIMITED", Tokens._DELIMITED);
            Add("DIRECTORIES", Tokens._DIRECTORIES);
            Add("DISTRIBUTE", Tokens._DISTRIBUTE);
            Add("DIV", Tokens._DIV);
            Add("ESCAPED", Tokens._ESCAPED);
            Add("EXTENDED", Tokens._EXTENDED);
            Add("FIELDS", Tokens._FIELDS);
            Add("FORMATTED", Tokens._FORMATTED);
            Add("INPATH", Tokens._INPATH);
            Add("INPUTFORMAT", Tokens._INPUTFORMAT);
            Add("INVALIDATE", Tokens._INVALIDATE);
            Add("ISOPEN", Tokens._ISOPEN);
            Add("ITEMS", Tokens._ITEMS);
            Add("JSONFILE", Tokens._JSONFILE);
            Add("LINES", Tokens._LINES);
            Add("LITERAL", Tokens._LITERAL);
            Add("LOAD", Tokens._LOAD);
            Add("METADATA", Tokens._METADATA);
            Add("NOTFOUND", Tokens._NOTFOUND);
            Add("NOVALIDATE", Tokens._NOVALIDATE);
            Add("OUTPUTFORMAT", Tokens._OUTPUTFORMAT);
            Add("PARTITIONED", Tokens._PARTITIONED);
            Add("PROC", Tokens._PROC);
            Add("PROTECTION", Tokens._PROTECTION);
            Add("RCFILE", Tokens._RCFILE);
            Add("RECORDREADER", Tokens._RECORDREADER);
            Add("RECORDWRITER", Tokens._RECORDWRITER);
            Add("REGEXP", Tokens._REGEXP);
            Add("ROWTYPE", Tokens._ROWTYPE);
            Add("SEMI", Tokens._SEMI);
            Add("SEQUENCEFILE", Tokens._SEQUENCEFILE);
            Add("SERDE", Tokens._SERDE);
            Add("SERDEPROPERTIES", Tokens._SERDEPROPERTIES);
            Add("SKEWED", Tokens._SKEWED);
            Add("SORT", Tokens._SORT);
            Add("SORTED", Tokens._SORTED);
            Add("STATS", Tokens._STATS);
            Add("STORED", Tokens._STORED);
            Add("STRUCT", Tokens._STRUCT);
            Add("TBLPROPERTIES", Tokens._TBLPROPERTIES);
            Add("TERMINATED", Tokens._TERMINATED);
            Add("TEXTFILE", Tokens._TEXTFILE);
            Add("UNIONTYPE", Tokens._UNIONTYPE);
            Add("UNSET", Tokens._UNSET);
            Add("VARCHAR2", Tokens._VARCHAR2);
        }

        /// <summary>Scans Hive's operators: == (DOUBLEEQUAL) and the null-safe equality <=> (HVEQUAL).</summary>
        protected override void ExtendedScan(ref int tstart)
        {
            base.ExtendedScan(ref tstart);
            if (t.kind >= 0)
                return;
            if (ch == '=' && buffer.Peek() == '=')
            {
                AddCh();
                AddCh();
                t.kind = Tokens._DOUBLEEQUAL;
            }
            else if (ch == '<' && buffer.Peek() == '=')
            {
                AddCh();
                if (buffer.Peek() == '>')
                {
                    AddCh();
                    AddCh();
                    t.kind = Tokens._HVEQUAL;
                }
                else
                {
                    AddCh();
                    t.kind = Miberia.AnsiSql.Parser.Tokens._LTEQ;
                }
            }
        }
    }
}
