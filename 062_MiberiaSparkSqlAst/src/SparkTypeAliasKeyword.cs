/*
 * Represents a Spark type-alias keyword on top of SqlTypeAliasKeywordBase. The SparkTypeAlias code
 * is cast to the ANSI Keyword enum, not the Spark one, so its numbers must line up with that enum
 * for the base class. GetTypeName ignores the stored text and looks the name up again from Kind
 * through SparkEnumValuesUtils.Instance, so the reported name depends only on the code, not on how
 * the source spelled it. An implicit conversion builds nodes through SparkEmit.Instance, and the
 * exported serializer is keyed by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a partially read-only keyword <see cref="St"/> node.
    /// </summary>
    public class SparkTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkTypeAliasKeyword() { }

        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkTypeAliasKeyword(string text, SparkTypeAlias kind, ref AtomMetadata md) : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkTypeAliasKeyword(SparkTypeAlias kind, ref EmitMetadata md) : base((Miberia.AnsiSql.AST.Keyword)kind, ref md) { }

        /// <summary/>
        public static implicit operator SparkTypeAliasKeyword(SparkTypeAlias kind) { return SparkEmit.Instance.TypeAliasKeyword(kind); }

        /// <summary>
        /// RESERVED
        /// </summary>
        public override string GetTypeName() => SparkEnumValuesUtils.Instance.GetText(Kind);
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.TypeAliasKeyword;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765356484L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new protected class Serializer : Atom.Serializer<SparkTypeAliasKeyword>
        {
            /// <inheritdoc/>
            protected override SparkTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                // Creates the blank node that deserialization starts from, using the protected
                // parameterless constructor.
                var node = new SparkTypeAliasKeyword();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
}
