/*
 * Represents a DB2 ALTER NICKNAME clause made of an ALLOW or DISALLOW keyword followed by the
 * CACHING keyword, as an immutable two-child syntax-tree node. The validating constructors require
 * both keywords. The filler constructor, which the serializer uses, and the error-node
 * constructors skip that check. GetSlot and the serializer both walk the children in the order
 * AllowDisallow, then CACHING. The Builder edits only the AllowDisallow keyword and builds either
 * by copying an origin node or by asking Db2Emit for a new one.
 */
#pragma warning disable 1591
#pragma warning disable 279
#pragma warning disable 162
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2AlterNicknameAllowDisallowCaching : Db2AlterNicknameRequiredStatements {

    /// <summary>
    /// Set once by a constructor; only the validating constructors guarantee that both are
    /// non-null, and the error-node constructors leave them unset.
    /// </summary>
    public readonly Db2AllowDisallowKeyword AllowDisallow;
    public readonly Db2Keyword CACHING;

    public const string NodeName = "AlterNicknameAllowDisallowCaching";

    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key so this node type's serialized records can be told apart from
    /// those of other node types.
    /// </summary>
    private const long uniqueKey = 639276723740025171L;

    /// <summary>
    /// Validation runs inside the initializer because no statement can precede a chained
    /// constructor call; it returns true or throws, so allowDisallow passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAllowDisallowCaching(Db2AllowDisallowKeyword allowDisallow, Db2Keyword cACHING)
      : this(MemberValidation(allowDisallow, cACHING) ? allowDisallow : null, cACHING, 0) {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Db2AllowDisallowKeyword allowDisallow, Db2Keyword cACHING) {
      // Checks AllowDisallow before CACHING, so if both are null the exception names
      // AllowDisallow.
      var memberName =
        allowDisallow == null ? "AllowDisallow"
        : cACHING == null ? "CACHING"
        : null;
      if (memberName != null)
        throw new ArgumentNullException(memberName,  "Db2AlterNicknameAllowDisallowCaching must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns without checks; the int only distinguishes this overload, which
    /// Serializer.CreateObject calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAllowDisallowCaching(Db2AllowDisallowKeyword allowDisallow, Db2Keyword cACHING, int __filler)
      : base(0) {
      this.AllowDisallow = allowDisallow;
      this.CACHING = cACHING;
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAllowDisallowCaching(Db2AllowDisallowKeyword allowDisallow, Db2Keyword cACHING, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(allowDisallow, cACHING) ? allowDisallow : null, cACHING) {}

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAllowDisallowCaching(ref LocationInfo locationInfo, Db2AllowDisallowKeyword allowDisallow, Db2Keyword cACHING)
      : base(ref locationInfo, false) {
      this.AllowDisallow = allowDisallow;
      this.CACHING = cACHING;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAllowDisallowCaching(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameAllowDisallowCaching(Sequence<PlainAtom> text)
      : base(text) {}

    /// <summary>
    /// Error node from a location: isError is true and both keywords stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameAllowDisallowCaching(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAllowDisallowCaching(PlainAtom node)
      : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AlterNicknameAllowDisallowCaching; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 maps to AllowDisallow and index 1 to CACHING, matching SlotCount of 2; other
      // indexes throw.
      switch (index) {
        case 0: return slot.Fill(this.AllowDisallow);
        case 1: return slot.Fill(this.CACHING);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static new Factory<Db2AlterNicknameAllowDisallowCaching,Builder> Factory {
      // NodeFactory is created on first access and cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null argument keeps this node's keyword, and CACHING is always carried over, so a call
    /// with no arguments gives an equal new node linked through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameAllowDisallowCaching Copy(Db2AllowDisallowKeyword allowDisallow  = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = Db2Emit.Instance.CreateAlterNicknameAllowDisallowCaching(allowDisallow ?? this.AllowDisallow, this.CACHING);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Replacer results for both children feed a freshly created node, leaving this node
      // unchanged.
      return
        Db2Emit.Instance.CreateAlterNicknameAllowDisallowCaching(
          ctx.Apply((Db2AllowDisallowKeyword)this.AllowDisallow),
          ctx.Apply((Db2Keyword)this.CACHING)
        );
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<Db2AlterNicknameAllowDisallowCaching,Builder> {

      protected override Db2AlterNicknameAllowDisallowCaching CreateErrorNode(ref LocationInfo location) {
        return new Db2AlterNicknameAllowDisallowCaching(ref location);
      }

      protected override Db2AlterNicknameAllowDisallowCaching CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2AlterNicknameAllowDisallowCaching(text);
      }

      public override Builder CreateBuilder(Db2AlterNicknameAllowDisallowCaching node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterNicknameAllowDisallowCaching> {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Write order must match the read order in CreateObject: AllowDisallow, then CACHING.
      /// </summary>
      protected override void WriteChildren(Db2AlterNicknameAllowDisallowCaching node, SerializerContext ctx) {
        ctx.Write(node.AllowDisallow);
        ctx.Write(node.CACHING);
      }

      protected override Db2AlterNicknameAllowDisallowCaching CreateObject(SerializerContext ctx) {
        // Uses the unchecked filler constructor, so null keywords from the stream are not rejected
        // here.
        return new Db2AlterNicknameAllowDisallowCaching(
            (Db2AllowDisallowKeyword)ctx.Read(),
            (Db2Keyword)ctx.Read(),
            0
          );
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<Db2AlterNicknameAllowDisallowCaching> {
      /// <summary>
      /// Held as a plain field rather than a member slot, so, unlike a member-based child, it
      /// offers no nested builder or proxy.
      /// </summary>
      Db2AllowDisallowKeyword allowDisallow;

      public Builder(Db2AlterNicknameAllowDisallowCaching origin = null):
        base(origin) {

        if (origin != null) {
          this.allowDisallow = origin.AllowDisallow;
        }
      }

      public override int TypeId { get { return Db2Constants.AlterNicknameAllowDisallowCaching; } }

      public Db2AllowDisallowKeyword AllowDisallow {
        get { return this.allowDisallow; }
        set {
          // Null is allowed only when an origin exists, because BuildImpl then passes it to Copy,
          // where null means keeping the origin's keyword; with no origin there would be nothing
          // to fall back on.
          if(this.Origin == null && value == null)
            throw new ArgumentNullException("value", "AllowDisallow value can't be null.");

          this.allowDisallow = value;
          // Marks the builder as changed after every accepted assignment.
          SetModified();
        }
      }

      /// <summary>
      /// For example, a builder made from an origin whose AllowDisallow is then set to null copies
      /// the origin's keyword; without an origin, a keyword never set reaches Db2Emit as null and
      /// surfaces as the missing-member exception.
      /// </summary>
      protected override Db2AlterNicknameAllowDisallowCaching BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(allowDisallow , CopyTrackerToken);
        }
        else {
          try {
            return Db2Emit.Instance.AlterNicknameAllowDisallowCaching(
                allowDisallow,
                Comments
            );
          } catch (ArgumentNullException err) {throw GetMissingMemberException(err);}
        }
      }
    }
  }
}
#pragma warning restore 162
#pragma warning restore 279
#pragma warning restore 1591
