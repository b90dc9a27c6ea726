/*
 * Represents the CANONICALFLOATVARCHAR data type node, whose only child is its keyword. Nodes come
 * from a validating constructor, from an unvalidated one used by the Serializer, or from error
 * constructors used by NodeFactory, and are rebuilt through Builder, Copy or Replace. The Builder
 * holds no members of its own, so a fresh node depends only on VtEmit and the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

public class VtCanonicalFloatVarcharType : SqlDataType
{
    public const string NodeName = "CanonicalFloatVarcharType";
    /// <summary>
    /// This initializer reads VtLanguageServices.InitToken, so each constructor's read of this
    /// field makes sure VtLanguageServices has been touched first.
    /// </summary>
    private static readonly Nil InitToken = VtLanguageServices.InitToken;
    
    public readonly VtKeyword CanonicalFloatVarchar;
    
    /// <summary>
    /// Fixed name whatever the format.
    /// </summary>
    public override string GetName(NameFormat format) => "CANONICALFLOATVARCHAR";

    [ExcludeFromCodeCoverage]
    internal VtCanonicalFloatVarcharType(VtKeyword canonicalFloatVarchar)
        : this(MemberValidation(canonicalFloatVarchar) ? canonicalFloatVarchar : null, 0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(VtKeyword canonicalFloatVarchar)
    {
        var nullParameter =
            canonicalFloatVarchar == null ? nameof(CanonicalFloatVarchar) :
            null;
        if (nullParameter != null)
        {
            throw new ArgumentNullException(nullParameter, "VtCanonicalFloatVarcharType must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected VtCanonicalFloatVarcharType(VtKeyword canonicalFloatVarchar, int __filler)
        : base(0)
    {
        _ = InitToken;
        
        this.CanonicalFloatVarchar = canonicalFloatVarchar;
    }

    [ExcludeFromCodeCoverage]
    internal VtCanonicalFloatVarcharType(VtKeyword canonicalFloatVarchar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(canonicalFloatVarchar) ? canonicalFloatVarchar : null)
    { }

    [ExcludeFromCodeCoverage]
    protected VtCanonicalFloatVarcharType(ref LocationInfo locationInfo, VtKeyword canonicalFloatVarchar)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        
        this.CanonicalFloatVarchar = canonicalFloatVarchar;
    }

    [ExcludeFromCodeCoverage]
    protected VtCanonicalFloatVarcharType(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal VtCanonicalFloatVarcharType(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtCanonicalFloatVarcharType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtCanonicalFloatVarcharType(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.CanonicalFloatVarcharType;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(CanonicalFloatVarchar);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<VtCanonicalFloatVarcharType, VtCanonicalFloatVarcharType.Builder>
    {
        protected override VtCanonicalFloatVarcharType CreateErrorNode(ref LocationInfo location)
        {
            return new VtCanonicalFloatVarcharType(ref location);
        }
        protected override VtCanonicalFloatVarcharType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtCanonicalFloatVarcharType(text);
        }

        public override VtCanonicalFloatVarcharType.Builder CreateBuilder(VtCanonicalFloatVarcharType node)
        {
            return new VtCanonicalFloatVarcharType.Builder(node);
        }
    }

    private static Factory<VtCanonicalFloatVarcharType, VtCanonicalFloatVarcharType.Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<VtCanonicalFloatVarcharType, VtCanonicalFloatVarcharType.Builder> Factory
    {
        get
        {
            // Created on first access and then reused.
            return VtCanonicalFloatVarcharType.factory ?? (VtCanonicalFloatVarcharType.factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer : Compound.CompoundSerializer<VtCanonicalFloatVarcharType>
    {
        public override long Key => VtCanonicalFloatVarcharType.uniqueKey;

        protected override void WriteChildren(VtCanonicalFloatVarcharType node, SerializerContext ctx)
        {
            // The keyword is the only child written, and CreateObject reads it back from the same
            // position.
            ctx.Write(node.CanonicalFloatVarchar);
        }

        protected override VtCanonicalFloatVarcharType CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so a null keyword read back is not checked here.
            return new VtCanonicalFloatVarcharType(
                        (VtKeyword)ctx.Read()
                        ,0
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtCanonicalFloatVarcharType>
    {
        public Builder(VtCanonicalFloatVarcharType? origin = null)
            : base(origin)
        {
            
        }

        public override int TypeId => VtConstants.CanonicalFloatVarcharType;

        /// <summary>
        /// With an origin, the node is copied and keeps its existing keyword. Otherwise VtEmit
        /// creates it from the comments alone, and any ArgumentNullException from that call is
        /// rethrown as the missing-member exception.
        /// </summary>
        protected override VtCanonicalFloatVarcharType BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(
                    this.CopyTrackerToken);
            }

            try
            {
                return VtEmit.Instance.CanonicalFloatVarcharType(
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }

    private const long uniqueKey = 639276723730642368;
    [ExcludeFromCodeCoverage]
    public VtCanonicalFloatVarcharType Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // There is no child to override, so the copy always reuses the same keyword, and TrackCopy
        // links it to this node.
        var result = VtEmit.Instance.CreateCanonicalFloatVarcharType(
                    this.CanonicalFloatVarchar);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with the replacer applied to its keyword.
        return VtEmit.Instance.CreateCanonicalFloatVarcharType(
				ctx.Apply(this.CanonicalFloatVarchar));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => VtLanguageServices.Instance;
}
