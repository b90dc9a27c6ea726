/*
 * Represents a Spark punctuation token as an atom identified by a Punctuator code held in a
 * ushort. The emitter constructor derives the text from the code with ToText, while the other
 * constructor keeps the text it is handed. SetKind replaces the code and, if asked, returns the
 * matching text from PunctuatorExt. Equality ignores text and compares codes only, and the nested
 * serializer, registered through the MEF export, creates blank instances under its own uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a read-only punctuator <see cref="PlainAtom"/> node.
    /// </summary>
    public class SparkPunctuator : SparkAtom
    {
        /// <summary/>
        private ushort kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkPunctuator() { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkPunctuator(Punctuator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        public static explicit operator SparkPunctuator(Punctuator keyword) { return SparkEmit.Instance.Punctuator(keyword); }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Punctuator;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Punctuator Kind => (Punctuator)kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) { kind = (ushort)value; return getText ? PunctuatorExt.ToText((Punctuator)kind) : null; }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Two punctuators are equal exactly when the other object is a SparkPunctuator
            // carrying the same code.
            var t = other as SparkPunctuator;
            return t != null && t.kind == kind;
        }
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765355517L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparkPunctuator>
        {
            /// <inheritdoc/>
            protected override SparkPunctuator CreateObject(SerializerContext ctx)
            {
                // Deserialization starts from an instance whose kind is the default 0.
                var node = new SparkPunctuator();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
}
