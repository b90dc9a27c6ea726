/*
 * Assigns an integer kind to each token of the script grammar, twice over: public static readonly
 * fields with a leading underscore, and internal constants without it that hold the same values
 * pair by pair. VtsParser reads the public fields. It passes _IDENT to its base constructor,
 * matches statement ends against _SEMICOLON and pairs _LPAR with _RPAR for error recovery. A kind
 * changed in one set has to be changed in the other, or the two sets disagree.
 */
namespace Miberia.Vt.Script.Parser {
    
    public class Tokens {
        
        
        /// <summary>
        /// The public kinds run from 0 here up to 26 at _SLASH in steps of one, then resume at 28.
        /// </summary>
        public static readonly int _EOF = 0;
        
        
        public static readonly int _IDENT = 1;
        

        public static readonly int _DOLLARBRACEIDENTIFIER = 2;

        public static readonly int _NUMBERBRACEIDENTIFIER = 3;

        public static readonly int _INTCON = 4;
        
        
        public static readonly int _REALCON = 5;
        
        
        public static readonly int _STRINGCON = 6;
        
        
        public static readonly int _HEXCON = 7;
        
        
        public static readonly int _EQ = 8;
        
        
        public static readonly int _GT = 9;
        
        
        public static readonly int _GTEQ = 10;
        
        
        public static readonly int _LT = 11;
        
        
        public static readonly int _LTEQ = 12;
        
        
        public static readonly int _NEQ = 13;
        
        
        public static readonly int _STAR = 14;
        
        
        public static readonly int _POINT = 15;
        
        
        public static readonly int _CONCAT = 16;
        
        
        public static readonly int _MINUS = 17;
        
        
        public static readonly int _PLUS = 18;
        
        
        public static readonly int _APOSTROPHE = 19;
        
        
        public static readonly int _SEMICOLON = 20;
        
        
        public static readonly int _COMMA = 21;
        
        
        public static readonly int _LPAR = 22;
        
        
        public static readonly int _RPAR = 23;
        
        
        public static readonly int _LBRACK = 24;
        
        
        public static readonly int _RBRACK = 25;
        
        
        public static readonly int _SLASH = 26;
        
        
        /// <summary>
        /// No kind takes the value 27, so the two comment kinds sit at 28 and 29.
        /// </summary>
        public static readonly int _LINECOMMENT = 28;
        
        
        public static readonly int _SPECIALWHITESPACECOMMENT = 29;
        
        
        /// <summary>
        /// Extent is 29, the same number as the highest public kind, _SPECIALWHITESPACECOMMENT; a
        /// kind added above 29 would lie outside it.
        /// </summary>
        public static readonly int Extent = 29;
        
        
        /// <summary>
        /// BLOCKCOMMENT and BLOCKCOMMENTPART use 20000 and 20001, far from the 0 to 29 range, and
        /// have no public underscore twin.
        /// </summary>
        internal const int BLOCKCOMMENT = 20000;
        
        
        internal const int BLOCKCOMMENTPART = 20001;
        
        
        /// <summary>
        /// From here the internal constants repeat the public values one for one. Being const, they
        /// can serve as switch case labels, which the static readonly fields cannot.
        /// </summary>
        internal const int EOF = 0;
        
        
        internal const int IDENT = 1;
        

        internal const int DOLLARBRACEIDENTIFIER = 2;

        internal const int NUMBERBRACEIDENTIFIER = 3;
        
        
        internal const int INTCON = 4;
        
        
        internal const int REALCON = 5;
        
        
        internal const int STRINGCON = 6;
        
        
        internal const int HEXCON = 7;
        
        
        internal const int EQ = 8;
        
        
        internal const int GT = 9;
        
        
        internal const int GTEQ = 10;
        
        
        internal const int LT = 11;
        
        
        internal const int LTEQ = 12;
        
        
        internal const int NEQ = 13;
        
        
        internal const int STAR = 14;
        
        
        internal const int POINT = 15;
        
        
        internal const int CONCAT = 16;
        
        
        internal const int MINUS = 17;
        
        
        internal const int PLUS = 18;
        
        
        internal const int APOSTROPHE = 19;
        
        
        internal const int SEMICOLON = 20;
        
        
        internal const int COMMA = 21;
        
        
        internal const int LPAR = 22;
        
        
        internal const int RPAR = 23;
        
        
        internal const int LBRACK = 24;
        
        
        internal const int RBRACK = 25;
        
        
        internal const int SLASH = 26;
        
        
        internal const int LINECOMMENT = 28;
        
        
        internal const int SPECIALWHITESPACECOMMENT = 29;
    }
}
