/*
 * Registers a serializer for the MEETS node through a MEF export. It writes the four children in
 * order and rebuilds the node by reading them back in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

/// <remarks>TdMeetsExpression</remarks>
public partial class TdMeetsExpression
{
    /// <summary>
    /// Returned as the serializer's Key, linking serialized data to this node type.
    /// </summary>
    const long uniqueKey = 639276723624127081L;

    /// <summary>
    /// Provides the serializer and deserializer used to handle instances of <see cref="TdMeetsExpression"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdMeetsExpression>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order Left, Not, Meets, Right must match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(TdMeetsExpression node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            node.Not.Serialize(ctx);
            ctx.Write(node.Meets);
            ctx.Write(node.Right);
        }

        protected override TdMeetsExpression CreateObject(SerializerContext ctx)
        {
            // Reads the members in write order and uses the filler constructor, which assigns them
            // without null checks.
            return new TdMeetsExpression((SqlExpr)ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (TdOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }
}
