using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Transformations;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Miscellaneous utilities used in Dbt context
/// </summary>
public static class DbtUtils
{
    /// <summary>
    /// Variable placeholder used for ETL variable references
    /// </summary>
    public const string DbtVarPlaceholder = "__dbt_var__";
    /// <summary>
    /// Variable placeholder for string based variables for example:  ('__local_string_var__')
    /// These need extra processing for the editor to treat them as variables.
    /// </summary>
    public const string DbtQuotedVarPlaceholder = "__dbt_quoted_var__";

    /// <summary>
    /// Placeholder for non-dbt-compatible package-level variables that could not be resolved.
    /// Used in expression source code text where function names cannot be {{ var() }} Jinja.
    /// </summary>
    public const string DbtLocalVarPlaceholder = "__local_var__";

    /// <summary>
    /// Checks whether a function name is a dbt var placeholder (used to represent ETL variables)
    /// </summary>
    /// <param name="functionName">The function name to check.</param>
    public static bool IsDbtVarPlaceholder(string functionName)
    {
        // Both placeholder spellings are accepted and case is ignored, so "__DBT_VAR__" also
        // matches. The local-var placeholder is deliberately not treated as a dbt var here.
        return string.Equals(functionName, DbtVarPlaceholder, StringComparison.OrdinalIgnoreCase) ||
               string.Equals(functionName, DbtQuotedVarPlaceholder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Determines whether a Snowflake column data type should be emitted as a quoted string literal.
    /// </summary>
    /// <param name="snowflakeType">The Snowflake data type string (possibly including precision/scale).</param>
    public static bool SnowflakeTypeNeedsQuotes(string snowflakeType)
    {
        // Null, empty or blank types are treated as not needing quotes, so such variables get the
        // unquoted placeholder.
        if (string.IsNullOrWhiteSpace(snowflakeType))
            return false;

        // Precision and scale are dropped before the lookup, so "VARCHAR(50)" is checked as
        // "VARCHAR" and "NUMBER(10,2)" as "NUMBER".
        var typeName = snowflakeType.Split('(')[0].Trim();
        return BaseSnowflakeTypeMapper.TypesThatNeedQuotes.Contains(typeName);
    }

    /// <summary>
    /// Creates a SqlExpr for a dbt variable placeholder with an inlined literal value.
    /// </summary>
    /// <param name="variable">The ETL variable reference to create the placeholder for.</param>
    public static SqlExpr CreateDbtVariableReference(EtlVariableReference variable)
    {
        var value = variable.ReferencedVariable.ConstantReference;
        // For a string-typed variable the quoted placeholder is chosen, giving
        // __dbt_quoted_var__('ref'); otherwise the result is __dbt_var__('ref'). The argument is
        // always the variable's constant reference as a literal, never its value.
        var functionName = SnowflakeTypeNeedsQuotes(variable.ReferencedVariable.DataType)
            ? DbtQuotedVarPlaceholder
            : DbtVarPlaceholder;

        var emit = SqlEmit.Instance;
        var functionNameExpr = emit.SingleNameExpr(functionName);
        var literalArg = emit.LiteralExpr(emit.Literal(value));
        var argList = emit.ArgumentList(new[] { emit.Argument(literalArg) });

        return emit.FunctionExpr(functionNameExpr, argList);
    }

    /// <summary>
    /// Calculates the output folder path of an ETL element relative to a common input path.
    /// Computes the relative folder path (directory only) of a package file
    /// relative to the common input path, computed as the difference between the full file
    /// path and the input path. The result always uses the ETL/ root prefix
    /// </summary>
    internal static string CalculateOutputElementPath(
        string currentFileName,
        string etlInputPath,
        IFileSystemService fileSystemService,
        bool useFileNameAsSubfolder = false)
    {
        var currentFileFolder = fileSystemService.GetDirectoryName(currentFileName) ?? string.Empty;
        var relativeFolderPath = fileSystemService.GetRelativePath(etlInputPath, currentFileFolder);
        // GetRelativePath returns "." when the file sits directly in the input folder. It is
        // blanked so the result is "ETL" rather than "ETL/.".
        if (relativeFolderPath == ".") relativeFolderPath = string.Empty;
        if (useFileNameAsSubfolder)
        {
            var fileNameWithoutExtension = fileSystemService.GetFileNameWithoutExtension(currentFileName);
            // For example, input /in with file /in/a/pkg.dtsx gives ETL/a/pkg when the flag is set
            // and ETL/a when it is not.
            return fileSystemService.PathCombine("ETL", relativeFolderPath, fileNameWithoutExtension);
        }
        return fileSystemService.PathCombine("ETL", relativeFolderPath);
    }

}
