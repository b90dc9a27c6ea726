/*
 * Assigns an integer code to each token kind, in two lists: internal compile-time constants, and
 * public static readonly fields with an underscore prefix and the same values. The public codes
 * run from 0 to 194 with no gaps, skip 195, and end at 196 and 197. A separate group of seven
 * internal-only kinds sits at 20000 to 20006. Extent repeats the highest public code. The class
 * has no methods and no state beyond these values, so the two lists and Extent stay consistent
 * only through hand edits.
 */
namespace Miberia.Ora.Script.Parser
{
	using System.CodeDom.Compiler;
	using Zenletia.Common.AST;
	using Miberia.Ora.Script.Ast;

	/// <summary>
	/// Every field here is fixed once the class is initialised; consts cannot change and static
	/// readonly fields cannot be reassigned outside a static constructor, so any thread may read
	/// them without locking. The internal and public lists are independent literals, so changing a
	/// code means editing both copies, or the two names for one kind will disagree.
	/// </summary>
	public class Tokens{
		#region Tokens_Defines

		/// <summary>
		/// This block lies far above Extent, so a lookup table sized from Extent cannot be indexed
		/// by these kinds, and callers must test for them before any such lookup. The main range
		/// would have to grow past 19999 before it collided with them.
		/// </summary>
		internal const int _BLOCKCOMMENT = 20000;
		internal const int _BLOCKCOMMENTPART = 20001;
		internal const int _WRAPPED = 20002;
		internal const int _WRAPPED_LINE = 20003;
		internal const int _WRAPPED_LINE_END = 20004;
		internal const int _TEXTARGUMENT = 20005;
		/// <summary>
		/// This is the last code of the block, and 20007 is unused. None of these seven has a
		/// public static readonly twin below, so only this assembly, or one given access to its
		/// internals, can name them.
		/// </summary>
		internal const int _FILEPATH = 20006;
		/// <summary>
		/// EOF is 0, which is also default(int), so a newly allocated token-kind field or array
		/// slot reads as EOF until it is assigned. No new kind should be given 0.
		/// </summary>
		internal const int EOF = 0;
		/// <summary>
		/// From IDENT at 1, codes climb by exactly one per name up to XQUERY at 194. Within that
		/// run each code names exactly one field, and the field order here matches the numeric
		/// order.
		/// </summary>
		internal const int IDENT = 1;
		internal const int INTCON = 2;
		internal const int REALCON = 3;
		internal const int STRINGCON = 4;
		internal const int HEXCON = 5;
		internal const int COMMA = 6;
		internal const int LPAR = 7;
		internal const int RPAR = 8;
		internal const int SEMICOLON = 9;
		internal const int SLASH = 10;
		internal const int AT = 11;
		internal const int DOUBLEAT = 12;
		internal const int ASSIGN = 13;
		/// <summary>
		/// Short and long spellings such as ACC (15) and ACCEPT (16) get separate codes, so a
		/// comparison against one never matches the other. Code that treats them alike has to test
		/// both values.
		/// </summary>
		internal const int A = 14;
		internal const int ACC = 15;
		internal const int ACCEPT = 16;
		internal const int ALI = 17;
		internal const int ALIAS = 18;
		internal const int ALL = 19;
		internal const int ANALYTIC = 20;
		internal const int APP = 21;
		internal const int APPEND = 22;
		internal const int ARCHIVE = 23;
		internal const int ATTR = 24;
		internal const int ATTRIBUTE = 25;
		internal const int AVG = 26;
		internal const int BINARY_DOUBLE = 27;
		internal const int BINARY_FLOAT = 28;
		internal const int BODY = 29;
		internal const int BOLD = 30;
		internal const int BTI = 31;
		internal const int BTITLE = 32;
		internal const int BRE = 33;
		internal const int BREAK = 34;
		internal const int BREAKS = 35;
		internal const int BUFF = 36;
		internal const int BUFFER = 37;
		/// <summary>
		/// Single-letter names such as C, L, R and S are ordinary entries with their own codes.
		/// Nothing in this class links them to any longer name.
		/// </summary>
		internal const int C = 38;
		internal const int CE = 39;
		internal const int CLASS = 40;
		internal const int CENTER = 41;
		internal const int CENTRE = 42;
		internal const int CHAR = 43;
		internal const int CHANGE = 44;
		internal const int CL = 45;
		internal const int CLE = 46;
		internal const int CLEAR = 47;
		internal const int COL = 48;
		internal const int COLUMN = 49;
		internal const int COLUMNS = 50;
		internal const int COMMIT = 51;
		internal const int COMP = 52;
		internal const int COMPUTE = 53;
		internal const int COMPUTES = 54;
		internal const int CONTINUE = 55;
		internal const int CON_ID = 56;
		internal const int CON_NAME = 57;
		internal const int COU = 58;
		internal const int COUNT = 59;
		internal const int CRE = 60;
		internal const int CREATE = 61;
		internal const int DATE = 62;
		internal const int DEF = 63;
		internal const int DEFAULT = 64;
		internal const int DEFINE = 65;
		internal const int DIMENSION = 66;
		internal const int DUP = 67;
		internal const int DUPLICATES = 68;
		internal const int EDITION = 69;
		internal const int ENTMAP = 70;
		internal const int ERR = 71;
		internal const int ERRORS = 72;
		internal const int EXIT = 73;
		internal const int FAILURE = 74;
		internal const int FOLD_AFTER = 75;
		internal const int FOLD_BEFORE = 76;
		internal const int FOR = 77;
		internal const int FORMAT = 78;
		internal const int FUNCTION = 79;
		internal const int HEADING = 80;
		internal const int HIDE = 81;
		internal const int HIERARCHY = 82;
		internal const int HO = 83;
		internal const int HOST = 84;
		internal const int HISTORY = 85;
		internal const int JAVA = 86;
		internal const int JUSTIFY = 87;
		internal const int L = 88;
		internal const int LAB = 89;
		internal const int LABEL = 90;
		internal const int LE = 91;
		internal const int LEFT = 92;
		internal const int LIKE = 93;
		internal const int LIST = 94;
		internal const int LNO = 95;
		internal const int LOBPREF = 96;
		internal const int LOBPREFETCH = 97;
		internal const int LOG = 98;
		internal const int MAX = 99;
		internal const int MAXIMUM = 100;
		internal const int MIN = 101;
		internal const int MINIMUM = 102;
		internal const int NEWLINE = 103;
		internal const int NEW_VALUE = 104;
		internal const int NODUP = 105;
		internal const int NODUPLICATES = 106;
		internal const int NONE = 107;
		internal const int NOPR = 108;
		internal const int NOPRI = 109;
		internal const int NOPRINT = 110;
		internal const int NOPROMPT = 111;
		internal const int NULL = 112;
		internal const int NUM = 113;
		internal const int NUMBER = 114;
		internal const int OF = 115;
		internal const int OFF = 116;
		internal const int OLD_VALUE = 117;
		internal const int ON = 118;
		internal const int OSERROR = 119;
		internal const int OUT = 120;
		internal const int PACKAGE = 121;
		internal const int PAGE = 122;
		internal const int PARAMETER = 123;
		internal const int PARAMETERS = 124;
		internal const int PDBS = 125;
		internal const int PNO = 126;
		internal const int PRI = 127;
		internal const int PRINT = 128;
		internal const int PRO = 129;
		internal const int PROCEDURE = 130;
		internal const int PROMPT = 131;
		internal const int QUIT = 132;
		internal const int R = 133;
		internal const int RECYC = 134;
		internal const int RECYCLEBIN = 135;
		internal const int REL = 136;
		internal const int RELEASE = 137;
		internal const int REM = 138;
		internal const int REMARK = 139;
		internal const int REP = 140;
		internal const int REPH = 141;
		internal const int REPHEADER = 142;
		internal const int REPF = 143;
		internal const int REPFOOTER = 144;
		internal const int REPLACE = 145;
		internal const int REPORT = 146;
		internal const int RIGHT = 147;
		internal const int ROLLBACK = 148;
		internal const int ROW = 149;
		internal const int ROWREF = 150;
		internal const int ROWREFETCH = 151;
		internal const int S = 152;
		internal const int SCR = 153;
		internal const int SCREEN = 154;
		internal const int SET = 155;
		internal const int SGA = 156;
		internal const int SHO = 157;
		internal const int SHOW = 158;
		internal const int SKI = 159;
		internal const int SKIP = 160;
		internal const int SPO = 161;
		internal const int SPOO = 162;
		internal const int SPOOL = 163;
		internal const int SQL = 164;
		internal const int SPPARAMETER = 165;
		internal const int SPPARAMETERS = 166;
		internal const int SQLCODE = 167;
		internal const int SQLERROR = 168;
		internal const int START = 169;
		internal const int STATEMENTC = 170;
		internal const int STATEMENTCACHE = 171;
		internal const int STD = 172;
		internal const int SUCCESS = 173;
		internal const int SUM = 174;
		internal const int TAB = 175;
		internal const int TIMI = 176;
		internal const int TIMING = 177;
		internal const int TYPE = 178;
		internal const int TRIGGER = 179;
		internal const int TRU = 180;
		internal const int TRUNCATED = 181;
		internal const int TTI = 182;
		internal const int TTITLE = 183;
		internal const int USER = 184;
		internal const int VAR = 185;
		internal const int VARIANCE = 186;
		internal const int VIEW = 187;
		internal const int WARNING = 188;
		internal const int WHENEVER = 189;
		internal const int WRA = 190;
		/// <summary>
		/// WRAPPED2 at 191 is a different kind from _WRAPPED at 20002. The two share part of a name
		/// but not a value, and only WRAPPED2 has a public twin.
		/// </summary>
		internal const int WRAPPED2 = 191;
		internal const int WOR = 192;
		internal const int WORD_WRAPPED = 193;
		/// <summary>
		/// XQUERY at 194 ends the gap-free run. No name in either list has the value 195, so a
		/// table indexed from 0 to Extent has one slot that no named kind fills.
		/// </summary>
		internal const int XQUERY = 194;
		/// <summary>
		/// These last two codes sit just above the gap. 197 is the highest code below the 20000
		/// block and is the value that Extent repeats.
		/// </summary>
		internal const int LINECOMMENT = 196;
		internal const int SPECIALWHITESPACECOMMENT = 197;

		/// <summary>
		/// These static readonly fields are read at run time. Assemblies compiled against them
		/// therefore pick up a changed value without recompiling, but the fields cannot be used as
		/// switch case labels. The internal consts can be used as case labels, and their values are
		/// copied into each caller at compile time, so a changed const only takes effect in code
		/// that is rebuilt.
		/// </summary>
		public static readonly int _EOF = 0;
		public static readonly int _IDENT = 1;
		public static readonly int _INTCON = 2;
		public static readonly int _REALCON = 3;
		public static readonly int _STRINGCON = 4;
		public static readonly int _HEXCON = 5;
		public static readonly int _COMMA = 6;
		public static readonly int _LPAR = 7;
		public static readonly int _RPAR = 8;
		public static readonly int _SEMICOLON = 9;
		public static readonly int _SLASH = 10;
		public static readonly int _AT = 11;
		public static readonly int _DOUBLEAT = 12;
		public static readonly int _ASSIGN = 13;
		/// <summary>
		/// The public list keeps the same order and numbering as the internal one: _A is 14 like A,
		/// and _XQUERY is 194 like XQUERY. If the two ever differed, the mismatch would show only
		/// at run time, wherever a public value is compared with an internal one.
		/// </summary>
		public static readonly int _A = 14;
		public static readonly int _ACC = 15;
		public static readonly int _ACCEPT = 16;
		public static readonly int _ALI = 17;
		public static readonly int _ALIAS = 18;
		public static readonly int _ALL = 19;
		public static readonly int _ANALYTIC = 20;
		public static readonly int _APP = 21;
		public static readonly int _APPEND = 22;
		public static readonly int _ARCHIVE = 23;
		public static readonly int _ATTR = 24;
		public static readonly int _ATTRIBUTE = 25;
		public static readonly int _AVG = 26;
		public static readonly int _BINARY_DOUBLE = 27;
		public static readonly int _BINARY_FLOAT = 28;
		public static readonly int _BODY = 29;
		public static readonly int _BOLD = 30;
		public static readonly int _BTI = 31;
		public static readonly int _BTITLE = 32;
		public static readonly int _BRE = 33;
		public static readonly int _BREAK = 34;
		public static readonly int _BREAKS = 35;
		public static readonly int _BUFF = 36;
		public static readonly int _BUFFER = 37;
		public static readonly int _C = 38;
		public static readonly int _CE = 39;
		public static readonly int _CLASS = 40;
		public static readonly int _CENTER = 41;
		public static readonly int _CENTRE = 42;
		public static readonly int _CHAR = 43;
		public static readonly int _CHANGE = 44;
		public static readonly int _CL = 45;
		public static readonly int _CLE = 46;
		public static readonly int _CLEAR = 47;
		public static readonly int _COL = 48;
		public static readonly int _COLUMN = 49;
		public static readonly int _COLUMNS = 50;
		public static readonly int _COMMIT = 51;
		public static readonly int _COMP = 52;
		public static readonly int _COMPUTE = 53;
		public static readonly int _COMPUTES = 54;
		public static readonly int _CONTINUE = 55;
		public static readonly int _CON_ID = 56;
		public static readonly int _CON_NAME = 57;
		public static readonly int _COU = 58;
		public static readonly int _COUNT = 59;
		public static readonly int _CRE = 60;
		public static readonly int _CREATE = 61;
		public static readonly int _DATE = 62;
		public static readonly int _DEF = 63;
		public static readonly int _DEFAULT = 64;
		public static readonly int _DEFINE = 65;
		public static readonly int _DIMENSION = 66;
		public static readonly int _DUP = 67;
		public static readonly int _DUPLICATES = 68;
		public static readonly int _EDITION = 69;
		public static readonly int _ENTMAP = 70;
		public static readonly int _ERR = 71;
		public static readonly int _ERRORS = 72;
		public static readonly int _EXIT = 73;
		public static readonly int _FAILURE = 74;
		public static readonly int _FOLD_AFTER = 75;
		public static readonly int _FOLD_BEFORE = 76;
		public static readonly int _FOR = 77;
		public static readonly int _FORMAT = 78;
		public static readonly int _FUNCTION = 79;
		public static readonly int _HEADING = 80;
		public static readonly int _HIDE = 81;
		public static readonly int _HIERARCHY = 82;
		public static readonly int _HO = 83;
		public static readonly int _HOST = 84;
		public static readonly int _HISTORY = 85;
		public static readonly int _JAVA = 86;
		public static readonly int _JUSTIFY = 87;
		public static readonly int _L = 88;
		public static readonly int _LAB = 89;
		public static readonly int _LABEL = 90;
		public static readonly int _LE = 91;
		public static readonly int _LEFT = 92;
		public static readonly int _LIKE = 93;
		public static readonly int _LIST = 94;
		public static readonly int _LNO = 95;
		public static readonly int _LOBPREF = 96;
		public static readonly int _LOBPREFETCH = 97;
		public static readonly int _LOG = 98;
		public static readonly int _MAX = 99;
		public static readonly int _MAXIMUM = 100;
		public static readonly int _MIN = 101;
		public static readonly int _MINIMUM = 102;
		public static readonly int _NEWLINE = 103;
		public static readonly int _NEW_VALUE = 104;
		public static readonly int _NODUP = 105;
		public static readonly int _NODUPLICATES = 106;
		public static readonly int _NONE = 107;
		public static readonly int _NOPR = 108;
		public static readonly int _NOPRI = 109;
		public static readonly int _NOPRINT = 110;
		public static readonly int _NOPROMPT = 111;
		public static readonly int _NULL = 112;
		public static readonly int _NUM = 113;
		public static readonly int _NUMBER = 114;
		public static readonly int _OF = 115;
		public static readonly int _OFF = 116;
		public static readonly int _OLD_VALUE = 117;
		public static readonly int _ON = 118;
		public static readonly int _OSERROR = 119;
		public static readonly int _OUT = 120;
		public static readonly int _PACKAGE = 121;
		public static readonly int _PAGE = 122;
		public static readonly int _PARAMETER = 123;
		public static readonly int _PARAMETERS = 124;
		public static readonly int _PDBS = 125;
		public static readonly int _PNO = 126;
		public static readonly int _PRI = 127;
		public static readonly int _PRINT = 128;
		public static readonly int _PRO = 129;
		public static readonly int _PROCEDURE = 130;
		public static readonly int _PROMPT = 131;
		public static readonly int _QUIT = 132;
		public static readonly int _R = 133;
		public static readonly int _RECYC = 134;
		public static readonly int _RECYCLEBIN = 135;
		public static readonly int _REL = 136;
		public static readonly int _RELEASE = 137;
		public static readonly int _REM = 138;
		public static readonly int _REMARK = 139;
		public static readonly int _REP = 140;
		public static readonly int _REPH = 141;
		public static readonly int _REPHEADER = 142;
		public static readonly int _REPF = 143;
		public static readonly int _REPFOOTER = 144;
		public static readonly int _REPLACE = 145;
		public static readonly int _REPORT = 146;
		public static readonly int _RIGHT = 147;
		public static readonly int _ROLLBACK = 148;
		public static readonly int _ROW = 149;
		public static readonly int _ROWREF = 150;
		public static readonly int _ROWREFETCH = 151;
		/// <summary>
		/// _S at 152 mirrors S. Like the other one- and two-letter names it is exposed publicly,
		/// unlike the 20000 block, which has no public form.
		/// </summary>
		public static readonly int _S = 152;
		public static readonly int _SCR = 153;
		public static readonly int _SCREEN = 154;
		public static readonly int _SET = 155;
		public static readonly int _SGA = 156;
		public static readonly int _SHO = 157;
		public static readonly int _SHOW = 158;
		public static readonly int _SKI = 159;
		public static readonly int _SKIP = 160;
		public static readonly int _SPO = 161;
		public static readonly int _SPOO = 162;
		public static readonly int _SPOOL = 163;
		public static readonly int _SQL = 164;
		public static readonly int _SPPARAMETER = 165;
		public static readonly int _SPPARAMETERS = 166;
		public static readonly int _SQLCODE = 167;
		public static readonly int _SQLERROR = 168;
		public static readonly int _START = 169;
		public static readonly int _STATEMENTC = 170;
		public static readonly int _STATEMENTCACHE = 171;
		public static readonly int _STD = 172;
		public static readonly int _SUCCESS = 173;
		public static readonly int _SUM = 174;
		public static readonly int _TAB = 175;
		public static readonly int _TIMI = 176;
		public static readonly int _TIMING = 177;
		public static readonly int _TYPE = 178;
		public static readonly int _TRIGGER = 179;
		public static readonly int _TRU = 180;
		public static readonly int _TRUNCATED = 181;
		public static readonly int _TTI = 182;
		public static readonly int _TTITLE = 183;
		public static readonly int _USER = 184;
		public static readonly int _VAR = 185;
		public static readonly int _VARIANCE = 186;
		public static readonly int _VIEW = 187;
		public static readonly int _WARNING = 188;
		public static readonly int _WHENEVER = 189;
		public static readonly int _WRA = 190;
		public static readonly int _WRAPPED2 = 191;
		public static readonly int _WOR = 192;
		public static readonly int _WORD_WRAPPED = 193;
		public static readonly int _XQUERY = 194;
		/// <summary>
		/// _LINECOMMENT is 196 like its internal twin. 195 is skipped here as well, which keeps the
		/// two lists aligned across the gap.
		/// </summary>
		public static readonly int _LINECOMMENT = 196;
		public static readonly int _SPECIALWHITESPACECOMMENT = 197;
		/// <summary>
		/// Extent is a literal equal to the highest public code; it is not computed from the
		/// fields, so adding a kind above 197 means raising it by hand. An array of Extent + 1
		/// entries covers codes 0 to 197, including the unused 195, while the 20000 block stays
		/// outside that range.
		/// </summary>
		public static readonly int Extent = 197;
		#endregion
	}
}
