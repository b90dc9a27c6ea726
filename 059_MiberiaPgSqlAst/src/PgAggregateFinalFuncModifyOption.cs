/*
 * Represents one aggregate option built from an option keyword, an optional equals operator and a
 * final-function-modify keyword. Public constructors check the two required members before
 * chaining to a shared initializer. Error constructors build placeholder nodes from a location or
 * from raw text. The fields are readonly, so Copy, Replace and the Builder each produce a new node
 * through PgEmit.Instance. GetSlot, Replace and the nested Serializer all handle the three
 * children in one fixed order: keyword, equal, modify keyword.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast {
  public class PgAggregateFinalFuncModifyOption : PgAggregateOption {
    /// <summary>
    /// Readonly, so a different value is only reachable through Copy, Replace or a Builder, each of
    /// which yields a new node.
    /// </summary>
    public readonly PgFinalFuncModifyKeyword OptionFinalFuncModify;
    public const string NodeName = "AggregateFinalFuncModifyOption";

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null member throws before any
    /// base constructor runs. It either throws or returns true, so the ternary just passes keyword
    /// through. Equal is not checked because it may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAggregateFinalFuncModifyOption(PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, PgFinalFuncModifyKeyword optionFinalFuncModify) : this(MemberValidation(keyword,optionFinalFuncModify)?keyword:null, equal, optionFinalFuncModify, 0) {
    }
  
    /// <summary>
    /// Reports only the first null member found, so when both are null the exception names
    /// "Keyword".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgAggregateOptionKeyword keyword, PgFinalFuncModifyKeyword optionFinalFuncModify) {
      string argName =
        keyword == null?"Keyword":
        optionFinalFuncModify == null?"OptionFinalFuncModify":
        null;
      if (argName != null) {
       throw new System.ArgumentNullException(argName, "PgAggregateFinalFuncModifyOption must not contain null members.");
      }
      return true;
    }
  
    /// <summary>
    /// The unused int parameter only separates this unchecked overload from the validating one with
    /// the same first three parameters. The Serializer calls it directly, so deserialized nodes
    /// skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAggregateFinalFuncModifyOption(PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, PgFinalFuncModifyKeyword optionFinalFuncModify, int __filler) : base(keyword,equal,0) {
      this.OptionFinalFuncModify=optionFinalFuncModify;
    }
  
    /// <summary>
    /// Performs the same check as the three-argument constructor, but routes to the location-aware
    /// constructor so the node keeps its source position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAggregateFinalFuncModifyOption(PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, PgFinalFuncModifyKeyword optionFinalFuncModify, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword,optionFinalFuncModify)?keyword:null, equal, optionFinalFuncModify) {
    }
  
    [ExcludeFromCodeCoverage]
    protected  PgAggregateFinalFuncModifyOption(ref Zenletia.Common.AST.LocationInfo locationInfo, PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, PgFinalFuncModifyKeyword optionFinalFuncModify) : base(ref locationInfo, keyword,equal) {
      this.OptionFinalFuncModify=optionFinalFuncModify;
    }
  
    [ExcludeFromCodeCoverage]
    protected PgAggregateFinalFuncModifyOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal PgAggregateFinalFuncModifyOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }
  
    /// <summary>
    /// Always marks the node as an error and leaves OptionFinalFuncModify unset. NodeFactory uses
    /// this constructor and the raw-text one to build placeholder nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAggregateFinalFuncModifyOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
  
    [ExcludeFromCodeCoverage]
    protected PgAggregateFinalFuncModifyOption(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.AggregateFinalFuncModifyOption;

    /// <summary>
    /// Indexes 0, 1 and 2 map to Keyword, Equal and OptionFinalFuncModify, matching a SlotCount of
    /// 3. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch(index) {
        case 0: return slot.Fill(this.Keyword);
        // Equal fills the slot itself because it is an Option wrapper that may hold no operator.
        case 1: return this.Equal.Fill(ref slot);
        case 2: return slot.Fill(this.OptionFinalFuncModify);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
  
    /// <summary>
    /// Created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PgAggregateFinalFuncModifyOption, Builder> Factory => factory ?? (factory = new NodeFactory());
  
    /// <summary>
    /// Passing null as the third argument keeps the current OptionFinalFuncModify. This lets the
    /// base class change keyword or equal without knowing about this subtype's extra member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PgAggregateOption CopyAggregateOption(PgAggregateOptionKeyword keyword, bool? equal, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
      return this.Copy(keyword, equal, null, trackerTokenSource);
    }
    
    /// <summary>
    /// A null argument means "keep the current value". For equal, true puts in Operator.Equal,
    /// false forces an empty Option, and null keeps the existing Equal. For example, Copy(equal:
    /// false) on a node with an equals operator drops the operator and keeps both keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAggregateFinalFuncModifyOption Copy(PgAggregateOptionKeyword keyword = null, bool? equal = null, PgFinalFuncModifyKeyword optionFinalFuncModify = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = PgEmit.Instance.CreateAggregateFinalFuncModifyOption(keyword == null ? Keyword : keyword, equal.HasValue ? (equal.Value ? Operator.Equal : Zenletia.Common.AST.Option.Empty) : Equal, optionFinalFuncModify == null ? OptionFinalFuncModify : optionFinalFuncModify);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Builds a fresh node from each child after ctx.Apply, in slot order, so a replaced child
    /// always results in a new node rather than an edited one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return PgEmit.Instance.CreateAggregateFinalFuncModifyOption(ctx.Apply(this.Keyword), ctx.Apply(this.Equal), ctx.Apply(this.OptionFinalFuncModify));
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<PgAggregateFinalFuncModifyOption, Builder> {
      protected override PgAggregateFinalFuncModifyOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new PgAggregateFinalFuncModifyOption(ref location);
      }
      protected override PgAggregateFinalFuncModifyOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new PgAggregateFinalFuncModifyOption(text);
      }
      public override Builder CreateBuilder(PgAggregateFinalFuncModifyOption node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Returned as the Serializer's Key, so written data of this node type is tagged with it.
    /// </summary>
    private const long uniqueKey = 639276723731658029;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so composition can discover it without
    /// explicit registration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgAggregateFinalFuncModifyOption> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order (keyword, equal, modify keyword) must match the read order in
      /// CreateObject.
      /// </summary>
      protected override void WriteChildren(PgAggregateFinalFuncModifyOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Keyword);
        node.Equal.Serialize(ctx);
        ctx.Write(node.OptionFinalFuncModify);
      }

      /// <summary>
      /// Reads the children in write order and uses the filler constructor, so no null check runs
      /// on deserialized members.
      /// </summary>
      protected override PgAggregateFinalFuncModifyOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new PgAggregateFinalFuncModifyOption((PgAggregateOptionKeyword)ctx.Read(),Zenletia.Common.AST.Option<PgOperator >.Read(ctx),(PgFinalFuncModifyKeyword)ctx.Read(),0);
      }
    }

    /// <summary>
    /// Collects members mutably and produces an immutable node in BuildImpl. With an origin it
    /// yields an edited copy of that node; without one it builds from scratch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PgAggregateFinalFuncModifyOption> {
      private PgAggregateOptionKeyword keyword;
      private bool? equal;
      private PgFinalFuncModifyKeyword optionFinalFuncModify;

      public Builder(PgAggregateFinalFuncModifyOption origin = null) : base(origin) {
        if (origin != null) {
          keyword = origin.Keyword;
          // equal becomes true only when the origin has an equals operator. Otherwise it stays
          // null, which Copy reads as keeping the origin's empty Equal, so either way the origin's
          // form is preserved.
          if(origin.Equal.HasValue) {
            equal = origin.Equal.HasValue;
          }
          optionFinalFuncModify = origin.OptionFinalFuncModify;
        }
      }

      public override int TypeId => PgConstants.AggregateFinalFuncModifyOption;

      public PgAggregateOptionKeyword Keyword {
        get {
          return keyword;
        }
        set {
          // With an origin, null is allowed because Copy then falls back to the origin's keyword.
          // Without an origin, null would leave a required member missing.
          if (this.Origin == null && value == null) {
            throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");
          }
          keyword = value;
          SetModified();
        }
      }
      public bool? Equal {
        get {
          return equal;
        }
        set {
          equal = value;
          SetModified();
        }
      }
      public PgFinalFuncModifyKeyword OptionFinalFuncModify {
        get {
          return optionFinalFuncModify;
        }
        set {
          if (this.Origin == null && value == null) {
            throw new System.ArgumentNullException(nameof(value), "OptionFinalFuncModify value can't be null.");
          }
          optionFinalFuncModify = value;
          SetModified();
        }
      }

      protected override PgAggregateFinalFuncModifyOption BuildImpl() {
        // Origin-based builds go through Copy, so any member still null inherits the origin's
        // value.
        if (this.Origin != null) {
          return this.Origin.Copy(keyword,equal,optionFinalFuncModify, base.CopyTrackerToken);
        }
        try {
          // PgEmit takes the modify keyword before equal, unlike the constructors, and also
          // receives the builder's Comments. A missing member surfaces as ArgumentNullException,
          // which is rethrown below as the builder's missing-member exception.
          return PgEmit.Instance.AggregateFinalFuncModifyOption(keyword,optionFinalFuncModify,equal,this.Comments);
        }
        catch(System.ArgumentNullException e) {
          // Throws the new exception
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
