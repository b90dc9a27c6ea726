/*
 * Writes an SfCreateDynamicTable's eight members to a serializer context and reads them back in
 * the same order, so WriteChildren and CreateObject must always change together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfCreateDynamicTable : SqlDataDefinitionLanguage, ISfAst
    {
        /// <summary>
        /// Exported as an ISerializerDelegate through MEF; Key reports the node class's uniqueKey
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCreateDynamicTable>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfCreateDynamicTable node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                ctx.Write(node.Dynamic);
                ctx.Write(node.Table);
                ctx.Write(node.Name);
                node.DynamicTableOptions.Serialize(ctx);
                ctx.Write(node.Aas);
                ctx.Write(node.QueryExpression);
            }

            protected override SfCreateDynamicTable CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the protected constructor that stores members without
                // null checks, relying on the values written by WriteChildren.
                return new SfCreateDynamicTable
                    (
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
(SqlKeyword)ctx.Read(),
(SqlKeyword)ctx.Read(),
(SqlName)ctx.Read(),
Sequence<ISqlCreateTableOption>.Read(ctx),
(SqlKeyword)ctx.Read(),
(SqlViewQuery)ctx.Read(),
0
                    );
            }
        }
    }
}
