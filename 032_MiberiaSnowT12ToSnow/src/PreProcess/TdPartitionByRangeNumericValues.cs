/*
 * Holds the start, end and increment literals of a numeric RANGE_N partition. A keyed serializer
 * writes and reads the three values so the object can be stored and restored.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess;

public class TdPartitionByRangeNumericValues
{
	public SqlSignedNumericLiteral? Start { get; set; } = null;
	public SqlSignedNumericLiteral? End { get; set; } = null;
	public SqlSignedNumericLiteral? Increment { get; set; } = null;
}

[Export(typeof(ISerializerDelegate))]
public class TdPartitionByRangeNumericValuesSerializer : SerializerDelegate<TdPartitionByRangeNumericValues>
{
	public override long Key => 639014053073430850L;

	protected override TdPartitionByRangeNumericValues CreateObject(SerializerContext ctx) => new();

	/// <summary>
	/// Reads must follow the same Start, End, Increment order that Serialize writes, or values land
	/// in the wrong properties.
	/// </summary>
	protected override void Deserialize(TdPartitionByRangeNumericValues node, SerializerContext ctx)
	{
		node.Start = (SqlSignedNumericLiteral) ctx.Read();
		node.End = (SqlSignedNumericLiteral) ctx.Read();
		node.Increment = (SqlSignedNumericLiteral) ctx.Read();
	}

	protected override void Serialize(TdPartitionByRangeNumericValues node, SerializerContext ctx)
	{
		ctx.Write(node.Start);
		ctx.Write(node.End);
		ctx.Write(node.Increment);
	}
}
