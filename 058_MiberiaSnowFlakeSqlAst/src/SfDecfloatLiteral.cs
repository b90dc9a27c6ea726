/*
 * Represents an expression node that pairs a keyword with a literal, with Literal as the only part
 * that Copy and the Builder can change. The validating internal constructors reject null members,
 * and the error constructors used by NodeFactory leave both members null. The Serializer writes
 * and reads the keyword, then the literal, which matches GetSlot's slots 0 and 1. Building goes
 * through SfEmit.Instance, either by copying an existing node or, without one, from the literal
 * and comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class SfDecfloatLiteral : SqlExpr
  {
    /// <summary>
    /// Slot 0. It is null on error nodes and non-null on nodes from the validating constructors.
    /// </summary>
    public readonly SqlKeyword Decfloat;
    public readonly SqlLiteral Literal;

    public const string NodeName = "DecfloatLiteral";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key, and distinct from the keys of the other node types shown here.
    /// </summary>
    private const long uniqueKey = 639275082032657798L;

    protected override Precedence Precedence
    {
      get
      {
        return Precedence.Unary;
      }
    }

    /// <summary>
    /// MemberValidation runs before the chained constructor assigns anything. It either throws or
    /// returns true, so decfloat is always what gets passed on.
    /// </summary>
    internal SfDecfloatLiteral(SqlKeyword decfloat, SqlLiteral literal) : this(MemberValidation(decfloat, literal) ? decfloat : null, literal, 0)
    {
    }

    private static bool MemberValidation(SqlKeyword decfloat, SqlLiteral literal)
    {
      // Checks Decfloat first, so if both are null the parameter name is "Decfloat".
      string n = (decfloat is null) ? "Decfloat" : (literal is null) ? "Literal" : null;
      if (n != null)
      {
        throw new System.ArgumentNullException(n, "SfDecfloatLiteral must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int only gives this overload a distinct signature. Serializer.CreateObject uses it, so
    /// members read back are not null-checked here.
    /// </summary>
    protected SfDecfloatLiteral(SqlKeyword decfloat, SqlLiteral literal, int __filler) : base(0)
    {
      _ = InitToken;
      Decfloat = decfloat;
      Literal = literal;
    }

    internal SfDecfloatLiteral(SqlKeyword decfloat, SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(decfloat, literal) ? decfloat : null, literal)
    {
    }

    protected SfDecfloatLiteral(ref LocationInfo locationInfo, SqlKeyword decfloat, SqlLiteral literal) : base(ref locationInfo, false)
    {
      _ = InitToken;
      Decfloat = decfloat;
      Literal = literal;
    }

    protected SfDecfloatLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    protected internal SfDecfloatLiteral(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Builds NodeFactory's location-based error node, and both members stay null.
    /// </summary>
    protected internal SfDecfloatLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    protected SfDecfloatLiteral(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    protected override int AstType
    {
      get
      {
        return SfConstants.DecfloatLiteral;
      }
    }

    /// <summary>
    /// Slot 0 is the keyword and slot 1 the literal, matching SlotCount of 2. Other indexes throw
    /// ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(Decfloat);
      }
      if (index == 1)
      {
        return slot.Fill(Literal);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    public static Factory<SfDecfloatLiteral, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// A null literal keeps the current Literal, so a copy always has one. Decfloat is reused
    /// unchanged.
    /// </summary>
    public SfDecfloatLiteral Copy(SqlLiteral literal = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SfDecfloatLiteral n = SfEmit.Instance.CreateDecfloatLiteral(Decfloat, literal is null ? Literal : literal);
      TrackCopy(n, trackerTokenSource);
      return n;
    }

    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Each member goes through the replacer context before a new node is built from the results.
      return SfEmit.Instance.CreateDecfloatLiteral(ctx.Apply(Decfloat), ctx.Apply(Literal));
    }

    public override LanguageServices Services
    {
      get
      {
        return SfLanguageServices.Instance;
      }
    }

    static SfDecfloatLiteral()
    {
      InitToken = SfLanguageServices.InitToken;
    }

    private class NodeFactory : Factory<SfDecfloatLiteral, Builder>
    {
      protected override SfDecfloatLiteral CreateErrorNode(ref LocationInfo location)
      {
        return new SfDecfloatLiteral(ref location);
      }

      protected override SfDecfloatLiteral CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfDecfloatLiteral(text);
      }

      public override Builder CreateBuilder(SfDecfloatLiteral node)
      {
        return new Builder(node);
      }
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDecfloatLiteral>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SfDecfloatLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Decfloat);
        ctx.Write(node.Literal);
      }
      protected override SfDecfloatLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The casts must follow WriteChildren's order, keyword then literal, or each read lands in
        // the wrong member.
        return new SfDecfloatLiteral((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
      }
    }

    public class Builder : CompoundBuilder<SfDecfloatLiteral>
    {
      private SqlLiteral literal;
      public Builder(SfDecfloatLiteral origin = null) : base(origin)
      {
        if (origin != null)
        {
          literal = origin.Literal;
        }
      }

      public override int TypeId
      {
        get
        {
          return SfConstants.DecfloatLiteral;
        }
      }

      public SqlLiteral Literal
      {
        get
        {
          return literal;
        }

        set
        {
          // Null is rejected only when there is no origin. With an origin, a null makes BuildImpl
          // keep the origin's Literal.
          if ((Origin is null) && value is null)
          {
            throw new System.ArgumentNullException(nameof(value), "Literal value can't be null.");
          }
          literal = value;
          SetModified();
        }
      }

      protected override SfDecfloatLiteral BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(literal, CopyTrackerToken);
        }
        try
        {
          // Only the literal and Comments are passed, so the keyword is left to
          // SfEmit.Instance.DecfloatLiteral. An ArgumentNullException is rethrown as
          // GetMissingMemberException's result.
          return SfEmit.Instance.DecfloatLiteral(literal, Comments);
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
