/*
 * Rewrites numeric data types of procedure parameters through the shared Snow type conversion,
 * when not migrating to SnowScript.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdParameterTypeReplacer : TdSingleReplaceAstDelegate<SqlDataType, SqlDataType, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Numeric type names matched against the type's single-line text with the default comparer, so
    /// matching is case-sensitive and on the whole text.
    /// </summary>
    static readonly HashSet<string> SupportedTypes = new HashSet<string>()
    {
        "DOUBLE PRECISION",
        "REAL",
        "NUMBER",
        "NUMERIC",
        "DECIMAL",
        "DEC",
        "INTEGER",
        "SMALLINT",
        "BIGINT",
        "TINYINT",
        "BYTEINT",
        "NUMBER",
        "FLOAT",
        "INT"
    };

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlDataType node, T12ToSnowReplacerContext context)
    {
        bool isOutType = SupportedTypes.Contains(node.GetName(NameFormat.SingleLineText))
                         && !context.ShouldMigrateToSnowScript;

        // All three must hold: a procedure, a type sitting directly in a parameter declaration,
        // and a listed type outside SnowScript migration.
        return context.IsProcedure && context.Parent is SqlParameterDeclaration && isOutType;
    }

    protected override SqlDataType NewNode(SqlDataType node, T12ToSnowReplacerContext ctx)
    {
        return TdToSnowTransformationUtilities.TransformType(node);
    }
}
