using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Resolves the attribute types an Oracle nested-table / object source
    /// column carries into OUTPUT Snowflake `OBJECT` parameter declarations.
    /// Resolution, per attribute type:
    /// - ANYDATA / XMLTYPE references are rendered by
    ///   <see cref="OraNestedBuiltInTypeRenderer"/>;
    /// - a reference to another declared object type is inlined from the
    ///   evolution registry;
    /// - a nested collection is emitted as an array;
    /// - anything unmappable is left as-is and surfaced in
    ///   <see cref="Resolve"/>'s <c>unresolvableName</c>.
    /// The visited set guards against self- and mutually-recursive types.
    /// </summary>
    [Export]
    public class OraNestedAttributeResolver
    {
        private readonly ISqlDataTypeMapper dataTypeMapper;
        private readonly OraTypeEvolutionRegistry typeEvolutionRegistry;

        [ImportingConstructor]
        public OraNestedAttributeResolver(
            [Import("Ora->Snow")] ISqlDataTypeMapper dataTypeMapper,
            OraTypeEvolutionRegistry typeEvolutionRegistry)
        {
            this.dataTypeMapper = dataTypeMapper;
            this.typeEvolutionRegistry = typeEvolutionRegistry;
        }

        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Builds the cycle-detection set for one resolution, already holding the
        /// emitter's own type name, so a self-referential body does not resolve
        /// its own name back into a fresh inline copy. The empty-name guard stays
        /// in the resolver itself.
        /// </summary>
        public static System.Collections.Generic.HashSet<string> NewVisitedSet(string ownTypeName)
        {
            // Names compare case-insensitively, so a reference spelled in a different case from
            // the emitter's own type still counts as already visited.
            var visited = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(ownTypeName))
            {
                // A null or empty own name adds nothing; Resolve itself treats an empty reference
                // name as unresolvable, so no entry is needed for that case.
                visited.Add(ownTypeName);
            }
            return visited;
        }

        /// <summary>
        /// Resolves one attribute (or nested/element) type. See the class doc
        /// for the resolution order.
        /// </summary>
        /// <param name="userDefinedType">The attribute's user-defined type reference.</param>
        /// <param name="ctx">The emitting Snowflake context.</param>
        /// <param name="ewiProcessor">EWI sink.</param>
        /// <param name="visited">Cycle guard of type names already being resolved.</param>
        /// <param name="unresolvableName">
        /// Out: the first name that could not be resolved (null when fully resolved).
        /// </param>
        /// <param name="inlinedTypeWithMembers">
        /// Out: the first inlined declared type that has members
        /// (null when no inlined type had members).
        /// </param>
        public SqlDataType Resolve(
            SqlUserDefinedType userDefinedType,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor,
            System.Collections.Generic.HashSet<string> visited,
            out string unresolvableName,
            out string inlinedTypeWithMembers)
        {
            unresolvableName = null;
            inlinedTypeWithMembers = null;

            // Built-in renderings come first, so an ANYDATA or XMLTYPE attribute becomes VARIANT
            // before the visited set or the registry is consulted.
            SqlDataType rendered = OraNestedBuiltInTypeRenderer.TryRender(userDefinedType, ctx);
            if (rendered != null) return rendered;

            string typeName = userDefinedType.TypeName.GetName(NameFormat.OutputName);
            // A name already in the visited set is a cycle: A referencing B referencing A stops at
            // the second A and reports it instead of recursing forever.
            if (string.IsNullOrEmpty(typeName) || visited.Contains(typeName))
            {
                // Unknown to the resolver / self- or mutually-recursive: leave as-is.
                unresolvableName = string.IsNullOrEmpty(typeName) ? userDefinedType.ToString() : typeName;
                return userDefinedType;
            }

            // This runs before the kind lookup, so a registry entry under a name that differs from
            // the reference only by quoting or case is never inlined.
            if (!this.ReferenceMatchesDeclaration(typeName))
            {
                // The reference names a different declaration than the registry
                // entry: leave the original attribute type visible.
                unresolvableName = typeName;
                return userDefinedType;
            }

            OraDeclaredTypeKind kind = this.typeEvolutionRegistry.TryGetDeclaredKind(typeName);
            switch (kind)
            {
                case OraDeclaredTypeKind.Object:
                {
                    var declaredAttributes = this.typeEvolutionRegistry.TryGet(typeName);
                    // An object type with no declared attributes would become an empty OBJECT, so
                    // it is reported as unresolvable.
                    if (declaredAttributes == null || declaredAttributes.Count == 0)
                    {
                        unresolvableName = typeName;
                        return userDefinedType;
                    }

                    // The name is added only while its own attributes are resolved and removed
                    // afterwards. Two sibling attributes of the same type both inline it; only a
                    // real cycle is blocked.
                    visited.Add(typeName);
                    var inlined = BuildInlineObject(
                        declaredAttributes,
                        ctx,
                        ewiProcessor,
                        visited,
                        out string nestedUnresolved,
                        out string nestedInlined);
                    visited.Remove(typeName);

                    // Any nested failure makes the whole reference fall back to its original type,
                    // so no partly inlined OBJECT is ever returned.
                    if (nestedUnresolved != null)
                    {
                        unresolvableName = nestedUnresolved;
                        return userDefinedType;
                    }
                    // An inlined type declaring members (or a MAP/ORDER member) is reported itself.
                    if (this.typeEvolutionRegistry.HasMembers(typeName)
                        || this.typeEvolutionRegistry.HasMapOrOrderMember(typeName))
                    {
                        inlinedTypeWithMembers = typeName;
                    }
                    else
                    {
                        inlinedTypeWithMembers = nestedInlined;
                    }
                    return inlined;
                }

                case OraDeclaredTypeKind.Collection:
                {
                    var element = this.typeEvolutionRegistry.TryGetCollectionElement(typeName);
                    if (element == null)
                    {
                        unresolvableName = typeName;
                        return userDefinedType;
                    }

                    visited.Add(typeName);
                    // The element's inlined-with-members name passes straight out, because a
                    // collection has no members of its own to report.
                    var resolvedElement = ResolveElement(element, ctx, ewiProcessor, visited,
                        out string nestedUnresolved, out inlinedTypeWithMembers);
                    visited.Remove(typeName);

                    if (nestedUnresolved != null)
                    {
                        unresolvableName = nestedUnresolved;
                        return userDefinedType;
                    }
                    // The element is resolved with the collection name held in visited, so a
                    // collection whose element refers back to it stops there.
                    return Sf.ArrayType(true, resolvedElement, true);
                }

                // A kind that is neither object nor collection is not inlined, and its name is
                // reported.
                default:
                    unresolvableName = typeName;
                    return userDefinedType;
            }
        }

        /// <summary>
        /// Resolves an attribute list into OUTPUT parameter declarations.
        /// </summary>
        /// <param name="sourceAttributes">The source CREATE TYPE's attributes.</param>
        /// <param name="transformedAttributes">
        /// The transformed attributes (may be null). They are used only when their
        /// count matches the source attributes.
        /// </param>
        /// <param name="ctx">The emitting context.</param>
        /// <param name="ewiProcessor">EWI sink.</param>
        /// <param name="visited">Cycle guard; see <see cref="NewVisitedSet"/>.</param>
        /// <param name="unresolvableName">Out: first unresolved name, else null.</param>
        /// <param name="inlinedTypeWithMembers">Out: first inlined declared type with members, else null.</param>
        public System.Collections.Generic.List<SqlParameterDeclaration> ResolveAttributes(
            System.Collections.Generic.IReadOnlyList<SqlColumnDefinition> sourceAttributes,
            System.Collections.Generic.IReadOnlyList<SqlColumnDefinition> transformedAttributes,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor,
            System.Collections.Generic.HashSet<string> visited,
            out string unresolvableName,
            out string inlinedTypeWithMembers)
        {
            unresolvableName = null;
            inlinedTypeWithMembers = null;
            // Transformed attributes are matched to source attributes by position, so they are
            // used only when the two lists have the same length; any mismatch ignores them all.
            bool hasTransformedAttributes = transformedAttributes != null
                && transformedAttributes.Count == sourceAttributes.Count;
            var parameters = new System.Collections.Generic.List<SqlParameterDeclaration>();
            for (int i = 0; i < sourceAttributes.Count; i++)
            {
                var attr = sourceAttributes[i];
                SqlDataType dataType;
                var userDefinedType = attr.ColumnType.Value as SqlUserDefinedType;
                if (userDefinedType != null)
                {
                    dataType = this.Resolve(
                        userDefinedType,
                        ctx,
                        ewiProcessor,
                        visited,
                        out string nestedUnresolved,
                        out string nestedInlined);

                    // Only the first inlined-with-members name is kept; later attributes never
                    // overwrite it.
                    if (inlinedTypeWithMembers == null)
                    {
                        inlinedTypeWithMembers = nestedInlined;
                    }

                    if (nestedUnresolved != null)
                    {
                        // An unresolved reference falls back to its transformed
                        // counterpart when that is a kept conversion.
                        if (hasTransformedAttributes && IsKeptConversion(transformedAttributes[i].ColumnType.Value))
                        {
                            dataType = transformedAttributes[i].ColumnType.Value;
                        }
                        else
                        {
                            // ??= keeps the first unresolved name across all attributes, matching
                            // the "first name" contract of the out value.
                            unresolvableName ??= nestedUnresolved;
                        }
                    }
                }
                else if (hasTransformedAttributes)
                {
                    // Built-in attribute type: its transformed counterpart is used.
                    dataType = transformedAttributes[i].ColumnType.Value;
                }
                else if (this.dataTypeMapper.ShouldBeTransformed(attr.ColumnType.Value))
                {
                    dataType = OraObjectTypeBuilder.MapAttributeType(
                        attr.ColumnType.Value,
                        this.dataTypeMapper,
                        ewiProcessor,
                        ctx);
                }
                else
                {
                    unresolvableName ??= DescribeType(attr.ColumnType.Value);
                    dataType = attr.ColumnType.Value;
                }

                // A null parameter mode is passed explicitly; the cast picks the overload that
                // takes a mode.
                parameters.Add(Sql.ParameterDeclarationValue(dataType, (SqlBaseParameterMode)null, attr.ColumnName));
            }
            return parameters;
        }

        private static string DescribeType(SqlDataType dataType)
        {
            // Falls back to the node text when the type yields no name.
            string printed = dataType.GetName(NameFormat.Fullname);
            return string.IsNullOrEmpty(printed) ? dataType.ToString() : printed;
        }

        /// <summary>
        /// Whether the attribute's transformed type is safe to emit as the
        /// fallback: neither a raw user-defined type reference nor an array
        /// without an element type.
        /// </summary>
        private static bool IsKeptConversion(SqlDataType transformedType)
        {
            if (transformedType is SqlUserDefinedType)
            {
                return false;
            }
            // An array with no element type is rejected, since a bare ARRAY would hide the element
            // information that the inlined form keeps.
            if (transformedType is SfArrayType arrayType && !arrayType.InnerType.HasValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verifies that a type reference names the same declaration that
        /// produced the registry entry, comparing the names without their double
        /// quotes and with case sensitivity preserved.
        /// </summary>
        private bool ReferenceMatchesDeclaration(string typeName)
        {
            string declaredName = this.typeEvolutionRegistry.TryGetDeclaredName(typeName);
            // When the registry records no declared name, there is nothing to compare against, so
            // the reference is accepted.
            if (declaredName == null)
            {
                return true;
            }

            string referenceName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(typeName);
            string registryName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(declaredName);
            // Ordinal comparison after quote removal keeps case significant. Per the summary, a
            // quoted mixed-case declaration and an unquoted reference to it are treated as
            // different names.
            return string.Equals(referenceName, registryName, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Builds an inline <see cref="SfObjectType"/> OBJECT from declared
        /// Oracle attributes, one OUTPUT parameter per attribute. No transformed
        /// attributes are used for a nested declaration.
        /// </summary>
        private SfObjectType BuildInlineObject(
            System.Collections.Generic.List<SqlColumnDefinition> attributes,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor,
            System.Collections.Generic.HashSet<string> visited,
            out string unresolvableName,
            out string inlinedTypeWithMembers)
        {
            var parameters = this.ResolveAttributes(
                attributes,
                null,
                ctx,
                ewiProcessor,
                visited,
                out unresolvableName,
                out inlinedTypeWithMembers);
            return OraObjectTypeBuilder.Build(parameters);
        }

        /// <summary>
        /// Resolves an element/result type the way an attribute is resolved
        /// (user-defined recursion, mapper, fallback).
        /// </summary>
        private SqlDataType ResolveElement(
            SqlDataType elementType,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor,
            System.Collections.Generic.HashSet<string> visited,
            out string unresolvableName,
            out string inlinedTypeWithMembers)
        {
            unresolvableName = null;
            inlinedTypeWithMembers = null;

            if (elementType is SqlUserDefinedType userDefinedType)
            {
                return this.Resolve(userDefinedType, ctx, ewiProcessor, visited, out unresolvableName, out inlinedTypeWithMembers);
            }

            if (this.dataTypeMapper.ShouldBeTransformed(elementType))
            {
                return OraObjectTypeBuilder.MapAttributeType(
                    elementType,
                    this.dataTypeMapper,
                    ewiProcessor,
                    ctx);
            }

            // An element type that is neither user-defined nor mapped makes the enclosing
            // collection unresolvable.
            unresolvableName = DescribeType(elementType);
            return elementType;
        }
    }
}
