/*
 * Models a syntax tree node pairing a With keyword with an isolation-level keyword node, plus the
 * framework plumbing around it. The internal constructors null-check both children before base
 * construction, while the protected ones assign without checks or create error nodes for
 * NodeFactory. Slots and serialization use the order With, Keyword. The Builder differs from the
 * other children's builders: it edits the isolation level as a plain IsolationLevelKeyword enum
 * value. Copy then turns that value into a fresh keyword node through Db2Emit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
  public class Db2WithIsolationLevel : Db2Compound {
    public readonly Miberia.AnsiSql.AST.SqlKeyword With;
    public readonly Db2IsolationLevelKeyword Keyword;
    public const string NodeName = "WithIsolationLevel";
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data, so it must not clash
    /// with any other type's key.
    /// </summary>
    private const long uniqueKey = 639276723740512126L;
    [ExcludeFromCodeCoverage()]
    internal Db2WithIsolationLevel(Miberia.AnsiSql.AST.SqlKeyword @with, Db2IsolationLevelKeyword keyword) : this(Db2WithIsolationLevel.MemberValidation(@with, keyword) ? @with : null, keyword, 0) {
    }

    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @with, Db2IsolationLevelKeyword keyword) {
      {
        // Reports the first null in the order With, Keyword; if both are null, the message names
        // "With".
        string param = (@with == null ? "With" : (keyword == null ? "Keyword" : null));
        if ((param != null)) {
          throw new System.ArgumentNullException(param, "Db2WithIsolationLevel must not contain null members.");
        }

      }

      return true;
    }

    /// <summary>
    /// __filler only distinguishes this unchecked overload. Serializer.CreateObject uses it, so
    /// deserialized nodes bypass the null check.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected Db2WithIsolationLevel(Miberia.AnsiSql.AST.SqlKeyword @with, Db2IsolationLevelKeyword keyword, int __filler) : 
            base(0) {
      this.With = @with;
      this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage()]
    internal Db2WithIsolationLevel(Miberia.AnsiSql.AST.SqlKeyword @with, Db2IsolationLevelKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, Db2WithIsolationLevel.MemberValidation(@with, keyword) ? @with : null, keyword) {
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WithIsolationLevel(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @with, Db2IsolationLevelKeyword keyword) : 
            base(ref locationInfo, false) {
      this.With = @with;
      this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WithIsolationLevel(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Text-based error node for NodeFactory, with With and Keyword left null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal Db2WithIsolationLevel(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
            base(text) {
    }

    /// <summary>
    /// Error node from a location only; it always passes isError true.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal Db2WithIsolationLevel(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WithIsolationLevel(PlainAtom node) : 
            base(node) {
    }

    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return Db2Constants.WithIsolationLevel;
      }
    }

    /// <summary>
    /// Slot 0 is With and slot 1 is Keyword, consistent with SlotCount of 2. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(this.With);
      }

      if ((index == 1)) {
        return slot.Fill(this.Keyword);
      }

      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 2;
      }
    }

    private static Factory<Db2WithIsolationLevel, Db2WithIsolationLevel.Builder> factory;

    /// <summary>
    /// Creates the NodeFactory the first time it is read and returns that cached instance
    /// afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<Db2WithIsolationLevel, Db2WithIsolationLevel.Builder> Factory {
      get {
        if ((factory == null)) {
          factory = new NodeFactory();
        }

        return factory;
      }
    }

    /// <summary>
    /// With is always reused. A null keyword keeps this node's existing Keyword object, while a
    /// value builds a new keyword node through Db2Emit with default comments. For example, Copy()
    /// reuses both children, but Copy(k) replaces Keyword even if k equals the current kind.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public Db2WithIsolationLevel Copy(IsolationLevelKeyword? keyword = default(IsolationLevelKeyword?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      Db2WithIsolationLevel copy__ = Db2Emit.Instance.CreateWithIsolationLevel(this.With, (keyword == null ? this.@Keyword : Db2Emit.Instance.IsolationLevelKeyword(keyword.Value
                          , default(Zenletia.Common.AST.Comments))));
      this.@TrackCopy(copy__, trackerTokenSource);
      return copy__;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Passes both children through ctx.Apply in slot order and returns a new node, because the
      // fields are readonly.
      return Db2Emit.Instance.CreateWithIsolationLevel(ctx.Apply(this.With), ctx.Apply(this.Keyword));
    }

    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<Db2WithIsolationLevel, Db2WithIsolationLevel.Builder> {
      protected override Db2WithIsolationLevel CreateErrorNode(ref LocationInfo location) {
        return new Db2WithIsolationLevel(ref location);
      }

      protected override Db2WithIsolationLevel CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
        return new Db2WithIsolationLevel(text);
      }

      public override Db2WithIsolationLevel.Builder CreateBuilder(Db2WithIsolationLevel node) {
        return new Db2WithIsolationLevel.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2WithIsolationLevel> {
      public override long Key {
        get {
          return Db2WithIsolationLevel.uniqueKey;
        }
      }

      protected override void WriteChildren(Db2WithIsolationLevel node, SerializerContext ctx) {
        // Write order With, Keyword must match the left-to-right Read calls in CreateObject.
        ctx.Write(node.With);
        ctx.Write(node.Keyword);
      }

      protected override Db2WithIsolationLevel CreateObject(SerializerContext ctx) {
        return new Db2WithIsolationLevel(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Db2IsolationLevelKeyword)(ctx.Read())), 0);
      }
    }

    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<Db2WithIsolationLevel> {
      /// <summary>
      /// Holds the isolation level as an enum value rather than a node; until it is set or copied
      /// from an origin, it is the enum's zero value.
      /// </summary>
      private IsolationLevelKeyword keyword;

      public Builder(Db2WithIsolationLevel origin = null) : 
              base(origin) {
        if ((origin != null)) {
          // Casts the origin keyword node's Kind to the enum, so the builder starts from the
          // origin's current level.
          this.keyword = ((IsolationLevelKeyword)(origin.Keyword.Kind));
        }
      }

      public override int TypeId {
        get {
          return Db2Constants.WithIsolationLevel;
        }
      }

      public IsolationLevelKeyword Keyword {
        get {
          return this.keyword;
        }
        set {
          Db2WithIsolationLevel nodeOrigin__ = this.@Origin;
          this.keyword = value;
          // SetModified follows every assignment, including one that stores the value already
          // held.
          this.@SetModified();
        }
      }

      /// <summary>
      /// keyword is a non-nullable enum, so passing it to Copy always gives a value. The origin
      /// path therefore always builds a new keyword node with default comments rather than reusing
      /// the origin's node. Without an origin, the emitter gets the enum value and comments, and an
      /// ArgumentNullException becomes the builder's missing-member exception.
      /// </summary>
      protected override Db2WithIsolationLevel BuildImpl() {
        if ((this.Origin != null)) {
          return this.@Origin.Copy(this.keyword, this.@CopyTrackerToken);
        }

        try {
          return Db2Emit.Instance.WithIsolationLevel(this.@keyword, this.@Comments);
        }
        catch (System.ArgumentNullException ex) {
          throw this.@GetMissingMemberException(ex);
        }
      }
    }
  }
}
