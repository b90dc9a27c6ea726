/*
 * Binds the shared dynamic statement collector base to the Oracle assessment context for
 * SqlCompound nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseDynamicStatementCollector<TNode> : BaseDynamicStatementCollector<TNode, OraPreConversionAssessmentContext> where TNode : SqlCompound;
