/*
 * Represents a TdAtTimeZoneValue made of one SqlKeyword, held in the readonly Local field. The
 * internal constructors reject a null keyword before chaining to protected constructors that only
 * assign it. The single slot, the serializer, Copy and Replace all work over that one child. The
 * Builder has no settable members, so building either copies the origin or asks TdEmit for a fresh
 * node from the collected comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
  using Builder = TdLocalValue.Builder;

  /// <summary>
  /// Node TdLocalValue.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506")]
  public class TdLocalValue : TdAtTimeZoneValue {

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdLocalValue(SqlKeyword local) : this(MemberValidation(local) ? local : null,  0) {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword local) {
      // Throws ArgumentNullException naming Local when the keyword is null; otherwise returns
      // true, so the constructor initializer passes local through unchanged.
      var excMessage = local == null ? "Local" : null;
      if (excMessage != null) throw new ArgumentNullException(excMessage, "TdLocalValue must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdLocalValue(SqlKeyword local,  int __filler) : base( 0) {
      this.Local = local;
      
    }

    [ExcludeFromCodeCoverage]
    internal TdLocalValue(SqlKeyword local, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(local) ? local : null) {
    }
    [ExcludeFromCodeCoverage]
    protected TdLocalValue(ref LocationInfo locationInfo, SqlKeyword local) : base(ref locationInfo) {
      this.Local = local;
            
    }
    
    [ExcludeFromCodeCoverage]
    protected TdLocalValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdLocalValue(Sequence<PlainAtom> text) : base(text) {
      
    }
    
    /// <summary>
    /// Always creates an error node by passing true to the base; NodeFactory uses it for error
    /// nodes made from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdLocalValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      
    }

    [ExcludeFromCodeCoverage]
    protected TdLocalValue(PlainAtom node) : base(node) {
      
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.LocalValue; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Only index 0 is valid, matching a SlotCount of 1; any other index throws
      // ArgumentException.
      switch (index) {
        case  0: return slot.Fill(Local);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdLocalValue, Builder> {
      protected override TdLocalValue CreateErrorNode(ref LocationInfo location) {
        return new TdLocalValue(ref location);
      }
      protected override TdLocalValue CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdLocalValue(text);
      }
      public override Builder CreateBuilder(TdLocalValue node) {
        return new Builder(node);
      }
    }  

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<TdLocalValue, Builder> Factory {
      get {
        // Created on first access and cached for later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate keyed by uniqueKey; CreateObject reads back
    /// the single keyword that WriteChildren wrote and casts it to SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdLocalValue> {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(TdLocalValue node, SerializerContext ctx) {
        ctx.Write(node.Local);
        
      }
      protected override TdLocalValue CreateObject(SerializerContext ctx) {
        return new TdLocalValue((SqlKeyword) ctx.Read(), 0);
      }
    }
    #endregion

    #region Copy and Replace

    /// <summary>
    /// Creates a copy of TdLocalValue.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// A <see cref="ICopyTrackerTokenSource"/>
    /// token used to signal the end of an emit/rewrite process. This token is
    /// the responsibility of the issuer.
    /// </param>
    [ExcludeFromCodeCoverage]
    public TdLocalValue Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      // Reuses this node's Local keyword object and records the copy against the optional tracker
      // token.
      var result = TdEmit.Instance.CreateLocalValue(Local);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Passes the keyword through the replacer context and emits a new node from the result.
      return TdEmit.Instance.CreateLocalValue(ctx.Apply(Local));
    }
    #endregion

    #region Members

    public readonly SqlKeyword Local;

    #endregion

    #region Misc

    public const string NodeName = "LocalValue";

    const long uniqueKey = 639276723623429404L;

    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdLocalValue> {

      /// <summary>
      /// No member state is copied from origin, because the node's only child cannot be changed
      /// through this builder.
      /// </summary>
      public Builder(TdLocalValue origin = null) : base(origin) {
      }
      public override int TypeId { get { return TdConstants.LocalValue; } }

      /// <summary>
      /// With an origin, BuildImpl returns a copy of it. Otherwise TdEmit builds the node from the
      /// comments alone, and an ArgumentNullException from that call becomes the builder's
      /// missing-member exception.
      /// </summary>
      protected override TdLocalValue BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(CopyTrackerToken);
        } else {
          try {
            return TdEmit.Instance.LocalValue(Comments);
          } catch (ArgumentNullException e) {
            throw GetMissingMemberException(e);
          }
        }
      }
		}
    #endregion

  }

}
