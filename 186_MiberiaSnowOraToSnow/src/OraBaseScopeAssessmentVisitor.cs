/*
 * Binds the shared scope assessment visitor base to the Oracle assessment context for SqlCompound
 * nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseScopeAssessmentVisitor<TNode> : BaseScopeAssessmentVisitor<TNode, OraPreConversionAssessmentContext>
    where TNode : SqlCompound;
