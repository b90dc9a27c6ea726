/*
 * Collects the names of a procedure's parameters and top-level declared variables, each flagged by
 * whether its values need quoting, and uses them to rewrite copies of SELECT or set-operation
 * trees. AddLocalVarsToContext stores that name map in the transformer context, and
 * ProcessLocalVariables reads it from there, so the map must be filled before any query is
 * processed. ProcessLocalVariables runs the ReplaceLocalVariables replacer with the marker
 * constants and returns the rewritten copy. ReplacePlaceholders later turns the marker words in
 * generated text into ${ and } escapes, with single quotes around the quoted forms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

public static class LocalVariablesUtilities
{
    /// <summary>
    /// Marker words handed to the replacer context; ReplacePlaceholders maps each one to the escape
    /// declared beside it, for example SNOWLocalVariableStart to ${.
    /// </summary>
    public const string LocalVariableStart = "SNOWLocalVariableStart";
    public const string EscapeStart = "${";
    public const string LocalVariableStartQuoted = "SNOWLocalVariableStartQuoted";
    public const string EscapeStartQuoted = "'${";

    public const string LocalVariableEnd = "SNOWLocalVariableEnd";
    public const string EscapeEnd = "}";
    public const string LocalVariableEndQuoted = "SNOWLocalVariableEndQuoted";
    public const string EscapeEndQuoted = "}'";

    public static IAst ProcessLocalVariables(IAst select, T12ToJsTransformerContext ctx)
    {
        const string pp = "ReplaceLocalVariables";

        // With no known names the input tree is returned as is, without copying. With names, only
        // a select or set operation is processed, and any other node gives null instead of the
        // input.
        if (ctx.LocalVariablesNames is not null && ctx.LocalVariablesNames.Count > 0)
        {
            IAst tmp = SelectNodeCopy(select);

            if (tmp is null)
            {
                return null;
            }

            // The replacer walks the copy depth first, so select itself is never handed to it.
            var replacer = ctx.TransformationVisitors.GetReplacer<LocalVariablesReplacerContext>(pp, Zenletia.Common.Visitor.Traversal.DepthFirst);
            var replacerContext = new LocalVariablesReplacerContext(ctx.EwiManager, ctx.LocationService, ctx.ExceptionHandler)
            {
                LocalVariableStart = LocalVariableStart,
                LocalVariableEnd = LocalVariableEnd,
                LocalVariableStartQuoted = LocalVariableStartQuoted,
                LocalVariableEndQuoted = LocalVariableEndQuoted,
                LocalVariablesNames = ctx.LocalVariablesNames,
                AssessmentSetup = ctx.AssessmentSetup
            };

            replacer.Execute(ref tmp, replacerContext);

            return tmp;
        }

        return select;
    }

    // Copies only select and set operation nodes; any other node yields null
    private static IAst SelectNodeCopy(IAst node)
    {
        if (node is SqlSelect selectNode)
        {
            return selectNode.Copy();
        }
        else if (node is SqlSetOperation unionNode)
        {
            return unionNode.Copy();
        }

        return null;
    }

    /// <summary>
    /// Quoted markers are replaced first because each unquoted marker is a prefix of its quoted
    /// one: replacing SNOWLocalVariableStart first would turn SNOWLocalVariableStartQuoted into
    /// ${Quoted, and the quoted form would never match.
    /// </summary>
    public static string ReplacePlaceholders(string code) =>
        code.Replace(LocalVariableStartQuoted, EscapeStartQuoted)
        .Replace(LocalVariableEndQuoted, EscapeEndQuoted)
        .Replace(LocalVariableStart, EscapeStart)
        .Replace(LocalVariableEnd, EscapeEnd);

    public static void AddLocalVarsToContext(SqlCreateProcedure node, T12ToJsTransformerContext ctx)
    {
        // Only DECLARE statements sitting directly in a compound body are collected. A body that
        // is not a TdProcedureBody, or whose statement is not compound, contributes parameters
        // only.
        var currentBody = (node.RoutineBody as TdProcedureBody)?.Statement;

        // Local Variables (Cursors included) and input variables
        List<SqlParameterDeclaration> parameters = node.ParameterList.Value.ParametersDeclarionList.ToList();
        IEnumerable<SqlDeclareStatement> localDeclarations = [];
        if (currentBody is SqlCompoundStat bodyCompound)
        {
            localDeclarations = bodyCompound.Statements
                .Where(item => item is SqlDeclareStatement)
                .Cast<SqlDeclareStatement>();
        }

        var paramsVars = GetLocalVarNamesFromParameters(parameters);
        var localVars = GetLocalVarsFromDeclarations(localDeclarations);

        // Parameters take precedence: a declared variable with the same name as a parameter is
        // dropped, and the parameter's quote flag is kept.
        var total = JoinDictionaries(paramsVars, localVars);
        ctx.LocalVariablesNames = total;
    }

    // Returns the parameter names, each with whether its value requires quotes
    private static Dictionary<string, bool> GetLocalVarNamesFromParameters(IList<SqlParameterDeclaration> parameters)
    {
        Dictionary<string, bool> validVars = [];

        foreach (var item in parameters)
        {
            // Parameters with parse errors or without a name are left out of the map.
            if (item.IsError)
            {
                continue;
            }

            if (item is SqlParameterDeclarationValue param)
            {
                if (param.Name.HasValue)
                {
                    // Keys use the double-quoted name format, the same one used for declared
                    // variables, so both sources merge on equal keys.
                    validVars.Add(item.Name.Value.GetName(NameFormat.DoubleQuoted), CheckQuoteRequirement(param.ColumnType));
                }
            }
        }

        return validVars;
    }

    /// <summary>
    /// True for a type whose upper-case name is exactly VARCHAR, or for an SfStringType; any other
    /// type, for example INTEGER, gives false.
    /// </summary>
    private static bool CheckQuoteRequirement(SqlDataType dataType) =>
        dataType.GetName(NameFormat.Upper).Equals("VARCHAR") || dataType is SfStringType;

    // Returns the declared variable names, each with whether its value requires quotes
    private static Dictionary<string, bool> GetLocalVarsFromDeclarations(IEnumerable<SqlDeclareStatement> localDeclarations)
    {
        Dictionary<string, bool> validVars = [];

        foreach (var item in localDeclarations)
        {
            if (GetValidVars(item, out var keyValues))
            {
                foreach (var keyValue in keyValues)
                {
                    // A name whose Add fails, such as one already added by an earlier DECLARE, is
                    // skipped, so the first declaration's flag wins.
                    try
                    {
                        validVars.Add(keyValue.Key, keyValue.Value);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
        };

        return validVars;
    }

    private static bool GetValidVars(SqlDeclareStatement localDeclaration, out Dictionary<string, bool> variables)
    {
        variables = [];
        // Only the first item of the declaration is inspected; if it is not a local variable
        // declaration the method returns false with an empty map. All names in one declaration
        // share the quote flag of its data type.
        if (localDeclaration.Value.Value.GetDeclarationItems().FirstOrDefault() is SqlLocalVariableDeclare localVariable)
        {
            var declarations = localVariable.VariablesNames.Names.ToList();
            var requireQuote = CheckQuoteRequirement(((SqlDataTypeAttribute)localVariable.DataType.Value).DataType);
            foreach (var name in declarations)
            {
                variables.Add(name.GetName(NameFormat.DoubleQuoted), requireQuote);
            }

            return true;
        }

        return false;
    }

    public static bool CheckAndMarkIfQueryIsInvalidForVariable(IAst ast, IAst parent, IForbiddenVariableContext ctx)
    {
        var isCheck = false;
        // Only an assignment parent records a flag, and the indexer overwrites any earlier entry
        // for the same left-hand name. Any other parent returns false and leaves the context
        // untouched.
        if (parent is TdAssignmentStat parentAssignement)
        {
            isCheck = RemoveOrCommentStatManager.Instance.HasToBeCommentedOut(ast, true) || RemoveOrCommentStatManager.Instance.HasToBeRemoved(ast);
            ctx.DontExecuteVariable[parentAssignement.Left.GetName()] = isCheck;
        }

        return isCheck;
    }

    private static Dictionary<string, bool> JoinDictionaries(Dictionary<string, bool> d1, Dictionary<string, bool> d2)
    {
        // res is d1 itself, so the first dictionary is modified and returned; entries of d2 whose
        // keys are already in d1 are ignored.
        var res = d1;
        foreach (var item in d2)
        {
            if (!d1.ContainsKey(item.Key))
            {
                res.Add(item.Key, item.Value);
            }
        }

        return res;
    }
}
