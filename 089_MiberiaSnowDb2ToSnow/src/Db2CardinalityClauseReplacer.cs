/*
 * Registers a Db2->Snow delegate for Db2CardinalityClause nodes; it adds no members, so all
 * behaviour comes from its remove-node base class.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2CardinalityClauseReplacer : BaseRemoveNodeReplacer<Db2CardinalityClause, Db2ToSnowContext>
{
}
