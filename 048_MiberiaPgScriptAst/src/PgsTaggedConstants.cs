// Added: PgsTaggedConstants of the Pg script AST is used by the first commit (048's language services,
// 207 NzsLanguageServices) but not held by it; written on the pattern of its generated twin
// RSsTaggedConstants of 154_MiberiaRSScriptAst.
namespace Miberia.Pg.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PgsTaggedConstants
	{
		/// <summary>
		/// ExtentMask is 0 (the Pg script language is extent 1 of its own chain but its tags carry no
		/// extent bits), so each tagged value equals the plain kind in PgsConstants.
		/// </summary>
		private const int ExtentMask = 0;
		
		public static readonly int CommandOption = ExtentMask | PgsConstants.CommandOption;
		public static readonly int EmtpyStat = ExtentMask | PgsConstants.EmtpyStat;
		public static readonly int StatWithTermination = ExtentMask | PgsConstants.StatWithTermination;
		public static readonly int Unit = ExtentMask | PgsConstants.Unit;
		
		public static readonly int Comma = ExtentMask | PgsConstants.Comma;
		public static readonly int Ident = ExtentMask | PgsConstants.Ident;
		public static readonly int Keyword = ExtentMask | PgsConstants.Keyword;
		public static readonly int Literal = ExtentMask | PgsConstants.Literal;
		public static readonly int Operator = ExtentMask | PgsConstants.Operator;
		public static readonly int Punctuator = ExtentMask | PgsConstants.Punctuator;
		public static readonly int Whitespace = ExtentMask | PgsConstants.Whitespace;
		
		public static readonly int TextComment = ExtentMask | PgsConstants.TextComment;
		public static readonly int Atom = ExtentMask | PgsConstants.Atom;
		public static readonly int Comment = ExtentMask | PgsConstants.Comment;
		
		public static readonly int Compound = ExtentMask | PgsConstants.Compound;
		public static readonly int Stat = ExtentMask | PgsConstants.Stat;
	}
}
