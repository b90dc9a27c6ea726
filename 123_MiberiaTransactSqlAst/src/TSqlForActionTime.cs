/*
 * Represents a FOR action-time keyword as a syntax node with a single child slot holding that
 * keyword. The internal constructors validate their input and reject a null keyword, the
 * serializer rebuilds through an unchecked overload, and Copy and Replace emit new nodes through
 * TSqlEmit. Every instance constructor reads a static token taken from TSqlLanguageServices. The
 * nested Builder keeps no members; it only copies an existing node or asks TSqlEmit for a new one
 * carrying its comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
  public class TSqlForActionTime : SqlActionTime, ITSqlAst
  {
    public const string NodeName = "ForActionTime";
    /// <summary>
    /// The token is assigned once in the static constructor; the instance constructors read it and
    /// discard the value.
    /// </summary>
    private static readonly Nil InitToken;

    public readonly SqlKeyword For;

    /// <summary>
    /// MemberValidation runs in the chained call's arguments, so a null keyword throws
    /// ArgumentNullException named "For" before the base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlForActionTime(
      SqlKeyword @for
    ) : this(
      MemberValidation(@for) ? @for : null,
      0
    ) {}

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(
      SqlKeyword @for
    )
    {
      string paramName = null;
      if (@for == null) paramName = "For";

      if (paramName != null)
        throw new ArgumentNullException(paramName, nameof(TSqlForActionTime) + " must not contain null members.");

      return true;
    }

    /// <summary>
    /// The int only distinguishes this unchecked overload from the validating one; the serializer's
    /// CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlForActionTime(
      SqlKeyword @for,
      int __filler
    ) : base(0)
    {
      _ = InitToken;
      For = @for;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlForActionTime(
      SqlKeyword @for,
      ref LocationInfo locationInfo
    ) : this(
      ref locationInfo,
      MemberValidation(@for) ? @for : null
    ) {}

    /// <summary>
    /// This builds a normal node with a location and passes false as the error flag, whereas the
    /// location-only constructor below passes true to mark an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlForActionTime(
      ref LocationInfo locationInfo,
      SqlKeyword @for
    ) : base(ref locationInfo, false)
    {
      _ = InitToken;
      For = @for;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlForActionTime(
      ref LocationInfo locationInfo, bool isError
    ) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlForActionTime(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlForActionTime(
      ref LocationInfo locationInfo
    ) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlForActionTime(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get {return TSqlConstants.ForActionTime;}
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Only index 0 exists, matching a SlotCount of 1; any other index throws.
      if (index == 0) return slot.Fill(For);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get {return 1;}
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlForActionTime, Builder> Factory
    {
      get {return factory ??= new NodeFactory();}
    }
    static NodeFactory factory;

    /// <summary>
    /// No member can be replaced, so the copy always carries the same For keyword as this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlForActionTime Copy(
      ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var result = TSqlEmit.Instance.CreateForActionTime(For);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateForActionTime(
        ctx.Apply(For)
      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get {return TSqlLanguageServices.Instance;}
    }

    /// <summary>
    /// Reading TSqlLanguageServices.InitToken here makes that type's static initialisation happen
    /// before any node of this type is constructed.
    /// </summary>
    static TSqlForActionTime()
    {
      InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlForActionTime, Builder>
    {
      protected override TSqlForActionTime CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlForActionTime(ref location);
      }

      protected override TSqlForActionTime CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new TSqlForActionTime(text);
      }

      public override Builder CreateBuilder(TSqlForActionTime node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlForActionTime>
    {
      public override long Key
      {
        get {return uniqueKey;}
      }

      protected override void WriteChildren(
        TSqlForActionTime node, SerializerContext ctx)
      {
        // The single child written here is the one that CreateObject reads back.
        ctx.Write(node.For);
      }

      protected override TSqlForActionTime CreateObject(
        SerializerContext ctx)
      {
        return new TSqlForActionTime(
          (SqlKeyword)ctx.Read(),
          0
        );
      }
    }

    private const long uniqueKey = 639276723842428404;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlForActionTime>
    {
      /// <summary>
      /// No member state is kept, so an origin is the only source of content.
      /// </summary>
      public Builder(TSqlForActionTime origin = null)
        : base(origin) {}

      public override int TypeId
      {
        get {return TSqlConstants.ForActionTime;}
      }

      protected override TSqlForActionTime BuildImpl()
      {
        var origin = Origin;
        // With an origin, the node is simply copied. Otherwise TSqlEmit builds one from the
        // builder's comments, and a null-argument failure becomes the missing-member exception.
        if (origin != null)
          return origin.Copy(
            CopyTrackerToken);
        try
        {
          return TSqlEmit.Instance.ForActionTime(
            Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
