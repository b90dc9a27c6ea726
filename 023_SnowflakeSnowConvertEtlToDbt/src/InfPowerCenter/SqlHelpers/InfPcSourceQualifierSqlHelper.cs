using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// INFORMATICA POWERCENTER EXCLUSIVE.
///
/// AST builders for Source Qualifier SQL output: temp-table CTAS
/// shell, the CTE-injection-into-CTAS rewire (SPM-2006403), and the
/// nested-WITH body wrapper (SPM-2006402).
/// </summary>
public static class InfPcSourceQualifierSqlHelper
{
    /// <summary>
    /// The pattern captures the name after the `$$` prefix, so `$$RUN_DATE` yields group 1
    /// `RUN_DATE`; the name must start with a letter or underscore.
    /// </summary>
    internal static Regex MappingVariableTokenRegex => ScriptingVariableTokenRegex;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly Regex ScriptingVariableTokenRegex = new Regex(
        @"\$\$([A-Za-z_][A-Za-z0-9_]*)",
        RegexOptions.Compiled);

    /// <summary>
    /// Thin wrapper around <see cref="SnowflakeScriptingSqlHelper.BuildTemporaryTableFromSelect"/>; kept as the File-internal entry point.
    /// </summary>
    public static ISqlStatement BuildTempTableFromSelect(string tempTableName, ISqlQuery query)
        => SnowflakeScriptingSqlHelper.BuildTemporaryTableFromSelect(tempTableName, query);

    /// <summary>
    /// SPM-2006403. <see cref="BuildTempTableFromSelect"/> wraps the query
    /// as a CTAS body; inline CTEs end up nested inside. This rewires the ASTs: CTEs move to the outer WITH clause, body stays in the CTAS. The body's own WITH are flattened into the outer WITH.
    /// </summary>
    public static ISqlStatement InjectCtesIntoTempTableSource(
        ISqlStatement tempTableStatement,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        // Each guard returns the statement unchanged, so callers can pass any statement; only a
        // CTAS with a subquery body and at least one CTE is rewritten.
        if (ctes.Count == 0) return tempTableStatement;
        if (tempTableStatement is not SqlCreateTable createTable) return tempTableStatement;
        if (!createTable.TableContentsSource.HasValue) return tempTableStatement;
        if (createTable.TableContentsSource.Value is not SqlAsSubqueryClause asSubquery) return tempTableStatement;
        var bodyQuery = asSubquery.TableSubquery?.QueryExpression;
        if (bodyQuery is null) return tempTableStatement;

        var wrapped = WrapCtesFlatteningNestedWith(bodyQuery, ctes);
        // The target is read back as a simple name so the rebuilt CTAS keeps the same temp table
        // name.
        var tempTableTarget = createTable.TableName.GetName(NameFormat.Simple);
        var rebuilt = BuildTempTableFromSelect(tempTableTarget, wrapped);

        // Comments are cut from the old node and reattached to the rebuilt statement, otherwise
        // they would be lost when the original statement is discarded.
        var comments = Miberia.Snow.Common.CommentUtils.CutNodeComments(ref createTable, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
        return Miberia.Snow.Common.NodeCommentsUtils.AddOriginalComments(rebuilt, comments);
    }

    /// <summary>
    /// SPM-2006402. Wraps <paramref name="body"/> with the CTEs at the
    /// outer WITH, flattening a pre-existing WITH of the body; delegates to
    /// <see cref="SnowflakeScriptingSqlHelper.WrapCtesFlatteningNestedWith"/>.
    /// </summary>
    public static ISqlQuery WrapCtesFlatteningNestedWith(
        ISqlQuery body,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        return SnowflakeScriptingSqlHelper.WrapCtesFlatteningNestedWith(body, ctes);
    }
}
