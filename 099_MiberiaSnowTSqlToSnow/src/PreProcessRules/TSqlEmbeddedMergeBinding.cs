/*
 * Registers an embedded-context binding for MERGE statements in preprocessing, with a priority of
 * -10 cast unchecked into PriorityLevel; the rest comes from EmbeddedContext.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlEmbeddedMergeBinding : EmbeddedContext<TSqlMergeStatement, TSqlPreProcessContext>
{
    public override PriorityLevel SCPriority => unchecked((PriorityLevel)(-10));
}
