/*
 * Represents an Oracle URI-style data type as an optional SYS prefix followed by a type alias
 * keyword, taking its SqlType from the alias kind and its printed name from the alias, qualified
 * with the prefix text when one is present. Only the alias is required; the prefix is an Option
 * that may be empty, and GetSlot, the serializer and Copy carry that option through as it is. The
 * nested Builder holds both members, copies them from an origin, and when building either makes a
 * tracked copy of the origin or calls OraEmit.UriType.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Ora.Sql.Ast
{
[Category("Data Type", true, false)]
public partial class OraUriType : SqlDataType, IDynamicGrammarElement
{
    public const string NodeName = "UriType";
/// <summary>
/// The alias kind is cast straight to SqlType, so Value depends entirely on the alias.
/// </summary>
public override SqlType Value => (SqlType)TypeAlias.Kind;

    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // Upper-cases the simple name: a prefix text of sys with type name T gives SYS.T.
        return GetName(NameFormat.Simple).ToUpperInvariant();
    }

    public override string GetName(NameFormat format)
    {
        // Without a prefix the name is the alias type name alone; with one, the prefix keyword's
        // text and a dot come first. The format argument is ignored.
        if(!Sys.HasValue)
            return TypeAlias.GetTypeName();
        else
            return Sys.Value.Sys.Text + "." + TypeAlias.GetTypeName();
    }

    public override IEnumerable<string> Names
    {
        get
        {
            // Yields one entry, the empty string, rather than the type name.
            yield return string.Empty;
        }
    }

}
}

namespace Miberia.Ora.Sql.Ast
{
public partial class OraUriType
{
    public readonly Option<OraSysPrefix> Sys;
    public readonly OraTypeAliasKeyword TypeAlias;
    private static readonly Nil InitToken;

    static OraUriType()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OraTypeAliasKeyword typeAlias)
    {
        // Only the alias is checked; an empty prefix option is allowed.
        var arg =
            typeAlias == null ? nameof(TypeAlias) :
            null;
        if (arg != null) throw new ArgumentNullException(arg, "OraUriType must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal OraUriType(Option<OraSysPrefix> sys, OraTypeAliasKeyword typeAlias) : this(MemberValidation(typeAlias) ? sys : default, typeAlias, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraUriType(Option<OraSysPrefix> sys, OraTypeAliasKeyword typeAlias, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeAlias) ? sys : default, typeAlias) { }

    [ExcludeFromCodeCoverage]
    protected OraUriType(Option<OraSysPrefix> sys, OraTypeAliasKeyword typeAlias, int __filler) : base(0)
    {
        var __token = InitToken;
        Sys = sys;
        TypeAlias = typeAlias;
    }

    [ExcludeFromCodeCoverage]
    protected OraUriType(ref LocationInfo locationInfo, Option<OraSysPrefix> sys, OraTypeAliasKeyword typeAlias) : base(ref locationInfo, false)
    {
        var __token = InitToken;
        Sys = sys;
        TypeAlias = typeAlias;
    }

    [ExcludeFromCodeCoverage]
    protected OraUriType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        var __token = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUriType(Sequence<PlainAtom> text) : base(text) { var __token = InitToken; }
    [ExcludeFromCodeCoverage]
    protected internal OraUriType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var __token = InitToken; }
    [ExcludeFromCodeCoverage]
    protected OraUriType(PlainAtom node) : base(node) { var __token = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.UriType;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The option fills slot 0 itself, whether or not it holds a prefix; slot 1 is the alias.
        if (index == 0)
            return Sys.Fill(ref slot);
        if (index == 1)
            return slot.Fill(TypeAlias);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraUriType, Builder>
    {
        protected override OraUriType CreateErrorNode(ref LocationInfo location) => new OraUriType(ref location);
        protected override OraUriType CreateErrorNode(Sequence<PlainAtom> text) => new OraUriType(text);
        public override Builder CreateBuilder(OraUriType node) => new Builder(node);
    }

    static Factory<OraUriType, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraUriType, Builder> Factory => factory == null ? factory = new NodeFactory() : factory;

    [ExcludeFromCodeCoverage]
    public OraUriType Copy(Option<OraSysPrefix>? sys = default, OraTypeAliasKeyword typeAlias = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The nullable sys separates omitted from given: null keeps the current Sys, while any
        // passed option, even an empty one, replaces it. A null typeAlias keeps the current alias.
        var newNode = OraEmit.Instance.CreateUriType(sys.HasValue ? sys.Value : Sys, typeAlias ?? TypeAlias);
        base.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through the replacer, including the optional prefix.
        return OraEmit.Instance.CreateUriType(ctx.Apply(Sys), ctx.Apply(TypeAlias));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;

    private const long uniqueKey = 639276723780902579L;

    [ExcludeFromCodeCoverage]

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraUriType>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraUriType node, SerializerContext ctx)
        {
            // The option writes itself first, then the alias; CreateObject reads them back in this
            // order.
            node.Sys.Serialize(ctx);
            ctx.Write(node.TypeAlias);
        }

        protected override OraUriType CreateObject(SerializerContext ctx) => new OraUriType(Option<OraSysPrefix>.Read(ctx), (OraTypeAliasKeyword)ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraUriType>
    {
        public Builder(OraUriType origin = null) : base(origin)
        {
            if (origin != null)
            {
                // The prefix member is copied only when the origin has one, so otherwise it stays
                // unset.
                if (origin.Sys.HasValue)
                {
                    sys.Value = origin.Sys.Value;
                }
                typeAlias = origin.TypeAlias;
            }
        }

        public override int TypeId => OraConstants.UriType;

        Member<OraSysPrefix> sys;
        public OraSysPrefix Sys { get => sys.Value; set => sys.SetValue(value, this); }
        public TBuilder GetSysBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSysPrefix where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref sys);
        public void SetSysBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSysPrefix => sys.SetBuilder(builder, this);
        public MemberProxy<OraSysPrefix> GetSysSlot() => CreateMemberProxy(this, new MemberAccessor<OraSysPrefix, Builder>(builder => ref builder.sys));
        OraTypeAliasKeyword typeAlias;
        /// <summary>
        /// Null is refused only for a builder with no origin; with an origin, null is accepted and
        /// makes the copy keep the origin's alias. Each set marks the builder modified.
        /// </summary>
        public OraTypeAliasKeyword TypeAlias { get => typeAlias; set { if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "TypeAlias value can't be null."); typeAlias = value; SetModified(); } }

        protected override OraUriType BuildImpl()
        {
            if (Origin != null)
            {
                // The builder's prefix is always wrapped and passed, so the copy takes it rather
                // than the origin's; a pending prefix builder wins over the stored value.
                var newNode = Origin.Copy(Option.New<OraSysPrefix>(sys.Builder?.Build() ?? sys.Value), typeAlias, CopyTrackerToken);
                return newNode;
            }
            try
            {
                // Without an origin, OraEmit.UriType takes the alias first and the prefix second;
                // a null-argument failure is rewritten as the builder's missing-member exception.
                return OraEmit.Instance.UriType(typeAlias, sys.Builder?.Build() ?? sys.Value);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
