/*
 * String nodes hold their text with no kind and compare by text alone. Creating one from a C#
 * string, whether implicitly or through CreateFrom, is delegated to JsonEmit.Instance.String. A
 * MEF-exported nested serializer builds instances through the parameterless constructor, which is
 * internal and so can also be reached from elsewhere in the assembly.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonString : JsonAtom, IUnfixedAtom
    {

        private const long uniqueKey = 638309937926051690L;

        #region Virtuals

        protected override Flag Flags => Flag.SimpleNode;

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => JsonConstants.String;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        internal JsonString(string value, ref AtomMetadata md) : base(value, ref md) { }

        internal JsonString(string value, ref EmitMetadata md) : base(value, ref md) { }

        // This are provate constructors that can be only used
        // by the local nested Serializer
        internal JsonString() { }

        public override string GetName()
        {
            return this.Text;
        }

        /// <summary>
        /// Routes through CreateFrom, so both entry points build nodes the same way.
        /// </summary>
        public static implicit operator JsonString(string name) => CreateFrom(name);

        public static JsonString CreateFrom(string name) => JsonEmit.Instance.String(name);

        public override bool SEquals(IAst other)
        {
            // Only the text matters, so two strings from different source positions compare equal.
            return other is JsonString jnode && jnode.Text == this.Text;
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<JsonString>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JsonString CreateObject(SerializerContext ctx) => new JsonString();

            public override long Key => uniqueKey;
        }
    }
}
