/*
 * Rewrites backtick-quoted identifiers by splitting the trimmed text on dots and deciding per part
 * whether it needs quoting. A part stays bare only if it starts with a letter or underscore,
 * contains only letters, digits and underscores, and is not a Snowflake reserved keyword. Any
 * other part is wrapped in double quotes, so `proj.my-ds.t1` becomes proj."my-ds".t1.
 */
#nullable disable
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// <para>
/// BQ - Backtick identifiers.
/// SNOW - Replaced with either no backtick or double quoted identifiers.
/// </para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQBacktickIdentReplacer : SingleReplaceAstDelegate<SqlIdent, SqlIdent, BQToSnowContext>
{
    private const string NormalIdentRegex = @"^[a-zA-Z_][0-9a-zA-Z_]*$";

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// Only the first character is checked, so the text must be non-empty.
    /// </summary>
    protected override bool IsApplicable(SqlIdent node, BQToSnowContext context) => node.Text[0] == '`';

    protected override SqlIdent NewNode(SqlIdent node, BQToSnowContext ctx) 
    {
        string name = LiteralEmitterUtils.SingleTrim(node.Text, '`');
        var strList = new List<string>();

        // Every dot splits, including a dot inside a single backtick-quoted name.
        foreach (var n in name.Split('.'))
        {
            bool isNonCasesensitiveIdent = !Regex.IsMatch(n, NormalIdentRegex, RegexOptions.Compiled) || SnowflakeReservedKeywords.Instance.IsReservedKeyword(n);
            strList.Add(isNonCasesensitiveIdent ? "\"" + n + "\"" : n);
        }

        return Sql.Ident(string.Join('.', strList));                
    }
}
