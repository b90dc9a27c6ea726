using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO;

/// <summary>Builds <see cref="DsxEmit"/> nodes from untyped values.</summary>
internal static class DsxNodeBuilder
{
    private static readonly DsxEmit Emit = DsxEmit.Instance;

    /// <summary>Quote text as a DSX string literal (an embedded double quote is escaped with a
    /// backslash).</summary>
    public static DsxLiteral? Literal(string? value) =>
        value is null ? null : Emit.Literal("\"" + value.Replace("\"", "\\\"") + "\"", default);

    /// <summary>A <c>Name "value"</c> field with a literal value (no terminator).</summary>
    public static DsxProperty Property(string name, string value) =>
        Emit.Property(Emit.Ident(name, default), null, Literal(value)!);

    /// <summary>
    /// Properties keep their list order.
    /// </summary>
    public static DsxSubRecord SubRecord(List<DsxProperty> properties) =>
        Emit.SubRecord(Sequence.Create(properties), default);

    /// <summary>
    /// Members keep their list order, so callers set the order of the written record.
    /// </summary>
    public static DsxRecord Record(List<IDsxRecordMember> elements) =>
        Emit.Record(Sequence.Create(elements), default);
}
