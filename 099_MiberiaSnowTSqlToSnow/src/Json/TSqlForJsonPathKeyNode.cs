/*
 * Turns the column keys of a FOR JSON PATH select list into a tree that mirrors the nesting of the
 * JSON output. TryBuild splits each key on dots and walks down from an unnamed root, calling
 * TryDescend once per segment to reuse or append a child. The root and every node on a key's path
 * record that key's column position, and the last segment becomes a leaf that holds the position.
 * Any key the tree cannot represent makes TryBuild return false.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// One node of the key tree built from FOR JSON PATH column aliases. Dotted aliases become
    /// nested nodes; a leaf holds the index of the column that supplies its value.
    /// </summary>
    public sealed class TSqlForJsonPathKeyNode
    {
        /// <summary>
        /// Marks an interior node, so IsLeaf is true only for a node built from the final segment
        /// of a key.
        /// </summary>
        public const int NoColumn = -1;
        private const char PathSeparator = '.';

        private readonly List<TSqlForJsonPathKeyNode> children = new List<TSqlForJsonPathKeyNode>();
        /// <summary>
        /// Positions of every column whose key passes through this node; the root gets one per key,
        /// so on success its count equals the number of keys.
        /// </summary>
        private readonly List<int> columnIndexes = new List<int>();

        private TSqlForJsonPathKeyNode(string key)
        {
            Key = key;
            ColumnIndex = NoColumn;
        }

        public string Key { get; }

        public int ColumnIndex { get; private set; }

        public bool IsLeaf => ColumnIndex != NoColumn;

        public IReadOnlyList<TSqlForJsonPathKeyNode> Children => children;

        public IReadOnlyList<int> ColumnIndexes => columnIndexes;

        public static bool TryBuild(IReadOnlyList<string> keys, out TSqlForJsonPathKeyNode root)
        {
            // Root is assigned even when the build fails, so callers must rely on the return
            // value.
            root = new TSqlForJsonPathKeyNode(string.Empty);
            if (keys.Count == 0)
                return false;

            for (int columnIndex = 0; columnIndex < keys.Count; columnIndex++)
            {
                if (!TSqlForJsonRenderableText.IsRenderable(keys[columnIndex]))
                    return false;

                var segments = keys[columnIndex].Split(PathSeparator, StringSplitOptions.None);
                var current = root;
                current.columnIndexes.Add(columnIndex);
                for (int i = 0; i < segments.Length; i++)
                {
                    // Example: keys "a.x", "a.y" and "b" give root children a (columns 0 and 1)
                    // and b (column 2), with a holding the leaves x and y.
                    if (!current.TryDescend(segments[i], i == segments.Length - 1, columnIndex, out var next))
                        return false;
                    current = next;
                }
            }
            return true;
        }

        private bool TryDescend(string segment, bool isLeaf, int columnIndex, out TSqlForJsonPathKeyNode child)
        {
            // Assigned first only because the out parameter must be set on every failure path.
            child = this;
            if (segment.Length == 0)
                return false;

            var lastChild = LastChild();
            if (lastChild != null && string.Equals(lastChild.Key, segment, StringComparison.Ordinal))
            {
                // Rejects a repeated key ("a" twice) and a key that is both a value and an object
                // ("a" together with "a.b", in either order).
                if (isLeaf || lastChild.IsLeaf)
                    return false;
                child = lastChild;
                child.columnIndexes.Add(columnIndex);
                return true;
            }

            // Siblings must arrive in strictly ascending ordinal order, and a name can be reused
            // only by the sibling just added, so "b" then "a", or "a.x", "b", "a.y", fails.
            if (lastChild != null && string.CompareOrdinal(segment, lastChild.Key) <= 0)
                return false;

            child = new TSqlForJsonPathKeyNode(segment);
            if (isLeaf)
                child.ColumnIndex = columnIndex;
            child.columnIndexes.Add(columnIndex);
            children.Add(child);
            return true;
        }

        private TSqlForJsonPathKeyNode LastChild()
        {
            if (children.Count == 0)
                return null;
            return children[children.Count - 1];
        }
    }
}
