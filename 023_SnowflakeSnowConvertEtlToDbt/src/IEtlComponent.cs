using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Represents a component in an ETL package.  
/// </summary>
public interface IEtlComponent
{
    /// <summary>
    /// Exposes the parsed node so consumers can reach details the string properties leave out.
    /// </summary>
    IAst UnderlyingAst { get; }
    string ComponentType { get; }
    string ComponentId { get; }
    string ComponentName { get; }
    EtlTechnology Technology { get; }
}
