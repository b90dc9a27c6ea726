/*
 * Represents a SHOW TABLE statement as an immutable node with five children: the SHOW keyword, an
 * optional TdInXmlOption, an optional TEMPORARY keyword, the TABLE keyword and the table name.
 * Only Show, Table and Name are required; MemberValidation does not check the two Option members,
 * which may be empty. GetSlot, the serializer and Replace all walk the children in the order Show,
 * InXml, Temporary, Table, Name. Copy rebuilds the node through TdEmit and turns a bool into a
 * present or empty Temporary option. The Builder's BuildImpl relies on Copy when it is seeded from
 * an existing node.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Reflection;
using Miberia.Assessment.AssessmentMode.Model;
using Zenletia.Common;

[Category("DDL", true, false)]

public partial class TdShowTable:SqlDataDefinitionLanguage, IT12DataAst, IDynamicGrammarElement
{

    /// <summary>The node name.</summary>
    public const string NodeName = "ShowTable";

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
    public readonly SqlKeyword Show;
    public readonly Zenletia.Common.AST.Option<TdInXmlOption> InXml;
    public readonly Zenletia.Common.AST.Option<SqlKeyword> Temporary;
    public readonly SqlKeyword Table;
    public readonly SqlName Name;
#pragma warning restore 1591 // Missing XML comment for publicly visible type or member

    private const long uniqueKey = 639276723624275016L;

    private static readonly Nil InitToken;
    static TdShowTable()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // Only the presence of Temporary decides the text. InXml and Name are ignored, so a node
        // with InXml set still returns "SHOW TABLE".
        if (Temporary.HasValue)
        {
            return "SHOW TEMPORARY TABLE";

        }

        return "SHOW TABLE";

    }

    #region Constructors

    /// <summary>
    /// Validates Show, Table and Name, then delegates with a filler 0; the Option arguments pass
    /// through unchecked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdShowTable(SqlKeyword show, Zenletia.Common.AST.Option<TdInXmlOption> inXml, Zenletia.Common.AST.Option<SqlKeyword> temporary, SqlKeyword table, SqlName name)
        : this(MemberValidation(show, table, name) ? show : null, inXml, temporary, table, name, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword show, SqlKeyword table, SqlName name)
    {
        // Checks in the order Show, Table, Name and reports only the first null; for example,
        // table and name both null gives "Table".
        var nullMemberName = show is null ? "Show" : table is null ? "Table" : name is null ? "Name" : default(string);
        if (nullMemberName is not null)
        {
            throw new ArgumentNullException(nullMemberName, "TdShowTable must not contain null members.");
        }

        return true;

    }

    /// <summary>
    /// The trailing int selects this constructor, which does no validation; TdShowTable.Serializer
    /// calls it with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowTable(SqlKeyword show, Zenletia.Common.AST.Option<TdInXmlOption> inXml, Zenletia.Common.AST.Option<SqlKeyword> temporary, SqlKeyword table, SqlName name, int __filler) :
        base(0)
    {
        _ = InitToken;
        Show = show;
        InXml = inXml;
        Temporary = temporary;
        Table = table;
        Name = name;

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdShowTable(SqlKeyword show, Zenletia.Common.AST.Option<TdInXmlOption> inXml, Zenletia.Common.AST.Option<SqlKeyword> temporary, SqlKeyword table, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(show, table, name) ? show : null, inXml, temporary, table, name)
    { }

    /// <summary>
    /// The false flag marks this as a regular node at the given location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowTable(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword show, Zenletia.Common.AST.Option<TdInXmlOption> inXml, Zenletia.Common.AST.Option<SqlKeyword> temporary, SqlKeyword table, SqlName name)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Show = show;
        InXml = inXml;
        Temporary = temporary;
        Table = table;
        Name = name;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdShowTable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds an error node with every member left unset. NodeFactory.CreateErrorNode calls this
    /// overload and the text overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdShowTable(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowTable(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    #endregion Constructors

    #region Node
    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TdConstants.ShowTable; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The two Option members fill the slot through their own Fill rather than slot.Fill.
        // Indices above 4 throw, matching a SlotCount of 5.
        return index switch
        {
            0 => slot.Fill(Show),
            1 => InXml.Fill(ref slot),
            2 => Temporary.Fill(ref slot),
            3 => slot.Fill(Table),
            4 => slot.Fill(Name),
            _ => throw new System.ArgumentException("Index out of bounds")
        };
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 5; }
    }

    #endregion Node

    #region Factory

    static private NodeFactory? factory;
    /// <summary>Returns the node factory that is associated with this node.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static public new Zenletia.Common.AST.Factory<TdShowTable, Builder> Factory
    {
        get
        {
            // Built on the first read of Factory and reused after that.
            return factory ?? (factory = new NodeFactory());
        }
    }

    #endregion Factory

    #region Copy/Replace

    /// <summary>Returns a copy of this node replacing the specified values.</summary>
    /// <param name="inXml">The value to use in the new node.</param>
    /// <param name="temporary">The value to use in the new node.</param>
    /// <param name="name">The value to use in the new node.</param>
    /// <param name="trackerTokenSource">Allows to assign a token to track copies.</param>
    /// <returns>The new node.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [return: NotNull] public TdShowTable Copy(Zenletia.Common.AST.Option<TdInXmlOption>? inXml = default, bool? temporary = default, SqlName? name = default, ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        // A given inXml replaces InXml outright, even when it is an empty option; null keeps
        // InXml. A null temporary keeps Temporary, true stores Keyword.Temporary as a present
        // option, and false stores Option.Empty. For example, Copy(temporary: false) on a SHOW
        // TEMPORARY TABLE node yields a node whose GetGrammarElement returns "SHOW TABLE". Show
        // and Table are always reused.
        var result = TdEmit.Instance.CreateShowTable(Show, inXml is Option<TdInXmlOption> inXmlValue ? inXmlValue : InXml, temporary is bool temporaryValue ? (temporaryValue ? ((Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Temporary) : Zenletia.Common.AST.Option.Empty) : Temporary, Table, name ?? Name);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [return: NotNull] protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // Every child, including both options, goes through ctx.Apply before TdEmit builds the new
        // node.
        return TdEmit.Instance.CreateShowTable
        (
            ctx.Apply(Show),
            ctx.Apply(InXml),
ctx.Apply(Temporary),
ctx.Apply(Table),
ctx.Apply(Name)
        );
    }

    #endregion Copy/Replace

    #region Services

    /// <summary>
    /// Resolves to TdLanguageServices.Instance, the same type whose InitToken the static
    /// constructor copies.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get { return TdLanguageServices.Instance; } }

    #endregion Services

}
