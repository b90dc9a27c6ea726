/*
 * Holds a plan made of a source expression, a list of column expressions and a separator flag. A
 * nested serializer, exported through MEF, writes the three values in order and rebuilds the
 * record by reading them back in that same order.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public sealed record OraCommaListSplitPlan(
        SqlExpr Source,
        IReadOnlyList<SqlExpr> Columns,
        bool SeparatorBound)
    {
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        private sealed class OraCommaListSplitPlanSerializer : SerializerDelegate<OraCommaListSplitPlan>
        {
            public override long Key => 639710064219142001L;

            protected override OraCommaListSplitPlan CreateObject(SerializerContext ctx)
            {
                // Reads must follow the write order in Serialize: source, then columns, then the
                // flag.
                var source = (SqlExpr)(object)ctx.Read();
                var columns = (List<SqlExpr>)(object)ctx.Read();
                var separatorBound = (bool)(object)ctx.Read();
                return new OraCommaListSplitPlan(source, columns, separatorBound);
            }

            protected override void Serialize(OraCommaListSplitPlan node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Source);
                // Columns is always written as a List via ToList, so CreateObject's cast to
                // List<SqlExpr> holds whatever list type the record had.
                ctx.Write<List<SqlExpr>>(node.Columns.ToList());
                ctx.Write<bool>(node.SeparatorBound);
            }

            /// <summary>
            /// Left empty because CreateObject already sets every value through the record's
            /// constructor.
            /// </summary>
            protected override void Deserialize(OraCommaListSplitPlan node, SerializerContext ctx)
            {
            }
        }
    }
}
