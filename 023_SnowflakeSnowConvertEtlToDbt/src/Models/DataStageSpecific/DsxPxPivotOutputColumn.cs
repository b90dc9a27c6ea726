namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// One output column from the DataStage <c>XPivot</c> processor's <c>outputColumns</c>
/// cmphrase. The CategoricalPivot branch supports both plain pass-through outcols and
/// outcols whose <c>pivotDerive</c> mapping contains a <c>var</c> token.
/// <para>
/// Pass-through outcol: <c>&lt;value name="outputName"&gt;...&lt;value name="pivotOutCol"&gt;empty
/// string&lt;/value&gt;&lt;value name="passThroughSourceName"&gt;SOURCE&lt;/value&gt;&lt;/value&gt;</c>
/// — emits a simple column reference (or a CASE-WHEN-MAX projection when one sibling
/// in the same stage has a pivotDerive).
/// </para>
/// <para>
/// Pivot-derived outcol: <c>&lt;value name="outputName"&gt;...&lt;value name="pivotOutCol"&gt;...&lt;/value&gt;
/// &lt;value name="pivotDerive"&gt;PIVOT_PATTERN&lt;/value&gt;&lt;/value&gt;</c> — emits a
/// <c>CASE WHEN &lt;pivot_pattern_body&gt; THEN &lt;Pivot_expr&gt; ELSE NULL END</c> projection,
/// where the body is the SQL-converted pivot pattern (e.g. <c>DbtUtils.OneHot(ColumnName,
/// 'value')</c> → <c>IFF(ColumnName = 'value', 1, 0)</c>).
/// </para>
/// </summary>
public sealed record DsxPxPivotOutputColumn(
    string OutputName,
    bool IsPivot,
    string PivotDeriveName,
    string PassThroughSourceName);
