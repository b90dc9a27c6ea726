/*
 * Applies the shared after-try-catch statement marking to labeled multi-statements, passing the
 * container rule only the statements that implement ICompound.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlErrorAfterTryCatchLabeledStatPreprocess
    : TSqlErrorAfterTryCatchContainerPreprocess<TSqlLabeledMultiStat>
{
    protected override IEnumerable<ICompound> GetStatements(TSqlLabeledMultiStat node)
    {
        return node.Statements.OfType<ICompound>();
    }
}
