/*
 * Represents one transformation port as an immutable syntax-tree node that maps to an XML element
 * TRANSFORMFIELD, with one attribute per member and nested TRANSFORMFIELDATTR name/value children.
 * ReadFrom parses the attributes by name, requires NAME, DATATYPE, PORTTYPE and PRECISION, and
 * passes the results to InfPcEmit.Instance to create the node; WriteTo emits the same element
 * again. The node also answers ETL mining queries, deriving port roles from substrings of PORTTYPE
 * and possible lookup calls from the EXPRESSION text. GetSlot, Replace, the Builder and the
 * Serializer's write and read all list the 25 members in one fixed order, and those lists must
 * stay aligned when a member is added or moved.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfPc.AST;

public partial class InfPcTransformField : InfPcCompound, IEtlMiningFlowPort, IEtlMiningDerivedPort
{
    #region Public properties   
    /// <summary>
    /// The four required members are never null on a node built through the validating
    /// constructors, because MemberValidation throws first.
    /// </summary>
    public readonly InfPcLiteral Name;
    public readonly InfPcLiteral DataType;
    public readonly InfPcLiteral PortType;
    public readonly InfPcLiteral Precision;
    /// <summary>
    /// Optional members are Option values, so an absent XML attribute is an empty Option rather
    /// than a null field.
    /// </summary>
    public readonly Option<InfPcLiteral> Description;
    public readonly Option<InfPcLiteral> Scale;
    public readonly Option<InfPcLiteral> PictureText;
    public readonly Option<InfPcLiteral> DefaultValue;
    public readonly Option<InfPcLiteral> Expression;
    public readonly Option<InfPcLiteral> ExpressionType;
    public readonly Option<InfPcLiteral> ExpressionDescription;
    public readonly Option<InfPcLiteral> FieldNumber;
    public readonly Option<InfPcLiteral> RefSourceField;
    public readonly Option<InfPcLiteral> MappletGroup;
    public readonly Option<InfPcLiteral> RefField;
    public readonly Option<InfPcLiteral> RefTransformation;
    public readonly Option<InfPcLiteral> RefInstanceType;
    public readonly Option<InfPcLiteral> SequenceGeneratorValue;
    public readonly Option<InfPcLiteral> Group;
    public readonly Option<InfPcLiteral> OutputGroup;
    public readonly Option<InfPcLiteral> IsSortKey;
    public readonly Option<InfPcLiteral> SortDirection;
    public readonly Option<InfPcLiteral> IgnoreNullInputs;
    public readonly Option<InfPcLiteral> IgnoreInCompare;
    /// <summary>
    /// Child name/value pairs, kept in document order; an element without TRANSFORMFIELDATTR
    /// children yields an empty sequence rather than null.
    /// </summary>
    public readonly Sequence<InfPcNameValuePair> TransformFieldAttrs;
    #endregion

    #region ETL mining interfaces

    /// <summary>
    /// Reads the required literal directly, with no null guard, relying on Name having passed
    /// validation.
    /// </summary>
    public string GetMiningPortName() => Name.Value.AsString();
    public string GetMiningDataType() => DataType.Value.AsString();
    /// <summary>
    /// Declared size and precision are both taken from PRECISION; this node has no separate size
    /// attribute.
    /// </summary>
    public string GetMiningDeclaredSize() => Precision.Value.AsString();
    public string GetMiningPrecision() => Precision.Value.AsString();
    /// <summary>
    /// Scale is optional, so it goes through TextOf and yields null when SCALE was absent.
    /// </summary>
    public string GetMiningScale() => TextOf(Scale);
    public bool GetMiningNullable() => true; // Informatica transformation ports are always nullable.
    /// <summary>
    /// These answers are fixed for every port, whatever attributes were read.
    /// </summary>
    public bool GetMiningIsPrimaryKey() => false;
    public string GetMiningExpression() => TextOf(Expression);
    public bool GetMiningIsReplacement() => false;
    public string GetMiningLineageKey() => null;

    /// <summary>
    /// Builds a flag set by testing each direction token as a case-insensitive substring of
    /// PORTTYPE. For example, "INPUT/OUTPUT" yields Input|Output, "LOOKUP/RETURN" yields
    /// Lookup|Return, and "output" yields Output alone. Unknown text yields None.
    /// </summary>
    public EtlMiningPortRoles GetMiningPortRoles()
    {
        var portType = PortType.Value.AsString();
        // AsString can return null for the literal, and Contains cannot be called on a null
        // string, so that case yields no roles.
        if (portType is null)
        {
            return EtlMiningPortRoles.None;
        }

        // Each role is OR-ed in independently, so one port can carry several roles at once.
        var roles = EtlMiningPortRoles.None;
        if (portType.Contains(InputPortTypeToken, StringComparison.OrdinalIgnoreCase))
        {
            roles |= EtlMiningPortRoles.Input;
        }

        if (portType.Contains(OutputPortTypeToken, StringComparison.OrdinalIgnoreCase))
        {
            roles |= EtlMiningPortRoles.Output;
        }

        if (portType.Contains(LookupPortTypeToken, StringComparison.OrdinalIgnoreCase))
        {
            roles |= EtlMiningPortRoles.Lookup;
        }

        if (portType.Contains(ReturnPortTypeToken, StringComparison.OrdinalIgnoreCase))
        {
            roles |= EtlMiningPortRoles.Return;
        }

        return roles;
    }

    /// <summary>
    /// The alias is the REF_FIELD text, or null when the attribute is absent.
    /// </summary>
    public string GetMiningAliasOf() => TextOf(RefField);

    /// <summary>
    /// Reports true when the expression mentions the lookup marker anywhere, in any case. For
    /// example, an expression starting with ":lkp.LKP_X(ID)" gives true. An absent expression gives
    /// false.
    /// </summary>
    public bool GetMiningMayCallReference()
    {
        var expression = TextOf(Expression);
        return expression is not null
               && expression.IndexOf(LookupCallMarker, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Returns the literal value, or null when the option is empty.
    /// </summary>
    private static string TextOf(Option<InfPcLiteral> literal)
    {
        // Option.Value is null for an empty option, so the literal is unwrapped only when present.
        var value = literal.Value;
        return value is null ? null : value.Value.AsString();
    }
    #endregion

    #region Static methods
    /// <summary>
    /// The new modifier hides the base class's NodeName with this node's own name.
    /// </summary>
    public new const string NodeName = "TransformField";
    // The port direction is stored as a free-text token inside the PORTTYPE attribute, e.g.
    // PORTTYPE="INPUT/OUTPUT" or PORTTYPE="LOOKUP/RETURN", so containment is tested per token.
    private const string InputPortTypeToken = "INPUT";
    private const string OutputPortTypeToken = "OUTPUT";
    private const string LookupPortTypeToken = "LOOKUP";
    private const string ReturnPortTypeToken = "RETURN";
    // ":LKP" marks a port whose EXPRESSION calls a Lookup transformation through ":LKP.<name>".
    private const string LookupCallMarker = ":LKP";
    /// <summary>
    /// Constant returned as Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723730914058L;
    /// <summary>
    /// Parses one TRANSFORMFIELD element, starting with the reader on the element's start tag and
    /// leaving it just past the element. Any unknown attribute or child element throws
    /// InvalidOperationException, so the schema accepted here must grow together with the switch
    /// statements.
    /// </summary>
    public static InfPcTransformField ReadFrom(XmlReader reader)
    {
        // Null marks "attribute not seen". The required check below and the Option conversions in
        // the final call both depend on this.
        InfPcLiteral name = null, dataType = null, portType = null, precision = null;
        InfPcLiteral description = null, scale = null, pictureText = null, defaultValue = null;
        InfPcLiteral expression = null, expressionType = null, expressionDescription = null;
        InfPcLiteral fieldNumber = null, refSourceField = null, mappletGroup = null, refField = null;
        InfPcLiteral refTransformation = null, refInstanceType = null, sequenceGeneratorValue = null;
        InfPcLiteral group = null, outputGroup = null, isSortKey = null, sortDirection = null;
        InfPcLiteral ignoreNullInputs = null, ignoreInCompare = null;
        var transformFieldAttrs = new System.Collections.Generic.List<InfPcNameValuePair>();
        // Every attribute value becomes a literal before its name is known, so the conversion is
        // the same for all members.
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
            case "NAME": name = literal; break;
            case "DESCRIPTION": description = literal; break;
            case "DATATYPE": dataType = literal; break;
            case "PORTTYPE": portType = literal; break;
            case "PRECISION": precision = literal; break;
            case "SCALE": scale = literal; break;
            case "PICTURETEXT": pictureText = literal; break;
            case "DEFAULTVALUE": defaultValue = literal; break;
            case "EXPRESSION": expression = literal; break;
            case "EXPRESSIONTYPE": expressionType = literal; break;
            case "EXPRESSION_DESCRIPTION": expressionDescription = literal; break;
            case "FIELDNUMBER": fieldNumber = literal; break;
            case "REF_FIELD": refField = literal; break;
            case "GROUP": group = literal; break;
            case "ISSORTKEY": isSortKey = literal; break;
            case "REF_SOURCE_FIELD": refSourceField = literal; break;
            case "MAPPLETGROUP": mappletGroup = literal; break;
            case "REF_TRANSFORMATION": refTransformation = literal; break;
            case "REF_INSTANCETYPE": refInstanceType = literal; break;
            case "SEQUENCE_GENERATOR_VALUE": sequenceGeneratorValue = literal; break;
            case "OUTPUTGROUP": outputGroup = literal; break;
            case "SORTDIRECTION": sortDirection = literal; break;
            case "IGNORE_NULL_INPUTS": ignoreNullInputs = literal; break;
            case "IGNORE_IN_COMPARE": ignoreInCompare = literal; break;
            default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }
        // Returns the reader from the last attribute to the element node, so that IsEmptyElement
        // and Read below act on the element itself.
        reader.MoveToElement();
        // Only the four required attributes are checked here; every other attribute may be
        // missing.
        if (name is null || dataType is null || portType is null || precision is null)
        {
            throw new InvalidOperationException("Missing required attributes for TransformField");
        }
        // A self-closing element has no end tag, so it takes a single Read; otherwise children are
        // consumed up to the matching EndElement.
        if (!reader.IsEmptyElement)
        {
            // Moves from the start tag to its first child node.
            reader.Read(); // read the next node
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // The loop does not advance after a TRANSFORMFIELDATTR, so
                // InfPcNameValuePair.ReadFrom must consume its whole element, or this loop would
                // read the same child forever.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                    case "TRANSFORMFIELDATTR":
                        transformFieldAttrs.Add(InfPcNameValuePair.ReadFrom(reader));
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected element " + reader.Name);
                    }
                }
                else
                {
                    // Whitespace, comments and text between child elements are stepped over one
                    // node at a time.
                    reader.Read(); // skip the other node types
                }
            }
            // Consumes the closing tag, which leaves the reader on the next sibling, the same
            // position the empty-element branch reaches.
            reader.ReadEndElement();
        }
        else
        {
            reader.Read(); // read the next node
        }
        // Missing optional attributes become empty Options, and the collected pairs are turned
        // into an array for the node's sequence.
        return InfPcEmit.Instance.CreateTransformField(name, dataType, portType, precision, description ?? Option<InfPcLiteral>.Empty, scale ?? Option<InfPcLiteral>.Empty, pictureText ?? Option<InfPcLiteral>.Empty, defaultValue ?? Option<InfPcLiteral>.Empty, expression ?? Option<InfPcLiteral>.Empty, expressionType ?? Option<InfPcLiteral>.Empty, expressionDescription ?? Option<InfPcLiteral>.Empty, fieldNumber ?? Option<InfPcLiteral>.Empty, refSourceField, mappletGroup, refField ?? Option<InfPcLiteral>.Empty, refTransformation, refInstanceType, sequenceGeneratorValue, group ?? Option<InfPcLiteral>.Empty, outputGroup, isSortKey, sortDirection, ignoreNullInputs, ignoreInCompare, transformFieldAttrs.ToArray());
    }

    /// <summary>
    /// Writes the required attributes first, then each optional one only when present, then one
    /// TRANSFORMFIELDATTR per pair. The attribute order differs from the switch in ReadFrom, which
    /// is harmless because ReadFrom matches attributes by name.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("TRANSFORMFIELD");
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        writer.WriteAttributeString("DATATYPE", DataType.Value.AsString());
        writer.WriteAttributeString("PORTTYPE", PortType.Value.AsString());
        writer.WriteAttributeString("PRECISION", Precision.Value.AsString());
        // IfSome runs the writer only for a present value, so an empty option produces no
        // attribute at all rather than an empty one.
        Description.IfSome(val => writer.WriteAttributeString("DESCRIPTION", val.Value.AsString()));
        Scale.IfSome(val => writer.WriteAttributeString("SCALE", val.Value.AsString()));
        PictureText.IfSome(val => writer.WriteAttributeString("PICTURETEXT", val.Value.AsString()));
        DefaultValue.IfSome(val => writer.WriteAttributeString("DEFAULTVALUE", val.Value.AsString()));
        Expression.IfSome(val => writer.WriteAttributeString("EXPRESSION", val.Value.AsString()));
        ExpressionType.IfSome(val => writer.WriteAttributeString("EXPRESSIONTYPE", val.Value.AsString()));
        ExpressionDescription.IfSome(val => writer.WriteAttributeString("EXPRESSION_DESCRIPTION", val.Value.AsString()));
        FieldNumber.IfSome(val => writer.WriteAttributeString("FIELDNUMBER", val.Value.AsString()));
        RefField.IfSome(val => writer.WriteAttributeString("REF_FIELD", val.Value.AsString()));
        Group.IfSome(val => writer.WriteAttributeString("GROUP", val.Value.AsString()));
        IsSortKey.IfSome(val => writer.WriteAttributeString("ISSORTKEY", val.Value.AsString()));
        RefSourceField.IfSome(val => writer.WriteAttributeString("REF_SOURCE_FIELD", val.Value.AsString()));
        MappletGroup.IfSome(val => writer.WriteAttributeString("MAPPLETGROUP", val.Value.AsString()));
        RefTransformation.IfSome(val => writer.WriteAttributeString("REF_TRANSFORMATION", val.Value.AsString()));
        RefInstanceType.IfSome(val => writer.WriteAttributeString("REF_INSTANCETYPE", val.Value.AsString()));
        SequenceGeneratorValue.IfSome(val => writer.WriteAttributeString("SEQUENCE_GENERATOR_VALUE", val.Value.AsString()));
        OutputGroup.IfSome(val => writer.WriteAttributeString("OUTPUTGROUP", val.Value.AsString()));
        SortDirection.IfSome(val => writer.WriteAttributeString("SORTDIRECTION", val.Value.AsString()));
        IgnoreInCompare.IfSome(val => writer.WriteAttributeString("IGNORE_IN_COMPARE", val.Value.AsString()));
        IgnoreNullInputs.IfSome(val => writer.WriteAttributeString("IGNORE_NULL_INPUTS", val.Value.AsString()));
        // Each pair is written as a child with NAME and VALUE attributes.
        foreach (var p in TransformFieldAttrs)
        {
            writer.WriteStartElement("TRANSFORMFIELDATTR");
            writer.WriteAttributeString("NAME", p.Name.Value.AsString());
            writer.WriteAttributeString("VALUE", p.Value.Value.AsString());
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    #endregion

    #region Protected constructors

#pragma warning disable CS8618
    /// <summary>
    /// Runs MemberValidation inside the constructor chain so that null checks happen before any
    /// field is assigned. It returns true or throws, so name is always passed through unchanged,
    /// and the trailing 0 selects the non-validating overload below.
    /// </summary>
    internal InfPcTransformField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, Option<InfPcLiteral> description, Option<InfPcLiteral> scale, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> expression, Option<InfPcLiteral> expressionType, Option<InfPcLiteral> expressionDescription, Option<InfPcLiteral> fieldNumber, Option<InfPcLiteral> refSourceField, Option<InfPcLiteral> mappletGroup, Option<InfPcLiteral> refField, Option<InfPcLiteral> refTransformation, Option<InfPcLiteral> refInstanceType, Option<InfPcLiteral> sequenceGeneratorValue, Option<InfPcLiteral> group, Option<InfPcLiteral> outputGroup, Option<InfPcLiteral> isSortKey, Option<InfPcLiteral> sortDirection, Option<InfPcLiteral> ignoreNullInputs, Option<InfPcLiteral> ignoreInCompare, Sequence<InfPcNameValuePair> transformFieldAttrs) : this(MemberValidation(name, dataType, portType, precision, transformFieldAttrs) ? name : null, dataType, portType, precision, description, scale, pictureText, defaultValue, expression, expressionType, expressionDescription, fieldNumber, refSourceField, mappletGroup, refField, refTransformation, refInstanceType, sequenceGeneratorValue, group, outputGroup, isSortKey, sortDirection, ignoreNullInputs, ignoreInCompare, transformFieldAttrs, 0) { }
#pragma warning restore CS8618

    /// <summary>
    /// Checks the members in order Name, DataType, PortType, Precision, TransformFieldAttrs and
    /// throws ArgumentNullException naming the first null one. For example, if both DataType and
    /// Precision are null, the message names DataType. Optional members are never checked.
    /// </summary>
    private static bool MemberValidation(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, Sequence<InfPcNameValuePair> transformFieldAttrs)
    {
        var errorMemberName = name == null ? nameof(Name) 
        : (dataType == null ? nameof(DataType) 
        : (portType == null ? nameof(PortType) 
        : (precision == null ? nameof(Precision) 
        : (transformFieldAttrs == null ? nameof(TransformFieldAttrs) : null))));if (errorMemberName != null) { throw new ArgumentNullException(errorMemberName, "InfPcTransformField must not contain null members."); } return true;
    }

    /// <summary>
    /// Assigns the fields without validation. The otherwise unused trailing int parameter keeps
    /// this signature distinct from the validating internal constructor with the same member list.
    /// Serializer.CreateObject uses this overload, so deserialized nodes skip MemberValidation.
    /// </summary>
    protected InfPcTransformField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, Option<InfPcLiteral> description, Option<InfPcLiteral> scale, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> expression, Option<InfPcLiteral> expressionType, Option<InfPcLiteral> expressionDescription, Option<InfPcLiteral> fieldNumber, Option<InfPcLiteral> refSourceField, Option<InfPcLiteral> mappletGroup, Option<InfPcLiteral> refField, Option<InfPcLiteral> refTransformation, Option<InfPcLiteral> refInstanceType, Option<InfPcLiteral> sequenceGeneratorValue, Option<InfPcLiteral> group, Option<InfPcLiteral> outputGroup, Option<InfPcLiteral> isSortKey, Option<InfPcLiteral> sortDirection, Option<InfPcLiteral> ignoreNullInputs, Option<InfPcLiteral> ignoreInCompare, Sequence<InfPcNameValuePair> transformFieldAttrs, int __filler) : base(0)
    {
         Name = name;
         DataType = dataType;
         PortType = portType;
         Precision = precision;
         Description = description;
         Scale = scale;
         PictureText = pictureText;
         DefaultValue = defaultValue;
         Expression = expression;
         ExpressionType = expressionType;
         ExpressionDescription = expressionDescription;
         FieldNumber = fieldNumber;
         RefSourceField = refSourceField;
         MappletGroup = mappletGroup;
         RefField = refField;
         RefTransformation = refTransformation;
         RefInstanceType = refInstanceType;
         SequenceGeneratorValue = sequenceGeneratorValue;
         Group = group;
         OutputGroup = outputGroup;
         IsSortKey = isSortKey;
         SortDirection = sortDirection;
         IgnoreNullInputs = ignoreNullInputs;
         IgnoreInCompare = ignoreInCompare;
         TransformFieldAttrs = transformFieldAttrs;
    }
    /// <summary>
    /// Same validation-then-assign chain as above, but forwards source location information to the
    /// base node.
    /// </summary>
    internal InfPcTransformField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, Option<InfPcLiteral> description, Option<InfPcLiteral> scale, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> expression, Option<InfPcLiteral> expressionType, Option<InfPcLiteral> expressionDescription, Option<InfPcLiteral> fieldNumber, Option<InfPcLiteral> refSourceField, Option<InfPcLiteral> mappletGroup, Option<InfPcLiteral> refField, Option<InfPcLiteral> refTransformation, Option<InfPcLiteral> refInstanceType, Option<InfPcLiteral> sequenceGeneratorValue, Option<InfPcLiteral> group, Option<InfPcLiteral> outputGroup, Option<InfPcLiteral> isSortKey, Option<InfPcLiteral> sortDirection, Option<InfPcLiteral> ignoreNullInputs, Option<InfPcLiteral> ignoreInCompare, Sequence<InfPcNameValuePair> transformFieldAttrs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, dataType, portType, precision, transformFieldAttrs) ? name : null, dataType, portType, precision, description, scale, pictureText, defaultValue, expression, expressionType, expressionDescription, fieldNumber, refSourceField, mappletGroup, refField, refTransformation, refInstanceType, sequenceGeneratorValue, group, outputGroup, isSortKey, sortDirection, ignoreNullInputs, ignoreInCompare, transformFieldAttrs) { }

    /// <summary>
    /// Passes false as the base's error flag, marking this as a well-formed node with a location.
    /// </summary>
    protected InfPcTransformField(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, Option<InfPcLiteral> description, Option<InfPcLiteral> scale, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> expression, Option<InfPcLiteral> expressionType, Option<InfPcLiteral> expressionDescription, Option<InfPcLiteral> fieldNumber, Option<InfPcLiteral> refSourceField, Option<InfPcLiteral> mappletGroup, Option<InfPcLiteral> refField, Option<InfPcLiteral> refTransformation, Option<InfPcLiteral> refInstanceType, Option<InfPcLiteral> sequenceGeneratorValue, Option<InfPcLiteral> group, Option<InfPcLiteral> outputGroup, Option<InfPcLiteral> isSortKey, Option<InfPcLiteral> sortDirection, Option<InfPcLiteral> ignoreNullInputs, Option<InfPcLiteral> ignoreInCompare, Sequence<InfPcNameValuePair> transformFieldAttrs) : base(ref locationInfo, false)
    {
         Name = name;
         DataType = dataType;
         PortType = portType;
         Precision = precision;
         Description = description;
         Scale = scale;
         PictureText = pictureText;
         DefaultValue = defaultValue;
         Expression = expression;
         ExpressionType = expressionType;
         ExpressionDescription = expressionDescription;
         FieldNumber = fieldNumber;
         RefSourceField = refSourceField;
         MappletGroup = mappletGroup;
         RefField = refField;
         RefTransformation = refTransformation;
         RefInstanceType = refInstanceType;
         SequenceGeneratorValue = sequenceGeneratorValue;
         Group = group;
         OutputGroup = outputGroup;
         IsSortKey = isSortKey;
         SortDirection = sortDirection;
         IgnoreNullInputs = ignoreNullInputs;
         IgnoreInCompare = ignoreInCompare;
         TransformFieldAttrs = transformFieldAttrs;
    }

    /// <summary>
    /// The constructors below set no members, so every field keeps its default; they serve for
    /// nodes that carry only location, text or an atom.
    /// </summary>
    protected InfPcTransformField(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    protected internal InfPcTransformField(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Passes true as the base's error flag; NodeFactory uses this overload for error nodes built
    /// from a location.
    /// </summary>
    protected internal InfPcTransformField(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    protected InfPcTransformField(PlainAtom node) : base(node) { }
    #endregion
    /// <summary>
    /// The same constant that Builder.TypeId returns, so a node and its builder report one type.
    /// </summary>
    protected override int AstType => InfPcConstants.TransformField;


    #region Slot-based accessors
    /// <summary>
    /// Maps slot indexes 0 to 24 onto the members in declaration order. Required members fill the
    /// slot directly, while Options and the sequence fill it through their own Fill, which lets
    /// them handle absence themselves.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Name);
            case 1: return slot.Fill(DataType);
            case 2: return slot.Fill(PortType);
            case 3: return slot.Fill(Precision);
            case 4: return Description.Fill(ref slot);
            case 5: return Scale.Fill(ref slot);
            case 6: return PictureText.Fill(ref slot);
            case 7: return DefaultValue.Fill(ref slot);
            case 8: return Expression.Fill(ref slot);
            case 9: return ExpressionType.Fill(ref slot);
            case 10: return ExpressionDescription.Fill(ref slot);
            case 11: return FieldNumber.Fill(ref slot);
            case 12: return RefSourceField.Fill(ref slot);
            case 13: return MappletGroup.Fill(ref slot);
            case 14: return RefField.Fill(ref slot);
            case 15: return RefTransformation.Fill(ref slot);
            case 16: return RefInstanceType.Fill(ref slot);
            case 17: return SequenceGeneratorValue.Fill(ref slot);
            case 18: return Group.Fill(ref slot);
            case 19: return OutputGroup.Fill(ref slot);
            case 20: return IsSortKey.Fill(ref slot);
            case 21: return SortDirection.Fill(ref slot);
            case 22: return IgnoreNullInputs.Fill(ref slot);
            case 23: return IgnoreInCompare.Fill(ref slot);
            case 24: return TransformFieldAttrs.Fill(ref slot);
            // Indexes at or beyond SlotCount, or negative indexes, throw ArgumentException.
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot.
    /// </summary>
    protected override int SlotCount => 25;
    #endregion

    #region Nested factory, copy, replace, and serializer

    /// <summary>
    /// The factory is created on first access and reused for all later calls.
    /// </summary>
    public static Zenletia.Common.AST.Factory<InfPcTransformField, InfPcTransformField.Builder> Factory => factory ?? (factory = new NodeFactory());
    private static NodeFactory factory = null;

    private class NodeFactory : Zenletia.Common.AST.Factory<InfPcTransformField, Builder>
    {
        /// <summary>
        /// Error nodes built from a location use the constructor that sets the base error flag to
        /// true.
        /// </summary>
        protected override InfPcTransformField CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            => new InfPcTransformField(ref location);

        protected override InfPcTransformField CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            => new InfPcTransformField(text);

        /// <summary>
        /// Builders start from an existing node, so their unchanged members are copied from it.
        /// </summary>
        public override Builder CreateBuilder(InfPcTransformField node)
            => new Builder(node);
    }

    /// <summary>
    /// Each argument left null keeps the current member. Optional members take a nullable Option,
    /// so passing an empty Option clears a member while null keeps it. For example,
    /// Copy(expression: Option&lt;InfPcLiteral&gt;.Empty) returns a node without EXPRESSION and
    /// with every other member unchanged.
    /// </summary>
    public InfPcTransformField Copy(InfPcLiteral name = null, InfPcLiteral dataType = null, InfPcLiteral portType = null, InfPcLiteral precision = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? scale = null, Option<InfPcLiteral>? pictureText = null, Option<InfPcLiteral>? defaultValue = null, Option<InfPcLiteral>? expression = null, Option<InfPcLiteral>? expressionType = null, Option<InfPcLiteral>? expressionDescription = null, Option<InfPcLiteral>? fieldNumber = null, Option<InfPcLiteral>? refSourceField = null, Option<InfPcLiteral>? mappletGroup = null, Option<InfPcLiteral>? refField = null, Option<InfPcLiteral>? refTransformation = null, Option<InfPcLiteral>? refInstanceType = null, Option<InfPcLiteral>? sequenceGeneratorValue = null, Option<InfPcLiteral>? group = null, Option<InfPcLiteral>? outputGroup = null, Option<InfPcLiteral>? isSortKey = null, Option<InfPcLiteral>? sortDirection = null, Option<InfPcLiteral>? ignoreNullInputs = null, Option<InfPcLiteral>? ignoreInCompare = null, Sequence<InfPcNameValuePair> transformFieldAttrs = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // HasValue here tests the nullable wrapper, meaning "argument given", not whether the
        // Option itself holds a literal.
        var copy = InfPcEmit.Instance.CreateTransformField(name ?? Name, dataType ?? DataType, portType ?? PortType, precision ?? Precision, description.HasValue ? description.Value : Description, scale.HasValue ? scale.Value : Scale, pictureText.HasValue ? pictureText.Value : PictureText, defaultValue.HasValue ? defaultValue.Value : DefaultValue, expression.HasValue ? expression.Value : Expression, expressionType.HasValue ? expressionType.Value : ExpressionType, expressionDescription.HasValue ? expressionDescription.Value : ExpressionDescription, fieldNumber.HasValue ? fieldNumber.Value : FieldNumber, refSourceField.HasValue ? refSourceField.Value : RefSourceField, mappletGroup.HasValue ? mappletGroup.Value : MappletGroup, refField.HasValue ? refField.Value : RefField, refTransformation.HasValue ? refTransformation.Value : RefTransformation, refInstanceType.HasValue ? refInstanceType.Value : RefInstanceType, sequenceGeneratorValue.HasValue ? sequenceGeneratorValue.Value : SequenceGeneratorValue, group.HasValue ? group.Value : Group, outputGroup.HasValue ? outputGroup.Value : OutputGroup, isSortKey.HasValue ? isSortKey.Value : IsSortKey, sortDirection.HasValue ? sortDirection.Value : SortDirection, ignoreNullInputs.HasValue ? ignoreNullInputs.Value : IgnoreNullInputs, ignoreInCompare.HasValue ? ignoreInCompare.Value : IgnoreInCompare, transformFieldAttrs ?? TransformFieldAttrs);
        // Records the new node against this one through the given token source before returning
        // it.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Creates a new node from the context's result for each member, in the same member order as
    /// GetSlot.
    /// </summary>
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return InfPcEmit.Instance.CreateTransformField(ctx.Apply(Name), ctx.Apply(DataType), ctx.Apply(PortType), ctx.Apply(Precision), ctx.Apply(Description), ctx.Apply(Scale), ctx.Apply(PictureText), ctx.Apply(DefaultValue), ctx.Apply(Expression), ctx.Apply(ExpressionType), ctx.Apply(ExpressionDescription), ctx.Apply(FieldNumber), ctx.Apply(RefSourceField), ctx.Apply(MappletGroup), ctx.Apply(RefField), ctx.Apply(RefTransformation), ctx.Apply(RefInstanceType), ctx.Apply(SequenceGeneratorValue), ctx.Apply(Group), ctx.Apply(OutputGroup), ctx.Apply(IsSortKey), ctx.Apply(SortDirection), ctx.Apply(IgnoreNullInputs), ctx.Apply(IgnoreInCompare), ctx.Apply(TransformFieldAttrs));
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so composition can discover it without explicit
    /// registration.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<InfPcTransformField>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the four required members, then the 20 Options, then the sequence. CreateObject
        /// must read them back in exactly this order.
        /// </summary>
        protected override void WriteChildren(InfPcTransformField node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.DataType);
            ctx.Write(node.PortType);
            ctx.Write(node.Precision);
            node.Description.Serialize(ctx);
            node.Scale.Serialize(ctx);
            node.PictureText.Serialize(ctx);
            node.DefaultValue.Serialize(ctx);
            node.Expression.Serialize(ctx);
            node.ExpressionType.Serialize(ctx);
            node.ExpressionDescription.Serialize(ctx);
            node.FieldNumber.Serialize(ctx);
            node.RefSourceField.Serialize(ctx);
            node.MappletGroup.Serialize(ctx);
            node.RefField.Serialize(ctx);
            node.RefTransformation.Serialize(ctx);
            node.RefInstanceType.Serialize(ctx);
            node.SequenceGeneratorValue.Serialize(ctx);
            node.Group.Serialize(ctx);
            node.OutputGroup.Serialize(ctx);
            node.IsSortKey.Serialize(ctx);
            node.SortDirection.Serialize(ctx);
            node.IgnoreNullInputs.Serialize(ctx);
            node.IgnoreInCompare.Serialize(ctx);
            node.TransformFieldAttrs.Serialize(ctx);
        }

        /// <summary>
        /// Reads 4 required literals, 20 Options and 1 sequence; the trailing 0 routes to the
        /// protected non-validating constructor.
        /// </summary>
        protected override InfPcTransformField CreateObject(SerializerContext ctx)
            => new InfPcTransformField((InfPcLiteral) ctx.Read(), (InfPcLiteral) ctx.Read(), (InfPcLiteral) ctx.Read(), (InfPcLiteral) ctx.Read(),
                Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx),
                Sequence<InfPcNameValuePair>.Read(ctx), 0);
    }
    #endregion
}
