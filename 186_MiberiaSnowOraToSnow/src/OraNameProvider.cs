/*
 * Works out schema names and qualified names for Oracle objects being converted to Snowflake. It
 * picks among the implicit schema, the custom schema, the name's own qualifier and the view
 * schema. The static helpers read scope state from the conversion context, such as
 * CurrentImplicitSchema, CurrentPackageName and CustomSchemaName, so their results depend on the
 * scope the caller has set. The GetNewName override returns the base-renamed name unchanged and
 * records its schema part with the assessment source calculator under "Schemas".
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

using System.Linq;

public class OraNameProvider : SqlNameProvider
{
    private readonly IAssessmentSourceCalculator sourceCalculator;
    public OraNameProvider(string schema, string datawarehouse, string customSchemaNameGivenBySourceCode, bool useExistingNameQualification, IAssessmentSourceCalculator sourceCalculator) : base(schema, datawarehouse, customSchemaNameGivenBySourceCode, useExistingNameQualification, null) 
    {
        this.sourceCalculator = sourceCalculator;
    }

    /// <summary>
    /// Order of precedence: an implicit schema wins for simple names. A dotted name keeps its own
    /// left part when existing qualification is used or no custom schema is set. Otherwise the
    /// custom schema is used, then the view schema. For example, a.b with custom schema X and no
    /// existing qualification yields X.
    /// </summary>
    public static string GetSchemaName(SqlName node, OraToSnowContext ctx)
    {
        if (node is SqlSimpleName && !string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            return ctx.CurrentImplicitSchema;
        }

        if (node is SqlDotName dotName && (ctx.UseExistingNameQualification || string.IsNullOrEmpty(ctx.CustomSchemaName)))
        {
            return dotName.Left.GetName(NameFormat.Print);
        }

        return !string.IsNullOrEmpty(ctx.CustomSchemaName)
                   ? ctx.CustomSchemaName
                   : ctx.ViewSchema;
    }

    public static string GetElementNameWithImplicitSchema(ISqlName nodeName, IOraToSnowContext ctx)
    {
        // Only unqualified names are prefixed; an implicit schema takes priority over the custom
        // schema.
        if (nodeName is SqlSimpleName || nodeName is SqlSingleNameExpr)
        {
            //When Schema is invoked inside a Package all element names must be concatenated with the schema (such a packages, functions, variables, etc.)
            var usedSchema = !string.IsNullOrEmpty(ctx.CurrentImplicitSchema) ? ctx.CurrentImplicitSchema : ctx.CustomSchemaName;
            nodeName = NameManipulationUtils.AddNameInTheLeftSide(nodeName, usedSchema);
        }

        return nodeName.GetName();
    }

    public static string GetFullyQualifiedObjectName(ISqlName nodeName, IOraToSnowContext ctx, ISymbolResolverContext symbolResolverCtx)
    {
        var schemaNames = nodeName.Names;
        var nameParts = new List<string>();

        var currentImplicitSchemaName = !string.IsNullOrEmpty(ctx.CurrentImplicitSchema) ? ctx.CurrentImplicitSchema : string.Empty;

        var nameCount = schemaNames.Count();

        // Example: name f inside package P of implicit schema S gives S.P.f.
        if (nameCount == 1) //No namespace scope were provided in the name (i.e Package.Element or Schema.Element). Add schema and package if we're in an implicit context.
        {
            if (!string.IsNullOrEmpty(currentImplicitSchemaName))
                nameParts.Add(currentImplicitSchemaName);
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
                nameParts.Add(ctx.CurrentPackageName);
        }

        // Example: P.f with implicit schema S, where S.P resolves to a package, gives S.P.f;
        // otherwise the two names are kept as given. Names of three or more parts are joined
        // unchanged.
        if (nameCount == 2) //2 names are provided in the name (i.e Package.Element, Schema.Element, and also Element.AttributeName (for user types cases)). Add schema if the first name is actually a package
        {
            var firstName = schemaNames.First();
            var fullPackageName = !string.IsNullOrEmpty(currentImplicitSchemaName)
                                        ? $"{currentImplicitSchemaName}.{firstName}"
                                        : firstName;

            if (OraCreatePackageTransformationUtils.ElementIsAPackage(fullPackageName, symbolResolverCtx))
            {
                if (!string.IsNullOrEmpty(currentImplicitSchemaName))
                    nameParts.Add(currentImplicitSchemaName);
            }
        }

        nameParts.AddRange(schemaNames);
        return string.Join('.', nameParts);
    }

    public static string GetNameWithoutSysSchema(ISqlName node)
    {
        var sysScema = (node is SqlDotName dotName) ? dotName.Left.GetName(NameFormat.Print) : null;

        // Only a dotted name whose left part is sys, in any case, is printed with
        // NameFormat.Print; all other names use the default format.
        return node.GetName((sysScema?.Equals("sys", StringComparison.OrdinalIgnoreCase) == true) ? NameFormat.Print : NameFormat.DefaultFormat);
    }

    protected override string GetNewName(string originalName, ToSnowContext context = null)
    {
        var actualCasedName = base.GetNewName(originalName, context);

        var parts = actualCasedName.Split('.');
        // With no database parameter set, the schema is the first dotted part; otherwise it is the
        // second, after the database.
        string name = string.IsNullOrEmpty(base.DatabaseParameter) ? parts[0] : parts[1];
        sourceCalculator.Add("Schemas", name);

        return actualCasedName;
    }
}
