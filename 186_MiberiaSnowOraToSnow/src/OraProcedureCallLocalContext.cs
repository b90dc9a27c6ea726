/*
 * Gathers the state needed to translate one procedure call: a map from argument names to parameter
 * indexes, the callee's parameter symbols, flags for whether the callee is known and whether named
 * parameters appear, an index for an in-out package owner lookup, and the original named-argument
 * names keyed by an integer. Two lists pair each out parameter with the argument that receives it,
 * one for cursors with string names and one for records identified by a qualified symbol key plus
 * its SqlSymbolType. The parameterless constructor gives every collection except the parameter
 * symbols an empty instance; default(...) bypasses it, so all collections are null and the index
 * is 0.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.CommonUtils;
using Miberia.Ora.SymbolTable;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using static Miberia.Snow.Common.Decorations;
using System.Collections.Immutable;

namespace Miberia.Snow.OraToSnow;

public struct OraProcedureCallLocalContext
{
    /// <summary>
    /// Runs only through an explicit new OraProcedureCallLocalContext(), not through default(...).
    /// </summary>
    public OraProcedureCallLocalContext()
    {
        ParameterIndexes = [];
        // ParameterSymbols is left null while the other collections start empty, so readers must
        // check it for null.
        ParameterSymbols = null;
        IsProcedureKnown = false;
        HasNamedParameters = false;
        // -1 lies outside every valid list index and so marks the index as not set; a default
        // instance would hold 0 instead.
        PackageOwnerLookupInOutParameterIndex = -1;
        OriginalNamedArgNames = [];
        OutCursorNames = [];
        OutRecordNames = [];
    }
    
    /// <summary>
    /// Used to map the arguments to their parameter index.
    /// </summary>
    private Dictionary<string, int> _parameterIndexes;
    public Dictionary<string, int> ParameterIndexes
    {
        // The readonly getter lets this property be read on a readonly instance without copying
        // the struct.
        readonly get => _parameterIndexes;
        set => _parameterIndexes = value;
    }
    
    /// <summary>
    /// Parameters of the invoked procedure.
    /// </summary>
    private List<IParameterSymbol> _parameterSymbols;
    public List<IParameterSymbol> ParameterSymbols
    {
        readonly get => _parameterSymbols;
        set => _parameterSymbols = value;
    }
    
    private bool _isProcedureKnown;
    public bool IsProcedureKnown
    {
        readonly get => _isProcedureKnown;
        set => _isProcedureKnown = value;
    }
    
    private bool _hasNamedParameters;
    public bool HasNamedParameters
    {
        readonly get => _hasNamedParameters;
        set => _hasNamedParameters = value;
    }
    
    private int _packageOwnerLookupInOutParameterIndex;
    public int PackageOwnerLookupInOutParameterIndex
    {
        readonly get => _packageOwnerLookupInOutParameterIndex;
        set => _packageOwnerLookupInOutParameterIndex = value;
    }
    
    private Dictionary<int, string> _originalNamedArgNames;
    /// <summary>
    /// The value type of this dictionary is the argument name, and its key is an int rather than a
    /// name.
    /// </summary>
    public Dictionary<int, string> OriginalNamedArgNames
    {
        readonly get => _originalNamedArgNames;
        set => _originalNamedArgNames = value;
    }
    
    /// <summary>
    /// Out parameter name and an out argument name.
    /// </summary>
    private System.Collections.Generic.IList<(string outParameterName, string outArgumentName)> _outCursorNames;
    /// <summary>
    /// The tuple element names tell the parameter name apart from the argument name, since both are
    /// strings.
    /// </summary>
    public System.Collections.Generic.IList<(string outParameterName, string outArgumentName)> OutCursorNames
    {
        readonly get => _outCursorNames;
        set => _outCursorNames = value;
    }
    
    /// <summary>
    /// Out parameter key, an out argument name and the symbol type.
    /// </summary>
    private System.Collections.Generic.IList<(IQualifiedSymbolKey outParameterName, string outArgumentName, SqlSymbolType symbolType)> _outRecordNames;
    /// <summary>
    /// Unlike OutCursorNames, the parameter is identified by a qualified symbol key and carries its
    /// symbol type.
    /// </summary>
    public System.Collections.Generic.IList<(IQualifiedSymbolKey outParameterName, string outArgumentName, SqlSymbolType symbolType)> OutRecordNames
    {
        readonly get => _outRecordNames;
        set => _outRecordNames = value;
    }
}
