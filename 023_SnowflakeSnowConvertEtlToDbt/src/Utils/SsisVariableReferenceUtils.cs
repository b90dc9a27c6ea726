using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Utility class for parsing and converting SSIS variable references
/// </summary>
public static class SsisVariableReferenceUtils
{
    private const string ScopeSeparator = "::";
    private const char DollarSignStart = '$';
    private const char UnderscoreSeparator = '_';
    private const string VariableStartMarker = "@[";
    private const string VariableEndMarker = "]";

    /// <summary>
    /// Parses a variable reference into scope and identifier components
    /// </summary>
    /// <param name="variableReference">Variable reference in format @[$Scope::Identifier] or $Scope::Identifier</param>
    /// <returns>Tuple with scope and identifier, or empty scope if parsing fails</returns>
    public static (string Scope, string Identifier) ParseVariableReference(string variableReference)
    {
        if (string.IsNullOrEmpty(variableReference))
        {
            // A null reference comes back as an empty identifier, so callers never receive null in
            // either slot.
            return (string.Empty, variableReference ?? string.Empty);
        }

        // Remove @ [ ] markers if present
        variableReference = StripVariableMarkers(variableReference);

        if (variableReference.Contains(ScopeSeparator))
        {
            var parts = variableReference.Split(new[] { ScopeSeparator }, StringSplitOptions.None);
            if (parts.Length >= 2)
            {
                // Only leading dollar signs are trimmed, so "$Project::X" yields scope "Project"
                // while "User::X" keeps "User" unchanged.
                var scope = parts[0].TrimStart(DollarSignStart);
                // Any text after a second "::" is dropped; "A::B::C" yields scope "A" and
                // identifier "B".
                var identifier = parts[1];
                return (scope, identifier);
            }
        }

        // Input without "::" is returned whole as the identifier, after the @[ ] markers have been
        // removed.
        return (string.Empty, variableReference);
    }

    /// <summary>
    /// Converts SSIS variable reference to DBT constant format
    /// </summary>
    /// <param name="variableReference">SSIS variable reference</param>
    /// <returns>DBT constant name</returns>
    public static string ConvertToDbtConstantReference(string variableReference)
    {
        var (scope, identifier) = ParseVariableReference(variableReference);

        if (!string.IsNullOrEmpty(scope))
        {
            // Spaces in both parts become underscores, e.g. "@[User::My Var]" gives "User_My_Var".
            // The result cannot be split back reliably when the scope or name itself holds an
            // underscore.
            return $"{scope}{UnderscoreSeparator}{identifier}".Replace(' ', '_');
        }

        return identifier.Replace(' ', '_');
    }

    /// <summary>
    /// Converts DBT constant format back to SSIS variable reference (used during parsing)
    /// </summary>
    /// <param name="constantReference">DBT constant reference</param>
    /// <returns>SSIS format variable reference</returns>
    public static string ConvertDbtConstantReferenceToSsisVariableReference(string constantReference)
    {
        // The first underscore is taken as the scope boundary, so "User_My_Var" becomes
        // "@[User::My_Var]" and any underscore that came from a space stays an underscore.
        var firstUnderscoreIndex = constantReference.IndexOf(UnderscoreSeparator);

        if (firstUnderscoreIndex >= 0)
        {
            var scope = constantReference.Substring(0, firstUnderscoreIndex);
            var variableName = constantReference.Substring(firstUnderscoreIndex + 1);
            return $"{VariableStartMarker}{scope}{ScopeSeparator}{variableName}]";
        }

        // Without an underscore there is no scope to restore, so the name is only wrapped in
        // markers.
        return VariableStartMarker + constantReference + VariableEndMarker;
    }

    /// <summary>
    /// Converts @VariableName references in a SQL expression to ETL SSIS variable format (@[User::VariableName]).
    /// Used to normalize expressions from SqlReplaceComponent that reference Data Flow Task variables.
    /// </summary>
    /// <param name="expression">SQL expression that may contain @VariableName references</param>
    /// <returns>Expression with @VariableName converted to @[User::VariableName] format</returns>
    public static string ConvertAtVariableRefsToSsisExprFormat(string expression)
    {
        // Every @word match is rewritten, including text inside string literals and names that
        // already carry a scope elsewhere; "@[User::X]" is untouched because "[" is not a word
        // character.
        return AtVariableRegex.Replace(expression, "@[User::$1]");
    }

    /// <summary>
    /// Group 1 takes the bracketed form; group 2 takes bare Scope::Name not joined to other word
    /// characters. Because \w excludes "$", a bare "$Project::X" is captured as "Project::X".
    /// </summary>
    private static readonly Regex VariableReferenceRegex = new Regex(
        @"@\[([^\]]+)\]|(?<!\w)(\w+::\w+)(?!\w)",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Matches @VariableName references. Group 1 captures the variable name without the @ prefix.
    /// </summary>
    private static readonly Regex AtVariableRegex = new Regex(
        $@"@(\w+)",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Matches SQL expressions of the form: EXEC(@Variable) or EXECUTE(@Variable)
    /// Group 1 captures the variable name without the @ prefix
    /// </summary>
    private static readonly Regex DirectInputExecVariableRegex = new(
        @"^\s*exec(?:ute)?\s*\(\s*@(\w+)\s*\)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled
    );

    /// <summary>
    /// Attempts to extract a variable name from an Execute SQL Task's SqlStatementSource that has
    /// SourceType=DirectInput but the query text is actually a variable reference, e.g. EXEC(@sql).
    /// This happens when the SSIS designer was configured to use a variable for the SQL command
    /// even though SourceType remained DirectInput.
    /// </summary>
    /// <param name="sqlCommand">The SqlStatementSource value from an Execute SQL Task</param>
    /// <param name="variableName">Extracted variable name without the @ prefix</param>
    /// <returns>True if the command is a direct-input exec variable pattern</returns>
    public static bool TryExtractDirectInputExecVariableName(string sqlCommand, out string variableName)
    {
        variableName = string.Empty;

        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return false;
        }

        // The pattern is anchored at both ends, so the command must be only EXEC/EXECUTE(@name)
        // with an optional trailing semicolon; any other text makes it fail.
        var match = DirectInputExecVariableRegex.Match(sqlCommand);

        if (!match.Success)
        {
            return false;
        }

        variableName = match.Groups[1].Value;
        return true;
    }

    /// <summary>
    /// Checks if a variable reference is a project parameter
    /// </summary>
    public static bool IsProjectVariable(string variableReference)
    {
        if (string.IsNullOrEmpty(variableReference))
        {
            return false;
        }

        variableReference = StripVariableMarkers(variableReference);
        // The match is on the prefix only, so "$ProjectX::Y" also counts as a project reference.
        return variableReference.StartsWith("$Project", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks if a variable reference is a package parameter
    /// </summary>
    public static bool IsPackageParameter(string variableReference)
    {
        if (string.IsNullOrEmpty(variableReference))
        {
            return false;
        }

        variableReference = StripVariableMarkers(variableReference);
        // The prefix test also accepts names such as "$PackageFoo".
        return variableReference.StartsWith("$Package", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Removes @ [ ] markers from variable references
    /// </summary>
    public static string StripVariableMarkers(string variableReference)
    {
        if (string.IsNullOrEmpty(variableReference))
        {
            return variableReference ?? string.Empty;
        }

        // Both markers must be present; a string with only "@[" or only "]" is returned unchanged.
        if (variableReference.StartsWith(VariableStartMarker) && variableReference.EndsWith(VariableEndMarker))
        {
            return variableReference.Substring(VariableStartMarker.Length, variableReference.Length - VariableStartMarker.Length - VariableEndMarker.Length);
        }

        return variableReference;
    }

    /// <summary>
    /// Adds @ [ ] markers to a variable identifier
    /// </summary>
    public static string AddVariableMarkers(string variableReference)
    {
        // Stripping first keeps the result at a single pair of markers when the input is already
        // wrapped.
        return VariableStartMarker + StripVariableMarkers(variableReference) + VariableEndMarker;
    }
    
    /// <summary>
    /// Extracts variable references from an SSIS expression.
    /// Uses proper AST parsing with regex fallback.
    /// </summary>
    /// <param name="expression">SSIS expression that may contain variable references</param>
    /// <param name="availableVariables">List of available variables to check if they have expressions</param>
    /// <returns>Collection of variable references found in the expression</returns>
    public static IEnumerable<string> ExtractVariableReferencesFromExpression(string expression, IReadOnlyList<EtlVariableDefinition> availableVariables)
    {
        if (string.IsNullOrEmpty(expression))
        {
            return Enumerable.Empty<string>();
        }
        
        try
        {
            // A parse failure or a null AST falls back to the regex scan, so a reference list is
            // still returned for text the parser rejects.
            var parser = new SsisExprParser();
            var ast = parser.ParseExpr(expression, CancellationToken.None);
            
            if (ast == null)
            {
                return ExtractVariableReferencesUsingRegex(expression);
            }
            
            return ExtractVariableReferencesFromExpression(ast, availableVariables);
        }
        catch (Exception)
        {
            // The regex fallback does not expand variables that carry their own expressions,
            // unlike the AST path.
            return ExtractVariableReferencesUsingRegex(expression);
        }
    }
    
    /// <summary>
    /// Extracts variable references from a parsed SSIS expression AST.
    /// This method recursively traverses the AST to find all variable access nodes
    /// and collects their identifier names as variable references.
    /// </summary>
    /// <param name="ast">The parsed SSIS expression AST</param>
    /// <param name="availableVariables">List of available variables to check if they have expressions</param>
    /// <returns>Collection of variable references found in the expression</returns>
    public static IEnumerable<string> ExtractVariableReferencesFromExpression(SsisExprExpression ast, IReadOnlyList<EtlVariableDefinition> availableVariables)
    {
        // The set removes duplicates when the same variable is reached directly and through
        // another variable's expression.
        var references = new HashSet<string>();
        ExtractVariablesFromAst(ast, references, availableVariables);
        return references;
    }

    /// <summary>
    /// Extracts variable references using regex as a fallback method.
    /// </summary>
    /// <param name="expression">The expression string to parse</param>
    /// <returns>Collection of variable references found using regex</returns>
    private static IEnumerable<string> ExtractVariableReferencesUsingRegex(string expression)
    {
        return VariableReferenceRegex.Matches(expression)
            .Cast<Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
            .Distinct();
    }

    /// <summary>
    /// Recursively extracts variable references from an SSIS expression AST node.
    /// </summary>
    /// <param name="expr">The AST node to process</param>
    /// <param name="references">Set to collect variable references</param>
    /// <param name="availableVariables">Available variables to check for expressions</param>
    private static void ExtractVariablesFromAst(
        SsisExprExpression expr, 
        HashSet<string> references,
        IReadOnlyList<EtlVariableDefinition> availableVariables)
    {
        // The chain starts empty; each nested expansion gets its own copy, so sibling branches do
        // not block one another.
        var immutableEmptySet = ImmutableList<string>.Empty;
        ExtractingVariablesFromAst(expr, references, availableVariables, immutableEmptySet);
    }

    /// <summary>
    /// Recursively extracts variable references from an SSIS expression AST node with recursion protection.
    /// </summary>
    /// <param name="expr">The AST node to process</param>
    /// <param name="references">Set to collect variable references</param>
    /// <param name="availableVariables">Available variables to check for expressions</param>
    /// <param name="variableBeingExpanded">Current chain of variables being expanded to prevent infinite recursion</param>
    private static void ExtractingVariablesFromAst(
        SsisExprExpression? expr, 
        HashSet<string> references,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        ImmutableList<string> variableBeingExpanded)
    {
        if (expr == null)
            return;

        var searcher = new Searcher();

        searcher.Spec = Spec.New<SsisExprVariableAccess>(
            variableAccess =>
            {
                // Expansion runs before the name is added, so the variables referenced inside its
                // expression are collected as well as the variable itself.
                CheckForExpressionVariable(references, availableVariables, variableAccess, variableBeingExpanded);
                references.Add(variableAccess.Id.Text);
            }
        );

        // The searcher visits every matching descendant rather than stopping at the first.
        searcher.Execute(
            expr,
            Traversal.Children
        );
    }

    /// <summary>
    /// Checks if a variable access node has an expression and processes it recursively if needed.
    /// </summary>
    /// <param name="references">Set to collect variable references</param>
    /// <param name="availableVariables">Available variables to check for expressions</param>
    /// <param name="variableAccess">The variable access node to check</param>
    /// <param name="variableBeingExpanded">Current chain of variables being expanded to prevent infinite recursion</param>
    private static void CheckForExpressionVariable(
        HashSet<string> references, 
        IReadOnlyList<EtlVariableDefinition> availableVariables, 
        SsisExprVariableAccess variableAccess,
        ImmutableList<string> variableBeingExpanded
    )
    {
        var variableForAccess = availableVariables.Find(variableAccess);
        // A variable already in the current chain is not expanded again, which ends cycles such as
        // A referring to B and B referring back to A.
        if (variableForAccess is { HasExpression: true } && !string.IsNullOrWhiteSpace(variableForAccess.Expression) &&
            !variableBeingExpanded.Contains(variableAccess.Id.Text))
        {
            var parser = new SsisExprParser();
            var parsedVariableExpression = parser.ParseExpr(variableForAccess.Expression, CancellationToken.None);

            // An unparseable nested expression is skipped silently; the outer variable name is
            // still recorded by the caller.
            if (parsedVariableExpression == null) return;
            var variableBeingExpandedWithMe =
                variableBeingExpanded.Add(variableAccess.Id.Text);
            ExtractingVariablesFromAst(
                parsedVariableExpression,
                references,
                availableVariables,
                variableBeingExpandedWithMe
            );
        }
    }
}
