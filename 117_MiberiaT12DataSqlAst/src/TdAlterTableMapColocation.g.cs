namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;


/// <summary>
/// TdAlterTableMapColocation: SqlAlterStatement ;
/// </summary>
public partial class TdAlterTableMapColocation: SqlAlterStatement 
{
    /// <summary>Node Representation for grammar symbol TSQL_ALTER_TABLE_MAP_COLOCATION.</summary>
    public const string NodeName = "AlterTableMapColocation";
    /// <summary>Ast node that represents the Alter keyword</summary>
    public readonly SqlKeyword Alter;
    /// <summary>Ast node that represents the Table keyword</summary>
    public readonly SqlKeyword Table;
    /// <summary>Ast node that represents the Name non-terminal.</summary>
    public readonly SqlName Name;
    /// <summary>Ast node that represents the Comma punctuator.</summary>
    public readonly SqlPunctuator Comma;
    /// <summary>Ast node that represents the MapOption non-terminal.</summary>
    public readonly TdMapOption MapOption;

    private static readonly Nil InitToken;

    static TdAlterTableMapColocation()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Private constructor to be called to create a new node of type TdAlterTableMapColocation.
    /// </summary>
    /// <exception cref="ArgumentNullException">When <paramref name="alter"/>,<paramref name="table"/>,<paramref name="name"/>,<paramref name="comma"/> or  <paramref name="mapOption"/> are null.</exception>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    internal TdAlterTableMapColocation(SqlKeyword alter, SqlKeyword table, SqlName name, SqlPunctuator comma, TdMapOption mapOption)
        // The "?:" conditional operator tricks the compiler and let us assign to ReadOnly.
        : this(MemberValidation(alter, table, name, comma, mapOption) ? alter : default!, table, name, comma, mapOption, 0)

    {
    }

    /// <exception cref="ArgumentNullException">When <paramref name="alter"/>,<paramref name="table"/>,<paramref name="name"/>,<paramref name="comma"/> or  <paramref name="mapOption"/> are null.</exception>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    private static bool MemberValidation(SqlKeyword alter, SqlKeyword table, SqlName name, SqlPunctuator comma, TdMapOption mapOption)
    {
    string result = alter is null
                    ? "Alter"
                    : table is null
                    ? "Table"
                    : name is null
                    ? "Name"
                    : comma is null
                    ? "Comma"
                    : mapOption is null
                    ? "MapOption"
                    : default!;
        if (result != default!) {
        throw new System.ArgumentNullException(result, $"TdAlterTableMapColocation must not contain null members.");
        }
        return true;
    }

    /// <inheritdoc cref="TdAlterTableMapColocation(SqlKeyword,SqlKeyword,SqlName,SqlPunctuator,TdMapOption)" />
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected TdAlterTableMapColocation(SqlKeyword alter, SqlKeyword table, SqlName name, SqlPunctuator comma, TdMapOption mapOption, int __filler)
    : base(0)
    {
        _ = InitToken;
        Alter = alter;
        Table = table;
        Name = name;
        Comma = comma;
        MapOption = mapOption;
    }

    /// <summary>
    ///Private constructor to be called by the deserializer or the error nodes factory to create a new node of type TdAlterTableMapColocation.
    ///</summary>
    /// <exception cref="ArgumentNullException">When <paramref name="alter"/>,<paramref name="table"/>,<paramref name="name"/>,<paramref name="comma"/> or  <paramref name="mapOption"/> are null.</exception>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    internal TdAlterTableMapColocation
    (
    SqlKeyword alter, SqlKeyword table, SqlName name, SqlPunctuator comma, TdMapOption mapOption,
    ref LocationInfo locationInfo)
        : this(ref locationInfo
        , MemberValidation(alter, table, name, comma, mapOption) ? alter : default!, table, name, comma, mapOption
        )
    {
    }

    ///<inheritdoc cref="TdAlterTableMapColocation(ref LocationInfo,SqlKeyword,SqlKeyword,SqlName,SqlPunctuator,TdMapOption)"/>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected TdAlterTableMapColocation(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword table, SqlName name, SqlPunctuator comma, TdMapOption mapOption)
    : base(ref locationInfo, false)
    {
        _ = InitToken;
        Alter = alter;
        Table = table;
        Name = name;
        Comma = comma;
        MapOption = mapOption;
    }

    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected TdAlterTableMapColocation(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    ///<summary>
    /// Creates an instance of TdAlterTableMapColocation, this node represents an error.
    /// </summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected internal TdAlterTableMapColocation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    ///<inheritdoc cref="TdAlterTableMapColocation(Sequence{PlainAtom})" />
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected internal TdAlterTableMapColocation(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates an instance that represents an error node, that only has a text, this error node must not have children of type base class.
    /// </summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected TdAlterTableMapColocation(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary> Returns the ast type of this class.</summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected override int AstType => TdConstants.AlterTableMapColocation;
    /// <summary>
    /// Returns the slot indicated by the index parameter.
    /// </summary>
    /// <param name="index">index of the slot that will be returned.</param>
    /// <param name="slot">ref to slot parameter.</param>
    /// <returns>returns the children slots of this node.</returns>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(Alter);
            case 1: return slot.Fill(Table);
            case 2: return slot.Fill(Name);
            case 3: return slot.Fill(Comma);
            case 4: return slot.Fill(MapOption);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    ///Child Slots Count of the node.
    ///</summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected override int SlotCount => 5;

    /// <summary>Language services of this node.</summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    public override LanguageServices Services => TdLanguageServices.Instance;

    ///<summary>
    ///Tries to serialize the node.
    ///</summary>
    ///<seealso cref="CompoundSerializer"/>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal partial class Serializer
        : Zenletia.Common.AST.Compound.CompoundSerializer<TdAlterTableMapColocation>   
    {
        public override long Key => uniqueKey;
        
        protected override void WriteChildren
            (TdAlterTableMapColocation node, SerializerContext ctx)
        {
            ctx.Write(node.Alter);
            ctx.Write(node.Table);
            ctx.Write(node.Name);
            ctx.Write(node.Comma);
            ctx.Write(node.MapOption);
        }

        protected override TdAlterTableMapColocation CreateObject
            (SerializerContext ctx)
        {
            return new TdAlterTableMapColocation((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (TdMapOption)ctx.Read(), 0)
            ;
        }
    }

    // Note: To facilitate the task of locating any references to the class and the file that defines it,
    // a regions block has been added and work as well as a markup comment
    #region Usings
    // figuredocs:MarkupComment
    /*MarkupComment<ClassReferenceDocumentationComment Content="ClassReference">
<classReference>
    <nodeName>TdAlterTableMapColocation</nodeName><type>Node</type><typeSuffix></typeSuffix><grammarSymbolDocComment>TSQL_ALTER_TABLE_MAP_COLOCATION</grammarSymbolDocComment><xmlDocComment>
</xmlDocComment><slotsDocComment>
<field>
    <name>Alter</name>
    <description>Ast node that represents the Alter keyword</description>
    <type>SqlKeyword</type>
</field><field>
    <name>Table</name>
    <description>Ast node that represents the Table keyword</description>
    <type>SqlKeyword</type>
</field><field>
    <name>Name</name>
    <description>Ast node that represents the Name non-terminal.</description>
    <type>SqlName</type>
</field><field>
    <name>Comma</name>
    <description>Ast node that represents the Comma punctuator.</description>
    <type>SqlPunctuator</type>
</field><field>
    <name>MapOption</name>
    <description>Ast node that represents the MapOption non-terminal.</description>
    <type>TdMapOption</type>
</field></slotsDocComment></classReference>
</MarkupComment>*/
    #endregion Usings
}
