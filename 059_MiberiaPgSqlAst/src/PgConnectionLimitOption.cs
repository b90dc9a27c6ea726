/*
 * Models one role option as an immutable syntax node holding two keyword children and a child that
 * is either a signed numeric literal or a keyword. Internal constructors reject null members
 * before any field is set, while the protected ones used by the serializer and error recovery skip
 * that check. Generic traversal reads the children through three ordered slots, and the serializer
 * writes and reads them in that same order. Copy, Replace and the Builder all create new nodes
 * through PgEmit rather than changing an existing one.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

#region class PgConnectionLimitOption
[ExcludeFromCodeCoverage]
public class PgConnectionLimitOption: PgCompound, IPgRoleOption
{
  #region Fields

  public readonly SqlKeyword Connection;
  public readonly SqlKeyword Limit;
  /// <summary>
  /// Holds one of the two alternatives; an empty choice has a null Value, which MemberValidation
  /// treats as a missing member.
  /// </summary>
  public readonly Choice<SqlSignedNumericLiteral, PgKeyword> ExprOrUnlimited;

  public const string NodeName = "ConnectionLimitOption";

  /// <summary>
  /// Created on the first read of the Factory property and reused after that.
  /// </summary>
  private static NodeFactory factory;

  private const long uniqueKey = 639276723732187593L;

  #endregion Fields

  #region Constructors

  [ExcludeFromCodeCoverage]
  internal PgConnectionLimitOption(SqlKeyword @connection, SqlKeyword limit, Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited)
    : this(MemberValidation(@connection, limit, exprOrUnlimited) ? @connection : null, @limit, exprOrUnlimited, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword @connection, SqlKeyword limit, Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited)
  {
    // Members are checked in declaration order and only the first null one is named: with limit
    // and the choice both null, the exception names Limit.
    var param_name = (@connection == null) ? "Connection"
      : (@limit == null) ? "Limit"
      : (exprOrUnlimited.Value == null) ? "ExprOrUnlimited" : null;
    if (param_name != null)
    {
      throw new System.ArgumentNullException(param_name, "PgConnectionLimitOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The unused int only gives this overload a signature distinct from the internal three-argument
  /// one; no null check happens here, and the Serializer calls it with 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgConnectionLimitOption(SqlKeyword @connection, SqlKeyword limit, Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited, int __filler)
    : base(0)
  {
    this.Connection = @connection;
    this.Limit = @limit;
    this.ExprOrUnlimited = exprOrUnlimited;
  }

  [ExcludeFromCodeCoverage]
  internal PgConnectionLimitOption(SqlKeyword @connection, SqlKeyword limit, Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@connection, limit, exprOrUnlimited) ? @connection : null, @limit, exprOrUnlimited)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgConnectionLimitOption(ref LocationInfo locationInfo, SqlKeyword @connection, SqlKeyword limit, Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited)
    : base(ref locationInfo, false)
  {
    this.Connection = @connection;
    this.Limit = @limit;
    this.ExprOrUnlimited = exprOrUnlimited;
  }

  /// <summary>
  /// Passing isError true yields an error node whose three members stay null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgConnectionLimitOption(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal PgConnectionLimitOption(Sequence<PlainAtom> text)
    : base(text)
  { }

  [ExcludeFromCodeCoverage]
  protected internal PgConnectionLimitOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {}

  [ExcludeFromCodeCoverage]
  protected PgConnectionLimitOption(PlainAtom node)
    : base(node)
  {}

  #endregion Constructors

  #region Properties

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return PgConstants.ConnectionLimitOption; } }

  #endregion Properties

  #region Methods

  /// <summary>
  /// Slot indexes follow declaration order and must agree with SlotCount and with the serializer's
  /// write order; any index outside 0 to 2 throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0: return slot.Fill(Connection);
      case 1: return slot.Fill(Limit);
      // The choice fills the slot itself with whichever alternative it holds.
      case 2: return ExprOrUnlimited.Fill(ref slot);
      default: throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 3; } }

  #endregion Methods

  #region NodeFactory family
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgConnectionLimitOption, Builder>
  {
    protected override PgConnectionLimitOption CreateErrorNode(ref LocationInfo location)
    {
      return new PgConnectionLimitOption(ref location);
    }

    protected override PgConnectionLimitOption CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new PgConnectionLimitOption(text);
    }

    public override Builder CreateBuilder(PgConnectionLimitOption node)
    {
      return new Builder(node);
    }

    #region Constructors

    public NodeFactory()
    {
    }
    #endregion
  }
  #endregion


  #region Serialization


  [ExcludeFromCodeCoverage]
  #region Serializer
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<PgConnectionLimitOption>
  {
    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// The children are written in slot order, and CreateObject reads them back in exactly this
    /// order, so the two methods must change together.
    /// </summary>
    protected override void WriteChildren(PgConnectionLimitOption node, SerializerContext ctx)
    {
      ctx.Write(node.Connection);
      ctx.Write(node.Limit);
      node.ExprOrUnlimited.Serialize(ctx);
    }

    protected override PgConnectionLimitOption CreateObject(SerializerContext ctx)
    {
      return new PgConnectionLimitOption
      (
        @connection: (SqlKeyword)ctx.Read(),
        @limit: (SqlKeyword)ctx.Read(),
        @exprOrUnlimited: Choice<SqlSignedNumericLiteral, PgKeyword>.Read(ctx),
        0
      );
    }
  }
  #endregion

  #endregion Serialization

  #region Factory & Builder

  /// <summary>
  /// Gets the node factory for the members of this class.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgConnectionLimitOption, Builder> Factory { get {
    return factory ?? (factory = new NodeFactory());
  } }

  /// <summary>
  /// Only the choice can be replaced; a default argument has Kind None and keeps the current value,
  /// and both keywords are always taken from this node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgConnectionLimitOption Copy(Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited = default, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var result = PgEmit.Instance.CreateConnectionLimitOption(this.Connection, this.Limit, exprOrUnlimited.Kind != ChoiceKind.None ? exprOrUnlimited : this.ExprOrUnlimited);
    // Records the new node as a copy of this one, using the token source when one is given.
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  #region Builder
  /// <summary>
  ///   Represents a builder to produce <see cref="PgConnectionLimitOption" /> nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<PgConnectionLimitOption>
  {
    private Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited;
    private ChoiceBuilder<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimitedBuilder;

    public Builder(PgConnectionLimitOption origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        this.exprOrUnlimited = origin.ExprOrUnlimited;
      }
    }

    public override int TypeId { get { return PgConstants.ConnectionLimitOption; } }

    public ChoiceBuilder<SqlSignedNumericLiteral, PgKeyword> ExprOrUnlimitedBuilder { get {
      // Created from the current choice on first access; once created, BuildImpl builds from it
      // instead of from the stored choice.
      return exprOrUnlimitedBuilder ?? (exprOrUnlimitedBuilder = CreateChoiceBuilder(exprOrUnlimited));
    } }

    public Choice<SqlSignedNumericLiteral, PgKeyword> ExprOrUnlimited
    {
      get { return exprOrUnlimited; }
      set {
        // Null is rejected only for a builder without an origin, since a builder with an origin
        // starts from a complete node.
        if (Origin == null && value.Value == null) { throw new System.ArgumentNullException("value", "ExprOrUnlimited value can't be null."); }
        exprOrUnlimited = value;
        SetModified();
        // Clearing the cached choice builder makes BuildImpl use the value just set rather than
        // rebuilding an older one.
        exprOrUnlimitedBuilder = null;
      }
    }

    protected override PgConnectionLimitOption BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy
        (
          exprOrUnlimited: exprOrUnlimitedBuilder != null ? exprOrUnlimited = exprOrUnlimitedBuilder.Build() : exprOrUnlimited,
          trackerTokenSource: this.CopyTrackerToken
        );
      }
      // Without an origin, the node is emitted from the choice and the collected comments.
      try
      {
        var emit = PgEmit.Instance;
        return emit.ConnectionLimitOption
        (
          @exprOrUnlimited: exprOrUnlimitedBuilder != null ? exprOrUnlimited = exprOrUnlimitedBuilder.Build() : exprOrUnlimited,
          Comments
        );
      }
      catch (System.ArgumentNullException nullEx)
      {
        // A null argument rejected during emission is reported as a missing member of this
        // builder.
        throw GetMissingMemberException(nullEx);
      }
    }
  }
  #endregion

  #endregion Factory & Builder

  #region Copy / Replace

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Each child goes through the replacer context, and a new node is always created from the
    // results.
    return PgEmit.Instance.CreateConnectionLimitOption
    (
      ctx.Apply(Connection),
      ctx.Apply(Limit),
      ctx.Apply(ExprOrUnlimited)
    );
  }

  #endregion
}
#endregion
