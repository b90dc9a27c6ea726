/*
 * Models a syntax node made of two keyword children, Parallel followed by Retrieve, held in
 * readonly fields. The internal constructors reject a null keyword through MemberValidation before
 * storing; the remaining constructors create error or text-backed nodes with no children for
 * NodeFactory. GetSlot exposes the keywords as slots 0 and 1 for generic traversal, and the nested
 * Serializer writes and reads them in that order. Neither child can be edited, so Copy and the
 * nested Builder take no child arguments and only recreate the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPParallelRetrieve: GPCompound, IGPAst
  {
      public readonly SqlKeyword Parallel;

      public readonly SqlKeyword Retrieve;

    public new const string NodeName = "ParallelRetrieve";

    private static NodeFactory factory;

    /// <summary>
    /// The nested Serializer returns this as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723828058307L;

    /// <summary>
    /// The ternary always yields parallel, because MemberValidation returns true or throws. It runs
    /// before the base constructor, so a null keyword never reaches the fields.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal  GPParallelRetrieve(SqlKeyword parallel, SqlKeyword retrieve)
        : 
        this(MemberValidation(parallel, retrieve)? parallel: default, retrieve, default(int))
    {
    }


    /// <summary>
    /// Reports only the first null keyword, so with both null the exception names Parallel.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword parallel, SqlKeyword retrieve)
    {
      string argumentName;
      if (parallel == null) argumentName = "Parallel";
      else if (retrieve == null) argumentName = "Retrieve";
      else argumentName = null;

      if (argumentName != null)
        throw new System.ArgumentNullException(argumentName, "GPParallelRetrieve must not contain null members.");

      return true;
    }

    /// <summary>
    /// Stores both keywords unchecked. The serializer's CreateObject calls this overload directly.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPParallelRetrieve(SqlKeyword parallel, SqlKeyword retrieve, int __filler)
        :
        base(0)
    {
      this.Parallel = parallel;
      this.Retrieve = retrieve;
    }

    /// <summary>
    /// A validating constructor that also keeps the source location. The chained constructor passes
    /// isError false.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal  GPParallelRetrieve(SqlKeyword parallel, SqlKeyword retrieve, ref LocationInfo locationInfo)
        : 
        this(ref locationInfo, MemberValidation(parallel, retrieve)? parallel: default, retrieve)
    {
    }


    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPParallelRetrieve(ref LocationInfo locationInfo, SqlKeyword parallel, SqlKeyword retrieve)
        : 
        base(ref locationInfo, false)
    {
      this.Parallel = parallel;
      this.Retrieve = retrieve;
    }

    /// <summary>
    /// Lets a derived type choose the error flag. The keywords stay null.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPParallelRetrieve(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
    {
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected internal GPParallelRetrieve(Sequence<PlainAtom> text)
        :
        base(text)
    {
    }

    /// <summary>
    /// Builds an error node at a location by passing isError true. Both keywords are left null.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected internal GPParallelRetrieve(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, true)
    {
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPParallelRetrieve(PlainAtom node)
        :
        base(node)
    {
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return GPConstants.ParallelRetrieve; }
    }

    /// <summary>
    /// Index 0 is Parallel and 1 is Retrieve. Index 2 or any other value throws ArgumentException,
    /// matching a SlotCount of 2.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(this.Parallel);
        case 1:
          return slot.Fill(this.Retrieve);
      };
      throw new System.ArgumentException("Index out of bounds");
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public static Factory<GPParallelRetrieve, GPParallelRetrieve.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Always reuses both keywords; only the token source given to TrackCopy varies, so the copy
    /// has the same children as this node.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public  GPParallelRetrieve Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = GPEmit.Instance.CreateParallelRetrieve(this.Parallel, this.Retrieve);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    /// <summary>
    /// Passes each keyword through ctx.Apply and rebuilds the node via
    /// GPEmit.Instance.CreateParallelRetrieve, so a replacement can change either token.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return GPEmit.Instance.CreateParallelRetrieve(ctx.Apply<SqlKeyword>(this.Parallel), ctx.Apply<SqlKeyword>(this.Retrieve));
    }
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]

        private class NodeFactory : Zenletia.Common.AST.Factory<GPParallelRetrieve, GPParallelRetrieve.Builder>
    {
        protected override GPParallelRetrieve CreateErrorNode(ref LocationInfo location)
        {
            return new GPParallelRetrieve(ref location);
        }
        protected override GPParallelRetrieve CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new GPParallelRetrieve(text);
        }
        public override GPParallelRetrieve.Builder CreateBuilder(GPParallelRetrieve node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. CreateObject reads and casts two keywords in
    /// the order WriteChildren wrote them, Parallel first.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPParallelRetrieve>
    {
        public override long Key
        {
            get { return uniqueKey;}
        }

        protected override void WriteChildren(GPParallelRetrieve node, SerializerContext ctx)
        {
            ctx.Write(node.Parallel);
            ctx.Write(node.Retrieve);
        }
        protected override GPParallelRetrieve CreateObject(SerializerContext ctx)
        {
            return new GPParallelRetrieve((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default(int));
        }
    };
    /// <summary>
    /// Builder with no members of its own, since the node has no replaceable child.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    [GenerateBuilderAttribute(true, false, new Type[]{})]
    public class Builder : CompoundBuilder<GPParallelRetrieve>
    {
        public Builder (GPParallelRetrieve origin = default(GPParallelRetrieve))
          : base(origin)
        {
        }

        public override int TypeId
        {
            get { return GPConstants.ParallelRetrieve; }
        }

        // With an origin, copies that node. Otherwise GPEmit.Instance.ParallelRetrieve builds a
        // node from Comments alone, and an ArgumentNullException from it is turned into the
        // missing-member exception.
        protected override GPParallelRetrieve BuildImpl()
        {
          if (this.Origin != null)
            return this.Origin.Copy(this.CopyTrackerToken);
          try
          {
            return GPEmit.Instance.ParallelRetrieve(this.Comments);
          }
          catch (System.ArgumentNullException err)
          {
            throw this.GetMissingMemberException(err);
          }
        }
    };
  };

}
