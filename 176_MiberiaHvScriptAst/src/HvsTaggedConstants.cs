// Added: HvsTaggedConstants of the Hive script AST, used by the first commit (HvsLanguageServices' node
// sets) but not held by it; written on the pattern of its twins (048 PgsTaggedConstants, 154
// RSsTaggedConstants).
namespace Miberia.Hv.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class HvsTaggedConstants
	{
		/// <summary>
		/// ExtentMask is 0, as in the other script ASTs: each tagged value equals the plain kind in
		/// HvsConstants.
		/// </summary>
		private const int ExtentMask = 0;

		public static readonly int EmtpyStat = ExtentMask | HvsConstants.EmtpyStat;
		public static readonly int ShellCommand = ExtentMask | HvsConstants.ShellCommand;
		public static readonly int StatWithTermination = ExtentMask | HvsConstants.StatWithTermination;
		public static readonly int Unit = ExtentMask | HvsConstants.Unit;
		public static readonly int CommandOption = ExtentMask | HvsConstants.CommandOption;

		public static readonly int Comma = ExtentMask | HvsConstants.Comma;
		public static readonly int Ident = ExtentMask | HvsConstants.Ident;
		public static readonly int Keyword = ExtentMask | HvsConstants.Keyword;
		public static readonly int Literal = ExtentMask | HvsConstants.Literal;
		public static readonly int Operator = ExtentMask | HvsConstants.Operator;
		public static readonly int Punctuator = ExtentMask | HvsConstants.Punctuator;
		public static readonly int ShellCommandKeyword = ExtentMask | HvsConstants.ShellCommandKeyword;
		public static readonly int Whitespace = ExtentMask | HvsConstants.Whitespace;

		public static readonly int TextComment = ExtentMask | HvsConstants.TextComment;
		public static readonly int Stat = ExtentMask | HvsConstants.Stat;
		public static readonly int Atom = ExtentMask | HvsConstants.Atom;
		public static readonly int Comment = ExtentMask | HvsConstants.Comment;
		public static readonly int Compound = ExtentMask | HvsConstants.Compound;
	}
}
