/*
 * Models the parsed header of a CREATE PACKAGE BODY statement as a syntax-tree node that reuses
 * the package-start members and adds a BODY keyword after PACKAGE. Public-facing constructors
 * check the required members before delegating to unchecked protected overloads, which the
 * serializer also uses. Slot access, serialization, Copy and Replace all walk the same eight
 * children in source order, so the orders must change together. The nested Builder gathers
 * optional members and either copies its origin node or emits a new node through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraCreatePackageBodyStart : OraCreatePackageStart
{
	/// <summary>
	/// The BODY keyword. The attribute names Package as its predecessor, matching its slot index 4
	/// directly after Package at 3.
	/// </summary>
	[After("Package")]
	public readonly OraKeyword Body;

	public const string NodeName = "CreatePackageBodyStart";

	/// <summary>
	/// Validation runs inside the this(...) argument list, so it throws before any base constructor
	/// executes. The ternary only lets the boolean sit in an argument position: validation returns
	/// true or throws, so create passes through unchanged. The trailing 0 selects the unchecked
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
    internal OraCreatePackageBodyStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<OraPlSharingClause> sharingClause) : this(MemberValidation(create, package, body, name)?create:null, orReplace, editionableKeyword, package, body, ifNotExists, name, sharingClause, 0){}

    /// <summary>
    /// Checks run in a fixed order and report only the first null. For example, with package and
    /// name both null the exception names "Package". Optional members are not checked here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword create, OraKeyword package, OraKeyword body, SqlName name){
        // Stays null when every required member is present, which skips the throw below.
        string arg = null;
        if(create == null)
            arg = "Create";
        else if(package == null)
            arg = "Package";
        else if(body == null)
            arg = "Body";
        else if(name == null)
            arg = "Name";
        if(arg != null)
            throw new System.ArgumentNullException(arg, "OraCreatePackageBodyStart must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unchecked constructor shared by the validating constructor and the serializer. The
    /// filler argument only tells this overload apart from the public-facing one and is forwarded
    /// as 0 to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreatePackageBodyStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<OraPlSharingClause> sharingClause, int __filler):base(create, orReplace, editionableKeyword, package, ifNotExists, name, sharingClause, 0)
    {
        Body = body;
    }

    /// <summary>
    /// Same validation as the plain overload, but source location information is carried to the
    /// base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCreatePackageBodyStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<OraPlSharingClause> sharingClause, ref LocationInfo locationInfo): this(ref locationInfo,MemberValidation(create, package, body, name)?create:null, orReplace, editionableKeyword, package, body, ifNotExists, name, sharingClause){}

    [ExcludeFromCodeCoverage]
    protected OraCreatePackageBodyStart(ref LocationInfo locationInfo,SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<OraPlSharingClause> sharingClause):base(ref locationInfo, create, orReplace, editionableKeyword, package, ifNotExists, name, sharingClause)
    {
        Body = body;
    }

    /// <summary>
    /// Builds an error node through the base. Body is left unassigned, so it stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreatePackageBodyStart(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraCreatePackageBodyStart(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error by passing true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraCreatePackageBodyStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraCreatePackageBodyStart(PlainAtom node) : base(node) 
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.CreatePackageBodyStart;

    /// <summary>
    /// Maps indices 0 through 7 to children in source order. Optional members fill the slot through
    /// their own Fill. Any index outside that range throws, which keeps this switch tied to
    /// SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Create);
            case 1: return OrReplace.Fill(ref slot);
            case 2: return EditionableKeyword.Fill(ref slot);
            case 3: return slot.Fill(Package);
            case 4: return slot.Fill(Body);
            case 5: return IfNotExists.Fill(ref slot);
            case 6: return slot.Fill(Name);
            case 7: return SharingClause.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    #region Factory

    /// <summary>
    /// Created on first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<OraCreatePackageBodyStart, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Supplies error nodes from either a location or raw text, and builders seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraCreatePackageBodyStart, Builder>
    {
        protected override OraCreatePackageBodyStart CreateErrorNode(ref LocationInfo location)
        {
            return new OraCreatePackageBodyStart(ref location);
        }

        protected override OraCreatePackageBodyStart CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraCreatePackageBodyStart(text);
        }

        public override Builder CreateBuilder(OraCreatePackageBodyStart node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Copy
    /// <summary>
    /// Hook that the base type calls to copy. Forwarding to the typed Copy means a copy of a body
    /// header stays a body header rather than a plain package start.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override OraCreatePackageStart CopyCreatePackageStart(Option<SqlOrReplace>? orReplace, Option<OraNonEditionableKeyword>? editionableKeyword, Option<SqlIfNotExists>? ifNotExists, SqlName name, Option<OraPlSharingClause>? sharingClause, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(orReplace, editionableKeyword, ifNotExists, name, sharingClause, trackerTokenSource);
    }

    /// <summary>
    /// A null argument keeps this node's member, while a supplied Option replaces it. For example,
    /// Copy(name: n) changes only Name. Create, Package and Body cannot be replaced and always come
    /// from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreatePackageBodyStart Copy(Option<SqlOrReplace>? orReplace = null,Option<OraNonEditionableKeyword>? editionableKeyword = null,Option<SqlIfNotExists>? ifNotExists = null,SqlName name = null,Option<OraPlSharingClause>? sharingClause = null,ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateCreatePackageBodyStart
		(Create,orReplace.HasValue?orReplace.Value:OrReplace,editionableKeyword.HasValue?editionableKeyword.Value:EditionableKeyword,Package,Body,ifNotExists.HasValue?ifNotExists.Value:IfNotExists,(name != null ? name : Name),sharingClause.HasValue?sharingClause.Value:SharingClause);
        // Records the copy against the tracker token source; this happens after the new node has
        // been emitted.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    #endregion

    #region Replace
    /// <summary>
    /// Passes each of the eight children through the replacer context in slot order and emits a
    /// fresh node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateCreatePackageBodyStart(ctx.Apply(Create)
			,ctx.Apply(OrReplace)
			,ctx.Apply(EditionableKeyword)
			,ctx.Apply(Package)
			,ctx.Apply(Body)
			,ctx.Apply(IfNotExists)
			,ctx.Apply(Name)
			,ctx.Apply(SharingClause));
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Exported as an ISerializerDelegate so it can be discovered by composition. Key ties
    /// serialized data to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCreatePackageBodyStart>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject exactly, or children are read
        /// into the wrong positions.
        /// </summary>
        protected override void WriteChildren(OraCreatePackageBodyStart node, SerializerContext ctx)
        {
            ctx.Write(node.Create);
            node.OrReplace.Serialize(ctx);
            node.EditionableKeyword.Serialize(ctx);
            ctx.Write(node.Package);
            ctx.Write(node.Body);
            node.IfNotExists.Serialize(ctx);
            ctx.Write(node.Name);
            node.SharingClause.Serialize(ctx);
        }

        /// <summary>
        /// Uses the unchecked constructor, so serialized nulls in required members are not rejected
        /// here. The casts throw if the stream holds a different node type at a position.
        /// </summary>
        protected override OraCreatePackageBodyStart CreateObject(SerializerContext ctx)
        {
            return
                new OraCreatePackageBodyStart(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
                    Option<OraNonEditionableKeyword>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Option<OraPlSharingClause>.Read(ctx), 0);
        }
    }

    private const long uniqueKey = 639276723778483684;

    #endregion

#region Builder
/// <summary>
/// Mutable counterpart of the node. It holds only the replaceable members; Create, Package and Body
/// come from Origin or from the emitter.
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<OraCreatePackageBodyStart>
{
    /// <summary>
    /// Seeds only the optional members that are present on the origin, so absent ones stay empty.
    /// Name is always copied because it is required.
    /// </summary>
    public Builder(OraCreatePackageBodyStart origin = null) : base(origin)
    {
        if(origin != null)
        {
		if(origin.OrReplace.HasValue)
			orReplace.Value = origin.OrReplace.Value;
		if(origin.EditionableKeyword.HasValue)
			editionableKeyword = origin.EditionableKeyword.Value;
		if(origin.IfNotExists.HasValue)
			ifNotExists.Value = origin.IfNotExists.Value;
		name.Value = origin.Name;
		if(origin.SharingClause.HasValue)
			sharingClause.Value = origin.SharingClause.Value;
        }
    }

    public override int TypeId => OraConstants.CreatePackageBodyStart;

    Member<SqlOrReplace> orReplace;

    public SqlOrReplace OrReplace
    {
        get
		 { return orReplace.Value; }
        set 
		{ orReplace.SetValue(value, this); }
    }

    public TBuilder GetOrReplaceBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
		return GetBuilder(factory, ref orReplace);
    }

    public void SetOrReplaceBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlOrReplace
    {
		orReplace.SetBuilder(builder,this);
    }

    public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
    {
		return CreateMemberProxy(this, (builder) => ref builder.orReplace);
    }

    /// <summary>
    /// A plain field rather than a Member, so it has no child-builder or slot support. Its setter
    /// marks the builder modified by hand.
    /// </summary>
    OraNonEditionableKeyword editionableKeyword;

    public OraNonEditionableKeyword EditionableKeyword
    {
        get
		 { return editionableKeyword; }
        set 
		{ editionableKeyword = value; SetModified();}
    }

    Member<SqlIfNotExists> ifNotExists;

    public SqlIfNotExists IfNotExists
    {
        get
		 { return ifNotExists.Value; }
        set 
		{ ifNotExists.SetValue(value, this); }
    }

    public TBuilder GetIfNotExistsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
		return GetBuilder(factory, ref ifNotExists);
    }

    public void SetIfNotExistsBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
    {
		ifNotExists.SetBuilder(builder,this);
    }

    public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
    {
		return CreateMemberProxy(this, (builder) => ref builder.ifNotExists);
    }

    Member<SqlName> name;

    public SqlName Name
    {
        get
		 { return name.Value; }
        // Rejects null at assignment, so an explicit null Name cannot reach BuildImpl.
        set 
		{ name.SetValue(value??throw new ArgumentNullException("value","Name value can't be null."), this); }
    }

    public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
		return GetBuilder(factory, ref name);
    }

    public void SetNameBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlName
    {
		name.SetBuilder(builder,this);
    }

    public MemberProxy<SqlName> GetNameSlot()
    {
		return CreateMemberProxy(this, (builder) => ref builder.name);
    }

    Member<OraPlSharingClause> sharingClause;

    public OraPlSharingClause SharingClause
    {
        get
		 { return sharingClause.Value; }
        set 
		{ sharingClause.SetValue(value, this); }
    }

    public TBuilder GetSharingClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : OraPlSharingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
		return GetBuilder(factory, ref sharingClause);
    }

    public void SetSharingClauseBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : OraPlSharingClause
    {
		sharingClause.SetBuilder(builder,this);
    }

    public MemberProxy<OraPlSharingClause> GetSharingClauseSlot()
    {
		return CreateMemberProxy(this, (builder) => ref builder.sharingClause);
    }

	/// <summary>
	/// With an origin, a member whose GetValue is null is passed as a null Option, so Copy keeps
	/// the origin's value. Otherwise a child builder's Build result wins over the stored value.
	/// </summary>
	protected override OraCreatePackageBodyStart BuildImpl()
	{
        if(Origin!=null)
        {
            return Origin.Copy(orReplace.GetValue()!=null?Option.New<SqlOrReplace>((orReplace.Builder as IBuilder<SqlOrReplace>)?.Build()??orReplace.Value):(Option<SqlOrReplace>?)null,
            editionableKeyword,
            ifNotExists.GetValue()!=null?Option.New<SqlIfNotExists>((ifNotExists.Builder as IBuilder<SqlIfNotExists>)?.Build()??ifNotExists.Value):(Option<SqlIfNotExists>?)null,
            name.GetValue(),
            sharingClause.GetValue()!=null?Option.New<OraPlSharingClause>((sharingClause.Builder as IBuilder<OraPlSharingClause>)?.Build()??sharingClause.Value):(Option<OraPlSharingClause>?)null,
            CopyTrackerToken);
        }
        // Without an origin, the node is emitted from scratch along with any collected Comments.
        try
        {
            return OraEmit.Instance.CreatePackageBodyStart(
			name.GetValue(),(orReplace.Builder as IBuilder<SqlOrReplace>)?.Build()??orReplace.Value,editionableKeyword,(ifNotExists.Builder as IBuilder<SqlIfNotExists>)?.Build()??ifNotExists.Value,(sharingClause.Builder as IBuilder<OraPlSharingClause>)?.Build()??sharingClause.Value,Comments);
        }
        catch(ArgumentNullException e)
        {
            // An ArgumentNullException raised while emitting, for example when Name was never set,
            // is turned into the builder's missing-member exception.
            throw GetMissingMemberException(e);
        }
	}
}
#endregion
}
