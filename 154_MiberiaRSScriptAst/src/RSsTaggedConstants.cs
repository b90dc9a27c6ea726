/*
 * Gives each node kind a tagged code by OR-ing zero into its plain code from RSsConstants. OR with
 * zero leaves a number unchanged, so each tagged value equals its plain one; for example, Stat is
 * 0 | 14 = 14.
 */
using System.Collections.Immutable;
using Miberia.RS.Script.Ast;


namespace Miberia.RS.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class RSsTaggedConstants
	{
		
		/// <summary>
		/// This is zero, the same value that each field below ORs in.
		/// </summary>
		private const int ExtentMask = 0;
		
		/// <summary>
		/// The RSsConstants fields are static readonly, so reading them here runs that class's
		/// initializer first, and the values are set before they are combined.
		/// </summary>
		public static readonly int EmtpyStat = 0 | RSsConstants.EmtpyStat;
		public static readonly int StatWithTermination = 0 | RSsConstants.StatWithTermination;
		public static readonly int Unit = 0 | RSsConstants.Unit;
		
		public static readonly int Comma = 0 | RSsConstants.Comma;
		public static readonly int Ident = 0 | RSsConstants.Ident;
		public static readonly int Keyword = 0 | RSsConstants.Keyword;
		public static readonly int Literal = 0 | RSsConstants.Literal;
		public static readonly int Operator = 0 | RSsConstants.Operator;
		public static readonly int Punctuator = 0 | RSsConstants.Punctuator;
		public static readonly int Whitespace = 0 | RSsConstants.Whitespace;
		
		public static readonly int TextComment = 0 | RSsConstants.TextComment;
		public static readonly int Atom = 0 | RSsConstants.Atom;
		public static readonly int Comment = 0 | RSsConstants.Comment;
		
		public static readonly int Compound = 0 | RSsConstants.Compound;
		public static readonly int Stat = 0 | RSsConstants.Stat;
	}
}
