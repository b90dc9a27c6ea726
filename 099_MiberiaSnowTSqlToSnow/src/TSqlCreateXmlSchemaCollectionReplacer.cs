/*
 * Exported for TSql-to-Snow, this delegate turns each CREATE XML SCHEMA COLLECTION into a comment
 * preceded by an issue, without visiting its children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreateXmlSchemaCollectionReplacer :
  TSqlUnsupportedDdlCommentOutReplacer<TSqlCreateXmlSchemaCollection>
{
  protected override IssueName Issue => IssueName.XmlSchemaCollectionNotCovered;
}
