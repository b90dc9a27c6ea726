using System.Globalization;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// Resolves an activity's parameter bindings into the static effects applied before the callee
/// runs: selecting a value file for a value-file parameter, or overriding a field-style
/// parameter's declared binding. A value-file selection picks among the set's existing value
/// files; an override takes a single field of a multi-field set. Expressions or literals that
/// name nothing in the set stay unsupported.
/// </summary>
public static class DsxJobActivityParameterInterpreter
{
  private const char ParameterDelimiter = '#';
  private const char DoubleQuote = '"';
  private const char SingleQuote = '\'';

  /// <summary>
  /// Bindings whose target set is unknown are dropped silently, not reported as unsupported.
  /// Pass-through bindings are dropped too. Output order follows input order within each list.
  /// </summary>
  public static DsxJobActivityParameterEffect Interpret(
    IEnumerable<DsxJobActivityParameterBinding> bindings,
    IReadOnlyDictionary<string, DsxParameterSet> parameterSets
  )
  {
    var selectedValueFiles = new List<DsxValueFileSelection>();
    var fieldOverrides = new List<DsxFieldAssignment>();
    var unsupportedBindings = new List<DsxJobActivityParameterBinding>();

    foreach (DsxJobActivityParameterBinding binding in bindings)
    {
      // A field-style name splits into set and field; otherwise the whole binding name is taken as
      // the set name.
      bool isFieldTarget = DsxSetFieldKey.TrySplit(binding.Name, out string setName, out string field);
      string setKey = isFieldTarget ? setName : binding.Name;
      if (!parameterSets.TryGetValue(setKey, out DsxParameterSet parameterSet))
      {
        continue;
      }

      string expression = binding.Expression.Trim();
      // Pass-through is tested before literal parsing, so an expression like #Name# never reaches
      // the unsupported list.
      if (IsPassThrough(expression, binding.Name))
      {
        continue;
      }

      if (!TryParseLiteral(expression, out string literal))
      {
        unsupportedBindings.Add(binding);
        continue;
      }

      // The field check runs only after the literal parses, so a non-literal on an undeclared
      // field is reported once, as unsupported.
      if (isFieldTarget && !parameterSet.DeclaresField(field))
      {
        unsupportedBindings.Add(binding); // Targets a field the set does not declare.
        continue;
      }

      if (isFieldTarget)
      {
        fieldOverrides.Add(new DsxFieldAssignment(binding.Name, literal));
        continue;
      }

      // Value files without a name are skipped. The match ignores case, but the set's own spelling
      // is what gets recorded.
      string selectedFile = parameterSet.ValueFiles
        .Select(file => file.Name)
        .OfType<string>()
        .FirstOrDefault(name => string.Equals(name, literal, StringComparison.OrdinalIgnoreCase));

      if (selectedFile is null)
      {
        unsupportedBindings.Add(binding); // Names a value file the set does not define.
        continue;
      }

      selectedValueFiles.Add(new DsxValueFileSelection(setKey, selectedFile));
    }

    return new DsxJobActivityParameterEffect(selectedValueFiles, fieldOverrides, unsupportedBindings);
  }

  /// <summary>
  /// True when the expression is the binding propagating the enclosing job's parameter of the
  /// same name (<c>#Name#</c> or <c>Name</c>), rather than setting the target explicitly.
  /// </summary>
  private static bool IsPassThrough(string expression, string name)
  {
    // Trim strips parentheses, spaces and delimiters from both ends, so "(#Name#)", "#Name#" and
    // "Name" all match. The name comparison is case-sensitive.
    return string.Equals(expression.Trim('(', ')', ' ', ParameterDelimiter), name, StringComparison.Ordinal);
  }

  private static bool TryParseLiteral(string expression, out string literal)
  {
    literal = string.Empty;
    string trimmed = expression.Trim();
    // The text must open and close with the same quote character. A lone quote such as "\"" has
    // length 1 and fails the check.
    if (trimmed.Length >= 2 && (trimmed[0] == DoubleQuote || trimmed[0] == SingleQuote)
      && trimmed[^1] == trimmed[0])
    {
      string inner = trimmed[1..^1];
      // For example, 'a#b' and 'it's' are rejected, while "it's" is accepted as it's.
      if (inner.Contains(trimmed[0]) || inner.Contains(ParameterDelimiter))
      {
        return false; // Embedded quotes or delimiters: not a single quoted literal.
      }

      literal = inner;
      return true;
    }

    // The invariant culture with NumberStyles.Number accepts "1,000.5" and "-3" as numbers. The
    // original text is kept as the literal, not a normalized number.
    if (decimal.TryParse(trimmed, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
    {
      literal = trimmed;
      return true;
    }

    return false;
  }
}
