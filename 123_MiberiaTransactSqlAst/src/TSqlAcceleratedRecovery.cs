/*
 * Models an option node made of a keyword token, an equals operator, an on/off keyword and an
 * optional persistent-version child. The internal constructors check the three required members
 * with MemberValidation and then hand off to protected constructors that only store the fields,
 * while the error constructors leave every field at its default. GetSlot, Serializer.WriteChildren
 * and Serializer.CreateObject all walk the children in one fixed order, so they must change
 * together. Copy and Replace rebuild the node through TSqlEmit. Builder keeps OnOff and
 * PersistentVersion editable and builds by copying its origin or, without one, by asking TSqlEmit
 * for a new node.
 */
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#region Generated Builder Code
#nullable enable


#pragma warning disable CS1591, CS8625 // Ignore missing documentation warnings for generated builder code and nullable warnings


[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class TSqlAcceleratedRecovery : TSqlCompound, ITSqlOptionSpec {
  public readonly TSqlKeyword Accelerated_Database_Recovery;
  public readonly SqlOperator Equal;
  public readonly SqlOnOffKeyword OnOff;
  public readonly Option<TSqlPersistentVersion> PersistentVersion;

  public const string NodeName = "AcceleratedRecovery";

  #region Constructors templates
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal TSqlAcceleratedRecovery(TSqlKeyword accelerated_Database_Recovery, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlPersistentVersion> persistentVersion)
  : this(MemberValidation(accelerated_Database_Recovery, equal, onOff)? accelerated_Database_Recovery : default!, equal, onOff, persistentVersion, 0) {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private static bool MemberValidation(TSqlKeyword accelerated_Database_Recovery, SqlOperator equal, SqlOnOffKeyword onOff) {
    // Reports only the first null in field order, so if both equal and onOff are null the
    // exception names Equal. PersistentVersion is an Option and is not checked.
    var nullArg =
      accelerated_Database_Recovery is null ? nameof(Accelerated_Database_Recovery) :
      equal is null ? nameof(Equal) :
      onOff is null ? nameof(OnOff) :
      null;
    if(nullArg is not null) {
      throw new System.ArgumentNullException(nullArg, $"{nameof(TSqlAcceleratedRecovery)} must not contain null members.");
    }
    return true;
  }


  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAcceleratedRecovery(TSqlKeyword accelerated_Database_Recovery, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlPersistentVersion> persistentVersion, int __filler)
  : base(0) {
    Accelerated_Database_Recovery = accelerated_Database_Recovery;
    Equal = equal;
    OnOff = onOff;
    PersistentVersion = persistentVersion;
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal TSqlAcceleratedRecovery(TSqlKeyword accelerated_Database_Recovery, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlPersistentVersion> persistentVersion, ref LocationInfo locationInfo)
  : this(ref locationInfo, MemberValidation(accelerated_Database_Recovery, equal, onOff)? accelerated_Database_Recovery : default!, equal, onOff, persistentVersion) {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAcceleratedRecovery(ref LocationInfo locationInfo, TSqlKeyword accelerated_Database_Recovery, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlPersistentVersion> persistentVersion)
  : base(ref locationInfo, false) {
    Accelerated_Database_Recovery = accelerated_Database_Recovery;
    Equal = equal;
    OnOff = onOff;
    PersistentVersion = persistentVersion;
  }

  /// <summary>
  /// Stores no members, so every field keeps its default value.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAcceleratedRecovery(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError) {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal TSqlAcceleratedRecovery(Sequence<PlainAtom> text) : base(text) {}

  /// <summary>
  /// Error-node form used by NodeFactory.CreateErrorNode, with isError fixed to true.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal TSqlAcceleratedRecovery(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAcceleratedRecovery(PlainAtom node) : base(node) {}
  #endregion

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType => TSqlConstants.AcceleratedRecovery;

  /// <summary>
  /// Slot indexes follow field order: 0 keyword, 1 equals, 2 on/off, 3 the Option, which fills the
  /// slot itself. Any other index throws, so SlotCount must stay at 4 while there are four cases.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) => (index) switch {
    0 => slot.Fill(Accelerated_Database_Recovery),
    1 => slot.Fill(Equal),
    2 => slot.Fill(OnOff),
    3 => PersistentVersion.Fill(ref slot),
    _ => throw new System.ArgumentException("Index out of bounds")
  };
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount => 4;

  /// <summary>
  /// The NodeFactory is created on first access and cached in the static field.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<TSqlAcceleratedRecovery, TSqlAcceleratedRecovery.Builder> Factory => factory ??= new NodeFactory();
  private static NodeFactory? factory;

  #region Copy method template
  /// <summary>
  /// A null onOff keeps the existing OnOff node, and any other value makes a new keyword node
  /// through SqlEmit. A persistentVersion with no value keeps the current one, while any supplied
  /// Option, even an empty one, replaces it. For example, Copy(onOff: x) changes only the third
  /// child. The keyword and equals nodes are always reused, and the copy is registered through
  /// TrackCopy.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public TSqlAcceleratedRecovery Copy(OnOffKeyword? onOff = default, Option<TSqlPersistentVersion>? persistentVersion = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
    var node = TSqlEmit.Instance.CreateAcceleratedRecovery(
      Accelerated_Database_Recovery,
      Equal,
      onOff == null ? OnOff : SqlEmit.Instance.OnOffKeyword((OnOffKeyword)onOff),
      persistentVersion.HasValue ? persistentVersion.Value : PersistentVersion
    );
    TrackCopy(node, trackerTokenSource);
    return node;
  }
  #endregion

  #region Replace method
  /// <summary>
  /// Passes each child through the replacer context in slot order and rebuilds the node from the
  /// results.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateAcceleratedRecovery(
    ctx.Apply(Accelerated_Database_Recovery),
    ctx.Apply(Equal),
    ctx.Apply(OnOff),
    ctx.Apply(PersistentVersion)
  );
  #endregion

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TSqlAcceleratedRecovery, TSqlAcceleratedRecovery.Builder> {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]    
    protected override TSqlAcceleratedRecovery CreateErrorNode(ref LocationInfo location) {
      return new TSqlAcceleratedRecovery(ref location);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]    
    protected override TSqlAcceleratedRecovery CreateErrorNode(Sequence<PlainAtom> text) { 
      return new TSqlAcceleratedRecovery(text);
    }
    public override Builder CreateBuilder(TSqlAcceleratedRecovery node) => new(node);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlAcceleratedRecovery> {
    public override long Key => uniqueKey;
    /// <summary>
    /// The write order must match the read order in CreateObject, and the optional child serializes
    /// itself last.
    /// </summary>
    protected override void WriteChildren(TSqlAcceleratedRecovery node, SerializerContext ctx) {
      ctx.Write<TSqlKeyword>(node.Accelerated_Database_Recovery);
      ctx.Write<SqlOperator>(node.Equal);
      ctx.Write<SqlOnOffKeyword>(node.OnOff);
      node.PersistentVersion.Serialize(ctx);
    }
    
    /// <summary>
    /// Reads the children back in the order WriteChildren wrote them, with the Option read by its
    /// own reader.
    /// </summary>
    protected override TSqlAcceleratedRecovery CreateObject(SerializerContext ctx) {
      return new TSqlAcceleratedRecovery(
        (TSqlKeyword)ctx.Read()!,
        (SqlOperator)ctx.Read()!,
        (SqlOnOffKeyword)ctx.Read()!,
        Option<TSqlPersistentVersion>.Read(ctx),
        0
      );
    }
  }
  /// <summary>
  /// Returned as the Serializer's Key.
  /// </summary>
  private const long uniqueKey = 639276723841926582L;

  #region Builder
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlAcceleratedRecovery> {
    #region Constructors
    /// <summary>
    /// Takes the origin's on/off kind as an enum and copies PersistentVersion only when the origin
    /// has one. Without an origin, both start at their defaults.
    /// </summary>
    public Builder(TSqlAcceleratedRecovery? origin = default) : base(origin) {
      if(origin is not null) {
        this.onOff = (OnOffKeyword)origin.OnOff.Kind;
        if(origin.PersistentVersion.HasValue) {
          PersistentVersion_.Value = origin.PersistentVersion.Value;
        }
      }
    }
    #endregion
    #region Properties
    public override int TypeId => TSqlConstants.AcceleratedRecovery;
    /// <summary>
    /// Holds the enum rather than a node. BuildImpl turns it back into a keyword node.
    /// </summary>
    OnOffKeyword onOff;
    public OnOffKeyword OnOff {
      get => this.onOff;
      set {
        _ = this.Origin;
        this.onOff = value;
        this.SetModified();
      }
    }
    /// <summary>
    /// Can hold either a finished value or a nested builder. BuildImpl prefers the builder's
    /// output.
    /// </summary>
    Member<TSqlPersistentVersion> PersistentVersion_;
    public TSqlPersistentVersion PersistentVersion {
      // Returns the stored value only, not the result of any nested builder.
      get => PersistentVersion_.Value;
      set => PersistentVersion_.SetValue(value, this);
    }
    public TBuilder GetPersistentVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : TSqlPersistentVersion
    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
      // Hands GetBuilder a ref to the member so it can read and update the stored value or builder
      // in place.
      return GetBuilder(factory, ref PersistentVersion_);
    }

    public void SetPersistentVersionBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : TSqlPersistentVersion {
      PersistentVersion_.SetBuilder((IAstBuilder<TSqlPersistentVersion>)builder, this);
    }
    public MemberProxy<TSqlPersistentVersion> GetPersistentVersionSlot() {
      // The static lambda returns a ref to the builder's own field, so the proxy reads and writes
      // the member directly.
      return CreateMemberProxy(this, static builder => ref builder.PersistentVersion_);
    }

    #endregion

    /// <summary>
    /// With an origin, the enum onOff is always passed as a value, so Copy always makes a new
    /// on/off node, and the nested builder's output, if any, replaces the stored version. Without
    /// an origin, a new node is created with the collected Comments.
    /// </summary>
    protected override TSqlAcceleratedRecovery BuildImpl() {
      if(Origin is not null) {
        return Origin.Copy(
          onOff,
          PersistentVersion_.Builder?.Build() ?? PersistentVersion_.Value,
          CopyTrackerToken
        );
      } else {
        // A missing required member surfaces as ArgumentNullException and is rethrown as the
        // builder's missing-member exception.
        try {
          return TSqlEmit.Instance.AcceleratedRecovery(
            onOff,
            PersistentVersion_.Builder?.Build() ?? PersistentVersion_.Value,
            Comments
          );
        } catch(System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  #endregion
}
#pragma warning restore CS1591, CS8625 // Ignore missing documentation warnings for generated builder code and nullable warnings

#nullable restore
#endregion
