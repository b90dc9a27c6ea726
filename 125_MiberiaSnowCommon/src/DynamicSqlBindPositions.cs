/*
 * Holds a list of zero-based parameter positions and makes it serializable through a nested
 * serializer delegate. That delegate writes the list and later reads it back into an empty
 * instance.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Stores the zero-based positions of dynamic SQL parameters that are to be
    /// rewritten as bind variables.
    /// </summary>
    internal sealed class DynamicSqlBindPositions
    {
        internal DynamicSqlBindPositions(IEnumerable<int> positions)
        {
            // Copies the input into a new list, so later changes to the source sequence do not
            // affect this object.
            this.Positions = new List<int>(positions);
        }

        internal List<int> Positions { get; }

        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class DynamicSqlBindPositionsSerializer : SerializerDelegate<DynamicSqlBindPositions>
        {
            public override long Key => 639051234567890148L;

            protected override DynamicSqlBindPositions CreateObject(SerializerContext ctx)
            {
                // Starts empty because Deserialize then appends the stored positions; a non-empty
                // start would mix in extra values.
                return new DynamicSqlBindPositions(System.Array.Empty<int>());
            }

            protected override void Serialize(DynamicSqlBindPositions node, SerializerContext ctx)
            {
                ctx.Write(node.Positions);
            }

            protected override void Deserialize(DynamicSqlBindPositions node, SerializerContext ctx)
            {
                // The value read must be an IReadOnlyList<int>, otherwise the cast throws.
                node.Positions.AddRange((IReadOnlyList<int>)ctx.Read());
            }
        }
    }
}
