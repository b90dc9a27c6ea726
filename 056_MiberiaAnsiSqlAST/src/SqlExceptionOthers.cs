/*
 * Represents an exception condition made of one keyword child, Others, and provides slot access,
 * copying, replacement, a lazily created factory, serialization and a builder for it. The internal
 * constructors run MemberValidation and then delegate to protected ones that store the keyword.
 * The filler constructor, which the serializer uses, stores the keyword without that check. The
 * error-node constructors, reached through the factory, leave Others unset. Copy, Replace and the
 * builder all get new nodes from SqlEmit rather than calling constructors here.
 */
namespace Miberia.AnsiSql.AST {
  using System;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;

  public class SqlExceptionOthers : SqlExceptionCondition {
    public readonly SqlKeyword Others;
    public const string NodeName = "ExceptionOthers";
    private static SqlExceptionOthers.Factory508 factory;
    private const long uniqueKey = 637794980012919450L;

    /// <summary>
    /// The check runs inside the argument list, so it happens before the protected constructor
    /// stores the field, and a null keyword throws instead of leaving an empty slot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExceptionOthers(SqlKeyword others) : this(MemberValidation(others) ? others : default(SqlKeyword), 0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(SqlKeyword others) {
      // The cast to object makes this a reference comparison, so any overloaded equality on
      // SqlKeyword plays no part; parameterName stays null unless others is null.
      string parameterName = (null == (object) others) ? "Others" : default(string);
      if (null != (object) parameterName) {
        throw new System.ArgumentNullException(parameterName, "SqlExceptionOthers must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int argument only tells this overload apart from the validating one and is never stored.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExceptionOthers(SqlKeyword others, int __filler) : base(0) {
      this.Others = others;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExceptionOthers(SqlKeyword others, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(others) ? others : default(SqlKeyword)) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExceptionOthers(ref LocationInfo locationInfo, SqlKeyword others) : base(ref locationInfo, false) {
      this.Others = others;
    }

    /// <summary>
    /// Stores nothing, so Others stays null on nodes built through this and the error constructors
    /// below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExceptionOthers(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExceptionOthers(Sequence<PlainAtom> text) : base(text) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExceptionOthers(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExceptionOthers(PlainAtom node) : base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType {
      get {
        return SqlConstants.ExceptionOthers;
      }
    }

    /// <summary>
    /// Only index 0 is valid, matching SlotCount of 1; any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.Others);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount {
      get {
        return 1;
      }
    }

    /// <summary>
    /// Built on first access and cached in the static field, so later calls return the same
    /// factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<SqlExceptionOthers, SqlExceptionOthers.Builder> Factory {
      get {
        return factory ?? (factory = new Factory508());
      }
    }

    /// <summary>
    /// Passes the current Others keyword to SqlEmit and then records the new node against the
    /// optional tracker token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public SqlExceptionOthers Copy(ICopyTrackerTokenSource trackerTokenSource = default) {
      var copy_509 = SqlEmit.Instance.CreateExceptionOthers(this.Others);
      this.TrackCopy(copy_509, trackerTokenSource);
      return copy_509;
    }

    /// <summary>
    /// Runs Others through the replacer context and rebuilds the node, so a replaced keyword shows
    /// up in a new node rather than this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateExceptionOthers(ctx.Apply(this.Others));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class Factory508 : Factory<SqlExceptionOthers, SqlExceptionOthers.Builder> {
      protected override SqlExceptionOthers CreateErrorNode(ref LocationInfo location) {
        return new SqlExceptionOthers(ref location);
      }

      protected override SqlExceptionOthers CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlExceptionOthers(text);
      }

      public override SqlExceptionOthers.Builder CreateBuilder(SqlExceptionOthers node) {
        return new SqlExceptionOthers.Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlExceptionOthers> {
      public sealed override long Key {
        get {
          return uniqueKey;
        }
      }

      protected sealed override void WriteChildren(SqlExceptionOthers node, SerializerContext ctx) {
        ctx.Write(node.Others);
      }

      /// <summary>
      /// Reads exactly one child, matching the single write in WriteChildren, and uses the filler
      /// constructor, so no null check runs here.
      /// </summary>
      protected sealed override SqlExceptionOthers CreateObject(SerializerContext ctx) {
        return new SqlExceptionOthers((SqlKeyword) ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<SqlExceptionOthers> {
      public Builder(SqlExceptionOthers origin = default) : base(origin) {
      }

      public sealed override int TypeId {
        get {
          return SqlConstants.ExceptionOthers;
        }
      }

      /// <summary>
      /// With an Origin, the builder returns a tracked copy. Otherwise it asks SqlEmit for a node
      /// from the comments alone, because the builder holds no keyword member, and any
      /// ArgumentNullException is turned into a missing-member exception.
      /// </summary>
      protected sealed override SqlExceptionOthers BuildImpl() {
        if ((null != (object) this.Origin)) {
          return this.Origin.Copy(this.CopyTrackerToken);
        }
        try {
          return SqlEmit.Instance.ExceptionOthers(this.Comments);
        } catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
