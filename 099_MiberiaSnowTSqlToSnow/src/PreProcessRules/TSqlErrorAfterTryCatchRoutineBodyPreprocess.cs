/*
 * Applies the shared after-try-catch statement marking to routine bodies, passing the container
 * rule only the body statements that implement ICompound.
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
public class TSqlErrorAfterTryCatchRoutineBodyPreprocess
    : TSqlErrorAfterTryCatchContainerPreprocess<TSqlRoutineBody>
{
    protected override IEnumerable<ICompound> GetStatements(TSqlRoutineBody node)
    {
        return node.Statements.OfType<ICompound>();
    }
}
