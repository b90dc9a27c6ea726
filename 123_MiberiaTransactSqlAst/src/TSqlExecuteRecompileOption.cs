/*
 * Models the RECOMPILE option of an EXECUTE WITH clause as an immutable node whose single child is
 * the keyword token. Internal constructors reject a null keyword and delegate to protected ones
 * that store it, and error constructors build placeholder nodes from a location or raw text. Slot
 * access, copying, replacement and serialization each handle just that one child. The nested
 * Builder carries no members of its own and passes only comments to the emitter.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast;

public class TSqlExecuteRecompileOption : TSqlExecuteWithOption
{
    public readonly TSqlKeyword Recompile;

    #region Constructors

    /// <summary>
    /// Validation runs inside the chaining expression before the storing constructor; it either
    /// throws or returns true, so the keyword passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlExecuteRecompileOption(TSqlKeyword recompile)
        : this(MemberValidation(recompile) ? recompile : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword recompile)
    {
      var e = recompile == null ? "Recompile" : null;
      if (e != null) throw new System.ArgumentNullException(e, "TSqlExecuteRecompileOption must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter is unused and only separates this overload. It stores the keyword without
    /// validation, and it is the one the serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteRecompileOption(TSqlKeyword recompile, int __filler)
        : base(0)
    {
      Recompile = recompile;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlExecuteRecompileOption(TSqlKeyword recompile, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(recompile) ? recompile : null)
    {
    }

    /// <summary>
    /// Records source location info and marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteRecompileOption(ref LocationInfo locationInfo, TSqlKeyword recompile)
        : base(ref locationInfo, false)
    {
      Recompile = recompile;
    }

    /// <summary>
    /// This and the following constructors leave Recompile unset, so it is null on the nodes they
    /// create; the location-only form always sets the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteRecompileOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlExecuteRecompileOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlExecuteRecompileOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExecuteRecompileOption(PlainAtom node) : base(node)
    {
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.ExecuteRecompileOption;

    /// <summary>
    /// Index 0 is the keyword and any other index throws, in line with the SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
          case 0:
              return slot.Fill(Recompile);

          default:
              throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlExecuteRecompileOption, Builder>
    {
        protected override TSqlExecuteRecompileOption CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlExecuteRecompileOption(ref location);
        }

        protected override TSqlExecuteRecompileOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlExecuteRecompileOption(text);
        }

        public override Builder CreateBuilder(TSqlExecuteRecompileOption node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The factory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlExecuteRecompileOption, Builder> Factory => factory ?? (factory = new NodeFactory());
    private static Factory<TSqlExecuteRecompileOption, Builder> factory;

    public const string NodeName = "ExecuteRecompileOption";
    private const long uniqueKey = 639276723842289851L;

    #region Copy and Replace

    /// <summary>
    /// Rebuilds the node through the emitter from the current keyword and registers the copy with
    /// the tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlExecuteRecompileOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copiedNode = TSqlEmit.Instance.CreateExecuteRecompileOption(Recompile);
      TrackCopy(copiedNode, trackerTokenSource);
      return copiedNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateExecuteRecompileOption(ctx.Apply(Recompile));
    }

    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlExecuteRecompileOption>
    {
      public override long Key => TSqlExecuteRecompileOption.uniqueKey;

      /// <summary>
      /// Only one child is written, and CreateObject reads that one back through the unvalidated
      /// constructor.
      /// </summary>
      protected override void WriteChildren(TSqlExecuteRecompileOption node, SerializerContext ctx)
      {
        ctx.Write<TSqlKeyword>(node.Recompile);
      }

      protected override TSqlExecuteRecompileOption CreateObject(SerializerContext ctx)
      {
        return new TSqlExecuteRecompileOption((TSqlKeyword) ctx.Read(), 0);
      }
    }
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlExecuteRecompileOption>
    {
        public override int TypeId => TSqlConstants.ExecuteRecompileOption;

        /// <summary>
        /// Nothing is copied from the origin, because the builder has no editable members.
        /// </summary>
        public Builder(TSqlExecuteRecompileOption origin = null) : base(origin)
        {
        }

        /// <summary>
        /// With an origin, the result is a tracked copy of it. Otherwise the emitter receives only
        /// the comments, so no keyword comes from the builder, and an ArgumentNullException is
        /// rethrown as a missing-member exception.
        /// </summary>
        protected override TSqlExecuteRecompileOption BuildImpl()
        {
          if (Origin != null)
          {
            return Origin.Copy(CopyTrackerToken);
          }
          try
          {
            return TSqlEmit.Instance.ExecuteRecompileOption(Comments);
          }
          catch (System.ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
    }
    #endregion
}
