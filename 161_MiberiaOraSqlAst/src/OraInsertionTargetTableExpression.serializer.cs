/*
 * Serializes the node as its one child: WriteChildren writes TableExpression, and CreateObject
 * reads one value back, casts it to SqlTableFactor and stores it through the unvalidated
 * constructor. The Export attribute registers it with MEF as an ISerializerDelegate, identified by
 * uniqueKey.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    
    partial class OraInsertionTargetTableExpression
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraInsertionTargetTableExpression>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(OraInsertionTargetTableExpression node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlTableFactor>(node.TableExpression);
            }
            
            protected override OraInsertionTargetTableExpression CreateObject(SerializerContext ctx)
            {
                return new OraInsertionTargetTableExpression((Miberia.AnsiSql.AST.SqlTableFactor)ctx.Read(), 0);
            }
        }
    }
}
