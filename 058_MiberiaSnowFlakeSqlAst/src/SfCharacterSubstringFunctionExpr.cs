/*
 * Models a SUBSTRING call in the Snowflake SQL syntax tree as seven readonly members: the keyword,
 * the two parentheses, the base expression, a comma, the start expression and an optional
 * comma-plus-length part. The internal constructors run MemberValidation and then hand off to
 * protected constructors that only assign fields, while the error constructors leave every member
 * unset. GetSlot, Replace, WriteChildren and CreateObject all visit the members in the same source
 * order, and the serializer depends on that order staying in step. Builder holds only the three
 * expression members and produces nodes through Origin.Copy or SfEmit, and NodeFactory supplies
 * builders and error nodes.
 */
#pragma warning disable CS0436 // The type 'BuilderAttribute' in '' conflicts with the imported type 'BuilderAttribute' in 'Zenletia.Common.AST, Version=1.1.59.0, Culture=neutral, PublicKeyToken=c2f4f130c87df7c3'. Using the type defined in ''.
#pragma warning disable CS1570 // This crefs weren't resolved successfully.
#pragma warning disable CS1574 // Rebuild/Refresh this project to resolve this link: code-ref parameter name is not valid.
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member.
#pragma warning disable CS1592 // Badly formed XML comment - ignored.

#pragma warning disable CS8019 // Unnecessary using directive.  The namespaces the directive imports are already imported in the whole package.
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
#pragma warning restore CS8019

namespace Miberia.SnowFlake.Sql.Ast
{
public partial class SfCharacterSubstringFunctionExpr : SqlStringValueFunctionExpr
{
#region Members
public readonly SqlKeyword Substring;
public readonly SqlPunctuator Lpar;
public readonly SqlExpr BaseExpr;
public readonly SqlPunctuator Comma;
public readonly SqlExpr StartExpr;
/// <summary>
/// Unlike the other members, this one is wrapped in Option, so an absent length part is a valid
/// state and MemberValidation does not check it.
/// </summary>
public readonly Option< SfCommaLengthExpr > CommaLengthExpr;
public readonly SqlPunctuator Rpar;

#endregion

#region Constructors

/// <summary>
/// MemberValidation either returns true or throws, so the conditional always forwards substring
/// unchanged. The trailing 0 selects the protected overload that takes __filler.
/// </summary>
[ExcludeFromCodeCoverage]
internal SfCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr baseExpr, SqlPunctuator comma, SqlExpr startExpr, Option< SfCommaLengthExpr > commaLengthExpr, SqlPunctuator rpar)
    :
    this (MemberValidation(substring, lpar, baseExpr, comma, startExpr, rpar) ? substring : null, lpar, baseExpr, comma, startExpr, commaLengthExpr, rpar, 0)
{
}

/// <summary>
/// Tests the six required members in declaration order and reports only the first null one. For
/// example, if both lpar and rpar are null, the ArgumentNullException names "Lpar".
/// </summary>
[ExcludeFromCodeCoverage]
static bool MemberValidation(SqlKeyword substring, SqlPunctuator lpar, SqlExpr baseExpr, SqlPunctuator comma, SqlExpr startExpr, SqlPunctuator rpar)
    {
            string nullMemberName;
            if (substring == null)
                nullMemberName = "Substring";
            else if (lpar == null)
                nullMemberName = "Lpar";
            else if (baseExpr == null)
                nullMemberName = "BaseExpr";
            else if (comma == null)
                nullMemberName = "Comma";
            else if (startExpr == null)
                nullMemberName = "StartExpr";
            else if (rpar == null)
                nullMemberName = "Rpar";
            else
                nullMemberName = null;
            
            if(nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "SfCharacterSubstringFunctionExpr must not contain null members.");
            }
        
            // This is reached only when no member is null. Returning a bool lets the check run
            // inside a constructor initializer expression.
            return true;
    }

/// <summary>
/// The unused __filler parameter only separates this signature from the validating internal
/// overload. This constructor performs no null check, and Serializer.CreateObject calls it
/// directly.
/// </summary>
[ExcludeFromCodeCoverage]
protected SfCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr baseExpr, SqlPunctuator comma, SqlExpr startExpr, Option< SfCommaLengthExpr > commaLengthExpr, SqlPunctuator rpar, int __filler)
    :
    base(0)
{
    // Reads the static InitToken and discards the value; every constructor starts with the same
    // read.
    _ = InitToken;
    Substring = substring;
    Lpar = lpar;
    BaseExpr = baseExpr;
    Comma = comma;
    StartExpr = startExpr;
    CommaLengthExpr = commaLengthExpr;
    Rpar = rpar;
}

/// <summary>
/// Validates the members, then passes the location by ref to the protected overload below, which
/// gives false for the base constructor's isError flag.
/// </summary>
[ExcludeFromCodeCoverage]
internal SfCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr baseExpr, SqlPunctuator comma, SqlExpr startExpr, Option< SfCommaLengthExpr > commaLengthExpr, SqlPunctuator rpar, ref LocationInfo locationInfo)
    :
    this (ref  locationInfo, MemberValidation(substring, lpar, baseExpr, comma, startExpr, rpar) ? substring : null, lpar, baseExpr, comma, startExpr, commaLengthExpr, rpar)
{
}

[ExcludeFromCodeCoverage]
protected SfCharacterSubstringFunctionExpr(ref LocationInfo locationInfo, SqlKeyword substring, SqlPunctuator lpar, SqlExpr baseExpr, SqlPunctuator comma, SqlExpr startExpr, Option< SfCommaLengthExpr > commaLengthExpr, SqlPunctuator rpar)
    :
    base (ref locationInfo, false)
{
    _ = InitToken;
    Substring = substring;
    Lpar = lpar;
    BaseExpr = baseExpr;
    Comma = comma;
    StartExpr = startExpr;
    CommaLengthExpr = commaLengthExpr;
    Rpar = rpar;
}

/// <summary>
/// Error-node path: none of the seven members is assigned here, so they all remain null or default.
/// </summary>
[ExcludeFromCodeCoverage]
protected SfCharacterSubstringFunctionExpr(ref LocationInfo locationInfo, bool isError)
    :
    base(ref locationInfo, isError)
{
    _ = InitToken;
}
/// <summary>
/// Builds an error node from raw text; NodeFactory.CreateErrorNode(Sequence) uses it.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal SfCharacterSubstringFunctionExpr(Sequence< PlainAtom > text)
    :
    base (text)
{
    _ = InitToken;
}
/// <summary>
/// Passes true as the isError flag; NodeFactory.CreateErrorNode(ref LocationInfo) reaches this
/// overload.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal SfCharacterSubstringFunctionExpr(ref LocationInfo locationInfo)
    :
    base (ref locationInfo, true)
{
    _ = InitToken;
}

[ExcludeFromCodeCoverage]
protected SfCharacterSubstringFunctionExpr(PlainAtom node)
    :
    base (node)
{
    _ = InitToken;
}

#endregion

protected override Precedence Precedence
{
    get
    {
        return Precedence.Primary;
    }
}

[ExcludeFromCodeCoverage]
protected override int AstType
{
    get
    {
        return SfConstants.CharacterSubstringFunctionExpr;
    }
}

/// <summary>
/// Maps slot indexes 0 to 6 to the members in source order, so index 4 yields StartExpr. Any other
/// index throws ArgumentException.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch(index)
    {
    	case 0:
    	    return slot.Fill(Substring);
    	case 1:
    	    return slot.Fill(Lpar);
    	case 2:
    	    return slot.Fill(BaseExpr);
    	case 3:
    	    return slot.Fill(Comma);
    	case 4:
    	    return slot.Fill(StartExpr);
    	case 5:
    	    // The Option fills the slot itself, which is how the slot handles a missing length
    	    // part.
    	    return CommaLengthExpr.Fill(ref slot);
    	case 6:
    	    return slot.Fill(Rpar);
    	default:
    	    throw new System.ArgumentException("Index out of bounds");
    }
}

[ExcludeFromCodeCoverage]
protected override int SlotCount
{
    // This must stay equal to the number of cases in GetSlot.
    get { return 7; }
}

/// <summary>
/// A factory for SfCharacterSubstringFunctionExpr nodes.
/// </summary>
[ExcludeFromCodeCoverage]
public new static Factory< SfCharacterSubstringFunctionExpr, Builder > Factory
{
    // The NodeFactory is created on first access and then cached in the static factory field.
    get { return factory ?? (factory = new NodeFactory()); }
}

/// <summary>
/// Shallow copies this node, replacing specified properties.
/// </summary>
[ExcludeFromCodeCoverage]
public SfCharacterSubstringFunctionExpr Copy(SqlExpr baseExpr = null, SqlExpr startExpr = null, Option< SfCommaLengthExpr >? commaLengthExpr = null, ICopyTrackerTokenSource? trackerTokenSource = null)
{
    // A null argument keeps the current BaseExpr or StartExpr. commaLengthExpr is a nullable
    // Option, so null keeps the existing length part, while passing an Option without a value
    // removes it. The keyword and punctuation tokens are always taken from this node.
    var result = SfEmit.Instance.CreateCharacterSubstringFunctionExpr(
        this.Substring,
        this.Lpar,
        baseExpr ?? this.BaseExpr,
        this.Comma,
        startExpr ?? this.StartExpr,
        commaLengthExpr.HasValue ? commaLengthExpr.Value : this.CommaLengthExpr,
        this.Rpar);
    // Records the new node as a copy of this one, using the given tracker token source.
    this.TrackCopy(result, trackerTokenSource);
    return result;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    // Unlike Copy, every member is passed through the context, including the tokens, and the
    // arguments follow the same order as the slots.
    return SfEmit.Instance.CreateCharacterSubstringFunctionExpr(
        ctx.Apply< SqlKeyword >(this.Substring),
        ctx.Apply< SqlPunctuator >(this.Lpar),
        ctx.Apply< SqlExpr >(this.BaseExpr),
        ctx.Apply< SqlPunctuator >(this.Comma),
        ctx.Apply< SqlExpr >(this.StartExpr),
        ctx.Apply< SfCommaLengthExpr >(this.CommaLengthExpr),
        ctx.Apply< SqlPunctuator >(this.Rpar));
}

#region Serializer

/// <summary>
/// The ExportAttribute registers this class as an ISerializerDelegate so it can be discovered
/// through composition. Key identifies this node type's serialized records.
/// </summary>
[ExcludeFromCodeCoverage]
[ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer< SfCharacterSubstringFunctionExpr >
{
    public override long Key
    {
        get { return uniqueKey; }
    }

    /// <summary>
    /// Write order must match the read order in CreateObject; the optional length part serializes
    /// itself through its Option.
    /// </summary>
    protected override void WriteChildren(SfCharacterSubstringFunctionExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
        ctx.Write(node.Substring);
        ctx.Write(node.Lpar);
        ctx.Write(node.BaseExpr);
        ctx.Write(node.Comma);
        ctx.Write(node.StartExpr);
        node.CommaLengthExpr.Serialize(ctx);
        ctx.Write(node.Rpar);
    }

    protected override SfCharacterSubstringFunctionExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
        // Reads the members in the order WriteChildren wrote them and uses the __filler
        // constructor, so deserialized nodes bypass MemberValidation.
        return new SfCharacterSubstringFunctionExpr((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SfCommaLengthExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
    }
}
#endregion



public const string NodeName = "CharacterSubstringFunctionExpr";

private static readonly Zenletia.Common.Nil InitToken;
private static NodeFactory factory;

/// <summary>
/// Returned by Serializer.Key.
/// </summary>
private const long uniqueKey = 639276724022941146L;

/// <summary>
/// A builder class for <see cref="SfCharacterSubstringFunctionExpr" /> objects.
/// </summary>
[ExcludeFromCodeCoverage]
public new class Builder : CompoundBuilder< SfCharacterSubstringFunctionExpr>
{
    /// <summary>
    /// The builder stores only the expression members; the keyword and punctuation come from Origin
    /// in Copy or are supplied by SfEmit.
    /// </summary>
    private BaseBuilder.Member< SqlExpr > baseExpr;
    /// <summary>
    /// The BaseExpr member.
    /// </summary>
    public SqlExpr BaseExpr
    {
        get { return this.baseExpr.Value; }
        // Null is rejected here, so a required expression cannot be cleared through this setter.
        set { this.baseExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "BaseExpr value can't be null."), this); }
    }
    /// <summary>
    /// Gets the builder instance associated to the BaseExpr member.
    /// </summary>
    public TBuilder GetBaseExprBuilder< TNode, TBuilder > (IBuilderFactory< TNode, TBuilder > factory)
        where TNode : SqlExpr
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder< TNode >
    {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.baseExpr);
    }
    /// <summary>
    /// Sets the builder instance of the BaseExpr member.
    /// </summary>
    public void SetBaseExprBuilder< TNode > (IAstBuilder< TNode > builder)
        where TNode : SqlExpr
    {
        this.baseExpr.SetBuilder(builder, this);
    }
    /// <summary>
    /// Gets the member slot for the BaseExpr member.
    /// </summary>
    public MemberProxy<SqlExpr> GetBaseExprSlot()
    {
        // The static lambda returns a reference to the field, so reads and writes through the
        // proxy act directly on this builder's member.
        return CreateMemberProxy<Builder, SqlExpr>(this, static b => ref b.baseExpr);
    }
    private BaseBuilder.Member< SqlExpr > startExpr;
    /// <summary>
    /// The StartExpr member.
    /// </summary>
    public SqlExpr StartExpr
    {
        get { return this.startExpr.Value; }
        set { this.startExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "StartExpr value can't be null."), this); }
    }
    /// <summary>
    /// Gets the builder instance associated to the StartExpr member.
    /// </summary>
    public TBuilder GetStartExprBuilder< TNode, TBuilder > (IBuilderFactory< TNode, TBuilder > factory)
        where TNode : SqlExpr
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder< TNode >
    {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.startExpr);
    }
    /// <summary>
    /// Sets the builder instance of the StartExpr member.
    /// </summary>
    public void SetStartExprBuilder< TNode > (IAstBuilder< TNode > builder)
        where TNode : SqlExpr
    {
        this.startExpr.SetBuilder(builder, this);
    }
    /// <summary>
    /// Gets the member slot for the StartExpr member.
    /// </summary>
    public MemberProxy<SqlExpr> GetStartExprSlot()
    {
        return CreateMemberProxy<Builder, SqlExpr>(this, static b => ref b.startExpr);
    }
    private BaseBuilder.Member< SfCommaLengthExpr > commaLengthExpr;
    /// <summary>
    /// The CommaLengthExpr member.
    /// </summary>
    public SfCommaLengthExpr CommaLengthExpr
    {
        get { return this.commaLengthExpr.Value; }
        // No null check here: null means the length part is absent.
        set { this.commaLengthExpr.SetValue(value, this); }
    }
    /// <summary>
    /// Gets the builder instance associated to the CommaLengthExpr member.
    /// </summary>
    public TBuilder GetCommaLengthExprBuilder< TNode, TBuilder > (IBuilderFactory< TNode, TBuilder > factory)
        where TNode : SfCommaLengthExpr
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder< TNode >
    {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.commaLengthExpr);
    }
    /// <summary>
    /// Sets the builder instance of the CommaLengthExpr member.
    /// </summary>
    public void SetCommaLengthExprBuilder< TNode > (IAstBuilder< TNode > builder)
        where TNode : SfCommaLengthExpr
    {
        this.commaLengthExpr.SetBuilder(builder, this);
    }
    /// <summary>
    /// Gets the member slot for the CommaLengthExpr member.
    /// </summary>
    public MemberProxy<SfCommaLengthExpr> GetCommaLengthExprSlot()
    {
        return CreateMemberProxy<Builder, SfCommaLengthExpr>(this, static b => ref b.commaLengthExpr);
    }
    /// <summary>
    /// Creates a new builder initialized with the specified node's properties.
    /// </summary>
    public Builder(SfCharacterSubstringFunctionExpr origin = null)
        :
	    base(origin)
    {
        // Seeds the members from the origin node. The length part is copied only when present;
        // otherwise it keeps its default.
        if(origin != null)
        {
            this.baseExpr.Value = origin.BaseExpr;
            this.startExpr.Value = origin.StartExpr;
            // Reading Value on an empty Option is avoided by this check.
            if (origin.CommaLengthExpr.HasValue)
            {
                this.commaLengthExpr.Value = origin.CommaLengthExpr.Value;
            }
        }
    }
    public override int TypeId
    {
        get { return SfConstants.CharacterSubstringFunctionExpr; }
    }
    protected override SfCharacterSubstringFunctionExpr BuildImpl()
    {
        // With an origin, Copy keeps the origin's tokens. A nested length builder, if set, takes
        // priority over a stored value, and the result is wrapped with Option.New so that Copy
        // replaces the origin's length part rather than keeping it.
        if(this.Origin != null)
        {
            return this.Origin.Copy(
                this.baseExpr.GetValue(),
                this.startExpr.GetValue(),
                Zenletia.Common.AST.Option.New< SfCommaLengthExpr >(this.commaLengthExpr.Builder?.Build() ?? this.commaLengthExpr.Value),
                this.CopyTrackerToken);
        }
        try
        {
            // Without an origin, SfEmit creates the node from the expressions and the builder's
            // Comments.
            return SfEmit.Instance.CharacterSubstringFunctionExpr(
                this.baseExpr.GetValue(),
                this.startExpr.GetValue(),
                this.commaLengthExpr.Builder?.Build() ?? this.commaLengthExpr.Value,
                this.Comments);
        }
        catch(ArgumentNullException ex)
        {
            // A missing required member surfaces as ArgumentNullException and is rethrown as the
            // builder's missing-member exception.
            throw this.GetMissingMemberException(ex);
        }
    }
}

/// <summary>
/// A node factory for SfCharacterSubstringFunctionExpr nodes.
/// </summary>
[ExcludeFromCodeCoverage]
private class NodeFactory : Zenletia.Common.AST.Factory< SfCharacterSubstringFunctionExpr, Builder >
{
    /// <summary>
    /// Both CreateErrorNode overloads use the error constructors, so the nodes they return have no
    /// members filled.
    /// </summary>
    protected override SfCharacterSubstringFunctionExpr CreateErrorNode(ref LocationInfo location)
    {
        return new SfCharacterSubstringFunctionExpr(ref location);
    }

    protected override SfCharacterSubstringFunctionExpr CreateErrorNode(Sequence< PlainAtom > text)
    {
        return new SfCharacterSubstringFunctionExpr(text);
    }

    public override Builder CreateBuilder(SfCharacterSubstringFunctionExpr node)
    {
        return new Builder(node);
    }
}

[ExcludeFromCodeCoverage]
public override LanguageServices Services
{
	get { return SfLanguageServices.Instance; }
}

/// <summary>
/// Copies the token from SfLanguageServices into the static field that each constructor reads.
/// </summary>
static SfCharacterSubstringFunctionExpr()
{
InitToken = SfLanguageServices.InitToken;
}
}
}
