using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Variables that hold the fields of the reject record of a PL/SQL
/// <c>FORALL ... SAVE EXCEPTIONS</c> loop. Each variable name is the field name
/// in lowercase with a <c>v_</c> prefix.
/// </summary>
public static class ForAllRejectFields
{
    public const string RecordVariable = "REC";
    public const string ErrorCodeField = "ERROR_CODE";
    public const string ErrorIndexField = "ERROR_INDEX";
    public const string ErrorMessageField = "ERROR_MESSAGE";

    private const string VariablePrefix = "v_";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Appends the lowercased field to the prefix, so ERROR_CODE becomes v_error_code; Declaration
    /// and Reference must agree on this name.
    /// </summary>
    public static string VariableName(string field)
        => VariablePrefix + field.ToLowerInvariant();

    public static SqlExpr Reference(string field)
        => Sql.HostParameterName(Sql.SingleNameExpr(VariableName(field)));

    /// <summary>
    /// Declares the variable as a string and initializes it from the same field of REC, so it must
    /// sit where REC is in scope.
    /// </summary>
    public static ISqlStatement Declaration(string field)
    {
        SqlLocalVariableAssignExpression initializer = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            Sql.MemberAccessExpr(
                Sql.SingleNameExpr(RecordVariable),
                Sql.SimpleName(field)));
        SqlLocalVariableDeclare declaration = Sql.LocalVariableDeclare(
            Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(VariableName(field)))),
            Sql.DataTypeAttribute(Sf.StringType()),
            assignExpression: initializer);
        return Sf.Stat(Sf.InlineDeclaration(declaration), semicolon: true);
    }
}
