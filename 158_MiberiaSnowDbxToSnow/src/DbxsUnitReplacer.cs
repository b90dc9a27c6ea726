/*
 * Translation rule exported under the "Dbx->Snow" contract, which DbxAssessmentConfig collects.
 * For every DbxsUnit it answers true with the same node as the result, so units pass through
 * unchanged.
 */
using System.ComponentModel.Composition;
using Miberia.Databricks.Script.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class DbxsUnitReplacer: ScopeReplaceAstDelegate<DbxsUnit, DbxsUnit, DbxToSnowContext>
    {        
        protected override bool ReplaceScope(DbxsUnit node, DbxToSnowContext ctx, out DbxsUnit result)
        {
            result = node;
            return true;
        }
    }
 
}
