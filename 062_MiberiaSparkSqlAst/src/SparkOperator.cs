using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a read-only operator <see cref="PlainAtom"/> node.
    /// </summary>
    public class SparkOperator : SparkAtom
    {
        /// <summary/>
        private ushort kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkOperator() { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkOperator(Operator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkOperator(string text, Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        public static explicit operator SparkOperator(Operator keyword) { return SparkEmit.Instance.Operator(keyword); }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Operator;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Operator Kind => (Operator)kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) { kind = (ushort)value; return getText ? OperatorExt.ToText((Operator)kind) : null; }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Equality compares only the operator kind and ignores the source text.
            var t = other as SparkOperator;
            return t != null && t.kind == kind;
        }
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765355292L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparkOperator>
        {
            /// <inheritdoc/>
            protected override SparkOperator CreateObject(SerializerContext ctx)
            {
                // Created empty; the kind is restored afterwards by the base serializer through
                // SetKind.
                var node = new SparkOperator();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
    /// <summary>
    /// Provides helper methods to map between <see cref="Operator"/> enumeration and its contextual
    /// text.
    /// </summary>
    public static class OperatorExt
    {
        /// <summary>
        /// Indexed by the numeric value of Operator, so the order must follow the enumeration.
        /// </summary>
        private static readonly string[] Values;

        static OperatorExt()
        {
            // The enum is sparse (IS is 70), so each text is placed at its member's value.
            Values = new string[71];
            Values[(int)Operator.IS] = "IS";
            // The table has to hold exactly 71 entries, one past the highest Operator value, or
            // type initialization throws.
            if (Values.Length != 71)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }

        /// <summary>
        /// Converts <paramref name="keyword"/> to its contextual text.
        /// </summary>
        public static string ToText(this Operator keyword) => Values[(int)keyword];

        /// <summary>
        /// RESERVED
        /// </summary>
        public static string GetText(Operator kw)
        {
            // An entry can be null, so unlike ToText this method throws instead of returning null
            // text.
            var d = Values[(int)kw];
            if (d == null)
                throw new InvalidOperationException("Missing Operator");
            return d;
        }
    }
}
