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
            // Reads the entries written by Serialize into the instance built by CreateObject.
            var count = ctx.Read<int>();
            for (var index = 0; index < count; index++)
            {
                var key = ctx.Read<int>();
                node[key] = ctx.Read<string>();
            }
        }

        protected override void Serialize(
            SortedDictionary<int, string> node,
            SerializerContext ctx)
        {
            // The count, then each key and its value; writing the dictionary itself would only
            // write a reference back to it.
            ctx.Write(node.Count);
            foreach (var entry in node)
            {
                ctx.Write(entry.Key);
                ctx.Write(entry.Value);
            }
        }
    }
}
