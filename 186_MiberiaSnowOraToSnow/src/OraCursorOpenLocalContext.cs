/*
 * Holds per-call state for opening a cursor: a map from argument names to parameter indexes, the
 * cursor's parameter symbols, a DropTableIfBind string and a loop frame. The parameterless
 * constructor starts the map empty and the other reference fields null or empty, but default(...)
 * skips that constructor and leaves every field null.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;

namespace Miberia.Snow.OraToSnow;

public struct OraCursorOpenLocalContext
{
    /// <summary>
    /// Only an explicit new OraCursorOpenLocalContext() runs this body.
    /// </summary>
    public OraCursorOpenLocalContext()
    {
        LoopFrame = null;
        ParameterNameToIndexDictionary = [];
        ParameterSymbols = null;
        DropTableIfBind = string.Empty;
    }
    
    private Dictionary<string, int> _parameterNameToIndexDictionary;
    /// <summary>
    /// Used to map the arguments of the call to their parameter index.
    /// </summary>
    public Dictionary<string, int> ParameterNameToIndexDictionary
    {
        // Getters are marked readonly so reading a property on a readonly instance needs no
        // defensive copy of the struct.
        readonly get => _parameterNameToIndexDictionary;
        set => _parameterNameToIndexDictionary = value;
    }
    
    private List<IParameterSymbol> _parameterSymbols;
    /// <summary>
    /// Parameter symbols of the cursor being opened.
    /// </summary>
    public List<IParameterSymbol> ParameterSymbols
    {
        readonly get => _parameterSymbols;
        set => _parameterSymbols = value;
    }
    
    private string _dropTableIfBind;
    public string DropTableIfBind
    {
        readonly get => _dropTableIfBind;
        set => _dropTableIfBind = value;
    }
    
    private OraCursorForLoopFrame _loopFrame;
    public OraCursorForLoopFrame LoopFrame
    {
        readonly get => _loopFrame;
        set => _loopFrame = value;
    }
}
