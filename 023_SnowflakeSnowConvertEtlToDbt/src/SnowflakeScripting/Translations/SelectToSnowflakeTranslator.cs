using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS Select transformation into an inline Snowflake CTE.
/// SSIS semantics: Select takes multiple input columns and passes through only selected columns.
/// Inline SF semantics: CTE contains SELECT with only the output columns (which is the selected subset).
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SelectToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(SelectTransformation).FullName;

    public override SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        // Only the type is checked here. Select needs no type-specific data, because the chosen
        // subset is already expressed by OutputColumns.
        if (transformation is not SelectTransformation)
        {
            return UnsupportedStub(transformation, context);
        }

        // Without an upstream CTE there is no source to project from, so a stub is returned rather
        // than a SELECT with no FROM.
        var sourceCteName = context.GetUpstreamCteName(transformation);
        if (string.IsNullOrEmpty(sourceCteName))
        {
            context.Logger.LogWarning(
                "Select {Name} has no upstream CTE; emitting unsupported stub",
                transformation.Name);
            return UnsupportedStub(transformation, context);
        }

        var cteName = context.GenerateCteName(transformation);
        // The output columns are the selected subset. If none are listed, the projection falls
        // back to SELECT *, which passes all upstream columns and drops none.
        IEnumerable<SqlExpr> columnExpressions = transformation.OutputColumns.Count > 0
            ? CreateColumnExpressions(transformation.OutputColumns)
            : new SqlExpr[] { Sql.SingleNameExpr((SqlIdent)"*") };
        var query = CreateSimpleSelect(columnExpressions, CreateCteReference(sourceCteName));
        var cte = CreateCte(cteName, query);

        return SnowflakeTranslationResult.FromCte(cte);
    }
}
