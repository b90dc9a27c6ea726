/*
 * Collects SfCopyInto statements and serializes them through a parameterless Serialize call.
 */
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

public interface IExternalTableManager
{
    void Serialize();
    void AddCopyInto(SfCopyInto copyInto);
}
