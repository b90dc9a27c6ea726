using System;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Flag values can be combined, for example Call | Select gives 0x0005.
    /// </summary>
    [Flags]
    public enum ContainingHelpers
    {
        None = 0x0000,
        Call = 0x0001,
        Exec = 0x0002,
        Select = 0x0004,
        // 099's UDF-call replacers: a call inside an IF helper of an embedded statement (TSqlUdfNotReplaced skips it)
        // and a procedural helper a call binding can be emitted into (TSqlFunctionToCallHelperReplacer); no helper sets them yet.
        If = 0x0008,
        Procedural = 0x0010
    }

    /// <summary>
    /// Flag values can be combined; for example Loop | FetchVariable is 0x0005.
    /// </summary>
    [Flags]
    public enum CursorUsages
    {
        None = 0x0000,
        Loop = 0x0001,
        FetchRecord = 0x0002,
        FetchVariable = 0x0004,
        FetchBulkCollect = 0x0008,
        // Added from 186's callers: how a FORALL reads the cursor's columns.
        ObjectConstruct = 0x0020,
        Individual = 0x0040,
        AsObjectParameter = 0x0080,

        /// <summary>
        /// The named combinations equal the OR of their parts, so checks compare against them
        /// directly.
        /// </summary>
        LoopFetchRecord = Loop | FetchRecord,
        LoopFetchVariable = Loop | FetchVariable,
        FetchRecordFetchVariable = FetchRecord | FetchVariable,
    }
}
