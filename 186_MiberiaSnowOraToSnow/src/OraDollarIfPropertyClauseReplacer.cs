namespace Miberia.Snow.OraToSnow
{
    #region

    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Common;

    #endregion

    /// <summary>
    /// Removes the unsupported $IF property clause node.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDollarIfPropertyClauseReplacer :
        BaseRemoveNodeReplacer<OraDollarIfPropertyClause, OraToSnowContext>
    {
    }
}
