/*
 * Assigns an integer type id to each script AST node kind in three consecutive ranges: compound
 * statement kinds 0 to 11, leaf token kinds 12 to 17 and the remaining kinds 18 to 22. Internal
 * constants hold the values, and public static readonly fields expose the same numbers to callers.
 * Node classes return these ids from their AstType overrides and their builders' TypeId, so
 * SfsSet, for example, reports 9.
 */
namespace Miberia.SnowFlake.Script.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;

    [ExcludeFromCodeCoverage()]
    public class SfsConstants
    {
        /// <summary>
        /// Compound kinds take ids 0 through 11, and LastCompoundValue repeats the highest of them.
        /// Inserting a kind here means renumbering every later constant and moving each Last marker
        /// with it.
        /// </summary>
        internal const int _EmptyStat = 0;
        internal const int _StatWithTermination = 1;
        internal const int _Unit = 2;
        internal const int _AssignmentStatement = 3;
        internal const int _Define = 4;
        internal const int _Load = 5;
        internal const int _Options = 6;
        internal const int _Print = 7;
        internal const int _ScriptStatement = 8;
        internal const int _Set = 9;
        internal const int _Spool = 10;
        internal const int _System = 11;
        internal const int LastCompoundValue = 11;

    
        /// <summary>
        /// Leaf kinds start at 12, one past LastCompoundValue, and run to _LastLeafValue, 17.
        /// </summary>
        internal const int _Ident = 12;
        internal const int _Keyword = 13;
        internal const int _Punctuator = 14;
        internal const int _StatementTermination = 15;
        internal const int _TextArgument = 16;
        internal const int _Whitespace = 17;
        internal const int _LastLeafValue = 17;
    
        /// <summary>
        /// The last range continues at 18, directly after _LastLeafValue, and _LastValue, 22, is
        /// the highest id in the whole table.
        /// </summary>
        internal const int _Atom = 18;
        internal const int _TextComment = 19;
        internal const int _Comment = 20;
        internal const int _Compound = 21;
        internal const int _Stat = 22;
        internal const int _LastValue = 22;
   
        /// <summary>
        /// These are static readonly fields, not const. Code in other assemblies therefore reads
        /// the value at run time instead of compiling the number into itself.
        /// </summary>
        public static readonly int EmptyStat = _EmptyStat;

        public static readonly int StatWithTermination = _StatWithTermination;

        public static readonly int Unit = _Unit;

        public static readonly int AssignmentStatement = _AssignmentStatement;

        public static readonly int Define = _Define;

        public static readonly int Load = _Load;

        public static readonly int Options = _Options;

        public static readonly int Print = _Print;

        public static readonly int ScriptStatement = _ScriptStatement;

        public static readonly int Set = _Set;

        public static readonly int Spool = _Spool;

        public static readonly int System = _System;

        public static readonly int Ident = _Ident;

        public static readonly int Keyword = _Keyword;

        public static readonly int Punctuator = _Punctuator;

        public static readonly int StatementTermination = _StatementTermination;

        public static readonly int TextArgument = _TextArgument;

        public static readonly int Whitespace = _Whitespace;

        public static readonly int Atom = _Atom;

        public static readonly int TextComment = _TextComment;

        public static readonly int Comment = _Comment;

        public static readonly int Compound = _Compound;

        public static readonly int Stat = _Stat;
    }
}
