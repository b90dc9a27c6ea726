using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Utils;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Describes a procedure targeted by an execute statement.
/// </summary>
public struct ExecuteProcedureContext
{
    /// <summary>
    /// Target procedure symbol of the executed procedure.
    /// </summary>
    public IProcedureSymbol ProcedureSymbol { get; set; }

    /// <summary>
    /// Source name of the executed procedure.
    /// </summary>
    public string SourceProcedureName { get; internal set; }

    /// <summary>
    /// Parameter symbols of the executed procedure.
    /// </summary>
    public List<IParameterSymbol> ParameterSymbols { get; internal set; }

    /// <summary>
    /// Name under which the call's return value is held.
    /// </summary>
    public string ReturnName { get; internal set; }

    /// <summary>
    /// The output cursor parameters of the called procedure.
    /// </summary>
    internal List<OutputCursorParameter> OutputCursors { get; set; }
}
