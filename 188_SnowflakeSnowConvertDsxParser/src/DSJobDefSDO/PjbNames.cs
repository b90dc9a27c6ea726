/*
 * Holds the fixed strings used to read a .pjb SDO XML document: two namespaces, type strings,
 * relationship element names, attribute names, field names, section markers, OLEType values and
 * one job type value. XML names are case-sensitive and are compared character by character, so
 * changing the spelling or casing of any value here changes what matches. Names with the Attr
 * prefix use the document's own camelCase, and names with the Prop prefix are PascalCase, so the
 * two sets cannot be swapped.
 */
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO;

/// <summary>XMI namespaces, XML element names and type strings used by a .pjb SDO XML document.</summary>
internal static class PjbNames
{
    /// <summary>
    /// XNamespace converts implicitly from these URI strings. A qualified name is built as Xmi +
    /// "localName", and it matches only when the document uses exactly the same URI.
    /// </summary>
    public static readonly XNamespace Xmi = "http://www.omg.org/XMI";
    /// <summary>
    /// The standard XML Schema instance namespace, which holds the xsi:type attribute.
    /// </summary>
    public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

    // xsi:type of the stage container.
    public const string TypeStage = "com.ibm.datastage.ai.dtm.ds:DSStageSDO";

    /// <summary>
    /// Each type string keeps its prefix and colon as plain text, so it is a string value and not
    /// an XName.
    /// </summary>
    public const string TypeLink = "com.ibm.datastage.ai.dtm.ds:DSLinkSDO";
    public const string TypeOutputPin = "com.ibm.datastage.ai.dtm.ds:DSOutputPinSDO";
    public const string TypeInputPin = "com.ibm.datastage.ai.dtm.ds:DSInputPinSDO";
    public const string TypeParameterDef = "com.ibm.datastage.ai.dtm.ds:DSParameterDefSDO";
    public const string TypeParameterVal = "com.ibm.datastage.ai.dtm.ds:DSParameterValSDO";
    public const string TypeFlowVariable = "com.ibm.datastage.ai.dtm.ds:DSFlowVariableSDO";
    public const string TypeDerivation = "com.ibm.datastage.ai.dtm.ds:DSDerivationSDO";

    // XML element (relationship) names.
    public const string ElementContainsJobObject = "contains_JobObject";

    /// <summary>
    /// Held as bare local names with no namespace attached, unlike the two XNamespace fields above.
    /// </summary>
    public const string ElementHasOutputPin = "has_OutputPin";
    public const string ElementHasInputPin = "has_InputPin";
    public const string ElementHasParameterVal = "has_ParameterVal";
    public const string ElementHasParameterDef = "has_ParameterDef";
    public const string ElementContainsFlowVariable = "contains_FlowVariable";
    public const string ElementHasValueDerivation = "hasValue_Derivation";

    // XML attribute names.
    public const string AttrName = "name";

    /// <summary>
    /// Spellings stand as written, including the lowercase leading d in dSJobType and dSNameSpace
    /// and the trailing underscore in container_; normalizing them would stop lookups from
    /// matching.
    /// </summary>
    public const string AttrDsJobType = "dSJobType";
    public const string AttrContainer = "container_";
    public const string AttrNextId = "nextID";
    public const string AttrDsNameSpace = "dSNameSpace";
    public const string AttrInternalId = "internalID";
    public const string AttrStageType = "stageType";
    public const string AttrStageTypeClassName = "stageTypeClassName";
    public const string AttrInputPins = "inputPins";
    public const string AttrOutputPins = "outputPins";
    /// <summary>
    /// These four keep the underscore between the relationship word and the type it points to.
    /// </summary>
    public const string AttrToInputPin = "to_InputPin";
    public const string AttrFromOutputPin = "from_OutputPin";
    public const string AttrPartner = "partner";
    public const string AttrIsSourceOfLink = "isSourceOf_Link";
    public const string AttrIsTargetOfLink = "isTargetOf_Link";
    public const string AttrParameterName = "parameterName";
    public const string AttrValueExpression = "valueExpression";
    public const string AttrDisplayCaption = "displayCaption";
    public const string AttrDefaultValue = "defaultValue";
    public const string AttrUsage = "usage";
    /// <summary>
    /// UsageOut and UsageIn are values of the usage attribute and not attribute names, although
    /// they sit in this group.
    /// </summary>
    public const string UsageOut = "Out";
    public const string UsageIn = "In";
    /// <summary>
    /// typeCode and nativeType are the two attribute values that PjbSqlTypeMap.Resolve takes to
    /// pick a column's SqlType.
    /// </summary>
    public const string AttrTypeCode = "typeCode";
    public const string AttrNativeType = "nativeType";
    public const string AttrMaximumLength = "maximumLength";
    public const string AttrFractionDigits = "fractionDigits";
    public const string AttrIsNullable = "isNullable";
    public const string AttrIsKey = "isKey";
    public const string AttrColumnReference = "columnReference";
    public const string AttrTableDef = "tableDef";
    public const string AttrSequenceNumber = "sequenceNumber";
    public const string AttrExpression = "expression";

    // "properties" / "columns" element names.
    public const string PropIdentifier = "Identifier";

    /// <summary>
    /// Several of these differ from similar attribute names only in case or suffix, for example
    /// StageType against stageType and Container against container_.
    /// </summary>
    public const string PropName = "Name";
    public const string PropOleType = "OLEType";
    public const string PropStageType = "StageType";
    public const string PropJobType = "JobType";
    public const string PropInputPins = "InputPins";
    public const string PropOutputPins = "OutputPins";
    public const string PropPartner = "Partner";
    public const string PropSqlType = "SqlType";
    public const string PropToolInstanceId = "ToolInstanceID";
    public const string PropContainer = "Container";
    public const string PropNextId = "NextID";
    public const string PropValue = "Value";
    public const string PropPrompt = "Prompt";
    public const string PropDefault = "Default";
    public const string PropPrecision = "Precision";
    public const string PropScale = "Scale";
    public const string PropNullable = "Nullable";
    public const string PropKeyPosition = "KeyPosition";
    public const string PropNativeType = "NativeType";
    public const string PropColumnReference = "ColumnReference";
    public const string PropTableDef = "TableDef";
    public const string PropFieldPos = "FieldPos";
    public const string PropDerivation = "Derivation";

    // Synthetic section markers.
    public const string PropPropertiesMarker = "Properties";

    public const string PropColumnsMarker = "Columns";
    public const string PropParametersMarker = "Parameters";

    // OLEType / section names.
    public const string SectionCustomProperty = "CCustomProperty";

    /// <summary>
    /// Section names and OLEType values share this group and the leading C.
    /// </summary>
    public const string SectionOutputColumn = "COutputColumn";
    public const string SectionInputColumn = "CInputColumn";
    public const string SectionParameters = "CParameters";
    public const string OleTypeJobDefn = "CJobDefn";
    public const string OleTypeCustomStage = "CCustomStage";
    public const string OleTypeTransformerStage = "CTransformerStage";
    public const string OleTypeCustomOutput = "CCustomOutput";
    public const string OleTypeCustomInput = "CCustomInput";
    public const string OleTypeTrxOutput = "CTrxOutput";
    public const string OleTypeTrxInput = "CTrxInput";
    /// <summary>
    /// Unlike OleTypeTransformerStage, this value has no leading C.
    /// </summary>
    public const string StageTypeClassNameTransformerStage = "TransformerStage";
    /// <summary>
    /// "ROOT" is a value and not a name, unlike PropIdentifier in the field-name group.
    /// </summary>
    public const string RootIdentifier = "ROOT";

    // Job type values.
    public const string JobTypeParallel = "3";
}
