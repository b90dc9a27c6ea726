using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Plans moving the functions nested in a created function out to the top level
    /// (OraCreateFunctionPreProcess asks; OraCreateFunctionReplacer and OraLiftedNestedFunctionStatementsReplacer
    /// emit them before their owner). A nested function is lifted only when it takes input parameters only and
    /// reads no parameter or local of its owner, so it captures nothing; a nested procedure, or a routine nested
    /// in a nested one, refuses the plan. All-or-nothing: nothing is recorded when any nested routine refuses.
    /// </summary>
    [Export(typeof(IOraNestedFunctionLiftPlanner))]
    public class OraNestedFunctionLiftPlanner : IOraNestedFunctionLiftPlanner
    {
        public bool TryPlanLift(SqlCreateFunction node, OraPreprocessContext ctx)
        {
            var nested = node.Descendants(false).OfType<ISqlNestedProcedureDefinition>().Cast<ICompound>()
                .Concat(node.Descendants(false).OfType<OraPlFunctionDefinition>()).ToList();
            var functions = nested.OfType<OraPlFunctionDefinition>().ToList();
            if (functions.Count == 0 || functions.Count != nested.Count
                || functions.Any(function => function.Descendants(false).OfType<OraPlFunctionDefinition>().Any()))
            {
                return false;
            }

            // The owner's parameters and its own locals (those declared outside the nested functions).
            var ownerNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (SqlParameterDeclaration parameter in node.ParameterList.Value?.ParametersDeclarionList ?? Enumerable.Empty<SqlParameterDeclaration>())
            {
                ownerNames.Add(OraDeclarationCountHelper.SimpleName(parameter.GetParameterName()));
            }
            var nestedLocals = functions.SelectMany(function => function.Descendants(false)).ToHashSet();
            foreach (SqlLocalVariableDeclare declaration in node.Descendants(false).OfType<SqlLocalVariableDeclare>()
                         .Where(declaration => !nestedLocals.Contains(declaration)))
            {
                foreach (SqlName name in declaration.VariablesNames.Names)
                {
                    ownerNames.Add(name.GetName(NameFormat.FriendlyName));
                }
            }

            foreach (OraPlFunctionDefinition function in functions)
            {
                IEnumerable<SqlParameterDeclaration> parameters = function.Heading?.ParametersList.Value?.ParametersDeclarionList;
                if (parameters?.Any(parameter => parameter.GetParameterMode() is ParameterModeKind.Out or ParameterModeKind.InOut) == true
                    || function.Descendants(false).OfType<ISqlName>().Any(name => ownerNames.Contains(name.GetName(NameFormat.FriendlyName))))
                {
                    return false;
                }
            }

            foreach (OraPlFunctionDefinition function in functions)
            {
                function.SetIsLiftedNestedFunction(ctx.ItemInstance);
                function.SetLiftedNestedFunctionCapturedLocals(ctx.ItemInstance, new List<string>());
            }

            node.SetIsNestedFunctionLiftOwner(ctx.ItemInstance);
            node.SetLiftedNestedFunctionDroppedLocals(ctx.ItemInstance, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            return true;
        }
    }
}
