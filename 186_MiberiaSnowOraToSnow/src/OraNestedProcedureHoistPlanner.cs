using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    // Plans hoisting a nested procedure out of a chain of enclosing
    // procedures. It checks the enclosing chain, the parameter modes and the
    // uniqueness of the declarations. It then records, for each intermediate
    // procedure, the initialized locals that move along with the target.
    [Export(typeof(IOraNestedProcedureHoistPlanner))]
    public class OraNestedProcedureHoistPlanner : IOraNestedProcedureHoistPlanner
    {
        /// <summary>
        /// Returns false, leaving the context undecorated, when the node is not an Oracle procedure
        /// definition or when any check below fails.
        /// </summary>
        public bool TryPlanHoist(ISqlNestedProcedureDefinition node, OraPreprocessContext ctx)
        {
            if (node is not OraPlProcedureDefinition target)
            {
                return false;
            }

            var enclosingRoutines = EnclosingRoutines(ctx);
            // With fewer than two routines the target is nested directly in its top-level routine,
            // so there is no intermediate procedure to plan for.
            if (enclosingRoutines.Count < 2)
            {
                return false;
            }

            // The last entry is the top-level created routine, whose whole tree is the scope for
            // counting declarations.
            ICompound enclosing = enclosingRoutines[^1];
            var intermediates = enclosingRoutines
                .Take(enclosingRoutines.Count - 1)
                .OfType<OraPlProcedureDefinition>()
                .ToList();
            // Any entry dropped by OfType is not a procedure definition, so a nested function sits
            // in the chain.
            if (intermediates.Count != enclosingRoutines.Count - 1)
            {
                return false; // a function between: not this recipe
            }

            // An OUT or IN OUT parameter on the target or on any intermediate refuses the plan.
            if (!TakesOnlyInputParameters(target)
                || !intermediates.All(TakesOnlyInputParameters))
            {
                return false;
            }

            // The target's name must be declared exactly once across the whole top-level routine,
            // nested procedure names included.
            if (!OraDeclarationCountHelper.TryCount(
                    enclosing.DescendentCompounds(false).Prepend(enclosing),
                    GetAdditionalDeclarationNames,
                    out Dictionary<string, int> declarationCounts)
                || !IsDeclaredOnce(declarationCounts, target.GetName()))
            {
                return false;
            }

            // The targeted references: every name the target's body uses and
            // every name it assigns.
            var referencedNames = NamesReferencedIn(target);
            // Assigned names are kept apart so that a local the target writes to is never moved.
            var assignedNames = NamesAssignedIn(target);

            // All-or-nothing: plan every intermediate before recording anything.
            var movableLocals = new List<(ICompound Body, List<string> Locals)>();
            foreach (OraPlProcedureDefinition intermediate in intermediates)
            {
                if (!TryPlanLocalsOf(intermediate, referencedNames, assignedNames, declarationCounts,
                        out ICompound body, out List<string> locals))
                {
                    return false;
                }

                if (locals.Count > 0)
                {
                    movableLocals.Add((body, locals));
                }
            }

            // Recording happens only after every intermediate planned, so a refusal leaves no
            // partial decorations behind.
            foreach ((ICompound body, List<string> locals) in movableLocals)
            {
                RecordHoistedLocals(body, locals, ctx);
            }

            return true;
        }

        // The enclosing routine definitions, from the innermost to the
        // top-level created routine. The list is empty as soon as a PL/SQL
        // block encloses the node.
        private static List<ICompound> EnclosingRoutines(OraPreprocessContext ctx)
        {
            // Parents are walked from the innermost outward; a parent of any other kind is
            // skipped.
            var routines = new List<ICompound>();
            foreach (Compound parent in ctx.GetParents())
            {
                switch (parent)
                {
                    case OraPlSqlBlock:
                        // An anonymous block anywhere in the chain empties the list, which makes
                        // the caller refuse the plan.
                        return new List<ICompound>();
                    case ISqlNestedProcedureDefinition:
                    case OraPlFunctionDefinition:
                        routines.Add(parent);
                        break;
                    case SqlCreateProcedure:
                    case SqlCreateFunction:
                        routines.Add(parent);
                        // Stops at the first created routine so that routines outside it are never
                        // collected.
                        return routines;
                }
            }

            // Reached only when no created routine encloses the node; the partial chain is
            // returned as it is.
            return routines;
        }

        // True when no parameter is declared OUT or IN OUT.
        private static bool TakesOnlyInputParameters(OraPlProcedureDefinition definition)
        {
            IEnumerable<SqlParameterDeclaration> parameters =
                definition.Heading?.ParametersList.Value?.ParametersDeclarionList;
            // A missing heading or parameter list counts as having only input parameters.
            return parameters == null || parameters.All(parameter =>
                parameter.GetParameterMode() is not (ParameterModeKind.Out or ParameterModeKind.InOut));
        }

        // A local of the intermediate that the target references moves along
        // with the target only under these conditions:
        //   - it is declared alone and only once, with an initializer;
        //   - the target never assigns it;
        //   - the intermediate does not call itself.
        // The plan is refused when the target references a parameter of the
        // intermediate, or when a referenced local fails these checks.
        private static bool TryPlanLocalsOf(
            OraPlProcedureDefinition intermediate,
            HashSet<string> referencedNames,
            HashSet<string> assignedNames,
            Dictionary<string, int> declarationCounts,
            out ICompound body,
            out List<string> locals)
        {
            body = intermediate;
            locals = new List<string>();

            // Parameters cannot move with the target, so a reference to one of them refuses the
            // whole plan.
            if (intermediate.Heading?.ParametersList.Value?.ParametersDeclarionList?.Any(parameter =>
                    referencedNames.Contains(OraDeclarationCountHelper.SimpleName(parameter.GetParameterName()))) == true)
            {
                return false;
            }

            OraPlProcedureDeclareSectionBody ownBody = DeclareOwningBody(intermediate);
            // An intermediate without a declare section refuses the plan.
            if (ownBody == null)
            {
                return false;
            }

            // Locals are recorded against the declare section rather than against the definition
            // itself.
            body = ownBody;
            foreach (SqlLocalVariableDeclare declaration in LocalDeclarationsOf(ownBody))
            {
                // Only the declared names that the target references are kept; other declarations
                // are skipped.
                List<string> declaredNames = declaration.VariablesNames.Names
                    .Select(name => name.GetName(NameFormat.FriendlyName))
                    .Where(referencedNames.Contains)
                    .ToList();
                if (declaredNames.Count == 0)
                {
                    continue;
                }

                // A mixed declaration or one with no initializer refuses the plan.
                if (declaredNames.Count != declaration.VariablesNames.Names.Count
                    || declaredNames.Count != 1
                    || !declaration.AssignExpression.HasValue
                    || declaredNames.Any(assignedNames.Contains)
                    || !declaredNames.All(name => IsDeclaredOnce(declarationCounts, name))
                    || CallsItself(intermediate))
                {
                    return false;
                }

                locals.AddRange(declaredNames);
            }

            return true;
        }

        // True when the intermediate's own body calls a procedure of its own name.
        private static bool CallsItself(OraPlProcedureDefinition intermediate)
        {
            // A definition without a name counts as not calling itself.
            string ownName = intermediate.GetName()?.GetName(NameFormat.FriendlyName) ?? string.Empty;
            if (string.IsNullOrEmpty(ownName) || DeclareOwningBody(intermediate) is not { } body)
            {
                return false;
            }

            // Matching is by name without case; an overloaded sibling of the same name also counts
            // as a call to itself.
            return body.Descendants(false).OfType<OraPlProcedureCall>()
                .Any(call => string.Equals(
                    call.Name.GetName(NameFormat.FriendlyName),
                    ownName,
                    StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds each nested procedure's own name to the declaration counts, so a local that shares
        /// a procedure's name is not counted once.
        /// </summary>
        private static IEnumerable<string> GetAdditionalDeclarationNames(ICompound declaration)
            => declaration is not ISqlNestedProcedureDefinition definition
                ? Array.Empty<string>()
                : new[] { definition.GetName()?.GetName(NameFormat.FriendlyName) };

        private static bool IsDeclaredOnce(Dictionary<string, int> counts, ISqlName name)
            => IsDeclaredOnce(counts, name?.GetName(NameFormat.FriendlyName) ?? string.Empty);

        /// <summary>
        /// An empty or unknown name never counts as declared once.
        /// </summary>
        private static bool IsDeclaredOnce(Dictionary<string, int> counts, string name)
            => !string.IsNullOrEmpty(name)
               && counts.TryGetValue(name, out int declarations)
               && declarations == 1;

        // Every name the definition's body touches.
        private static HashSet<string> NamesReferencedIn(OraPlProcedureDefinition definition)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Every name node counts, qualified parts included, so this set may hold more than the
            // variables actually used.
            foreach (ISqlName name in definition.Descendants(false).OfType<ISqlName>())
            {
                names.Add(name.GetName(NameFormat.FriendlyName));
            }

            return names;
        }

        private static HashSet<string> NamesAssignedIn(OraPlProcedureDefinition definition)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (ISqlVariableAssignment assignment in
                     definition.Descendants(false).OfType<ISqlVariableAssignment>())
            {
                foreach (ISqlName name in assignment.GetAssignedVariableNames())
                {
                    // A null assigned name is stored as an empty string.
                    names.Add(name?.GetName(NameFormat.FriendlyName) ?? string.Empty);
                }
            }

            return names;
        }

        // The list kept for each body accumulates across hoists; a local that
        // is already recorded is not added twice.
        private static void RecordHoistedLocals(
            ICompound body, List<string> locals, OraPreprocessContext ctx)
        {
            // The stored list is changed in place, so later hoists from the same body add to it.
            List<string> recorded = OraDecorations.GetHoistedNestedProcedureLocals(body, ctx.ItemInstance);
            if (recorded == null)
            {
                OraDecorations.SetHoistedNestedProcedureLocals(body, ctx.ItemInstance, locals);
                return;
            }

            // Duplicates are checked without case, to match the case-insensitive name sets.
            foreach (string local in locals.Where(local => !recorded.Contains(local, StringComparer.OrdinalIgnoreCase)))
            {
                recorded.Add(local);
            }
        }

        // The declare section a definition's locals live in, or null for a
        // routine whose body carries none.
        private static OraPlProcedureDeclareSectionBody DeclareOwningBody(OraPlProcedureDefinition definition)
        {
            // The declare section is either wrapped in a routine body or is the routine body
            // itself.
            return definition.RoutineBody.HasValue
                ? definition.RoutineBody.Value switch
                {
                    OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody block } => block,
                    OraPlProcedureDeclareSectionBody block => block,
                    _ => null,
                }
                : null;
        }

        private static IEnumerable<SqlLocalVariableDeclare> LocalDeclarationsOf(OraPlProcedureDeclareSectionBody body)
        {
            // Any other form of declare section gives an empty sequence.
            return (body.DeclareSection.HasValue
                       && body.DeclareSection.Value is SqlDeclareStatement { Value.HasValue: true } declareStatement
                       && declareStatement.Value.Value is SqlDeclarationItemList list)
                ? list.List.Select(item => item.Item).OfType<SqlLocalVariableDeclare>()
                : Array.Empty<SqlLocalVariableDeclare>();
        }
    }
}
