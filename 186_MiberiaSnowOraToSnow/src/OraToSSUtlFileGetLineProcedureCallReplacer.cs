/*
 * Turns a supported UTL_FILE.GET_LINE procedure call into a short list of Snowflake statements.
 * IsSupportedCall checks the target, the UDF manager and the argument shape. PrepareCall marks the
 * buffer argument as an output and puts a fresh dictionary in
 * ctx.PackageVariablesToBeUpdatedAsOutputArgument. BuildStatements then emits three kinds of
 * statement: the UDF invocation, a select of the buffer variable, and one update call per entry in
 * that dictionary. PrepareCall has to run before BuildStatements, because BuildStatements loops
 * over the dictionary that PrepareCall sets.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces supported Oracle UTL_FILE.GET_LINE procedure calls with a Snowflake UDF
/// call followed by a selected output variable and output-backing-variable update.
/// </summary>
public class OraToSSUtlFileGetLineProcedureCallReplacer
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private readonly IOraBuiltInPackageTransformationUtils transformationUtils;
    private readonly IOraBuiltInPackageUtils builtInPackageUtils;

    public OraToSSUtlFileGetLineProcedureCallReplacer(
        IOraBuiltInPackageTransformationUtils transformationUtils,
        IOraBuiltInPackageUtils builtInPackageUtils)
    {
        this.transformationUtils = transformationUtils;
        this.builtInPackageUtils = builtInPackageUtils;
    }

    public bool IsSupportedCall(OraPlProcedureCall call, OraToSnowContext context)
    {
        // Only a Snowflake Scripting target is handled, and the UDF manager is needed later to
        // build the invocation.
        if (!context.IsSnowScriptTarget())
            return false;

        if (context.UdfManager is null)
            return false;

        return OraUtlFileGetLineUtils.IsSupportedCall(call, builtInPackageUtils);
    }

    public void PrepareCall(OraPlProcedureCall call, OraToSnowContext ctx)
    {
        SqlArgumentList list = call.ParameterList.Value;
        // The buffer is found by the name BUFFER or else at position 1, so both named and
        // positional calls get their output decoration.
        SqlArgumentBase outputArgument = OraUtlFileGetLineUtils.ResolveArgumentBase(
            list.Arguments,
            OraUtlFileGetLineUtils.BufferParameter,
            1);

        OraDecorations.SetOutputArgumentDecoration(outputArgument, ctx.ItemInstance, true);
        // This replaces any dictionary left over from an earlier call. BuildStatements later reads
        // each key as a variable-state name and each value as a variable identifier.
        ctx.PackageVariablesToBeUpdatedAsOutputArgument = new Dictionary<string, string>();
    }

    public SqlStat[] BuildStatements(
        OraPlProcedureCall call,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor)
    {
        // An unsupported call yields an empty array. The repeated null check on UdfManager lets
        // the compiler treat it as non-null below.
        if (!IsSupportedCall(call, ctx) || ctx.UdfManager is null)
            return [];

        var list = call.ParameterList.Value;
        var arguments = list.Arguments;
        var filenameArgument = OraUtlFileGetLineUtils.ResolveArgument(
            arguments,
            OraUtlFileGetLineUtils.FileParameter,
            0);
        var bufferArgument = OraUtlFileGetLineUtils.ResolveArgument(
            arguments,
            OraUtlFileGetLineUtils.BufferParameter,
            1);

        // The filename always becomes the first UDF argument, whether the source named it or
        // passed it by position.
        var udpArgs = new List<SqlArgumentBase>
        {
            Sql.Argument(ToCallArgument(filenameArgument), null, null)
        };

        // IsSupportedCall allows only 2 or 3 arguments, so 3 means LEN is present. For example,
        // GET_LINE(f, buf, 100) gives the UDF arguments (:f, 100).
        if (arguments.Count == 3)
        {
            var lengthArgument = OraUtlFileGetLineUtils.ResolveArgument(
                arguments,
                OraUtlFileGetLineUtils.LengthParameter,
                2);

            udpArgs.Add(Sql.Argument(ToCallArgument(lengthArgument), null, null));
        }

        SqlCall sqlCall = ctx.UdfManager.GetUdpInvocation(
            OraBuiltInPackageTransformationUtils.AddUdpFormatToBuiltInPackage("UTL_FILE.GET_LINE"),
            Sql.ArgumentList(udpArgs),
            ctx);

        // Comments cut from the original call are attached to the new statement so they are not
        // lost.
        var comments = CommentUtils.CutNodeComments(ref call, EmbeddedCommentsBehavior.All);
        var statement = Sf.Stat(sqlCall, true).AddOriginalComments(comments);

        // Only the three-argument form carries the EWI decoration on the UDF statement.
        if (arguments.Count == 3)
            ewiProcessor.AddEwiDecoration(statement, ctx, IssueName.TODOEwiMessageComment);

        var statements = new List<SqlStat>
        {
            statement,
            transformationUtils.GetSelectQuery(GetOutputVariableName(bufferArgument))
        };

        foreach (var updatedVariable in ctx.PackageVariablesToBeUpdatedAsOutputArgument)
        {
            // The dictionary value becomes a host parameter reference, and the key is passed as
            // the state name.
            var updateCall = OraPackageVariablesTransformationUtils.EmitUpdateVariableStateUdtCall(
                Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(updatedVariable.Value))),
                ctx,
                updatedVariable.Key,
                ewiProcessor);

            statements.Add(Sf.Stat(updateCall, true));
        }

        return statements.ToArray();
    }

    /// <summary>
    /// Plain names become host parameters, for example f becomes :f. Something that is already a
    /// host parameter is not wrapped twice, and literals or other expressions pass through
    /// unchanged.
    /// </summary>
    private static SqlExpr ToCallArgument(SqlExpr expression)
    {
        if (expression is SqlHostParameterName)
            return expression;

        if (expression is ISqlName)
            return Sql.HostParameterName(expression);

        return expression;
    }

    /// <summary>
    /// A host parameter is unwrapped to its inner name in source format. An expression that is not
    /// a name falls back to its ToString text.
    /// </summary>
    private static string GetOutputVariableName(SqlExpr expression)
    {
        return expression switch
        {
            SqlHostParameterName { Identifier: ISqlName name } => name.GetName(NameFormat.Source),
            ISqlName name => name.GetName(NameFormat.Source),
            _ => expression.ToString()!
        };
    }
}
