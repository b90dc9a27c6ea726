/*
 * Adds the hand-written side of the DtsxProperty node: reading it from and writing it to DTSX XML,
 * and exposing it to SQL reference and lineage tracking. ReadFrom takes the name, the text and the
 * optional attributes from an XElement. For names listed in SqlPropertyMappings, it cleans the
 * text with CleanSqlText and parses it into EmbeddedSql; a ReferenceMetadataXml property is parsed
 * into ReferenceMetadata instead. The lineage members then use the same name table and the parsed
 * EmbeddedSql to decide whether and how the property counts as a relation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using SnowFlake.Common.Script.Ast;
using XName = System.Xml.Linq.XName;

namespace Snowflake.SnowConvert.Dtsx.AST;

public partial class DtsxProperty : DtsxCompound, ISqlReferencedElement, IScriptLineageRelation
{
    /// <summary>
    /// Table name used by GetName when EmbeddedSql holds no ISqlName.
    /// </summary>
    private const string DefaultName = "UNKNOWN_ETL_REFERENCED_NAME";

    /// <summary>
    /// True, so the property is left out, when its name is not in the mapping table, nothing was
    /// parsed, or the parsed result is not an ISqlName; only a mapped property whose text parsed to
    /// a name takes part.
    /// </summary>
    public bool ExcludeFromLineage => !SqlPropertyMappings.ContainsKey(Name.AsString())
                                      || !EmbeddedSql.HasValue
                                      || EmbeddedSql.Value is not ISqlName;
    /// <summary>
    /// True only when something was parsed and it is not an ISqlName.
    /// </summary>
    public bool SkipChildrenOnLineage => EmbeddedSql.HasValue
                                         && EmbeddedSql.Value is not ISqlName;
    public RelationKind RelationKind
    {
        get
        {
            // Names not in the table give RelationKind.None; for example SqlCommand gives Script
            // and TableOrViewName gives Input.
            return SqlPropertyMappings.GetValueOrDefault(Name.AsString())?.RelationKind ??
                   RelationKind.None;
        }
    }

    public ISqlName GetName() => EmbeddedSql.Value as ISqlName ??
                                 SqlEmit.Instance.SimpleName((SqlIdent)DefaultName);

    /// <summary>
    /// Expression-bodied, so every access builds a new dictionary; its keys are compared
    /// case-sensitively. The three name-like properties are parsed as object names with Input kind,
    /// while SqlCommand is parsed as embedded script with Script kind.
    /// </summary>
    private static Dictionary<string, EmbeddedSqlPropertyConfig> SqlPropertyMappings => new()
        {
            { "OpenRowset", new(RelationKind.Input, EmbeddedSqlPropertyConfig.ParseOpenRowset) },
            {
                "TableOrViewName",
                new(RelationKind.Input, EmbeddedSqlPropertyConfig.ParseOpenRowset)
            },
            {
                "ReferenceTableName",
                new(RelationKind.Input, EmbeddedSqlPropertyConfig.ParseOpenRowset)
            },
            {
                "SqlCommand",
                new(RelationKind.Script,
                    EmbeddedSqlPropertyConfig.ParseSqlCommand)
            }
        };

    /// <summary>
    /// Pairs a relation kind with the parse routine for one property name; ReadFrom calls
    /// ParseFunction with the cleaned text.
    /// </summary>
    private class EmbeddedSqlPropertyConfig(
        RelationKind relationKind,
        Func<string, IScriptParser, CancellationToken, ICompound> parseFunction)
    {
        public static ICompound ParseOpenRowset(string sqlText, IScriptParser parser, CancellationToken token)
        {
            return parser.ParseName(sqlText, token);
        }

        public static ICompound ParseSqlCommand(string sqlText, IScriptParser parser, CancellationToken token)
        {
            return parser.ParseEmbedded(sqlText, token);
        }

        public RelationKind RelationKind { get; } = relationKind;
        public Func<string, IScriptParser, CancellationToken, ICompound> ParseFunction { get; } = parseFunction;
    }

    /// <summary>
    /// Removes quotation wrapped around a sql text, usually found in the
    /// OpenRowset property found in source components
    /// </summary>
    public static string CleanSqlText(string rawText)
    {
        // Null and empty input is returned unchanged. For example, input with spaces around
        // 'dbo.T' trims to 'dbo.T', its matching single quotes are removed, and dbo.T is returned.
        // Only one matching pair is stripped, and text whose two ends use different quote marks is
        // left as it is.
        if (string.IsNullOrEmpty(rawText))
        {
            return rawText;
        }
        var text = rawText.Trim();
        if (text.Length >= 2)
        {
            if ((text.StartsWith("\"") && text.EndsWith("\"")) ||
                (text.StartsWith("'") && text.EndsWith("'")))
            {
                text = text.Substring(1, text.Length - 2);
            }
        }
        return text.Trim();
    }

    public static DtsxProperty ReadFrom(
        XElement element,
        IScriptParser embeddedSqlParser,
        bool treatOpenRowsetAsSqlName = true)
    {
        // Reads the name attribute without a null check, so the element is expected to carry one.
        // Blank or whitespace-only text is replaced by a literal made of two double-quote
        // characters.
        var name = DtsxEmit.Instance.LiteralString(element.Attribute("name").Value);
        var textContents = !string.IsNullOrWhiteSpace(element.Value)
            ? DtsxEmit.Instance.LiteralString(element.Value)
            : DtsxEmit.Instance.LiteralString("\"\"");

        // Each optional attribute becomes a string literal when present and null otherwise.
        var dataType = element
            .Attribute("dataType")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var state = element
            .Attribute("state")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var isArray = element
            .Attribute("isArray")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var description = element
            .Attribute("description")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var typeConverter = element
            .Attribute("typeConverter")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var uITypeEditor = element
            .Attribute("UITypeEditor")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var containsID = element
            .Attribute("containsID")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var expressionType = element
            .Attribute("expressionType")?
            .Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        var embeddedSqlText = CleanSqlText(textContents.AsString());
        ICompound embeddedSql = null;
        // Parsing runs only for mapped names whose cleaned text is non-empty, and OpenRowset is
        // skipped when treatOpenRowsetAsSqlName is false. A parser exception leaves embeddedSql
        // null instead of failing the whole read.
        if (!(!treatOpenRowsetAsSqlName && name.AsString() == "OpenRowset") &&
            SqlPropertyMappings.TryGetValue(name.AsString(),
                out var connectionPropertyConfig) && !string.IsNullOrEmpty(embeddedSqlText))
        {
            try
            {
                embeddedSql = connectionPropertyConfig.ParseFunction(embeddedSqlText, embeddedSqlParser,
                    CancellationToken.None);
            }
            catch (Exception)
            {
                // Ignored
                embeddedSql = null;
            }
        }

        // Parse ReferenceMetadataXml if this is a ReferenceMetadataXml property
        DtsxReferenceMetadata referenceMetadata = null;
        if (name.AsString() == "ReferenceMetadataXml")
        {
            var xmlContent = CleanSqlText(textContents.AsString());
            // The state attribute, which may be absent and so null, is passed as the nested
            // reference name.
            var nestedRefName = state?.AsString();
            referenceMetadata = DtsxReferenceMetadata.TryParse(xmlContent, nestedRefName);
        }

        return DtsxEmit.Instance.Property(textContents, name, dataType, state, isArray, description, typeConverter,
            uITypeEditor, containsID, expressionType, embeddedSql, referenceMetadata);
    }

    /// <summary>
    /// Writes a property element with only the attributes that are present, in a fixed order, then
    /// the text if it is non-empty. EmbeddedSql and ReferenceMetadata are not written, since
    /// ReadFrom derives them from the text.
    /// </summary>
    public override void WriteTo(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement("property");
        writer.WriteAttributeString("name", this.Name.Value.AsString());
        this.DataType.IfSome(v => writer.WriteAttributeString("dataType", v.Value.AsString()));
        this.State.IfSome(v => writer.WriteAttributeString("state", v.Value.AsString()));
        this.IsArray.IfSome(v => writer.WriteAttributeString("isArray", v.Value.AsString()));
        this.Description.IfSome(v => writer.WriteAttributeString("description", v.Value.AsString()));
        this.TypeConverter.IfSome(v => writer.WriteAttributeString("typeConverter", v.Value.AsString()));
        this.UITypeEditor.IfSome(v => writer.WriteAttributeString("UITypeEditor", v.Value.AsString()));
        this.ContainsID.IfSome(v => writer.WriteAttributeString("containsID", v.Value.AsString()));
        this.ExpressionType.IfSome(v => writer.WriteAttributeString("expressionType", v.Value.AsString()));
        if (!string.IsNullOrEmpty(TextContents?.Value?.Text))
        {
            writer.WriteString(this.TextContents.Value.AsString());
        }
        writer.WriteEndElement();
    }
}
