/*
 * Registers a BQ->Snow replacer for BQWithConnectionTableOption that inherits all of its behaviour
 * from BaseRemoveNodeReplacer and adds no members.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQWithConnectionTableOptionReplacer : BaseRemoveNodeReplacer<BQWithConnectionTableOption, BQToSnowContext>
{
}
