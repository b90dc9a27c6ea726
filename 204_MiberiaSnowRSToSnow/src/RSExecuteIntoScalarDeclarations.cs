namespace Miberia.Snow.RSToSnow;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;

/// <summary>
/// Simple-name scalar inventory of one routine — its parameters and local variable declarations
/// whose declared data type is provably scalar.
/// </summary>
/// <remarks>
/// A name is discarded as soon as it is declared more than once, or once with a type that is not
/// provably scalar — the simple-name key cannot tell such declarations apart.
/// </remarks>
public static class RSExecuteIntoScalarDeclarations
{
    private const string ScalarTypeAttributeSpelling = "TYPE";

    public static HashSet<string> Collect(ICompound routine)
    {
        var scalars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var occupied = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // A parameter that is not scalar, or that is repeated, is marked occupied and is later
        // removed from the scalar set.
        if (routine is ISqlNodeWithSignatureDefinition withParameters)
        {
            foreach (var parameter in withParameters.StatementParameters ?? Array.Empty<ITypedParameter>())
            {
                var name = NameManipulationUtils.RemoveDoubleQuotes(parameter.GetParameterName());
                if (!IsProvablyScalarType(parameter.GetParameterType()) || !scalars.Add(name))
                {
                    occupied.Add(name);
                }
            }
        }

        foreach (var declaration in routine.DescendentCompounds(false).OfType<SqlLocalVariableDeclare>())
        {
            foreach (var name in declaration.VariablesNames.Names)
            {
                var simpleName = SimpleNameOf(name);
                // scalars.Add returns false for a name already recorded, which marks a
                // redeclaration as occupied even when its type is scalar.
                if (declaration.DataType.HasValue
                    && IsProvablyScalarType(declaration.DataType.Value)
                    && scalars.Add(simpleName))
                {
                    continue;
                }

                occupied.Add(simpleName);
            }
        }

        // Applied last, so a name whose first declaration was scalar is still dropped if any later
        // declaration conflicts with it.
        scalars.ExceptWith(occupied);
        return scalars;
    }

    /// <summary>
    /// The simple identifier of a possibly qualified name, without double quotes.
    /// </summary>
    public static string SimpleNameOf(ISqlName name)
        => NameManipulationUtils.RemoveDoubleQuotes(name.GetName(NameFormat.Simple));

    /// <summary>
    /// True when the binder resolves the target to a type that is not an array.
    /// </summary>
    public static bool IsProvablyScalarExecuteIntoTarget(ISqlName targetName, RSToSnowContext context)
    {
        if (PgTypeSolver.Instance.GetTypeByName(
            targetName,
            key => context.SymbolResolver.GetSymbol(key, default, default)) is not { } resolvedType)
        {
            // A target that does not resolve is not proven scalar.
            return false;
        }

        return resolvedType.Value != SqlType.Array;
    }

    /// <summary>
    /// A plain data type that is provably scalar, or a <c>%TYPE</c> reference, counts as scalar.
    /// </summary>
    private static bool IsProvablyScalarType(SqlTypeAttribute dataType) => dataType switch
    {
        SqlDataTypeAttribute { DataType: { } type } => IsProvablyScalarType(type),
        PgPercRowTypeOrTypeAttribute { Type.Text: var type }
            when string.Equals(type, ScalarTypeAttributeSpelling, StringComparison.OrdinalIgnoreCase) => true,
        _ => false,
    };

    /// <remarks>
    /// Pseudo types, array types and user-defined types are not treated as scalar.
    /// </remarks>
    private static bool IsProvablyScalarType(ISqlDataType dataType)
        => dataType is SqlDataType type
            and not PgPseudoTypes
            and not ISqlArrayType
            and not SqlUserDefinedType;
}
