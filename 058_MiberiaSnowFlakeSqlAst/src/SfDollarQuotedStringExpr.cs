/*
 * Wraps a single dollar-quoted string value as an expression node with one slot. Nodes come from
 * the validating internal constructors, from Copy, Replace and the Builder through
 * SfEmit.Instance, or as member-less error nodes from NodeFactory. The Serializer writes the one
 * member and reads it back through the unchecked constructor. The Builder either copies its origin
 * or builds from the value alone, passing no comments.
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
  public class SfDollarQuotedStringExpr : SqlExpr, ISfAst
  {
    /// <summary>
    /// The only member and slot 0. It is null on error nodes and never null after the validating
    /// constructors.
    /// </summary>
    public readonly SfDollarQuotedString Value;

    public const string NodeName = "DollarQuotedStringExpr";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Serializer.Key for this node type, which differs from the keys of the other node types
    /// shown.
    /// </summary>
    private const long uniqueKey = 639276724022902283L;

    protected override Precedence Precedence
    {
      get
      {
        return Precedence.Unary;
      }
    }

    /// <summary>
    /// MemberValidation throws an ArgumentNullException named "Value" for null and otherwise
    /// returns true, so value always passes through to the chained constructor.
    /// </summary>
    internal SfDollarQuotedStringExpr(SfDollarQuotedString value) : this(MemberValidation(value) ? value : null, 0)
    {
    }

    private static bool MemberValidation(SfDollarQuotedString value)
    {
      string n = (value is null) ? "Value" : null;
      if (n != null)
      {
        throw new System.ArgumentNullException(n, "SfDollarQuotedStringExpr must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int only gives this overload a distinct signature. Serializer.CreateObject calls it with
    /// 0, which bypasses MemberValidation.
    /// </summary>
    protected SfDollarQuotedStringExpr(SfDollarQuotedString value, int __filler) : base(0)
    {
      _ = InitToken;
      Value = value;
    }

    internal SfDollarQuotedStringExpr(SfDollarQuotedString value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null)
    {
    }

    protected SfDollarQuotedStringExpr(ref LocationInfo locationInfo, SfDollarQuotedString value) : base(ref locationInfo, false)
    {
      _ = InitToken;
      Value = value;
    }

    protected SfDollarQuotedStringExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    protected internal SfDollarQuotedStringExpr(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Creates the error node for NodeFactory, with Value left null.
    /// </summary>
    protected internal SfDollarQuotedStringExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    protected SfDollarQuotedStringExpr(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    protected override int AstType
    {
      get
      {
        return SfConstants.DollarQuotedStringExpr;
      }
    }

    /// <summary>
    /// Only index 0 is valid, matching SlotCount of 1. Any other index throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(Value);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    public static Factory<SfDollarQuotedStringExpr, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Passing null keeps the current Value, so Copy can replace the string but never clear it.
    /// </summary>
    public SfDollarQuotedStringExpr Copy(SfDollarQuotedString value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SfDollarQuotedStringExpr n = SfEmit.Instance.CreateDollarQuotedStringExpr(value is null ? Value : value);
      TrackCopy(n, trackerTokenSource);
      return n;
    }

    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer context to Value and builds a new node around the result.
      return SfEmit.Instance.CreateDollarQuotedStringExpr(ctx.Apply(Value));
    }

    public override LanguageServices Services
    {
      get
      {
        return SfLanguageServices.Instance;
      }
    }

    static SfDollarQuotedStringExpr()
    {
      InitToken = SfLanguageServices.InitToken;
    }

    private class NodeFactory : Factory<SfDollarQuotedStringExpr, Builder>
    {
      protected override SfDollarQuotedStringExpr CreateErrorNode(ref LocationInfo location)
      {
        return new SfDollarQuotedStringExpr(ref location);
      }

      protected override SfDollarQuotedStringExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfDollarQuotedStringExpr(text);
      }

      public override Builder CreateBuilder(SfDollarQuotedStringExpr node)
      {
        return new Builder(node);
      }
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDollarQuotedStringExpr>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SfDollarQuotedStringExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Value);
      }
      protected override SfDollarQuotedStringExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads the single member written by WriteChildren and skips the null check.
        return new SfDollarQuotedStringExpr((SfDollarQuotedString)ctx.Read(), 0);
      }
    }

    public class Builder : CompoundBuilder<SfDollarQuotedStringExpr>
    {
      /// <summary>
      /// Shares its name with the setter's implicit parameter, so the setter must write through
      /// this.value.
      /// </summary>
      private SfDollarQuotedString value;
      public Builder(SfDollarQuotedStringExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          value = origin.Value;
        }
      }

      public override int TypeId
      {
        get
        {
          return SfConstants.DollarQuotedStringExpr;
        }
      }

      public SfDollarQuotedString Value
      {
        get
        {
          return value;
        }

        set
        {
          // Here value is the incoming argument, not the field. Null is refused only when there is
          // no origin; with an origin, a null makes BuildImpl keep the origin's Value.
          if ((Origin is null) && value is null)
          {
            throw new System.ArgumentNullException(nameof(value), "Value value can't be null.");
          }
          this.value = value;
          SetModified();
        }
      }

      protected override SfDollarQuotedStringExpr BuildImpl()
      {
        if (Origin != null)
        {
          // Copies the origin with Value swapped in, or kept as it is when the stored value is
          // null.
          return Origin.Copy(value, CopyTrackerToken);
        }
        try
        {
          // Unlike the other Builders' calls, this one passes no Comments. An
          // ArgumentNullException is rethrown as GetMissingMemberException's result.
          return SfEmit.Instance.DollarQuotedStringExpr(value);
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
