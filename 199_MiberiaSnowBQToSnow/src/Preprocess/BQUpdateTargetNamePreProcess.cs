/*
 * Adds the simple-qualified name of an UPDATE target to the current struct record's referenced
 * object names. When there is no current record or its name list is null, the null-conditional
 * calls make this do nothing.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQUpdateTargetNamePreProcess : BaseSearchAstDelegate<SqlUpdateTargetName, BQToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlUpdateTargetName node, BQToSnowPreProcessContext ctx)
        {
            ctx.StructPreprocessManager.Current?.ReferencedObjectsNames?.Add(node.GetName().GetName(NameFormat.SimpleQualified));
        }
    }
}
