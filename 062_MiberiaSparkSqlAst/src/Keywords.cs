namespace Miberia.Spark.Sql.Ast;

/// <summary>
/// Token tags for the keywords of the Spark dialect. Its own tags start at 700; the
/// remaining members reuse the tags of the shared SQL keywords.
/// </summary>
public enum Keyword
{
    /// <summary>
    /// The dialect's own tags run on without gaps from 700: Byte is 701, ZOrder is 732 and LAST is
    /// 733. Inserting a member here shifts every tag after it.
    /// </summary>
    BinaryFile = 700,
    Byte,
    Change,
    DbProperties,
    Deep,
    Drop,
    Extended,
    First,
    Functions,
    Identity,
    Image,
    Mask,
    Noscan,
    Optimize,
    Options,
    Recover,
    Remove,
    Semi,
    Serde,
    Serdeproperties,
    Shallow,
    Short,
    Set,
    Sync,
    Tables,
    Tags,
    TblProperties,
    Timeseries,
    Unset,
    Use,
    Views,
    Widget,
    ZOrder,
    /// <summary>
    /// LAST marks the end of the dialect's own range. It must stay after the last implicitly
    /// numbered member.
    /// </summary>
    LAST,
    /// <summary>
    /// Members with explicit values reuse the shared SQL tags and do not move LAST. After an
    /// explicit value, numbering restarts from that value, so keep these members below LAST.
    /// </summary>
    After = 8,
    Alter = 11,
    Double = 172,
    Long = 309,
    String = 536
}

/// <summary>
/// Token tags for Spark SQL punctuators, including the braced (`{{` `}}`) tokens.
/// </summary>
public enum Punctuator
{
    /// <summary>
    /// Declared ahead of the braces but valued one past them: DoubleLBraces is 28, DoubleRBraces is
    /// 29, so LAST is 30.
    /// </summary>
    LAST = 30,
    DoubleLBraces = 28,
    DoubleRBraces,
}

/// <summary>
/// Token tags for Spark SQL operators.
/// </summary>
public enum Operator
{
    /// <summary>
    /// LAST is one past IS (70), the highest operator tag here.
    /// </summary>
    LAST = 71,
    IS = 70,
}

/// <summary>
/// Token tags for Spark SQL binary operators.
/// </summary>
public enum BinaryOperator
{
    /// <summary>
    /// Tied to the operator tag so the binary-operator and operator views of IS always agree.
    /// </summary>
    Is = Operator.IS,
}

/// <summary>
/// <c>ALTER</c> and <c>CHANGE</c> keywords.
/// </summary>
public enum SparkAlterChangeKeywords
{
    /// <summary>
    /// These values come from Keyword, so renumbering Keyword changes these tags too.
    /// </summary>
    Alter = Keyword.Alter,
    Change = Keyword.Change,
}

/// <summary>
/// <c>DATABASE</c>/<c>SCHEMA</c> keywords.
/// </summary>
public enum SparkDatabaseSchemaKeywords
{
    Database = 137,
    Schema = 492,
}

/// <summary>
/// <c>DESC</c>/<c>DESCRIBE</c> keywords.
/// </summary>
public enum SparkDescribeKeywords
{
    Desc = 159,
    Describe = 160,
}

/// <summary>
/// File format keywords.
/// </summary>
public enum SparkFileFormat
{
    Avro = 34,
    /// <summary>
    /// BinaryFile is the only format with a dialect-own tag; the other formats use shared tags.
    /// </summary>
    BinaryFile = Keyword.BinaryFile,
    Csv = 121,
    Delta = 156,
    Json = 281,
    Orc = 395,
    Parquet = 416,
    Text = 556,
    Xml = 637,
}

/// <summary>
/// Function kind keywords.
/// </summary>
public enum SparkFunctionKindKeywords
{
    All = 9,
    System = 546,
    User = 608,
}

/// <summary>
/// <c>DROP</c>/<c>SET</c> keywords.
/// </summary>
public enum SparkSetDropKeywords
{
    Drop = Keyword.Drop,
    Set = 509,
}

/// <summary>
/// <c>SHALLOW</c>/<c>DEEP</c> keywords of <c>CLONE</c>.
/// </summary>
public enum SparkShallowDeepKeywords
{
    /// <summary>
    /// Derived from Keyword, so these follow any change to the Keyword numbering.
    /// </summary>
    Shallow = Keyword.Shallow,
    Deep = Keyword.Deep,
}

/// <summary>
/// Object type keywords (<c>TABLES</c>/<c>VIEWS</c>).
/// </summary>
public enum SparkTablesViewsKeywords
{
    Tables = Keyword.Tables,
    Views = Keyword.Views,
}

/// <summary>
/// Type keywords of the Spark dialect.
/// </summary>
public enum SparkType
{
    /// <summary>
    /// Byte and Short use dialect tags; Long, Double and String reuse shared tags through Keyword.
    /// </summary>
    Byte = Keyword.Byte,
    Long = Keyword.Long,
    Double = Keyword.Double,
    Short = Keyword.Short,
    String = Keyword.String,
}

/// <summary>
/// Keywords that participate in type aliases.
/// </summary>
public enum SparkTypeAlias
{
    /// <summary>
    /// FIRST has a literal shared tag; the other members follow Keyword.
    /// </summary>
    FIRST = 232,
    Byte = Keyword.Byte,
    Long = Keyword.Long,
    Short = Keyword.Short,
    String = Keyword.String,
}
