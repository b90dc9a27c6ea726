/*
 * Models a binding named by an identifier with an optional colon-type annotation, as a syntax node
 * with two slots. GetName returns the identifier's text. Copy and Replace emit fresh nodes through
 * SclEmit. The Serializer writes the identifier and then the option, and reads them back in that
 * order. The Builder holds the annotation as a member that can contain either a finished node or a
 * nested builder, and resolves it when BuildImpl runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclBindingId : SclBinding
{
    /// <summary>
    /// Binding identifier. It is required except on error nodes, where it stays null.
    /// </summary>
    public readonly SclIdent Id;
    public const string NodeName = "BindingId";
    private static Factory4 factory;
    private const long uniqueKey = 637660196980160904L;

    /// <summary>
    /// Reads Id.Text directly, so Id must be set; error nodes leave Id null.
    /// </summary>
    public override string GetName() { return Id.Text; }

    #region Member Validation
    [ExcludeFromCodeCoverage]
    internal SclBindingId(SclIdent id, Zenletia.Common.AST.Option<SclColonType> colonType) : this(MemberValidation(id) ? id : null, colonType, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclIdent id)
    {
        // With a single required member, the check reports either "Id" or nothing.
        var memberErrorName = id is null ? "Id" : null;
        if (memberErrorName is not null)
        {
            throw new ArgumentNullException(memberErrorName, "SclBindingId must not contain null members.");
        }
        return true;
    }
    #endregion
    #region Constructor
    [ExcludeFromCodeCoverage]
    protected SclBindingId( SclIdent id,  Zenletia.Common.AST.Option<SclColonType> colonType, int __filler): base(colonType, 0)
    {
        this.Id = id;
    }

    [ExcludeFromCodeCoverage]
    internal SclBindingId(SclIdent id, Zenletia.Common.AST.Option<SclColonType> colonType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id) ? id : null, colonType) { }

    [ExcludeFromCodeCoverage]
    protected SclBindingId(ref LocationInfo locationInfo,  SclIdent id,  Zenletia.Common.AST.Option<SclColonType> colonType) : base(ref locationInfo, colonType)
    {
        this.Id = id;
    }

    [ExcludeFromCodeCoverage]
    protected SclBindingId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected internal SclBindingId(Sequence<PlainAtom> text) : base(text)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected internal SclBindingId(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected SclBindingId(PlainAtom node): base(node)
    {
        
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.BindingId;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        // Slot 0 is the identifier. Slot 1 is filled by the option itself, which decides what an
        // absent annotation contributes.
        case 0 : return slot.Fill(Id);
        case 1 : return ColonType.Fill(ref slot);
        default : throw new ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SclBindingId, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new Factory4());
        }
    }

    [ExcludeFromCodeCoverage]
    protected override SclBinding CopyBinding(Option<SclColonType>? colonType, ICopyTrackerTokenSource trackerTokenSource)
    {
        // A null id keeps the current Id, while the colonType choice is passed through unchanged.
        return Copy(null, colonType, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SclBindingId Copy(SclIdent id = null, Option<SclColonType>? colonType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Copy() keeps both members. Copy(colonType: x), where x has a value, keeps Id and takes x's
      // annotation.
      var copy = SclEmit.Instance.CreateBindingId((id is null ? Id : id), (colonType.HasValue ? colonType.Value : ColonType));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The replacer is applied to both the identifier and the option.
      return SclEmit.Instance.CreateBindingId(ctx.Apply(Id), ctx.Apply(ColonType));
    }



    [ExcludeFromCodeCoverage]
    private class Factory4 : Factory<SclBindingId, Builder>
    {
      protected override SclBindingId CreateErrorNode(ref LocationInfo location)
      {
        return new SclBindingId(ref location);
      }
      protected override SclBindingId CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclBindingId(text);
      }
      public override Builder CreateBuilder(SclBindingId node)
      {
        return new Builder(node);
      }
    }
    #region Serializer
    [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclBindingId>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SclBindingId node, SerializerContext ctx)
        {
            ctx.Write(node.Id);
            // The option serializes itself. CreateObject reads it back with
            // Option<SclColonType>.Read after the identifier, matching this order.
            node.ColonType.Serialize(ctx);
        }

        protected override SclBindingId CreateObject(SerializerContext ctx)
        {
            // Goes through the __filler constructor, so MemberValidation is not applied.
            return new SclBindingId((SclIdent)ctx.Read(), Option<SclColonType>.Read(ctx), 0);
        }
        
    }
    #endregion Serializer
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclBindingId>
    {
        private SclIdent id;
        /// <summary>
        /// Member that can hold either a finished SclColonType or a builder for one. It stays unset
        /// unless the origin had an annotation.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<SclColonType> colonType;

        public Builder(SclBindingId origin = null) : base(origin)
        {
            if (origin is not null)
            {
                id = origin.Id;
                if(origin.ColonType.HasValue) {
                    // Copied only when present, so an origin without an annotation leaves the
                    // member unset.
                    colonType.Value = origin.ColonType.Value;
                }
            }
        }
        public override int TypeId
        {
            get
            {
                return SclConstants.BindingId;
            }
        }

        public SclIdent Id
        {
            get
            {
                return id;
            }

            set
            {
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "Id value can't be null.");
                }
                id = value;
                SetModified();
            }
        }

        public SclColonType ColonType
        {
            get
            {
                return colonType.Value;
            }

            set
            {
                // No null check is made here, unlike the Id setter, because the annotation is
                // optional.
                colonType.SetValue(value, this);
            }
        }

        public TBuilder GetColonTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SclColonType where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
          // Delegates to the base GetBuilder with a reference to colonType, so the nested builder
          // is kept in the same member that BuildImpl reads.
          return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclColonType, TNode, TBuilder>(factory, ref colonType);
        }

        public void SetColonTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclColonType {
          colonType.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<SclColonType> GetColonTypeSlot()
        {
            // The proxy reaches colonType through a ref-returning lambda, so writes through the
            // proxy change this builder's member.
            return CreateMemberProxy<Builder, SclColonType>(this, m => ref m.colonType);
        }

        protected override SclBindingId BuildImpl()
        {
            if (Origin is not null) {
                // A nested builder takes precedence over a stored value; if its Build returns
                // null, the stored value is used. A null id here keeps the origin's Id through
                // Copy.
                return Origin.Copy(id, colonType.Builder?.Build() ?? colonType.Value, CopyTrackerToken);
            } else {
                try {
                    // Without an origin, the annotation is resolved the same way before SclEmit is
                    // called.
                    return SclEmit.Instance.BindingId(id, colonType.Builder?.Build() ?? colonType.Value);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException from SclEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
