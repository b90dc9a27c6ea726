using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Builds plain text; names are inserted unquoted and unescaped, so callers supply identifiers
/// already valid in Snowflake.
/// </summary>
public static class OleDbExecuteCallBuilder
{
    /// <summary>
    /// Builds a Snowflake Scripting block (no termination) that invokes a stored
    /// procedure once per row of <paramref name="fromSource"/>. Block shape:
    ///
    ///   DECLARE arg_0 VARIANT; ... arg_n VARIANT;
    ///     c1 CURSOR FOR SELECT &lt;cols&gt; FROM &lt;fromSource&gt;;
    ///   BEGIN
    ///     OPEN c1;
    ///     FOR rec IN c1 DO
    ///       arg_0 := rec.&lt;col0&gt;; ... arg_n := rec.&lt;coln&gt;;
    ///       CALL &lt;procedureName&gt;(:arg_0, ..., :arg_n);
    ///     END FOR;
    ///     CLOSE c1;
    ///   END
    ///
    /// When <paramref name="columns"/> is empty the cursor is dropped and the procedure is
    /// invoked once unconditionally.
    /// </summary>
    public static string Build(
        string procedureName,
        IReadOnlyList<string> columns,
        string fromSource)
    {
        // No columns means one bare call with no cursor, e.g. "CALL MyProc()".
        if (columns.Count == 0)
        {
            return $"CALL {procedureName}()";
        }

        var declarations = new StringBuilder();
        var assignments = new StringBuilder();
        var argList = new List<string>(columns.Count);

        // Argument index i binds column i, e.g. columns [a, b] give arg_0 := rec.a; arg_1 :=
        // rec.b; CALL p(:arg_0, :arg_1).
        for (var i = 0; i < columns.Count; i++)
        {
            declarations.Append("arg_").Append(i).Append(" VARIANT; ");
            assignments.Append("arg_").Append(i).Append(" := rec.")
                .Append(columns[i]).Append("; ");
            argList.Add(":arg_" + i);
        }

        var columnsSql = string.Join(", ", columns);

        // Variable declarations must precede the cursor in DECLARE; the cursor selects only the
        // bound columns.
        return "DECLARE "
               + declarations
               + "c1 CURSOR FOR SELECT " + columnsSql + " FROM " + fromSource + "; "
               + "BEGIN OPEN c1; FOR rec IN c1 DO "
               + assignments
               + "CALL " + procedureName + "(" + string.Join(", ", argList) + "); "
               + "END FOR; CLOSE c1; END";
    }
}
