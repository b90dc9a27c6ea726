/*
 * Holds a cursor name, a temp table name, an order column name and an optional SqlOrderBy. A
 * nested exported serializer writes the four values and reads them back in the same order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

public sealed class OutputCursorParameter
{
    public string CursorName { get; set; } = string.Empty;
    public string TempTableName { get; set; } = string.Empty;
    public string OrderColumnName { get; set; } = string.Empty;
    public SqlOrderBy? OrderBy { get; set; }

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class OutputCursorParameterSerializer : SerializerDelegate<OutputCursorParameter>
    {
        public override long Key => 638860048448496481;

        protected override OutputCursorParameter CreateObject(SerializerContext ctx)
        {
            return new OutputCursorParameter();
        }

        protected override void Serialize(OutputCursorParameter node, SerializerContext ctx)
        {
            ctx.Write(node.CursorName);
            ctx.Write(node.TempTableName);
            ctx.Write(node.OrderColumnName);
            // OrderBy is written last, matching the fourth Read in Deserialize.
            ctx.Write(node.OrderBy);
        }

        protected override void Deserialize(OutputCursorParameter node, SerializerContext ctx)
        {
            node.CursorName = (string)ctx.Read();
            node.TempTableName = (string)ctx.Read();
            node.OrderColumnName = (string)ctx.Read();
            // The as cast yields null instead of throwing when the value read is not a SqlOrderBy,
            // so an absent ordering comes back as null.
            node.OrderBy = ctx.Read() as SqlOrderBy;
        }
    }
}
