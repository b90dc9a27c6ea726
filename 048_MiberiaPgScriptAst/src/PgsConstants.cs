// Added: PgsConstants of the Pg script AST is used by the first commit (048's language services, matcher
// processor and template reader, 211 PgToSnow) but not held by it; written from those callers on the
// pattern of its generated twin RSsConstants of 154_MiberiaRSScriptAst, with CommandOption first among the
// compounds as PgsLanguageServices' CompoundNames and CompoundSets order them.
namespace Miberia.Pg.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PgsConstants
	{
		/// <summary>
		/// Kind numbers are contiguous from 0 to _LastValue: compound kinds first, then leaf tokens,
		/// then the named sets, in the order of PgsLanguageServices' CompoundSets.
		/// </summary>
		internal const int _CommandOption = 0;
		internal const int _EmtpyStat = 1;
		internal const int _StatWithTermination = 2;
		internal const int _Unit = 3;
		internal const int LastCompoundValue = _Unit;
		
		internal const int _Comma = 4;
		internal const int _Ident = 5;
		internal const int _Keyword = 6;
		internal const int _Literal = 7;
		internal const int _Operator = 8;
		internal const int _Punctuator = 9;
		internal const int _Whitespace = 10;
		internal const int _LastLeafValue = _Whitespace;
		
		internal const int _TextComment = 11;
		internal const int _Atom = 12;
		internal const int _Comment = 13;
		
		internal const int _Compound = 14;
		internal const int _Stat = 15;
		internal const int _LastValue = _Stat;
		
		/// <summary>
		/// Public read-only copies of the internal constants, with the same values.
		/// </summary>
		public static readonly int CommandOption = _CommandOption;
		public static readonly int EmtpyStat = _EmtpyStat;
		public static readonly int StatWithTermination = _StatWithTermination;
		public static readonly int Unit = _Unit;
		
		public static readonly int Comma = _Comma;
		public static readonly int Ident = _Ident;
		public static readonly int Keyword = _Keyword;
		public static readonly int Literal = _Literal;
		public static readonly int Operator = _Operator;
		public static readonly int Punctuator = _Punctuator;
		public static readonly int Whitespace = _Whitespace;
		
		public static readonly int TextComment = _TextComment;
		public static readonly int Atom = _Atom;
		public static readonly int Comment = _Comment;
		
		public static readonly int Compound = _Compound;
		public static readonly int Stat = _Stat;
	}
}
