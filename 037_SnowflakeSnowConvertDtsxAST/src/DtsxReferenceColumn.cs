/*
 * Converts an XML element into an immutable node through the shared DtsxEmit instance, and writes
 * that node back out as an XML element with attributes. Reading and writing use the same attribute
 * names. The name attribute is always written, while each optional attribute is written only when
 * its Option holds a value.
 */
using System.Xml.Linq;
using Zenletia.Common.AST;
using I = Snowflake.SnowConvert.Dtsx.AST.DtsxEmit;

namespace Snowflake.SnowConvert.Dtsx.AST;
using static Snowflake.SnowConvert.Dtsx.Tools.Extensions;
public partial class DtsxReferenceColumn : DtsxCompound
{
  public readonly DtsxLiteral Name;
  public readonly Option<DtsxLiteral> DataType;
  public readonly Option<DtsxLiteral> Length;
  public readonly Option<DtsxLiteral> Precision;
  public readonly Option<DtsxLiteral> Scale;
  public readonly Option<DtsxLiteral> CodePage;
  public const string NodeName = "ReferenceColumn";
  public static DtsxReferenceColumn ReadFrom(XElement element)
  {
      // A missing name attribute does not fail. It becomes a literal holding the empty string, so
      // Name is never null here.
      var name = I.Instance.LiteralString(element.Attribute("name")?.Value ?? string.Empty);
      var dataType = element.Attribute("dataType")?.Let(a => I.Instance.LiteralString(a.Value));
      var length = element.Attribute("length")?.Let(a => I.Instance.LiteralString(a.Value));
      var precision = element.Attribute("precision")?.Let(a => I.Instance.LiteralString(a.Value));
      var scale = element.Attribute("scale")?.Let(a => I.Instance.LiteralString(a.Value));
      var codePage = element.Attribute("codePage")?.Let(a => I.Instance.LiteralString(a.Value));
      
      return I.Instance.ReferenceColumn(name, dataType, length, precision, scale, codePage);
  }

  public override void WriteTo(System.Xml.XmlWriter writer)
  {
      writer.WriteStartElement("referenceColumn");
      writer.WriteAttributeString("name", Name.Value.AsString());
      // IfSome runs the write only when a value is present, so absent optional attributes are left
      // out rather than written as empty strings.
      DataType.IfSome(v => writer.WriteAttributeString("dataType", v.Value.AsString()));
      Length.IfSome(v => writer.WriteAttributeString("length", v.Value.AsString()));
      Precision.IfSome(v => writer.WriteAttributeString("precision", v.Value.AsString()));
      Scale.IfSome(v => writer.WriteAttributeString("scale", v.Value.AsString()));
      CodePage.IfSome(v => writer.WriteAttributeString("codePage", v.Value.AsString()));
      writer.WriteEndElement();
  }
}
