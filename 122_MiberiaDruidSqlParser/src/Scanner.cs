/*
 * Extends an inherited SQL scanner with two extra keywords and with relabelling of a parameter
 * placeholder that follows LIMIT. The keyword table is built once from the base scanner's shared
 * table plus the two new entries, and later instances reuse it. Token scanning first checks a
 * one-entry start table and passes every other character to the base scanner.
 */
#pragma warning disable 1591

namespace Miberia.Druid.Sql.Parser {
	using System;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Threading;

	using Zenletia.Parsers.Coco;
	using Miberia.Cal.Sql.Parser;
	using Miberia.AnsiSql.Parser;
	using Miberia.AnsiSql.AST;
	using Miberia.Druid.Sql.Ast;

	public class Scanner : Miberia.Cal.Sql.Parser.Scanner {
	    bool limitParameterPending = false;
		const char EOL = '\n';
		const int eofSym = 0; 
		static readonly int maxT = Tokens.Extent + 1;
		static readonly int noSym = Tokens.Extent + 1;
		protected static new ImmutableDictionary<string, int> literalKinds0;

		protected override void SetupLiterals(ImmutableDictionary<string,int>.Builder literalKinds) {
			base.SetupLiterals(literalKinds);
            literalKinds.Add("Partitioned", Tokens._PARTITIONED);
            literalKinds.Add("Clustered", Tokens._CLUSTERED);
        }

        /// <summary>
        /// A question mark right after LIMIT becomes an integer constant, so "LIMIT ?" parses like
        /// "LIMIT 10". Kinds numbered at or above _SPECIALWHITESPACECOMMENT leave the flag
        /// unchanged, so such tokens between LIMIT and the question mark do not cancel it.
        /// </summary>
        protected override void ExtendedOnNextToken() {
            base.ExtendedOnNextToken();
            if (limitParameterPending && t.kind == AnsiSql.Parser.Tokens._QUESTIONMARK)
            {
                t.kind = AnsiSql.Parser.Tokens._INTCON;
                limitParameterPending = false;
            } else if( t.kind == AnsiSql.Parser.Tokens._LIMIT)
            {
                limitParameterPending = true;
            } else if( t.kind < AnsiSql.Parser.Tokens._SPECIALWHITESPACECOMMENT)
            {
                limitParameterPending = false;
            }
            
        }
		/// <summary>
		/// Key 65536 maps to state -1, which yields the end-of-file kind.
		/// </summary>
		static readonly Dictionary<int, int> start = new Dictionary<int, int>(128) {
			{65536, -1}, 
		};
		
		
		public Scanner (Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) {
		}
		protected override void InitLiterals() {
			if (literalKinds == null) {
				if (literalKinds0 == null) {
					// Runs first so the base class's shared table exists before it is copied.
					base.InitLiterals();
					var c = Cal.Sql.Parser.Scanner.literalKinds0.ToBuilder();
					SetupLiterals(c);
					// WRITE operation on immutable must be synchronized
					Interlocked.CompareExchange(ref literalKinds0, c.ToImmutable(), null);
				}
				literalKinds = literalKinds0;
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("code-quality", "ACL0013:Method overrides should propagate compiler annotations", Justification = "<Pending>")]
		protected override Token NextTokenImpl(int recEnd) {
			int stateOut;
			
			if (!start.TryGetValue(ch, out stateOut))
				return base.NextTokenImpl(recEnd);
			
			AddCh();
			switch (stateOut) {
				case -1: t.kind = eofSym; break;
			} // switch
			// Zero-length tokens reuse string.Empty instead of allocating a string.
			t.val = tlen == 0 ? string.Empty : new string(tval, 0, tlen); 
			OnNextTokenCore();
			return t;
		}

	} // end Scanner
}

namespace Miberia.Druid.Sql.Parser {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    public class Tokens : Cal.Sql.Parser.Tokens {
        /// <summary>
        /// Numbering continues from the ANSI counter, and NEXT_TOKEN_KIND then moves past both new
        /// kinds.
        /// </summary>
        public static readonly int _PARTITIONED = AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
        public static readonly int _CLUSTERED = _PARTITIONED + 1;
        public static new readonly int NEXT_TOKEN_KIND = _CLUSTERED + 1;
        public static new readonly int Extent = Cal.Sql.Parser.Tokens.Extent;
    }
}
