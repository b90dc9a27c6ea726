/*
 * Represents a scalar SQL type as an enum value, a display name and a precision/scale size, with
 * equality and serialization. A size missing at public construction becomes an undefined one.
 * Equality between symbol types compares Value and Size but not Name, and the mixed operators
 * compare a symbol type with a bare SqlType by Value alone. The nested delegate writes Value, Name
 * and Size and reads them back in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlSymbolType : ISqlSymbolType
{
    public SqlSymbolType(SqlType type , string name , SqlSymbolTypeSize size = null)
    {
        Value = type;
        Name = name;
        // A null size is replaced by an undefined size, whose text is empty.
        Size = size ?? new SqlSymbolTypeSize();
    }

    /// <summary>
    /// Scale defaults to -1, which means undefined. Example: precision 10 and scale 2 give the size
    /// "(10,2)".
    /// </summary>
    public SqlSymbolType(SqlType type , string name , long precision , long scale = -1)
    {
        Value = type;
        Name = name;
        Size = new SqlSymbolTypeSize(precision , scale);
    }

    protected SqlSymbolType()
    {
    }

    public SqlType Value { get; protected set; }

    public ITypeSize GetSize() => Size;

    public string Name { get; protected set; }

    public SqlSymbolTypeSize Size { get; protected set; }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlTypeSerializer : SerializerDelegate<SqlSymbolType>
    {
        [ExcludeFromCodeCoverage]
        public override long Key => 637_516_554_076_703_544;

        protected override SqlSymbolType CreateObject(SerializerContext ctx) => new ();

        protected override void Deserialize(SqlSymbolType node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = (string)ctx.Read();
            node.Size = (SqlSymbolTypeSize)ctx.Read();
        }

        protected override void Serialize(SqlSymbolType node, SerializerContext ctx)
        {
            ctx.WritePacked((uint)node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.Size);
        }
    }

    [SuppressMessage("Usage" , "S3427: Method overloads with default parameter values should not overlap" , Justification = "<Pending>")]
    public static bool operator !=(SqlType left , SqlSymbolType right) => !(left == right);

    [SuppressMessage("Usage" , "S3427: Method overloads with default parameter values should not overlap" , Justification = "<Pending>")]
    public static bool operator !=(SqlSymbolType left , SqlType right) => !(left == right);

    /// <summary>
    /// This resolves to the private static Equals below, so a null left operand yields false, and
    /// Name and Size are ignored.
    /// </summary>
    [SuppressMessage("Usage" , "S3427: Method overloads with default parameter values should not overlap" , Justification = "<Pending>")]
    public static bool operator ==(SqlSymbolType left , SqlType right) => Equals(left , right);

    [SuppressMessage("Usage" , "S3427: Method overloads with default parameter values should not overlap" , Justification = "<Pending>")]
    public static bool operator ==(SqlType left , SqlSymbolType right) => Equals(right , left);

    /// <summary>
    /// Example: name "DECIMAL" with size (10,2) gives "DECIMAL(10,2)", and with an undefined size
    /// just "DECIMAL".
    /// </summary>
    public override string ToString() => Name + Size;

    public override bool Equals(object? obj)
    {
        if (obj is not SqlSymbolType other)
            return false;

        // Name is not compared, so two types with the same Value and size but different names are
        // equal. The call Equals(other.Size) binds to the size overload below.
        return other.Value == Value && Equals(other.Size);
    }

    private static bool Equals(ISqlSymbolType? node , SqlType type)
    {
        if (node == null)
            return false;

        return node.Value == type;
    }

    /// <summary>
    /// Two null sizes count as equal. Otherwise the comparison is delegated to
    /// SqlSymbolTypeSize.Equals, which compares precision and scale.
    /// </summary>
    bool Equals(SqlSymbolTypeSize? obj) => (obj == null && Size == null) || (obj != null && obj.Equals(Size));
}
