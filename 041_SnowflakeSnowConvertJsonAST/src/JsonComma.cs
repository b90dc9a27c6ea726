/*
 * Models the comma node as a JsonPunctuator fixed to Punctuator.Comma, with its own node index and
 * AST type. Its nested serializer reuses the punctuator serializer's logic and changes only the
 * object it creates and the key it reports.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Json.AST
{

    /// <summary>
    /// Represents the ',' punctuator
    /// </summary>
    ///
    public class JsonComma : JsonPunctuator
    {

        /// <summary>
        /// Returned as the serializer Key, and distinct from the key of JsonPunctuator's own
        /// serializer.
        /// </summary>
        private const long uniqueKey = 638309937926051090L;

        #region Virtuals

        [ExcludeFromCodeCoverage]
        protected override int AstType => JsonConstants.Comma;

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        // This are provate constructors that can be only used
        // by the local nested Serializer
        private JsonComma() { }
        
        internal JsonComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md) { }

        internal JsonComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md) { }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : JsonPunctuator.Serializer, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Creating a JsonComma rather than a plain punctuator keeps the node's concrete type
            /// across serialization.
            /// </summary>
            protected override JsonPunctuator CreateObject(SerializerContext ctx) => new JsonComma();

            public override long Key => uniqueKey;
        }

    }

}
