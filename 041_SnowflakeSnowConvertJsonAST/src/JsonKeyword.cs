/*
 * Keyword nodes store the keyword as a 16-bit kind and derive their text from that kind with
 * EnumValues.ToText, both at construction and when SetKind is asked for text. Equality compares
 * kinds only. A MEF-exported nested serializer rebuilds instances through the private
 * parameterless constructor.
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
    /// Represents any of the Keywords defined in the Json
    /// specification.
    /// </summary>
    ///
    public class JsonKeyword : JsonAtom
    {

        /// <summary>
        /// Holds the Keyword enum value, which both Kind and IntKind read back.
        /// </summary>
        private ushort kind;

        private const long uniqueKey = 638309937926051300L;

        #region Virtuals

        [ExcludeFromCodeCoverage]
        protected override int AstType => JsonConstants.Keyword;

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        internal JsonKeyword(Keyword kind, ref EmitMetadata md) :
            base(EnumValues.ToText(kind), (int)kind, ref md)
        { }

        internal JsonKeyword(Keyword kind, ref AtomMetadata md) :
            base(EnumValues.ToText(kind), (int)kind, ref md)
        { }

        // To be used by the Serializer
        private JsonKeyword() { }

        [ExcludeFromCodeCoverage]
        public Keyword Kind { 
            get => (Keyword)kind;
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The cast keeps only the low 16 bits, so a kind above 65535 would be stored
            // truncated.
            kind = (ushort)value;
            // When getText is false the caller gets null and no text lookup happens.
            return getText ?
                EnumValues.ToText((Keyword)kind) :
                null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Text is not compared, so two keywords with the same kind are equal even if their
            // stored text differs.
            return other is JsonKeyword jnode && jnode.kind == kind;
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<JsonKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JsonKeyword CreateObject(SerializerContext ctx) => new JsonKeyword();

            public override long Key => uniqueKey;
        }
        
    }

}
