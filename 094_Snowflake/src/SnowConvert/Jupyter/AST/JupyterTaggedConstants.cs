/*
 * Derives a second set of node-kind codes by setting bit 16 on each code from JupyterConstants,
 * giving every kind a tagged variant that keeps the plain code in its low 16 bits. All plain codes
 * are at most 28, so the OR never touches the mask bit and acts like adding 65536. The boundary
 * constants have no tagged counterpart. These fields are static readonly and read
 * JupyterConstants' public fields when the type is initialized, so they are not compile-time
 * constants either.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    [ExcludeFromCodeCoverageAttribute]
    public class JupyterTaggedConstants 
    {
        /// <summary>
        /// 65536 is 2^16, a single bit just above the 16-bit range, so code &amp; 0xFFFF recovers
        /// the plain kind and code &amp; ExtentMask tests for the tag.
        /// </summary>
        private const int ExtentMask = 65536;
        // constants
        public static readonly int ArrayPythonElement = (ExtentMask | JupyterConstants.ArrayPythonElement);
        public static readonly int ArrayScalaElement = (ExtentMask | JupyterConstants.ArrayScalaElement);
        public static readonly int ArraySqlElement = (ExtentMask | JupyterConstants.ArraySqlElement);
        public static readonly int MagicStringGeneralElement = (ExtentMask | JupyterConstants.MagicStringGeneralElement);
        public static readonly int MagicStringPythonElement = (ExtentMask | JupyterConstants.MagicStringPythonElement);
        public static readonly int MagicStringScalaElement = (ExtentMask | JupyterConstants.MagicStringScalaElement);
        public static readonly int MagicStringSqlElement = (ExtentMask | JupyterConstants.MagicStringSqlElement);
        public static readonly int StringPythonElement = (ExtentMask | JupyterConstants.StringPythonElement);
        public static readonly int StringScalaElement = (ExtentMask | JupyterConstants.StringScalaElement);
        public static readonly int StringSqlElement = (ExtentMask | JupyterConstants.StringSqlElement);
        /// <summary>
        /// For example, CodeCell: 65536 | 10 = 65546, and 65546 &amp; 0xFFFF gives back 10.
        /// </summary>
        public static readonly int CodeCell = (ExtentMask | JupyterConstants.CodeCell);
        public static readonly int MagicCommand = (ExtentMask | JupyterConstants.MagicCommand);
        public static readonly int MagicPythonCommand = (ExtentMask | JupyterConstants.MagicPythonCommand);
        public static readonly int MagicScalaCommand = (ExtentMask | JupyterConstants.MagicScalaCommand);
        public static readonly int MagicSqlCommand = (ExtentMask | JupyterConstants.MagicSqlCommand);
        public static readonly int MarkdownCell = (ExtentMask | JupyterConstants.MarkdownCell);
        public static readonly int MagicId = (ExtentMask | JupyterConstants.MagicId);
        public static readonly int Punctuator = (ExtentMask | JupyterConstants.Punctuator);
        public static readonly int PythonKeyword = (ExtentMask | JupyterConstants.PythonKeyword);
        public static readonly int ScalaKeyword = (ExtentMask | JupyterConstants.ScalaKeyword);
        public static readonly int SqlKeyword = (ExtentMask | JupyterConstants.SqlKeyword);
        public static readonly int Text = (ExtentMask | JupyterConstants.Text);
        public static readonly int Atom = (ExtentMask | JupyterConstants.Atom);
        public static readonly int Element = (ExtentMask | JupyterConstants.Element);
        public static readonly int MagicStringElement = (ExtentMask | JupyterConstants.MagicStringElement);
        public static readonly int PythonElement = (ExtentMask | JupyterConstants.PythonElement);
        public static readonly int ScalaElement = (ExtentMask | JupyterConstants.ScalaElement);
        public static readonly int SqlElement = (ExtentMask | JupyterConstants.SqlElement);
        /// <summary>
        /// Highest tagged code: 65536 | 28 = 65564.
        /// </summary>
        public static readonly int Compound = (ExtentMask | JupyterConstants.Compound);
    }
}
