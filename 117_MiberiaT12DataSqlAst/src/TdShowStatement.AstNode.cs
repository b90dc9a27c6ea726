/*
 * TdShowStatement is an immutable syntax node for a SHOW statement with three children: the SHOW
 * keyword, an object keyword and a name. The internal constructors reject null members through
 * MemberValidation, while the serializer and error paths use protected constructors that skip that
 * check. GetSlot and SlotCount expose the children by index in the order Show, Object, Name, which
 * is also the serializer's order. Copy and Replace never change the node; they emit a new one
 * through TdEmit, and the Builder's BuildImpl calls Copy when it was seeded from an existing node.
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

public partial class TdShowStatement:SqlDataDefinitionLanguage, IT12DataAst, IDynamicGrammarElement
{

    /// <summary>The node name.</summary>
    public const string NodeName = "ShowStatement";

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
    public readonly SqlKeyword Show;
    public readonly TdShowObjectKeyword Object;
    public readonly SqlName Name;
#pragma warning restore 1591 // Missing XML comment for publicly visible type or member

    /// <summary>
    /// Returned as Key by TdShowStatement.Serializer.
    /// </summary>
    private const long uniqueKey = 639276723624272943L;

    private static readonly Nil InitToken;
    /// <summary>
    /// Reading TdLanguageServices.InitToken here runs that type's initialization before any
    /// TdShowStatement is constructed.
    /// </summary>
    static TdShowStatement()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // For example, Object text "view" yields "SHOW VIEW". Show and Name play no part in the
        // result.
        return $"SHOW {Object.Text.ToUpperInvariant()}";

    }

    #region Constructors

    /// <summary>
    /// MemberValidation either throws or returns true, so show always reaches the protected
    /// constructor unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdShowStatement(SqlKeyword show, TdShowObjectKeyword @object, SqlName name)
        : this(MemberValidation(show, @object, name) ? show : null, @object, name, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword show, TdShowObjectKeyword @object, SqlName name)
    {
        // Picks the first null member in the order Show, Object, Name. With show set and @object
        // null it yields "Object", and that is the only one reported even if name is null too.
        var nullMemberName = show is null ? "Show"
                            : @object is null ? "Object"
                            : name is null ? "Name"
                            : default(string);


    if (nullMemberName is not null)
    {
        throw new ArgumentNullException(nullMemberName, "TdShowStatement must not contain null members.");
    }

    return true;

    }

    /// <summary>
    /// The unused int only gives this constructor a signature distinct from the validating internal
    /// one. It assigns members without null checks, and the serializer calls it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowStatement(SqlKeyword show, TdShowObjectKeyword @object, SqlName name, int __filler) :
        base(0)
    {
        _ = InitToken;
        Show = show;
        Object = @object;
        Name = name;

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdShowStatement(SqlKeyword show, TdShowObjectKeyword @object, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(show, @object, name) ? show : null, @object, name)
    { }

    /// <summary>
    /// Passes false as the error flag, so this builds a regular node at the given location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword show, TdShowObjectKeyword @object, SqlName name)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Show = show;
        Object = @object;
        Name = name;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdShowStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Passes true as the error flag and leaves Show, Object and Name null.
    /// NodeFactory.CreateErrorNode uses this overload and the text overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdShowStatement(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdShowStatement(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    #endregion Constructors

    #region Node
    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TdConstants.ShowStatement; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indices 0 to 2 must stay in step with SlotCount; any other index throws
        // ArgumentException.
        return index switch
        {
            0 => slot.Fill(Show),
            1 => slot.Fill(Object),
            2 => slot.Fill(Name),
            _ => throw new System.ArgumentException("Index out of bounds")
        };
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }

    #endregion Node

    #region Factory

    static private NodeFactory? factory;
    /// <summary>Returns the node factory that is associated with this node.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static public new Zenletia.Common.AST.Factory<TdShowStatement, Builder> Factory
    {
        get
        {
            // Created on the first read of Factory and reused after that.
            return factory ?? (factory = new NodeFactory());
        }
    }

    #endregion Factory

    #region Copy/Replace

    /// <summary>Returns a copy of this node replacing the specified values.</summary>
    /// <param name="object">The value to use in the new node.</param>
    /// <param name="name">The value to use in the new node.</param>
    /// <param name="trackerTokenSource">Allows to assign a token to track copies.</param>
    /// <returns>The new node.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [return: NotNull] public TdShowStatement Copy(ShowObjectKeyword? @object = default, SqlName? name = default, ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        // A null @object keeps the current Object node; otherwise a new object keyword is emitted
        // from the enum value with no comments. A null name keeps Name, and Show is always reused,
        // so Copy() with no arguments gives a new node with the same three children.
        var result = TdEmit.Instance.CreateShowStatement(Show, @object is null ? Object : TdEmit.Instance.ShowObjectKeyword(@object!.Value, default(Zenletia.Common.AST.Comments)), name ?? Name);
        // Links the result to this node through the optional tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [return: NotNull] protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // Each child passes through the replacer context, and TdEmit builds a new node from the
        // results instead of changing this one.
        return TdEmit.Instance.CreateShowStatement
        (
            ctx.Apply(Show),
ctx.Apply(Object),
ctx.Apply(Name)
        );
    }

    #endregion Copy/Replace

    #region Services

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get { return TdLanguageServices.Instance; } }

    #endregion Services

}
