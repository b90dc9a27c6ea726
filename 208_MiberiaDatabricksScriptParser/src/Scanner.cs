/*
 * Databricks scanner that adds extra literal keywords to the Spark scanner and otherwise leaves
 * token scanning to it. The literal table is built once, kept in a static field and shared by all
 * instances. NextTokenImpl checks its own start table first and handles only the end-of-input
 * entry itself.
 */
using Zenletia.Parsers.Coco;
using Miberia.Spark.Script.Parser;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using DbxTokens = Miberia.Databricks.Script.Parser.Tokens;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Databricks.Script.Parser
{
    public class Scanner : Miberia.Spark.Script.Parser.Scanner
    {
        private const char EOL = '\n';
        private const int eofSym = 0;
        private static readonly int maxT = DbxTokens.Extent + 1;
        private static readonly int noSym = DbxTokens.Extent + 1;
        private static readonly Dictionary<int, int> start;
        
        /// <summary>
        /// Hides the Spark scanner's field of the same name so the Databricks table, which extends
        /// Spark's, is cached separately.
        /// </summary>
        protected static new ImmutableDictionary<string, int> literalKinds0 = null;

        public Scanner(Buffer buffer) : base(buffer) {}
        
        protected override void InitLiterals()
        {
            if (literalKinds is null)
            {
                if (literalKinds0 is null)
                {
                    base.InitLiterals();
                    // Starts from the Spark table filled by base.InitLiterals, then SetupLiterals
                    // adds the Databricks entries.
                    var builder = Miberia.Spark.Script.Parser.Scanner.literalKinds0.ToBuilder();
                    SetupLiterals(builder);
                    // If two threads build the table at once, only the first result is stored, and
                    // both then read that stored table.
                    Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
                }
                this.literalKinds = literalKinds0;
            }
        }
        
        protected override Token NextTokenImpl(int recEnd)
        {
            // A character missing from start leaves state at 0, so the Spark scanner handles it.
            start.TryGetValue(ch, out var state);
            
            if (state == 0)
            {
                return base.NextTokenImpl(recEnd);
            }

            AddCh();  /* BEWARE: all tokens have at least one symbol! */
            if (state == -1)  // <eof>
                t.kind = eofSym; /* NextCh already done */

            t.val = tlen == 0 ? "" : new string(tval, 0, tlen); /* Value might be necessary for the parser!!! */
            OnNextTokenCore();
            return t;
        }

        static Scanner()
        {
            start = new Dictionary<int, int>(128);

            start[(1 << 16 ) + 0 /* <eof> */] = -1;
        }
    }
}
