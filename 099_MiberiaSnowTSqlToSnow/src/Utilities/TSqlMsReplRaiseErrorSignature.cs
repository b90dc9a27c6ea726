/*
 * Holds the procedure name and ordered parameter list of sys.sp_MSreplraiserror, with tests
 * against them that ignore case. IsProcedureName accepts a bare name or one qualified with sys.
 * Its string overload first drops any database part. IndexOfParameter returns a parameter's
 * position in ParameterNames, and that order is the argument order of the generated helper call.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.InteropServices;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
///    <para>
///        Canonical signature data for the SQL Server MS Repl RAISE ERROR procedure exposed as sys.sp_MSreplraiserror.
///    </para> 
/// </summary>
public static class TSqlMsReplRaiseErrorSignature
{
    /// <summary>
    /// IndexOfParameter returns this for an unknown name, and callers compare against it.
    /// </summary>
    public const int NotFound = -1;
    public const string HelperName = "SP_MSREPLRAISERROR";
    private const string ProcedureName = "sp_MSreplraiserror";

    public static ImmutableArray<string> ParameterNames { get; }
        = ImmutableCollectionsMarshal.AsImmutableArray(new[]
        {
            "@errorid",
            "@param1",
            "@param2",
            "@param3"
        });

    public static bool IsProcedureName(string? procedureName)
    {
        return IsProcedureName(TSqlBuiltInProcedureSignatures.PartsWithoutDatabase(procedureName));
    }

    public static bool IsProcedureName(string[]? nameParts)
    {
        // Null, an empty array and names of three or more parts all fall to the discard case and
        // are rejected.
        return nameParts switch
        {
            [var single] => IsProcedurePart(single),
            [var schema, var name] => "sys".Equals(schema, StringComparison.OrdinalIgnoreCase) && IsProcedurePart(name),
            _ => false,
        };
    }

    public static int IndexOfParameter(string parameterName)
    {
        for (var index = 0; index < ParameterNames.Length; index++)
        {
            if (ParameterNames[index].Equals(parameterName, StringComparison.OrdinalIgnoreCase))
            {
                return index;
            }
        }

        return NotFound;
    }

    private static bool IsProcedurePart(string name)
    {
        return ProcedureName.Equals(name, StringComparison.OrdinalIgnoreCase);
    }
}
