/*
 * Adds extra keyword literals and a character-to-state table to the Miberia.Transact scanner.
 * InitLiterals builds one static keyword map per process: it copies the base class's map, adds the
 * entries from SetupLiterals, and every instance then shares the result. NextTokenImpl looks up
 * the current character in the start table and hands any character that is not in the table to the
 * base scanner.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Miberia.Transact.Parser;

namespace Miberia.Sybase.Parser {
	public class Scanner:Miberia.Transact.Parser.Scanner {
		private const char EOL = '\n';
		private const int eofSym = 0; /* pdt */
		private static readonly int maxT = Tokens.Extent + 1;
		private static readonly int noSym = Tokens.Extent + 1;
		/// <summary>
		/// This hides the base class's static field of the same name and holds the merged map once
		/// it is built.
		/// </summary>
		protected static ImmutableDictionary<string, int> literalKinds0;

		/// <summary>
		/// Maps a character value to a scanner state; a missing key reads as state 0, which means
		/// the base scanner handles the token.
		/// </summary>
		private static readonly Dictionary<int,int> start = new Dictionary<int,int>(128);

		static Scanner() {
			// This is the only entry: character value 65536 leads to state -1, which NextTokenImpl
			// turns into the end-of-file token kind.
			start[65536] = -1;
		}

		protected override void SetupLiterals(ImmutableDictionary<string,int>.Builder literalKinds) {
			// Base entries go in first, and the builder's Add throws ArgumentException on a key
			// already present, so each word here must be new. Each value must be a kind declared
			// in Tokens.
			base.SetupLiterals(literalKinds);
            literalKinds.Add("ALLPAGES", Tokens._ALLPAGES);
            literalKinds.Add("BCP", Tokens._BCP);
            literalKinds.Add("BYTE", Tokens._BYTE);
            literalKinds.Add("CLIENT", Tokens._CLIENT);
            literalKinds.Add("COMMENTS", Tokens._COMMENTS);
            literalKinds.Add("CONSOLE", Tokens._CONSOLE);
            literalKinds.Add("DATAPAGES", Tokens._DATAPAGES);
            literalKinds.Add("DATAROWS", Tokens._DATAROWS);
            literalKinds.Add("DBSPACE", Tokens._DBSPACE);
            literalKinds.Add("DELIMITED", Tokens._DELIMITED);
            literalKinds.Add("ENCODING", Tokens._ENCODING);
            literalKinds.Add("ESCAPES", Tokens._ESCAPES);
            literalKinds.Add("EVENT", Tokens._EVENT);
            literalKinds.Add("HEXADECIMAL", Tokens._HEXADECIMAL);
            literalKinds.Add("INFO", Tokens._INFO);
            literalKinds.Add("INTRODUCED", Tokens._INTRODUCED);
            literalKinds.Add("IQ", Tokens._IQ);
            literalKinds.Add("LOCK", Tokens._LOCK);
            literalKinds.Add("LTRIM", Tokens._LTRIM);
            literalKinds.Add("OPENSTRING", Tokens._OPENSTRING);
            literalKinds.Add("PUBLISHER", Tokens._PUBLISHER);
            literalKinds.Add("QUOTE", Tokens._QUOTE);
            literalKinds.Add("RLV", Tokens._RLV);
            literalKinds.Add("RTRIM", Tokens._RTRIM);
            literalKinds.Add("STATUS", Tokens._STATUS);
            literalKinds.Add("STORE", Tokens._STORE);
            literalKinds.Add("STRIP", Tokens._STRIP);
            literalKinds.Add("SUBPARTITION", Tokens._SUBPARTITION);
            literalKinds.Add("UTC", Tokens._UTC);
            literalKinds.Add("VARIABLE", Tokens._VARIABLE);
            literalKinds.Add("WARNING", Tokens._WARNING);
        }

		public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) {
		}

		protected override void InitLiterals() {
			if (literalKinds == null) {
				if (literalKinds0 == null) {
					base.InitLiterals();
					// The qualified name reads the base class's static map; the unqualified name
					// would mean this class's hiding field.
					var temp = Miberia.Transact.Parser.Scanner.literalKinds0.ToBuilder();
					SetupLiterals(temp);
					// thread-safe first-time initialization
					Interlocked.CompareExchange(ref literalKinds0, temp.ToImmutable(), null);
				}
				// If two threads build at once, CompareExchange stores only the first finished map
				// and the other copy is dropped, so every instance reads the same stored map.
				literalKinds = literalKinds0;
			}

		}

		protected override Token NextTokenImpl(int recEnd) {

			// TryGetValue leaves state at 0 when ch is not a key, for example for the letter 'A'.
			start.TryGetValue(ch, out int state);
			// if no match, look at standard states
			if (state == 0) return base.NextTokenImpl(recEnd);
			// Match the state
			AddCh();

			switch (state) {
				case -1: {
					t.kind = eofSym; break;
				} // NextCh already done
				case 0: {
					tlen = recEnd - t.pos;
					SetScannerBehindT();
					return base.NextTokenImpl(recEnd);
				}
			}
			// tlen is the number of characters collected in tval; when it is zero, the token value
			// is an empty string and no new string is allocated.
			t.val = tlen == 0 ? "" : new string(tval,0,tlen);
			OnNextTokenCore();
			return t;
		}

	}
}
