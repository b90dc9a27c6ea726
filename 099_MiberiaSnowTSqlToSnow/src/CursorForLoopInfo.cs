using Zenletia.Common.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// NodeInfo payload describing a T-SQL cursor loop of the shape:
/// <code>
/// WHILE @@FETCH_STATUS = 0
/// BEGIN
///     …body…
///     FETCH NEXT FROM cur INTO v1, …, vN;
/// END
/// </code>
/// Used to render a single <c>FOR r IN cur DO</c> loop.
/// </summary>
public class CursorForLoopInfo
{
    /// <summary>Cursor name as written in the source.</summary>
    public string CursorName { get; set; } = string.Empty;

    /// <summary>
    /// Record variable name each iteration's row is bound to.
    /// </summary>
    public string RecordName { get; set; } = string.Empty;

    /// <summary>
    /// Variables named in the loop's FETCH ... INTO, in column order.
    /// </summary>
    public List<string> FetchIntoVariables { get; set; } = new();

    /// <summary>
    /// Ordered query projection names. Empty strings mark
    /// unnamed or aliased columns.
    /// </summary>
    public List<string> SelectColumnNames { get; set; } = new();

    /// <summary>
    /// True when the cursor is closed immediately after the WHILE loop.
    /// </summary>
    public bool SourceClosesCursorImmediatelyAfterLoop { get; set; }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private class CursorForLoopInfoSerializer
        : SerializerDelegate<CursorForLoopInfo>
    {
        /// <summary>
        /// This key tags the stored payload type; changing it leaves previously serialized data
        /// unreadable by this serializer.
        /// </summary>
        public override long Key => 639119564205623650;

        protected override CursorForLoopInfo CreateObject(SerializerContext ctx)
        {
            return new CursorForLoopInfo();
        }

        protected override void Serialize(CursorForLoopInfo node, SerializerContext ctx)
        {
            ctx.Write(node.CursorName);
            ctx.Write(node.RecordName);
            // Each list is written as its count followed by its items; Deserialize reads the same
            // fields in the same order, so both methods must change together.
            ctx.Write(node.FetchIntoVariables.Count);
            foreach (var variable in node.FetchIntoVariables)
            {
                ctx.Write(variable);
            }

            ctx.Write(node.SelectColumnNames.Count);
            foreach (var columnName in node.SelectColumnNames)
            {
                ctx.Write(columnName);
            }

            // Serialized as an int; the reader treats any nonzero value as true.
            ctx.Write(node.SourceClosesCursorImmediatelyAfterLoop ? 1 : 0);
        }

        protected override void Deserialize(CursorForLoopInfo node, SerializerContext ctx)
        {
            node.CursorName = (string)ctx.Read();
            node.RecordName = (string)ctx.Read();
            // The count is cast back to int, so it has to be written as an int and not widened.
            var fetchVariableCount = (int)ctx.Read();
            // A fresh list sized from the stored count replaces the default empty list.
            node.FetchIntoVariables = new List<string>(fetchVariableCount);
            for (int i = 0; i < fetchVariableCount; i++)
            {
                node.FetchIntoVariables.Add((string)ctx.Read());
            }

            var selectColumnCount = (int)ctx.Read();
            node.SelectColumnNames = new List<string>(selectColumnCount);
            for (int i = 0; i < selectColumnCount; i++)
            {
                node.SelectColumnNames.Add((string)ctx.Read());
            }

            // Matches the 1/0 written by Serialize.
            node.SourceClosesCursorImmediatelyAfterLoop = (int)ctx.Read() != 0;
        }
    }
}
