using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// Helpers for translating Informatica PowerCenter components: variable
/// substitution, EXECUTE IMMEDIATE statement assembly for pre/post-SQL hooks,
/// and column projection building.
/// </summary>
public static class InfPcTranslationHelpers
{
    /// <summary>Wraps multi-statement hook content in BEGIN; ... ; END; for EXECUTE IMMEDIATE.</summary>
    private const string BlockPrefix = "BEGIN\n";
    private const string BlockSuffix = "\n;\nEND;";

    private static SqlEmit Sql => SqlEmit.Instance;
    internal static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Extracts declared variable definitions and mapping name from any IR context.
    /// Returns (null, null) if the context doesn't support variables.
    /// </summary>
    internal static (IReadOnlyList<EtlVariableDefinition> Definitions, string MappingName)
        DeclaredVariables(IEtlIrContext ctx)
    {
        // Arm order matters: the PowerCenter context is checked first, and the arm that also
        // supplies a dbt context name must precede the plain variables arm, or the mapping name
        // would always be null.
        return ctx switch
        {
            IInfPcEtlIrToSnowflakeContext infPc =>
                (infPc.VariableDefinitions, infPc.MappingName),
            IContextWithVariables withVars and IEtlIrToDbtContext dbtCtx =>
                (withVars.AllDefinitions, dbtCtx.CurrentContextName),
            IContextWithVariables withVars =>
                (withVars.AllDefinitions, null),
            _ => (null, null)
        };
    }

    /// <summary>
    /// Replaces the <c>$$VAR_NAME</c> tokens (Informatica Scripting-variable syntax) in
    /// <paramref name="rawSql"/> with Snowflake Scripting binds, going through SQL placeholders.
    /// Returns null for null or empty input.
    /// </summary>
    public static string? TranslateVariableTokensForScripting(
        string rawSql,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null)
    {
        // Null and empty both return null, so callers cannot tell them apart.
        if (string.IsNullOrEmpty(rawSql))
        {
            return null;
        }

        var (withPlaceholders, varTokens) = SqlPlaceholderUtils.SubstituteScriptingVariableTokens(rawSql);
        return SqlPlaceholderUtils.ReplacePlaceholdersWithScriptingBinds(withPlaceholders, varTokens, variableDefinitions);
    }

    /// <summary>
    /// Builds a single EXECUTE IMMEDIATE statement for a hook, taking the session-level body
    /// when set and the mapping-level body otherwise. Returns null if neither is set.
    /// </summary>
    public static IReadOnlyList<ISqlStatement>? BuildHookStatements(
        string? mappingLevel,
        string? sessionLevel = null,
        bool isMultiStatement = false,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null)
    {
        // Session-level body wins whenever it is non-empty; an empty session string falls back to
        // the mapping body, matching the slot choice in ResolveSlotMultiStatement.
        string? body = !string.IsNullOrEmpty(sessionLevel) ? sessionLevel : mappingLevel;
        // Both bodies null or empty means no hook statement at all, not an empty EXECUTE
        // IMMEDIATE.
        if (string.IsNullOrEmpty(body)) return null;
        return new ISqlStatement[] { BuildExecuteImmediate(body!, isMultiStatement, variableDefinitions) };
    }

    /// <summary>
    /// True when hooks should be wrapped in BEGIN …; END;. Uses the session slot when the
    /// session body is set and the mapping slot otherwise; false when that slot is missing.
    /// </summary>
    internal static bool ResolveSlotMultiStatement(
        string? sessionBody,
        SourceIdentificationResult? sessionSlot,
        SourceIdentificationResult? mappingSlot)
        => (string.IsNullOrEmpty(sessionBody) ? mappingSlot : sessionSlot)?.IsMultiStatement == true;

    /// <summary>
    /// Builds a single EXECUTE IMMEDIATE statement whose body is the concatenation
    /// of SQL text literals and host parameter references derived from
    /// <paramref name="rawSqlWithDollarTokens"/>.
    ///
    /// When <paramref name="isMultiStatement"/> is true, the body is wrapped in
    /// <c>BEGIN\n…\n;\nEND;</c> so Snowflake EXECUTE IMMEDIATE accepts the embedded statements.
    /// </summary>
    internal static ISqlStatement BuildExecuteImmediate(
        string rawSqlWithDollarTokens,
        bool isMultiStatement = false,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null)
    {
        string prefix;
        string suffix;
        // Single-statement hooks get empty prefix and suffix, so the body is executed exactly as
        // tokenized. Multi-statement hooks need the block wrapper because EXECUTE IMMEDIATE takes
        // one statement.
        if (isMultiStatement)
        {
            prefix = BlockPrefix;
            suffix = BlockSuffix;
        }
        else
        {
            prefix = suffix = string.Empty;
        }
        var body = BuildConcatenationFromTokenizedSql(prefix, rawSqlWithDollarTokens, suffix, variableDefinitions);
        var bodyExpr = Sql.ExecuteBodyExpr(body);
        return Sql.Execute(
            Sql.ExecuteImmediate(),
            bodyExpr);
    }

    /// <summary>
    /// Builds the control-variable key string
    /// <c>"&lt;mappingName&gt;_&lt;instanceLower&gt;&lt;suffix&gt;"</c>.
    /// </summary>
    public static string FormatControlVariableKey(string mappingName, string instanceName, string suffix)
        => $"{mappingName}_{instanceName.ToLowerInvariant()}{suffix}";

    /// <summary>
    /// Builds the per-hook statements: a declaration that resolves the effective value (UDF-stored
    /// value with the mapping default as fallback, its <c>$$VAR_NAME</c> tokens turned into binds)
    /// and an IF block that EXECUTE IMMEDIATEs that value only when non-NULL and non-empty.
    /// Returns null when neither a mapping default nor a session override is given.
    /// </summary>
    public static IReadOnlyList<ISqlStatement>? BuildDynamicHookStatements(
        string variableKey,
        string mappingDefault,
        string? firstSessionOverride,
        string letVariableName,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null)
    {
        // No mapping default and no session override → nothing meaningful to emit.
        if (string.IsNullOrEmpty(mappingDefault) && string.IsNullOrEmpty(firstSessionOverride))
            return null;

        // A session override alone is enough to emit the pair; the mapping default then becomes an
        // empty string, so the COALESCE fallback is an empty literal and the IF guard skips
        // execution when the stored value is missing.
        var letStmt = BuildEffectiveValueLet(letVariableName, variableKey, mappingDefault ?? string.Empty, variableDefinitions);
        var ifStmt = BuildIfGuardedExecuteImmediate(letVariableName);

        // Order matters: the IF block reads the variable declared by the first statement.
        return new ISqlStatement[] { letStmt, ifStmt };
    }

    /// <summary>
    /// Emits the inline declaration <c>&lt;letName&gt; = COALESCE(CAST(public.GetControlVariableUDF('key', :scope)
    /// AS &lt;text type&gt;), &lt;tokenized mapping default&gt;)</c>, without a terminating semicolon.
    /// </summary>
    private static ISqlStatement BuildEffectiveValueLet(string letName, string variableKey, string rawMappingDefault, IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null)
    {
        var udfCall = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"public.GetControlVariableUDF"),
            Sql.ArgumentList(new SqlArgumentBase[] {
                Sql.Argument((SqlExpr)Sql.LiteralExpr(Sql.Literal((LiteralValue)variableKey))),
                Sql.Argument((SqlExpr)Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)"scope"))) })
        );
        // The same text type is used for both the CAST and the declared variable type, so the
        // COALESCE operands and the target agree.
        var textType = Sql.SimpleDataType(Sql.TypeAliasKeyword((SqlTypeAlias)617), null);
        var castToText = Sql.ExplicitCast(
            (SqlExpr)udfCall,
            textType
        );
        // Build COALESCE(CAST(UDF), tokenized-raw-mapping-default). Any $$VAR_NAME tokens in the
        // default are translated to binds via BuildConcatenationFromTokenizedSql.
        var coalesceExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"COALESCE"),
            Sql.ArgumentList(new SqlArgumentBase[] {
                Sql.Argument((SqlExpr)castToText),
                Sql.Argument(BuildConcatenationFromTokenizedSql(string.Empty, rawMappingDefault, string.Empty, variableDefinitions)) })
        );

        var assignment = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            coalesceExpr
        );
        var innerDecl = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName((SqlIdent)letName) }),
            Sql.DataTypeAttribute(textType),
            assignment
        );
        // Emitted without a semicolon; termination is left to whatever assembles the surrounding
        // block.
        return Sql.StatementWithTermination(Sf.InlineDeclaration(innerDecl), semicolon: false);
    }

    /// <summary>
    /// Emits <c>IF (&lt;letName&gt; IS NOT NULL AND &lt;letName&gt; != '') THEN
    /// EXECUTE IMMEDIATE 'BEGIN\n' || :&lt;letName&gt; || '\n;\nEND;'; END IF</c>.
    /// </summary>
    private static ISqlStatement BuildIfGuardedExecuteImmediate(string letName)
    {
        var letRef = Sql.SingleNameExpr((SqlIdent)letName);
        var notNullPred = Sql.NullPredicate(
            letRef,
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        // Both checks are needed: a NULL value fails the IS NOT NULL test, and an empty string
        // would execute an empty BEGIN/END block.
        var differentPred = Sql.Different(
            letRef,
            Sql.LiteralExpr(Sql.Literal((LiteralValue)string.Empty)));
        var andExpr = Sql.And(notNullPred, differentPred);
        var parenExpr = Sql.ParenthesizedBooleanValueExpression(andExpr);

        // The executed value is always wrapped in BEGIN ... ; END;.
        var executeImmediateStmt = BuildExecuteImmediateFromHostParam(letName);

        var ifStmt = Sql.IfStatement(
            parenExpr,
            new ISqlStatement[] { executeImmediateStmt },
            null,
            null);

        // The IF is emitted without a semicolon, while the EXECUTE IMMEDIATE inside it carries its
        // own.
        return Sql.StatementWithTermination(ifStmt, semicolon: false);
    }

    /// <summary>
    /// Builds <c>'BEGIN\n' || &lt;body&gt; || '\n;\nEND;'</c> as a left-associative concatenation,
    /// so host parameters in <paramref name="body"/> keep their host nature.
    /// </summary>
    private static SqlExpr BuildBeginEndBlock(SqlExpr body)
        => Sql.Concatenation(
            Sql.Concatenation(
                BuildSqlTextLiteral(BlockPrefix),
                body),
            BuildSqlTextLiteral(BlockSuffix)
        );

    /// <summary>
    /// Variant that emits the SQL via a host parameter reference (e.g., the LET variable
    /// holding the control-variable value), always wrapped in the BEGIN...;END; block form.
    /// </summary>
    private static ISqlStatement BuildExecuteImmediateFromHostParam(string letName)
    {
        // The variable is referenced as a host parameter so the stored SQL text is concatenated as
        // a value at run time, not inlined as a literal. Unlike BuildExecuteImmediate, the wrapper
        // here is unconditional.
        var hostExpr = BuildBeginEndBlock(Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)letName)));
        var bodyExpr = Sql.ExecuteBodyExpr(hostExpr);
        return Sql.StatementWithTermination(
            Sql.Execute(
                Sql.ExecuteImmediate(),
                bodyExpr),
            semicolon: true);
    }

    /// <summary>
    /// Builds a SQL string-literal expression from <paramref name="text"/> escaped via
    /// <see cref="InfPcExecuteImmediateEscaping.EscapeSqlLiteral"/>, switching to the N-string form
    /// when the text contains a newline or carriage return.
    /// </summary>
    internal static SqlExpr BuildSqlTextLiteral(string text)
    {
        var normalized = InfPcExecuteImmediateEscaping.EscapeSqlLiteral(text);
        // Escaping is applied to the text first; the newline check runs on the original text, so
        // any literal carrying a line break, such as the BEGIN/END wrapper pieces, uses the
        // N-string form.
        if (text.IndexOf('\n') >= 0 || text.IndexOf('\r') >= 0)
        {
            return Sql.LiteralExpr(Sql.NlString(normalized));
        }
        return Sql.LiteralExpr(Sql.Literal((LiteralValue)normalized));
    }

    /// <summary>
    /// Tokenizes <paramref name="rawSqlWithDollarTokens"/> via SQL
    /// placeholders, then builds a left-associative Concatenation chain with
    /// <paramref name="prefix"/> on the first literal and <paramref name="suffix"/>
    /// on the last literal. <paramref name="variableDefinitions"/> is used to
    /// resolve the Scripting-variable binds.
    /// </summary>
    internal static SqlExpr BuildConcatenationFromTokenizedSql(
        string prefix,
        string rawSqlWithDollarTokens,
        string suffix,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null)
    {
        var (withPlaceholders, varTokens) = SqlPlaceholderUtils.SubstituteScriptingVariableTokens(rawSqlWithDollarTokens);
        return BuildConcatenationFromPlaceholderSql(prefix, withPlaceholders, varTokens, variableDefinitions, suffix);
    }

    /// <summary>
    /// Builds the same left-associative chain from already-placeholderized <paramref name="placeholderSql"/>
    /// + pre-extracted <paramref name="variableTokens"/>. Use this when the caller needs to inspect the
    /// placeholderized SQL before the chain is built.
    /// </summary>
    internal static SqlExpr BuildConcatenationFromPlaceholderSql(
        string prefix,
        string placeholderSql,
        IReadOnlyList<(string Domain, string Name)> variableTokens,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions,
        string suffix)
    {
        var parts = SqlPlaceholderUtils.SplitOnPlaceholders(placeholderSql).ToList();

        // Chain built left to right: each literal or bind is appended to the accumulated
        // expression, so 'a' then :X then 'b' becomes ('a' || :X) || 'b'. Empty literals are
        // skipped so no '' operands appear in the chain.
        SqlExpr? acc = null;
        for (int i = 0; i < parts.Count; i++)
        {
            var (text, varIndex) = parts[i];
            if (varIndex is null)
            {
                var lit = text;
                // Prefix attaches only when the first part is text. If the SQL starts with a
                // token, the first part is a bind and the prefix is never emitted; the same holds
                // for the suffix when the SQL ends with a token.
                if (i == 0)
                {
                    lit = prefix + lit;
                }

                if (i == parts.Count - 1)
                {
                    lit = lit + suffix;
                }

                // Dropping empty pieces matters when a token sits at the very start or end, or two
                // tokens are adjacent; the split then yields empty text parts.
                if (!string.IsNullOrEmpty(lit))
                {
                    acc = acc is null ? BuildSqlTextLiteral(lit) : Sql.Concatenation(acc, BuildSqlTextLiteral(lit));
                }
            }
            else if (varIndex.Value >= 0 && varIndex.Value < variableTokens.Count)
            {
                var (resolvedName, suffixAfterBind) = SqlPlaceholderUtils.ResolveScriptingVariable(
                    variableTokens[varIndex.Value].Name,
                    variableDefinitions);

                SqlExpr hostExpr = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)resolvedName));
                acc = acc is null
                    ? hostExpr
                    : Sql.Concatenation(acc, hostExpr);

                // The resolver may return trailing text that must follow the bind directly; it is
                // appended as its own literal after the host parameter.
                if (suffixAfterBind.Length > 0)
                {
                    acc = Sql.Concatenation(acc, BuildSqlTextLiteral(suffixAfterBind));
                }
            }
        }

        // Input that yields no parts, or only empty ones, still produces a valid empty string
        // literal so callers always get an expression.
        return acc ?? Sql.LiteralExpr(string.Empty);
    }

    // ============================================================
    // CTE / generic emit helpers.
    // ============================================================

    /// <summary>Builds a sanitized <see cref="SqlIdentMultipleLines"/> via EtlNameUtilities.SanitizeIdentifier.</summary>
    private static SqlIdentMultipleLines SanitizedIdent(string identifier)
        => Sql.IdentMultipleLines(EtlNameUtilities.SanitizeIdentifier(identifier, attempAddapostrophes: true));

    /// <summary>
    /// Wraps <paramref name="expr"/> in <c>&lt;expr&gt; AS &lt;alias&gt;</c>. The alias is
    /// sanitized via <see cref="EtlNameUtilities.SanitizeIdentifier"/>.
    /// </summary>
    public static SqlExpr BuildAliasedExpression(SqlExpr expr, string aliasName)
        => Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(SanitizedIdent(aliasName)), true));

    /// <summary>
    /// Builds a self-aliased column reference: <c>&lt;sanitized name&gt; AS &lt;sanitized name&gt;</c>.
    /// </summary>
    public static SqlExpr BuildSelfAliasedColumn(string name)
        => BuildAliasedExpression(Sql.SingleNameExpr(SanitizedIdent(name)), name);

    /// <summary>
    /// Builds the column projection for a non-pipeline column: the sanitized source column
    /// reference, wrapped by <see cref="Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.ExternalMetadataCastHelper.Apply"/>
    /// and aliased to the column's name.
    ///
    /// <para>When <paramref name="incomingEntityAlias"/> is null, the projection is the unqualified
    /// <c>src_name AS user_name</c> form. When set, it's qualified as
    /// <c>{alias}.src_name AS user_name</c>.</para>
    /// </summary>
    public static SqlExpr BuildColumnProjection(
        string sourceColumnName,
        Column col,
        SqlExpr? incomingEntityAlias = null)
    {
        // Source column and alias are sanitized separately, so a renamed column projects as
        // src_name AS user_name.
        var mapped = SanitizedIdent(sourceColumnName);
        SqlExpr columnExpr = incomingEntityAlias is null
            ? Sql.SingleNameExpr(mapped)
            : Sql.MemberAccessExpr(incomingEntityAlias, Sql.SimpleName(mapped));

        return BuildAliasedExpression(
            Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.ExternalMetadataCastHelper.Apply(columnExpr, col),
            col.Name);
    }

    /// <summary>Builds a bare-NULL aliased column projection.</summary>
    public static SqlExpr BuildBareNullColumnProjection(string alias)
        => BuildAliasedExpression(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), alias);

    /// <summary>
    /// Builds the SELECT projection <c>CAST(NULL AS &lt;sized-snowflake-type&gt;) AS col</c>, with the
    /// type built from the column's data type, precision and scale.
    /// </summary>
    public static SqlExpr BuildNullColumnProjection(Column col)
    {
        var castType = Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel.InfPcDataTypeMapping
            .BuildSizedSnowflakeType(col.DataType, col.Precision, col.Scale);
        // The NULL is cast so the projected column carries the sized type even though every row is
        // NULL, unlike the bare NULL projection which leaves the type to the engine.
        var nullExpr = Sql.ExplicitCast(Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null)), castType);
        return BuildAliasedExpression(nullExpr, col.Name);
    }

    /// <summary>
    /// Builds the projection from a translated default expression aliased to the column's name,
    /// or the typed NULL projection when <paramref name="defaultExpr"/> is null.
    /// </summary>
    public static SqlExpr BuildDefaultOrNullColumnProjection(Column col, SqlExpr? defaultExpr)
        => defaultExpr is null ? BuildNullColumnProjection(col) : BuildAliasedExpression(defaultExpr, col.Name);

    /// <summary>
    /// Attempt to resolve a PowerCenter transform-port default-value attribute into a SqlExpr
    /// via the caller-supplied translate function. Returns null when no non-blank default is
    /// declared — caller falls back to <c>BuildNullColumnProjection</c> on null.
    /// </summary>
    public static SqlExpr? TryBuildDefaultValueExpr(
        string portName,
        IReadOnlyDictionary<string, string> inputPortDefaultValues,
        Func<string, SqlExpr> translate)
    {
        // Whitespace-only defaults count as absent and return null, so the caller falls back to
        // the typed NULL projection.
        if (inputPortDefaultValues.TryGetValue(portName, out var rawDefault)
            && !string.IsNullOrWhiteSpace(rawDefault))
        {
            return translate(rawDefault);
        }
        return null;
    }

    /// <summary>
    /// True unless the target field's nullability token is NOTNULL (compared case-insensitively).
    /// </summary>
    public static bool IsFieldNullable(InfPcTargetField field)
    {
        var nullable = field.Nullable;
        // A missing nullability value gives a null token, which compares unequal to NOTNULL, so
        // the field is treated as nullable.
        var nullabilityToken = nullable.Value?.Value.AsString();
        return !string.Equals(nullabilityToken, "NOTNULL", StringComparison.OrdinalIgnoreCase);
    }

    // Matches $$NAME Scripting-variable tokens.
    internal static readonly Regex ScriptingVariableTokenRegex = new(
        @"\$\$([A-Za-z_][A-Za-z0-9_]*)",
        RegexOptions.Compiled);

}
