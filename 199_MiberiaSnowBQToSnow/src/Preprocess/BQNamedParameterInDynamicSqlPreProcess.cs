using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    /// <summary>
    /// Processes named parameters within dynamic SQL blocks to mark them as dynamic SQL bind parameters.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQNamedParameterInDynamicSqlPreProcess : BaseSearchAstDelegate<BQNamedParameter, BQToSnowPreProcessContext>
    {
        /// <summary>
        /// The decoration is set before the children and only while inside a dynamic SQL block;
        /// parameters outside it are left unmarked.
        /// </summary>
        protected override void BeforeChildren(BQNamedParameter node, BQToSnowPreProcessContext ctx)
        {
            if (ctx.DynamicSqlBlock.IsInside)
            {
                Decorations.SetIsDynamicSqlBindParameter(node, ctx.ItemInstance);
            }
        }
    }
}
