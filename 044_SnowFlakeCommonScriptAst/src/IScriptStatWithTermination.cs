using Zenletia.Common.AST;

namespace SnowFlake.Common.Script.Ast;

/// <summary>
/// Combines a statement with lineage relation data; HasTerminationToken reports whether the
/// terminator was written explicitly.
/// </summary>
public interface IScriptStatWithTermination : IScriptStat, IScriptLineageRelation, IStatement
{
    /// <summary>
    /// La instruccion a la que hace referencia
    /// </summary>
    IScriptTopLevelElement GetStat();
    
    /// <summary>
    /// Indica si la instrución tiene terminación explicita
    /// </summary>
    bool HasTerminationToken();
}
