/*
 * Serializes SySkip nodes and is exported as an ISerializerDelegate under a fixed Key. Children
 * are written as Skip then Literal, and CreateObject reads them back in that order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public partial class SySkip
    {
        private const long uniqueKey = 639276723919681088L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SySkip>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SySkip node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Skip);
                ctx.Write<SqlExpr>(node.Literal);
            }

            protected override SySkip CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read returns the Skip
                // keyword and the second the literal; the trailing 0 picks the constructor that
                // does no null checks.
                return new SySkip((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
    }
}
