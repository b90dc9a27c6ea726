/*
 * Applies the shared struct bookkeeping to SELECT nodes: the base class starts struct information
 * with the Select top level type before the children and finalizes it after them.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQSelectPreProcess : BaseStructPreprocessDelegate<SqlSelect, BQToSnowPreProcessContext>
    {
        protected override TopLevelType TopLevelType => TopLevelType.Select;
    }
}
