using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.HvToSnow;

/// <summary>
/// Shared logic for Hive regexp_extract migration with dynamic index support.
/// </summary>
public abstract class HvRegexpExtractBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
{
    /// <summary>
    /// Both the two- and three-argument replacers share this key, so IsApplicable alone decides
    /// which one handles a given call.
    /// </summary>
    protected override object SelectionKey => "REGEXP_EXTRACT";

    /// <summary>
    /// Check if requires custom handling for two-argument calls (regexp_extract(str, pattern)).
    /// </summary>
    protected bool IsApplicableToTwoArguments(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        return node.ArgumentList.Arguments.Count == 2;
    }

    /// <summary>
    /// Check if requires custom handling for three-argument calls (regexp_extract(str, pattern, index)).
    /// </summary>
    protected bool IsApplicableToThreeArguments(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        return node.ArgumentList.Arguments.Count == 3;
    }

    /// <summary>
    /// Attempts to extract integer literal value from third argument.
    /// </summary>
    protected int? GetIndexValue(SqlFunctionExpr node)
    {
        var thirdArg = FunctionArgumentUtils.GetArgumentAt(node, 2);
        var thirdExpr = thirdArg == null ? null : FunctionArgumentUtils.GetExpression(thirdArg);
        // Only an INTEGER literal whose text parses as an int counts; a value outside the int
        // range, a negative expression or a column name gives null.
        if (thirdExpr is SqlLiteralExpr literal &&
            literal.Literal.Kind == LiteralKind.Integer &&
            int.TryParse(literal.Literal.Text, out var idx))
        {
            return idx;
        }
        return null;
    }

    /// <summary>
    /// Extracts expression from argument, converting a NULL expression to a NULL literal.
    /// </summary>
    protected SqlExpr ExtractExpression(SqlArgumentBase argument)
    {
        // A NULL keyword argument is rebuilt as a plain NULL literal so the generated
        // REGEXP_SUBSTR gets a literal NULL operand; a missing argument stays null.
        var expr = argument != null ? FunctionArgumentUtils.GetExpression(argument) : null;
        if (expr != null && ExpressionUtils.IsNullExpression(expr))
        {
            return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }
        return expr;
    }

    /// <summary>
    /// Builds REGEXP_SUBSTR for index 0.
    /// For index 0, returns a function that returns the whole match.
    /// </summary>
    protected SqlExpr BuildIndex0Expression(SqlExpr strExpr, SqlExpr patternExpr, HvToSnowContext ctx)
    {
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(strExpr),
            Sql.Argument(patternExpr)
        };

        var func = Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_SUBSTR"), Sql.ArgumentList(args));
        
        // COALESCE maps a NULL result, such as no match, to an empty string.
        return WrapInCoalesce(func);
    }

    /// <summary>
    /// Builds REGEXP_SUBSTR with position and occurrence parameters for specific capture group.
    /// </summary>
    protected SqlExpr BuildGroupExpression(SqlExpr strExpr, SqlExpr patternExpr, SqlExpr groupExpr, HvToSnowContext ctx)
    {
        // Position 1 and occurrence 1 are placeholders that must be given before the "e" flag and
        // group number can be passed positionally.
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(strExpr),
            Sql.Argument(patternExpr),
            Sql.Argument(Sql.SignedNumericLiteral(1)),     // position
            Sql.Argument(Sql.SignedNumericLiteral(1)),     // occurrence
            Sql.Argument(Sql.LiteralExpr("e")),            // flags: e = extract subgroups
            Sql.Argument(groupExpr)                         // group number
        };

        var func = Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_SUBSTR"), Sql.ArgumentList(args));
        
        return WrapInCoalesce(func);
    }

    /// <summary>
    /// Wraps expression in COALESCE with an empty string fallback.
    /// </summary>
    protected SqlExpr WrapInCoalesce(SqlExpr expr)
    {
        // This empty-string literal is the fallback value COALESCE returns when its first argument
        // is NULL.
        var emptyString = Sql.LiteralExpr(string.Empty);
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(expr),
            Sql.Argument(emptyString)
        };
        return Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), Sql.ArgumentList(args));
    }

    /// <summary>
    /// Adds compatibility warnings for Java-specific regex features that may not work in Snowflake.
    /// </summary>
    protected void AddRegexCompatibilityWarnings(SqlExpr patternExpr, SqlExpr resultExpr, HvToSnowContext ctx)
    {
        // Check for potentially incompatible Java regex features
        if (patternExpr is SqlLiteralExpr literalPattern)
        {
            if (HasIncompatibleJavaRegexFeatures(literalPattern))
            {
                // Literal pattern uses Java regex features not fully supported in Snowflake
                EwiProcessor.AddEwiDecoration(resultExpr, ctx, IssueName.RegexpExtractIncompatiblePattern, default, "REGEXP_SUBSTR");
            }
        }
        else
        {
            // For dynamic patterns, always warn about potential regex incompatibility
            EwiProcessor.AddEwiDecoration(resultExpr, ctx, IssueName.RegexpExtractDynamicPattern, default, "REGEXP_SUBSTR");
        }
    }

    private bool HasIncompatibleJavaRegexFeatures(SqlLiteralExpr literalPattern)
    {
        var pattern = literalPattern.Literal.Text;
        
        // Check for constructs that are known to differ between Java and Snowflake POSIX ERE
        if (new[] { "*+", "++", "?+", "}+" }.Any(pattern.Contains))
        {
            return true; // Possessive quantifiers not supported by POSIX ERE
        }
        // A lone "\E" is enough to raise the warning, even with no "\Q" before it.
        if (pattern.Contains(@"\Q") || pattern.Contains(@"\E"))
        {
            return true; // Literal quoting not supported in POSIX ERE
        }
        
        return false;
    }
}

/// <summary>
/// Handles 2-argument regexp_extract (default index 1).
/// </summary>
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvRegexpExtractDefaultIndexReplacer : HvRegexpExtractBaseReplacer
{
    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        return IsApplicableToTwoArguments(node, ctx);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        var strExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
        var patternExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 1));
        // With no index given, the call extracts group 1, so the group-1 REGEXP_SUBSTR form is
        // used, not the whole match.
        var groupExpr = Sql.SignedNumericLiteral(1);  // Default to Group 1

        var result = BuildGroupExpression(strExpr, patternExpr, groupExpr, ctx);
        
        // Add compatibility warnings
        AddRegexCompatibilityWarnings(patternExpr, result, ctx);
        
        return result;
    }
}

/// <summary>
/// Handles 3-argument regexp_extract with dynamic index support.
/// </summary>
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvRegexpExtractDynamicIndexReplacer : HvRegexpExtractBaseReplacer
{
    /// <summary>
    /// Priority is set ten below the default so that this replacer is ordered differently from
    /// other REGEXP_EXTRACT replacers that could also match a three-argument call.
    /// </summary>
    public override PriorityLevel SCPriority => default(PriorityLevel) - 10;

    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        // Only apply for 3-argument calls with non-literal index
        if (!IsApplicableToThreeArguments(node, ctx))
        {
            return false;
        }
        
        var thirdArgument = FunctionArgumentUtils.GetArgumentAt(node, 2);
        var thirdArg = thirdArgument == null ? null : FunctionArgumentUtils.GetExpression(thirdArgument);
        // Apply only for variables/column references, not literals
        return thirdArg is SqlSingleNameExpr || thirdArg is SqlQualifiedNameExpr;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        // Report migration status - Help transformation triggered
        AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        
        var strExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
        var patternExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 1));
        var indexArgument = FunctionArgumentUtils.GetArgumentAt(node, 2);
        var indexExpr = indexArgument == null ? null : FunctionArgumentUtils.GetExpression(indexArgument);

        // Generate condition: if(index == 0, whole_match_via_regexp_substr, extraction_with_group)
        var indexEqualsZero = Sql.Eql(indexExpr!,
            Sql.SignedNumericLiteral(0));

        // For index 0: return whole match
        // Use REGEXP_SUBSTR directly without the condition
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(strExpr),
            Sql.Argument(patternExpr)
        };
        var wholeMatchCall = Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_SUBSTR"), 
            Sql.ArgumentList(args));

        // For index > 0: return extracted group using position-based extraction  
        var extractArgs = new List<SqlArgumentBase>
        {
            Sql.Argument(strExpr),
            Sql.Argument(patternExpr),
            Sql.Argument(Sql.SignedNumericLiteral(1)),      // position
            Sql.Argument(Sql.SignedNumericLiteral(1)),      // occurrence
            Sql.Argument(Sql.LiteralExpr("e")),             // flags: e = extract subgroups
            Sql.Argument(indexExpr!)                          // group number
        };
        var extractCall = Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_SUBSTR"), 
            Sql.ArgumentList(extractArgs));

        // if (index == 0, whole_match, extract)
        var conditionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), 
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(indexEqualsZero), 
                Sql.Argument(wholeMatchCall), 
                Sql.Argument(extractCall) }));

        // The COALESCE wraps the whole IFF, so a NULL from either branch, from a missing match or
        // from a NULL index, becomes an empty string.
        var result = WrapInCoalesce(conditionExpr);
        
        // Add compatibility warnings
        AddRegexCompatibilityWarnings(patternExpr, result, ctx);
        
        return result;
    }
} 
