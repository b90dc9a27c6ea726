/*
 * Holds a scalar function body as its steps, its RETURN statement and the types its DECLAREs gave,
 * and adds a helper that reads an assignment's target name in uppercase.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup;
public class TSqlScalarUdfFlatLookupBody {
    public required List<TSqlScalarUdfFlatLookupStep> Steps {
        get; init;
    }
    public required SqlReturnStatement Return {
        get; init;
    }
    /// What the body's DECLARE statements declared.
    public required Dictionary<string, SqlDataType> DeclaredTypes {
        get; init;
    }
}

public static class TSqlLocalVariableAssignExpressionExtensions {
    /// <summary>
    /// Returns an empty string, not null, when the assigned target is not an ISqlName.
    /// </summary>
    public static string AssignedName(this TSqlLocalVariableAssignExpression assignment) =>
        assignment.Variable is ISqlName variable ? variable.GetName(NameFormat.Uppercase) : string.Empty;
}
