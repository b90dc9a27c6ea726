/*
 * Declares the token kinds produced by the Sybase scanner, numbered after the base Extent: +1 for
 * @ names, +3 for line comments and +4 for space runs. Extent is raised by four so later kinds can
 * follow.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;

using Miberia.Transact.Script.Parser;

namespace Miberia.Sybase.Script.Parser {
	public class Tokens : Miberia.Transact.Script.Parser.Tokens {
		public static readonly int NEXT_TOKEN_KIND = Miberia.Transact.Script.Parser.Tokens.NEXT_TOKEN_KIND;
		public static readonly int _ATIDENT = Miberia.Transact.Script.Parser.Tokens.Extent + 1;
		public static readonly int _LINECOMMENT = Miberia.Transact.Script.Parser.Tokens.Extent + 3;
		public static readonly int _SPECIALWHITESPACECOMMENT = Miberia.Transact.Script.Parser.Tokens.Extent + 4;
		public static new readonly int Extent = Miberia.Transact.Script.Parser.Tokens.Extent + 4;
	} // end Tokens
} // end namespace
