/*
 * Writes and reads an XML index clause for serialization. The class is exported as an
 * ISerializerDelegate and identifies itself through the node's uniqueKey.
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
    partial class OraXMLIndexClause
    {
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OraXMLIndexClause>
        {
            public override Int64 Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraXMLIndexClause node, SerializerContext ctx)
            {
                // Children are written in slot order, and each optional member records its own
                // presence. CreateObject must read them back in exactly this sequence.
                node.Xdb.Serialize(ctx);
                node.Dot.Serialize(ctx);
                ctx.Write<OraKeyword>(node.XMLIndex);
                node.LocalXMLIndexClause.Serialize(ctx);
                node.ParallelClause.Serialize(ctx);
                node.XMLIndexParameterClause.Serialize(ctx);
            }
            protected override OraXMLIndexClause CreateObject(SerializerContext ctx)
            {
                var arg0 = Option<OraKeyword>.Read(ctx);
                var arg1 = Option<SqlOperator>.Read(ctx);
                OraKeyword arg2 = (OraKeyword)ctx.Read();
                var arg3 = Option<OraLocalXMLIndexClause>.Read(ctx);
                var arg4 = Option<OraParallelClause>.Read(ctx);
                var arg5 = Option<OraXMLIndexParameterClause>.Read(ctx);
                // The trailing 0 selects the protected constructor that assigns the fields
                // directly, without MemberValidation or location information.
                return new OraXMLIndexClause(arg0, arg1, arg2, arg3, arg4, arg5, 0);
            }
        }
    }
}
