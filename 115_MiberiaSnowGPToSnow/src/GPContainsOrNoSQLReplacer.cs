/*
 * Applies BaseRemoveNodeReplacer to SqlContainsOrNoSQL nodes in the GP->Snow rule set and adds no
 * behaviour of its own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPContainsOrNoSQLReplacer : BaseRemoveNodeReplacer<SqlContainsOrNoSQL, GPToSnowContext>
    {

    }
}
