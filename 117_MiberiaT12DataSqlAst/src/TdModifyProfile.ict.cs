/*
 * Supplies the construction, traversal, copying and serialization plumbing for the MODIFY PROFILE
 * node. Internal constructors check that the keywords and name are non-null, then delegate to
 * protected constructors that only assign fields. Other protected constructors build error nodes
 * for the factory. GetSlot exposes the four children by position, Copy and Replace rebuild the
 * node through TdEmit, and the nested serializer writes and reads the children in one fixed order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

partial class TdModifyProfile
{
    public const string NodeName = "ModifyProfile";

    /// <summary>
    /// Every constructor reads this field, so the type's static initialization, and with it the
    /// read of TdLanguageServices.InitToken, has happened before any node exists.
    /// </summary>
    static readonly Nil InitToken = TdLanguageServices.InitToken;

    /// <summary>
    /// Constructs the node's children. The arguments must be framework nodes compatible with the expect construction behavior.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdModifyProfile(SqlKeyword modify, SqlKeyword profile, SqlName name, Option<TdAsProfileOptions> asProfileOptions)
        : this(MemberValidation(modify, profile, name) ? modify : default, profile, name, asProfileOptions, 0)
    {
    }
    /// <summary>
    /// Reports the first null member in the order Modify, Profile, Name. For example, a null
    /// profile together with a null name yields the parameter name Profile. It returns true so it
    /// can run inside a constructor initializer before chaining, and it does not check the optional
    /// clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword modify, SqlKeyword profile, SqlName name)
    {
        var missingMember = modify == null ? nameof(Modify) : profile == null ? nameof(Profile) : name == null ? nameof(Name) : null;
        if (missingMember != null)
            throw new ArgumentNullException(missingMember, $"{nameof(TdModifyProfile)} must not contain null members.");
        return true;
    }
    /// <summary>
    /// The unused __filler parameter only separates this non-validating overload from the internal
    /// one with the same leading parameters. The serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdModifyProfile(SqlKeyword modify, SqlKeyword profile, SqlName name, Option<TdAsProfileOptions> asProfileOptions, int __filler)
        : base(0)
    {
        _ = InitToken;

        Modify = modify;
        Profile = profile;
        Name = name;
        AsProfileOptions = asProfileOptions;
    }
    /// <summary>
    /// Constructs the node's children and ensures the provided location information is used. The arguments must be framework nodes compatible with the expect construction behavior.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdModifyProfile(SqlKeyword modify, SqlKeyword profile, SqlName name, Option<TdAsProfileOptions> asProfileOptions, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(modify, profile, name) ? modify : default, profile, name, asProfileOptions)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdModifyProfile(ref LocationInfo locationInfo, SqlKeyword modify, SqlKeyword profile, SqlName name, Option<TdAsProfileOptions> asProfileOptions)
        : base(ref locationInfo, false)
    {
        _ = InitToken;

        Modify = modify;
        Profile = profile;
        Name = name;
        AsProfileOptions = asProfileOptions;
    }
    /// <summary>
    /// Leaves all children unassigned and passes isError to the base unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdModifyProfile(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Builds the node from raw atoms without assigning children. The factory uses it for error
    /// nodes made from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdModifyProfile(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Always marks the node as an error. The factory's CreateErrorNode uses this overload for a
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdModifyProfile(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected TdModifyProfile(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return  TdConstants.ModifyProfile; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Positions 0 to 3 match SlotCount and the order the serializer writes. Any other index
        // throws.
        switch (index)
        {
            case 0:
                return slot.Fill(Modify);
            case 1:
                return slot.Fill(Profile);
            case 2:
                return slot.Fill(Name);
            case 3:
                // The optional clause fills the slot through its Option wrapper instead of through
                // slot.Fill.
                return AsProfileOptions.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
    /// <summary>
    /// Gets the factory that can be used to construct nodes with unbound, modifiable members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdModifyProfile, Builder> Factory
    {
        // The factory is created on first access and cached in the static field.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdModifyProfile, Builder>
    {
        protected override TdModifyProfile CreateErrorNode(ref LocationInfo location)
        {
            return new TdModifyProfile(ref location);
        }

        protected override TdModifyProfile CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdModifyProfile(text);
        }

        public override Builder CreateBuilder(TdModifyProfile node)
        {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    public TdModifyProfile Copy(SqlName name = default, Option<TdAsProfileOptions>? asProfileOptions = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Arguments left at null keep the current child, and the keywords are always reused. The
        // result and trackerTokenSource are then passed to TrackCopy.
        var result = TdEmit.Instance.CreateModifyProfile(Modify, Profile,
            name ?? Name, asProfileOptions ?? AsProfileOptions);
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with ctx applied to every child, keywords included.
        return TdEmit.Instance.CreateModifyProfile(ctx.Apply(Modify), ctx.Apply(Profile),
            ctx.Apply(Name), ctx.Apply(AsProfileOptions));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

    #region Serializer

    /// <summary>
    /// The Export attribute lets MEF discover this class as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdModifyProfile>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdModifyProfile node, SerializerContext ctx)
        {
            ctx.Write(node.Modify);
            ctx.Write(node.Profile);
            ctx.Write(node.Name);
            node.AsProfileOptions.Serialize(ctx);
        }

        protected override TdModifyProfile CreateObject(SerializerContext ctx)
        {
            // Reads the children in the same order WriteChildren wrote them. It uses the
            // non-validating constructor, so no null check runs on deserialized members.
            return new TdModifyProfile((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TdAsProfileOptions>.Read(ctx), 0);
        }
    }

    const long uniqueKey = 639276723624425637L;

    #endregion
}
