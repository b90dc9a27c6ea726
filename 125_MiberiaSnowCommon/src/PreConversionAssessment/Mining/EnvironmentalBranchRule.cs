/*
 * Classifies a branch predicate as environmental when it is a null check over an OBJECT_ID call,
 * so the branch depends on whether a database object exists rather than on row data.
 */
using System;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

[Export(typeof(INonBindableBranchRule))]
public class EnvironmentalBranchRule : INonBindableBranchRule
{
    private const string ObjectIdFunction = "OBJECT_ID";

    /// <inheritdoc />
    public bool TryClassify(SqlExpr predicate, MiningObjectRecord record, out string subKind)
    {
        // Any other predicate shape, including a null predicate, returns false with a null
        // sub-kind.
        subKind = null;
        if (predicate?.GetExpr() is ISqlNullCheck nullCheck
            && nullCheck.GetNullCheckOperand()?.GetExpr() is SqlFunctionExpr operand
            && string.Equals(operand.GetNodeName(), ObjectIdFunction, StringComparison.OrdinalIgnoreCase))
        {
            subKind = "environmental";
            return true;
        }

        return false;
    }
}
