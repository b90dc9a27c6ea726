/*
 * Models an access qualifier made of a left bracket, the this keyword and a right bracket, as a
 * syntax node with three fixed child slots. It mirrors the identifier variant, but holds a
 * keyword, and its Copy offers no member substitution, so a copy always reuses all three children.
 * The Builder has no settable members. With an origin it copies that origin; otherwise it emits a
 * node from the builder's Comments alone through SclEmit. The Serializer writes the three children
 * and reads them back in slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclAccessQualifierThis : SclAccessQualifier
{
    /// <summary>
    /// The this keyword between the brackets. It stays null on error nodes, because their
    /// constructors never assign it.
    /// </summary>
    public readonly SclKeyword This;
    public const string NodeName = "AccessQualifierThis";
    private static Factory3 factory;
    /// <summary>
    /// Value the Serializer reports as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 637660099356166754L;

    #region Member Validation
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclPunctuator lbracket, SclKeyword @this, SclPunctuator rbracket)
    {
        var memberErrorName = lbracket is null ? "Lbracket" : @this is null ? "This" : rbracket is null ? "Rbracket" : null;
        if (memberErrorName is not null)
        {
            throw new ArgumentNullException(memberErrorName, "SclAccessQualifierThis must not contain null members.");
        }
        return true;
    }
    #endregion
    #region Constructor

    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierThis(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected internal SclAccessQualifierThis(Sequence<PlainAtom> text) : base(text)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected internal SclAccessQualifierThis(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierThis(PlainAtom node): base(node)
    {
        
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.AccessQualifierThis;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        // Indexes 0 to 2 follow source order and agree with SlotCount of 3; anything else throws
        // ArgumentException.
        case 0 : return slot.Fill(Lbracket);
        case 1 : return slot.Fill(This);
        case 2 : return slot.Fill(Rbracket);
        default : throw new ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SclAccessQualifierThis, Builder> Factory
    {
        get
        {
            // Created lazily on first access without locking.
            return factory ?? (factory = new Factory3());
        }
    }

    [ExcludeFromCodeCoverage]
    protected override SclAccessQualifier CopyAccessQualifier(ICopyTrackerTokenSource trackerTokenSource)
    {
        // Plain Copy, since this node has no replaceable members.
        return Copy(trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SclAccessQualifierThis Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // All three children are reused unchanged, so copies differ only in how they are tracked.
      var copy = SclEmit.Instance.CreateAccessQualifierThis(Lbracket, This, Rbracket);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The replacer is applied to every child, so replacing the keyword or a bracket takes effect
      // here, even though Copy cannot change them.
      return SclEmit.Instance.CreateAccessQualifierThis(ctx.Apply(Lbracket), ctx.Apply(This), ctx.Apply(Rbracket));
    }



    [ExcludeFromCodeCoverage]
    private class Factory3 : Factory<SclAccessQualifierThis, Builder>
    {
      protected override SclAccessQualifierThis CreateErrorNode(ref LocationInfo location)
      {
        return new SclAccessQualifierThis(ref location);
      }
      protected override SclAccessQualifierThis CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclAccessQualifierThis(text);
      }
      public override Builder CreateBuilder(SclAccessQualifierThis node)
      {
        return new Builder(node);
      }
    }
    #region Serializer
    [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclAccessQualifierThis>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SclAccessQualifierThis node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject.
            ctx.Write(node.Lbracket);
            ctx.Write(node.This);
            ctx.Write(node.Rbracket);
        }

        protected override SclAccessQualifierThis CreateObject(SerializerContext ctx)
        {
            // The casts assume the stream holds a punctuator, a keyword and a punctuator, in that
            // order.
            return new SclAccessQualifierThis((SclPunctuator)ctx.Read(), (SclKeyword)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
        }
        
    }
    #endregion Serializer
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclAccessQualifierThis>
    {

        public Builder(SclAccessQualifierThis origin = null) : base(origin)
        {
        }
        public override int TypeId
        {
            get
            {
                return SclConstants.AccessQualifierThis;
            }
        }

        protected override SclAccessQualifierThis BuildImpl()
        {
            if (Origin is not null) {
                // With an origin, the builder only copies it, because it has no members to set.
                return Origin.Copy(CopyTrackerToken);
            } else {
                try {
                    // Without an origin, only Comments are passed; the builder supplies neither
                    // the keyword nor the brackets.
                    return SclEmit.Instance.AccessQualifierThis(Comments);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException from SclEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
