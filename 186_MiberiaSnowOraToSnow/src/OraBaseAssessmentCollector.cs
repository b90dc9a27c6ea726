/*
 * Fixes the Oracle assessment context as the context type of the shared assessment collector base,
 * for class compound nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseAssessmentCollector<TNode> : BaseAssessmentCollector<TNode, OraPreConversionAssessmentContext> where TNode : class, ISqlCompound;
