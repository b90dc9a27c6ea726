using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Interface for SQL queries that contain DBT variable placeholders ({{VAR_NAME}}).
/// </summary>
public interface IVariablePlaceholderQuery : ISqlQueryForDbt
{
    /// <summary>
    /// Maps each placeholder to its replacement text.
    /// </summary>
    Dictionary<string, string> VariablePlaceholderReplacements { get; }
    /// <summary>
    /// Returns a new query with a swapped AST and placeholder map.
    /// </summary>
    IVariablePlaceholderQuery WithPlaceholders(ICompound sqlQueryAst, Dictionary<string, string> variablePlaceholderReplacements);
}
