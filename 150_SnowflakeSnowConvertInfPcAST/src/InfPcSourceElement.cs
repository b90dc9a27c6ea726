/*
 * Models one SOURCE element of an XML document as a read-only AST node. It reads the element from
 * an XmlReader, writes it back with an XmlWriter, and reports it to ETL mining as a table whose
 * schema columns are its source fields. ReadFrom collects attributes and then child elements, and
 * hands them all to InfPcEmit.Instance.CreateSourceElement. GetSlot, the serializer, Copy, Replace
 * and the Builder all walk the same eighteen members in one fixed order. Changes never mutate a
 * node: Copy, Replace and Builder.BuildImpl each produce a new node through the emitter.
 */
using System.ComponentModel.Composition;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfPc.AST;

/// <summary>
/// Pipeline node for a source definition. Name is inherited from the base element, and the
/// remaining seventeen members are declared below.
/// </summary>
public class InfPcSourceElement : InfPcBasePipelineElement, IEtlMiningTable, IEtlMiningSchemaSource
{
    /// <summary>
    /// Attribute members. Each is an Option that stays empty when its attribute was absent, except
    /// DatabaseType, which ReadFrom requires and MemberValidation rejects as null.
    /// </summary>
    public readonly Option<InfPcLiteral> DbdName;
    public readonly Option<InfPcLiteral> BusinessName;
    public readonly Option<InfPcLiteral> Description;
    public readonly Option<InfPcLiteral> ObjectVersion;
    public readonly Option<InfPcLiteral> OwnerName;
    public readonly Option<InfPcLiteral> IbmComp;
    public readonly InfPcLiteral DatabaseType;
    public readonly Option<InfPcLiteral> DatabaseSubType;
    public readonly Option<InfPcLiteral> VersionNumber;
    public readonly Option<InfPcLiteral> ComponentVersion;
    public readonly Option<InfPcLiteral> CrcValue;
    /// <summary>
    /// Single child elements. If the XML repeats FLATFILE or XMLINFO, ReadFrom keeps only the last
    /// one read.
    /// </summary>
    public readonly Option<InfPcFlatFile> FlatFile;
    public readonly Option<InfPcXmlInfo> XmlInfo;
    /// <summary>
    /// Repeated child elements, kept in document order within each kind; they are empty rather than
    /// null when the element had no such children.
    /// </summary>
    public readonly Sequence<InfPcGroup> Groups;
    public readonly Sequence<InfPcNameValuePair> TableAttributes;
    public readonly Sequence<InfPcSourceField> SourceFields;
    public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;

    public const string NodeName = "SourceElement";

    /// <summary>
    /// A source element always presents itself to mining as a table, never as a query or another
    /// kind.
    /// </summary>
    public EtlMiningSourceKind GetMiningSourceKind() => EtlMiningSourceKind.Table;

    /// <summary>
    /// The source fields themselves act as the schema columns, in stored order, so an element with
    /// no SOURCEFIELD children reports no columns.
    /// </summary>
    public IEnumerable<IEtlMiningPort> GetMiningSchemaColumns() => SourceFields;

    public string? GetMiningDeclaredTable()
    {
        // Yields null when NAME is null or empty; otherwise returns the owner-qualified name, e.g.
        // NAME "ORDERS" with OWNERNAME "SALES" gives "SALES.ORDERS".
        return string.IsNullOrEmpty(Name.Value.AsString()) ? null : GetMiningTableName(EtlMiningTablePurpose.Source);
    }

    /// <summary>
    /// Only a declared table is reported; there is never an embedded query to mine.
    /// </summary>
    public string? GetMiningEmbeddedQuery() => null;

    /// <summary>
    /// No component name is reported for this element, so callers get an empty string, not null.
    /// </summary>
    public string GetMiningComponentName() => string.Empty;

    /// <summary>
    /// Builds the table name from NAME and OWNERNAME; the purpose argument does not affect the
    /// result.
    /// </summary>
    public string GetMiningTableName(EtlMiningTablePurpose purpose)
    {
        // A null NAME string becomes empty, so the result is never null.
        var table = Name.Value.AsString() ?? string.Empty;
        // The null-conditional turns an absent OWNERNAME into null instead of throwing.
        var owner = OwnerName.Value?.Value.AsString();
        // An empty or absent owner leaves the bare table name, e.g. "ORDERS"; otherwise owner and
        // table are joined with a dot, giving "SALES.ORDERS".
        return string.IsNullOrEmpty(owner) ? table : $"{owner}.{table}";
    }

    /// <summary>
    /// Expects the reader on the element's start tag, and leaves it just past the element's end (or
    /// past the self-closing tag). Attributes are read first, then child content.
    /// </summary>
    public static InfPcSourceElement ReadFrom(XmlReader reader)
    {
        // Each local stays null until its attribute is seen; the emitter call at the end turns the
        // remaining nulls into empty Options.
        InfPcLiteral? name = null, dbdName = null, businessName = null, description = null, objectVersion = null;
        InfPcLiteral? ownerName = null, ibmComp = null, databaseType = null, databaseSubType = null, versionNumber = null;
        InfPcLiteral? componentVersion = null, crcValue = null;
        // Walks attributes by index, so their order in the XML does not matter.
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            // Every attribute value is converted to a literal before its name is checked,
            // including values for attributes that are then rejected.
            var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
            // Attribute names are matched exactly and case-sensitively.
            switch (reader.Name)
            {
                case "NAME": name = value; break;
                case "DBDNAME": dbdName = value; break;
                case "BUSINESSNAME": businessName = value; break;
                case "DESCRIPTION": description = value; break;
                case "OBJECTVERSION": objectVersion = value; break;
                case "OWNERNAME": ownerName = value; break;
                case "IBMCOMP": ibmComp = value; break;
                case "DATABASETYPE": databaseType = value; break;
                case "DATABASE_SUBTYPE": databaseSubType = value; break;
                case "VERSIONNUMBER": versionNumber = value; break;
                case "COMPONENTVERSION": componentVersion = value; break;
                case "CRCVALUE": crcValue = value; break;
                // Any unrecognised attribute aborts the whole read, whereas unrecognised child
                // elements are only skipped.
                default: throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
            }
        }
        // Moves the reader back from the last attribute to the element itself; IsEmptyElement and
        // ReadStartElement below need that position.
        reader.MoveToElement();
        // Required attributes are checked only after all attributes are read, so a missing NAME is
        // reported before a missing DATABASETYPE.
        if (name is null) throw new InvalidOperationException("Required attribute NAME is missing");
        if (databaseType is null) throw new InvalidOperationException("Required attribute DATABASETYPE is missing");
        // Defaults for content that may be absent: empty Options and empty lists.
        var flatFile = Option<InfPcFlatFile>.Empty;
        var xmlInfo = Option<InfPcXmlInfo>.Empty;
        var groups = new List<InfPcGroup>();
        var tableAttributes = new List<InfPcNameValuePair>();
        var sourceFields = new List<InfPcSourceField>();
        var metadataExtensions = new List<InfPcMetadataExtension>();
        // A self-closing element has no children, so one Read moves past it and every list stays
        // empty.
        if (reader.IsEmptyElement)
        {
            reader.Read();
        }
        else
        {
            // Consumes the start tag so the loop begins on the first child node.
            reader.ReadStartElement();
            // Runs until this element's end tag. Each child ReadFrom must consume its whole
            // subtree, or the loop would treat the child's own end tag as this element's end.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Only element nodes are dispatched; whitespace, text and comments between them
                // are stepped over with Read.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // Assignment rather than accumulation, so a second FLATFILE replaces the
                        // first.
                        case "FLATFILE": flatFile = (Option<InfPcFlatFile>)InfPcFlatFile.ReadFrom(reader); break;
                        case "XMLINFO": xmlInfo = (Option<InfPcXmlInfo>)InfPcXmlInfo.ReadFrom(reader); break;
                        // List children accumulate in the order they appear, even when kinds are
                        // interleaved.
                        case "GROUP": groups.Add(InfPcGroup.ReadFrom(reader)); break;
                        case "TABLEATTRIBUTE": tableAttributes.Add(InfPcNameValuePair.ReadFrom(reader)); break;
                        case "SOURCEFIELD": sourceFields.Add(InfPcSourceField.ReadFrom(reader)); break;
                        case "METADATAEXTENSION": metadataExtensions.Add(InfPcMetadataExtension.ReadFrom(reader)); break;
                        // Unknown child elements are skipped with their whole subtree and are not
                        // written back by WriteTo.
                        default: reader.Skip(); break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes this element's end tag, leaving the reader on the following node.
            reader.ReadEndElement();
        }
        // name and databaseType are known to be non-null here because of the checks above. Null
        // optionals become Option.Empty, and the lists are handed over as arrays.
        return InfPcEmit.Instance.CreateSourceElement(
            name,
            dbdName != null ? (Option<InfPcLiteral>)dbdName : Option<InfPcLiteral>.Empty,
            businessName != null ? (Option<InfPcLiteral>)businessName : Option<InfPcLiteral>.Empty,
            description != null ? (Option<InfPcLiteral>)description : Option<InfPcLiteral>.Empty,
            objectVersion != null ? (Option<InfPcLiteral>)objectVersion : Option<InfPcLiteral>.Empty,
            ownerName != null ? (Option<InfPcLiteral>)ownerName : Option<InfPcLiteral>.Empty,
            ibmComp != null ? (Option<InfPcLiteral>)ibmComp : Option<InfPcLiteral>.Empty,
            databaseType,
            databaseSubType != null ? (Option<InfPcLiteral>)databaseSubType : Option<InfPcLiteral>.Empty,
            versionNumber != null ? (Option<InfPcLiteral>)versionNumber : Option<InfPcLiteral>.Empty,
            componentVersion != null ? (Option<InfPcLiteral>)componentVersion : Option<InfPcLiteral>.Empty,
            crcValue != null ? (Option<InfPcLiteral>)crcValue : Option<InfPcLiteral>.Empty,
            flatFile,
            xmlInfo,
            groups.ToArray(),
            tableAttributes.ToArray(),
            sourceFields.ToArray(),
            metadataExtensions.ToArray());
    }

    /// <summary>
    /// Writes a SOURCE element. NAME and DATABASETYPE come first, then present optional attributes
    /// in a fixed order, then children grouped by kind. Interleaved children therefore come out
    /// regrouped compared with the input.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        // All attributes are written before any child element, because XmlWriter only accepts
        // attributes straight after the start tag.
        writer.WriteStartElement("SOURCE");
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        writer.WriteAttributeString("DATABASETYPE", DatabaseType.Value.AsString());
        // An empty Option writes nothing, so absent attributes do not reappear as empty strings.
        DbdName.IfSome(value => writer.WriteAttributeString("DBDNAME", value.Value.AsString()));
        BusinessName.IfSome(value => writer.WriteAttributeString("BUSINESSNAME", value.Value.AsString()));
        Description.IfSome(value => writer.WriteAttributeString("DESCRIPTION", value.Value.AsString()));
        ObjectVersion.IfSome(value => writer.WriteAttributeString("OBJECTVERSION", value.Value.AsString()));
        OwnerName.IfSome(value => writer.WriteAttributeString("OWNERNAME", value.Value.AsString()));
        IbmComp.IfSome(value => writer.WriteAttributeString("IBMCOMP", value.Value.AsString()));
        DatabaseSubType.IfSome(value => writer.WriteAttributeString("DATABASE_SUBTYPE", value.Value.AsString()));
        VersionNumber.IfSome(value => writer.WriteAttributeString("VERSIONNUMBER", value.Value.AsString()));
        ComponentVersion.IfSome(value => writer.WriteAttributeString("COMPONENTVERSION", value.Value.AsString()));
        CrcValue.IfSome(value => writer.WriteAttributeString("CRCVALUE", value.Value.AsString()));
        // FLATFILE and XMLINFO are written before all list children, whatever their position in
        // the source XML.
        FlatFile.IfSome(flatFile => flatFile.WriteTo(writer));
        XmlInfo.IfSome(xmlInfo => xmlInfo.WriteTo(writer));
        foreach (var group in Groups)
        {
            group.WriteTo(writer);
        }
        foreach (var attribute in TableAttributes)
        {
            // The pair type is given its element name here, so it writes as TABLEATTRIBUTE.
            attribute.WriteTo(writer, "TABLEATTRIBUTE");
        }
        foreach (var field in SourceFields)
        {
            field.WriteTo(writer);
        }
        foreach (var extension in MetadataExtensions)
        {
            extension.WriteTo(writer);
        }
        // Closes SOURCE, including any start tag left open if nothing else was written.
        writer.WriteEndElement();
    }

    /// <summary>
    /// Validating constructor. MemberValidation runs inside the initializer and either throws or
    /// returns true, so name is always passed through. The trailing 0 selects the non-validating
    /// protected overload.
    /// </summary>
    internal InfPcSourceElement(InfPcLiteral name, Option<InfPcLiteral> dbdName, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> ownerName, Option<InfPcLiteral> ibmComp, InfPcLiteral databaseType, Option<InfPcLiteral> databaseSubType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcMetadataExtension> metadataExtensions) : this(MemberValidation(name, databaseType, groups, tableAttributes, sourceFields, metadataExtensions) ? name : null!, dbdName, businessName, description, objectVersion, ownerName, ibmComp, databaseType, databaseSubType, versionNumber, componentVersion, crcValue, flatFile, xmlInfo, groups, tableAttributes, sourceFields, metadataExtensions, 0)
    {
    }

    /// <summary>
    /// Checks the required members in a fixed order and names only the first null one, e.g. if both
    /// name and groups are null the exception names "Name". Option members are not checked.
    /// </summary>
    private static bool MemberValidation(InfPcLiteral name, InfPcLiteral databaseType, Sequence<InfPcGroup> groups, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcMetadataExtension> metadataExtensions)
    {
        // Chained conditional: picks the first null member's name, or null when all required
        // members are present.
        var paramName = name == null ? "Name" : databaseType == null ? "DatabaseType" : groups == null ? "Groups" : tableAttributes == null ? "TableAttributes" : sourceFields == null ? "SourceFields" : metadataExtensions == null ? "MetadataExtensions" : null;
        if (paramName != null)
        {
            throw new ArgumentNullException(paramName, "InfPcSourceElement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores members without validation. The int parameter only distinguishes this signature from
    /// the internal one, and the serializer's CreateObject calls it directly, so deserialized nodes
    /// bypass MemberValidation.
    /// </summary>
    protected InfPcSourceElement(InfPcLiteral name, Option<InfPcLiteral> dbdName, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> ownerName, Option<InfPcLiteral> ibmComp, InfPcLiteral databaseType, Option<InfPcLiteral> databaseSubType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcMetadataExtension> metadataExtensions, int __filler) : base(name, 0)
    {
        DbdName = dbdName;
        BusinessName = businessName;
        Description = description;
        ObjectVersion = objectVersion;
        OwnerName = ownerName;
        IbmComp = ibmComp;
        DatabaseType = databaseType;
        DatabaseSubType = databaseSubType;
        VersionNumber = versionNumber;
        ComponentVersion = componentVersion;
        CrcValue = crcValue;
        FlatFile = flatFile;
        XmlInfo = xmlInfo;
        Groups = groups;
        TableAttributes = tableAttributes;
        SourceFields = sourceFields;
        MetadataExtensions = metadataExtensions;
    }

    /// <summary>
    /// Same validation trick as the location-free constructor, but it also carries source location
    /// to the base.
    /// </summary>
    internal InfPcSourceElement(InfPcLiteral name, Option<InfPcLiteral> dbdName, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> ownerName, Option<InfPcLiteral> ibmComp, InfPcLiteral databaseType, Option<InfPcLiteral> databaseSubType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcMetadataExtension> metadataExtensions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, databaseType, groups, tableAttributes, sourceFields, metadataExtensions) ? name : null!, dbdName, businessName, description, objectVersion, ownerName, ibmComp, databaseType, databaseSubType, versionNumber, componentVersion, crcValue, flatFile, xmlInfo, groups, tableAttributes, sourceFields, metadataExtensions)
    {
    }

    /// <summary>
    /// Non-validating, location-carrying constructor. Callers must have checked the required
    /// members already.
    /// </summary>
    protected InfPcSourceElement(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> dbdName, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> ownerName, Option<InfPcLiteral> ibmComp, InfPcLiteral databaseType, Option<InfPcLiteral> databaseSubType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcMetadataExtension> metadataExtensions) : base(ref locationInfo, name)
    {
        DbdName = dbdName;
        BusinessName = businessName;
        Description = description;
        ObjectVersion = objectVersion;
        OwnerName = ownerName;
        IbmComp = ibmComp;
        DatabaseType = databaseType;
        DatabaseSubType = databaseSubType;
        VersionNumber = versionNumber;
        ComponentVersion = componentVersion;
        CrcValue = crcValue;
        FlatFile = flatFile;
        XmlInfo = xmlInfo;
        Groups = groups;
        TableAttributes = tableAttributes;
        SourceFields = sourceFields;
        MetadataExtensions = metadataExtensions;
    }

    /// <summary>
    /// Builds a node flagged by the caller as error or not; no members are assigned, so they keep
    /// their default values.
    /// </summary>
    protected InfPcSourceElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text; no members are assigned.
    /// </summary>
    protected internal InfPcSourceElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a location, always flagged as error; used by NodeFactory.CreateErrorNode.
    /// </summary>
    protected internal InfPcSourceElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Builds the node from a plain atom; no members are assigned here.
    /// </summary>
    protected InfPcSourceElement(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Type identifier; Builder.TypeId returns the same constant.
    /// </summary>
    protected override int AstType => InfPcConstants.SourceElement;

    /// <summary>
    /// Maps slot indexes to members in the same order as the serializer and the emitter arguments.
    /// Slots 0 (Name) and 7 (DatabaseType) are required and filled directly; the others are filled
    /// through their Option or Sequence.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Name),
            1 => DbdName.Fill(ref slot),
            2 => BusinessName.Fill(ref slot),
            3 => Description.Fill(ref slot),
            4 => ObjectVersion.Fill(ref slot),
            5 => OwnerName.Fill(ref slot),
            6 => IbmComp.Fill(ref slot),
            7 => slot.Fill(DatabaseType),
            8 => DatabaseSubType.Fill(ref slot),
            9 => VersionNumber.Fill(ref slot),
            10 => ComponentVersion.Fill(ref slot),
            11 => CrcValue.Fill(ref slot),
            12 => FlatFile.Fill(ref slot),
            13 => XmlInfo.Fill(ref slot),
            14 => Groups.Fill(ref slot),
            15 => TableAttributes.Fill(ref slot),
            16 => SourceFields.Fill(ref slot),
            17 => MetadataExtensions.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds")
        };
    }

    /// <summary>
    /// Must equal the number of index cases in GetSlot, which are 0 through 17.
    /// </summary>
    protected override int SlotCount => 18;

    /// <summary>
    /// Lets the generic AST machinery create error nodes of this type and builders seeded from an
    /// existing node.
    /// </summary>
    private class NodeFactory : Factory<InfPcSourceElement, Builder>
    {
        protected override InfPcSourceElement CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcSourceElement(ref location);
        }

        protected override InfPcSourceElement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcSourceElement(text);
        }

        public override Builder CreateBuilder(InfPcSourceElement node)
        {
            return new Builder(node);
        }

    }

    /// <summary>
    /// Created on first access and then reused from the static field.
    /// </summary>
    public static Factory<InfPcSourceElement, Builder> Factory =>
        factory ??= new NodeFactory();

    private static NodeFactory? factory;

    /// <summary>
    /// Returned as the serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723730872190L;

    /// <summary>
    /// Copies the whole node, passing only the tracker source; the value argument is not used.
    /// </summary>
    protected override InfPcBasePipelineElement CopyBasePipelineElement(InfPcLiteralValue value, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// A null argument means keep the current member, so an Option cannot be cleared by passing
    /// null; pass an empty Option instead.
    /// </summary>
    public InfPcSourceElement Copy(InfPcLiteral? name = null, Option<InfPcLiteral>? dbdName = null, Option<InfPcLiteral>? businessName = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? objectVersion = null, Option<InfPcLiteral>? ownerName = null, Option<InfPcLiteral>? ibmComp = null, InfPcLiteral? databaseType = null, Option<InfPcLiteral>? databaseSubType = null, Option<InfPcLiteral>? versionNumber = null, Option<InfPcLiteral>? componentVersion = null, Option<InfPcLiteral>? crcValue = null, Option<InfPcFlatFile>? flatFile = null, Option<InfPcXmlInfo>? xmlInfo = null, Sequence<InfPcGroup>? groups = null, Sequence<InfPcNameValuePair>? tableAttributes = null, Sequence<InfPcSourceField>? sourceFields = null, Sequence<InfPcMetadataExtension>? metadataExtensions = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = InfPcEmit.Instance.CreateSourceElement(name ?? Name, dbdName ?? DbdName, businessName ?? BusinessName, description ?? Description, objectVersion ?? ObjectVersion, ownerName ?? OwnerName, ibmComp ?? IbmComp, databaseType ?? DatabaseType, databaseSubType ?? DatabaseSubType, versionNumber ?? VersionNumber, componentVersion ?? ComponentVersion, crcValue ?? CrcValue, flatFile ?? FlatFile, xmlInfo ?? XmlInfo, groups ?? Groups, tableAttributes ?? TableAttributes, sourceFields ?? SourceFields, metadataExtensions ?? MetadataExtensions);
        // Links the copy to this node through the tracker source, so the copy can be traced back
        // to it.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer to every member in slot order and builds a fresh node from the results.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return InfPcEmit.Instance.CreateSourceElement(ctx.Apply<InfPcLiteral>(Name), ctx.Apply<InfPcLiteral>(DbdName), ctx.Apply<InfPcLiteral>(BusinessName), ctx.Apply<InfPcLiteral>(Description), ctx.Apply<InfPcLiteral>(ObjectVersion), ctx.Apply<InfPcLiteral>(OwnerName), ctx.Apply<InfPcLiteral>(IbmComp), ctx.Apply<InfPcLiteral>(DatabaseType), ctx.Apply<InfPcLiteral>(DatabaseSubType), ctx.Apply<InfPcLiteral>(VersionNumber), ctx.Apply<InfPcLiteral>(ComponentVersion), ctx.Apply<InfPcLiteral>(CrcValue), ctx.Apply<InfPcFlatFile>(FlatFile), ctx.Apply<InfPcXmlInfo>(XmlInfo), ctx.Apply<InfPcGroup>(Groups), ctx.Apply<InfPcNameValuePair>(TableAttributes), ctx.Apply<InfPcSourceField>(SourceFields), ctx.Apply<InfPcMetadataExtension>(MetadataExtensions));
    }

    /// <summary>
    /// Exported as ISerializerDelegate so the composition container can find this serializer.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcSourceElement>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Write order must match the read order in CreateObject exactly, or members shift into the
        /// wrong positions on load.
        /// </summary>
        protected override void WriteChildren(InfPcSourceElement node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            node.DbdName.Serialize(ctx);
            node.BusinessName.Serialize(ctx);
            node.Description.Serialize(ctx);
            node.ObjectVersion.Serialize(ctx);
            node.OwnerName.Serialize(ctx);
            node.IbmComp.Serialize(ctx);
            ctx.Write(node.DatabaseType);
            node.DatabaseSubType.Serialize(ctx);
            node.VersionNumber.Serialize(ctx);
            node.ComponentVersion.Serialize(ctx);
            node.CrcValue.Serialize(ctx);
            node.FlatFile.Serialize(ctx);
            node.XmlInfo.Serialize(ctx);
            node.Groups.Serialize(ctx);
            node.TableAttributes.Serialize(ctx);
            node.SourceFields.Serialize(ctx);
            node.MetadataExtensions.Serialize(ctx);
        }

        protected override InfPcSourceElement CreateObject(SerializerContext ctx)
        {
            // Reads members in the same order WriteChildren wrote them. It uses the filler
            // constructor, so no null validation runs on load.
            return new InfPcSourceElement((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcFlatFile>.Read(ctx), Option<InfPcXmlInfo>.Read(ctx), Sequence<InfPcGroup>.Read(ctx), Sequence<InfPcNameValuePair>.Read(ctx), Sequence<InfPcSourceField>.Read(ctx), Sequence<InfPcMetadataExtension>.Read(ctx), 0);
        }

    }

    /// <summary>
    /// Mutable builder for the node. Single members hold either a value or a child builder;
    /// sequences hold a value plus a lazily created SequenceBuilder.
    /// </summary>
    public new class Builder : CompoundBuilder<InfPcSourceElement>
    {
        /// <summary>
        /// Member slots for single values. BuildImpl prefers a member's child builder output over
        /// its stored value.
        /// </summary>
        private BaseBuilder.Member<InfPcLiteral> name;
        private BaseBuilder.Member<InfPcLiteral> dbdName;
        private BaseBuilder.Member<InfPcLiteral> businessName;
        private BaseBuilder.Member<InfPcLiteral> description;
        private BaseBuilder.Member<InfPcLiteral> objectVersion;
        private BaseBuilder.Member<InfPcLiteral> ownerName;
        private BaseBuilder.Member<InfPcLiteral> ibmComp;
        private BaseBuilder.Member<InfPcLiteral> databaseType;
        private BaseBuilder.Member<InfPcLiteral> databaseSubType;
        private BaseBuilder.Member<InfPcLiteral> versionNumber;
        private BaseBuilder.Member<InfPcLiteral> componentVersion;
        private BaseBuilder.Member<InfPcLiteral> crcValue;
        private BaseBuilder.Member<InfPcFlatFile> flatFile;
        private BaseBuilder.Member<InfPcXmlInfo> xmlInfo;
        /// <summary>
        /// Each sequence pairs a stored value with an optional builder; when the builder exists,
        /// BuildImpl uses its output instead of the stored sequence.
        /// </summary>
        private Sequence<InfPcGroup> groups;
        private SequenceBuilder<InfPcGroup>? groupsBuilder;
        private Sequence<InfPcNameValuePair> tableAttributes;
        private SequenceBuilder<InfPcNameValuePair>? tableAttributesBuilder;
        private Sequence<InfPcSourceField> sourceFields;
        private SequenceBuilder<InfPcSourceField>? sourceFieldsBuilder;
        private Sequence<InfPcMetadataExtension> metadataExtensions;
        private SequenceBuilder<InfPcMetadataExtension>? metadataExtensionsBuilder;

        /// <summary>
        /// When seeded from an origin, only present Options are copied, so absent members stay
        /// unset in the builder.
        /// </summary>
        public Builder(InfPcSourceElement? origin = null) : base(origin)
        {
            if (origin != null)
            {
                name.Value = origin.Name;
                if (origin.DbdName.HasValue) dbdName.Value = origin.DbdName.Value;
                if (origin.BusinessName.HasValue) businessName.Value = origin.BusinessName.Value;
                if (origin.Description.HasValue) description.Value = origin.Description.Value;
                if (origin.ObjectVersion.HasValue) objectVersion.Value = origin.ObjectVersion.Value;
                if (origin.OwnerName.HasValue) ownerName.Value = origin.OwnerName.Value;
                if (origin.IbmComp.HasValue) ibmComp.Value = origin.IbmComp.Value;
                databaseType.Value = origin.DatabaseType;
                if (origin.DatabaseSubType.HasValue) databaseSubType.Value = origin.DatabaseSubType.Value;
                if (origin.VersionNumber.HasValue) versionNumber.Value = origin.VersionNumber.Value;
                if (origin.ComponentVersion.HasValue) componentVersion.Value = origin.ComponentVersion.Value;
                if (origin.CrcValue.HasValue) crcValue.Value = origin.CrcValue.Value;
                if (origin.FlatFile.HasValue) flatFile.Value = origin.FlatFile.Value;
                if (origin.XmlInfo.HasValue) xmlInfo.Value = origin.XmlInfo.Value;
                groups = origin.Groups;
                tableAttributes = origin.TableAttributes;
                sourceFields = origin.SourceFields;
                metadataExtensions = origin.MetadataExtensions;
            }
        }

        /// <summary>
        /// Same type identifier as the node's AstType.
        /// </summary>
        public override int TypeId => InfPcConstants.SourceElement;

        public InfPcLiteral Name
        {
            get => name.Value;
            // Required member: the setter throws on null instead of storing it.
            set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
        }

        /// <summary>
        /// Returns a child builder for Name created through the given factory, working on the
        /// member slot by reference.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            name.SetBuilder(builder, this);
        }
        
        /// <summary>
        /// Proxy that reaches the name member slot by reference, so edits through it change this
        /// builder.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetNameSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.name);

        public InfPcLiteral? DbdName
        {
            get => dbdName.Value;
            // Optional member: assigning null clears it, and the built node then gets an empty
            // Option.
            set => dbdName.SetValue(value, this);
        }

        public TBuilder GetDbdNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref dbdName);
        }

        public void SetDbdNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            dbdName.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetDbdNameSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.dbdName);

        public InfPcLiteral? BusinessName
        {
            get => businessName.Value;
            set => businessName.SetValue(value, this);
        }

        public TBuilder GetBusinessNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref businessName);
        }

        public void SetBusinessNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            businessName.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetBusinessNameSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.businessName);

        public InfPcLiteral? Description
        {
            get => description.Value;
            set => description.SetValue(value, this);
        }

        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref description);
        }

        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            description.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetDescriptionSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.description);

        public InfPcLiteral? ObjectVersion
        {
            get => objectVersion.Value;
            set => objectVersion.SetValue(value, this);
        }

        public TBuilder GetObjectVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref objectVersion);
        }

        public void SetObjectVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            objectVersion.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetObjectVersionSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.objectVersion);

        public InfPcLiteral? OwnerName
        {
            get => ownerName.Value;
            set => ownerName.SetValue(value, this);
        }

        public TBuilder GetOwnerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref ownerName);
        }

        public void SetOwnerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            ownerName.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetOwnerNameSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.ownerName);

        public InfPcLiteral? IbmComp
        {
            get => ibmComp.Value;
            set => ibmComp.SetValue(value, this);
        }

        public TBuilder GetIbmCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref ibmComp);
        }

        public void SetIbmCompBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            ibmComp.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetIbmCompSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.ibmComp);

        public InfPcLiteral DatabaseType
        {
            get => databaseType.Value;
            // Required like Name: null is rejected at assignment.
            set => databaseType.SetValue(value ?? throw new ArgumentNullException("value", "DatabaseType value can't be null."), this);
        }

        public TBuilder GetDatabaseTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref databaseType);
        }

        public void SetDatabaseTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            databaseType.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetDatabaseTypeSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.databaseType);

        public InfPcLiteral? DatabaseSubType
        {
            get => databaseSubType.Value;
            set => databaseSubType.SetValue(value, this);
        }

        public TBuilder GetDatabaseSubTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref databaseSubType);
        }

        public void SetDatabaseSubTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            databaseSubType.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetDatabaseSubTypeSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.databaseSubType);

        public InfPcLiteral? VersionNumber
        {
            get => versionNumber.Value;
            set => versionNumber.SetValue(value, this);
        }

        public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref versionNumber);
        }

        public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            versionNumber.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetVersionNumberSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.versionNumber);

        public InfPcLiteral? ComponentVersion
        {
            get => componentVersion.Value;
            set => componentVersion.SetValue(value, this);
        }

        public TBuilder GetComponentVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref componentVersion);
        }

        public void SetComponentVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            componentVersion.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetComponentVersionSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.componentVersion);

        public InfPcLiteral? CrcValue
        {
            get => crcValue.Value;
            set => crcValue.SetValue(value, this);
        }

        public TBuilder GetCrcValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref crcValue);
        }

        public void SetCrcValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            crcValue.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcLiteral> GetCrcValueSlot() =>
            CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.crcValue);

        public InfPcFlatFile? FlatFile
        {
            get => flatFile.Value;
            set => flatFile.SetValue(value, this);
        }

        public TBuilder GetFlatFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcFlatFile where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref flatFile);
        }

        public void SetFlatFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcFlatFile
        {
            flatFile.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcFlatFile> GetFlatFileSlot() =>
            CreateMemberProxy<Builder, InfPcFlatFile>(this, builder => ref builder.flatFile);

        public InfPcXmlInfo? XmlInfo
        {
            get => xmlInfo.Value;
            set => xmlInfo.SetValue(value, this);
        }

        public TBuilder GetXmlInfoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcXmlInfo where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref xmlInfo);
        }

        /// <summary>
        /// Shortcut that uses XmlInfo's own factory.
        /// </summary>
        public InfPcXmlInfo.Builder GetXmlInfoBuilder()
        {
            return GetXmlInfoBuilder(InfPcXmlInfo.Factory);
        }

        public void SetXmlInfoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcXmlInfo
        {
            xmlInfo.SetBuilder(builder, this);
        }
        
        public MemberProxy<InfPcXmlInfo> GetXmlInfoSlot() =>
            CreateMemberProxy<Builder, InfPcXmlInfo>(this, builder => ref builder.xmlInfo);

        /// <summary>
        /// Created on first access from the current groups; later edits go to the builder, not the
        /// stored sequence.
        /// </summary>
        public SequenceBuilder<InfPcGroup> GroupsBuilder =>
            groupsBuilder ??= CreateSequenceBuilder(groups);

        public Sequence<InfPcGroup> Groups
        {
            get => groups;
            // Replacing the sequence drops any existing builder so its edits do not override the
            // new value, and marks the builder modified.
            set { groups = value; SetModified(); groupsBuilder = null; }
        }

        public SequenceBuilder<InfPcNameValuePair> TableAttributesBuilder =>
            tableAttributesBuilder ??= CreateSequenceBuilder(tableAttributes);

        public Sequence<InfPcNameValuePair> TableAttributes
        {
            get => tableAttributes;
            // Same reset as Groups: a new sequence discards pending builder edits.
            set { tableAttributes = value; SetModified(); tableAttributesBuilder = null; }
        }

        public SequenceBuilder<InfPcSourceField> SourceFieldsBuilder =>
            sourceFieldsBuilder ??= CreateSequenceBuilder(sourceFields);

        public Sequence<InfPcSourceField> SourceFields
        {
            get => sourceFields;
            set { sourceFields = value; SetModified(); sourceFieldsBuilder = null; }
        }

        public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder =>
            metadataExtensionsBuilder ??= CreateSequenceBuilder(metadataExtensions);

        public Sequence<InfPcMetadataExtension> MetadataExtensions
        {
            get => metadataExtensions;
            set { metadataExtensions = value; SetModified(); metadataExtensionsBuilder = null; }
        }

        /// <summary>
        /// Two paths. With an origin, the result is a tracked Copy of it. Without one, a new node
        /// comes from the emitter, and a missing required member surfaces as a builder-specific
        /// exception.
        /// </summary>
        protected override InfPcSourceElement BuildImpl()
        {
            if (Origin != null)
            {
                // Each optional member takes its child builder's output if there is one, else its
                // stored value, wrapped back into an Option. CopyTrackerToken ties the result to
                // the origin.
                return Origin.Copy(name.GetValue(), Option.New(dbdName.Builder?.Build() ?? dbdName.Value), Option.New(businessName.Builder?.Build() ?? businessName.Value), Option.New(description.Builder?.Build() ?? description.Value), Option.New(objectVersion.Builder?.Build() ?? objectVersion.Value), Option.New(ownerName.Builder?.Build() ?? ownerName.Value), Option.New(ibmComp.Builder?.Build() ?? ibmComp.Value), databaseType.GetValue(), Option.New(databaseSubType.Builder?.Build() ?? databaseSubType.Value), Option.New(versionNumber.Builder?.Build() ?? versionNumber.Value), Option.New(componentVersion.Builder?.Build() ?? componentVersion.Value), Option.New(crcValue.Builder?.Build() ?? crcValue.Value), Option.New(flatFile.Builder?.Build() ?? flatFile.Value), Option.New(xmlInfo.Builder?.Build() ?? xmlInfo.Value), groupsBuilder?.Build() ?? groups, tableAttributesBuilder?.Build() ?? tableAttributes, sourceFieldsBuilder?.Build() ?? sourceFields, metadataExtensionsBuilder?.Build() ?? metadataExtensions, CopyTrackerToken);
            }
            // Fresh build: the emitter takes name and databaseType first, then the optional
            // members and sequences.
            try
            {
                return InfPcEmit.Instance.SourceElement(name.GetValue(), databaseType.GetValue(), dbdName.Builder?.Build() ?? dbdName.Value, businessName.Builder?.Build() ?? businessName.Value, description.Builder?.Build() ?? description.Value, objectVersion.Builder?.Build() ?? objectVersion.Value, ownerName.Builder?.Build() ?? ownerName.Value, ibmComp.Builder?.Build() ?? ibmComp.Value, databaseSubType.Builder?.Build() ?? databaseSubType.Value, versionNumber.Builder?.Build() ?? versionNumber.Value, componentVersion.Builder?.Build() ?? componentVersion.Value, crcValue.Builder?.Build() ?? crcValue.Value, flatFile.Builder?.Build() ?? flatFile.Value, xmlInfo.Builder?.Build() ?? xmlInfo.Value, groupsBuilder?.Build() ?? groups, tableAttributesBuilder?.Build() ?? tableAttributes, sourceFieldsBuilder?.Build() ?? sourceFields, metadataExtensionsBuilder?.Build() ?? metadataExtensions);
            }
            catch (ArgumentNullException ex)
            {
                // Turns a null required member, e.g. DatabaseType never set, into the builder's
                // missing-member error.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
