/*
 * Serializes SyRowDelimitedBy nodes and is exported as an ISerializerDelegate under a fixed Key.
 * It writes the four children in the order Row, Delimited, By, Literal, and CreateObject reads
 * them back in that same order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public partial class SyRowDelimitedBy
    {
        private const long uniqueKey = 639276723919679153L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyRowDelimitedBy>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SyRowDelimitedBy node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Row);
                ctx.Write<SyKeyword>(node.Delimited);
                ctx.Write<SqlKeyword>(node.By);
                ctx.Write<SqlExpr>(node.Literal);
            }

            protected override SyRowDelimitedBy CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls take children in
                // the order they were written; the constructor with the trailing 0 assigns them
                // without null checks.
                return new SyRowDelimitedBy((SqlKeyword)ctx.Read(), (SyKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
    }
}
