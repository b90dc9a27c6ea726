/*
 * Reads characters from a buffer into a one-character lookahead, evens out line ends and
 * lowercases that lookahead for matching, collects token text, and turns keyword spellings into
 * token kinds. NextToken skips whitespace, stamps a new token with the current position, lets
 * CustomScan fill tval and set the kind, then cuts the token text out of tval. CheckLiteral maps a
 * scanned word to a keyword kind through a case-insensitive table that InitLiterals builds once.
 * NextCh is where the position counters advance, and AddCh calls it after storing each character,
 * so tval, tlen, ch and valCh stay in step. Init has to run before any token is read so that ch
 * already holds the first character.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.T12Data.Script.Parser
{
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner {  
		/// <summary>
		/// Holds the characters of the token being scanned as they were written; AddCh doubles it
		/// when it is full, so 128 is only a starting size.
		/// </summary>
		protected char[] tval = new char[128]; // text of current token

		/// <summary>
		/// Init runs here so the first character is already in ch before the first call to
		/// NextToken.
		/// </summary>
		public Scanner(Buffer buffer) : base(buffer) { 
			Init();
		}

		void Init() {
			// charPos starts at -1 and col at 0 because NextCh increments both before a character
			// is used, so after the priming read charPos is 0 and col is 1; pos is overwritten
			// with buffer.Pos on that read.
			pos = -1; 
			line = 1; 
			col = 0;
			charPos = -1; 
			base.OnInitCore();
			// oldEols is cleared before the priming read so that NextCh takes its first character
			// from the buffer instead of replaying a pending line feed.
			oldEols = 0; 
			NextCh();
			
		} // end Init

		/// <summary>
		/// While oldEols is positive, each call yields a line feed without touching the buffer or
		/// the counters; otherwise it reads one character and updates pos, col, charPos and line.
		/// The character as written goes to valCh for token text, and ch is lowercased for
		/// comparisons. At EOF, ch holds the EOF value and valCh keeps its previous character.
		/// </summary>
		protected sealed override void NextCh() { 
			if (oldEols > 0) { 
				ch = LineFeed; 
				oldEols--; 
			} else {
				// pos is taken before the read, so it is the buffer position of the character just
				// read.
				pos = buffer.Pos;
				// buffer reads unicode chars, if UTF8 has been detected
				ch = buffer.Read();
				col++;
				charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == CarriageReturn && buffer.Peek() != LineFeed) {
					ch = LineFeed;
				}

				// For a \r\n pair the \r stays as ch and only the following \n reaches this
				// branch, so the pair raises line once, and so does a lone \r after it is turned
				// into \n.
				if (ch == LineFeed) {
					line++;
					// col goes back to 0 so that the first character of the next line gets col 1
					// from the increment above.
					col = 0;
					base.OnNewLineCore();
				}
			}

			// EOF is not a valid char, so it is neither cast nor lowercased, and ch keeps the EOF
			// value for end-of-input checks.
			if (ch != Buffer.EOF) {
				valCh = (char) ch;
				// Lowercasing ch lets scan code compare against lowercase characters only, while
				// valCh keeps the text for the token value as written.
				ch = char.ToLower((char) ch);
			}
		} // end NextCh
		

		/// <summary>
		/// Stores the current character in tval and advances the lookahead, first doubling tval
		/// when it is full; for example, storing the 129th character copies 128 characters into a
		/// new 256-slot array. At EOF nothing is stored and NextCh is not called, so repeated calls
		/// do not run past the input.
		/// </summary>
		protected void AddCh() {
			if (tlen >= tval.Length) {
				var newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			if (ch != Buffer.EOF) {
				tval[tlen++] = valCh;
				base.OnAddChCore();
				NextCh();
			}
		} // end AddCh
		
		
		/// <summary>
		/// Builds the keyword-to-kind table on first use and caches it in literalKinds. Lookup
		/// ignores case under invariant rules, so BEGIN, Begin and begin all map to the same kind.
		/// </summary>
		protected override void InitLiterals() {
			if (literalKinds == null) {
				if (literalKinds0 == null) {
					// The builder's Add throws on a duplicate key, and with this comparer keys
					// that differ only in case count as duplicates, so each spelling may appear
					// only once.
					var literals = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
					literals.Add("accept", 22);
					literals.Add("activitycount", 23);
					literals.Add("acquisition", 24);
					literals.Add("adjust", 25);
					literals.Add("all", 26);
					literals.Add("ampcheck", 27);
					literals.Add("and", 28);
					literals.Add("ansi", 29);
					literals.Add("ansidate", 30);
					literals.Add("append", 31);
					literals.Add("apply", 32);
					literals.Add("array", 33);
					literals.Add("arraysupport", 34);
					literals.Add("as", 35);
					literals.Add("attr", 36);
					literals.Add("attributes", 37);
					literals.Add("autokeyretrieve", 38);
					literals.Add("axsmod", 39);
					literals.Add("begin", 40);
					literals.Add("binary", 41);
					literals.Add("blanks", 42);
					literals.Add("bom", 43);
					literals.Add("both", 44);
					literals.Add("bteq", 45);
					literals.Add("btet", 46);
					literals.Add("by", 47);
					literals.Add("case", 48);
					literals.Add("cast", 49);
					literals.Add("char", 50);
					literals.Add("character", 51);
					literals.Add("characters", 52);
					literals.Add("chars", 53);
					literals.Add("charset", 54);
					literals.Add("checkpoint", 55);
					literals.Add("clear", 56);
					literals.Add("collect", 57);
					literals.Add("column", 59);
					literals.Add("columns", 60);
					literals.Add("command", 62);
					literals.Add("compatible", 63);
					literals.Add("compile", 64);
					literals.Add("consumer", 65);
					literals.Add("control", 66);
					literals.Add("controls", 67);
					literals.Add("continueif", 68);
					literals.Add("data", 69);
					literals.Add("dataconnector", 70);
					literals.Add("dataencryption", 71);
					literals.Add("datalabels", 72);
					literals.Add("dateform", 73);
					literals.Add("dd", 74);
					literals.Add("ddl", 75);
					literals.Add("ddname", 76);
					literals.Add("decimaldigits", 77);
					literals.Add("do", 78);
					literals.Add("def", 79);
					literals.Add("default", 80);
					literals.Add("defaults", 81);
					literals.Add("defercols", 82);
					literals.Add("deferlimits", 83);
					literals.Add("defertrans", 84);
					literals.Add("deferred", 85);
					literals.Add("define", 86);
					literals.Add("del", 87);
					literals.Add("delete", 88);
					literals.Add("delimited", 89);
					literals.Add("delimiter", 90);
					literals.Add("description", 91);
					literals.Add("dif", 92);
					literals.Add("display", 93);
					literals.Add("dml", 94);
					literals.Add("drop", 96);
					literals.Add("duplicate", 97);
					literals.Add("echo", 98);
					literals.Add("echoreq", 99);
					literals.Add("efile", 100);
					literals.Add("eject", 101);
					literals.Add("else", 102);
					literals.Add("encryption", 103);
					literals.Add("end", 104);
					literals.Add("endif", 105);
					literals.Add("entry", 106);
					literals.Add("env", 107);
					literals.Add("environment", 108);
					literals.Add("eoc", 109);
					literals.Add("equalwidth", 110);
					literals.Add("errlimit", 111);
					literals.Add("errorcode", 112);
					literals.Add("errorfiles", 113);
					literals.Add("errorlevel", 114);
					literals.Add("errormap", 115);
					literals.Add("errorondbswarning", 116);
					literals.Add("erroronly", 117);
					literals.Add("errorout", 118);
					literals.Add("errors", 119);
					literals.Add("errortable", 120);
					literals.Add("errortables", 121);
					literals.Add("exec", 122);
					literals.Add("execute", 123);
					literals.Add("exit", 124);
					literals.Add("exit64", 125);
					literals.Add("exiteon", 126);
					literals.Add("exitondelay", 127);
					literals.Add("export", 128);
					literals.Add("exporteject", 129);
					literals.Add("external", 130);
					literals.Add("extra", 131);
					literals.Add("fastexport", 132);
					literals.Add("fastload", 133);
					literals.Add("field", 134);
					literals.Add("file", 135);
					literals.Add("filler", 136);
					literals.Add("filter", 137);
					literals.Add("foldline", 138);
					literals.Add("footing", 139);
					literals.Add("for", 140);
					literals.Add("format", 141);
					literals.Add("formatted", 142);
					literals.Add("formchar", 143);
					literals.Add("free", 144);
					literals.Add("from", 145);
					literals.Add("fullyear", 146);
					literals.Add("goto", 147);
					literals.Add("hang", 148);
					literals.Add("head", 149);
					literals.Add("heading", 150);
					literals.Add("help", 151);
					literals.Add("high", 152);
					literals.Add("hold", 153);
					literals.Add("if", 154);
					literals.Add("ignore", 155);
					literals.Add("import", 156);
					literals.Add("in", 157);
					literals.Add("indicatormode", 158);
					literals.Add("indicators", 159);
					literals.Add("indicdata", 160);
					literals.Add("infile", 161);
					literals.Add("inmod", 162);
					literals.Add("input", 163);
					literals.Add("ins", 164);
					literals.Add("insert", 165);
					literals.Add("inserter", 166);
					literals.Add("integer", 167);
					literals.Add("integerdate", 168);
					literals.Add("intermediate", 169);
					literals.Add("is", 170);
					literals.Add("job", 171);
					literals.Add("key", 172);
					literals.Add("label", 173);
					literals.Add("largedatamode", 174);
					literals.Add("latency", 175);
					literals.Add("layout", 176);
					literals.Add("leading", 178);
					literals.Add("limit", 179);
					literals.Add("limits", 180);
					literals.Add("load", 181);
					literals.Add("loading", 182);
					literals.Add("logoff", 185);
					literals.Add("logon", 186);
					literals.Add("logonprompt", 187);
					literals.Add("logtable", 188);
					literals.Add("low", 189);
					literals.Add("macrocharset", 191);
					literals.Add("macrodb", 192);
					literals.Add("mark", 193);
					literals.Add("max16mb", 194);
					literals.Add("max1mb", 195);
					literals.Add("max32", 196);
					literals.Add("max64", 197);
					literals.Add("maxerror", 198);
					literals.Add("maxreqtime", 199);
					literals.Add("medium", 200);
					literals.Add("messageout", 201);
					literals.Add("messages", 202);
					literals.Add("metadata", 203);
					literals.Add("missing", 204);
					literals.Add("mload", 205);
					literals.Add("mode", 206);
					literals.Add("msg", 207);
					literals.Add("msg64", 208);
					literals.Add("msgeon", 209);
					literals.Add("multiload", 210);
					literals.Add("name", 211);
					literals.Add("no", 212);
					literals.Add("noatomicupsert", 213);
					literals.Add("nobom", 214);
					literals.Add("noeject", 215);
					literals.Add("nomonitor", 216);
					literals.Add("nodrop", 217);
					literals.Add("none", 218);
					literals.Add("nostop", 219);
					literals.Add("nospl", 220);
					literals.Add("not", 221);
					literals.Add("notify", 222);
					literals.Add("notimerprocess", 223);
					literals.Add("null", 224);
					literals.Add("nullif", 225);
					literals.Add("nulls", 226);
					literals.Add("odbc", 227);
					literals.Add("of", 228);
					literals.Add("off", 229);
					literals.Add("omit", 230);
					literals.Add("on", 231);
					literals.Add("operator", 232);
					literals.Add("optional", 233);
					literals.Add("or", 234);
					literals.Add("out_dir", 236);
					literals.Add("outfile", 237);
					literals.Add("outmod", 238);
					literals.Add("output", 239);
					literals.Add("pack", 240);
					literals.Add("packmaximum", 241);
					literals.Add("pagebreak", 242);
					literals.Add("pagelength", 243);
					literals.Add("partition", 244);
					literals.Add("pause", 245);
					literals.Add("preparemode", 246);
					literals.Add("producer", 247);
					literals.Add("query", 248);
					literals.Add("queue", 249);
					literals.Add("queuetable", 250);
					literals.Add("quiet", 251);
					literals.Add("quit", 252);
					literals.Add("quote", 253);
					literals.Add("rate", 254);
					literals.Add("rc", 256);
					literals.Add("record", 257);
					literals.Add("recordlength", 258);
					literals.Add("recordmode", 259);
					literals.Add("recs", 260);
					literals.Add("release", 261);
					literals.Add("remark", 262);
					literals.Add("repeat", 263);
					literals.Add("repeatstop", 264);
					literals.Add("report", 265);
					literals.Add("reportalign", 266);
					literals.Add("reqbuflen", 267);
					literals.Add("reset", 268);
					literals.Add("respbuflen", 269);
					literals.Add("retcancel", 270);
					literals.Add("retlimit", 271);
					literals.Add("retry", 272);
					literals.Add("retrytimes", 273);
					literals.Add("robust", 274);
					literals.Add("route", 275);
					literals.Add("row", 276);
					literals.Add("rows", 277);
					literals.Add("rtitle", 279);
					literals.Add("run", 280);
					literals.Add("schema", 281);
					literals.Add("schemamapper", 282);
					literals.Add("select", 283);
					literals.Add("selector", 284);
					literals.Add("separator", 286);
					literals.Add("serialize", 287);
					literals.Add("serializeon", 288);
					literals.Add("session", 289);
					literals.Add("sessions", 290);
					literals.Add("set", 291);
					literals.Add("severity", 292);
					literals.Add("show", 293);
					literals.Add("sidetitles", 294);
					literals.Add("skip", 295);
					literals.Add("skipdouble", 296);
					literals.Add("skipline", 297);
					literals.Add("sleep", 299);
					literals.Add("spl", 300);
					literals.Add("sqlflag", 301);
					literals.Add("standalone", 302);
					literals.Add("statementindependence", 303);
					literals.Add("step", 304);
					literals.Add("stderr", 305);
					literals.Add("stdout", 306);
					literals.Add("stream", 307);
					literals.Add("support", 308);
					literals.Add("suppress", 309);
					literals.Add("s_system", 311);
					literals.Add("systemreturncode", 312);
					literals.Add("table", 313);
					literals.Add("tables", 314);
					literals.Add("tablewait", 315);
					literals.Add("tdp", 316);
					literals.Add("tenacity", 317);
					literals.Add("text", 318);
					literals.Add("then", 319);
					literals.Add("thru", 320);
					literals.Add("timemsg", 321);
					literals.Add("titledashes", 322);
					literals.Add("titles", 323);
					literals.Add("tmsmmsg", 324);
					literals.Add("to", 325);
					literals.Add("totcols", 326);
					literals.Add("trailing", 327);
					literals.Add("trans", 328);
					literals.Add("transaction", 329);
					literals.Add("trim", 330);
					literals.Add("trimtrailingspaces", 331);
					literals.Add("type", 333);
					literals.Add("tworespbufs", 334);
					literals.Add("ultra", 335);
					literals.Add("underline", 336);
					literals.Add("unformat", 337);
					literals.Add("unformatted", 338);
					literals.Add("unicode", 339);
					literals.Add("union", 340);
					literals.Add("unknown", 341);
					literals.Add("upd", 342);
					literals.Add("update", 343);
					literals.Add("ups", 344);
					literals.Add("upsert", 345);
					literals.Add("use", 346);
					literals.Add("using", 347);
					literals.Add("usingextension", 348);
					literals.Add("var", 349);
					literals.Add("varchar", 350);
					literals.Add("variable", 351);
					literals.Add("vartext", 352);
					literals.Add("version", 353);
					literals.Add("versions", 354);
					literals.Add("via", 355);
					literals.Add("warningcode", 356);
					literals.Add("when", 357);
					literals.Add("where", 358);
					literals.Add("width", 359);
					literals.Add("with", 360);
					literals.Add("worktables", 361);
					literals.Add("yes", 362);
					// CompareExchange stores this table only if literalKinds0 is still null; if
					// another caller stored one first, this table is dropped and the stored one is
					// used.
					Interlocked.CompareExchange(ref literalKinds0, literals.ToImmutable(), null);
				}
				// Copying the shared table into literalKinds lets later calls skip both null
				// checks.
				literalKinds = literalKinds0;
			}
		}

		/// <summary>
		/// Reads t.val, so the token text has to be assigned before this is called. When the whole
		/// text matches a table entry, t.kind becomes the keyword kind; otherwise the kind already
		/// set by the scan stays. It then runs the same token-finished hooks that NextToken runs.
		/// </summary>
		protected void CheckLiteral() {
			if (literalKinds == null)
				InitLiterals();
			int kind;
			if (literalKinds.TryGetValue(t.val, out kind))
				t.kind = kind;
			base.OnNextTokenCore();
			OnNextToken();
		}

		protected sealed override Token NextToken() {
			if (IsAutoSkip) {
				// With automatic skipping on, space and the character codes 9, 10, 13 and 26 are
				// consumed before the token starts, and each one is reported through
				// OnCharReadCore.
				while (ch == ' ' ||
				       (ch >= 9 && ch <= 10) || (ch == 13 || ch == 26)) {
					base.OnCharReadCore();
					NextCh();
				}
			}

			// posi saves the start position for the fallback path below; it is the same value as
			// t.pos.
			var posi = pos;
			t = NewToken(); 
			t.pos = pos; 
			t.col = col; 
			t.line = line; 
			t.charPos = charPos;
			base.OnNewTokenCore();
			tlen = 0; 
			// A kind of -1 means no token has been recognised yet; CustomScan has to set a
			// non-negative kind for the normal return.
			t.kind = -1;
			int apx = 0; // length of appended part from startOff in tval
			 
			CustomScan(ref apx);

			// A negative kind after CustomScan sends control to NextTokenImpl with the saved start
			// position instead of returning t.
			if (t.kind >= 0) {
				// The token text is the part of tval from apx up to tlen; for example, tlen 7 and
				// apx 2 give a 5-character value starting at index 2, and an empty scan gives an
				// empty string.
				t.val = tlen == 0? "": new string(tval, apx, tlen-apx);
				base.OnNextTokenCore();
				OnNextToken();
				return t;
			} 
			// only for error state (invalid token position)
			return NextTokenImpl(posi);
		} 
	} // end Scanner
}
