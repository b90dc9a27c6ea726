/*
 * Spark flavor of the SQL identifier atom: it keeps SqlIdent's storage and serialization and only
 * overrides its type code, its flags (ExactEnd) and its node index. Atom.GetNodeIndex assigns that
 * index once during type initialization, and the private new field keeps it apart from the base
 * class's own.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a read-only identifier <see cref="PlainAtom"/> node.
    /// </summary>
    public class SparkIdent : SqlIdent
    {
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkIdent(string value, ref AtomMetadata md) : base(value, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkIdent() { }
        /// <summary>
        /// RESERVED
        /// </summary>
        protected override Atom.Flag Flags => Atom.Flag.ExactEnd;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Ident;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary/>
        private new static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765354758L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : SqlIdent.Serializer
        {
            /// <inheritdoc/>
            protected override SqlIdent CreateObject(SerializerContext ctx)
            {
                // Deserialization starts from a blank identifier made by the parameterless
                // constructor; the Key override returns this type's uniqueKey, which sets this
                // serializer apart from the SqlIdent one it derives from.
                var node = new SparkIdent();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
}
