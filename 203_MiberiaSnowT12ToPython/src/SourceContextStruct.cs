/*
 * Pairs per-function Python statement sequence builders with a list of finished Python statements.
 */
using Zenletia.Common.AST;
using Miberia.Python.AST;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToPython;

public struct SourceContextStruct
{
    public IList<SequenceBuilder<PyStat>> BuilderStatsFunction { get; set; }

    public IList<PyStat> FinalStat { get; set; }

}
