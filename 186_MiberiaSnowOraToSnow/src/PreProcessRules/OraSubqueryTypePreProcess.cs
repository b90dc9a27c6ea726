/*
 * Applies the shared subquery-type preprocessing to Oracle input unchanged, since the class adds
 * nothing to BaseSubqueryTypePreProcess.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.Ora.Sql.Ast;

using Miberia.Snow.Common.PreProcess;

using Miberia.AnsiSql.AST;

// ReSharper disable once CheckNamespace
namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraSubqueryTypePreProcess
        : BaseSubqueryTypePreProcess<OraPreprocessContext>
    {
    }
}
