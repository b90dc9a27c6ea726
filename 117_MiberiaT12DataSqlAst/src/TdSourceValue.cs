/*
 * Represents a TdAtTimeZoneValue made of a required Source keyword followed by optional Time and
 * Zone keywords, each held as Option<SqlKeyword>. The internal constructors check only Source for
 * null, since the options carry absence themselves. GetSlot, the serializer and Replace all walk
 * the children in the order Source, Time, Zone. Copy and the Builder describe the optional
 * keywords as nullable flags, not keyword objects, and build new nodes through TdEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
  using Builder = TdSourceValue.Builder;

  /// <summary>
  /// Node TdSourceValue.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506")]
  public class TdSourceValue : TdAtTimeZoneValue {

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdSourceValue(SqlKeyword source, Option<SqlKeyword> time, Option<SqlKeyword> zone) : this(MemberValidation(source) ? source : null, time, zone,  0) {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword source) {
      // Only Source is checked; Time and Zone are Option values and may be empty.
      var excMessage = source == null ? "Source" : null;
      if (excMessage != null) throw new ArgumentNullException(excMessage, "TdSourceValue must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdSourceValue(SqlKeyword source, Option<SqlKeyword> time, Option<SqlKeyword> zone,  int __filler) : base( 0) {
      this.Source = source;
      this.Time = time;
      this.Zone = zone;
      
    }

    [ExcludeFromCodeCoverage]
    internal TdSourceValue(SqlKeyword source, Option<SqlKeyword> time, Option<SqlKeyword> zone, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(source) ? source : null, time, zone) {
    }
    [ExcludeFromCodeCoverage]
    protected TdSourceValue(ref LocationInfo locationInfo, SqlKeyword source, Option<SqlKeyword> time, Option<SqlKeyword> zone) : base(ref locationInfo) {
      this.Source = source;
      this.Time = time;
      this.Zone = zone;
            
    }
    
    [ExcludeFromCodeCoverage]
    protected TdSourceValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdSourceValue(Sequence<PlainAtom> text) : base(text) {
      
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdSourceValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      
    }

    [ExcludeFromCodeCoverage]
    protected TdSourceValue(PlainAtom node) : base(node) {
      
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.SourceValue; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case  0: return slot.Fill(Source);
        // Time and Zone fill the slot through their own Option.Fill rather than slot.Fill; indices
        // beyond 2 throw.
        case  1: return Time.Fill(ref slot);
        case  2: return Zone.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdSourceValue, Builder> {
      protected override TdSourceValue CreateErrorNode(ref LocationInfo location) {
        return new TdSourceValue(ref location);
      }
      protected override TdSourceValue CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdSourceValue(text);
      }
      public override Builder CreateBuilder(TdSourceValue node) {
        return new Builder(node);
      }
    }  

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<TdSourceValue, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate keyed by uniqueKey. Each Option writes itself
    /// with Serialize and is read back with Option&lt;SqlKeyword&gt;.Read, so the write and read
    /// order Source, Time, Zone must match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdSourceValue> {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(TdSourceValue node, SerializerContext ctx) {
        ctx.Write(node.Source);
        node.Time.Serialize(ctx);
        node.Zone.Serialize(ctx);
        
      }
      protected override TdSourceValue CreateObject(SerializerContext ctx) {
        return new TdSourceValue((SqlKeyword) ctx.Read(),  Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
      }
    }
    #endregion

    #region Copy and Replace

    /// <summary>
    /// Creates a copy of TdSourceValue.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// A <see cref="ICopyTrackerTokenSource"/>
    /// token used to signal the end of an emit/rewrite process. This token is
    /// the responsibility of the issuer.
    /// </param>
    [ExcludeFromCodeCoverage]
    public TdSourceValue Copy(bool? time = null, bool? zone = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // Each flag decides one keyword: null keeps the current option, true uses the shared
      // Keyword.Time or Keyword.Zone, and false makes it empty. For example, Copy(time: false) on
      // a node with both keywords keeps Zone and drops Time. Source is always reused.
      var result = TdEmit.Instance.CreateSourceValue(Source, time.HasValue ? time.Value ? (Option<SqlKeyword>) global::Miberia.AnsiSql.AST.Keyword.Time : Option.Empty : Time, zone.HasValue ? zone.Value ? (Option<SqlKeyword>) global::Miberia.AnsiSql.AST.Keyword.Zone : Option.Empty : Zone);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Applies the context to Source and to each option, then emits a new node from the results.
      return TdEmit.Instance.CreateSourceValue(ctx.Apply(Source), ctx.Apply(Time), ctx.Apply(Zone));
    }
    #endregion

    #region Members

    public readonly SqlKeyword Source;

    public readonly Option<SqlKeyword> Time;

    public readonly Option<SqlKeyword> Zone;

    #endregion

    #region Misc

    public const string NodeName = "SourceValue";

    const long uniqueKey = 639276723623430803L;

    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdSourceValue> {
      /// <summary>
      /// These nullable flags are the values BuildImpl passes to Copy, where null means keep the
      /// origin's keyword as it is.
      /// </summary>
      bool? time;
      bool? zone;

      public Builder(TdSourceValue origin = null) : base(origin) {
        if (origin != null) {
          // Only a present keyword sets the flag, and then always to true. An absent one leaves it
          // null, which Copy treats as keeping the existing empty option, giving the same result
          // as false.
          if (origin.Time.HasValue) time = origin.Time.HasValue;
          if (origin.Zone.HasValue) zone = origin.Zone.HasValue;
        }
      }
      public override int TypeId { get { return TdConstants.SourceValue; } }

      public bool? Time {
        get {
          return time;
        }
        set {
          time = value;
          // SetModified runs after every assignment, even when the new value equals the old one.
          SetModified();
        }
      }

      public bool? Zone {
        get {
          return zone;
        }
        set {
          zone = value;
          SetModified();
        }
      }

      protected override TdSourceValue BuildImpl() {
        // With an origin, the flags go to Copy, so unset ones keep the origin's keywords. Without
        // one, TdEmit receives the flags and comments, and an ArgumentNullException becomes the
        // builder's missing-member exception.
        if (Origin != null) {
          return Origin.Copy(time, zone, CopyTrackerToken);
        } else {
          try {
            return TdEmit.Instance.SourceValue(time, zone, Comments);
          } catch (ArgumentNullException e) {
            throw GetMissingMemberException(e);
          }
        }
      }
		}
    #endregion

  }

}
