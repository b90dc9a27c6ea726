/*
 * Maps layout fields to a string-keyed dictionary of column expressions, given a hasDelimiter
 * flag.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdsToSSLayoutFieldTransformer
    {
        Dictionary<string, SqlExpr> TransformLayoutFieldsToColumnExpressions(IList<LayoutFieldElement> fields, bool hasDelimiter);
    }
}
