using System;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Records how an Oracle <c>NO_DATA_FOUND</c> handler was selected for conversion.
    /// </summary>
    [Flags]
    public enum OraNoDataFoundHandlerFacts
    {
        /// <summary>No eligible handler is relevant.</summary>
        None = 0,

        /// <summary>
        /// The handler was converted from logical Oracle
        /// <c>NO_DATA_FOUND</c> evidence.
        /// </summary>
        Converted = 1 << 0,

        /// <summary>The handler came from the top-level anonymous block itself.</summary>
        OwnedByTopAnonymousBlock = 1 << 1,

        /// <summary>
        /// A nested call raised the logical Oracle
        /// <c>NO_DATA_FOUND</c> condition.
        /// </summary>
        RaisedByCalledRoutine = 1 << 2,

        /// <summary>
        /// Dynamic SQL raised the condition.
        /// </summary>
        RaisedByDynamicSql = 1 << 3,

        /// <summary>
        /// The handler reads Oracle error state.
        /// </summary>
        ReadsErrorState = 1 << 4,

        /// <summary>
        /// No handler lexically owns the condition.
        /// </summary>
        NotDeclaredInScope = 1 << 5,

        /// <summary>The called routine is a procedure rather than an expression callee.</summary>
        CalledProcedure = 1 << 6
    }
}
