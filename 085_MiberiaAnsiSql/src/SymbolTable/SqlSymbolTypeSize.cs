/*
 * Holds the precision and scale of a SQL type, with -1 marking either part as absent, and formats
 * them as a SQL type suffix. Equality and hashing both use the two numbers, so sizes behave as
 * values. The nested delegate writes precision and then scale, and reads them in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlSymbolTypeSize : ISqlSymbolTypeSize
{
    protected const string PrecisionWithScaleFormat = "({0},{1})";
    protected const string PrecisionFormat = "({0})";
    /// <summary>
    /// This is the marker for "not given". Both constructor defaults use it, so new
    /// SqlSymbolTypeSize() is fully undefined.
    /// </summary>
    const long ExpectedUndefined = -1L;

    public SqlSymbolTypeSize(long precision = ExpectedUndefined , long scale = ExpectedUndefined)
    {
        Precision = precision;
        Scale = scale;
    }

    private SqlSymbolTypeSize()
    {
    }

    public bool HasScale => (Scale != ExpectedUndefined);

    public bool HasPrecision => (Precision != ExpectedUndefined);

    public long Precision { get; protected set; }

    public long Scale { get; protected set; }

    /// <summary>
    /// Example: (10,2) gives "(10,2)", and precision 10 alone gives "(10)". A scale without a
    /// precision gives an empty string, because scale is shown only together with precision.
    /// </summary>
    public override string ToString()
			{
				if (HasPrecision && HasScale)
				{
					return string.Format(SqlSymbolTypeSize.PrecisionWithScaleFormat, Precision, Scale);
				}
				if (!HasPrecision)
				{
					return string.Empty;
				}
				return string.Format(SqlSymbolTypeSize.PrecisionFormat, Precision);
			}

    public override bool Equals(object? obj) => obj is SqlSymbolTypeSize other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Precision , Scale);

    /// <summary>
    /// The -1 markers are compared like any other number, so two undefined sizes are equal.
    /// </summary>
    protected bool Equals(SqlSymbolTypeSize other) => Precision == other.Precision && Scale == other.Scale;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlNumericSymbolTypeSerializer : SerializerDelegate<SqlSymbolTypeSize>
    {
        [ExcludeFromCodeCoverage]
        public override long Key => 637_516_547_273_276_339;

        protected override SqlSymbolTypeSize CreateObject(SerializerContext ctx) => new ();

        protected override void Deserialize(SqlSymbolTypeSize node, SerializerContext ctx)
        {
            base.Deserialize(node , ctx);

            node.Precision = (long)ctx.Read();
            node.Scale = (long)ctx.Read();
        }

        protected override void Serialize(SqlSymbolTypeSize node, SerializerContext ctx)
        {
            ctx.Write(node.Precision);
            ctx.Write(node.Scale);
        }
    }
}
