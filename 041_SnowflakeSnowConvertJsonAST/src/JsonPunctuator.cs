/*
 * Punctuator nodes store a Punctuator enum value as a 16-bit kind and derive their text from it
 * with EnumValues.ToText. They can also be created from the enum through an implicit conversion
 * that calls JsonEmit.Instance.Punctuator. The parameterless constructor and the nested serializer
 * are protected so that subclasses such as JsonComma can reuse them. Equality compares kinds only.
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
    /// This class represents all the punctuators defined in the Json specification.
    /// </summary>
    /// 
    public class JsonPunctuator : JsonAtom
    {

        private ushort kind;

        private const long uniqueKey = 638309937926051600L;
        
        protected override Flag Flags => Flag.SimpleNode;

        #region Virtuals

        [ExcludeFromCodeCoverage]
        protected override int AstType => JsonConstants.Punctuator;

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        // This are provate constructors that can be only used
        // by the local nested Serializer
        protected JsonPunctuator() { }

        internal JsonPunctuator(Punctuator kind, ref EmitMetadata md) :
            base(EnumValues.ToText(kind), (int)kind, ref md)
        { }

        internal JsonPunctuator(Punctuator kind, ref AtomMetadata md) :
            base(EnumValues.ToText(kind), (int)kind, ref md)
        { }

        /// <summary>
        /// Lets a Punctuator value be used wherever a JsonPunctuator node is expected.
        /// </summary>
        public static implicit operator JsonPunctuator(Punctuator value) =>
            JsonEmit.Instance.Punctuator(value);

        [ExcludeFromCodeCoverage]
        public Punctuator Kind { 
            get => (Punctuator)kind;
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // A kind above 65535 keeps only its low 16 bits after this cast.
            kind = (ushort)value;
            // The text is looked up only when it is requested; otherwise the method returns null.
            return getText ?
                EnumValues.ToText((Punctuator)kind) :
                null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Because JsonComma is also a JsonPunctuator, a comma node and a plain punctuator of
            // kind Comma compare equal.
            return other is JsonPunctuator jnode && jnode.kind == kind;
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<JsonPunctuator>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JsonPunctuator CreateObject(SerializerContext ctx) => new JsonPunctuator();

            public override long Key => uniqueKey;
        }

    }

}
