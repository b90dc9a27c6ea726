/*
 * Assigns a fixed integer code to each Jupyter AST node kind and publishes the same numbers twice:
 * as internal compile-time constants prefixed with an underscore, and as public static readonly
 * fields. The codes form three consecutive blocks, 0–15, 16–21 and 22–28. Each of the first two
 * blocks is closed by a boundary constant that repeats the value of its last member, and
 * _LastValue repeats the top code, 28. Only the internal constants are compile-time values, so
 * only they can serve as case labels or in other constant expressions. The public fields are read
 * at run time, which is how JupyterTaggedConstants derives its tagged codes.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    [ExcludeFromCodeCoverageAttribute]
    public class JupyterConstants 
    {
        /// <summary>
        /// The first block runs from 0 through 15; inserting a kind anywhere means renumbering
        /// every later constant and moving the boundary values that follow it.
        /// </summary>
        internal const int _ArrayPythonElement = 0;  //ArrayPythonElement
        internal const int _ArrayScalaElement = 1;  //ArrayScalaElement
        internal const int _ArraySqlElement = 2;  //ArraySqlElement
        internal const int _MagicStringGeneralElement = 3;  //MagicStringGeneralElement
        internal const int _MagicStringPythonElement = 4;  //MagicStringPythonElement
        internal const int _MagicStringScalaElement = 5;  //MagicStringScalaElement
        internal const int _MagicStringSqlElement = 6;  //MagicStringSqlElement
        internal const int _StringPythonElement = 7;  //StringPythonElement
        internal const int _StringScalaElement = 8;  //StringScalaElement
        internal const int _StringSqlElement = 9;  //StringSqlElement
        internal const int _CodeCell = 10;  //CodeCell
        internal const int _MagicCommand = 11;  //MagicCommand
        internal const int _MagicPythonCommand = 12;  //MagicPythonCommand
        internal const int _MagicScalaCommand = 13;  //MagicScalaCommand
        internal const int _MagicSqlCommand = 14;  //MagicSqlCommand
        internal const int _MarkdownCell = 15;  //MarkdownCell
        /// <summary>
        /// Equal to _MarkdownCell rather than one past it, so a range test on this block must be
        /// inclusive: code &lt;= LastCompoundValue accepts 15 (MarkdownCell) and rejects 16
        /// (_MagicId).
        /// </summary>
        internal const int LastCompoundValue = 15;
        /// <summary>
        /// The second block, 16 through 21, starts right after LastCompoundValue.
        /// </summary>
        internal const int _MagicId = 16;  //MagicId
        internal const int _Punctuator = 17;  //Punctuator
        internal const int _PythonKeyword = 18;  //PythonKeyword
        internal const int _ScalaKeyword = 19;  //ScalaKeyword
        internal const int _SqlKeyword = 20;  //SqlKeyword
        internal const int _Text = 21;  //Text
        /// <summary>
        /// Closes the second block inclusively at 21, the value of _Text.
        /// </summary>
        internal const int _LastLeafValue = 21;
        internal const int _Atom = 22;
        internal const int _Element = 23;
        internal const int _MagicStringElement = 24;
        internal const int _PythonElement = 25;
        internal const int _ScalaElement = 26;
        internal const int _SqlElement = 27;
        internal const int _Compound = 28;
        /// <summary>
        /// Highest assigned code; since every value from 0 to 28 is used by exactly one node kind,
        /// a table indexed by code needs _LastValue + 1 = 29 slots.
        /// </summary>
        internal const int _LastValue = 28;
        // constants
        public static readonly int ArrayPythonElement = _ArrayPythonElement;
        /// <summary>
        /// The boundary constants have no public counterpart, so code outside the assembly sees
        /// only the node-kind codes.
        /// </summary>
        public static readonly int ArrayScalaElement = _ArrayScalaElement;
        public static readonly int ArraySqlElement = _ArraySqlElement;
        public static readonly int MagicStringGeneralElement = _MagicStringGeneralElement;
        public static readonly int MagicStringPythonElement = _MagicStringPythonElement;
        public static readonly int MagicStringScalaElement = _MagicStringScalaElement;
        public static readonly int MagicStringSqlElement = _MagicStringSqlElement;
        public static readonly int StringPythonElement = _StringPythonElement;
        public static readonly int StringScalaElement = _StringScalaElement;
        public static readonly int StringSqlElement = _StringSqlElement;
        public static readonly int CodeCell = _CodeCell;
        public static readonly int MagicCommand = _MagicCommand;
        public static readonly int MagicPythonCommand = _MagicPythonCommand;
        public static readonly int MagicScalaCommand = _MagicScalaCommand;
        public static readonly int MagicSqlCommand = _MagicSqlCommand;
        public static readonly int MarkdownCell = _MarkdownCell;
        public static readonly int MagicId = _MagicId;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int PythonKeyword = _PythonKeyword;
        public static readonly int ScalaKeyword = _ScalaKeyword;
        public static readonly int SqlKeyword = _SqlKeyword;
        public static readonly int Text = _Text;
        public static readonly int Atom = _Atom;
        public static readonly int Element = _Element;
        public static readonly int MagicStringElement = _MagicStringElement;
        public static readonly int PythonElement = _PythonElement;
        public static readonly int ScalaElement = _ScalaElement;
        public static readonly int SqlElement = _SqlElement;
        public static readonly int Compound = _Compound;
    }
}
