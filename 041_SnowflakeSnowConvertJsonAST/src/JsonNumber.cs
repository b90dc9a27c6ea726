/*
 * Number nodes keep their value only as text, with no kind, and the implicit string conversion
 * passes that text to JsonEmit.Instance.Number. Equality compares the text, and GetName returns it
 * unchanged. A MEF-exported nested serializer builds instances through the private constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonNumber : JsonAtom, IUnfixedAtom
    {

        /// <summary>
        /// Serializer key for JsonNumber, distinct from the keys of the other node types here.
        /// </summary>
        private const long uniqueKey = 638309937926051500L;

        #region Virtuals

        protected override Flag Flags => Flag.SimpleNode;

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => JsonConstants.Number;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        internal JsonNumber(string value, ref AtomMetadata md) : base(value, ref md) { }

        internal JsonNumber(string value, ref EmitMetadata md) : base(value, ref md) { }

        // To be used by the Serializer
        private JsonNumber() { }

        public static implicit operator JsonNumber(string name) => JsonEmit.Instance.Number(name);

        public override string GetName()
        {
            return this.Text;
        }

        public override bool SEquals(IAst other)
        {
            // The comparison is textual, so 1.0 and 1 are not equal even though they denote the
            // same number.
            return other is JsonNumber jnode && jnode.Text == this.Text;
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<JsonNumber>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JsonNumber CreateObject(SerializerContext ctx) => new JsonNumber();

            public override long Key => uniqueKey;
        }
    }
}
