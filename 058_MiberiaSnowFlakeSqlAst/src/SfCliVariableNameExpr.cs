/*
 * Represents a syntax node made of an opening punctuator, an identifier and a closing punctuator,
 * and exposes the identifier's text as its only name. Nodes come from the validating internal
 * constructors, from Copy, Replace and the Builder through SfEmit.Instance, or from NodeFactory as
 * error nodes with no members. The three members keep a fixed order: slots 0 to 2 in GetSlot, and
 * the same order in the Serializer's writes and reads, which must stay aligned for a round trip.
 * The Builder can change only the identifier.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class SfCliVariableNameExpr : SqlExprName, ISfAst
  {
    /// <summary>
    /// Slot 0. It is null on nodes made by the error constructors, as are Name and
    /// CliVariableClose, and non-null on nodes made by the validating internal constructors.
    /// </summary>
    public readonly SfPunctuator CliVariableOpen;
    public readonly SqlIdent Name;
    public readonly SfPunctuator CliVariableClose;

    public const string NodeName = "CliVariableNameExpr";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key. Each node type in this document has its own value.
    /// </summary>
    private const long uniqueKey = 639276724022900938L;

    /// <summary>
    /// Yields exactly one entry, Name.Text. GetName below returns the same text whatever format is
    /// passed.
    /// </summary>
    public override IEnumerable<string> Names
    {
      get
      {
        yield return Name.Text;
      }
    }

    public override string GetName(NameFormat format)
    {
      return Name.Text;
    }

    /// <summary>
    /// MemberValidation runs inside the chained call, so the null check happens before any field is
    /// set. The ternary always yields cliVariableOpen, because MemberValidation either throws or
    /// returns true.
    /// </summary>
    internal SfCliVariableNameExpr(SfPunctuator cliVariableOpen, SqlIdent name, SfPunctuator cliVariableClose) : this(MemberValidation(cliVariableOpen, name, cliVariableClose) ? cliVariableOpen : null, name, cliVariableClose, 0)
    {
    }

    private static bool MemberValidation(SfPunctuator cliVariableOpen, SqlIdent name, SfPunctuator cliVariableClose)
    {
      // Picks the first null member in declaration order. For example, with name and
      // cliVariableClose both null, the exception's parameter name is "Name".
      string n = (cliVariableOpen is null) ? "CliVariableOpen" : (name is null) ? "Name" : (cliVariableClose is null) ? "CliVariableClose" : null;
      if (n != null)
      {
        throw new System.ArgumentNullException(n, "SfCliVariableNameExpr must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int argument only gives this overload a distinct signature. Serializer.CreateObject
    /// calls it with 0, so deserialized members get no null check here.
    /// </summary>
    protected SfCliVariableNameExpr(SfPunctuator cliVariableOpen, SqlIdent name, SfPunctuator cliVariableClose, int __filler) : base(0)
    {
      _ = InitToken;
      CliVariableOpen = cliVariableOpen;
      Name = name;
      CliVariableClose = cliVariableClose;
    }

    internal SfCliVariableNameExpr(SfPunctuator cliVariableOpen, SqlIdent name, SfPunctuator cliVariableClose, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cliVariableOpen, name, cliVariableClose) ? cliVariableOpen : null, name, cliVariableClose)
    {
    }

    protected SfCliVariableNameExpr(ref LocationInfo locationInfo, SfPunctuator cliVariableOpen, SqlIdent name, SfPunctuator cliVariableClose) : base(ref locationInfo, false)
    {
      _ = InitToken;
      CliVariableOpen = cliVariableOpen;
      Name = name;
      CliVariableClose = cliVariableClose;
    }

    protected SfCliVariableNameExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    protected internal SfCliVariableNameExpr(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode, and all three member fields stay null.
    /// </summary>
    protected internal SfCliVariableNameExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    protected SfCliVariableNameExpr(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    protected override int AstType
    {
      get
      {
        return SfConstants.CliVariableNameExpr;
      }
    }

    /// <summary>
    /// Indexes 0 to 2 follow source order and must match SlotCount and the Serializer's write and
    /// read order. Any other index throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(CliVariableOpen);
        case 1:
          return slot.Fill(Name);
        case 2:
          return slot.Fill(CliVariableClose);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }

    public static Factory<SfCliVariableNameExpr, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Only Name can be swapped, and the punctuators are reused as they are. A null name keeps the
    /// current one, so Copy cannot clear it.
    /// </summary>
    public SfCliVariableNameExpr Copy(SqlIdent name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SfCliVariableNameExpr n = SfEmit.Instance.CreateCliVariableNameExpr(CliVariableOpen, name is null ? Name : name, CliVariableClose);
      TrackCopy(n, trackerTokenSource);
      return n;
    }

    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer context to each of the three members in slot order, then builds a new
      // node from the results through SfEmit.Instance.
      return SfEmit.Instance.CreateCliVariableNameExpr(ctx.Apply(CliVariableOpen), ctx.Apply(Name), ctx.Apply(CliVariableClose));
    }

    public override LanguageServices Services
    {
      get
      {
        return SfLanguageServices.Instance;
      }
    }

    static SfCliVariableNameExpr()
    {
      InitToken = SfLanguageServices.InitToken;
    }

    private class NodeFactory : Factory<SfCliVariableNameExpr, Builder>
    {
      protected override SfCliVariableNameExpr CreateErrorNode(ref LocationInfo location)
      {
        return new SfCliVariableNameExpr(ref location);
      }

      protected override SfCliVariableNameExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfCliVariableNameExpr(text);
      }

      public override Builder CreateBuilder(SfCliVariableNameExpr node)
      {
        return new Builder(node);
      }
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCliVariableNameExpr>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SfCliVariableNameExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.CliVariableOpen);
        ctx.Write(node.Name);
        ctx.Write(node.CliVariableClose);
      }
      protected override SfCliVariableNameExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads back in the order WriteChildren wrote: open punctuator, identifier, close
        // punctuator.
        return new SfCliVariableNameExpr((SfPunctuator)ctx.Read(), (SqlIdent)ctx.Read(), (SfPunctuator)ctx.Read(), 0);
      }
    }

    public class Builder : CompoundBuilder<SfCliVariableNameExpr>
    {
      /// <summary>
      /// Starts as the origin's Name, or null when the builder has no origin.
      /// </summary>
      private SqlIdent name;
      public Builder(SfCliVariableNameExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          name = origin.Name;
        }
      }

      public override int TypeId
      {
        get
        {
          return SfConstants.CliVariableNameExpr;
        }
      }

      public SqlIdent Name
      {
        get
        {
          return name;
        }

        set
        {
          // Null is refused only when there is no origin. With an origin, a null Name is allowed,
          // and BuildImpl's Copy then keeps the origin's Name.
          if ((Origin is null) && value is null)
          {
            throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
          }
          name = value;
          SetModified();
        }
      }

      protected override SfCliVariableNameExpr BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(name, CopyTrackerToken);
        }
        try
        {
          // Without an origin, only name and Comments are passed. An ArgumentNullException from
          // this call is rethrown as the exception GetMissingMemberException builds from it.
          return SfEmit.Instance.CliVariableNameExpr(name, Comments);
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
