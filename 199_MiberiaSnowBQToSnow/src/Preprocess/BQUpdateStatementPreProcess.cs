/*
 * Runs the shared struct bookkeeping for UPDATE statements through the base class, starting it
 * with the Update top level type before the children and finalizing it after them.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQUpdateStatementPreProcess : BaseStructPreprocessDelegate<SqlUpdateStatement, BQToSnowPreProcessContext>
    {
        protected override TopLevelType TopLevelType => TopLevelType.Update;
    }
}
