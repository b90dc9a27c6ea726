/*
 * Defines a keyword atom whose keyword value comes from a JsonShredBatchKind cast to Keyword. Code
 * obtains instances through TdEmit.Instance, including through the implicit conversion from a
 * kind. The serializer starts instead from an empty instance made by the private constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Keywords specified in the T12Data grammar.
    /// </summary>
    public class TdJsonShredBatchAlias : TdKeyword, IUnfixedAtom
    {
        TdJsonShredBatchAlias() { }

        internal TdJsonShredBatchAlias(
            JsonShredBatchKind kind,
            ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal TdJsonShredBatchAlias(
            string text,
            JsonShredBatchKind kind,
            ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Lets a JsonShredBatchKind be used wherever this atom is expected. The conversion goes
        /// through TdEmit.Instance rather than a constructor.
        /// </summary>
        public static implicit operator TdJsonShredBatchAlias(JsonShredBatchKind kind)
        {
            return TdEmit.Instance.JsonShredBatchAlias(kind);
        }

        private const long uniqueKey = 639276723624459292L;

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.JsonShredBatchAlias;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Computed once, when the type is initialized, and returned by NodeIndex afterwards.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdJsonShredBatchAlias>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TdJsonShredBatchAlias CreateObject(SerializerContext ctx)
            {
                return new TdJsonShredBatchAlias();
            }

            public override long Key => uniqueKey;
        }
    }
}
