/*
 * Registers the exported serializer for SfWithPriorNames under its fixed key. It writes the six
 * members in field order, and CreateObject reads them back in that same order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfWithPriorNames
{
    const long uniqueKey = 639276724022839957L;


    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfWithPriorNames>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SfWithPriorNames node, SerializerContext ctx)
        {
            // Option and Sequence members serialize themselves, while single tokens go through
            // ctx.Write. CreateObject must use the matching reads in exactly this order, or the
            // members would be shifted.
            node.With.Serialize(ctx);
            ctx.Write(node.Prior);
            ctx.Write(node.Names);
            ctx.Write(node.Lpar);
            node.ObjectNames.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override SfWithPriorNames CreateObject(SerializerContext ctx)
        {
            // The int overload skips MemberValidation, so the node is built from whatever the
            // stream yields.
            return new SfWithPriorNames(
                Option<SqlKeyword>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Sequence<SqlName, SqlComma>.Read(ctx),
                (SqlPunctuator)ctx.Read(), 0);
        }
    }
}
