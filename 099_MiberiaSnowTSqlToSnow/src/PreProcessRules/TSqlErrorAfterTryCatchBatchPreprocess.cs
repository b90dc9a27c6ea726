/*
 * Applies the shared after-try-catch statement marking to batches, passing the container rule the
 * batch statements that implement ICompound; OfType drops the rest.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlErrorAfterTryCatchBatchPreprocess
    : TSqlErrorAfterTryCatchContainerPreprocess<TSqlsBatch>
{
    protected override IEnumerable<ICompound> GetStatements(TSqlsBatch node)
    {
        return node.Statements.OfType<ICompound>();
    }
}
