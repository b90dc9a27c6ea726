using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles  CreateXml Schema Collection statements
///     Snowflake has no XML type or XML schema collections; the whole CREATE XML
///     SCHEMA COLLECTION statement is dropped with a plain comment.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateXmlSchemaCollectionPreprocess
    : BaseSearchAstDelegate<TSqlCreateXmlSchemaCollection, TSqlPreProcessContext>
{
    /// <summary>
    /// Tags the statement with its own issue code and no extra text; the issue's default wording is
    /// used.
    /// </summary>
    protected override void Visit(TSqlCreateXmlSchemaCollection node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedCreateXmlSchemaCollection);
    }
}
