using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Inspects an <see cref="InfPcInstanceElement"/> and surfaces the embedded SQL it carries inside
/// its parsed config blob — SQ User-Defined Override SQL, LKP SQL Override, EMAIL Email Text,
/// SP Call Text, and any other transformation-attribute query the XML AST retains.
/// One implementation per host; the coordinator iterates a priority-sorted list and returns
/// the first host whose <see cref="CanRead"/> accepts the instance.
/// </summary>
public interface IInfPcEmbeddedSqlSource
{
    /// <summary>The execution order for this source.</summary>
    /// <remarks>
    /// Lower numbers execute first.
    /// </remarks>
    public int Order { get; }

    /// <summary>
    /// The coordinator uses only the first source in Order whose CanRead accepts the instance, so
    /// overlapping sources must differ in Order.
    /// </summary>
    bool CanRead(InfPcInstanceElement instance);

    /// <summary>
    /// This is called only for an instance this source accepted.
    /// </summary>
    IEnumerable<EmbeddedSqlFragment> Enumerate(InfPcEmbeddedSqlSourceContext context);
}
