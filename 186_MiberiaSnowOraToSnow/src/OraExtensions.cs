/*
 * Extension helpers that read and set the implicit schema and package naming held by an Oracle
 * scope context.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow;

public static class OraExtensions
{
    public static string GetImplicitHierarchyName(this IOraScopeInformationContext context)
    {
        return new string?[] { context.CurrentImplicitSchema, context.CurrentPackageName}.AsString();
    }

    public static void SetCurrentImplicitSchemaName(this IOraScopeInformationContext context, ISqlName name) 
    {
        // Only a dotted name changes the schema, which takes the name's left part. A single-part
        // name leaves it unchanged.
        if(name is SqlDotName dotName)
        {
            context.CurrentImplicitSchema = dotName.Left.GetName(NameFormat.FULL_ORIGINAL);
        }
    }
}
