/*
 * Per-loop state for a cursor loop: fixed cursor and record names, settable counter and
 * record-object names, and an ordered list of record field names.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow;

public class OraCursorForLoopFrame
{
    public const string SynthesizedIdentifierPrefix = "sc_";

    private readonly List<string> recordFields = new();
    private readonly HashSet<string> recordFieldSet = new(
        StringComparer.OrdinalIgnoreCase);

    public OraCursorForLoopFrame(
        string cursorName,
        string recordName,
        bool isObjectRecord)
    {
        CursorName = cursorName;
        RecordName = recordName;
        IsObjectRecord = isObjectRecord;
    }

    public string CursorName { get; }
    public string RecordName { get; }
    public bool IsObjectRecord { get; }
    public string CounterName { get; set; }
    public string RecordObjectName { get; set; }

    public IReadOnlyList<string> RecordFields =>
        recordFields;

    public void AddRecordField(string fieldName)
    {
        // The case-insensitive set drops repeats, so adding ID and then id keeps only ID, in
        // first-seen order.
        if (recordFieldSet.Add(fieldName))
        {
            recordFields.Add(fieldName);
        }
    }
}
