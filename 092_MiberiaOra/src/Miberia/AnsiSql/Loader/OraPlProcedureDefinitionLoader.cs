/*
 * Loads each procedure definition as a scope named after the procedure, placed under the current
 * top-level schema and name. The procedure symbol records the parameter names and the kind of the
 * nearest enclosing DDL code unit. It also records whether the body raises no-data-found only from
 * its own statements.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlProcedureDefinitionLoader : BaseScopeLoader<OraPlProcedureDefinition, OraSymbolLoaderContext>
    {

        public override int Priority => 1;

        protected override IEnumerable<ScopeData> CreateScopeData(OraPlProcedureDefinition node, OraSymbolLoaderContext ctx)
        {
            //name
            string procedureName = node.Heading.Name.GetName(NameFormat.SimpleQualified);
            yield return new OraScopeData(procedureName, ctx.CurrentTopLevelSchema, ctx.CurrentTopLevelName);
        }

        protected override IScopeSymbol CreateScope(OraPlProcedureDefinition node, OraSymbolLoaderContext ctx, ref ScopeData data)
        {
            var scopes = ctx.GetParents();
            // Takes the first parent that is both a code unit and DDL. If there is none, or it is
            // not a referencing element, the kind falls back to UnknownObject.
            ElementKind sqlCodeKind = (scopes.FirstOrDefault(ctx, (_, parent) => (parent is ISqlCodeUnit unit) && (unit is ISqlDdl)) as ISqlReferencingElement)?.GetElementKind()
                ?? ElementKind.UnknownObject;
            // Inside an embedded object definition, the top-level name is passed as empty and
            // logging is turned off.
            bool isParentNamed = ctx.GetParents().Any(ctx, (_, parent) => parent is ISqlEmbeddedObjectDefinition);
            bool mustLog = !isParentNamed;
            OraPlRoutineHeading heading = node.Heading;
            ImmutableList<string>  parameterList = GetParametersNameList(heading.ParametersList);
            return new PlProcedureSymbol(data.Key, data.Name, ctx.CurrentTopLevelSchema, parameterList, false, null, isParentNamed ? string.Empty : ctx.CurrentTopLevelName, mustLog, sqlCodeKind, raisesNoDataFoundOnlyFromOwnStatements: OraNoDataFoundSourceAnalysis.RaisesOnlyFromOwnStatements(node.Body, null, parameterList));
        }

        private ImmutableList<string> GetParametersNameList(Option<SqlParameterList> parameterList)
        {
	        var paramNames = new List<string>();
	        // With no parameter list, the result is an empty list.
	        if (!parameterList.HasValue )
	        {
		        return ImmutableList.ToImmutableList(paramNames);
	        }
	        int counter = 0;
	        foreach(var name in parameterList.Value.ParametersDeclarionList.Select(parameter =>
	        {
		        var parameterName = parameter.Name;
		        // Unnamed parameters get "$" plus their zero-based position, so (a, unnamed, b)
		        // gives a, $1, b. This works because Select runs lazily: counter has already been
		        // incremented for each earlier element when the lambda reads it.
		        return parameterName.Value?.GetName(NameFormat.SimpleQualified) ?? $"${counter}";
	        }) )
	        {
		        paramNames.Add(name);
		        counter++;
	        }
	        return ImmutableList.ToImmutableList(paramNames);
        }

    }
}
