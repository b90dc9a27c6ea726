/*
 * Models a change-tracking option node with exactly three required children: a keyword token, an
 * equals operator and an on/off keyword. The internal constructors reject null members through
 * MemberValidation and then hand off to protected constructors that only store the fields, while
 * the error constructors store nothing. GetSlot, Serializer.WriteChildren and
 * Serializer.CreateObject share one child order. Copy and Replace rebuild through TSqlEmit, and
 * Builder exposes only the on/off choice as an enum, building by copying its origin or by creating
 * a new node.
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
public class TSqlAutoCleanup : TSqlCompound, ITSqlChangeTrackingOption, ITSqlChangeTrackingOptionList {
  public readonly TSqlKeyword Auto_Cleanup;
  public readonly SqlOperator Equal;
  public readonly SqlOnOffKeyword Keyword;

  public const string NodeName = "AutoCleanup";

  #region Constructors templates
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal TSqlAutoCleanup(TSqlKeyword auto_Cleanup, SqlOperator equal, SqlOnOffKeyword keyword)
  : this(MemberValidation(auto_Cleanup, equal, keyword)? auto_Cleanup : default!, equal, keyword, 0) {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private static bool MemberValidation(TSqlKeyword auto_Cleanup, SqlOperator equal, SqlOnOffKeyword keyword) {
    // The first null in field order is the one reported, so if auto_Cleanup and keyword are both
    // null, Auto_Cleanup is named.
    var nullArg =
      auto_Cleanup is null ? nameof(Auto_Cleanup) :
      equal is null ? nameof(Equal) :
      keyword is null ? nameof(Keyword) :
      null;
    if(nullArg is not null) {
      throw new System.ArgumentNullException(nullArg, $"{nameof(TSqlAutoCleanup)} must not contain null members.");
    }
    return true;
  }


  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAutoCleanup(TSqlKeyword auto_Cleanup, SqlOperator equal, SqlOnOffKeyword keyword, int __filler)
  : base(0) {
    Auto_Cleanup = auto_Cleanup;
    Equal = equal;
    Keyword = keyword;
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal TSqlAutoCleanup(TSqlKeyword auto_Cleanup, SqlOperator equal, SqlOnOffKeyword keyword, ref LocationInfo locationInfo)
  : this(ref locationInfo, MemberValidation(auto_Cleanup, equal, keyword)? auto_Cleanup : default!, equal, keyword) {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAutoCleanup(ref LocationInfo locationInfo, TSqlKeyword auto_Cleanup, SqlOperator equal, SqlOnOffKeyword keyword)
  : base(ref locationInfo, false) {
    Auto_Cleanup = auto_Cleanup;
    Equal = equal;
    Keyword = keyword;
  }

  /// <summary>
  /// Leaves all three fields at their defaults.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAutoCleanup(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError) {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal TSqlAutoCleanup(Sequence<PlainAtom> text) : base(text) {}

  /// <summary>
  /// Error-node form used by NodeFactory, with isError fixed to true.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal TSqlAutoCleanup(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected TSqlAutoCleanup(PlainAtom node) : base(node) {}
  #endregion

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType => TSqlConstants.AutoCleanup;

  /// <summary>
  /// Index 0 is the keyword, 1 the operator and 2 the on/off keyword. Any other index throws, and
  /// SlotCount must equal the number of cases.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) => (index) switch {
    0 => slot.Fill(Auto_Cleanup),
    1 => slot.Fill(Equal),
    2 => slot.Fill(Keyword),
    _ => throw new System.ArgumentException("Index out of bounds")
  };
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount => 3;

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<TSqlAutoCleanup, TSqlAutoCleanup.Builder> Factory => factory ??= new NodeFactory();
  private static NodeFactory? factory;

  #region Copy method template
  /// <summary>
  /// A null keyword reuses the current Keyword node, and a value creates a fresh one through
  /// SqlEmit. Auto_Cleanup and Equal are always carried over unchanged, and the copy is passed to
  /// TrackCopy.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public TSqlAutoCleanup Copy(OnOffKeyword? keyword = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
    var node = TSqlEmit.Instance.CreateAutoCleanup(
      Auto_Cleanup,
      Equal,
      keyword == null ? Keyword : SqlEmit.Instance.OnOffKeyword((OnOffKeyword)keyword)
    );
    TrackCopy(node, trackerTokenSource);
    return node;
  }
  #endregion

  #region Replace method
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateAutoCleanup(
    ctx.Apply(Auto_Cleanup),
    ctx.Apply(Equal),
    ctx.Apply(Keyword)
  );
  #endregion

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TSqlAutoCleanup, TSqlAutoCleanup.Builder> {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]    
    protected override TSqlAutoCleanup CreateErrorNode(ref LocationInfo location) {
      return new TSqlAutoCleanup(ref location);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]    
    protected override TSqlAutoCleanup CreateErrorNode(Sequence<PlainAtom> text) { 
      return new TSqlAutoCleanup(text);
    }
    public override Builder CreateBuilder(TSqlAutoCleanup node) => new(node);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlAutoCleanup> {
    public override long Key => uniqueKey;
    /// <summary>
    /// The write order here must match the read order in CreateObject.
    /// </summary>
    protected override void WriteChildren(TSqlAutoCleanup node, SerializerContext ctx) {
      ctx.Write<TSqlKeyword>(node.Auto_Cleanup);
      ctx.Write<SqlOperator>(node.Equal);
      ctx.Write<SqlOnOffKeyword>(node.Keyword);
    }
    
    /// <summary>
    /// Reads the children back in written order through the non-validating constructor.
    /// </summary>
    protected override TSqlAutoCleanup CreateObject(SerializerContext ctx) {
      return new TSqlAutoCleanup(
        (TSqlKeyword)ctx.Read()!,
        (SqlOperator)ctx.Read()!,
        (SqlOnOffKeyword)ctx.Read()!,
        0
      );
    }
  }
  /// <summary>
  /// Returned as the Serializer's Key.
  /// </summary>
  private const long uniqueKey = 639276723841928038L;

  #region Builder
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlAutoCleanup> {
    #region Constructors
    /// <summary>
    /// Only the on/off kind is taken from the origin. The keyword and equals nodes come back in
    /// BuildImpl through Copy or TSqlEmit.
    /// </summary>
    public Builder(TSqlAutoCleanup? origin = default) : base(origin) {
      if(origin is not null) {
        this.keyword = (OnOffKeyword)origin.Keyword.Kind;
      }
    }
    #endregion
    #region Properties
    public override int TypeId => TSqlConstants.AutoCleanup;
    /// <summary>
    /// Stored as an enum. BuildImpl converts it to a keyword node, and it defaults to the enum's
    /// zero value when there is no origin.
    /// </summary>
    OnOffKeyword keyword;
    public OnOffKeyword Keyword {
      get => this.keyword;
      set {
        _ = this.Origin;
        this.keyword = value;
        this.SetModified();
      }
    }

    #endregion

    /// <summary>
    /// With an origin, keyword is always passed as a value, so Copy always makes a new on/off node
    /// while reusing the other two. Without an origin, TSqlEmit builds a new node that carries
    /// Comments.
    /// </summary>
    protected override TSqlAutoCleanup BuildImpl() {
      if(Origin is not null) {
        return Origin.Copy(
          keyword,
          CopyTrackerToken
        );
      } else {
        // A null required member shows up as ArgumentNullException and is rethrown as the
        // builder's missing-member exception.
        try {
          return TSqlEmit.Instance.AutoCleanup(
            keyword,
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
