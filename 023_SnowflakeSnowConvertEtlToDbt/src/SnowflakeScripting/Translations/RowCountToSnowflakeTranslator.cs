using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS RowCount transformation into an inline Snowflake CTE.
///
/// BEHAVIOR CHANGE FROM SSIS:
/// In SSIS, RowCount passes all input rows through unchanged while populating
/// a variable with the row count. In inline Snowflake SQL, we cannot store
/// intermediate query results into variables. Therefore, this translator
/// passes through rows unchanged (faithfully preserving data flow) but emits
/// an EWI warning on the RowCount node for every referenced variable, informing
/// the user that the variable assignment is not supported.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class RowCountToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    /// <summary>
    /// {0} is filled with the variable name, or "Unknown" when the reference has no resolved
    /// variable.
    /// </summary>
    private const string RowCountVariableNotSupportedMessage =
        "Row Count variable assignment is not supported in inline Snowflake SQL. " +
        "The variable '{0}' will not be populated. Data flow through the transformation is preserved.";

    public override string TypeNameToApplyTo => typeof(RowCountTransformation).FullName;

    public override SnowflakeTranslationResult Translate(
        Transformation transformation,
        ISsisSnowflakeScriptContext context)
    {
        if (transformation is not RowCountTransformation rowCountTransformation)
        {
            return UnsupportedStub(transformation, context);
        }

        var sourceCteName = context.GetUpstreamCteName(transformation);
        if (string.IsNullOrEmpty(sourceCteName))
        {
            context.Logger.LogWarning(
                "RowCount {Name} has no upstream CTE; emitting unsupported stub",
                transformation.Name);
            return UnsupportedStub(transformation, context);
        }

        // The CTE name is generated only after the upstream check passes, so a stubbed node never
        // claims a name.
        var cteName = context.GenerateCteName(transformation);
        // With no output columns the step passes everything through as SELECT *. Either way the
        // rows are unchanged, only the count is lost.
        IEnumerable<SqlExpr> columnExpressions = transformation.OutputColumns.Count > 0
            ? CreateColumnExpressions(transformation.OutputColumns)
            : new SqlExpr[] { Sql.SingleNameExpr((SqlIdent)"*") };
        var query = CreateSimpleSelect(columnExpressions, CreateCteReference(sourceCteName));
        var cte = CreateCte(cteName, query);

        // Collect EWI warnings for variables that will not be populated
        var variableEwis = CollectEwisForVariableReferences(rowCountTransformation);
        // The result carries warnings only when at least one variable is referenced. A RowCount
        // with no variables yields a plain CTE.
        if (variableEwis.Count > 0)
        {
            return SnowflakeTranslationResult.FromCteWithEwis(cte, variableEwis);
        }

        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Produces one warning per reference, not per distinct variable, so a variable referenced
    /// twice is reported twice. A null or empty reference list gives an empty list.
    /// </summary>
    private List<SnowflakeTranslationEwi> CollectEwisForVariableReferences(RowCountTransformation transformation)
    {
        var ewis = new List<SnowflakeTranslationEwi>();

        // Every variable in the IR's flat VariableReferences list will not be populated
        if (transformation.VariableReferences?.Any() == true)
        {
            foreach (var varRef in transformation.VariableReferences)
            {
                // A reference whose variable did not resolve still gets a warning, under the name
                // "Unknown".
                var variableName = varRef.ReferencedVariable?.Name ?? "Unknown";
                var warningMessage = string.Format(RowCountVariableNotSupportedMessage, variableName);
                // The warning is attached to the transformation's name, not the variable's, so it
                // appears on the RowCount node.
                ewis.Add(new SnowflakeTranslationEwi(transformation.Name, warningMessage));
            }
        }

        return ewis;
    }
}
