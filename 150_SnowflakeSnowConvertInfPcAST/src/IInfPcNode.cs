// Added: the node interface of the PowerCenter AST (its atoms and compounds; the delegate provider root
// names it) that the first commit does not hold; written from those callers.
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST;

/// <summary>A node of a PowerCenter export (token or compound).</summary>
public interface IInfPcNode : IAst
{
}
