/*
 * Holds an immutable record of a constant, a list of callee symbol keys and a limit. It also
 * registers a nested serializer that writes and reads these three values in one fixed order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold
{
    public class TSqlFunctionLengthObligation
    {
        public TSqlFunctionLengthObligation(long constant, IReadOnlyList<ISymbolKey> callees, long limit)
        {
            Constant = constant;
            Callees = callees;
            Limit = limit;
        }

        public long Constant { get; }
        public IReadOnlyList<ISymbolKey> Callees { get; }
        public long Limit { get; }

        [Export(typeof(ISerializerDelegate))]
        private sealed class Serializer : SerializerDelegate<TSqlFunctionLengthObligation>
        {
            public override long Key => 639293145831564227;

            protected override void Serialize(TSqlFunctionLengthObligation node, SerializerContext ctx)
            {
                ctx.Write(node.Constant);
                // The callees are converted to a List so that they are written as the same
                // List<ISymbolKey> type that CreateObject reads back.
                ctx.Write(node.Callees.ToList());
                ctx.Write(node.Limit);
            }

            protected override TSqlFunctionLengthObligation CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order:
                // constant, then callees, then limit. Reordering either method would misread the
                // stream.
                return new TSqlFunctionLengthObligation(ctx.Read<long>(), ctx.Read<List<ISymbolKey>>(), ctx.Read<long>());
            }
        }
    }
}
