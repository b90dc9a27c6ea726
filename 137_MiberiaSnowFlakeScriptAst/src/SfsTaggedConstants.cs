/*
 * Gives each syntax node kind a static integer tag, formed by a bitwise OR of ExtentMask with the
 * matching SfsConstants value.
 */
namespace Miberia.SnowFlake.Script.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    [ExcludeFromCodeCoverage]
    public class SfsTaggedConstants
    {
        /// <summary>
        /// With ExtentMask at 0, every OR leaves the constant unchanged. For example, if
        /// SfsConstants.Unit were 5, then 0 | 5 gives 5, so each tag equals its SfsConstants value.
        /// </summary>
        const int ExtentMask = 0;
        /// <summary>
        /// The fields are static readonly, not const, so their values are computed once when the
        /// class is initialized and are not built into callers at compile time.
        /// </summary>
        public static readonly int EmptyStat = ExtentMask | SfsConstants.EmptyStat;
        public static readonly int StatWithTermination = ExtentMask | SfsConstants.StatWithTermination;
        public static readonly int Unit = ExtentMask | SfsConstants.Unit;
        public static readonly int AssignmentStatement = ExtentMask | SfsConstants.AssignmentStatement;
        public static readonly int Define = ExtentMask | SfsConstants.Define;
        public static readonly int Load = ExtentMask | SfsConstants.Load;
        public static readonly int Options = ExtentMask | SfsConstants.Options;
        public static readonly int Print = ExtentMask | SfsConstants.Print;
        public static readonly int ScriptStatement = ExtentMask | SfsConstants.ScriptStatement;
        public static readonly int Set = ExtentMask | SfsConstants.Set;
        public static readonly int Spool = ExtentMask | SfsConstants.Spool;
        public static readonly int System = ExtentMask | SfsConstants.System;
        public static readonly int Ident = ExtentMask | SfsConstants.Ident;
        public static readonly int Keyword = ExtentMask | SfsConstants.Keyword;
        public static readonly int Punctuator = ExtentMask | SfsConstants.Punctuator;
        public static readonly int StatementTermination = ExtentMask | SfsConstants.StatementTermination;
        public static readonly int TextArgument = ExtentMask | SfsConstants.TextArgument;
        /// <summary>
        /// The tags from Whitespace through Stat cover trivia, comments and general node
        /// categories, not only the nodes that SfsEmit builds.
        /// </summary>
        public static readonly int Whitespace = ExtentMask | SfsConstants.Whitespace;
        public static readonly int Atom = ExtentMask | SfsConstants.Atom;
        public static readonly int TextComment = ExtentMask | SfsConstants.TextComment;
        public static readonly int Comment = ExtentMask | SfsConstants.Comment;
        public static readonly int Compound = ExtentMask | SfsConstants.Compound;
        public static readonly int Stat = ExtentMask | SfsConstants.Stat;
    }
}
