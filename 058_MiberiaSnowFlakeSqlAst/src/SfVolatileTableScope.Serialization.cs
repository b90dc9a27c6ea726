/*
 * Registers the serializer for SfVolatileTableScope as an exported ISerializerDelegate under a
 * fixed long key. It writes the single keyword child, and CreateObject reads it back in the same
 * position.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfVolatileTableScope
{
    const long uniqueKey = 639276724022837949L;


    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfVolatileTableScope>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SfVolatileTableScope node, SerializerContext ctx)
        {
            ctx.Write(node.Volatile);
        }

        protected override SfVolatileTableScope CreateObject(SerializerContext ctx)
        {
            return new SfVolatileTableScope(
                (SqlKeyword)ctx.Read(), 0);
        }
    }
}
