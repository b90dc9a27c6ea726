/*
 * Represents a timestamp-like SQL type that adds time zone qualifier text to the base type's
 * value, name and size. The name is taken from the enum value's text, and ToString appends the
 * qualifier after the size when there is one. The nested delegate writes the inherited fields
 * followed by the qualifier, and reads them in that order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlTimestampSymbolType : SqlSymbolType
{
    public SqlTimestampSymbolType(SqlSymbolTypeSize size , string withWithoutTimezone , SqlType type)
            : base(type , type.ToString() , size)
    {
        WithWithoutTimezone = withWithoutTimezone;
    }

    private SqlTimestampSymbolType()
    {
    }

    public string WithWithoutTimezone { get; private set; }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlTimestampSymbolTypeSerializer : SerializerDelegate<SqlTimestampSymbolType>
    {
        public override long Key => 637_516_551_949_475_546;

        protected override SqlTimestampSymbolType CreateObject(SerializerContext ctx) => new ();

        protected override void Deserialize(SqlTimestampSymbolType node , SerializerContext ctx)
        {
            base.Deserialize(node , ctx);

            // The inherited fields are read here directly, in the same order the base type's
            // serializer uses, before the qualifier.
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = (string)ctx.Read();
            node.Size = (SqlSymbolTypeSize)ctx.Read();
            node.WithWithoutTimezone = (string)ctx.Read();
        }

        protected override void Serialize(SqlTimestampSymbolType node , SerializerContext ctx)
        {
            ctx.WritePacked((uint)node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.Size);
            ctx.Write(node.WithWithoutTimezone);
        }
    }

    /// <summary>
    /// Example: name "TIMESTAMP", size (6) and qualifier "WITH TIME ZONE" give "TIMESTAMP(6) WITH
    /// TIME ZONE". A null or empty qualifier leaves just the base text.
    /// </summary>
    public override string ToString()
			{
				if (string.IsNullOrEmpty(WithWithoutTimezone))
				{
					return base.ToString();
				}
				return base.ToString() + " " + WithWithoutTimezone;
			}
}
