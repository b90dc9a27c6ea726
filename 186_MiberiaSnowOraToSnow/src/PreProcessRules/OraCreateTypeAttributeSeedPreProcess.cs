/*
 * Each CREATE TYPE is classified by its body and passed to the injected shared registry. The
 * checks run in a fixed order: collection first, then subtype, then object, and the first match
 * returns. For object types and subtypes, the element list is scanned for typed attributes, for
 * the presence of spec elements and for a MAP or ORDER function. Collections pass only their
 * element data type and the item instance.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Preprocess rule that seeds the type evolution registry with the attribute definitions of
    /// created OBJECT types, collection types (TABLE OF, VARRAY) and SUBTYPE declarations.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCreateTypeAttributeSeedPreProcess :
        BaseSearchAstDelegate<SqlCreateType, OraPreprocessContext>
    {
        /// <summary>
        /// The registry instance comes from composition, and this rule only writes into it.
        /// </summary>
        private readonly OraTypeEvolutionRegistry registry;

        [ImportingConstructor]
        public OraCreateTypeAttributeSeedPreProcess(OraTypeEvolutionRegistry registry)
        {
            this.registry = registry;
        }

        /// <summary>
        /// This sets the rule's priority level to Medium.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override void Visit(SqlCreateType node, OraPreprocessContext ctx)
        {
            // Collection types (TABLE OF / VARRAY)
            if (node.CreateTypeBody.Value is OraCreateTypeBody
                {
                    TypeDefinition.Value.DefinitionBody: OraCreateTypeArrayOrTableDefinition
                    {
                        DefinitionDatatype: SqlDataTypeAttribute dataTypeAttr
                    }
                })
            {
                SeedCollection(node, dataTypeAttr, ctx);
                return;
            }

            // SUBTYPE
            if (node.CreateTypeBody.Value is OraCreateTypeBody
                {
                    TypeDefinition:
                    {
                        Value: OraCreateTypeSubtypeDefinition subtypeDefinition
                    }
                })
            {
                SeedSubtype(node, subtypeDefinition);
                return;
            }

            // OBJECT type
            if (node.CreateTypeBody.Value is not OraCreateTypeBody
                {
                    TypeDefinition:
                    {
                        Value: OraCreateTypeObjectDefinition,
                        Value.DefinitionBody: SqlCreateTypeElementList elementList
                    }
                })
            {
                return;
            }

            string typeName = node.TypeName.GetName(NameFormat.IgnoreQuotes);
            // Types with an empty name are not seeded.
            if (string.IsNullOrEmpty(typeName))
            {
                return;
            }

            // Extract attribute definitions
            var attrs = new System.Collections.Generic.List<SqlColumnDefinition>();
            bool hasSpec = false;
            bool hasMapOrder = false;

            foreach (var element in elementList.Elements)
            {
                // Columns without a declared type are ignored, so they never count as attributes.
                if (element.TypeElement.HasValue1 && element.TypeElement.Value1 is SqlColumnDefinition col
                    && col.ColumnType.HasValue)
                {
                    attrs.Add(col);
                }
                else if (element.TypeElement.HasValue2)
                {
                    // Any second-alternative element marks the spec as present, even when it is
                    // not an OraCreateTypeElementSpec.
                    hasSpec = true;
                    if (element.TypeElement.Value2 is OraCreateTypeElementSpec spec
                        && spec.SpecItem.Any(si => si is OraMapOrderFunctionSpec))
                    {
                        hasMapOrder = true;
                    }
                }
            }

            // An object type with no typed attributes is not seeded, even if it has a spec.
            if (attrs.Count == 0)
            {
                return;
            }

            registry.Seed(typeName, node, attrs, hasSpec, hasMapOrder);
        }

        private void MarkSubtypeDeclared(OraCreateTypeSubtypeDefinition subtypeDefinition)
        {
            // A null SubTypeName yields null here, and then nothing is marked.
            string subtypeName = subtypeDefinition.SubTypeName?.GetName(NameFormat.IgnoreQuotes);
            if (!string.IsNullOrEmpty(subtypeName))
            {
                registry.MarkSubtypeDeclared(subtypeName);
            }
        }

        private void SeedSubtype(
            SqlCreateType node,
            OraCreateTypeSubtypeDefinition subtypeDefinition)
        {
            // The subtype is marked before validation, so it is registered as declared even when
            // the seeding below returns early.
            MarkSubtypeDeclared(subtypeDefinition);

            string fullTypeName = node.TypeName.GetName(NameFormat.IgnoreQuotes);
            // The null-coalesce makes a missing subtype name take the empty-name early return.
            string subtypeName = subtypeDefinition.SubTypeName?.GetName(NameFormat.IgnoreQuotes) ?? string.Empty;
            if (string.IsNullOrEmpty(fullTypeName) || string.IsNullOrEmpty(subtypeName)
                || subtypeDefinition.DefinitionBody is not SqlCreateTypeElementList elementList)
            {
                return;
            }

            var attrs = new System.Collections.Generic.List<SqlColumnDefinition>();
            bool hasSpec = false;
            bool hasMapOrder = false;

            // This uses the same attribute and spec scan as the object case.
            foreach (var element in elementList.Elements)
            {
                if (element.TypeElement.HasValue1 && element.TypeElement.Value1 is SqlColumnDefinition col
                    && col.ColumnType.HasValue)
                {
                    attrs.Add(col);
                }
                else if (element.TypeElement.HasValue2)
                {
                    hasSpec = true;
                    if (element.TypeElement.Value2 is OraCreateTypeElementSpec spec
                        && spec.SpecItem.Any(si => si is OraMapOrderFunctionSpec))
                    {
                        hasMapOrder = true;
                    }
                }
            }

            // Unlike object types, a subtype is seeded even when attrs is empty.
            registry.SeedSubtype(fullTypeName, node, subtypeName, attrs, hasSpec, hasMapOrder);
        }

        private void SeedCollection(
            SqlCreateType node,
            SqlDataTypeAttribute dataTypeAttr,
            OraPreprocessContext ctx)
        {
            // Collections with an empty type name are not seeded.
            string typeName = node.TypeName.GetName(NameFormat.IgnoreQuotes);
            if (string.IsNullOrEmpty(typeName))
            {
                return;
            }

            registry.SeedCollection(typeName, dataTypeAttr.DataType, node, ctx.ItemInstance);
        }
    }
}
