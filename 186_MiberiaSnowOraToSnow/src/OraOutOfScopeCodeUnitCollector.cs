/*
 * Binds the shared out-of-scope code unit collector to the Oracle assessment context for class
 * compound nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraOutOfScopeCodeUnitCollector<TNode> : SqlOutOfScopeCodeUnitCollector<TNode, OraPreConversionAssessmentContext>
   where TNode : class, ICompound;
