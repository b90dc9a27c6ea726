// Written for this build: the common parameter replacer (187 SqlProcedureParameterReplacer: the Snowflake
// declaration, name before mode) under the Db2 contract, which 187 does not export it for.
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2ProcedureParameterReplacer : SqlProcedureParameterReplacer
{
}
