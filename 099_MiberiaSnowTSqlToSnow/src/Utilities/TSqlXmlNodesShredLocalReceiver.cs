/*
 * Decides whether an xml local variable feeding a nodes shred is only a copy of a character-string
 * parameter of a table-valued function. TryGetInitializingParameter first checks the body's shape:
 * one single-item DECLARE, then one INSERT, then optional bare RETURNs. It then rejects the
 * variable if it is used outside its declaration and the shred. Finally, GetInitializer and
 * FindParameter trace the declared initializer back to a parameter, and IsCharacterString checks
 * that parameter's type. The helpers only read the syntax tree; nothing is changed.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Local-receiver checks for XML nodes shreds.
    /// </summary>
    public static class TSqlXmlNodesShredLocalReceiver
    {
        /// <summary>
        /// Returns whether the function declares a return column list.
        /// </summary>
        public static bool IsCollapsedFunction(SqlCreateFunction function)
        {
            return Utils.TSqlDeclaredTableValuedBodyContract.DeclaresReturnColumnList(function);
        }

        /// <summary>
        /// Returns whether a receiver variable is only initialized from a
        /// character-string parameter that reaches the supplied nodes shred.
        /// </summary>
        public static bool TryGetInitializingParameter(
            SqlCreateFunction function,
            TSqlAtName variable,
            ICompound shredNode,
            ArrayList<Compound>.Array parents,
            out string parameterName)
        {
            // Cleared up front so every false return leaves an empty name rather than an
            // unassigned out value.
            parameterName = string.Empty;
            if (!(function.Body is { HasValue: true } body
                  && body.Value is TSqlRoutineBody routineBody
                  && TSqlRoutineBodyHelper.GetStatementsFromSf(routineBody) is { } statements))
            {
                // A missing body or a body whose statements cannot be read gives no receiver to
                // prove.
                return false;
            }

            TSqlLocalVariableDeclare declaration = null;
            SqlInsertStatement insert = null;
            foreach (var originalStatement in statements)
            {
                var statement = SqlStatementUtils.GetStatement(originalStatement);
                // The guards enforce order: a DECLARE is accepted only before anything else, one
                // INSERT only after it, and a value-less RETURN only after the INSERT. For
                // example, DECLARE @x xml = @p; INSERT ...; RETURN passes, while a second DECLARE
                // or any other statement ends in false.
                switch (statement)
                {
                    case SqlDeclareStatement { Value: { HasValue: true, Value: { } declarations } } when declaration == null && insert == null:
                        var declaredVariable = TryGetSingleDeclaration(declarations);
                        if (declaredVariable == null)
                        {
                            // A DECLARE listing several items, or an item that is not a local
                            // variable declaration, rejects the whole function.
                            return false;
                        }
                        declaration = declaredVariable;
                        break;
                    case SqlInsertStatement currentInsert when declaration != null && insert == null:
                        insert = currentInsert;
                        break;
                    case SqlReturnStatement { ReturnValue: { HasValue: false } } when insert != null:
                        break;
                    default:
                        return false;
                }
            }

            // The INSERT must be one of the shred's supplied ancestors, matched by reference
            // rather than by equality. The variable must also have no use outside its declaration
            // and the shred.
            if (declaration == null
                || insert == null
                || !parents.Any(insert, (owner, parent) => ReferenceEquals(owner, parent))
                || HasOtherReference(function, declaration, shredNode, variable.Name.Text))
            {
                return false;
            }

            var initializerName = GetInitializer(declaration, variable);
            // Succeeds only when the initializer names a declared parameter with a data type and
            // that type is a character string.
            if (initializerName != null
                && FindParameter(function, initializerName) is { DataType: { } parameterType }
                && IsCharacterString(parameterType))
            {
                parameterName = initializerName;
                return true;
            }

            return false;
        }

        private static bool HasOtherReference(
            SqlCreateFunction function,
            TSqlLocalVariableDeclare declaration,
            ICompound shredNode,
            string variableName)
        {
            // Compounds inside the declaration and the shred, plus those two nodes themselves, are
            // excluded. This way the declaring name and the shredded reference do not count as
            // other uses.
            var ignoredCompounds = new System.Collections.Generic.HashSet<object>(
                declaration.DescendentCompounds(false));
            ignoredCompounds.UnionWith(shredNode.DescendentCompounds(false));
            ignoredCompounds.Add(declaration);
            ignoredCompounds.Add(shredNode);

            foreach (var compound in function.DescendentCompounds(false))
            {
                if (ignoredCompounds.Contains(compound))
                {
                    continue;
                }

                // Only @-name expressions and @-name references carry a variable name. Every other
                // compound yields null and cannot match.
                var compoundName = compound switch
                {
                    TSqlAtNameExpr atNameExpression => atNameExpression.Name.Text,
                    TSqlAtName atNameReference => atNameReference.Name.Text,
                    _ => null
                };
                if (TSqlXmlModifyDeleteIdiom.IsSameVariable(compoundName, variableName))
                {
                    return true;
                }
            }

            return false;
        }

        private static TSqlLocalVariableDeclare TryGetSingleDeclaration(SqlDeclareStatementBody body)
        {
            var declarationItems = body.GetDeclarationItems().ToList();
            // An empty declaration list and one with two or more items both give null.
            return declarationItems.Count == 1 ? declarationItems[0] as TSqlLocalVariableDeclare : null;
        }

        private static string GetInitializer(
            TSqlLocalVariableDeclare declaration,
            TSqlAtName variable)
        {
            // The receiver must be the {@code xml} variable itself, initialized
            // from another variable.
            if (declaration.VariablesNames.Names.Count != 1
                || !TSqlXmlModifyDeleteIdiom.IsSameVariable(
                    declaration.VariablesNames.Names.First.GetName(NameFormat.Basic),
                    variable.Name.Text)
                || !(declaration.DataType is { HasValue: true } dataType
                     && dataType.Value is SqlDataTypeAttribute { DataType: { Value: SqlType.Xml } }))
            {
                // Rejects a declaration that names several variables, names a different variable,
                // or declares a type other than xml.
                return null;
            }

            // The initializer must resolve to a variable name other than the receiver's, so
            // DECLARE @x xml = @x yields null.
            if (declaration.AssignExpression is { HasValue: true } assignment
                && assignment.Value is { } assignExpression
                && assignExpression.Value is SqlExpr initializer
                && TSqlXmlModifyDeleteIdiom.GetVariableName(initializer) is { } initializerName
                && !TSqlXmlModifyDeleteIdiom.IsSameVariable(initializerName, variable.Name.Text))
            {
                return initializerName;
            }

            return null;
        }

        private static TSqlProcedureParameter FindParameter(SqlCreateFunction function, string name)
        {
            // Without a parameter list the result is null. Otherwise the first parameter whose
            // name matches under IsSameVariable is taken.
            return function.ParameterList is { HasValue: true } parameters
                ? parameters.Value.ParametersDeclarionList.OfType<TSqlProcedureParameter>()
                    .FirstOrDefault(parameter => TSqlXmlModifyDeleteIdiom.IsSameVariable(parameter.GetParameterName(), name))
                : null;
        }

        private static bool IsCharacterString(SqlDataType type)
        {
            // Only fixed and variable-length char and nchar types pass; every other type returns
            // false.
            return type.Value is SqlType.Char
                or SqlType.NChar
                or SqlType.NVarchar
                or SqlType.Varchar;
        }
    }
}
