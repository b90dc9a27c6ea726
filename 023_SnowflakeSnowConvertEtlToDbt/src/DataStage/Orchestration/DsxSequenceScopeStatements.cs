/*
 * Turns a sequence's set names into statements that load each set's config into the sequence's
 * variable scope, and splits set.field keys at their first dot. CreateLoadStatements emits, in
 * order, one config let per set, a let binding the scope, a clear of that scope, and one init per
 * set, so inits always write into a freshly cleared scope.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// Shared statements for sequence package entrypoints and child file setup.
/// </summary>
public static partial class DsxSequenceScopeStatements
{
    public static IReadOnlyList<ISqlStatement> CreateLoadStatements(
        string scope,
        IReadOnlyList<string> setNames
    )
    {
        const string scopeVariableName = "scope";
        // With no sets, not even the scope let or clear is emitted.
        if (setNames.Count == 0)
            return Array.Empty<ISqlStatement>();

        var statements = new List<ISqlStatement>();
        var localNames = BuildLocalVariableNames(setNames);

        foreach (var setName in setNames)
            statements.Add(
                VariableCodeGenerationHelper.CreateConfigLetStatement(setName, localNames[setName])
            );

        statements.Add(
            VariableCodeGenerationHelper.CreateScopeLetStatement(scope, scopeVariableName)
        );
        statements.Add(VariableCodeGenerationHelper.CreateClearVariablesCall(scopeVariableName));

        foreach (var setName in setNames)
            statements.Add(
                VariableCodeGenerationHelper.CreateInitVariablesFromConfigCall(
                    localNames[setName],
                    scopeVariableName
                )
            );
        return statements;
    }

    [GeneratedRegex(@"[^A-Za-z0-9_]")]
    private static partial Regex NotIdentifierCharacterRegex();

    private static Dictionary<string, string> BuildLocalVariableNames(IEnumerable<string> setNames)
    {
        var localNames = new Dictionary<string, string>(StringComparer.Ordinal);
        var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var setName in setNames)
        {
            // Non-identifier characters become underscores, for example "my-set" →
            // "my_set_config". A leading digit gets an underscore prefix: "1set" → "_1set_config".
            // The "_config" suffix means index 0 always exists.
            var baseName = NotIdentifierCharacterRegex().Replace(setName, "_") + "_config";
            if (char.IsDigit(baseName[0]))
                baseName = "_" + baseName;

            var localName = baseName;
            var suffix = 2;
            // usedNames ignores case, so "A.b" and "a-b" both reduce to "a_b_config". The second
            // one becomes "a_b_config2", and any later clash becomes 3, 4 and so on.
            while (!usedNames.Add(localName))
            {
                localName = $"{baseName}{suffix}";
                suffix++;
            }

            localNames[setName] = localName;
        }

        return localNames;
    }
}

public static class DsxSetFieldKey
{
    private const char Separator = '.';

    public static bool TrySplit(string key, out string set, out string field)
    {
        var separatorIndex = key.IndexOf(Separator);
        // Fails when there is no dot, or the dot is first or last: "x", ".x" and "x." all return
        // false. Only the first dot splits the key, so "s.f.g" gives set "s" and field "f.g".
        if (separatorIndex <= 0 || separatorIndex == key.Length - 1)
        {
            set = string.Empty;
            field = string.Empty;
            return false;
        }

        set = key[..separatorIndex];
        field = key[(separatorIndex + 1)..];
        return true;
    }
}
