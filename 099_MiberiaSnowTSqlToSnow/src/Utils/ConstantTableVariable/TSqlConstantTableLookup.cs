using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;

/// <summary>
/// Describes the rowset a read of a columnar table variable resolves to. Each
/// row is a pair of the column value constant and the constant value
/// assigned with it, for example weekday number and name.
/// </summary>
public class TSqlConstantTableLookup
{
    /// <summary>
    /// Gets or sets a value indicating whether the column is the left operand
    /// of the comparison that consumes the read.
    /// </summary>
    public bool ColumnIsLeftOperand { get; set; }

    /// <summary>
    /// Gets or sets the constant column values of the rows, one entry per row.
    /// </summary>
    public List<string> Keys { get; set; } = [];

    /// <summary>
    /// Gets or sets the constant values assigned with the column values,
    /// parallel one to one to the keys.
    /// </summary>
    public List<string> Values { get; set; } = [];

    /// <summary>
    /// Defines the serializer for <see cref="TSqlConstantTableLookup" />.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class TSqlConstantTableLookupSerializer : SerializerDelegate<TSqlConstantTableLookup>
    {
        /// <inheritdoc />
        public override long Key => 640454018000000001;

        /// <inheritdoc />
        protected override TSqlConstantTableLookup CreateObject(SerializerContext ctx) => new();

        /// <inheritdoc />
        protected override void Deserialize(TSqlConstantTableLookup node, SerializerContext ctx)
        {
            // Fields are read in the order Serialize writes them: the flag, the key count and
            // keys, then the value count and values.
            node.ColumnIsLeftOperand = ctx.Read<bool>();
            // The count is stored ahead of the entries so the reader knows how many keys follow;
            // zero gives an empty list.
            var count = ctx.Read<int>();
            for (var index = 0; index < count; index++)
            {
                node.Keys.Add(ctx.Read<string>());
            }

            // The values carry their own count, so a lookup whose keys and values differ in length
            // still round-trips as written.
            var valueCount = ctx.Read<int>();
            for (var index = 0; index < valueCount; index++)
            {
                node.Values.Add(ctx.Read<string>());
            }
        }

        /// <inheritdoc />
        protected override void Serialize(TSqlConstantTableLookup node, SerializerContext ctx)
        {
            // Any change to this order must be matched in Deserialize, since the stored form holds
            // no field names.
            ctx.Write(node.ColumnIsLeftOperand);
            ctx.Write(node.Keys.Count);
            foreach (var key in node.Keys)
            {
                ctx.Write(key);
            }

            ctx.Write(node.Values.Count);
            foreach (var value in node.Values)
            {
                ctx.Write(value);
            }
        }
    }
}
