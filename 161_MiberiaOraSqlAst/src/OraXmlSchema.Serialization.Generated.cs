/*
 * Serializes an XML schema node as its keyword followed by its URL expression, and reconstructs
 * the node from that stream.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    partial class OraXmlSchema
    {
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OraXmlSchema>
        {
            public override Int64 Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraXmlSchema node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.XMLSchema);
                // Both members are required, so they are written directly, without option markers.
                ctx.Write<SqlExpr>(node.XmlSchemaURL);
            }
            protected override OraXmlSchema CreateObject(SerializerContext ctx)
            {
                OraKeyword arg0 = (OraKeyword)ctx.Read();
                SqlExpr arg1 = (SqlExpr)ctx.Read();
                // The reads happen in write order. The trailing 0 selects the constructor that
                // assigns the fields without MemberValidation.
                return new OraXmlSchema(arg0, arg1, 0);
            }
        }
    }
}
