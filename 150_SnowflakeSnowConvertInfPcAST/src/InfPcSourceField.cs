/*
 * Turns one source-field XML element into a syntax-tree node and back again, and lets that node be
 * copied, rewritten, serialized and edited. ReadFrom reads a SOURCEFIELD element with its
 * attributes and its nested SOURCEFIELD and FIELDATTRIBUTE children, and WriteTo writes the same
 * shape back out. The GetMining methods read a few of the attribute texts to report name, type,
 * size, nullability and primary-key status. A required name, 26 optional literals and two child
 * sequences keep one fixed order, and the constructors, GetSlot, Replace, the Serializer and the
 * Builder all rely on it. New nodes come from InfPcEmit.Instance; the Builder either copies an
 * origin through Copy or builds a fresh node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfPc.AST;

/// <summary>
/// Node for one field: a required name literal, 26 optional attribute literals and two child
/// sequences, 29 members in all, which matches SlotCount. The GetMining methods below are how it
/// implements IEtlMiningPort.
/// </summary>
public class InfPcSourceField : InfPcCompound, IEtlMiningPort
{
    /// <summary>
    /// GetMiningIsPrimaryKey looks for this marker as a case-insensitive substring of the KEYTYPE
    /// text, so any key type that contains it counts, for example "PRIMARY KEY" or "primary".
    /// </summary>
    private const string PrimaryKeyMarker = "PRIMARY";

    /// <summary>
    /// The one required member. ReadFrom throws when the NAME attribute is absent, MemberValidation
    /// rejects null, and the Builder's Name setter refuses null. GetMiningPortName and WriteTo read
    /// it without a null check.
    /// </summary>
    public readonly InfPcLiteral Name;
    /// <summary>
    /// Each Option member holds the literal read from the XML attribute whose upper-case name
    /// matches it, or is empty when that attribute was absent. WriteTo writes an attribute only for
    /// a member that holds a value, so on a read/write round trip an absent attribute stays absent
    /// instead of turning into an empty one.
    /// </summary>
    public readonly Option<InfPcLiteral> BusinessName;
    public readonly Option<InfPcLiteral> Description;
    public readonly Option<InfPcLiteral> DataType;
    /// <summary>
    /// The text of this member alone decides GetMiningIsPrimaryKey; no other member is consulted.
    /// </summary>
    public readonly Option<InfPcLiteral> KeyType;
    /// <summary>
    /// Both GetMiningDeclaredSize and GetMiningPrecision read this member, so the two always return
    /// the same text.
    /// </summary>
    public readonly Option<InfPcLiteral> Precision;
    /// <summary>
    /// GetMiningScale returns this text unchanged; the class never parses it as a number, so a
    /// non-numeric value passes through as it is.
    /// </summary>
    public readonly Option<InfPcLiteral> Scale;
    /// <summary>
    /// GetMiningNullable compares this text with NOTNULL; when the member is empty, the field
    /// counts as nullable.
    /// </summary>
    public readonly Option<InfPcLiteral> Nullable;
    public readonly Option<InfPcLiteral> Usage;
    public readonly Option<InfPcLiteral> UsageFlags;
    public readonly Option<InfPcLiteral> Level;
    public readonly Option<InfPcLiteral> FieldType;
    public readonly Option<InfPcLiteral> PictureText;
    public readonly Option<InfPcLiteral> Occurs;
    public readonly Option<InfPcLiteral> Redefines;
    public readonly Option<InfPcLiteral> ReferencedTable;
    public readonly Option<InfPcLiteral> ReferencedField;
    public readonly Option<InfPcLiteral> ReferencedDbd;
    public readonly Option<InfPcLiteral> Offset;
    public readonly Option<InfPcLiteral> Length;
    public readonly Option<InfPcLiteral> PhysicalOffset;
    public readonly Option<InfPcLiteral> PhysicalLength;
    public readonly Option<InfPcLiteral> FieldNumber;
    public readonly Option<InfPcLiteral> FieldProperty;
    public readonly Option<InfPcLiteral> Hidden;
    public readonly Option<InfPcLiteral> Group;
    public readonly Option<InfPcLiteral> ShiftState;
    /// <summary>
    /// Nested fields taken from child SOURCEFIELD elements. Each one is parsed by a recursive
    /// ReadFrom call, so fields can form a tree of any depth, and WriteTo recurses the same way.
    /// </summary>
    public readonly Sequence<InfPcSourceField> SourceFields;
    /// <summary>
    /// Name/value pairs taken from child FIELDATTRIBUTE elements through
    /// InfPcNameValuePair.ReadFrom; WriteTo writes them after every nested field.
    /// </summary>
    public readonly Sequence<InfPcNameValuePair> FieldAttributes;

    /// <summary>
    /// A mixed-case node name. The XML reading and writing in this class use the upper-case
    /// SOURCEFIELD element name instead.
    /// </summary>
    public const string NodeName = "SourceField";
    /// <summary>
    /// The Serializer's Key property returns this constant.
    /// </summary>
    private const long uniqueKey = 639276723730878308L;

    /// <summary>
    /// Returns the NAME text directly. Unlike the optional getters, it has no null path, so Name
    /// must be set.
    /// </summary>
    public string GetMiningPortName() => Name.Value.AsString();

    /// <summary>
    /// Returns the DATATYPE text, or null when the attribute was not given.
    /// </summary>
    public string? GetMiningDataType() => TextOf(DataType);

    /// <summary>
    /// Uses the PRECISION text as the declared size, which is the same value GetMiningPrecision
    /// returns.
    /// </summary>
    public string? GetMiningDeclaredSize() => TextOf(Precision);

    /// <summary>
    /// Returns the PRECISION text, or null when it is absent.
    /// </summary>
    public string? GetMiningPrecision() => TextOf(Precision);

    /// <summary>
    /// Returns the SCALE text, or null when it is absent.
    /// </summary>
    public string? GetMiningScale() => TextOf(Scale);

    /// <summary>
    /// A field counts as nullable unless its NULLABLE text equals NOTNULL, ignoring case. So
    /// "notnull" gives false and "NULL" gives true. A missing attribute gives null from TextOf,
    /// which is not equal to NOTNULL, so the result is true.
    /// </summary>
    public bool GetMiningNullable()
        => !string.Equals(TextOf(Nullable), "NOTNULL", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True only when KEYTYPE is present and contains the marker in any case: "PRIMARY KEY" gives
    /// true and "FOREIGN KEY" gives false. A missing attribute makes the ?. chain null, and null ==
    /// true is false, so absent means not a key.
    /// </summary>
    public bool GetMiningIsPrimaryKey()
        => TextOf(KeyType)?.Contains(PrimaryKeyMarker, StringComparison.OrdinalIgnoreCase) == true;

    /// <summary>
    /// Shared helper that turns an optional literal into its text. The null-conditional returns
    /// null when the option's Value is null instead of throwing, which is what lets every optional
    /// getter above report an absent attribute as null.
    /// </summary>
    private static string? TextOf(Option<InfPcLiteral> literal)
        => literal.Value?.Value.AsString();

    /// <summary>
    /// Reads the element the reader is positioned on into a node and leaves the reader past that
    /// element's end, which is what lets the child loop below call it recursively. Every attribute
    /// must be one of 27 known names, and NAME is required; either problem throws
    /// InvalidOperationException. The element's own name is not checked. The static new hides an
    /// inherited ReadFrom.
    /// </summary>
    public static new InfPcSourceField ReadFrom(XmlReader reader)
    {
        // One local per attribute, null until that attribute is seen. A value still null at the
        // end means the attribute was absent and becomes an empty option.
        InfPcLiteral? name = null;
        InfPcLiteral? businessName = null;
        InfPcLiteral? description = null;
        InfPcLiteral? dataType = null;
        InfPcLiteral? keyType = null;
        InfPcLiteral? precision = null;
        InfPcLiteral? scale = null;
        InfPcLiteral? nullable = null;
        InfPcLiteral? usage = null;
        InfPcLiteral? usageFlags = null;
        InfPcLiteral? level = null;
        InfPcLiteral? fieldType = null;
        InfPcLiteral? pictureText = null;
        InfPcLiteral? occurs = null;
        InfPcLiteral? redefines = null;
        InfPcLiteral? referencedTable = null;
        InfPcLiteral? referencedField = null;
        InfPcLiteral? referencedDbd = null;
        InfPcLiteral? offset = null;
        InfPcLiteral? length = null;
        InfPcLiteral? physicalOffset = null;
        InfPcLiteral? physicalLength = null;
        InfPcLiteral? fieldNumber = null;
        InfPcLiteral? fieldProperty = null;
        InfPcLiteral? hidden = null;
        InfPcLiteral? group = null;
        InfPcLiteral? shiftState = null;

        // Walks the attributes by index. Each value is turned into a literal before its name is
        // checked, so the conversion also runs for an attribute that is then rejected.
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            // Every attribute value, whatever its name, becomes a literal through the shared
            // InfPcEmit instance; no typed parsing happens at this stage.
            var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
            // Attribute names are matched exactly and are case-sensitive, so name="x" in lower
            // case falls through to the default case and throws.
            switch (reader.Name)
            {
                case "NAME":
                    name = value;
                    break;
                case "BUSINESSNAME":
                    businessName = value;
                    break;
                case "DESCRIPTION":
                    description = value;
                    break;
                case "DATATYPE":
                    dataType = value;
                    break;
                case "KEYTYPE":
                    keyType = value;
                    break;
                case "PRECISION":
                    precision = value;
                    break;
                case "SCALE":
                    scale = value;
                    break;
                case "NULLABLE":
                    nullable = value;
                    break;
                case "USAGE":
                    usage = value;
                    break;
                case "USAGE_FLAGS":
                    usageFlags = value;
                    break;
                case "LEVEL":
                    level = value;
                    break;
                case "FIELDTYPE":
                    fieldType = value;
                    break;
                case "PICTURETEXT":
                    pictureText = value;
                    break;
                case "OCCURS":
                    occurs = value;
                    break;
                case "REDEFINES":
                    redefines = value;
                    break;
                case "REFERENCEDTABLE":
                    referencedTable = value;
                    break;
                case "REFERENCEDFIELD":
                    referencedField = value;
                    break;
                case "REFERENCEDDBD":
                    referencedDbd = value;
                    break;
                case "OFFSET":
                    offset = value;
                    break;
                case "LENGTH":
                    length = value;
                    break;
                case "PHYSICALOFFSET":
                    physicalOffset = value;
                    break;
                case "PHYSICALLENGTH":
                    physicalLength = value;
                    break;
                case "FIELDNUMBER":
                    fieldNumber = value;
                    break;
                case "FIELDPROPERTY":
                    fieldProperty = value;
                    break;
                case "HIDDEN":
                    hidden = value;
                    break;
                case "GROUP":
                    group = value;
                    break;
                case "SHIFTSTATE":
                    shiftState = value;
                    break;
                // An unknown attribute aborts the whole parse, including any parent ReadFrom that
                // is recursing into this element. Unknown child elements, by contrast, are skipped
                // quietly.
                default:
                    throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
            }
        }

        // Moves the reader from the last attribute back to the element node. IsEmptyElement and
        // ReadStartElement below both need the reader on the element itself.
        reader.MoveToElement();
        // Checked only after every attribute has been read, so an unexpected attribute is reported
        // before a missing name.
        if (name is null)
        {
            throw new InvalidOperationException("Required attribute NAME is missing");
        }

        // Children are collected into two separate lists. The order between SOURCEFIELD and
        // FIELDATTRIBUTE children is therefore lost, and only the order within each kind survives.
        var sourceFields = new List<InfPcSourceField>();
        var fieldAttributes = new List<InfPcNameValuePair>();
        // A self-closing element has no end tag, so the two branches consume the element
        // differently.
        if (!reader.IsEmptyElement)
        {
            // Steps past the start tag onto the first child node.
            reader.ReadStartElement();
            // Runs until this element's own end tag. Every branch advances the reader, either
            // through a recursive read, a Skip or a Read, which is what moves the loop forward.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // The recursive call leaves the reader just after the nested element,
                        // ready for the next sibling.
                        case "SOURCEFIELD":
                            sourceFields.Add(ReadFrom(reader));
                            break;
                        case "FIELDATTRIBUTE":
                            // The pair's own ReadFrom consumes the FIELDATTRIBUTE element, in the
                            // same way the recursive call consumes a nested field.
                            fieldAttributes.Add(InfPcNameValuePair.ReadFrom(reader));
                            break;
                        // An unknown child element is skipped together with its whole subtree,
                        // without error. Nothing of it is kept, so WriteTo cannot write it back.
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    // Text, whitespace, comments and other non-element nodes are stepped over one
                    // at a time.
                    reader.Read();
                }
            }

            // Consumes this element's end tag, leaving the reader on the node after it.
            reader.ReadEndElement();
        }
        else
        {
            // For a self-closing SOURCEFIELD a single Read moves past the element, which gives the
            // same end position as the other branch.
            reader.Read();
        }

        // Each optional attribute that was not found is passed as Option Empty, and each one that
        // was found is passed as its literal. The child lists are passed as arrays, in the order
        // they were read.
        return InfPcEmit.Instance.CreateSourceField(
            name,
            businessName ?? Option<InfPcLiteral>.Empty,
            description ?? Option<InfPcLiteral>.Empty,
            dataType ?? Option<InfPcLiteral>.Empty,
            keyType ?? Option<InfPcLiteral>.Empty,
            precision ?? Option<InfPcLiteral>.Empty,
            scale ?? Option<InfPcLiteral>.Empty,
            nullable ?? Option<InfPcLiteral>.Empty,
            usage ?? Option<InfPcLiteral>.Empty,
            usageFlags ?? Option<InfPcLiteral>.Empty,
            level ?? Option<InfPcLiteral>.Empty,
            fieldType ?? Option<InfPcLiteral>.Empty,
            pictureText ?? Option<InfPcLiteral>.Empty,
            occurs ?? Option<InfPcLiteral>.Empty,
            redefines ?? Option<InfPcLiteral>.Empty,
            referencedTable ?? Option<InfPcLiteral>.Empty,
            referencedField ?? Option<InfPcLiteral>.Empty,
            referencedDbd ?? Option<InfPcLiteral>.Empty,
            offset ?? Option<InfPcLiteral>.Empty,
            length ?? Option<InfPcLiteral>.Empty,
            physicalOffset ?? Option<InfPcLiteral>.Empty,
            physicalLength ?? Option<InfPcLiteral>.Empty,
            fieldNumber ?? Option<InfPcLiteral>.Empty,
            fieldProperty ?? Option<InfPcLiteral>.Empty,
            hidden ?? Option<InfPcLiteral>.Empty,
            group ?? Option<InfPcLiteral>.Empty,
            shiftState ?? Option<InfPcLiteral>.Empty,
            sourceFields.ToArray(),
            fieldAttributes.ToArray());
    }

    /// <summary>
    /// Writes the node as a SOURCEFIELD element: NAME first, then each optional attribute that is
    /// present in declaration order, then all nested fields, then all field attributes. A node read
    /// by ReadFrom comes back with the same attributes, but its children are grouped by kind and
    /// any skipped elements are gone.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("SOURCEFIELD");
        // Requires Name to be set, because it is written without a presence check.
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        // IfSome runs the writer only when the option holds a value, so an empty member writes no
        // attribute at all rather than an empty one. Every line below follows the same pattern
        // with its own attribute name.
        BusinessName.IfSome(value => writer.WriteAttributeString("BUSINESSNAME", value.Value.AsString()));
        Description.IfSome(value => writer.WriteAttributeString("DESCRIPTION", value.Value.AsString()));
        DataType.IfSome(value => writer.WriteAttributeString("DATATYPE", value.Value.AsString()));
        KeyType.IfSome(value => writer.WriteAttributeString("KEYTYPE", value.Value.AsString()));
        Precision.IfSome(value => writer.WriteAttributeString("PRECISION", value.Value.AsString()));
        Scale.IfSome(value => writer.WriteAttributeString("SCALE", value.Value.AsString()));
        Nullable.IfSome(value => writer.WriteAttributeString("NULLABLE", value.Value.AsString()));
        Usage.IfSome(value => writer.WriteAttributeString("USAGE", value.Value.AsString()));
        UsageFlags.IfSome(value => writer.WriteAttributeString("USAGE_FLAGS", value.Value.AsString()));
        Level.IfSome(value => writer.WriteAttributeString("LEVEL", value.Value.AsString()));
        FieldType.IfSome(value => writer.WriteAttributeString("FIELDTYPE", value.Value.AsString()));
        PictureText.IfSome(value => writer.WriteAttributeString("PICTURETEXT", value.Value.AsString()));
        Occurs.IfSome(value => writer.WriteAttributeString("OCCURS", value.Value.AsString()));
        Redefines.IfSome(value => writer.WriteAttributeString("REDEFINES", value.Value.AsString()));
        ReferencedTable.IfSome(value => writer.WriteAttributeString("REFERENCEDTABLE", value.Value.AsString()));
        ReferencedField.IfSome(value => writer.WriteAttributeString("REFERENCEDFIELD", value.Value.AsString()));
        ReferencedDbd.IfSome(value => writer.WriteAttributeString("REFERENCEDDBD", value.Value.AsString()));
        Offset.IfSome(value => writer.WriteAttributeString("OFFSET", value.Value.AsString()));
        Length.IfSome(value => writer.WriteAttributeString("LENGTH", value.Value.AsString()));
        PhysicalOffset.IfSome(value => writer.WriteAttributeString("PHYSICALOFFSET", value.Value.AsString()));
        PhysicalLength.IfSome(value => writer.WriteAttributeString("PHYSICALLENGTH", value.Value.AsString()));
        FieldNumber.IfSome(value => writer.WriteAttributeString("FIELDNUMBER", value.Value.AsString()));
        FieldProperty.IfSome(value => writer.WriteAttributeString("FIELDPROPERTY", value.Value.AsString()));
        Hidden.IfSome(value => writer.WriteAttributeString("HIDDEN", value.Value.AsString()));
        Group.IfSome(value => writer.WriteAttributeString("GROUP", value.Value.AsString()));
        ShiftState.IfSome(value => writer.WriteAttributeString("SHIFTSTATE", value.Value.AsString()));

        // Nested fields recurse into this same method and produce nested SOURCEFIELD elements.
        foreach (var child in SourceFields)
        {
            child.WriteTo(writer);
        }

        // Field attributes are written after all nested fields, whatever order they had in the
        // input.
        foreach (var child in FieldAttributes)
        {
            child.WriteTo(writer);
        }

        // Closes the element; XmlWriter writes a self-closing tag when nothing was written inside
        // it.
        writer.WriteEndElement();
    }

    /// <summary>
    /// Validating constructor. MemberValidation runs inside the argument list, so it executes
    /// before the chained constructor assigns anything, and it throws for a null Name, SourceFields
    /// or FieldAttributes. Because it either returns true or throws, the default! branch is never
    /// taken. The trailing 0 selects the protected overload that does the assignments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSourceField(
        InfPcLiteral name,
        Option<InfPcLiteral> businessName,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> dataType,
        Option<InfPcLiteral> keyType,
        Option<InfPcLiteral> precision,
        Option<InfPcLiteral> scale,
        Option<InfPcLiteral> nullable,
        Option<InfPcLiteral> usage,
        Option<InfPcLiteral> usageFlags,
        Option<InfPcLiteral> level,
        Option<InfPcLiteral> fieldType,
        Option<InfPcLiteral> pictureText,
        Option<InfPcLiteral> occurs,
        Option<InfPcLiteral> redefines,
        Option<InfPcLiteral> referencedTable,
        Option<InfPcLiteral> referencedField,
        Option<InfPcLiteral> referencedDbd,
        Option<InfPcLiteral> offset,
        Option<InfPcLiteral> length,
        Option<InfPcLiteral> physicalOffset,
        Option<InfPcLiteral> physicalLength,
        Option<InfPcLiteral> fieldNumber,
        Option<InfPcLiteral> fieldProperty,
        Option<InfPcLiteral> hidden,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> shiftState,
        Sequence<InfPcSourceField> sourceFields,
        Sequence<InfPcNameValuePair> fieldAttributes)
        : this(MemberValidation(name, sourceFields, fieldAttributes) ? name : default!,
          businessName,
          description,
          dataType,
          keyType,
          precision,
          scale,
          nullable,
          usage,
          usageFlags,
          level,
          fieldType,
          pictureText,
          occurs,
          redefines,
          referencedTable,
          referencedField,
          referencedDbd,
          offset,
          length,
          physicalOffset,
          physicalLength,
          fieldNumber,
          fieldProperty,
          hidden,
          group,
          shiftState,
          sourceFields,
          fieldAttributes,
          0)
    {
    }

    /// <summary>
    /// Finds the first null among Name, SourceFields and FieldAttributes, in that order, and throws
    /// ArgumentNullException with that member's name. The 26 optional members are not checked. For
    /// example, a non-null name with null sourceFields throws naming SourceFields, even when
    /// fieldAttributes is also null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral name, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcNameValuePair> fieldAttributes)
    {
        // The nested conditional stops at the first null it meets; memberName stays null only when
        // all three members are set.
        var memberName = name == null
            ? nameof(Name) : sourceFields == null
            ? nameof(SourceFields) : fieldAttributes == null
            ? nameof(FieldAttributes)
            : null;
        if (memberName is not null)
        {
            throw new ArgumentNullException(
                memberName, $"{nameof(InfPcSourceField)} must not contain null members.");
        }

        // Returning true lets the call sit inside the conditional expression of a constructor
        // initializer, where a statement could not go.
        return true;
    }

    /// <summary>
    /// Assigning constructor with no checks. The trailing __filler int only makes its parameter
    /// list differ from the internal validating overload, which otherwise has the same parameters.
    /// The Serializer reaches it by passing 0, so deserialized nodes are built without
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSourceField(
        InfPcLiteral name,
        Option<InfPcLiteral> businessName,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> dataType,
        Option<InfPcLiteral> keyType,
        Option<InfPcLiteral> precision,
        Option<InfPcLiteral> scale,
        Option<InfPcLiteral> nullable,
        Option<InfPcLiteral> usage,
        Option<InfPcLiteral> usageFlags,
        Option<InfPcLiteral> level,
        Option<InfPcLiteral> fieldType,
        Option<InfPcLiteral> pictureText,
        Option<InfPcLiteral> occurs,
        Option<InfPcLiteral> redefines,
        Option<InfPcLiteral> referencedTable,
        Option<InfPcLiteral> referencedField,
        Option<InfPcLiteral> referencedDbd,
        Option<InfPcLiteral> offset,
        Option<InfPcLiteral> length,
        Option<InfPcLiteral> physicalOffset,
        Option<InfPcLiteral> physicalLength,
        Option<InfPcLiteral> fieldNumber,
        Option<InfPcLiteral> fieldProperty,
        Option<InfPcLiteral> hidden,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> shiftState,
        Sequence<InfPcSourceField> sourceFields,
        Sequence<InfPcNameValuePair> fieldAttributes,
        int __filler) : base(0)
    {
        // Plain field assignments. The order of these lines has no effect, unlike the member order
        // in GetSlot and the Serializer.
        this.Name = name;
        this.BusinessName = businessName;
        this.Description = description;
        this.DataType = dataType;
        this.KeyType = keyType;
        this.Precision = precision;
        this.Scale = scale;
        this.Nullable = nullable;
        this.Usage = usage;
        this.UsageFlags = usageFlags;
        this.Level = level;
        this.FieldType = fieldType;
        this.PictureText = pictureText;
        this.Occurs = occurs;
        this.Redefines = redefines;
        this.ReferencedTable = referencedTable;
        this.ReferencedField = referencedField;
        this.ReferencedDbd = referencedDbd;
        this.Offset = offset;
        this.Length = length;
        this.PhysicalOffset = physicalOffset;
        this.PhysicalLength = physicalLength;
        this.FieldNumber = fieldNumber;
        this.FieldProperty = fieldProperty;
        this.Hidden = hidden;
        this.Group = group;
        this.ShiftState = shiftState;
        this.SourceFields = sourceFields;
        this.FieldAttributes = fieldAttributes;
    }

    /// <summary>
    /// Validates in the same way as the first internal constructor, and also passes a source
    /// LocationInfo by reference to the location-aware protected constructor. In that constructor
    /// the location comes first, which keeps the two signatures apart without a filler parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSourceField(
        InfPcLiteral name,
        Option<InfPcLiteral> businessName,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> dataType,
        Option<InfPcLiteral> keyType,
        Option<InfPcLiteral> precision,
        Option<InfPcLiteral> scale,
        Option<InfPcLiteral> nullable,
        Option<InfPcLiteral> usage,
        Option<InfPcLiteral> usageFlags,
        Option<InfPcLiteral> level,
        Option<InfPcLiteral> fieldType,
        Option<InfPcLiteral> pictureText,
        Option<InfPcLiteral> occurs,
        Option<InfPcLiteral> redefines,
        Option<InfPcLiteral> referencedTable,
        Option<InfPcLiteral> referencedField,
        Option<InfPcLiteral> referencedDbd,
        Option<InfPcLiteral> offset,
        Option<InfPcLiteral> length,
        Option<InfPcLiteral> physicalOffset,
        Option<InfPcLiteral> physicalLength,
        Option<InfPcLiteral> fieldNumber,
        Option<InfPcLiteral> fieldProperty,
        Option<InfPcLiteral> hidden,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> shiftState,
        Sequence<InfPcSourceField> sourceFields,
        Sequence<InfPcNameValuePair> fieldAttributes,
        ref LocationInfo locationInfo)
        : this(ref locationInfo,
          MemberValidation(name, sourceFields, fieldAttributes) ? name : default!,
          businessName,
          description,
          dataType,
          keyType,
          precision,
          scale,
          nullable,
          usage,
          usageFlags,
          level,
          fieldType,
          pictureText,
          occurs,
          redefines,
          referencedTable,
          referencedField,
          referencedDbd,
          offset,
          length,
          physicalOffset,
          physicalLength,
          fieldNumber,
          fieldProperty,
          hidden,
          group,
          shiftState,
          sourceFields,
          fieldAttributes)
    {
    }

    /// <summary>
    /// Assigns members in the same way as the filler overload, but hands the location to the base
    /// with isError false, giving a normal node that carries a position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSourceField(
        ref LocationInfo locationInfo,
        InfPcLiteral name,
        Option<InfPcLiteral> businessName,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> dataType,
        Option<InfPcLiteral> keyType,
        Option<InfPcLiteral> precision,
        Option<InfPcLiteral> scale,
        Option<InfPcLiteral> nullable,
        Option<InfPcLiteral> usage,
        Option<InfPcLiteral> usageFlags,
        Option<InfPcLiteral> level,
        Option<InfPcLiteral> fieldType,
        Option<InfPcLiteral> pictureText,
        Option<InfPcLiteral> occurs,
        Option<InfPcLiteral> redefines,
        Option<InfPcLiteral> referencedTable,
        Option<InfPcLiteral> referencedField,
        Option<InfPcLiteral> referencedDbd,
        Option<InfPcLiteral> offset,
        Option<InfPcLiteral> length,
        Option<InfPcLiteral> physicalOffset,
        Option<InfPcLiteral> physicalLength,
        Option<InfPcLiteral> fieldNumber,
        Option<InfPcLiteral> fieldProperty,
        Option<InfPcLiteral> hidden,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> shiftState,
        Sequence<InfPcSourceField> sourceFields,
        Sequence<InfPcNameValuePair> fieldAttributes) : base(ref locationInfo, false)
    {
        // Same assignments as the filler overload. Both assignment lists must be extended together
        // when a member is added.
        this.Name = name;
        this.BusinessName = businessName;
        this.Description = description;
        this.DataType = dataType;
        this.KeyType = keyType;
        this.Precision = precision;
        this.Scale = scale;
        this.Nullable = nullable;
        this.Usage = usage;
        this.UsageFlags = usageFlags;
        this.Level = level;
        this.FieldType = fieldType;
        this.PictureText = pictureText;
        this.Occurs = occurs;
        this.Redefines = redefines;
        this.ReferencedTable = referencedTable;
        this.ReferencedField = referencedField;
        this.ReferencedDbd = referencedDbd;
        this.Offset = offset;
        this.Length = length;
        this.PhysicalOffset = physicalOffset;
        this.PhysicalLength = physicalLength;
        this.FieldNumber = fieldNumber;
        this.FieldProperty = fieldProperty;
        this.Hidden = hidden;
        this.Group = group;
        this.ShiftState = shiftState;
        this.SourceFields = sourceFields;
        this.FieldAttributes = fieldAttributes;
    }

    /// <summary>
    /// Error-node constructor built from raw text atoms. It assigns no members, so Name and both
    /// sequences stay null on such a node, and calling GetMiningPortName or WriteTo on it would
    /// dereference a null Name. NodeFactory uses it for text errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcSourceField(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor built from a location. It passes isError true and, like the text
    /// overload, leaves every member unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcSourceField(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    /// <summary>
    /// Lets a derived type choose the error flag itself while leaving all members unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSourceField(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Wraps a single PlainAtom through the base constructor; no member is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSourceField(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Type tag for this node. Builder.TypeId returns the same constant, so the two must stay
    /// equal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return InfPcConstants.SourceField; } }

    /// <summary>
    /// Exposes the 29 members by position, from 0 for Name to 28 for FieldAttributes, in the same
    /// order as the constructors, Replace and the Serializer. Name is filled through slot.Fill
    /// because it is a bare literal; options and sequences fill the slot themselves. For example,
    /// index 7 yields Nullable and index 27 yields SourceFields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Name);
            case 1: return this.BusinessName.Fill(ref slot);
            case 2: return this.Description.Fill(ref slot);
            case 3: return this.DataType.Fill(ref slot);
            case 4: return this.KeyType.Fill(ref slot);
            case 5: return this.Precision.Fill(ref slot);
            case 6: return this.Scale.Fill(ref slot);
            case 7: return this.Nullable.Fill(ref slot);
            case 8: return this.Usage.Fill(ref slot);
            case 9: return this.UsageFlags.Fill(ref slot);
            case 10: return this.Level.Fill(ref slot);
            case 11: return this.FieldType.Fill(ref slot);
            case 12: return this.PictureText.Fill(ref slot);
            case 13: return this.Occurs.Fill(ref slot);
            case 14: return this.Redefines.Fill(ref slot);
            case 15: return this.ReferencedTable.Fill(ref slot);
            case 16: return this.ReferencedField.Fill(ref slot);
            case 17: return this.ReferencedDbd.Fill(ref slot);
            case 18: return this.Offset.Fill(ref slot);
            case 19: return this.Length.Fill(ref slot);
            case 20: return this.PhysicalOffset.Fill(ref slot);
            case 21: return this.PhysicalLength.Fill(ref slot);
            case 22: return this.FieldNumber.Fill(ref slot);
            case 23: return this.FieldProperty.Fill(ref slot);
            case 24: return this.Hidden.Fill(ref slot);
            case 25: return this.Group.Fill(ref slot);
            case 26: return this.ShiftState.Fill(ref slot);
            case 27: return this.SourceFields.Fill(ref slot);
            case 28: return this.FieldAttributes.Fill(ref slot);
        }
        // Reached for any index outside 0 to 28, including negative ones.
        throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot; adding a member means changing both.
    /// </summary>
    protected override int SlotCount { [ExcludeFromCodeCoverage]get { return 29; } }

    /// <summary>
    /// Holds the factory once the Factory property has created it.
    /// </summary>
    private static NodeFactory? factory;
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcSourceField, Builder> Factory
    {
        get
        {
            // The NodeFactory is created on first access and the cached instance is returned on
            // every later call.
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Returns a new node that takes each argument that was supplied and keeps this node's member
    /// for each argument left null. The optional parameters are nullable options, so null means
    /// keep while a supplied empty option clears the member. For the name and the sequences, null
    /// also means keep, so Copy cannot clear those. The result is passed to TrackCopy before it is
    /// returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcSourceField Copy(
        InfPcLiteral? name = null,
        Option<InfPcLiteral>? businessName = null,
        Option<InfPcLiteral>? description = null,
        Option<InfPcLiteral>? dataType = null,
        Option<InfPcLiteral>? keyType = null,
        Option<InfPcLiteral>? precision = null,
        Option<InfPcLiteral>? scale = null,
        Option<InfPcLiteral>? nullable = null,
        Option<InfPcLiteral>? usage = null,
        Option<InfPcLiteral>? usageFlags = null,
        Option<InfPcLiteral>? level = null,
        Option<InfPcLiteral>? fieldType = null,
        Option<InfPcLiteral>? pictureText = null,
        Option<InfPcLiteral>? occurs = null,
        Option<InfPcLiteral>? redefines = null,
        Option<InfPcLiteral>? referencedTable = null,
        Option<InfPcLiteral>? referencedField = null,
        Option<InfPcLiteral>? referencedDbd = null,
        Option<InfPcLiteral>? offset = null,
        Option<InfPcLiteral>? length = null,
        Option<InfPcLiteral>? physicalOffset = null,
        Option<InfPcLiteral>? physicalLength = null,
        Option<InfPcLiteral>? fieldNumber = null,
        Option<InfPcLiteral>? fieldProperty = null,
        Option<InfPcLiteral>? hidden = null,
        Option<InfPcLiteral>? group = null,
        Option<InfPcLiteral>? shiftState = null,
        Sequence<InfPcSourceField>? sourceFields = null,
        Sequence<InfPcNameValuePair>? fieldAttributes = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Built through InfPcEmit.Instance, the same entry point that ReadFrom and Replace use.
        // Example: Copy(dataType: Option.New(x)) yields a node equal to this one except for
        // DataType.
        var result = InfPcEmit.Instance.CreateSourceField(
            name ?? this.Name,
            businessName.HasValue ? businessName.Value : this.BusinessName,
            description.HasValue ? description.Value : this.Description,
            dataType.HasValue ? dataType.Value : this.DataType,
            keyType.HasValue ? keyType.Value : this.KeyType,
            precision.HasValue ? precision.Value : this.Precision,
            scale.HasValue ? scale.Value : this.Scale,
            nullable.HasValue ? nullable.Value : this.Nullable,
            usage.HasValue ? usage.Value : this.Usage,
            usageFlags.HasValue ? usageFlags.Value : this.UsageFlags,
            level.HasValue ? level.Value : this.Level,
            fieldType.HasValue ? fieldType.Value : this.FieldType,
            pictureText.HasValue ? pictureText.Value : this.PictureText,
            occurs.HasValue ? occurs.Value : this.Occurs,
            redefines.HasValue ? redefines.Value : this.Redefines,
            referencedTable.HasValue ? referencedTable.Value : this.ReferencedTable,
            referencedField.HasValue ? referencedField.Value : this.ReferencedField,
            referencedDbd.HasValue ? referencedDbd.Value : this.ReferencedDbd,
            offset.HasValue ? offset.Value : this.Offset,
            length.HasValue ? length.Value : this.Length,
            physicalOffset.HasValue ? physicalOffset.Value : this.PhysicalOffset,
            physicalLength.HasValue ? physicalLength.Value : this.PhysicalLength,
            fieldNumber.HasValue ? fieldNumber.Value : this.FieldNumber,
            fieldProperty.HasValue ? fieldProperty.Value : this.FieldProperty,
            hidden.HasValue ? hidden.Value : this.Hidden,
            group.HasValue ? group.Value : this.Group,
            shiftState.HasValue ? shiftState.Value : this.ShiftState,
            sourceFields ?? this.SourceFields,
            fieldAttributes ?? this.FieldAttributes);
        // Runs after construction and before the return, with the caller's token source, or null
        // when none was given.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Rebuilds the node with ctx.Apply run on every member in slot order, so the replacer context
    /// can swap any member, whether a required literal, an option or a sequence. The result is a
    /// fresh node from InfPcEmit and this node is left as it was.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return InfPcEmit.Instance.CreateSourceField(
            ctx.Apply(this.Name),
            ctx.Apply(this.BusinessName),
            ctx.Apply(this.Description),
            ctx.Apply(this.DataType),
            ctx.Apply(this.KeyType),
            ctx.Apply(this.Precision),
            ctx.Apply(this.Scale),
            ctx.Apply(this.Nullable),
            ctx.Apply(this.Usage),
            ctx.Apply(this.UsageFlags),
            ctx.Apply(this.Level),
            ctx.Apply(this.FieldType),
            ctx.Apply(this.PictureText),
            ctx.Apply(this.Occurs),
            ctx.Apply(this.Redefines),
            ctx.Apply(this.ReferencedTable),
            ctx.Apply(this.ReferencedField),
            ctx.Apply(this.ReferencedDbd),
            ctx.Apply(this.Offset),
            ctx.Apply(this.Length),
            ctx.Apply(this.PhysicalOffset),
            ctx.Apply(this.PhysicalLength),
            ctx.Apply(this.FieldNumber),
            ctx.Apply(this.FieldProperty),
            ctx.Apply(this.Hidden),
            ctx.Apply(this.Group),
            ctx.Apply(this.ShiftState),
            ctx.Apply(this.SourceFields),
            ctx.Apply(this.FieldAttributes));
    }

    /// <summary>
    /// Factory behind the Factory property. Error nodes come from the two error constructors, and
    /// builders are seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcSourceField, Builder>
    {
        /// <summary>
        /// Builds an error node that records only a location.
        /// </summary>
        protected override InfPcSourceField CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcSourceField(ref location);
        }

        /// <summary>
        /// Builds an error node that keeps the unparsed text.
        /// </summary>
        protected override InfPcSourceField CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcSourceField(text);
        }

        /// <summary>
        /// Seeds the builder with node, so its BuildImpl takes the Copy path.
        /// </summary>
        public override Builder CreateBuilder(InfPcSourceField node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Binary serializer, exported through the System.ComponentModel.Composition Export attribute
    /// as an ISerializerDelegate. WriteChildren and CreateObject must handle the members in the
    /// same order, which is the slot order. A mismatch would make CreateObject read one member's
    /// data into another.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<InfPcSourceField>
    {
        /// <summary>
        /// Returns the class's uniqueKey constant.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(InfPcSourceField node, SerializerContext ctx)
        {
            // Name is written as a plain node, each optional member through its own Serialize, and
            // then both sequences. CreateObject reads them back in exactly this order.
            ctx.Write(node.Name);
            node.BusinessName.Serialize(ctx);
            node.Description.Serialize(ctx);
            node.DataType.Serialize(ctx);
            node.KeyType.Serialize(ctx);
            node.Precision.Serialize(ctx);
            node.Scale.Serialize(ctx);
            node.Nullable.Serialize(ctx);
            node.Usage.Serialize(ctx);
            node.UsageFlags.Serialize(ctx);
            node.Level.Serialize(ctx);
            node.FieldType.Serialize(ctx);
            node.PictureText.Serialize(ctx);
            node.Occurs.Serialize(ctx);
            node.Redefines.Serialize(ctx);
            node.ReferencedTable.Serialize(ctx);
            node.ReferencedField.Serialize(ctx);
            node.ReferencedDbd.Serialize(ctx);
            node.Offset.Serialize(ctx);
            node.Length.Serialize(ctx);
            node.PhysicalOffset.Serialize(ctx);
            node.PhysicalLength.Serialize(ctx);
            node.FieldNumber.Serialize(ctx);
            node.FieldProperty.Serialize(ctx);
            node.Hidden.Serialize(ctx);
            node.Group.Serialize(ctx);
            node.ShiftState.Serialize(ctx);
            node.SourceFields.Serialize(ctx);
            node.FieldAttributes.Serialize(ctx);
        }

        /// <summary>
        /// Reads the members back in write order and calls the constructor with the 0 filler. That
        /// is the non-validating overload, so MemberValidation is not run on deserialized members.
        /// </summary>
        protected override InfPcSourceField CreateObject(SerializerContext ctx)
        {
            return new InfPcSourceField(
                  (InfPcLiteral)ctx.Read()
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Option<InfPcLiteral>.Read(ctx)
                , Sequence<InfPcSourceField>.Read(ctx)
                , Sequence<InfPcNameValuePair>.Read(ctx)
                , 0);
        }
    }
    /// <summary>
    /// Mutable counterpart used to edit or assemble a node. Each literal member is a
    /// Member&lt;InfPcLiteral&gt; that holds either a value or a nested builder, and each sequence
    /// has an optional SequenceBuilder created on demand. BuildImpl turns this state into a node,
    /// through Copy when the builder started from an origin node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcSourceField>
    {
        /// <summary>
        /// Required member; BuildImpl reads it through GetValue on both paths.
        /// </summary>
        private Member<InfPcLiteral> name;
        /// <summary>
        /// Optional members start unset and stay unset unless the origin had a value or a setter or
        /// Set*Builder was called.
        /// </summary>
        private Member<InfPcLiteral> businessName;
        private Member<InfPcLiteral> description;
        private Member<InfPcLiteral> dataType;
        private Member<InfPcLiteral> keyType;
        private Member<InfPcLiteral> precision;
        private Member<InfPcLiteral> scale;
        private Member<InfPcLiteral> nullable;
        private Member<InfPcLiteral> usage;
        private Member<InfPcLiteral> usageFlags;
        private Member<InfPcLiteral> level;
        private Member<InfPcLiteral> fieldType;
        private Member<InfPcLiteral> pictureText;
        private Member<InfPcLiteral> occurs;
        private Member<InfPcLiteral> redefines;
        private Member<InfPcLiteral> referencedTable;
        private Member<InfPcLiteral> referencedField;
        private Member<InfPcLiteral> referencedDbd;
        private Member<InfPcLiteral> offset;
        private Member<InfPcLiteral> length;
        private Member<InfPcLiteral> physicalOffset;
        private Member<InfPcLiteral> physicalLength;
        private Member<InfPcLiteral> fieldNumber;
        private Member<InfPcLiteral> fieldProperty;
        private Member<InfPcLiteral> hidden;
        private Member<InfPcLiteral> group;
        private Member<InfPcLiteral> shiftState;
        /// <summary>
        /// Plain child sequence. Once SourceFieldsBuilder has been created, BuildImpl uses that
        /// builder's result instead of this field.
        /// </summary>
        private Sequence<InfPcSourceField> sourceFields;
        private SequenceBuilder<InfPcSourceField>? sourceFieldsBuilder;
        private Sequence<InfPcNameValuePair> fieldAttributes;
        private SequenceBuilder<InfPcNameValuePair>? fieldAttributesBuilder;

        /// <summary>
        /// Seeds state from origin: Name always, each optional member only when the origin option
        /// holds a value, and both sequences assigned directly. With a null origin every member
        /// starts unset and the sequences stay at their default.
        /// </summary>
        public Builder(InfPcSourceField? origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Assigned straight to the member's Value rather than through the Name property,
                // so seeding bypasses the property's null check and its SetValue call.
                this.name.Value = origin.Name;
                {
                    // The extra braces only scope each check. An absent origin option leaves the
                    // builder member unset, which BuildImpl treats like any other unset member.
                    if (origin.BusinessName.HasValue)
                    {
                        this.businessName.Value = origin.BusinessName.Value;
                    }
                }
                {
                    if (origin.Description.HasValue)
                    {
                        this.description.Value = origin.Description.Value;
                    }
                }
                {
                    if (origin.DataType.HasValue)
                    {
                        this.dataType.Value = origin.DataType.Value;
                    }
                }
                {
                    if (origin.KeyType.HasValue)
                    {
                        this.keyType.Value = origin.KeyType.Value;
                    }
                }
                {
                    if (origin.Precision.HasValue)
                    {
                        this.precision.Value = origin.Precision.Value;
                    }
                }
                {
                    if (origin.Scale.HasValue)
                    {
                        this.scale.Value = origin.Scale.Value;
                    }
                }
                {
                    if (origin.Nullable.HasValue)
                    {
                        this.nullable.Value = origin.Nullable.Value;
                    }
                }
                {
                    if (origin.Usage.HasValue)
                    {
                        this.usage.Value = origin.Usage.Value;
                    }
                }
                {
                    if (origin.UsageFlags.HasValue)
                    {
                        this.usageFlags.Value = origin.UsageFlags.Value;
                    }
                }
                {
                    if (origin.Level.HasValue)
                    {
                        this.level.Value = origin.Level.Value;
                    }
                }
                {
                    if (origin.FieldType.HasValue)
                    {
                        this.fieldType.Value = origin.FieldType.Value;
                    }
                }
                {
                    if (origin.PictureText.HasValue)
                    {
                        this.pictureText.Value = origin.PictureText.Value;
                    }
                }
                {
                    if (origin.Occurs.HasValue)
                    {
                        this.occurs.Value = origin.Occurs.Value;
                    }
                }
                {
                    if (origin.Redefines.HasValue)
                    {
                        this.redefines.Value = origin.Redefines.Value;
                    }
                }
                {
                    if (origin.ReferencedTable.HasValue)
                    {
                        this.referencedTable.Value = origin.ReferencedTable.Value;
                    }
                }
                {
                    if (origin.ReferencedField.HasValue)
                    {
                        this.referencedField.Value = origin.ReferencedField.Value;
                    }
                }
                {
                    if (origin.ReferencedDbd.HasValue)
                    {
                        this.referencedDbd.Value = origin.ReferencedDbd.Value;
                    }
                }
                {
                    if (origin.Offset.HasValue)
                    {
                        this.offset.Value = origin.Offset.Value;
                    }
                }
                {
                    if (origin.Length.HasValue)
                    {
                        this.length.Value = origin.Length.Value;
                    }
                }
                {
                    if (origin.PhysicalOffset.HasValue)
                    {
                        this.physicalOffset.Value = origin.PhysicalOffset.Value;
                    }
                }
                {
                    if (origin.PhysicalLength.HasValue)
                    {
                        this.physicalLength.Value = origin.PhysicalLength.Value;
                    }
                }
                {
                    if (origin.FieldNumber.HasValue)
                    {
                        this.fieldNumber.Value = origin.FieldNumber.Value;
                    }
                }
                {
                    if (origin.FieldProperty.HasValue)
                    {
                        this.fieldProperty.Value = origin.FieldProperty.Value;
                    }
                }
                {
                    if (origin.Hidden.HasValue)
                    {
                        this.hidden.Value = origin.Hidden.Value;
                    }
                }
                {
                    if (origin.Group.HasValue)
                    {
                        this.group.Value = origin.Group.Value;
                    }
                }
                {
                    if (origin.ShiftState.HasValue)
                    {
                        this.shiftState.Value = origin.ShiftState.Value;
                    }
                }
                // The sequences are assigned as they are. No sequence builder exists yet, so
                // SourceFieldsBuilder or FieldAttributesBuilder will start from the origin's
                // sequence when first used.
                this.sourceFields = origin.SourceFields;
                this.fieldAttributes = origin.FieldAttributes;
            }
        }

        /// <summary>
        /// Must match AstType on the node.
        /// </summary>
        public override int TypeId { get { return InfPcConstants.SourceField; } }
        /// <summary>
        /// The only setter that rejects null, matching the required NAME attribute; the optional
        /// setters pass null straight to SetValue.
        /// </summary>
        public InfPcLiteral Name
        {
            get { return name.Value; }
            set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
        }
        /// <summary>
        /// Gets the nested builder for Name from the given factory through the base GetBuilder.
        /// Every Get*Builder below works the same way for its own member.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref name); }
        /// <summary>
        /// Installs a nested builder for the member. For the optional members, BuildImpl prefers a
        /// nested builder's result over a stored value.
        /// </summary>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { name.SetBuilder(builder, this); }
        /// <summary>
        /// Returns a MemberProxy that reaches the name field through a ref-returning lambda, so the
        /// proxy reads and writes this builder's member in place. Each Get*Slot below does the same
        /// for its member.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetNameSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.name);
        }
        public InfPcLiteral? BusinessName
        {
            get { return businessName.Value; }
            set { businessName.SetValue(value, this); }
        }
        public TBuilder GetBusinessNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref businessName); }
        public void SetBusinessNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { businessName.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetBusinessNameSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.businessName);
        }
        public InfPcLiteral? Description
        {
            get { return description.Value; }
            set { description.SetValue(value, this); }
        }
        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref description); }
        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { description.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetDescriptionSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.description);
        }
        /// <summary>
        /// The built node returns this text from GetMiningDataType.
        /// </summary>
        public InfPcLiteral? DataType
        {
            get { return dataType.Value; }
            set { dataType.SetValue(value, this); }
        }
        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref dataType); }
        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { dataType.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetDataTypeSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.dataType);
        }
        /// <summary>
        /// Editing KeyType changes what GetMiningIsPrimaryKey reports on the built node.
        /// </summary>
        public InfPcLiteral? KeyType
        {
            get { return keyType.Value; }
            set { keyType.SetValue(value, this); }
        }
        public TBuilder GetKeyTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref keyType); }
        public void SetKeyTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { keyType.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetKeyTypeSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.keyType);
        }
        /// <summary>
        /// The built node reports this value from both GetMiningPrecision and
        /// GetMiningDeclaredSize.
        /// </summary>
        public InfPcLiteral? Precision
        {
            get { return precision.Value; }
            set { precision.SetValue(value, this); }
        }
        public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref precision); }
        public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { precision.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetPrecisionSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.precision);
        }
        public InfPcLiteral? Scale
        {
            get { return scale.Value; }
            set { scale.SetValue(value, this); }
        }
        public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref scale); }
        public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { scale.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetScaleSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.scale);
        }
        /// <summary>
        /// Setting a literal whose text is NOTNULL in any case makes the built node's
        /// GetMiningNullable return false.
        /// </summary>
        public InfPcLiteral? Nullable
        {
            get { return nullable.Value; }
            set { nullable.SetValue(value, this); }
        }
        public TBuilder GetNullableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref nullable); }
        public void SetNullableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { nullable.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetNullableSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.nullable);
        }
        public InfPcLiteral? Usage
        {
            get { return usage.Value; }
            set { usage.SetValue(value, this); }
        }
        public TBuilder GetUsageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref usage); }
        public void SetUsageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { usage.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetUsageSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.usage);
        }
        public InfPcLiteral? UsageFlags
        {
            get { return usageFlags.Value; }
            set { usageFlags.SetValue(value, this); }
        }
        public TBuilder GetUsageFlagsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref usageFlags); }
        public void SetUsageFlagsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { usageFlags.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetUsageFlagsSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.usageFlags);
        }
        public InfPcLiteral? Level
        {
            get { return level.Value; }
            set { level.SetValue(value, this); }
        }
        public TBuilder GetLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref level); }
        public void SetLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { level.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetLevelSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.level);
        }
        public InfPcLiteral? FieldType
        {
            get { return fieldType.Value; }
            set { fieldType.SetValue(value, this); }
        }
        public TBuilder GetFieldTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref fieldType); }
        public void SetFieldTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { fieldType.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetFieldTypeSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.fieldType);
        }
        public InfPcLiteral? PictureText
        {
            get { return pictureText.Value; }
            set { pictureText.SetValue(value, this); }
        }
        public TBuilder GetPictureTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref pictureText); }
        public void SetPictureTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { pictureText.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetPictureTextSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.pictureText);
        }
        public InfPcLiteral? Occurs
        {
            get { return occurs.Value; }
            set { occurs.SetValue(value, this); }
        }
        public TBuilder GetOccursBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref occurs); }
        public void SetOccursBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { occurs.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetOccursSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.occurs);
        }
        public InfPcLiteral? Redefines
        {
            get { return redefines.Value; }
            set { redefines.SetValue(value, this); }
        }
        public TBuilder GetRedefinesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref redefines); }
        public void SetRedefinesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { redefines.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetRedefinesSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.redefines);
        }
        public InfPcLiteral? ReferencedTable
        {
            get { return referencedTable.Value; }
            set { referencedTable.SetValue(value, this); }
        }
        public TBuilder GetReferencedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref referencedTable); }
        public void SetReferencedTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { referencedTable.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetReferencedTableSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.referencedTable);
        }
        public InfPcLiteral? ReferencedField
        {
            get { return referencedField.Value; }
            set { referencedField.SetValue(value, this); }
        }
        public TBuilder GetReferencedFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref referencedField); }
        public void SetReferencedFieldBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { referencedField.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetReferencedFieldSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.referencedField);
        }
        public InfPcLiteral? ReferencedDbd
        {
            get { return referencedDbd.Value; }
            set { referencedDbd.SetValue(value, this); }
        }
        public TBuilder GetReferencedDbdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref referencedDbd); }
        public void SetReferencedDbdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { referencedDbd.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetReferencedDbdSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.referencedDbd);
        }
        public InfPcLiteral? Offset
        {
            get { return offset.Value; }
            set { offset.SetValue(value, this); }
        }
        public TBuilder GetOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref offset); }
        public void SetOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { offset.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetOffsetSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.offset);
        }
        public InfPcLiteral? Length
        {
            get { return length.Value; }
            set { length.SetValue(value, this); }
        }
        public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref length); }
        public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { length.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetLengthSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.length);
        }
        public InfPcLiteral? PhysicalOffset
        {
            get { return physicalOffset.Value; }
            set { physicalOffset.SetValue(value, this); }
        }
        public TBuilder GetPhysicalOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref physicalOffset); }
        public void SetPhysicalOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { physicalOffset.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetPhysicalOffsetSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.physicalOffset);
        }
        public InfPcLiteral? PhysicalLength
        {
            get { return physicalLength.Value; }
            set { physicalLength.SetValue(value, this); }
        }
        public TBuilder GetPhysicalLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref physicalLength); }
        public void SetPhysicalLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { physicalLength.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetPhysicalLengthSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.physicalLength);
        }
        public InfPcLiteral? FieldNumber
        {
            get { return fieldNumber.Value; }
            set { fieldNumber.SetValue(value, this); }
        }
        public TBuilder GetFieldNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref fieldNumber); }
        public void SetFieldNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { fieldNumber.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetFieldNumberSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.fieldNumber);
        }
        public InfPcLiteral? FieldProperty
        {
            get { return fieldProperty.Value; }
            set { fieldProperty.SetValue(value, this); }
        }
        public TBuilder GetFieldPropertyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref fieldProperty); }
        public void SetFieldPropertyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { fieldProperty.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetFieldPropertySlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.fieldProperty);
        }
        public InfPcLiteral? Hidden
        {
            get { return hidden.Value; }
            set { hidden.SetValue(value, this); }
        }
        public TBuilder GetHiddenBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref hidden); }
        public void SetHiddenBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { hidden.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetHiddenSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.hidden);
        }
        public InfPcLiteral? Group
        {
            get { return group.Value; }
            set { group.SetValue(value, this); }
        }
        public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref group); }
        public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { group.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetGroupSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.group);
        }
        public InfPcLiteral? ShiftState
        {
            get { return shiftState.Value; }
            set { shiftState.SetValue(value, this); }
        }
        public TBuilder GetShiftStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref shiftState); }
        public void SetShiftStateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { shiftState.SetBuilder(builder, this); }
        public MemberProxy<InfPcLiteral> GetShiftStateSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, (builder) => ref builder.shiftState);
        }
        /// <summary>
        /// Created on first access from the current sourceFields. Later edits go through this
        /// builder, and BuildImpl builds it in place of the plain field.
        /// </summary>
        public SequenceBuilder<InfPcSourceField> SourceFieldsBuilder => sourceFieldsBuilder ?? (sourceFieldsBuilder = CreateSequenceBuilder(this.sourceFields));
        public Sequence<InfPcSourceField> SourceFields
        {
            get { return sourceFields; }
            // Replacing the sequence marks the builder modified and drops any sequence builder.
            // Edits made through an earlier SourceFieldsBuilder are therefore discarded, and the
            // next access starts from the new sequence.
            set
            {
                this.sourceFields = value;
                SetModified();
                sourceFieldsBuilder = null;
            }
        }
        /// <summary>
        /// Works like SourceFieldsBuilder, but for the field attribute list.
        /// </summary>
        public SequenceBuilder<InfPcNameValuePair> FieldAttributesBuilder => fieldAttributesBuilder ?? (fieldAttributesBuilder = CreateSequenceBuilder(this.fieldAttributes));
        public Sequence<InfPcNameValuePair> FieldAttributes
        {
            get { return fieldAttributes; }
            // Follows the same replace-and-reset rule as SourceFields: edits pending in an older
            // FieldAttributesBuilder are lost.
            set
            {
                this.fieldAttributes = value;
                SetModified();
                fieldAttributesBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, builds through Origin.Copy and tracks the copy with CopyTrackerToken.
        /// Without one, builds a fresh node through InfPcEmit.Instance.SourceField and turns an
        /// ArgumentNullException from that call into the builder's missing-member exception. On
        /// both paths each optional member and sequence takes its nested builder's result first and
        /// falls back to the stored value.
        /// </summary>
        protected override InfPcSourceField BuildImpl()
        {
            if (Origin != null)
            {
                // Every optional member is wrapped in Option.New and passed explicitly, so each
                // Copy argument is supplied. No member falls back to the origin's value inside
                // Copy; the builder's state alone decides each one.
                return Origin.Copy(
                name.GetValue(),
                    businessName: Option.New(this.businessName.Builder?.Build() ?? this.businessName.Value),
                    description: Option.New(this.description.Builder?.Build() ?? this.description.Value),
                    dataType: Option.New(this.dataType.Builder?.Build() ?? this.dataType.Value),
                    keyType: Option.New(this.keyType.Builder?.Build() ?? this.keyType.Value),
                    precision: Option.New(this.precision.Builder?.Build() ?? this.precision.Value),
                    scale: Option.New(this.scale.Builder?.Build() ?? this.scale.Value),
                    nullable: Option.New(this.nullable.Builder?.Build() ?? this.nullable.Value),
                    usage: Option.New(this.usage.Builder?.Build() ?? this.usage.Value),
                    usageFlags: Option.New(this.usageFlags.Builder?.Build() ?? this.usageFlags.Value),
                    level: Option.New(this.level.Builder?.Build() ?? this.level.Value),
                    fieldType: Option.New(this.fieldType.Builder?.Build() ?? this.fieldType.Value),
                    pictureText: Option.New(this.pictureText.Builder?.Build() ?? this.pictureText.Value),
                    occurs: Option.New(this.occurs.Builder?.Build() ?? this.occurs.Value),
                    redefines: Option.New(this.redefines.Builder?.Build() ?? this.redefines.Value),
                    referencedTable: Option.New(this.referencedTable.Builder?.Build() ?? this.referencedTable.Value),
                    referencedField: Option.New(this.referencedField.Builder?.Build() ?? this.referencedField.Value),
                    referencedDbd: Option.New(this.referencedDbd.Builder?.Build() ?? this.referencedDbd.Value),
                    offset: Option.New(this.offset.Builder?.Build() ?? this.offset.Value),
                    length: Option.New(this.length.Builder?.Build() ?? this.length.Value),
                    physicalOffset: Option.New(this.physicalOffset.Builder?.Build() ?? this.physicalOffset.Value),
                    physicalLength: Option.New(this.physicalLength.Builder?.Build() ?? this.physicalLength.Value),
                    fieldNumber: Option.New(this.fieldNumber.Builder?.Build() ?? this.fieldNumber.Value),
                    fieldProperty: Option.New(this.fieldProperty.Builder?.Build() ?? this.fieldProperty.Value),
                    hidden: Option.New(this.hidden.Builder?.Build() ?? this.hidden.Value),
                    group: Option.New(this.group.Builder?.Build() ?? this.group.Value),
                    shiftState: Option.New(this.shiftState.Builder?.Build() ?? this.shiftState.Value),
                    sourceFields: sourceFieldsBuilder?.Build() ?? sourceFields,
                    fieldAttributes: fieldAttributesBuilder?.Build() ?? fieldAttributes,
                    trackerTokenSource: this.CopyTrackerToken);
            }
            // Only this path catches ArgumentNullException; on the Copy path above such an
            // exception propagates unchanged.
            try
            {
                return InfPcEmit.Instance.SourceField(
                  name.GetValue(),
                    businessName.Builder?.Build() ?? this.businessName.Value,
                    description.Builder?.Build() ?? this.description.Value,
                    dataType.Builder?.Build() ?? this.dataType.Value,
                    keyType.Builder?.Build() ?? this.keyType.Value,
                    precision.Builder?.Build() ?? this.precision.Value,
                    scale.Builder?.Build() ?? this.scale.Value,
                    nullable.Builder?.Build() ?? this.nullable.Value,
                    usage.Builder?.Build() ?? this.usage.Value,
                    usageFlags.Builder?.Build() ?? this.usageFlags.Value,
                    level.Builder?.Build() ?? this.level.Value,
                    fieldType.Builder?.Build() ?? this.fieldType.Value,
                    pictureText.Builder?.Build() ?? this.pictureText.Value,
                    occurs.Builder?.Build() ?? this.occurs.Value,
                    redefines.Builder?.Build() ?? this.redefines.Value,
                    referencedTable.Builder?.Build() ?? this.referencedTable.Value,
                    referencedField.Builder?.Build() ?? this.referencedField.Value,
                    referencedDbd.Builder?.Build() ?? this.referencedDbd.Value,
                    offset.Builder?.Build() ?? this.offset.Value,
                    length.Builder?.Build() ?? this.length.Value,
                    physicalOffset.Builder?.Build() ?? this.physicalOffset.Value,
                    physicalLength.Builder?.Build() ?? this.physicalLength.Value,
                    fieldNumber.Builder?.Build() ?? this.fieldNumber.Value,
                    fieldProperty.Builder?.Build() ?? this.fieldProperty.Value,
                    hidden.Builder?.Build() ?? this.hidden.Value,
                    group.Builder?.Build() ?? this.group.Value,
                    shiftState.Builder?.Build() ?? this.shiftState.Value,
                    sourceFieldsBuilder?.Build() ?? sourceFields,
                    fieldAttributesBuilder?.Build() ?? fieldAttributes
                );
            }
            catch (ArgumentNullException e)
            {
                // Throws the exception that GetMissingMemberException builds from the original
                // ArgumentNullException, so the caller sees the builder-level error rather than
                // the raw one.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
