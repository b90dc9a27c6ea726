/*
 * Models a direction node whose single required member is a direction keyword. Nodes come from
 * internal constructors that reject a null keyword, from Copy, which rebuilds through SqlEmit and
 * tracks the copy, or from the nested Builder. The Builder allows a null Direction only when it
 * has an origin, and Copy then keeps the origin's keyword. GetSlot exposes the one member, the
 * nested Serializer writes and reads it, and a static NodeFactory made on first use creates error
 * nodes and builders.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using List = Sequence<PlainAtom>;

/// <summary>
/// Represents AscDescDirection non terminal of ANSI SQL
/// </summary>
public class SqlAscDescDirection : SqlDirection, ISqlIndexElementOption
{
  /// <inheritdoc/>
  public readonly SqlDirectionKeyword Direction;

  /// <inheritdoc/>
  public const string NodeName = "AscDescDirection";

  /// <summary>
  /// Stays null until Factory is first read, and is then reused.
  /// </summary>
  private static NodeFactory factory;

  /// <summary>
  /// Returned as Key by the nested Serializer.
  /// </summary>
  private const long uniqueKey = 639276723486210033L;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlAscDescDirection(SqlDirectionKeyword direction)
    : this(MemberValidation(direction) ? direction : null, 0)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for AST type overload resolution")]
  private static bool MemberValidation(SqlDirectionKeyword direction)
  {
    string member;
    // Direction is the only member and is required, so a null value names "Direction" in the
    // exception.
    member = direction is null ? "Direction" : null;

    if (member is not null)
      throw new ArgumentNullException(member, "SqlAscDescDirection must not contain null members.");

    // Reaching this line means the check passed, so the constructors' ternaries always pass the
    // real keyword on.
    return true;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for overload resolution")]
  protected SqlAscDescDirection(SqlDirectionKeyword direction, int __filler)
    : base(0)
  {
    // No null check runs here; the int parameter only separates this overload, and the Serializer
    // rebuilds nodes through it.
    this.Direction = direction;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for AST type overload resolution")]
  internal SqlAscDescDirection(SqlDirectionKeyword direction, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(direction) ? direction : null)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAscDescDirection(ref LocationInfo locationInfo, SqlDirectionKeyword direction)
    : base(ref locationInfo, false)
  {
    // Reached from the location-taking internal constructor after MemberValidation, and the node
    // is marked as not an error.
    this.Direction = direction;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAscDescDirection(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlAscDescDirection(List text)
    : base(text)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlAscDescDirection(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAscDescDirection(PlainAtom node)
    : base(node)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType => SqlConstants.AscDescDirection;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {    
    // There is one slot, so any index but 0 throws.
    if (index == 0)
      return slot.Fill(this.Direction);
    else
      throw new System.ArgumentException("Index out of bounds");
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount => 1;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<SqlAscDescDirection, Builder> Factory
  {
    // Builds the NodeFactory on first access and stores it for later calls.
    get { return factory ?? (factory = new NodeFactory()); }
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "Fix on duplicated-AST-ctor-true-for-error template.")]
  public SqlAscDescDirection Copy(SqlDirectionKeyword direction = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // A null direction keeps this.Direction, so Copy() returns a node with the same keyword, while
    // Copy(other) swaps it in. Because of this, the result can't be left without a direction.
    SqlAscDescDirection result = SqlEmit.Instance.CreateAscDescDirection(direction == null ? this.Direction : direction);

    // Links the new node to this one through TrackCopy; the token source may be null.
    this.TrackCopy(result, trackerTokenSource);
    
    return result;
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
    // Rebuilds the node from the direction after ctx.Apply.
    return SqlEmit.Instance.CreateAscDescDirection(ctx.Apply(this.Direction));
  }
  
  /// <inheritdoc cref="Artinsoft.Common.AST.Factory{T, TBuilder}" />
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<SqlAscDescDirection, Builder>
  {
    protected override SqlAscDescDirection CreateErrorNode(ref LocationInfo location)
    {
      // Uses the constructor that marks the node as an error at the location and sets no
      // direction.
      return new SqlAscDescDirection(ref location);
    }

    protected override SqlAscDescDirection CreateErrorNode(List text)
    {
      return new SqlAscDescDirection(text);
    }

    public override Builder CreateBuilder(SqlAscDescDirection node)
    {
      return new Builder(node);
    }
  }
  
  /// <inheritdoc cref="Artinsoft.Common.Serialization.ISerializerDelegate" />
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlAscDescDirection>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(SqlAscDescDirection node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Writes the one child; CreateObject reads it back in the same place.
      ctx.Write(node.Direction);
    }

    protected override SqlAscDescDirection CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Casts the value read back to SqlDirectionKeyword and builds through the filler
      // constructor, so MemberValidation doesn't run.
      return new SqlAscDescDirection((SqlDirectionKeyword)ctx.Read(), 0);
    }
  }

  /// <inheritdoc cref="Artinsoft.Common.AST.Builder"/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<SqlAscDescDirection>
  {
    /// <summary>
    /// Holds a plain reference with no child builder, unlike the Member fields in other builders.
    /// </summary>
    private SqlDirectionKeyword direction;
    
    /// <inheritdoc />
    public Builder(SqlAscDescDirection origin = null)
      : base(origin)
    {
      if (origin is not null)
      {
        // Starts from the origin's keyword, so an untouched builder rebuilds the same direction.
        this.direction = origin.Direction;
      }
    }

    /// <inheritdoc />
    public override int TypeId
    {
      get { return SqlConstants.AscDescDirection; }
    }

    /// <inheritdoc cref="SqlDirectionKeyword"/>
    public SqlDirectionKeyword Direction
    {
      get { return this.direction; }
      set
      {
        // Null is refused only when there is no origin: with an origin, null later makes Copy keep
        // the origin's direction, but without one the node would lack its required member.
        if (this.Origin is null && value is null)
          throw new System.ArgumentNullException(nameof(value), "Direction value can't be null.");

        this.direction = value;
        // Marks the builder as changed after each accepted assignment.
        SetModified();
      }
    }

    /// <inheritdoc />
    protected override SqlAscDescDirection BuildImpl()
    {
      // With an origin, Copy makes the node, so a null direction keeps the origin's keyword and
      // the copy is tracked with CopyTrackerToken.
      if (this.Origin is not null)
        return this.Origin.Copy(this.direction, CopyTrackerToken);

      try
      {
        // Without an origin, only the direction goes to SqlEmit; no Comments are passed here.
        return SqlEmit.Instance.AscDescDirection(this.direction);
      }
      catch (System.ArgumentNullException nre)
      {
        // A null-argument failure is rethrown as the exception that GetMissingMemberException
        // builds from it.
        throw GetMissingMemberException(nre);
      }
    }    
  }
}
