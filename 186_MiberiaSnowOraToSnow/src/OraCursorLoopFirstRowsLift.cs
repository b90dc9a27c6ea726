using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Describes one cursor-FOR loop whose rows can be limited: which record field is affected, the row
/// limit, the element separator and the count suffixes used by the loop.
/// </summary>
public sealed class OraCursorLoopFirstRowsLift
{
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private class OraCursorLoopFirstRowsLiftSerializer : SerializerDelegate<OraCursorLoopFirstRowsLift>
    {
        /// <summary>
        /// This key identifies the serializer for this type; changing it breaks reading data
        /// already written.
        /// </summary>
        public override long Key => 643100000000000004L;

        protected override OraCursorLoopFirstRowsLift CreateObject(SerializerContext ctx) => new();

        protected override void Serialize(OraCursorLoopFirstRowsLift node, SerializerContext ctx)
        {
            // Writes fields in a fixed order that Deserialize has to read back in exactly the same
            // order.
            ctx.Write(node.FieldName);
            ctx.Write(node.RowLimit);
            ctx.Write(node.Separator);

            // The count goes first so that Deserialize knows how many pairs follow.
            ctx.Write(node.CountSuffixes.Count);
            foreach (var (fieldIndex, suffix) in node.CountSuffixes)
            {
                ctx.Write(fieldIndex);
                ctx.Write(suffix);
            }

            ctx.Write(node.OtherCountSuffix);
        }

        protected override void Deserialize(OraCursorLoopFirstRowsLift node, SerializerContext ctx)
        {
            node.FieldName = (string)ctx.Read()!;
            node.RowLimit = (int)ctx.Read()!;
            node.Separator = (string)ctx.Read()!;

            var count = (int)ctx.Read()!;
            // Starts from a fresh list so that entries already on the node are not kept.
            node.CountSuffixes = [];
            for (var i = 0; i < count; i++)
            {
                var fieldIndex = (int)ctx.Read()!;
                var suffix = (string)ctx.Read()!;
                node.CountSuffixes.Add((fieldIndex, suffix));
            }

            node.OtherCountSuffix = (string)ctx.Read()!;
        }
    }

    /// <summary>
    /// Name of the record field the row limit applies to.
    /// </summary>
    public string FieldName { get; set; } = string.Empty;

    /// <summary>
    /// Maximum number of rows.
    /// </summary>
    public int RowLimit { get; set; }

    /// <summary>
    /// The element separator.
    /// </summary>
    public string Separator { get; set; } = string.Empty;

    /// <summary>
    /// One entry per count source: the field index it targets and the suffix its operand reads.
    /// </summary>
    public List<(int FieldIndex, string Suffix)> CountSuffixes { get; set; } = [];

    /// <summary>
    /// The suffix of the cursor in the loop's terminal guard.
    /// </summary>
    public string OtherCountSuffix { get; set; } = string.Empty;
}
