/*
 * Gives DECLARE statements the script-level declare decoration when they are not inside a compound
 * statement. IsApplicable uses the shared context flag to skip declarations nested in a block.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQDeclareStatementPreProcess : BaseSearchAstDelegate<SqlDeclareStatement, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlDeclareStatement node, BQToSnowPreProcessContext ctx)
        {
            return !ctx.InsideCompoundStatement;
        }

        protected override void EnterNodeLogic(SqlDeclareStatement node, BQToSnowPreProcessContext ctx)
        {
            BQDecorations.SetDecorationDeclareAtScriptLevel(node, ctx.ItemInstance);
        }
    }
}
