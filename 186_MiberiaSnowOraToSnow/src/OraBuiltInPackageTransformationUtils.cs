/*
 * Rewrites uses of Oracle built-in packages into calls to custom procedures or functions named
 * from the package member plus a _UDP or _UDF suffix. Where no rewrite applies, it marks the node
 * with an EWI instead. Each transform method first normalizes the name through the injected
 * IOraBuiltInPackageUtils and asks it whether the name is supported. Only then does it build the
 * invocation through the context's UdfManager, move the original node's comments onto the result
 * and let the utilities attach warnings. Procedure calls must also match a small table of UTL_FILE
 * argument signatures. Assignment and anonymous-block paths read the procedure's result back with
 * a SELECT ... INTO over RESULT_SCAN(LAST_QUERY_ID()).
 */
namespace Miberia.Snow.OraToSnow;

using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;

using Microsoft.Extensions.Logging;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Provides transformation utilities for Oracle's built-in Packages.
/// </summary>
[Export(typeof(IOraBuiltInPackageTransformationUtils))]
public class OraBuiltInPackageTransformationUtils : IOraBuiltInPackageTransformationUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly OraEmit Ora = OraEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private readonly IEwiProcessor ewiProcessor;
    /// <summary>
    /// Supplies name normalization, support and no-op checks, and warning generation for every
    /// transform path in this class.
    /// </summary>
    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

    /// <summary>
    /// Formats the name of a custom Udp created for a specific built-in Package.
    /// </summary>
    /// <param name="baseName">Base name of the built-in Package used for the Udp creation.</param>
    public static string AddUdpFormatToBuiltInPackage(string baseName)
    {
        // The suffix is appended to the whole name, so a qualified name keeps its dot; for example
        // "UTL_FILE.FOPEN" becomes "UTL_FILE.FOPEN_UDP".
        return baseName + "_UDP";
    }

    /// <summary>
    /// Formats the name of a custom Udf created for a specific built-in Package.
    /// </summary>
    /// <param name="baseName">Base name of the built-in Package used for the Udf creation.</param>
    public static string AddUdfFormatToBuiltInPackage(string baseName)
    {
        return baseName + "_UDF";
    }

    /// <summary>
    /// Gets the name of the built-in Package to be use with the suffix added.
    /// </summary>
    /// <param name="builtInPackageName">Built-in Package name.</param>
    private static string GetFormattedBuiltInPackageName(string builtInPackageName)
    {
        // The concrete class is fully qualified because the simple name OraBuiltInPackageUtils
        // binds to the instance field here. Names in FunctionReturnBuiltInPackages get the _UDF
        // suffix and all other names get _UDP.
        if (!Miberia.Snow.OraToSnow.OraBuiltInPackageUtils.FunctionReturnBuiltInPackages.Contains(builtInPackageName))
        {
            return AddUdpFormatToBuiltInPackage(builtInPackageName);
        }

        return AddUdfFormatToBuiltInPackage(builtInPackageName);
    }

    /// <summary>
    /// Selects the most specific EWI for a built-in package that has no supported transformation.
    /// </summary>
    /// <param name="newBuiltInPackageName">Normalized built-in package (and optional member) name.</param>
    private static IssueName SelectUnsupportedBuiltInPackageIssue(string newBuiltInPackageName)
    {
        // Only the package part before the first dot picks the issue, so "UTL_FILE.FOPEN" matches
        // "UTL_FILE". A name without a dot is matched whole. Matching is exact and case-sensitive,
        // and any other package falls back to the generic issue.
        var dotIndex = newBuiltInPackageName.IndexOf('.');
        var builtInPackageName = dotIndex >= 0
            ? newBuiltInPackageName.Substring(0, dotIndex)
            : newBuiltInPackageName;

        return builtInPackageName switch
        {
            "UTL_SMTP" => IssueName.UnsupportedUtlSmtpBuiltInPackage,
            "UTL_TCP" => IssueName.UnsupportedUtlTcpBuiltInPackage,
            "UTL_FILE" => IssueName.UnsupportedUtlFileBuiltInPackage,
            _ => IssueName.GenericUnSupportedStructureOrBuiltInPackage,
        };
    }

    /// <inheritdoc />
    [ImportingConstructor]
    public OraBuiltInPackageTransformationUtils(IEwiProcessor ewiProcessor, [Import(AllowDefault = true)] IOraBuiltInPackageUtils? oraBuiltInPackageUtils)
    {
        this.ewiProcessor = ewiProcessor;
        this.OraBuiltInPackageUtils = oraBuiltInPackageUtils;
    }

    /// <inheritdoc />
    public void AddUnsupportedBuiltInPackageEwi(ICompound node, string builtInPackageName, OraToSnowContext ctx)
    {
        // The issue is chosen from the normalized name, but the EWI message shows the name as the
        // caller wrote it.
        var formattedBuiltInPackageName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(builtInPackageName);
        ewiProcessor.AddEwiDecoration(node, ctx, SelectUnsupportedBuiltInPackageIssue(formattedBuiltInPackageName), CommentPos.Above, new[] { builtInPackageName });
    }

    /// <inheritdoc />
    public SqlExpr TransformBuiltInPackageSqlExpr(SqlExpr node, string builtInPackageName, OraToSnowContext ctx)
    {
        // Stays the original node when the package is unsupported, so the caller gets back the
        // same node with the EWI attached.
        var newNode = node;
        var formattedBuiltInPackageName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(builtInPackageName);

        if (this.OraBuiltInPackageUtils.IsSupportedBuiltInPackage(formattedBuiltInPackageName))
        {
            // Only a function-call expression has arguments to forward; any other expression form
            // is invoked with an empty argument list.
            var argumentList = node is SqlFunctionExpr sqlFunction
                ? sqlFunction.ArgumentList
                : Sql.ArgumentList(null);
            // Expressions may use the _UDF variant, unlike procedure calls, which always use _UDP.
            var formattedBuiltInPackageNameToUse = GetFormattedBuiltInPackageName(formattedBuiltInPackageName);

            var udfInvocation = ctx.UdfManager.GetUdfInvocation(formattedBuiltInPackageNameToUse, argumentList!, ctx, customSchema: true);
            // Comments are cut from the original node and re-attached to the invocation that
            // replaces it, so they are not lost when the node is swapped.
            var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            newNode = udfInvocation.AddOriginalComments(originalComments);
            // Warnings are keyed on the normalized name and attached to the new node, while
            // ctx.OriginalNode is passed as the source.
            this.OraBuiltInPackageUtils.AddWarnings(formattedBuiltInPackageName, ctx, ctx.OriginalNode, newNode);
        }
        else
        {
            // newNode is still the original node here, so the EWI decorates the untransformed
            // expression.
            this.AddUnsupportedBuiltInPackageEwi(newNode, builtInPackageName, ctx);
        }

        return newNode;
    }

    /// <inheritdoc />
    public SqlStat TransformBuiltInPackageProcedureCall(OraPlProcedureCall node, string builtInPackageName, OraToSnowContext ctx)
    {
        var newNode = (SqlStat)node;
        var formattedBuiltInPackageName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(builtInPackageName);

        // Both checks must pass. A supported package whose arguments fail the signature table
        // falls through to the no-op check and then to the unsupported EWI.
        if (this.OraBuiltInPackageUtils.IsSupportedBuiltInPackage(formattedBuiltInPackageName) &&
            IsSupportedProcedureSignature(formattedBuiltInPackageName, node))
        {
            var udpFormattedName = AddUdpFormatToBuiltInPackage(formattedBuiltInPackageName);
            SqlArgumentList argumentList = node.ParameterList.HasValue
                ? node.ParameterList.Value
                : Sql.ArgumentList(null);
            var udfInvocation = ctx.UdfManager?.GetUdpInvocation(udpFormattedName, argumentList, ctx, customSchema: true);
            var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            newNode = udfInvocation.AddOriginalComments(originalComments);
            // In a top-level anonymous block the plain invocation is discarded. It is replaced by
            // an assignment of the CALL subquery's result, and the same comments are attached
            // again.
            if (ctx.IsTopLevelAnonymousBlock())
            {
                newNode = GetAssigmentForAnonymousBlock(ctx, node, argumentList).AddOriginalComments(originalComments);
            }

            this.OraBuiltInPackageUtils.AddWarnings(formattedBuiltInPackageName, ctx, ctx.OriginalNode, newNode);
        }
        else if (this.OraBuiltInPackageUtils.IsNoOpBuiltInPackage(formattedBuiltInPackageName))
        {
            // No-op packages keep the original statement, which gets a removal EWI and is then
            // commented out instead of being rewritten.
            const IssueName issueName = IssueName.OracleErrorProcedureRemoved;
            this.ewiProcessor.AddEwiDecoration(newNode, ctx, issueName, CommentPos.Above, new[] { builtInPackageName });
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, newNode);
        }
        else
        {
            this.AddUnsupportedBuiltInPackageEwi(newNode, builtInPackageName, ctx);
        }

        return newNode;
    }

    /// <inheritdoc />
    public ICompound TransformBuiltInPackageProcedureCallToJS(OraPlProcedureCall node, string builtInPackageName, OraToJsContext ctx)
    {
        // Keeps the uncut node, because CutNodeComments may replace node through its ref
        // parameter, and warnings must receive the original.
        var originalNode = node;
        var formattedBuiltInPackageName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(builtInPackageName);

        if (this.OraBuiltInPackageUtils.IsSupportedBuiltInPackage(formattedBuiltInPackageName) &&
            IsSupportedProcedureSignature(formattedBuiltInPackageName, node))
        {
            var formattedBuiltInPackageNameToUse = GetFormattedBuiltInPackageName(formattedBuiltInPackageName);
            // The suffixed name is split into package and member and rejoined with a dot to form
            // the procedure name passed to UdfManager.
            NameManipulationUtils.GetNameParts(formattedBuiltInPackageNameToUse, out var packageToSearch, out var udpToSearch);
            var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var procedureNameFormat = packageToSearch + "." + udpToSearch;
            SqlArgumentList argumentList = node.ParameterList.HasValue
                ? node.ParameterList.Value
                : Sql.ArgumentList(null);
            var invocation = ctx.UdfManager?.GetUdpInvocation(procedureNameFormat, argumentList, ctx, customSchema: true);

            var newNode = invocation.AddOriginalComments(originalComments);
            this.OraBuiltInPackageUtils.AddWarnings(formattedBuiltInPackageName, ctx, originalNode, newNode);
            // The Snowflake invocation is wrapped into a JavaScript statement, which becomes the
            // method's result.
            return OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(newNode, ctx);
        }
        else
        {
            // Unsupported calls are replaced by an empty statement that carries the most specific
            // EWI for the package.
            return ToJsCommentUtils.GenerateEmptyStatWithEwi(node, SelectUnsupportedBuiltInPackageIssue(formattedBuiltInPackageName), ctx, new[] { builtInPackageName });
        }
    }

    /// <inheritdoc />
    public SqlStat[] TransformBuiltInPackageAssignment(OraPlAssignmentStatement node, string builtInPackageName, SqlFunctionExpr functionExpr, OraToSnowContext ctx)
    {
        var formattedBuiltInPackageName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(builtInPackageName);
        var newNodeList = new List<SqlStat>();
        var listArguments = new List<SqlArgumentBase>();
        var hasListArguments = false;
        if (this.OraBuiltInPackageUtils.IsSupportedBuiltInPackage(formattedBuiltInPackageName))
        {
            // For UTL_FILE.FOPEN with more than two arguments only the first three are forwarded,
            // so a four-argument call is passed three. With two or fewer, the original list is
            // used unchanged.
            if (formattedBuiltInPackageName.Equals("UTL_FILE.FOPEN") && functionExpr.ArgumentList.Arguments.Count > 2)
            {
                listArguments.Add(functionExpr.ArgumentList.Arguments[0]);
                listArguments.Add(functionExpr.ArgumentList.Arguments[1]);
                listArguments.Add(functionExpr.ArgumentList.Arguments[2]);
                hasListArguments = true;
            }

            var udpFormattedName = AddUdpFormatToBuiltInPackage(formattedBuiltInPackageName);
            var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var udfInvocation = ctx.UdfManager?.GetUdpInvocation(udpFormattedName, hasListArguments ? Sql.ArgumentList(listArguments) : functionExpr.ArgumentList, ctx, customSchema: true);
            var call = Sf.Stat(udfInvocation!, true)!.AddOriginalComments(originalComments);
            this.OraBuiltInPackageUtils.AddWarnings(formattedBuiltInPackageName, ctx, ctx.OriginalNode, call);
            // The target is cast to OraPlExpressionTarget, and its name becomes the INTO variable
            // of the follow-up query.
            var nodeName = NameManipulationUtils.GetNodeName(((OraPlExpressionTarget)node.AssigmentTarget).Expr);
            newNodeList.Add(call);
            // The SELECT must come right after the call, because LAST_QUERY_ID refers to the most
            // recent query, which is the call itself.
            newNodeList.Add(this.GetResultScanSelectQuery([Sql.SingleNameExpr("*")], [nodeName]));
        }
        else
        {
            // Unsupported assignments keep the original target and expression, wrapped as a
            // statement with the EWI attached.
            var newNode = Sf.Stat(Ora.PlAssignmentStatement(node.AssigmentTarget, node.Expression), true);
            this.AddUnsupportedBuiltInPackageEwi(newNode, builtInPackageName, ctx);
            newNodeList.Add(newNode);
        }

        return newNodeList.ToArray();
    }

    /// <summary>
    /// Checks whether a built-in package procedure call signature is supported.
    /// </summary>
    /// <param name="builtInPackageName">Formatted built-in package procedure name.</param>
    /// <param name="node">PL/SQL procedure call node.</param>
    /// <returns>True when the signature can be transformed.</returns>
    private static bool IsSupportedProcedureSignature(string builtInPackageName, OraPlProcedureCall node)
    {
        // Members not listed accept any arguments. For example, UTL_FILE.PUT_LINE needs FILE and
        // BUFFER bound, while AUTOFLUSH is optional. FCLOSE_ALL is accepted only with no arguments
        // or an empty list.
        return builtInPackageName switch
        {
            "UTL_FILE.PUT" => HasSupportedArguments(node, ["FILE", "BUFFER"], 2),
            "UTL_FILE.NEW_LINE" => HasSupportedArguments(node, ["FILE", "LINES"], 1),
            "UTL_FILE.PUT_LINE" => HasSupportedArguments(node, ["FILE", "BUFFER", "AUTOFLUSH"], 2),
            "UTL_FILE.FCLOSE_ALL" => !node.ParameterList.HasValue || node.ParameterList.Value.Arguments.Count == 0,
            "UTL_FILE.FFLUSH" => HasSupportedArguments(node, ["FILE"], 1),
            _ => true,
        };
    }

    /// <summary>
    /// Checks positional and named arguments against the supported Oracle signature.
    /// </summary>
    private static bool HasSupportedArguments(OraPlProcedureCall node, string[] formalParameters, int requiredCount)
    {
        // A call without parentheses binds nothing, so it fails every signature that reaches this
        // method.
        if (!node.ParameterList.HasValue)
        {
            return false;
        }

        var boundParameters = new HashSet<int>();
        var positionalCount = 0;
        var hasNamedArgument = false;
        foreach (var argument in node.ParameterList.Value.Arguments)
        {
            // Positional arguments bind in order. A named argument is looked up
            // case-insensitively, and an unknown name gives -1. For PUT_LINE(f, AUTOFLUSH =>
            // TRUE), f binds index 0 and AUTOFLUSH binds index 2. BUFFER at index 1 stays unbound,
            // so the required-parameter loop rejects the call.
            var parameterIndex = positionalCount;
            if (argument is SqlNamedArgument namedArgument)
            {
                hasNamedArgument = true;
                var parameterName = namedArgument.ParameterName.GetName(NameFormat.Original);
                parameterIndex = System.Array.FindIndex(formalParameters, formalParameter => formalParameter.Equals(parameterName, System.StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                // A positional argument after any named one is rejected, as Oracle's mixed
                // notation requires.
                if (hasNamedArgument)
                {
                    return false;
                }

                positionalCount++;
            }

            // Fails when a name is unknown, when there are more positional arguments than formals,
            // or when one parameter is bound twice, positionally or by name.
            if (parameterIndex < 0 || parameterIndex >= formalParameters.Length || !boundParameters.Add(parameterIndex))
            {
                return false;
            }
        }

        // Only the first requiredCount formals are mandatory; later ones may be left unbound.
        for (var index = 0; index < requiredCount; index++)
        {
            if (!boundParameters.Contains(index))
            {
                return false;
            }
        }

        return true;
    }

    /// <inheritdoc />
    public SqlStat GetResultScanSelectQuery(IReadOnlyList<SqlExpr> columns, IReadOnlyList<string> assignmentVariables)
    {
        // The requested columns are selected, and each assignment variable becomes an INTO target
        // in the given order.
        var selectBodyNodes = new List<SqlExpr>(columns);
        var argsList = new List<SqlArgumentBase>();
        foreach (var variable in assignmentVariables)
        {
            argsList.Add(Sql.Argument(Sql.SingleNameExpr(variable)));
        }

        var functionArgs = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"))),
        };

        var resultScanArgs = new List<SqlExpr>
        {
            Sql.FunctionExpr(Sql.SingleNameExpr("RESULT_SCAN"), Sql.ArgumentList(functionArgs)),
        };

        var functionToTable = new List<SqlFromElement>
        {
            Sql.TableFunctionFactor(Sql.ParenthesizedExpr(resultScanArgs)),
        };

        // Assembles SELECT columns INTO variables FROM a table function over
        // RESULT_SCAN(LAST_QUERY_ID()), so the last statement's output lands in the variables.
        return Sf.Stat(Sql.Select(Sql.SelectBody(null, selectBodyNodes, Sql.SelectBodySequence(new SqlSelectBodyClause[]
        {
            Sql.Into(argsList),
            Sql.FromClause(true, functionToTable),
        }))), true)!;
    }

    private SqlStat GetAssigmentForAnonymousBlock(OraToSnowContext ctx, OraPlProcedureCall node, SqlArgumentList parameterList)
    {
        SqlStat? statement = null;
        // The UDP suffix is added only when the formatted call name is recognised as a
        // supported package; otherwise the name is used as written.
        var formattedCallName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(node.Name.GetName(NameFormat.Actual));
        var name = this.OraBuiltInPackageUtils.IsSupportedBuiltInPackage(formattedCallName) ?
                AddUdpFormatToBuiltInPackage(formattedCallName) :
                node.Name.GetName(NameFormat.Actual);
        // Builds a CALL that reuses the caller's argument list unchanged.
        var call = Sql.Call(Sql.RoutineInvocation(Sql.SimpleName(Sql.Ident(name)), parameterList));
        // Calls inside an exception handler assign their result to error_results; all other calls
        // assign to call_results.
        if (ctx.GetParents().HasOfType<SqlExceptionHandlerSection>(ctx))
        {
            statement = Sf.Stat(Sf.AssignStat(Sql.SimpleName("error_results"), Sql.SubQuery(call, true, true)));
        }
        else
        {
            statement = Sf.Stat(Sf.AssignStat(Sql.SimpleName("call_results"), Sql.SubQuery(call, true, true)));
        }

        return statement;
    }

    /// <summary>
    /// Gets a query that can be used to retrieve the query result message.
    /// </summary>
    /// <param name="assignmentVariable">Name of the variable to assign the result.</param>
    public SqlStat GetSelectQuery(string assignmentVariable)
    {
        // Shorthand that selects every column of the last query's result into the single given
        // variable.
        return this.GetResultScanSelectQuery([Sql.SingleNameExpr("*")], [assignmentVariable]);
    }
}
