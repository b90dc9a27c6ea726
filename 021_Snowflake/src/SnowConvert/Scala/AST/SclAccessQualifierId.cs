/*
 * Models a bracketed access qualifier that holds an identifier, as a syntax node with three child
 * slots: left bracket, identifier and right bracket. The internal constructors run
 * MemberValidation before building. The Builder either copies an existing node or emits a new one
 * through SclEmit. The Serializer writes the three children and reads them back in the same order.
 * Since Id is readonly, Copy and Replace return new nodes from SclEmit rather than changing this
 * one, and Copy records each copy through TrackCopy. Error nodes carry only a location or text,
 * and their Id is null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclAccessQualifierId : SclAccessQualifier
{
    /// <summary>
    /// Identifier between the brackets. It is readonly, so changes go through Copy, Replace or the
    /// Builder. It stays null on error nodes, because their constructors never assign it.
    /// </summary>
    public readonly SclIdent Id;
    public const string NodeName = "AccessQualifierId";
    private static Factory2 factory;
    /// <summary>
    /// Value the Serializer reports as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 637660082647562750L;

    #region Member Validation
    [ExcludeFromCodeCoverage]
    internal SclAccessQualifierId(SclPunctuator lbracket, SclIdent id, SclPunctuator rbracket) : this(MemberValidation(lbracket, id, rbracket) ? lbracket : null, id, rbracket, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclPunctuator lbracket, SclIdent id, SclPunctuator rbracket)
    {
        // Only the first null member is reported, checked in the order Lbracket, Id, Rbracket. For
        // example, if both id and rbracket are null, the exception names "Id".
        var memberErrorName = lbracket is null ? "Lbracket" : id is null ? "Id" : rbracket is null ? "Rbracket" : null;
        if (memberErrorName is not null)
        {
            throw new ArgumentNullException(memberErrorName, "SclAccessQualifierId must not contain null members.");
        }
        return true;
    }
    #endregion
    #region Constructor
    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierId( SclPunctuator lbracket,  SclIdent id,  SclPunctuator rbracket, int __filler): base(lbracket, rbracket, 0)
    {
        this.Id = id;
    }

    [ExcludeFromCodeCoverage]
    internal SclAccessQualifierId(SclPunctuator lbracket, SclIdent id, SclPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, id, rbracket) ? lbracket : null, id, rbracket) { }

    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierId(ref LocationInfo locationInfo,  SclPunctuator lbracket,  SclIdent id,  SclPunctuator rbracket) : base(ref locationInfo, lbracket, rbracket)
    {
        this.Id = id;
    }

    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected internal SclAccessQualifierId(Sequence<PlainAtom> text) : base(text)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected internal SclAccessQualifierId(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierId(PlainAtom node): base(node)
    {
        
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.AccessQualifierId;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        // Slot indexes 0 to 2 follow source order and agree with SlotCount of 3; any other index
        // throws ArgumentException.
        case 0 : return slot.Fill(Lbracket);
        case 1 : return slot.Fill(Id);
        case 2 : return slot.Fill(Rbracket);
        default : throw new ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SclAccessQualifierId, Builder> Factory
    {
        get
        {
            // Created lazily on first access without locking, so concurrent first reads may each
            // create a Factory2, and the last write is kept.
            return factory ?? (factory = new Factory2());
        }
    }

    [ExcludeFromCodeCoverage]
    protected override SclAccessQualifier CopyAccessQualifier(ICopyTrackerTokenSource trackerTokenSource)
    {
        // Passes null for id so that Copy keeps the current Id.
        return Copy(null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SclAccessQualifierId Copy(SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The brackets are always reused from this node and only Id can be substituted. A null id
      // argument means keep the existing Id, so Copy cannot set Id to null.
      var copy = SclEmit.Instance.CreateAccessQualifierId(Lbracket, (id is null ? Id : id), Rbracket);
      // Records the new node as a copy of this one through the given tracker token source.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The replacer is applied to each child in slot order, and a fresh node is emitted from the
      // results.
      return SclEmit.Instance.CreateAccessQualifierId(ctx.Apply(Lbracket), ctx.Apply(Id), ctx.Apply(Rbracket));
    }



    [ExcludeFromCodeCoverage]
    private class Factory2 : Factory<SclAccessQualifierId, Builder>
    {
      /// <summary>
      /// Both CreateErrorNode overloads build childless error nodes, one from a location and one
      /// from text.
      /// </summary>
      protected override SclAccessQualifierId CreateErrorNode(ref LocationInfo location)
      {
        return new SclAccessQualifierId(ref location);
      }
      protected override SclAccessQualifierId CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclAccessQualifierId(text);
      }
      public override Builder CreateBuilder(SclAccessQualifierId node)
      {
        return new Builder(node);
      }
    }
    #region Serializer
    [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclAccessQualifierId>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SclAccessQualifierId node, SerializerContext ctx)
        {
            // Children are written in slot order, and CreateObject reads them back in that same
            // order, so the two methods must change together.
            ctx.Write(node.Lbracket);
            ctx.Write(node.Id);
            ctx.Write(node.Rbracket);
        }

        protected override SclAccessQualifierId CreateObject(SerializerContext ctx)
        {
            // Calls the __filler constructor, which skips MemberValidation. The casts assume the
            // stream yields a punctuator, an identifier and a punctuator, in that order.
            return new SclAccessQualifierId((SclPunctuator)ctx.Read(), (SclIdent)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
        }
        
    }
    #endregion Serializer
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclAccessQualifierId>
    {
        /// <summary>
        /// Null for a new builder; taken from the origin otherwise.
        /// </summary>
        private SclIdent id;

        public Builder(SclAccessQualifierId origin = null) : base(origin)
        {
            if (origin is not null)
            {
                id = origin.Id;
                
            }
        }
        public override int TypeId
        {
            get
            {
                return SclConstants.AccessQualifierId;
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
                // Null is rejected only when building from scratch. With an origin, a null Id is
                // accepted, because Copy then falls back to the origin's Id.
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "Id value can't be null.");
                }
                id = value;
                // Runs on every assignment, even when the value is unchanged.
                SetModified();
            }
        }

        protected override SclAccessQualifierId BuildImpl()
        {
            if (Origin is not null) {
                // With an origin, the result is a tracked copy. A null id there keeps the origin's
                // Id.
                return Origin.Copy(id, CopyTrackerToken);
            } else {
                try {
                    // Without an origin, only id and the builder's Comments are passed; the
                    // builder supplies no bracket tokens.
                    return SclEmit.Instance.AccessQualifierId(id, Comments);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException from SclEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
