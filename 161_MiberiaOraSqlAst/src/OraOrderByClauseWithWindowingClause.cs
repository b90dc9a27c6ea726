/*
 * Represents an ORDER BY clause paired with an optional window frame clause as an immutable tree
 * node with two children: a required order-by node and an optional frame wrapped in an Option. The
 * internal constructors run MemberValidation before handing off to the storing constructors, while
 * the error and text constructors leave both members unset. GetSlot and SlotCount expose the
 * children by position, Copy and Replace rebuild the node through OraEmit, and the nested
 * Serializer writes and reads the children in one fixed order. The nested Builder collects
 * members, optionally seeded from an existing node, and BuildImpl turns them into a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
	/// ***************************************************************************
	public class OraOrderByClauseWithWindowingClause : OraCompound {
	  /// <summary>
	  /// The validating constructors and the Builder setter refuse null here; the filler
	  /// constructor used by deserialization stores whatever it is given.
	  /// </summary>
	  public readonly Miberia.AnsiSql.AST.SqlOrderBy OrderByClause;
	  /// <summary>
	  /// An absent window frame is an empty Option rather than null, so no constructor checks this
	  /// member.
	  /// </summary>
	  public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> WindowingClause;
	  public const string NodeName = "OrderByClauseWithWindowingClause";
	  /// <summary>
	  /// Returned by Serializer.Key to tell this node type apart in serialized data.
	  /// </summary>
	  private const long uniqueKey = 639276723780698612L;
	  /// <summary>
	  /// MemberValidation sits inside the chained call because a this(...) initializer cannot be
	  /// preceded by statements; it throws on a null order-by clause, so the ternary's null branch
	  /// is never reached, and the trailing 0 only picks the storing overload.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
    internal OraOrderByClauseWithWindowingClause(Miberia.AnsiSql.AST.SqlOrderBy orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> windowingClause) : this(MemberValidation(orderByClause) ? orderByClause : null, windowingClause, 0 /*filler*/) {
    }
	  /// <summary>
	  /// Names the missing member by its property name in the exception and returns true so it can
	  /// sit inside a conditional expression.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  private static bool MemberValidation(Miberia.AnsiSql.AST.SqlOrderBy orderByClause) {
      string paramName = null;
      if(orderByClause == null) paramName = "OrderByClause";
      if(paramName != null) throw new ArgumentNullException(paramName, "OraOrderByClauseWithWindowingClause must not contain null members.");
      return true;
    }
	  /// <summary>
	  /// Stores both members without checking them; the __filler parameter only keeps this
	  /// signature apart from the internal two-argument constructor.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
    protected OraOrderByClauseWithWindowingClause(Miberia.AnsiSql.AST.SqlOrderBy orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> windowingClause, int __filler) : base(0){
      this.OrderByClause = orderByClause;
      this.WindowingClause = windowingClause;
    }
    
    /// <summary>
    /// Same validation as the plain internal constructor, then forwards the location by reference
    /// to a storing constructor that tells the base the node is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraOrderByClauseWithWindowingClause(Miberia.AnsiSql.AST.SqlOrderBy orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> windowingClause, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(orderByClause) ? orderByClause : null, windowingClause) {
    }
    
    [ExcludeFromCodeCoverage]
    protected OraOrderByClauseWithWindowingClause(ref Zenletia.Common.AST.LocationInfo locationInfo,
      Miberia.AnsiSql.AST.SqlOrderBy orderByClause,
      Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> windowingClause) : base(ref locationInfo, false) {
      this.OrderByClause = orderByClause;
      this.WindowingClause = windowingClause;
    }
    
    /// <summary>
    /// Members are left at their default values; the base receives the caller's error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraOrderByClauseWithWindowingClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    
    /// <summary>
    /// Used by NodeFactory for error nodes built from text; no members are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraOrderByClauseWithWindowingClause(Sequence<PlainAtom> text) : base(text) {
    }
    
    /// <summary>
    /// Used by NodeFactory for error nodes at a location; passes true as the error flag and sets no
    /// members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraOrderByClauseWithWindowingClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected OraOrderByClauseWithWindowingClause(PlainAtom node) : base(node) {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return global::Miberia.Ora.Sql.Ast.OraConstants.OrderByClauseWithWindowingClause;
      }
    }

    /// <summary>
    /// Index 0 is the order-by clause and 1 is the windowing clause, whose Option fills the slot
    /// itself so its absent case is handled there; any other index throws, so callers must stay
    /// below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(this.OrderByClause);
			case 1: return this.WindowingClause.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}

    /// <summary>
    /// Must equal the number of cases GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 2; }
    }

    /// <summary>
    /// Supplies the error nodes and builders that the shared Factory base hands out for this node
    /// type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraOrderByClauseWithWindowingClause, OraOrderByClauseWithWindowingClause.Builder> {
      [ExcludeFromCodeCoverage]
      protected override OraOrderByClauseWithWindowingClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new OraOrderByClauseWithWindowingClause(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraOrderByClauseWithWindowingClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraOrderByClauseWithWindowingClause(text);
      }

      public override Builder CreateBuilder(OraOrderByClauseWithWindowingClause node) {
        return new Builder(node);
      }
    }

    private static NodeFactory factory = null;

    /// <summary>
    /// The factory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<global::Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// A null argument keeps this node's value; windowingClause is a nullable Option so that
    /// passing any Option, even an empty one, replaces the frame, while passing nothing keeps it.
    /// For example, Copy(windowingClause: emptyOption) keeps OrderByClause and yields a node
    /// without a frame; the result is then registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraOrderByClauseWithWindowingClause Copy(Miberia.AnsiSql.AST.SqlOrderBy orderByClause = null, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause>> windowingClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = OraEmit.Instance.CreateOrderByClauseWithWindowingClause(orderByClause ?? this.OrderByClause,windowingClause == null ? this.WindowingClause : windowingClause.Value);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Applies the replacer context to each child in slot order and emits a fresh node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
      return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateOrderByClauseWithWindowingClause(ctx.Apply(this.OrderByClause)
        ,ctx.Apply(this.WindowingClause)
        );
    }

   

    ///***************************************************************************
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraOrderByClauseWithWindowingClause> {
      [ExcludeFromCodeCoverage]
      public override long Key {
        get {
          return uniqueKey;
        }
      }
	  
	  /// <summary>
	  /// The write order, order-by first and then the Option, must match the read order in
	  /// CreateObject.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  protected override void WriteChildren(OraOrderByClauseWithWindowingClause node, SerializerContext ctx) {
		ctx.Write(node.OrderByClause);
		node.WindowingClause.Serialize(ctx);
	  }
		
	  /// <summary>
	  /// Reads the children back in the order WriteChildren wrote them and uses the filler
	  /// constructor, so a deserialized order-by clause is not null-checked.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
      protected override OraOrderByClauseWithWindowingClause CreateObject(SerializerContext ctx) {
        return new global::Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause((Miberia.AnsiSql.AST.SqlOrderBy)ctx.Read(),Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause>.Read(ctx), 0);
      }
    }

    ///***************************************************************************
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraOrderByClauseWithWindowingClause> {
      /// <summary>
      /// Each member can hold either a finished value or a child builder; BuildImpl prefers the
      /// child builder's result.
      /// </summary>
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlOrderBy> orderByClause;
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlWindowFrameClause> windowingClause;
      [ExcludeFromCodeCoverage]
      public Builder(OraOrderByClauseWithWindowingClause origin = null) : base(origin) {
        if(origin != null) {
          this.orderByClause.Value = origin.OrderByClause;
          if(origin.WindowingClause.HasValue) {
            this.windowingClause.Value = origin.WindowingClause.Value;
          }
        }
      }
      
      [ExcludeFromCodeCoverage]
      public override int TypeId {
        get {
          return global::Miberia.Ora.Sql.Ast.OraConstants.OrderByClauseWithWindowingClause;
        }
      }

      [ExcludeFromCodeCoverage]
      public Miberia.AnsiSql.AST.SqlOrderBy OrderByClause {
        get {
          return this.orderByClause.Value;
        }
        // Rejects null at assignment; a member that is never assigned is caught later when
        // BuildImpl maps the ArgumentNullException.
        set {
          this.orderByClause.SetValue(value ?? throw new System.ArgumentNullException("value", "OrderByClause value can't be null."), this);
        }
      }

      [ExcludeFromCodeCoverage]
      public TBuilder GetOrderByClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.orderByClause);
      }

      [ExcludeFromCodeCoverage]
      public Miberia.AnsiSql.AST.SqlOrderBy.Builder GetOrderByClauseBuilder() {
        return GetOrderByClauseBuilder<Miberia.AnsiSql.AST.SqlOrderBy, Miberia.AnsiSql.AST.SqlOrderBy.Builder>(Miberia.AnsiSql.AST.SqlOrderBy.Factory);
      }

      [ExcludeFromCodeCoverage]
      public void SetOrderByClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlOrderBy {
        this.orderByClause.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<Miberia.AnsiSql.AST.SqlOrderBy> GetOrderByClauseSlot() {
        // The ref-returning lambda binds the proxy to this builder's own member field.
        return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.orderByClause);
      }

      [ExcludeFromCodeCoverage]
      public Miberia.AnsiSql.AST.SqlWindowFrameClause WindowingClause {
        get {
          return this.windowingClause.Value;
        }
        // Null is accepted because the frame is optional.
        set {
          this.windowingClause.SetValue(value, this);
        }
      }

      [ExcludeFromCodeCoverage]
      public TBuilder GetWindowingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlWindowFrameClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.windowingClause);
      }

      [ExcludeFromCodeCoverage]
      public Miberia.AnsiSql.AST.SqlWindowFrameClause.Builder GetWindowingClauseBuilder() {
        return GetWindowingClauseBuilder<Miberia.AnsiSql.AST.SqlWindowFrameClause, Miberia.AnsiSql.AST.SqlWindowFrameClause.Builder>(Miberia.AnsiSql.AST.SqlWindowFrameClause.Factory);
      }

      [ExcludeFromCodeCoverage]
      public void SetWindowingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlWindowFrameClause {
        this.windowingClause.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<Miberia.AnsiSql.AST.SqlWindowFrameClause> GetWindowingClauseSlot() {
        return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.windowingClause);
      }

      /// <summary>
      /// With an origin, the node is built through Copy so it is tracked with CopyTrackerToken, and
      /// if both builder and value of the order-by are null, Copy falls back to the origin's
      /// clause. The frame is wrapped by Option.New, so the nullable argument always carries a
      /// value and the origin's frame is never reused here. Without an origin, OraEmit creates the
      /// node, and an ArgumentNullException is rethrown as the builder's missing-member exception.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override OraOrderByClauseWithWindowingClause BuildImpl() {
        if(this.Origin != null) {
          return this.Origin.Copy(this.orderByClause.Builder?.Build() ?? this.orderByClause.Value,(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlWindowFrameClause>(this.windowingClause.Builder?.Build() ?? this.windowingClause.Value)),this.CopyTrackerToken);
        }
        try {
          return OraEmit.Instance.OrderByClauseWithWindowingClause(this.orderByClause.Builder?.Build() ?? this.orderByClause.Value,this.windowingClause.Builder?.Build() ?? this.windowingClause.Value);
        }
        catch(System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
      
    }

  }
}
