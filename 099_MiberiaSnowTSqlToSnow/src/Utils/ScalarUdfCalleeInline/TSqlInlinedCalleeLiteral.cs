/*
 * Holds an ordinal, a hex integer width and a symbol type for a literal of an inlined scalar UDF
 * callee. The exported serializer writes the three values in a fixed order, reads them back in the
 * same order, and throws when a value read back has an unexpected type.
 */
using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

/// <summary>
/// A literal of an inlined scalar UDF callee: its <see cref="Ordinal"/>, the <see cref="HexIntegerWidth"/> of its
/// hex integers and the <see cref="EmptyStringType"/> of an empty string.
/// </summary>
public sealed record TSqlInlinedCalleeLiteral(int Ordinal, int HexIntegerWidth, SqlSymbolType EmptyStringType)
{
    [Export(typeof(ISerializerDelegate))]
    private sealed class Serializer : SerializerDelegate<TSqlInlinedCalleeLiteral>
    {
        public override long Key => 640611000000000004L;

        protected override void Serialize(TSqlInlinedCalleeLiteral node, SerializerContext ctx)
        {
            // Writes must keep the order CreateObject reads in; swapping the two int writes would
            // silently swap Ordinal and HexIntegerWidth.
            ctx.Write<int>(node.Ordinal);
            ctx.Write<int>(node.HexIntegerWidth);
            ctx.Write<SqlSymbolType>(node.EmptyStringType);
        }

        protected override TSqlInlinedCalleeLiteral CreateObject(SerializerContext ctx)
        {
            var ordinal = ctx.Read();
            var hexIntegerWidth = ctx.Read();
            var emptyStringType = ctx.Read();
            // A null symbol type passes and becomes a null EmptyStringType, but a null or non-int
            // ordinal or width throws.
            if (ordinal is not int ordinalValue ||
                hexIntegerWidth is not int widthValue ||
                emptyStringType is not (null or SqlSymbolType))
            {
                throw new InvalidDataException("A TSqlInlinedCalleeLiteral entry was not written by this serializer.");
            }

            return new TSqlInlinedCalleeLiteral(ordinalValue, widthValue, emptyStringType as SqlSymbolType);
        }
    }
}
