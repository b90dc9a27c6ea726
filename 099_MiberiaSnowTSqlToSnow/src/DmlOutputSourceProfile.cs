/*
 * Carries a list of table names, one updated table name and a HasCurrentOf flag. It pairs them
 * with a nested serializer, exported as ISerializerDelegate, that writes and reads the three
 * values in one fixed order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow;

public sealed class DmlOutputSourceProfile
{
    public DmlOutputSourceProfile()
    {
    }

    public DmlOutputSourceProfile(List<string> fromTables, string updatedTable, bool hasCurrentOf)
    {
        FromTables = fromTables;
        UpdatedTable = updatedTable;
        HasCurrentOf = hasCurrentOf;
    }

    /// <summary>
    /// Starts as an empty list so the parameterless constructor used by CreateObject leaves
    /// Deserialize a list it can Add to.
    /// </summary>
    public List<string> FromTables { get; set; } = [];

    public string UpdatedTable { get; set; } = string.Empty;

    public bool HasCurrentOf { get; set; }

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class DmlOutputSourceProfileSerializer : SerializerDelegate<DmlOutputSourceProfile>
    {
        public override long Key => 639390212455930430;

        protected override DmlOutputSourceProfile CreateObject(SerializerContext ctx)
        {
            return new DmlOutputSourceProfile();
        }

        protected override void Serialize(DmlOutputSourceProfile node, SerializerContext ctx)
        {
            // The count goes first so Deserialize knows how many strings follow; FromTables
            // ["a","b"] writes 2, "a", "b", then UpdatedTable and HasCurrentOf.
            ctx.Write(node.FromTables.Count);
            foreach (var table in node.FromTables)
            {
                ctx.Write(table);
            }
            ctx.Write(node.UpdatedTable);
            ctx.Write(node.HasCurrentOf);
        }

        protected override void Deserialize(DmlOutputSourceProfile node, SerializerContext ctx)
        {
            // Reads must mirror the write order exactly, or every later value is cast from the
            // wrong slot.
            var count = (int)ctx.Read();
            for (int i = 0; i < count; i++)
            {
                node.FromTables.Add((string)ctx.Read());
            }
            node.UpdatedTable = (string)ctx.Read();
            node.HasCurrentOf = (bool)ctx.Read();
        }
    }
}
