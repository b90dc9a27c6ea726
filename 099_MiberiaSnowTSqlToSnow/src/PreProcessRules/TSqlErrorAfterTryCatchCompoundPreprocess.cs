/*
 * Applies the shared after-try-catch statement marking to compound statements, passing on only the
 * statements from GetStatements that implement ICompound.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlErrorAfterTryCatchCompoundPreprocess
    : TSqlErrorAfterTryCatchContainerPreprocess<SqlCompoundStat>
{
    protected override IEnumerable<ICompound> GetStatements(SqlCompoundStat node)
    {
        return node.GetStatements().OfType<ICompound>();
    }
}
