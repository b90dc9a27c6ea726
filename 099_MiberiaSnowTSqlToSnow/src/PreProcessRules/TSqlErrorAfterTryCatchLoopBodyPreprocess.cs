/*
 * Applies the shared after-try-catch statement marking to loop bodies, passing the container rule
 * only the body statements that implement ICompound.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlErrorAfterTryCatchLoopBodyPreprocess
    : TSqlErrorAfterTryCatchContainerPreprocess<SqlBaseLoopBody>
{
    protected override IEnumerable<ICompound> GetStatements(SqlBaseLoopBody node)
    {
        return node.Statements.OfType<ICompound>();
    }
}
