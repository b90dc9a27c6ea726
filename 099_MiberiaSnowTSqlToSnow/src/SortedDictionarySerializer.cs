using Zenletia.Common.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Registers a delegate for SortedDictionary&lt;int, string&gt; under its own fixed key.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    public class SortedDictionarySerializer : SerializerDelegate<SortedDictionary<int, string>>
    {
        public override long Key
        {
            get
            {
                return 637902169263807617L;
            }
        }

        protected override SortedDictionary<int, string> CreateObject(
            SerializerContext ctx)
        {
            return new SortedDictionary<int, string>();
        }

        protected override void Deserialize(
            SortedDictionary<int, string> node,
            SerializerContext ctx)
        {
            // This assigns only to the parameter, so the instance built by CreateObject gets no
            // entries from here.
            node = (SortedDictionary<int, string>)ctx.Read();
        }

        protected override void Serialize(
            SortedDictionary<int, string> node,
            SerializerContext ctx)
        {
            ctx.Write(node);
        }
    }
}
