/*
 * Binds the shared procedure element collector base to the Oracle assessment context for
 * SqlCompound nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Delegates.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseProcedureElementCollector<TNode> : BaseProcedureElementCollector<TNode, OraPreConversionAssessmentContext>
    where TNode : SqlCompound;
