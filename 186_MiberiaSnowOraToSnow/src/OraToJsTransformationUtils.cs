/*
 * Turns PL/SQL pieces into JavaScript nodes for the exec transformation: an expression statement
 * wrapping a generated exec call, an Object.assign call, and binding expressions for referenced
 * names. BuildBindingExpr converts a name and then passes it to AddUnusableObjectEwi. That method
 * asks the type solver for the node's type, picks an issue with GetIssueNameValue, and decorates
 * the output only when IsUnusableObject agrees that the reference cannot be used at runtime. The
 * unsupported type set is compared ignoring case.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// PL/SQL-to-JavaScript transformation helpers used by the Oracle to Snowflake
/// exec transformation.
/// </summary>
public static class OraToJsTransformationUtils
{
    private static JSEmit Js { get; } = JSEmit.Instance;

    private static readonly ISet<string> UnsupportedTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "SDO_GEOMETRY",
        "SDO_GEORASTER",
        "SDO_TOPO_GEOMETRY"
    };

    /// <summary>
    /// Adds a JavaScript expression checking for a PL/SQL parametrized statement or variable to the
    /// result of the Jasmin generation.
    /// </summary>
    /// <param name="node">The node representing the embedded PL/SQL statement.</param>
    /// <param name="ctx">The PL/SQL to JavaScript transformation context.</param>
    /// <param name="originalComments">An optional preserved comments map.</param>
    /// <returns>The created JavaScript expression.</returns>
    public static ICompound AddJsStatementCheckingParameters(
        SqlCompound node,
        OraEmbeddedStatementContext ctx,
        Dictionary<CommentPos, List<IComment>>? originalComments = null)
    {
        var exectExpression = OraExecHelperGenerator.Instance
            .GetExectWithParameterAndVariableTransformation(
                node,
                ctx,
                out var comments,
                originalComments);

        var result = Js.ExpressionStat(exectExpression, true);
        // Comments gathered by the exec generator are reattached to the resulting statement; when
        // there are none, the bare statement is returned.
        if (comments is not null)
        {
            result = NodeCommentsUtils.CommentAsJs(comments, result, null);
        }

        return result;
    }

    /// <summary>
    /// Creates a JavaScript assignment that merges properties into an existing object using Object.assign().
    /// The generated JavaScript format: Object.assign(objectName, assignProperties)
    /// </summary>
    /// <param name="objectName">The name of the object to be extended.</param>
    /// <param name="assignProperties">The JavaScript object literal containing properties to be assigned.</param>
    /// <returns>
    /// A JSCall expression representing the Object.assign() call, which can be integrated
    /// into a JavaScript expression.
    /// </returns>
    public static JSCall CreateObjectAssign(string objectName, JSObjectLiteral assignProperties)
    {
        var assignMethodCall = Js.ExprMemberAccess(
            Js.SingleAccess(Js.Ident("Object")),
            Js.Ident("assign"));

        var arguments = new List<JSExpr>
        {
            Js.SingleAccess(Js.Ident(objectName)),
            assignProperties,
        };
        // Arguments are joined with comma separators, giving Object.assign(objectName, { ... }).
        return Js.Call(assignMethodCall, Js.ArgList(Sequence.Create<JSExpr, JSComma>(arguments)));
    }

    /// <summary>
    /// Adds an EWI decoration for node known to reference an unusable object at runtime in Snowflake.
    /// </summary>
    public static void AddUnusableObjectEwi(
        SqlExpr node,
        ICompound nodeToDecorate,
        ISqlToSnowContext ctx,
        IEwiProcessor processor)
    {
        var type = OraTypeSolver.Instance.GetType(
            node,
            key => ctx.SymbolResolver.GetSymbol(key));
        var issueName = GetIssueNameValue(type, ctx.SymbolResolver);
        // An EWI is added only when the object is judged unusable and the issue is not
        // UnknownType, which is the value GetIssueNameValue keeps when no other issue matched.
        if (IsUnusableObject(node, ctx.SymbolResolver, ctx.ItemInstance, ctx.Parent))
        {
            if (issueName != IssueName.UnknownType)
            {
                // Only name nodes supply the schema-less name used as the EWI argument; other
                // expressions pass an empty string.
                var name = node is ISqlName sqlName
                    ? sqlName.GetName(NameFormat.NameWithNoSchema)
                    : string.Empty;
                processor.AddEwiDecoration(
                    nodeToDecorate,
                    node,
                    ctx,
                    issueName,
                    args: name);
            }
        }
    }

    public static JSExpr BuildBindingExpr(
        SqlExprName node,
        OraEmbeddedStatementContext ctx,
        IdentifierConverter proceduralIdentifierConverter)
    {
        JSExpr expr;
        // Package constants become a single-identifier access built from the converted atom; every
        // other name goes through the general JS name conversion.
        if (OraConstantsAndVariablesUtils.IsPackageConstant(
            node,
            ctx.SymbolResolver,
            ctx.CurrentPackageName,
            ctx.ProcedureOrFunctionName))
        {
            var idExpr = proceduralIdentifierConverter.TransformNameToAtom<JSIdent>(
                node,
                ctx,
                Js.Ident);
            expr = JSEmit.Instance.SingleAccess(idExpr);
        }
        else
        {
            expr = proceduralIdentifierConverter.TransformNameToJSExprName(
                node,
                ctx);
        }

        // The EWI check runs on every binding, with the produced JS expression as the decorated
        // node and the SQL name as the source node.
        AddUnusableObjectEwi(
            node,
            expr,
            ctx,
            ctx.EwiManager);
        return expr;
    }

    private static bool IsProcedureSupportedType(SqlSymbolType type, IAnsiSymbolResolver symbolResolver)
    {
        // A user-defined type is supported only when its resolved custom type symbol has a record
        // kind; an unresolved symbol or any other kind counts as unsupported.
        if (type is SqlUserDefinedSymbolType userDefinedSymbolType)
        {
            var customTypeSymbol = symbolResolver.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(userDefinedSymbolType.Name)) as ISqlCustomTypeSymbol;
            return customTypeSymbol?.Kind is OraRecordCustomTypeSymbol;
        }

        // A non-user-defined type is unsupported only when its name is in UnsupportedTypes, so
        // SDO_GEOMETRY and sdo_geometry both fail. A null type counts as supported here, which
        // lets GetIssueNameValue report it as unknown.
        return type is null || !UnsupportedTypes.Contains(type.Name);
    }

    private static IssueName GetIssueNameValue(SqlSymbolType type, IAnsiSymbolResolver symbolResolver)
    {
        // Checks run in order and the first match wins: unsupported type, then null type, then
        // built-in package custom type. A supported, known, non-package type keeps UnknownType.
        var issueName = IssueName.UnknownType;
        if (!IsProcedureSupportedType(type, symbolResolver))
        {
            issueName = IssueName.UnusableCallUnsupportedType;
        }
        else if (type is null)
        {
            issueName = IssueName.UnusableCallUnknownType;
        }
        else if (OraBuiltInPackageUtils.IsBuiltInPackageCustomType(type.Name, symbolResolver))
        {
            issueName = IssueName.BuiltInPackageFunctionalityNotFound;
        }

        return issueName;
    }

    private static bool IsUnusableObject(
        SqlExpr node,
        IAnsiSymbolResolver symbolResolver,
        IDecorable itemInstance,
        ICompound parent)
    {
        // A single name that the type solver reports as an SQL built-in variable is exempt.
        var isRecordType = node is SqlSingleNameExpr sqlSingleNameExpr &&
            OraTypeSolver.Instance.IsSQLBuiltInVariable(sqlSingleNameExpr);

        // For a member access such as r.field, only the first name is checked; if it is a record
        // or row-type expression, the access is exempt.
        var isUsedByAnotherOracleObject = node is SqlMemberAccessExpr member &&
            OraRecordsUtils.IsExprRecordOrRowType(SqlEmit.Instance.SingleNameExpr(member.Names.FirstOrDefault()), symbolResolver, out _);
        var isParentRecordConstructor = ParentIsRecordConstructor(parent, symbolResolver);
        var useInstructionEwiToIgnoreUnusableObject = isUsedByAnotherOracleObject || isParentRecordConstructor;
        var useDecoratorToIgnoreUnusableObject = Decorations.GetDecorationIgnoreUnusableObject(node, itemInstance);
        // A node is unusable only when none of the four exemptions applied: built-in variable,
        // record member access, record-constructor parent, or an ignore decoration on the node.
        return !isRecordType && !useInstructionEwiToIgnoreUnusableObject && !useDecoratorToIgnoreUnusableObject;
    }

    private static bool ParentIsRecordConstructor(ICompound parent, IAnsiSymbolResolver symbolResolver)
    {
        // The parent counts as a record constructor when it is a function call whose schema-less
        // name resolves to an Oracle record custom type symbol.
        return parent is SqlFunctionExpr function &&
            OraTypeSolver.Instance.IsType(
                FunctionArgumentUtils.GetFunctionName(function, NameFormat.NameWithNoSchema),
                key => symbolResolver.GetSymbol(key),
                out _,
                typeof(IOraRecordCustomTypeSymbol));
    }
}
