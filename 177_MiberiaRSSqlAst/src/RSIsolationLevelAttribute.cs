/*
 * Models an isolation level database attribute as an immutable syntax-tree node made of the
 * ISOLATION and LEVEL keywords plus a keyword choosing serializable or snapshot. Validating
 * constructors reject any null child, the Serializer rebuilds nodes without that check, and Copy,
 * Replace and the Builder all emit nodes through RSEmit. GetSlot and SlotCount expose the three
 * children in declaration order, which is also the order in which the Serializer writes and reads
 * them. Only the last child can be changed through Copy or the Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;


namespace Miberia.RS.Sql.Ast {

public class RSIsolationLevelAttribute : RSCompound, IPgDatabaseAttribute {
  public readonly SqlKeyword Isolation;
  public readonly SqlKeyword Level;
  public readonly RSSerializableOrSnapshotKeyword SerializableOrSnapshot;

  public const string NodeName = "IsolationLevelAttribute";
  private const long uniqueKey = 639276723832749991L;
  /// <summary>
  /// Validation runs inside the chained call's arguments, so a null child throws before the base
  /// constructor runs; isolation passes through unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  internal RSIsolationLevelAttribute(SqlKeyword isolation, SqlKeyword level, RSSerializableOrSnapshotKeyword serializableOrSnapshot) : this((MemberValidation(isolation, level, serializableOrSnapshot)? isolation:null), level, serializableOrSnapshot, 0) {
  }
  /// <summary>
  /// Names only the first null child in order: with Level and SerializableOrSnapshot both null, the
  /// exception names Level.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  private static bool MemberValidation(SqlKeyword isolation, SqlKeyword level, RSSerializableOrSnapshotKeyword serializableOrSnapshot) {
    {
      String unused = ((isolation == null)? "Isolation" :((level == null)? "Level" :((serializableOrSnapshot == null)? "SerializableOrSnapshot" : null)));
      if ((unused != null)) {
        throw new ArgumentNullException(unused,"RSIsolationLevelAttribute must not contain null members.");
      }
    }
    return true;
  }
  /// <summary>
  /// __filler only marks this unchecked overload, which the Serializer's CreateObject uses.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected RSIsolationLevelAttribute(SqlKeyword isolation, SqlKeyword level, RSSerializableOrSnapshotKeyword serializableOrSnapshot, int __filler) : base(0){
    this.Isolation = isolation;
    this.Level = level;
    this.SerializableOrSnapshot = serializableOrSnapshot;
  }
  [ExcludeFromCodeCoverage()]
  internal RSIsolationLevelAttribute(SqlKeyword isolation, SqlKeyword level, RSSerializableOrSnapshotKeyword serializableOrSnapshot, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(isolation, level, serializableOrSnapshot)? isolation:null), level, serializableOrSnapshot) {
  }
  [ExcludeFromCodeCoverage()]
  protected RSIsolationLevelAttribute(ref LocationInfo locationInfo, SqlKeyword isolation, SqlKeyword level, RSSerializableOrSnapshotKeyword serializableOrSnapshot) : base(ref locationInfo, false) {
    this.Isolation = isolation;
    this.Level = level;
    this.SerializableOrSnapshot = serializableOrSnapshot;
  }
  [ExcludeFromCodeCoverage()]
  protected RSIsolationLevelAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage()]
  protected internal RSIsolationLevelAttribute(Sequence<PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// Error node at a location, made with isError set to true; the children stay null.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected internal RSIsolationLevelAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage()]
  protected RSIsolationLevelAttribute(PlainAtom node) : base(node) {
  }

  [ExcludeFromCodeCoverage()]
  protected override int AstType {
    get {
      return RSConstants.IsolationLevelAttribute;
    }
  }

  [ExcludeFromCodeCoverage()]
  protected override int GetSlot(int index, ref Slot slot) {
    switch(index) {

      case 0: return slot.Fill(Isolation);
      case 1: return slot.Fill(Level);
      case 2: return slot.Fill(SerializableOrSnapshot);
      default:
      throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage()]
  protected override int SlotCount {
    get {
      return 3;
    }
  }

  private static NodeFactory factory;
  [ExcludeFromCodeCoverage()]
  public static Factory<RSIsolationLevelAttribute, Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }
  /// <summary>
  /// A null argument keeps the current keyword; Isolation and Level are always reused from this
  /// node.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  public RSIsolationLevelAttribute Copy(RSSerializableOrSnapshotKeyword serializableOrSnapshot = null, ICopyTrackerTokenSource trackerTokenSource = null) {
    RSIsolationLevelAttribute result = RSEmit.Instance.CreateIsolationLevelAttribute(Isolation, Level, ((serializableOrSnapshot == null)? SerializableOrSnapshot:serializableOrSnapshot));
    // Registers result as a copy of this node with the tracker token source.
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx) {
    // Applies the replacer context to each of the three children and emits a new node from the
    // results.
    return RSEmit.Instance.CreateIsolationLevelAttribute(ctx.Apply(Isolation), ctx.Apply(Level), ctx.Apply(SerializableOrSnapshot));
  }
  [ExcludeFromCodeCoverage()]
  private class NodeFactory : Factory<RSIsolationLevelAttribute, Builder> {
    protected override RSIsolationLevelAttribute CreateErrorNode(ref LocationInfo location) {
      return new RSIsolationLevelAttribute(ref location);
    }

    protected override RSIsolationLevelAttribute CreateErrorNode(Sequence<PlainAtom> text) {
      return new RSIsolationLevelAttribute(text);
    }

    public override Builder CreateBuilder(RSIsolationLevelAttribute node) {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage()]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<RSIsolationLevelAttribute> {
    public  override long Key {
      get {
        return RSIsolationLevelAttribute.uniqueKey;
      }
    }

    protected override void WriteChildren(RSIsolationLevelAttribute node, SerializerContext ctx) {
      ctx.Write(node.Isolation);
      ctx.Write(node.Level);
      ctx.Write(node.SerializableOrSnapshot);
    }

    protected override RSIsolationLevelAttribute CreateObject(SerializerContext ctx) {
      // Arguments are evaluated left to right, so the three reads follow the write order above;
      // the filler constructor skips validation.
      return new RSIsolationLevelAttribute((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (RSSerializableOrSnapshotKeyword) ctx.Read(), 0);
    }
  }

  /// <summary>
  /// Holds only SerializableOrSnapshot; Isolation and Level come from the origin or from RSEmit.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  public class Builder : CompoundBuilder<RSIsolationLevelAttribute> {
    RSSerializableOrSnapshotKeyword serializableOrSnapshot;

    public Builder(RSIsolationLevelAttribute origin = default(RSIsolationLevelAttribute)) : base(origin){
      if ((origin != null)) {
        this.serializableOrSnapshot = origin.SerializableOrSnapshot;
      }
    }

    public override int TypeId {
      get {
        return RSConstants.IsolationLevelAttribute;
      }
    }

    public RSSerializableOrSnapshotKeyword SerializableOrSnapshot {
      get {
        return this.serializableOrSnapshot;
      }
      set {
        // With an origin, null is allowed and means "keep the origin's keyword"; without one, it
        // would leave the node incomplete.
        if (this.Origin == null && value == null) {
          throw new ArgumentNullException(nameof(value), "SerializableOrSnapshot value can't be null.");
        }
        this.serializableOrSnapshot = value;
        this.SetModified();
      }
    }

    /// <summary>
    /// With an origin, Copy keeps the origin's keyword when the field is null. Without one, a
    /// missing keyword makes RSEmit throw, and the exception is turned into one that names the
    /// missing builder member.
    /// </summary>
    protected override RSIsolationLevelAttribute BuildImpl() {
      if ((this.Origin != null)) {
        return this.Origin.Copy(this.serializableOrSnapshot, this.CopyTrackerToken);
      }
      try {
        return RSEmit.Instance.IsolationLevelAttribute(this.serializableOrSnapshot, this.Comments);
      }
      catch (ArgumentNullException ex) {
        throw this.GetMissingMemberException(ex);
      }
    }
  }
}


}
