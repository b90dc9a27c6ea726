using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Translates package-owned user type definitions that have a schema
    /// type into schema-level <c>CREATE OR REPLACE TYPE</c> definitions named
    /// after the package.  The package type hoisting decorations
    /// (<see cref="OraDecorations.GetPackageTypeHoistFacts"/>) carry the
    /// member layout and domain information used to build the target type.
    /// <para>
    /// Target types by kind:
    /// - ObjectType: an object type built from its attributes
    /// - ScalarSubtype: the type of its element domain
    /// - ObjectArray: an array of an object type built from its attributes
    /// - any other kind: an array of its element domain type
    /// </para>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageTypeDefinitionHoistReplacer : OraProceduralScopeReplaceAstDelegate<OraPlTypeDefinition, SqlCreateType>
    {
        private readonly IdentifierConverter _proceduralIdentifierConverter;

        [ImportingConstructor]
        public OraPlPackageTypeDefinitionHoistReplacer(
                [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
                [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter
            ) : base(embeddedUnitStateHandler)
        {
            _proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Applies only inside a package specification, only when the hoist facts say a schema type
        /// exists, and only when the hoist gate accepts the node.
        /// </summary>
        protected override bool IsApplicable(OraPlTypeDefinition node, OraToSnowContext context)
        {
            if (!context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.PackageSpecification))
            {
                return false;
            }

            OraPackageTypeHoistFacts facts = OraDecorations.GetPackageTypeHoistFacts(node, context.ItemInstance);
            if (facts == null || !facts.HasSchemaType)
            {
                return false;
            }

            return OraPackageTypeHoistGate.IsHoisted(node, context);
        }

        protected override bool ReplaceProceduralScope(OraPlTypeDefinition node, OraToSnowContext ctx, out SqlCreateType result)
        {
            OraPlTypeDefinition original = (OraPlTypeDefinition)ctx.OriginalNode;
            // Facts are looked up on the original node first and on the rewritten node if none are
            // found, so a node rebuilt by earlier passes still resolves.
            OraPackageTypeHoistFacts facts = OraDecorations.GetPackageTypeHoistFacts(original, ctx.ItemInstance)
                                             ?? OraDecorations.GetPackageTypeHoistFacts(node, ctx.ItemInstance);
            // Returning false leaves the declaration unchanged.
            if (facts == null || !facts.HasSchemaType)
            {
                result = null;
                return false;
            }

            // The type is created with OR REPLACE so a rerun redefines it, and its name is
            // qualified by the package.
            result = Sql.CreateType(
                Sql.CreateTypeStart(Sequence.Create<SqlStartOption>(Sql.OrReplace())),
                SchemaQualifiedTypeName(original, ctx),
                Sql.CreateTypeBody(
                    null,
                    Sql.CreateTypeDefinition(Sql.CreateTypePredefinedDefinition(BuildTargetType(facts))),
                    null));

            //  A subtype declared NOT NULL is flagged for review.
            if (original is OraPlSubtypeDefinition subtype &&
                subtype.Not.HasValue && subtype.Null.HasValue)
            {
                // The target type has no NOT NULL constraint, so the dropped constraint is
                // reported.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PlSqlNotNullFunctionalEquivalence);
            }

            //  A varray is flagged for review together with its size limit.
            if (original is OraPlCollectionTypeDefinition collection &&
                collection.DefinitionValue?.DefinitionStart.Value is OraCreateTypeVarrayStart varrayStart)
            {
                // The size limit text is passed as the EWI argument because the array type built
                // here carries no size limit.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.VarrayLimitIgnored, CommentPos.Below, varrayStart.SizeLimit.Text);
            }

            return true;
        }

        /// <summary>
        /// Builds the target type: an object type, the scalar domain type of a
        /// subtype, or an array of object or scalar elements.
        /// </summary>
        private static SqlDataType BuildTargetType(OraPackageTypeHoistFacts facts)
        {
            if (facts.Kind == OraPackageTypeHoistKind.ObjectType)
            {
                return OraObjectTypeBuilder.Build(BuildAttributes(facts));
            }

            if (facts.Kind == OraPackageTypeHoistKind.ScalarSubtype)
            {
                // The return value of TryGetElementDomain is ignored; the domain it gives is used
                // as is.
                facts.TryGetElementDomain(out OraPackageTypeDomain subtypeDomain);
                return OraPackageTypeDomainEnforcer.TargetType(subtypeDomain);
            }

            // Kinds other than ObjectType, ScalarSubtype and ObjectArray become an array of the
            // element domain type.
            bool objectArray = facts.Kind == OraPackageTypeHoistKind.ObjectArray;
            SqlDataType element = objectArray
                ? OraObjectTypeBuilder.Build(BuildAttributes(facts))
                : ElementType(facts);

            return Sf.ArrayType().Copy(true, (Option<SqlDataType>)element, true);
        }

        private static SqlDataType ElementType(OraPackageTypeHoistFacts facts)
        {
            facts.TryGetElementDomain(out OraPackageTypeDomain domain);
            return OraPackageTypeDomainEnforcer.TargetType(domain);
        }

        private static List<SqlParameterDeclaration> BuildAttributes(OraPackageTypeHoistFacts facts)
        {
            List<SqlParameterDeclaration> attributes = new List<SqlParameterDeclaration>();
            // Attributes keep the order given by AttributeNames, which sets the column order of
            // the object type.
            foreach (string attributeName in facts.AttributeNames)
            {
                facts.TryGetAttributeDomain(attributeName, out OraPackageTypeDomain attributeDomain);
                attributes.Add(Sql.ParameterDeclarationValue(
                    OraPackageTypeDomainEnforcer.TargetType(attributeDomain),
                    null,
                    Sql.SimpleName(Sql.Ident(attributeName))));
            }

            return attributes;
        }

        private SqlName SchemaQualifiedTypeName(OraPlTypeDefinition node, OraToSnowContext ctx)
        {
            string packageName = OraPackageVariablesTransformationUtils.FixPackageName(
                _proceduralIdentifierConverter, ctx.GetImplicitHierarchyName());
            // The type name keeps its original form, while the package name is converted by the
            // identifier converter.
            string typeName = node.TypeName.GetName(NameFormat.Original);

            return Sql.DotName(Sql.SimpleName(Sql.Ident(packageName)), Sql.SimpleName(Sql.Ident(typeName)));
        }
    }
}
