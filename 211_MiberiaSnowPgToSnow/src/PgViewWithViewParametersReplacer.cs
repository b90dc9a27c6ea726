/*
 * Removes PgWithViewParameters nodes in Pg and GP conversions to Snow, using only the inherited
 * removal behaviour.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class PgViewWithViewParametersReplacer : BaseRemoveNodeReplacer<PgWithViewParameters, PgToSnowContext>
{
}
