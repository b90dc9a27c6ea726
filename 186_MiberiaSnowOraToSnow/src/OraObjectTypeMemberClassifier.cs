using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The three buckets of an Oracle object type body: attributes,
    /// constructor specs and method specs.
    /// </summary>
    public sealed class OraObjectTypeMembers
    {
        public OraObjectTypeMembers(
            List<SqlColumnDefinition> attributes,
            List<OraConstructorSpec> constructors,
            List<OraSubProgramSpec> methods)
        {
            Attributes = attributes;
            Constructors = constructors;
            Methods = methods;
        }

        public List<SqlColumnDefinition> Attributes { get; }

        public List<OraConstructorSpec> Constructors { get; }

        public List<OraSubProgramSpec> Methods { get; }
    }

    /// <summary>
    /// Splits an object type body's items into attributes, constructor specs,
    /// and other routine specs. Returns false for bodies that are not
    /// modelled: no attributes, no routines, a MAP/ORDER function, an
    /// unknown element, an ODCI* name, a parameter without a name or type, or
    /// (for a type without constructors) a method whose name is not an
    /// accessor-style name.
    /// </summary>
    public static class OraObjectTypeMemberClassifier
    {
        /// <summary>
        /// The pattern is anchored at the start only. "get_x", "SET_Y" and "resetAll" all match;
        /// "do_reset" does not.
        /// </summary>
        private static readonly Regex PureMethodName = new Regex(
            "^(get_|set_|empty_|reset)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public static bool TryClassify(
            SqlCreateType node,
            out OraObjectTypeMembers members)
        {
            members = null;

            // Only an Oracle object definition whose body is an element list is classified; any
            // other body shape is not modelled.
            if (node.CreateTypeBody.Value is not OraCreateTypeBody
                    { TypeDefinition.Value: OraCreateTypeObjectDefinition definition }
                || definition.DefinitionBody is not SqlCreateTypeElementList elementList)
            {
                return false;
            }

            var attributes = new List<SqlColumnDefinition>();
            var constructors = new List<OraConstructorSpec>();
            var methods = new List<OraSubProgramSpec>();

            foreach (var element in elementList.Elements)
            {
                if (element.TypeElement.HasValue1
                    && element.TypeElement.Value1 is SqlColumnDefinition { ColumnType.HasValue: true } column)
                {
                    attributes.Add(column);
                    continue;
                }

                if (element.TypeElement.HasValue2
                    && element.TypeElement.Value2 is OraCreateTypeElementSpec memberSpec)
                {
                    foreach (var specItem in memberSpec.SpecItem)
                    {
                        // A MAP or ORDER function rejects the entire body, even if other items
                        // have already been collected.
                        if (specItem is OraMapOrderFunctionSpec)
                        {
                            return false;
                        }
                        else if (specItem is OraConstructorSpec constructorSpec)
                        {
                            constructors.Add(constructorSpec);
                        }
                        else if (specItem is OraSubProgramSpec methodSpec)
                        {
                            methods.Add(methodSpec);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    continue;
                }

                return false;
            }

            // Attributes are checked after the loop, so a body made only of routines is rejected
            // whatever its routines are.
            if (attributes.Count == 0)
            {
                return false;
            }

            bool hasConstructors = constructors.Count > 0;
            bool hasMethods = methods.Count > 0;
            if (!hasConstructors && !hasMethods)
            {
                return false;
            }

            if (hasConstructors)
            {
                // The ODCI check on the type name applies only when there are constructors; method
                // names get their own ODCI check below.
                if (StartsWithOdci(node.TypeName.GetName(NameFormat.OutputName)))
                {
                    return false;
                }

                foreach (var constructor in constructors)
                {
                    if (constructor.OutDefinition.HasValue
                        && !EveryParameterIsRenderable(constructor.OutDefinition.Value.ParameterList))
                    {
                        return false;
                    }
                }
            }

            // Without constructors, every method must carry an accessor-style name.
            bool methodsOnly = !hasConstructors;
            foreach (var method in methods)
            {
                string methodName = GetMethodName(method);
                // A spec without a routine heading yields an empty name and is rejected here.
                if (string.IsNullOrEmpty(methodName) || StartsWithOdci(methodName))
                {
                    return false;
                }

                if (methodsOnly && !PureMethodName.IsMatch(methodName))
                {
                    return false;
                }

                // Methods whose definition is not a routine heading never reach this point,
                // because their empty name was already rejected.
                if (method.Definition is OraPlRoutineHeading heading
                    && !EveryParameterIsRenderable(heading.ParametersList))
                {
                    return false;
                }
            }

            members = new OraObjectTypeMembers(attributes, constructors, methods);
            return true;
        }

        /// <summary>True for a missing parameter list or one whose parameters all have a name and a data type.</summary>
        private static bool EveryParameterIsRenderable(Zenletia.Common.AST.Option<SqlParameterList> parameterList)
        {
            if (!parameterList.HasValue)
            {
                return true;
            }

            foreach (var declaration in parameterList.Value.ParametersDeclarionList)
            {
                // The parameter type has to be an actual data type node, not just a non-null
                // value.
                if (string.IsNullOrEmpty(declaration.GetParameterName())
                    || declaration.GetParameterType() is not SqlDataType)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The output name of a routine heading, or an empty string when the
        /// spec has no routine heading.
        /// </summary>
        public static string GetMethodName(OraSubProgramSpec method)
        {
            return method.Definition is OraPlRoutineHeading functionSpec
                ? functionSpec.Name.GetName(NameFormat.OutputName)
                : string.Empty;
        }

        /// <summary>
        /// Whether the name starts with <c>ODCI</c>, ignoring case.
        /// </summary>
        private static bool StartsWithOdci(string name)
        {
            // Null and empty names are never ODCI names, so callers can pass an unnamed type.
            return !string.IsNullOrEmpty(name) && name.StartsWith("ODCI", StringComparison.OrdinalIgnoreCase);
        }
    }
}
