using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Describes the preprocessed @$IF package members the converter can inline or stub safely.
/// </summary>
public static class OraDollarIfPackageItemUtils
{
    /// <summary>
    /// Determines whether every possible branch item is a simple subprogram declaration
    /// without defaulted parameters.
    /// </summary>
    public static bool HoldsOnlySubprogramDeclarations(OraDollarIfPackageItem block)
    {
        // An empty conditional block, with no items in any branch, counts as holding only
        // subprogram declarations.
        return BranchItems(block)
            .All(item =>
            {
                // Items that are not declarations, or routines with parse errors, make the whole
                // block fail the check.
                OraPlRoutineElement? declaration = (item as SqlDeclarationItemWithSemiColon)?.Item as OraPlRoutineElement;
                return declaration is not null
                    && !declaration.IsError
                    && (declaration is OraPlFunctionDeclaration or OraPlProcedureDeclaration)
                    && !HasDefaultedParameter(declaration);
            });
    }

    /// <summary>
    /// Determines whether the routine declares a parameter with a default value.
    /// </summary>
    private static bool HasDefaultedParameter(OraPlRoutineElement declaration)
    {
        Option<SqlParameterList>? parameters = declaration.GetHeading()?.ParametersList;
        // A routine with no parameter list has no defaulted parameter.
        if (parameters is not { HasValue: true } parameterList)
        {
            return false;
        }

        // Only parameters of the Oracle parameter declaration type are inspected; other entries in
        // the list are ignored.
        return parameterList.Value.ParametersDeclarionList.OfType<OraPlParameterDeclaration>()
                .Any(parameter => parameter.IsDefaultValue());
    }

    /// <summary>
    /// Gets the declaration items from the conditional body and its optional alternatives.
    /// </summary>
    private static IEnumerable<ISqlDeclarationItem> BranchItems(OraDollarIfPackageItem block)
    {
        // Items from the main body, then every ELSIF branch in order, then the ELSE branch when
        // present.
        IEnumerable<ISqlDeclarationItem> items = block.Items;
        items = items.Concat(block.ElsIf.SelectMany(branch => branch.Items));

        if (block.Else.HasValue)
        {
            items = items.Concat(block.Else.Value.Items);
        }

        return items;
    }
}
