/*
 * Tracks the SQL codes of exceptions declared while procedural code is converted, and looks up
 * codes by exception name. Each declared name maps to a stack of codes, so an inner declaration
 * hides an outer one until its scope closes. Open scopes form a second stack of name sets. Callers
 * pair CreateExceptionsScope with CloseExceptionsScope, register names with
 * InsertValueInProcedureExceptions and read them with GetDataForException, where Oracle's
 * predefined exceptions take precedence over declared ones.
 */
using System;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow;

public class OraExceptionHandlerHelper
{
    /// <summary>
    /// This dictionary uses the default case-sensitive comparer, so every writer upper-cases the
    /// key first. The top of each stack is the innermost code in effect.
    /// </summary>
    private readonly Dictionary<string, Stack<string>> procedureExceptions = new Dictionary<string, Stack<string>>();
    /// <summary>
    /// Maps each name to its SQLCODE and description. GetDataForException returns these arrays
    /// directly, and GetExceptionNameForCode never searches them.
    /// </summary>
    private readonly Dictionary<string, string[]> oraPredefinedErrors = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase) { // (Name,SQLCODE , Desc) see https://docs.oracle.com/en/database/oracle/oracle-database/21/lnpls/10_errors.html#GUID-965C40B8-ED98-42C9-A4C2-A4D98090E2B9
        { "ACCESS_INTO_NULL", new string[]{ "-6530", "Program attempted to assign values to the attributes of an uninitialized object" } },
        { "CASE_NOT_FOUND", new string[]{ "-6592", "None of the choices in the WHEN clauses of a CASE statement were selected and there is no ELSE clause." } },
        { "COLLECTION_IS_NULL", new string[]{ "-6531", "Program attempted to apply collection methods other than EXISTS to an uninitialized nested table or varray, or program attempted to assign values to the elements of an uninitialized nested table or varray." } },
        { "CURSOR_ALREADY_OPENED", new string[]{ "-6511", "Program attempted to open an already opened cursor." } },
        { "DUP_VAL_ON_INDEX", new string[]{ "-1", "Program attempted to insert duplicate values in a column that is constrained by a unique index." } },
        { "INVALID_CURSOR", new string[]{ "-1001", "There is an illegal cursor operation." } },
        { "INVALID_NUMBER", new string[]{ "-1722", "Conversion of character string to number failed." } },
        { "NO_DATA_FOUND", new string[]{ "100", "Single row SELECT returned no rows or your program referenced a deleted element in a nested table or an uninitialized element in an associative array (index-by table)." } },
        { "PROGRAM_ERROR", new string[]{ "-6501", "PL/SQL has an internal problem." } },
        { "ROWTYPE_MISMATCH", new string[]{ "-6504", "Host cursor variable and PL/SQL cursor variable involved in an assignment statement have incompatible return types." } },
        { "STORAGE_ERROR", new string[]{ "-6500", "PL/SQL ran out of memory or memory was corrupted." } },
        { "SUBSCRIPT_BEYOND_COUNT", new string[]{ "-6533", "A program referenced a nested table or varray using an index number larger than the number of elements in the collection" } },
        { "SUBSCRIPT_OUTSIDE_LIMIT", new string[]{ "-6532", "A program referenced a nested table or varray element using an index number that is outside the legal range (for example, -1)" } },
        { "SYS_INVALID_ROWID", new string[]{ "-1410", "The conversion of a character string into a universal rowid failed because the character string does not represent a ROWID value." } },
        { "TOO_MANY_ROWS", new string[]{ "-1422", "Single row SELECT returned multiple rows." } },
        { "VALUE_ERROR", new string[]{ "-6502", "An arithmetic, conversion, truncation, or size constraint error occurred." } },
        { "ZERO_DIVIDE", new string[]{ "-1476", "A program attempted to divide a number by zero." } }
    };
    /// <summary>
    /// Used when a name is registered without a code, and by GetDataForException for a name that is
    /// neither predefined nor declared.
    /// </summary>
    private const string DefaultCode = "-6512";
    
    private readonly Stack<HashSet<string>> exceptionScope = new Stack<HashSet<string>>();

    public void InsertValueInProcedureExceptions(string exceptionName, string sqlCode = DefaultCode)
    {
        exceptionName = exceptionName.ToUpper();

        // Redeclaring a name pushes a new code instead of replacing the old one. For example, E1
        // registered with -20001 and then, in an inner scope, with -20002 leaves -20002 on top and
        // -20001 beneath.
        if (procedureExceptions.TryGetValue(exceptionName, out var result))
        {
			result.Push(sqlCode);
		}
		else
        {
            var newStack = new Stack<string>();
            newStack.Push(sqlCode);
            procedureExceptions.Add(exceptionName, newStack);
		}

        // Register this exception as declared within the currently open scope (if any).
        if (exceptionScope.Count > 0)
        {
            exceptionScope.Peek().Add(exceptionName);
        }
    }

    public void UpdateCodeForException(string exceptionName, string sqlCode)
    {
        if (procedureExceptions.TryGetValue(exceptionName.ToUpper(), out var result))
        {
            // Only the innermost code is replaced. A name that was never registered is ignored.
            result.Pop();
            result.Push(sqlCode);
        }
    }

    public string[] GetDataForException(string exceptionName)
    {
        exceptionName = exceptionName.ToUpper();

        // A predefined name wins even when the code declared an exception with the same name.
        if (oraPredefinedErrors.TryGetValue(exceptionName, out var result))
		{
			return result;
		}
		else
		{
			// Falls back to the innermost declared code, or DefaultCode, paired with the
			// upper-cased name. For E1 above this yields -20002 and E1.
			return new string[] { GetCodeForException(exceptionName), exceptionName};
		}
	}

    public void CreateExceptionsScope()
    {
	    exceptionScope.Push(new HashSet<string>(StringComparer.OrdinalIgnoreCase));
    }

    public void CloseExceptionsScope()
    {
        if (exceptionScope.Count > 0)
        {
            // Pops one code for each name recorded in the closing scope, which restores the outer
            // declaration. The entry is dropped once its stack is empty, so later lookups fall
            // back to DefaultCode. Closing when no scope is open does nothing.
            foreach (string exceptionName in exceptionScope.Pop())
            {
                if (procedureExceptions.TryGetValue(exceptionName.ToUpper(), out var result))
                {
                    result.Pop();
                    if (result.Count == 0)
                    {
                        procedureExceptions.Remove(exceptionName.ToUpper());
                    }
                }
            }
        }
    }

    public void ClearProcedureExceptions()
    {
        // Clearing happens only when no scope is open, which is how names registered outside any
        // scope are removed. Inside a scope the call has no effect.
        if (exceptionScope.Count == 0)
        {
            procedureExceptions.Clear();
        }
	}

    public string GetExceptionNameForCode(string code)
    {
        // This linear search covers whole stacks, shadowed codes included. It returns the first
        // name, in dictionary enumeration order, whose stack holds the exact string, or an empty
        // string when none does.
        foreach (KeyValuePair<string, Stack<string>> kvp in procedureExceptions)
        {
            if (kvp.Value.Contains(code))
            {
                return kvp.Key;
            }
        }
        return string.Empty;
    }

    private string GetCodeForException(string exceptionName)
    {
        return procedureExceptions.TryGetValue(exceptionName, out var result) ? result.Peek(): DefaultCode;
    }
}
