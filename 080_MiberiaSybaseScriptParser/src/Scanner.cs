using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Zenletia.Common.Tools.Parser;
using Miberia.Transact.Script.Parser;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Sybase.Script.Parser {
    public class Scanner : Miberia.Transact.Script.Parser.Scanner {
	const char EOL = '\n';
	const int eofSym = 0; /* pdt */
	static readonly int maxT;
	static readonly int noSym;

	/// <summary>
	/// Process-wide cache of the finished literal table, filled by InitLiterals; it hides the base
	/// class field of the same name.
	/// </summary>
	protected static ImmutableDictionary<string, int> literalKinds0;

	/// <summary>
	/// Maps a token's first character to the state NextTokenImpl starts in; -1 marks end of input.
	/// </summary>
	private static readonly Dictionary<int, int> start;

	protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
	{
		base.SetupLiterals(literalKinds);
	}

	static Scanner()
	{
		maxT = Miberia.Transact.Script.Parser.Tokens.Extent + 2;
		noSym = Miberia.Transact.Script.Parser.Tokens.Extent + 2;
		start = new Dictionary<int, int>(128);
		// Each range in these loops is a code point that starts state 6, which goes on consuming
		// the same set.
		for (int i = 9; i <= 9; ++i) start[i] = 6;
		for (int i = 11; i <= 12; ++i) start[i] = 6;
		for (int i = 32; i <= 32; ++i) start[i] = 6;
		for (int i = 160; i <= 160; ++i) start[i] = 6;
		for (int i = 5760; i <= 5760; ++i) start[i] = 6;
		for (int i = 8192; i <= 8202; ++i) start[i] = 6;
		for (int i = 8239; i <= 8239; ++i) start[i] = 6;
		for (int i = 8287; i <= 8287; ++i) start[i] = 6;
		for (int i = 12288; i <= 12288; ++i) start[i] = 6;
		for (int i = 65279; i <= 65279; ++i) start[i] = 6;
		// '@' starts a name (state 1), a backslash starts an escape-led name (state 3), and '-'
		// may start a line comment (state 4).
		start[64] = 1; 
		start[92] = 3; 
		start[45] = 4; 
		start[Buffer.EOF] = -1;
	}	

	public Scanner (Buffer buffer) : base(buffer) {
	}
	
	/// <summary>
	/// On first use, copies the base scanner's shared table (read after base.InitLiterals runs) and
	/// lets SetupLiterals add to the copy. CompareExchange then publishes it, so if two threads
	/// race, the first stored table wins and both use it.
	/// </summary>
	protected override void InitLiterals()
	{
		if (literalKinds == null)
		{
			if (literalKinds0 == null)
			{
				base.InitLiterals();
				var builder = Miberia.Transact.Script.Parser.Scanner.literalKinds0.ToBuilder();
				SetupLiterals(builder);
				Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}
			literalKinds = literalKinds0;
		}
	}
	
	/// <summary>
	/// Accepting states move recEnd to pos and set t.kind, so breaking out of the switch yields the
	/// longest match; non-accepting states fall back to case 0.
	/// </summary>
	protected override Token NextTokenImpl(int recEnd)
	{
		int state;

		// A first character with no start entry is not consumed, and the base scanner scans the
		// whole token.
		if (start.TryGetValue(ch, out state)) AddCh(); else return base.NextTokenImpl(recEnd);
		switch (state)
		{
			case -1: t.kind = eofSym; break;
case 0: 
			{
				tlen = recEnd - t.pos;

				SetScannerBehindT();

				return base.NextTokenImpl(recEnd);
			}
			case 1:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 'ª' || ch >= 'µ' && ch <= 65535 && (Bits.anonym1[ch-0xb0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			// After a backslash inside a name only 'u' continues, then states 7, 9, 11 and 13 each
			// need a hex digit (0-9, a-f) before accepting state 15.
			case 2:
				if (ch == 'u') {AddCh(); goto case 7;}
				else {goto case 0;}
			// Backslash-led token: the same escape shape through states 8, 10, 12 and 14, reaching
			// accepting state 16.
			case 3:
				if (ch == 'u') {AddCh(); goto case 8;}
				else {goto case 0;}
			case 4:
				if (ch == '-') {AddCh(); goto case 5;}
				else {goto case 0;}
			// Line comment: accepting from the second dash, it consumes every character except 10
			// and 13, so the line break stays outside the token.
			case 5:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 3;
				if (ch <= 9 || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= 65535) {AddCh(); goto case 5;}
				else {break;}
			// Run of the code points listed for state 6, tagged with the kind Tokens names
			// _SPECIALWHITESPACECOMMENT.
			case 6:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 4;
				if (ch == 9 || ch >= '\u000b' && ch <= '\f' || ch == ' ' || ch == '\u00a0' || ch == '\u1680' || ch >= '\u2000' && ch <= '\u200a' || ch == '\u202f' || ch == '\u205f' || ch == '\u3000' || ch == '\ufeff') {AddCh(); goto case 6;}
				else {break;}
			case 7:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 9;}
				else {goto case 0;}
			case 8:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 10;}
				else {goto case 0;}
			case 9:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 11;}
				else {goto case 0;}
			case 10:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 12;}
				else {goto case 0;}
			case 11:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 13;}
				else {goto case 0;}
			case 12:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 14;}
				else {goto case 0;}
			case 13:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 15;}
				else {goto case 0;}
			case 14:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 16;}
				else {goto case 0;}
			case 15:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= 65535 && (Bits.anonym2[ch-0xc0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 17;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			// Mirrors state 15 for backslash-led tokens, stepping through 18, 20 and 22.
			case 16:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= 65535 && (Bits.anonym2[ch-0xc0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 18;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			case 17:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= 65535 && (Bits.anonym2[ch-0xc0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 19;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			case 18:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= 65535 && (Bits.anonym2[ch-0xc0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 20;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			case 19:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= 65535 && (Bits.anonym2[ch-0xc0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 21;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			case 20:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= 65535 && (Bits.anonym2[ch-0xc0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 22;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			// After eight escape digits, hex letters are ordinary name characters again and lead
			// back to state 1.
			case 21:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 'ª' || ch >= 'µ' && ch <= 65535 && (Bits.anonym1[ch-0xb0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
			case 22:
				recEnd = pos;
				t.kind = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
				if (ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 'ª' || ch >= 'µ' && ch <= 65535 && (Bits.anonym1[ch-0xb0>>4] & (1<<(ch&0xf))) != 0) {AddCh(); goto case 1;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {break;}
		}
		// Token text is copied from tval up to tlen, which case 0 may have trimmed.
		t.val = (tlen == 0 ? "" : new string(tval, 0, tlen));
		OnNextTokenCore();
		return t;
	}
} // end Scanner
} // end namespace
