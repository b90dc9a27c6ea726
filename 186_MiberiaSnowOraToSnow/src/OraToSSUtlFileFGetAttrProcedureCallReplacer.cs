/*
 * Rewrites an Oracle UTL_FILE.FGETATTR procedure call for a Snowflake Scripting target. The
 * rewrite has two statements: a call to the matching UDP with the location and filename, then a
 * result-scan SELECT that copies the FEXISTS, FILE_LENGTH and BLOCK_SIZE fields of its result into
 * the three output targets of the original call. Both IsSupportedCall and BuildStatements run the
 * same argument check in TryCreateArguments, so BuildStatements yields nothing for calls that
 * check rejects.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using SfE = Miberia.SnowFlake.Sql.Ast.SfEmit;
using SqlE = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.OraToSnow;

public class OraToSSUtlFileFGetAttrProcedureCallReplacer
{
    private static readonly SqlE Sql = SqlE.Instance;
    private static readonly SfE Sf = SfE.Instance;

    private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
    private readonly IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils;

    public OraToSSUtlFileFGetAttrProcedureCallReplacer(
        IOraBuiltInPackageUtils oraBuiltInPackageUtils,
        IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
    {
        this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
        this.oraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
    }

    public bool IsSupportedCall(OraPlProcedureCall procedureCall, OraToSnowContext context)
    {
        return TryCreateArguments(procedureCall, context, out _);
    }

    public SqlStat[] BuildStatements(OraPlProcedureCall procedureCall, OraToSnowContext context)
    {
        // Re-checks rather than relying on a prior IsSupportedCall; an empty array means no
        // replacement.
        if (!TryCreateArguments(procedureCall, context, out var arguments) || context.UdfManager is null)
        {
            return [];
        }

        var udfManager = context.UdfManager;
        var udfName = OraBuiltInPackageTransformationUtils.AddUdpFormatToBuiltInPackage("UTL_FILE.FGETATTR");
        var udfArgumentsList = Sql.ArgumentList(
            new List<SqlArgumentBase>
            {
                Sql.Argument(arguments.Location),
                Sql.Argument(arguments.Filename)
            });

        var udfCall = udfManager.GetUdpInvocation(udfName, udfArgumentsList, context);

        // Comments are cut from the original call and reattached to the new UDP call statement, so
        // source comments are kept in the output.
        var originalCommentDictionary =
            CommentUtils.CutNodeComments(ref procedureCall, EmbeddedCommentsBehavior.AttachNode);

        var udfCallStatement = Sf.Stat(udfCall, semicolon: true);
        udfCallStatement.AddOriginalComments(originalCommentDictionary);

        // The field list and target list match by position, so their order (exists, length, block
        // size) has to stay the same.
        var statement = oraBuiltInPackageTransformationUtils.GetResultScanSelectQuery(
            [
                Sql.SingleNameExpr("$1:FEXISTS"),
                Sql.SingleNameExpr("$1:FILE_LENGTH"),
                Sql.SingleNameExpr("$1:BLOCK_SIZE")
            ],
            [
                GetTargetName(arguments.ExistsTarget),
                GetTargetName(arguments.LengthTarget),
                GetTargetName(arguments.BlockSizeTarget)
            ]);

        return [udfCallStatement, statement];
    }

    /// <summary>
    /// For a host parameter, the name comes from its inner identifier rather than the whole
    /// parameter expression.
    /// </summary>
    private static string GetTargetName(SqlExpr target)
    {
        if (target is SqlHostParameterName hostParameterName)
        {
            SqlExpr targetIdentifier = hostParameterName.Identifier;
            return NameManipulationUtils.GetNodeName(targetIdentifier);
        }

        return NameManipulationUtils.GetNodeName(target);
    }

    /// <summary>
    /// All of these must hold: a Snowflake Scripting target, a UDF manager, a call name, a built-in
    /// package, a name equal to UTL_FILE.FGETATTR ignoring case, and arguments that parse.
    /// `resolvedArguments` is default whenever false is returned.
    /// </summary>
    private bool TryCreateArguments(
        OraPlProcedureCall procedureCall,
        OraToSnowContext context,
        out OraUtlFileFGetAttrArguments resolvedArguments)
    {
        resolvedArguments = default;
        if (!context.IsSnowScriptTarget() || context.UdfManager is null || procedureCall.Name is null)
        {
            return false;
        }

        var packageName = oraBuiltInPackageUtils.GetPackageName(procedureCall.GetName());
        if (!oraBuiltInPackageUtils.IsBuiltInPkg(packageName, context))
        {
            return false;
        }

        var procUsed = oraBuiltInPackageUtils.FormatBuiltInPackageName(
            procedureCall.Name.GetName(NameFormat.QualifyAndKeepCasing));
        return procUsed.Equals("UTL_FILE.FGETATTR", StringComparison.OrdinalIgnoreCase)
               && OraUtlFileFGetAttrArguments.TryCreate(procedureCall, out resolvedArguments);
    }
}
