using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AgentJob;

/// <summary>
/// Collects SET @var = concat literal fragments from agent job scripts.
/// Populates AgentJobRegistry's per-agent variable map so that @command variable
/// references can be resolved to actual literal fragment strings.
///
/// For self-appends (@var = @var + 'literal'), stores the literal fragment only
/// (the prior @var is already tracked). For plain assignments or mixed-variable
/// expressions, stores the full resolved value.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAgentJobVariableCollector : BaseSearchAstDelegate<TSqlSetLocalVariableStatement, TSqlPreProcessContext>
{
    private readonly IAgentJobRegistry? AgentJobRegistry;

    [ImportingConstructor]
    public TSqlAgentJobVariableCollector(
        [Import(AllowDefault = true)] IAgentJobRegistry? agentJobRegistry)
    {
        AgentJobRegistry = agentJobRegistry;
    }

    protected override void Visit(TSqlSetLocalVariableStatement node, TSqlPreProcessContext ctx)
    {
        // A SET with no expression, or no registry, records nothing.
        if (AgentJobRegistry == null || !node.Expr.HasValue)
            return;

        var varName = node.VariableName?.GetName(NameFormat.Original);
        if (string.IsNullOrWhiteSpace(varName))
            return;

        var agentName = ctx.ItemInstance?.Origin?.GetItemName();
        // Variables are scoped per item name; without one they cannot be matched later by the
        // execute preprocessor.
        if (string.IsNullOrEmpty(agentName))
            return;

        var expression = node.Expr.Value;

        // Detect self-append pattern: the expression tree root is @var + 'lit'.
        // In that case we store only the literal fragment (the engine already tracked @var).
        bool isSelfAppend = IsSelfAppendExpression(expression, varName);

        var fragments = new System.Text.StringBuilder();
        CollectLiteralFragments(expression, fragments);
        // Variables, function calls and CASE expressions add nothing, so @a = @b + 'x' stores just
        // "x".
        var resolvedValue = fragments.ToString();

        if (isSelfAppend)
        {
            // For self-appends, only store the literal fragments (e.g. '\"E:\output\data.txt\"').
            // The prior value is already in the variable map from the preceding SET statement.
            if (resolvedValue.Length > 0)
                AgentJobRegistry.TrackVariable(agentName, varName, resolvedValue, false);
        }
        else
        {
            // For plain assignments: store the full resolved value, overwrite any prior value.
            AgentJobRegistry.TrackVariable(agentName, varName, resolvedValue, true);
        }
    }

    /// <summary>
    /// Returns true when the expression tree root is @varName (the variable being assigned),
    /// indicating a self-append like @var = @var + 'literal'.
    /// Walks only the LEFT spine of plus operations (not the right operand).
    /// </summary>
    private static bool IsSelfAppendExpression(SqlExpr expression, string variableName)
    {
        var current = expression;

        // Walk to the leftmost operand of left-associative plus chains.
        while (current is SqlPlus plus)
            current = plus.Left;

        if (current is TSqlAtNameExpr at)
            return string.Equals(at.Name?.Text, variableName, StringComparison.OrdinalIgnoreCase);

        return false;
    }

    /// <summary>
    /// Walks the expression tree and collects literal string contributions.
    /// Handles SqlPlus (concatenation) nodes and SqlNLiteralExpr/SqlLiteralExpr string literals.
    /// Function calls, @variable refs, CASE structures are silently skipped.
    /// </summary>
    private static void CollectLiteralFragments(
        SqlExpr? expr,
        System.Text.StringBuilder fragments)
    {
        switch (expr)
        {
            case SqlPlus plus:
                // Left-then-right order keeps the fragments in source order, e.g. 'a' + @x + 'b'
                // gives "ab".
                CollectLiteralFragments(plus.Left, fragments);
                CollectLiteralFragments(plus.Right, fragments);
                break;

            case SqlNLiteralExpr nLit:
                var unquoted = SsisCommandPackageExtractor.UnquoteLiteral(nLit.LiteralValue.Text);
                if (unquoted != null)
                    fragments.Append(unquoted);
                break;

            case SqlLiteralExpr sLit:
                var sUnquoted = SsisCommandPackageExtractor.UnquoteLiteral(sLit.Literal.Text);
                if (sUnquoted != null)
                    fragments.Append(sUnquoted);
                break;
        }
    }
}
