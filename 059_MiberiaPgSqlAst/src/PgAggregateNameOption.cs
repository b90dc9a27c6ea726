/*
 * Represents an aggregate option whose value is a SQL name: an option keyword, an optional equals
 * operator and a SqlName. Validating constructors reject a null keyword or name, and error
 * constructors make placeholder nodes. Because the fields are readonly, Copy, Replace and the
 * Builder each return a new node through PgEmit.Instance. GetSlot, the Serializer and Replace all
 * list the children in the same order: keyword, equal, name. The Builder keeps the name in a
 * member holder that can contain either a finished SqlName or a nested builder for one.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast {
  public class PgAggregateNameOption : PgAggregateOption {
    public readonly SqlName Name;
    public const string NodeName = "AggregateNameOption";

    /// <summary>
    /// Validation runs in the initializer expression before any base constructor. MemberValidation
    /// either throws or returns true, so keyword is passed on unchanged. Equal may be empty and is
    /// not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAggregateNameOption(PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, SqlName name) : this(MemberValidation(keyword,name)?keyword:null, equal, name, 0) {
    }
  
    /// <summary>
    /// Checks keyword before name, so when both are null the exception names "Keyword".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgAggregateOptionKeyword keyword, SqlName name) {
      string argName =
        keyword == null?"Keyword":
        name == null?"Name":
        null;
      if (argName != null) {
       throw new System.ArgumentNullException(argName, "PgAggregateNameOption must not contain null members.");
      }
      return true;
    }
  
    /// <summary>
    /// The int parameter exists only to select this overload, which skips validation. CreateObject
    /// in the Serializer relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAggregateNameOption(PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, SqlName name, int __filler) : base(keyword,equal,0) {
      this.Name=name;
    }
  
    /// <summary>
    /// Validating overload that also records a source location by chaining to the location-aware
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAggregateNameOption(PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword,name)?keyword:null, equal, name) {
    }
  
    [ExcludeFromCodeCoverage]
    protected  PgAggregateNameOption(ref Zenletia.Common.AST.LocationInfo locationInfo, PgAggregateOptionKeyword keyword, Zenletia.Common.AST.Option<PgOperator > equal, SqlName name) : base(ref locationInfo, keyword,equal) {
      this.Name=name;
    }
  
    [ExcludeFromCodeCoverage]
    protected PgAggregateNameOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal PgAggregateNameOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }
  
    /// <summary>
    /// Always flags the node as an error and leaves Name null. NodeFactory builds error nodes with
    /// this constructor and the raw-text one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAggregateNameOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
  
    [ExcludeFromCodeCoverage]
    protected PgAggregateNameOption(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.AggregateNameOption;

    /// <summary>
    /// Slots 0 to 2 are Keyword, Equal and Name, in line with SlotCount. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch(index) {
        case 0: return slot.Fill(this.Keyword);
        // Equal is an Option that may be empty, so it fills the slot itself.
        case 1: return this.Equal.Fill(ref slot);
        case 2: return slot.Fill(this.Name);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
  
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PgAggregateNameOption, Builder> Factory => factory ?? (factory = new NodeFactory());
  
    /// <summary>
    /// Sends null as the name so the current Name is kept while the base class changes keyword or
    /// equal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PgAggregateOption CopyAggregateOption(PgAggregateOptionKeyword keyword, bool? equal, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
      return this.Copy(keyword, equal, null, trackerTokenSource);
    }
    
    /// <summary>
    /// Each null argument keeps the current member. For equal, true maps to Operator.Equal, false
    /// to an empty Option and null to the current Equal. So Copy(name: n) swaps only the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAggregateNameOption Copy(PgAggregateOptionKeyword keyword = null, bool? equal = null, SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = PgEmit.Instance.CreateAggregateNameOption(keyword == null ? Keyword : keyword, equal.HasValue ? (equal.Value ? Operator.Equal : Zenletia.Common.AST.Option.Empty) : Equal, name ?? Name);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Applies the replacer context to each child and always builds a new node from the results.
      return PgEmit.Instance.CreateAggregateNameOption(ctx.Apply(this.Keyword), ctx.Apply(this.Equal), ctx.Apply(this.Name));
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<PgAggregateNameOption, Builder> {
      protected override PgAggregateNameOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new PgAggregateNameOption(ref location);
      }
      protected override PgAggregateNameOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new PgAggregateNameOption(text);
      }
      public override Builder CreateBuilder(PgAggregateNameOption node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Reported as the Serializer's Key, tagging written data of this node type.
    /// </summary>
    private const long uniqueKey = 639276723731660167;

    /// <summary>
    /// MEF export, so composition finds this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgAggregateNameOption> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The order here (keyword, equal, name) must be mirrored by the reads in CreateObject.
      /// </summary>
      protected override void WriteChildren(PgAggregateNameOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Keyword);
        node.Equal.Serialize(ctx);
        ctx.Write(node.Name);
      }

      /// <summary>
      /// Deserializes through the unchecked filler constructor, so a null name read from the stream
      /// is not rejected at this point.
      /// </summary>
      protected override PgAggregateNameOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new PgAggregateNameOption((PgAggregateOptionKeyword)ctx.Read(),Zenletia.Common.AST.Option<PgOperator >.Read(ctx),(SqlName)ctx.Read(),0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PgAggregateNameOption> {
      private PgAggregateOptionKeyword keyword;
      private bool? equal;
      /// <summary>
      /// Holds either a SqlName or a nested builder for one. BuildImpl reads it back with GetValue.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

      public Builder(PgAggregateNameOption origin = null) : base(origin) {
        if (origin != null) {
          keyword = origin.Keyword;
          // Only an existing equals operator sets equal to true. Without one it stays null, which
          // Copy reads as keeping the origin's empty Equal.
          if(origin.Equal.HasValue) {
            equal = origin.Equal.HasValue;
          }
          name.Value = origin.Name;
        }
      }

      public override int TypeId => PgConstants.AggregateNameOption;

      public PgAggregateOptionKeyword Keyword {
        get {
          return keyword;
        }
        set {
          // Null is refused only when there is no origin, because with an origin a null keyword
          // makes Copy reuse the origin's keyword.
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
      public SqlName Name {
        get {
          return name.Value;
        }
        set {
          // Unlike Keyword, a null name is refused even when editing an origin. The value is
          // stored through the holder along with this builder.
          name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
      }
      /// <summary>
      /// Gets a builder of the requested type for the name through the holder, passing the field by
      /// ref so the holder itself can be updated.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
      }
      /// <summary>
      /// Puts a nested builder in the holder in place of a finished name.
      /// </summary>
      public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName {
        name.SetBuilder(builder, this);
      }
      /// <summary>
      /// Exposes the name holder as a MemberProxy by returning a ref to this builder's field.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.name);
      }

      protected override PgAggregateNameOption BuildImpl() {
        // With an origin, Copy fills any member left null from the origin.
        if (this.Origin != null) {
          return this.Origin.Copy(keyword,equal,name.GetValue(), base.CopyTrackerToken);
        }
        try {
          // PgEmit receives the name before equal, plus the collected Comments. Its
          // ArgumentNullException is turned into the builder's missing-member exception.
          return PgEmit.Instance.AggregateNameOption(keyword,name.GetValue(),equal,this.Comments);
        }
        catch(System.ArgumentNullException e) {
          // Throws the new exception
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
