/*
 * Binds the shared table element collector base to the Oracle assessment context for SqlCompound
 * nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseTableElementCollector<TNode> : BaseTableElementCollector<TNode, OraPreConversionAssessmentContext>
    where TNode : SqlCompound;
