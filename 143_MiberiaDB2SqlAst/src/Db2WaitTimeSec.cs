/*
 * Models a syntax tree node with two children, a WAIT keyword and a literal TimeSec, and supplies
 * what the tree framework needs around it. The internal constructors check for null children
 * inside the constructor chain, so the check runs before any base constructor. The protected
 * constructors assign fields without checks or build error nodes. GetSlot and SlotCount expose the
 * children by position, and Copy and Replace build new nodes through Db2Emit.Instance. The
 * Serializer writes and reads the children in one fixed order, and the Builder gathers a
 * replacement literal before producing a node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
  public class Db2WaitTimeSec : Db2Compound {
    public readonly Db2Keyword WAIT;
    public readonly Miberia.AnsiSql.AST.SqlLiteralExpr TimeSec;
    public const string NodeName = "WaitTimeSec";
    /// <summary>
    /// Returned by Serializer.Key, so it tags this node type in serialized data and must not
    /// collide with another node type's key.
    /// </summary>
    private const long uniqueKey = 639276723740508088L;
    /// <summary>
    /// MemberValidation runs as an argument of the chained call, so a null child throws before any
    /// base constructor runs. When it returns, it returns true, so the ternary just passes wAIT
    /// through. The trailing 0 selects the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal Db2WaitTimeSec(Db2Keyword wAIT, Miberia.AnsiSql.AST.SqlLiteralExpr timeSec) : this(Db2WaitTimeSec.MemberValidation(wAIT, timeSec) ? wAIT : null, timeSec, 0) {
    }

    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Db2Keyword wAIT, Miberia.AnsiSql.AST.SqlLiteralExpr timeSec) {
      {
        // Reports the first null member in declaration order: if both are null it names "WAIT", if
        // only timeSec is null it names "TimeSec", and null means nothing is missing.
        string param = (wAIT == null ? "WAIT" : (timeSec == null ? "TimeSec" : null));
        if ((param != null)) {
          throw new System.ArgumentNullException(param, "Db2WaitTimeSec must not contain null members.");
        }

      }

      return true;
    }

    /// <summary>
    /// __filler is never read; it only gives this unchecked overload a signature distinct from the
    /// validating one. Serializer.CreateObject also calls it, so deserialized nodes skip the null
    /// check.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected Db2WaitTimeSec(Db2Keyword wAIT, Miberia.AnsiSql.AST.SqlLiteralExpr timeSec, int __filler) : 
            base(0) {
      this.WAIT = wAIT;
      this.TimeSec = timeSec;
    }

    /// <summary>
    /// Same check as the first constructor, but the node keeps a source location and the base is
    /// told it is not an error node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal Db2WaitTimeSec(Db2Keyword wAIT, Miberia.AnsiSql.AST.SqlLiteralExpr timeSec, ref LocationInfo locationInfo) : this(ref locationInfo, Db2WaitTimeSec.MemberValidation(wAIT, timeSec) ? wAIT : null, timeSec) {
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WaitTimeSec(ref LocationInfo locationInfo, Db2Keyword wAIT, Miberia.AnsiSql.AST.SqlLiteralExpr timeSec) : 
            base(ref locationInfo, false) {
      this.WAIT = wAIT;
      this.TimeSec = timeSec;
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WaitTimeSec(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Text-based error node made by NodeFactory; WAIT and TimeSec are never assigned here and stay
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal Db2WaitTimeSec(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
            base(text) {
    }

    /// <summary>
    /// Location-only error node: it always passes isError true and leaves both children null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal Db2WaitTimeSec(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WaitTimeSec(PlainAtom node) : 
            base(node) {
    }

    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return Db2Constants.WaitTimeSec;
      }
    }

    /// <summary>
    /// Slot 0 is WAIT and slot 1 is TimeSec, matching SlotCount of 2 and the serializer's order.
    /// Any other index, negatives included, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(this.WAIT);
      }

      if ((index == 1)) {
        return slot.Fill(this.TimeSec);
      }

      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 2;
      }
    }

    private static Factory<Db2WaitTimeSec, Db2WaitTimeSec.Builder> factory;

    /// <summary>
    /// Builds the NodeFactory on first access, then keeps returning the cached instance from the
    /// static field.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<Db2WaitTimeSec, Db2WaitTimeSec.Builder> Factory {
      get {
        if ((factory == null)) {
          factory = new NodeFactory();
        }

        return factory;
      }
    }

    /// <summary>
    /// Only TimeSec can be swapped; WAIT always comes from this node. A null timeSec keeps the
    /// current literal, so Copy() with no arguments rebuilds with both existing children, and Copy
    /// cannot clear TimeSec. TrackCopy then registers the copy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public Db2WaitTimeSec Copy(Miberia.AnsiSql.AST.SqlLiteralExpr timeSec = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      Db2WaitTimeSec copy__ = Db2Emit.Instance.CreateWaitTimeSec(this.WAIT, (timeSec ?? this.TimeSec));
      this.@TrackCopy(copy__, trackerTokenSource);
      return copy__;
    }

    /// <summary>
    /// Passes each child through ctx.Apply in slot order and returns a new node, because the
    /// readonly fields cannot be changed in place.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return Db2Emit.Instance.CreateWaitTimeSec(ctx.Apply(this.WAIT), ctx.Apply(this.TimeSec));
    }

    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<Db2WaitTimeSec, Db2WaitTimeSec.Builder> {
      protected override Db2WaitTimeSec CreateErrorNode(ref LocationInfo location) {
        return new Db2WaitTimeSec(ref location);
      }

      protected override Db2WaitTimeSec CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
        return new Db2WaitTimeSec(text);
      }

      public override Db2WaitTimeSec.Builder CreateBuilder(Db2WaitTimeSec node) {
        return new Db2WaitTimeSec.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2WaitTimeSec> {
      public override long Key {
        get {
          return Db2WaitTimeSec.uniqueKey;
        }
      }

      /// <summary>
      /// Writes WAIT then TimeSec. CreateObject reads in the same order, and C# evaluates arguments
      /// left to right, so its first Read is the keyword.
      /// </summary>
      protected override void WriteChildren(Db2WaitTimeSec node, SerializerContext ctx) {
        ctx.Write(node.WAIT);
        ctx.Write(node.TimeSec);
      }

      protected override Db2WaitTimeSec CreateObject(SerializerContext ctx) {
        return new Db2WaitTimeSec(((Db2Keyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlLiteralExpr)(ctx.Read())), 0);
      }
    }

    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<Db2WaitTimeSec> {
      /// <summary>
      /// The builder holds only TimeSec; there is no WAIT member to set.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> timeSec;

      public Builder(Db2WaitTimeSec origin = null) : 
              base(origin) {
        if ((origin != null)) {
          this.timeSec.Value = origin.TimeSec;
        }
      }

      public override int TypeId {
        get {
          return Db2Constants.WaitTimeSec;
        }
      }

      public Miberia.AnsiSql.AST.SqlLiteralExpr TimeSec {
        get {
          return this.timeSec.Value;
        }
        set {
          // Null is rejected here, so clearing the literal through the builder throws rather than
          // leaving an empty member.
          this.timeSec.SetValue((value ?? throw new System.ArgumentNullException("value", "TimeSec value can\'t be null."))
                      , this);
        }
      }

      public TBuilder GetTimeSecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where 
      TNode : Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Passes the field by ref, so the returned child builder stays attached to this member.
        return this.GetBuilder(factory, ref this.@timeSec);
      }

      public void SetTimeSecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr {
        this.@timeSec.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetTimeSecSlot() {
        // The lambda returns the field by ref, so the proxy reads and writes this builder's
        // timeSec directly.
        return CreateMemberProxy<Db2WaitTimeSec.Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this, builder => ref builder.timeSec);
      }

      /// <summary>
      /// With an origin, it builds through Copy, so the origin's WAIT keyword is reused and only
      /// the literal may change. Without an origin, Db2Emit.Instance.WaitTimeSec receives the
      /// literal and comments, and any ArgumentNullException is rethrown as the builder's
      /// missing-member exception.
      /// </summary>
      protected override Db2WaitTimeSec BuildImpl() {
        if ((this.Origin != null)) {
          return this.@Origin.Copy(this.@timeSec.GetValue(), this.@CopyTrackerToken);
        }

        try {
          return Db2Emit.Instance.WaitTimeSec(this.@timeSec.GetValue(), this.@Comments);
        }
        catch (System.ArgumentNullException ex) {
          throw this.@GetMissingMemberException(ex);
        }
      }
    }
  }
}
