/*
 * Defines the enumerations used by the testbed script models. Each one carries System.Text.Json's
 * generic string enum converter, so its values are read and written as the snake_case names given
 * in JsonStringEnumMemberName rather than as integers or C# member names. Because the converter is
 * attached to the type, this holds wherever the enum appears, without any serializer options.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Without this type-level converter, System.Text.Json would write the underlying integer, so JSON
/// would depend on member order.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptFileFormat>))]
public enum TestbedScriptFileFormat
{
    /// <summary>
    /// The JSON name is this attribute's string, so renaming the C# member leaves existing JSON
    /// readable, while editing the string changes what is written and read.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("json")]
    Json,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("xlsx")]
    Xlsx
}

/// <summary>
/// Issue values go into JSON as snake_case strings; for example, FolderUnresolved becomes
/// "folder_unresolved".
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptInputFileIssue>))]
public enum TestbedScriptInputFileIssue
{
    [System.Text.Json.Serialization.JsonStringEnumMemberName("folder_unresolved")]
    FolderUnresolved,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("folder_not_overridable")]
    FolderNotOverridable,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("sink_missing")]
    SinkMissing,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("json_root_unresolved")]
    JsonRootUnresolved,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("command_unresolved")]
    CommandUnresolved,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("parameter_unresolved")]
    ParameterUnresolved,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("query_unresolved")]
    QueryUnresolved
}

[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptJsonRootKind>))]
public enum TestbedScriptJsonRootKind
{
    [System.Text.Json.Serialization.JsonStringEnumMemberName("array")]
    Array,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("keyed_array")]
    KeyedArray,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("object")]
    Object
}

[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptNameOperator>))]
public enum TestbedScriptNameOperator
{
    /// <summary>
    /// The member is named EqualTo but its JSON name is "equals", so JSON carries "equals" for this
    /// operator.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("equals")]
    EqualTo,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("contains")]
    Contains,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("starts_with")]
    StartsWith,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("ends_with")]
    EndsWith
}

[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptNameSubject>))]
public enum TestbedScriptNameSubject
{
    [System.Text.Json.Serialization.JsonStringEnumMemberName("subfolder")]
    Subfolder,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("file_name")]
    FileName
}

/// <summary>
/// Only these two names, "skip" and "stop", map to values of this enum when reading JSON.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptRowAction>))]
public enum TestbedScriptRowAction
{
    [System.Text.Json.Serialization.JsonStringEnumMemberName("skip")]
    Skip,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("stop")]
    Stop
}

[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<TestbedScriptValueSourceKind>))]
public enum TestbedScriptValueSourceKind
{
    /// <summary>
    /// "json" is also a name in TestbedScriptFileFormat, but the two enums are separate types, so
    /// which value it becomes depends on the property's declared type.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("json")]
    Json,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("file_name_group")]
    FileNameGroup,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("cell")]
    Cell,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("file_name")]
    FileName,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("subfolder_name")]
    SubfolderName,
    [System.Text.Json.Serialization.JsonStringEnumMemberName("literal")]
    Literal,
    /// <summary>
    /// Unresolved is serialized as "unresolved", the same way as the other members.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("unresolved")]
    Unresolved
}
