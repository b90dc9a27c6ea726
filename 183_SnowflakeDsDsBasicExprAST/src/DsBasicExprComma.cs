/*
 * Comma token of DsBasicExpr: a punctuator whose kind is always Punctuator.Comma, with its own AST
 * type, node index and exported serializer. Equality comes from DsBasicExprPunctuator, so only the
 * kind is compared.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public class DsBasicExprComma : DsBasicExprPunctuator
    {
        const long uniqueKey = 639276723402051273;

        private DsBasicExprComma()
        {
        }

        internal DsBasicExprComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md)
        {
        }

        internal DsBasicExprComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DsBasicExprConstants.Comma;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Static readonly, so it is computed once per type when the class initializes, and
        /// NodeIndex returns the cached value.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        class Serializer : DsBasicExprPunctuator.Serializer
        {
            /// <summary>
            /// Text is not written out, since the fixed Comma kind already yields "," through
            /// ToText.
            /// </summary>
            protected override bool SerializeText => false;

            /// <summary>
            /// Deserialization starts from an empty comma built through the private constructor.
            /// </summary>
            protected override DsBasicExprPunctuator CreateObject(SerializerContext ctx) => new DsBasicExprComma();

            public override long Key => uniqueKey;
        }
    }
}
