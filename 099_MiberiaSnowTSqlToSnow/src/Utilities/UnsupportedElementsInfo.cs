/*
 * Carries the comment-out state for the unsupported elements of a statement, with a serializer
 * that persists part of it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public class UnsupportedElementsInfo
{
    public Dictionary<int, string> CommentOutIndexes { get; internal set; } = [];
    /// <summary>
    /// Derived from the map, so it is true exactly when at least one index is recorded.
    /// </summary>
    public bool HasInvalidElements => CommentOutIndexes.Any();
    public bool ShouldCommentOut { get; internal set; }

    public bool HasValidElements { get; internal set; } = true;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class
        FunctionPatternInfoSerializer : SerializerDelegate<UnsupportedElementsInfo>
    {
        public override long Key => 673002070313610751L;

        protected override UnsupportedElementsInfo
            CreateObject(SerializerContext ctx)
        {
            return new UnsupportedElementsInfo();
        }

        /// <summary>
        /// Only the map and HasValidElements round-trip, read in the order Serialize writes them;
        /// ShouldCommentOut is not stored, so a restored object has it false.
        /// </summary>
        protected override void Deserialize(UnsupportedElementsInfo node, SerializerContext ctx)
        {
            node.CommentOutIndexes = (Dictionary<int, string>)ctx.Read();
            node.HasValidElements = (bool)ctx.Read();
        }

        protected override void Serialize(UnsupportedElementsInfo node, SerializerContext ctx)
        {
            ctx.Write<Dictionary<int, string>>(node.CommentOutIndexes);
            ctx.Write<bool>(node.HasValidElements);
        }
    }
}
