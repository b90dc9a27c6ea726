/*
 * Turns a Redshift COLLATE attribute whose parent is CREATE DATABASE into a Snowflake
 * DefaultDdlCollation configuration element. Its IsApplicable check is the exact complement of the
 * one in RSCollateColumnReplacer, so each COLLATE attribute qualifies for exactly one of the two
 * replacers.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCollateDatabaseReplacer :
    SingleReplaceAstDelegate<RSCollateAttribute, SfSimpleDdlConfigurationElement, RSToSnowContext>
{
    protected override bool IsApplicable(RSCollateAttribute node, RSToSnowContext context)
    {
        return context.Parent is PgCreateDatabase;
    }

    protected override SfSimpleDdlConfigurationElement NewNode(RSCollateAttribute node, RSToSnowContext ctx)
    {
        SfDdlLiteralConfigurationValue? defaultDdlCollateValue = null;
        // Unlike the column form, these value texts carry no quotes; a keyword other than the two
        // listed leaves the value null.
        switch (node.CasesensitiveOrInsensetive.Kind)
        {
            case (Miberia.RS.Sql.Ast.Keyword)RSSensitiveOrInsensitiveKeywords.Case_insensitive:
                defaultDdlCollateValue = Sf.DdlLiteralConfigurationValue(
                    "en-ci");
                break;
            case (Miberia.RS.Sql.Ast.Keyword)RSSensitiveOrInsensitiveKeywords.Case_sensitive:
                defaultDdlCollateValue = Sf.DdlLiteralConfigurationValue(
                    "en-cs");
                break;
        }

        SfDdlConfigurationKeyword defaultDdlCollateOption = Sf.DdlConfigurationKeyword(
            DdlConfigurationOption.DefaultDdlCollation);

        // The option keyword is built whatever the value is, so a null value still yields an
        // element.
        return Sf.SimpleDdlConfigurationElement(defaultDdlCollateOption, defaultDdlCollateValue);
    }
}
