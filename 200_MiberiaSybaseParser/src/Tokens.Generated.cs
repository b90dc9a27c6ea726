/*
 * Gives consecutive integer kinds to the extra keyword tokens, starting at the base class's
 * NEXT_TOKEN_KIND, and publishes a new NEXT_TOKEN_KIND one past the last so that a further
 * subclass can continue the sequence.
 */
#pragma warning disable 1591


namespace Miberia.Sybase.Parser {
	public class Tokens: Miberia.Transact.Parser.Tokens {

		/// <summary>
		/// Static initializers run in text order, so each field builds on the one before it. With a
		/// base value N, _ALLPAGES is N, _WARNING is N+30 and NEXT_TOKEN_KIND is N+31. Because
		/// these fields are readonly rather than const, they cannot serve as switch case labels.
		/// </summary>
		public static readonly int
            _ALLPAGES = Transact.Parser.Tokens.NEXT_TOKEN_KIND,
            _BCP = _ALLPAGES + 1,
            _BYTE = _BCP + 1,
            _CLIENT = _BYTE + 1,
            _COMMENTS = _CLIENT + 1,
            _CONSOLE = _COMMENTS + 1,
            _DATAPAGES = _CONSOLE + 1,
            _DATAROWS = _DATAPAGES + 1,
            _DBSPACE = _DATAROWS + 1,
            _DELIMITED = _DBSPACE + 1,
            _ENCODING = _DELIMITED + 1,
            _ESCAPES = _ENCODING + 1,
            _EVENT = _ESCAPES + 1,
            _HEXADECIMAL = _EVENT + 1,
            _INFO = _HEXADECIMAL + 1,
            _INTRODUCED = _INFO + 1,
            _IQ = _INTRODUCED + 1,
            _LOCK = _IQ + 1,
            _LTRIM = _LOCK + 1,
            _OPENSTRING = _LTRIM + 1,
            _PUBLISHER = _OPENSTRING + 1,
            _QUOTE = _PUBLISHER + 1,
            _RLV = _QUOTE + 1,
            _RTRIM = _RLV + 1,
            _STATUS = _RTRIM + 1,
            _STORE = _STATUS + 1,
            _STRIP = _STORE + 1,
            _SUBPARTITION = _STRIP + 1,
            _UTC = _SUBPARTITION + 1,
            _VARIABLE = _UTC + 1,
            _WARNING = _VARIABLE + 1,
            NEXT_TOKEN_KIND = _WARNING + 1,
            Extent = Transact.Parser.Tokens.Extent;
	}; // Tokens
} // namespace
