/*
 * Represents a Spark keyword as an atom whose identity is a Keyword code stored in a ushort, so
 * codes must fit in 0 to 65535. SetKind stores the code and, when asked, returns its text from
 * SparkKeywordExt.Values, which is indexed by the numeric Keyword value. Structural equality
 * compares only that code. SparkKeywordExt builds its table once by appending Spark-only words to
 * the Hv keyword table, and it refuses to initialize if the total length differs from the expected
 * enum size.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a read-only keyword <see cref="PlainAtom"/> node.
    /// </summary>
    public class SparkKeyword : SparkAtom
    {
        /// <summary/>
        private ushort kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkKeyword() { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        public static explicit operator SparkKeyword(Keyword keyword) { return SparkEmit.Instance.Keyword(keyword); }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Keyword;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Keyword Kind => (Keyword)kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) { kind = (ushort)value; return getText ? SparkKeywordExt.ToText((Keyword)kind) : null; }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Only kind is compared, so source text is ignored, and any SparkKeyword subclass with
            // the same code (a SparkSetDropKeyword, say) is equal; null or a non-keyword gives
            // false.
            var t = other as SparkKeyword;
            return t != null && t.kind == kind;
        }
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765354954L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparkKeyword>
        {
            /// <inheritdoc/>
            protected override SparkKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a blank keyword whose kind is still the default 0.
                var node = new SparkKeyword();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
    /// <summary>
    /// Provides helper methods to map between <see cref="Keyword"/> enumeration and its contextual
    /// text.
    /// </summary>
    public static class SparkKeywordExt
    {
        /// <summary>
        /// Entry i holds the text of the Keyword whose numeric value is i, so entry order is set by
        /// the enum, not by the alphabet.
        /// </summary>
        public static readonly string[] Values;

        static SparkKeywordExt()
        {
            // The Hv table comes first and the 34 Spark words follow in enum order, so
            // HvKeywordExt.Values must hold 700 entries, putting BINARYFILE at index 700 and LAST
            // at 733; reordering or inserting here shifts the text of every later keyword.
            Values = (from s in new List<string>().Concat(Miberia.Hv.Sql.Ast.HvKeywordExt.Values).Concat(new string[]{
                            "BINARYFILE",
                            "BYTE",
                            "CHANGE",
                            "DBPROPERTIES",
                            "DEEP",
                            "DROP",
                            "EXTENDED",
                            "FIRST",
                            "FUNCTIONS",
                            "IDENTITY",
                            "IMAGE",
                            "MASK",
                            "NOSCAN",
                            "OPTIMIZE",
                            "OPTIONS",
                            "RECOVER",
                            "REMOVE",
                            "SEMI",
                            "SERDE",
                            "SERDEPROPERTIES",
                            "SHALLOW",
                            "SHORT",
                            "SET",
                            "SYNC",
                            "TABLES",
                            "TAGS",
                            "TBLPROPERTIES",
                            "TIMESERIES",
                            "UNSET",
                            "USE",
                            "VIEWS",
                            "WIDGET",
                            "ZORDER",
                            "LAST" }) select s).ToArray();
            // A mismatch throws during type initialization, which then surfaces as
            // TypeInitializationException on any later use of SparkKeywordExt, including every
            // ToText call.
            if (Values.Length != 734)
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }

        /// <summary>
        /// Converts <paramref name="keyword"/> to its contextual text.
        /// </summary>
        public static string ToText(this Keyword keyword) => Values[(int)keyword];
    }
}
