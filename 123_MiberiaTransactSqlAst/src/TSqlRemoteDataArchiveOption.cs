/*
 * Represents a remote data archive option as a syntax-tree node with three required children (a
 * keyword, an operator and an on/off keyword) and an optional server value. The four children map
 * to slots 0 to 3 for generic traversal, and the optional one fills its slot through the Option
 * wrapper. Validating constructors reject missing required children, error constructors leave all
 * children unset, and the serializer rebuilds nodes through an unchecked constructor. Copy and
 * Replace emit new nodes. The nested Builder edits only the on/off value and the server; the
 * keyword and operator come from the origin or from the emit call.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlRemoteDataArchiveOption : TSqlCompound, ITSqlOptionSpec
  {
    public readonly TSqlKeyword Remote_Data_Archive;
    public readonly SqlOperator Equal;
    public readonly SqlOnOffKeyword OnOff;
    public readonly Option<TSqlRemoteDataArchiveServer> ServerValue;

    public const string NodeName = "RemoteDataArchiveOption";

    #region Constructors
    /// <summary>
    /// Validation covers only the three required children; serverValue is an Option and is passed
    /// through as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlRemoteDataArchiveOption(TSqlKeyword remote_Data_Archive, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlRemoteDataArchiveServer> serverValue)
      : this(MemberValidation(remote_Data_Archive, equal, onOff) ? remote_Data_Archive : null, equal, onOff, serverValue, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword remote_Data_Archive, SqlOperator equal, SqlOnOffKeyword onOff)
    {
      // Reports the first null in declaration order, so with Equal and OnOff both null the
      // exception names Equal.
      string e = remote_Data_Archive is null ? "Remote_Data_Archive" : equal is null ? "Equal" : onOff is null ? "OnOff" : null;
      if (e != null)
      {
        throw new System.ArgumentNullException(e, "TSqlRemoteDataArchiveOption must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The trailing int only distinguishes this unchecked overload, which the serializer uses to
    /// rebuild nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlRemoteDataArchiveOption(TSqlKeyword remote_Data_Archive, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlRemoteDataArchiveServer> serverValue, int __filler)
      : base(0)
    {
      Remote_Data_Archive = remote_Data_Archive;
      Equal = equal;
      OnOff = onOff;
      ServerValue = serverValue;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlRemoteDataArchiveOption(TSqlKeyword remote_Data_Archive, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlRemoteDataArchiveServer> serverValue, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(remote_Data_Archive, equal, onOff) ? remote_Data_Archive : null, equal, onOff, serverValue)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlRemoteDataArchiveOption(ref LocationInfo locationInfo, TSqlKeyword remote_Data_Archive, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlRemoteDataArchiveServer> serverValue)
      : base(ref locationInfo, false)
    {
      Remote_Data_Archive = remote_Data_Archive;
      Equal = equal;
      OnOff = onOff;
      ServerValue = serverValue;
    }

    /// <summary>
    /// This and the following error constructors assign no children, so the required fields are
    /// null on error nodes and ServerValue keeps its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlRemoteDataArchiveOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlRemoteDataArchiveOption(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlRemoteDataArchiveOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlRemoteDataArchiveOption(PlainAtom node)
      : base(node)
    {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TSqlConstants.RemoteDataArchiveOption; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Remote_Data_Archive);
        case 1:
          return slot.Fill(Equal);
        case 2:
          return slot.Fill(OnOff);
        case 3:
          // The optional child goes to Option.Fill instead of slot.Fill, so the Option wrapper
          // decides how an absent server fills the slot.
          return ServerValue.Fill(ref slot);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      // Must equal the number of indices GetSlot accepts, 0 through 3.
      get { return 4; }
    }

    #region Factory
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlRemoteDataArchiveOption, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlRemoteDataArchiveOption, Builder>
    {
      protected override TSqlRemoteDataArchiveOption CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlRemoteDataArchiveOption(ref location);
      }
      protected override TSqlRemoteDataArchiveOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlRemoteDataArchiveOption(text);
      }
      public override Builder CreateBuilder(TSqlRemoteDataArchiveOption node)
      {
        return new Builder(node);
      }
    }
    #endregion

    /// <summary>
    /// Only the on/off value and the server can change; Remote_Data_Archive and Equal are always
    /// carried over from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlRemoteDataArchiveOption Copy(OnOffKeyword? onOff = null, Option<TSqlRemoteDataArchiveServer>? serverValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A supplied onOff builds a new SqlOnOffKeyword with default comments, so the old OnOff
      // node's comments are not carried over. serverValue is nullable so that null means keep the
      // current ServerValue. Any supplied Option, even one holding no server, replaces it.
      TSqlRemoteDataArchiveOption e = TSqlEmit.Instance.CreateRemoteDataArchiveOption(
        Remote_Data_Archive,
        Equal,
        onOff.HasValue ? SqlEmit.Instance.OnOffKeyword(onOff.Value, default(Comments)) : OnOff,
        serverValue.HasValue ? serverValue.Value : ServerValue);
      TrackCopy(e, trackerTokenSource);
      return e;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, including the optional server, passes through the replacer context before a
      // new node is emitted.
      return TSqlEmit.Instance.CreateRemoteDataArchiveOption(ctx.Apply<TSqlKeyword>(Remote_Data_Archive), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlOnOffKeyword>(OnOff), ctx.Apply<TSqlRemoteDataArchiveServer>(ServerValue));
    }

    #region Serializer
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlRemoteDataArchiveOption>
    {
      
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TSqlRemoteDataArchiveOption node, SerializerContext ctx)
      {
        ctx.Write(node.Remote_Data_Archive);
        ctx.Write(node.Equal);
        ctx.Write(node.OnOff);
        // The optional server serializes itself after the three required children, matching
        // Option.Read as the last read in CreateObject.
        node.ServerValue.Serialize(ctx);
      }

      protected override TSqlRemoteDataArchiveOption CreateObject(SerializerContext ctx)
      {
        return new TSqlRemoteDataArchiveOption(
          (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), Option<TSqlRemoteDataArchiveServer>.Read(ctx), 0);
      }
    }
    #endregion


    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlRemoteDataArchiveOption>
    {
      #region Members
      /// <summary>
      /// The on/off choice is kept as a plain OnOffKeyword value, not a node, and the builder holds
      /// no keyword or operator children at all.
      /// </summary>
      OnOffKeyword onOff;
      BaseBuilder.Member<TSqlRemoteDataArchiveServer> serverValue;
      #endregion

      #region Constructors
      public Builder(TSqlRemoteDataArchiveOption origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Only the origin's OnOff kind is kept. Because BuildImpl always passes it back to Copy,
          // the rebuilt OnOff node gets default comments. The server member is set only when the
          // origin has one.
          onOff = (OnOffKeyword)origin.OnOff.Kind;
          if (origin.ServerValue.HasValue) serverValue.Value = origin.ServerValue.Value;
        }
      }
      #endregion

      public override int TypeId { get { return TSqlConstants.RemoteDataArchiveOption; } }
      public OnOffKeyword OnOff
      {
        get { return onOff; }
        set
        {
          onOff = value;
          SetModified();
        }
      }
      public TSqlRemoteDataArchiveServer ServerValue
      {
        get { return serverValue.Value; }
        // There is no null check here, unlike the required members of other builders, because the
        // server is optional.
        set { serverValue.SetValue(value, this); }
      }

      public TBuilder GetServerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlRemoteDataArchiveServer
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref serverValue);
      }

      public void SetServerValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlRemoteDataArchiveServer
      {
        serverValue.SetBuilder(builder, this);
      }

      public MemberProxy<TSqlRemoteDataArchiveServer> GetServerValueSlot()
      {
        return CreateMemberProxy(this, builder => ref builder.serverValue);
      }

      protected override TSqlRemoteDataArchiveOption BuildImpl()
      {
        if (Origin != null)
        {
          // A nested server builder, when one is set, takes precedence over the stored value. The
          // result is wrapped with Option.New, so Copy always receives a non-null serverValue and
          // replaces the origin's server, even when nothing was set.
          return Origin.Copy(onOff, Option.New(((IBuilder<TSqlRemoteDataArchiveServer>)serverValue.Builder)?.Build() ?? serverValue.Value), CopyTrackerToken);
        }
        try
        {
          // A fresh node is emitted from the on/off value, the server and the builder's Comments.
          // An ArgumentNullException from this call is turned into a missing-member exception.
          return TSqlEmit.Instance.RemoteDataArchiveOption(onOff, ((IBuilder<TSqlRemoteDataArchiveServer>)serverValue.Builder)?.Build() ?? serverValue.Value, Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
    #endregion
    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serializer.
    /// </summary>
    private const long uniqueKey = 639276723841974797L;
  }
}
