using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>
/// The admission facts of the scalar callees reached by a function.
/// </summary>
public class TSqlFunctionCalleeAdmission
{
    /// <summary>
    /// The optional arguments default to an inline-callable function that reads no ambient query
    /// state and has no queried callees.
    /// </summary>
    public TSqlFunctionCalleeAdmission(FunctionTargetTransformation fallback,
        System.Collections.Generic.IReadOnlyCollection<ISymbolKey> callees,
        System.Collections.Generic.IReadOnlyCollection<TSqlFunctionLengthObligation> lengthObligations,
        System.Collections.Generic.IReadOnlyCollection<ISymbolKey> truncatedCallees,
        bool isInlineCallable = true, bool readsQuery = false,
        System.Collections.Generic.IReadOnlyCollection<ISymbolKey>? queriedCallees = null,
        System.Collections.Generic.IReadOnlyCollection<ISymbolKey>? pathQueryCallees = null)
    {
        Fallback = fallback;
        Callees = callees;
        LengthObligations = lengthObligations;
        TruncatedCallees = truncatedCallees;
        IsInlineCallable = isInlineCallable;
        ReadsQuery = readsQuery;
        // Null query collections become empty ones, so readers never need a null check and a round
        // trip always restores empty rather than null.
        QueriedCallees = queriedCallees ?? [];
        PathQueryCallees = pathQueryCallees ?? [];
    }

    public FunctionTargetTransformation Fallback { get; }

    /// <summary>
    /// The keys of the reached callees.
    /// </summary>
    public System.Collections.Generic.IReadOnlyCollection<ISymbolKey> Callees { get; }

    /// <summary>
    /// The input-length obligations of the reached callees.
    /// </summary>
    public System.Collections.Generic.IReadOnlyCollection<TSqlFunctionLengthObligation> LengthObligations { get; }

    /// <summary>
    /// The keys of the reached callees that carry string truncation. Kept separate from
    /// <see cref="LengthObligations"/>.
    /// </summary>
    public System.Collections.Generic.IReadOnlyCollection<ISymbolKey> TruncatedCallees { get; }

    /// <summary>
    /// Whether the callee returns an inline-able scalar.
    /// </summary>
    public bool IsInlineCallable { get; }

    /// <summary>
    /// Whether the called function body can observe ambient query state.
    /// </summary>
    public bool ReadsQuery { get; }

    /// <summary>
    /// The keys of the called UDFs whose body observes ambient query state.
    /// </summary>
    public System.Collections.Generic.IReadOnlyCollection<ISymbolKey> QueriedCallees { get; }

    /// <summary>
    /// The keys of the callees holding ambient observation sites along the call path.
    /// </summary>
    public System.Collections.Generic.IReadOnlyCollection<ISymbolKey> PathQueryCallees { get; }

    /// <summary>
    /// Exported through MEF so the serialization framework finds this delegate without an explicit
    /// registration.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    private sealed class Serializer : SerializerDelegate<TSqlFunctionCalleeAdmission>
    {
        /// <summary>
        /// This key identifies the serializer for this type, so changing it leaves previously
        /// serialized data with no matching delegate.
        /// </summary>
        public override long Key => 639308402816395274L;

        protected override void Serialize(TSqlFunctionCalleeAdmission node, SerializerContext ctx)
        {
            // The enum is stored as its int value, so renumbering FunctionTargetTransformation
            // members changes what previously stored data reads back as.
            ctx.Write((int)node.Fallback);
            // The collections are copied to lists here because CreateObject casts each read value
            // to a List of the same element type.
            ctx.Write(node.Callees.ToList());
            ctx.Write(node.LengthObligations.ToList());
            ctx.Write(node.TruncatedCallees.ToList());
            ctx.Write(node.IsInlineCallable);
            ctx.Write(node.ReadsQuery);
            ctx.Write(node.QueriedCallees.ToList());
            ctx.Write(node.PathQueryCallees.ToList());
        }

        protected override TSqlFunctionCalleeAdmission CreateObject(SerializerContext ctx)
        {
            // Fields are read back in exactly the order Serialize writes them; reordering, adding
            // or removing a field on one side without the other misreads every value after it.
            var fallback = (FunctionTargetTransformation)(int)ctx.Read();
            var callees = (List<ISymbolKey>)ctx.Read();
            var lengthObligations = (List<TSqlFunctionLengthObligation>)ctx.Read();
            var truncatedCallees = (List<ISymbolKey>)ctx.Read();
            var isInlineCallable = (bool)ctx.Read();
            var readsQuery = (bool)ctx.Read();
            var queriedCallees = (List<ISymbolKey>)ctx.Read();
            var pathQueryCallees = (List<ISymbolKey>)ctx.Read();
            return new TSqlFunctionCalleeAdmission(fallback, callees, lengthObligations, truncatedCallees,
                isInlineCallable, readsQuery, queriedCallees, pathQueryCallees);
        }
    }
}
