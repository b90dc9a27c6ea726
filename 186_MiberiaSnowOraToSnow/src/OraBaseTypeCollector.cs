/*
 * Base for Oracle type collectors; it only adds a SqlCompound constraint.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseTypeCollector<TNode> : OraBaseAssessmentCollector<TNode>
    where TNode : SqlCompound;
