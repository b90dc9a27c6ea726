/*
 * Models a syntax node that can stand wherever GPDistributedOptions is expected. It has four
 * children in order: a keyword, an opening punctuator, a sequence of GPDistributedByBody items
 * with SqlComma separators, and a closing punctuator. The internal constructors reject null
 * children through MemberValidation before storing them, and the other constructors build error or
 * text-backed nodes with no children. GetSlot presents the four children in source order and lets
 * the list fill its own slot. Copy, Replace, the nested Serializer and the nested Builder recreate
 * nodes; the Builder accepts either a whole replacement sequence or a sequence builder created on
 * demand.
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
    public class GPDistributedBy: GPDistributedOptions
  {
      public readonly SqlKeyword By;

      public readonly SqlPunctuator Lpar;

      /// <summary>
      /// Holds the list items with their separating commas. This is the only child that Copy and
      /// the Builder let a caller replace.
      /// </summary>
      public readonly Sequence<GPDistributedByBody, SqlComma> DistributedByBody;

      public readonly SqlPunctuator Rpar;

    public new const string NodeName = "DistributedBy";

    private static NodeFactory factory;

    /// <summary>
    /// The nested Serializer returns this as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723828062420L;

    /// <summary>
    /// The ternary always passes by through, because MemberValidation either returns true or
    /// throws. It runs as a constructor-initializer argument, so the check happens before the base
    /// constructor.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal  GPDistributedBy(SqlKeyword by, SqlPunctuator lpar, Sequence<GPDistributedByBody, SqlComma> distributedByBody, SqlPunctuator rpar)
        : 
        this(MemberValidation(by, lpar, distributedByBody, rpar)? by: default, lpar, distributedByBody, rpar, default(int))
    {
    }


    /// <summary>
    /// Checks the children in order and reports only the first null one, so with lpar and rpar both
    /// null the exception names Lpar. An empty but non-null sequence passes, since only null is
    /// tested.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword by, SqlPunctuator lpar, Sequence<GPDistributedByBody, SqlComma> distributedByBody, SqlPunctuator rpar)
    {
      string argumentName;
      if (by == null) argumentName = "By";
      else if (lpar == null) argumentName = "Lpar";
      else if (distributedByBody == null) argumentName = "DistributedByBody";
      else if (rpar == null) argumentName = "Rpar";
      else argumentName = null;

      if (argumentName != null)
        throw new System.ArgumentNullException(argumentName, "GPDistributedBy must not contain null members.");

      return true;
    }

    /// <summary>
    /// Stores the children without validation. The serializer's CreateObject calls this overload
    /// directly.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributedBy(SqlKeyword by, SqlPunctuator lpar, Sequence<GPDistributedByBody, SqlComma> distributedByBody, SqlPunctuator rpar, int __filler)
        :
        base(0)
    {
      this.By = by;
      this.Lpar = lpar;
      this.DistributedByBody = distributedByBody;
      this.Rpar = rpar;
    }

    /// <summary>
    /// A validating constructor that also records the source location. The chained constructor
    /// passes isError false.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal  GPDistributedBy(SqlKeyword by, SqlPunctuator lpar, Sequence<GPDistributedByBody, SqlComma> distributedByBody, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : 
        this(ref locationInfo, MemberValidation(by, lpar, distributedByBody, rpar)? by: default, lpar, distributedByBody, rpar)
    {
    }


    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributedBy(ref LocationInfo locationInfo, SqlKeyword by, SqlPunctuator lpar, Sequence<GPDistributedByBody, SqlComma> distributedByBody, SqlPunctuator rpar)
        : 
        base(ref locationInfo, false)
    {
      this.By = by;
      this.Lpar = lpar;
      this.DistributedByBody = distributedByBody;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Lets a derived type set the error flag. No children are assigned.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributedBy(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
    {
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected internal GPDistributedBy(Sequence<PlainAtom> text)
        :
        base(text)
    {
    }

    /// <summary>
    /// Builds an error node at a location by passing isError true. All four children are left null.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected internal GPDistributedBy(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, true)
    {
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributedBy(PlainAtom node)
        :
        base(node)
    {
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return GPConstants.DistributedBy; }
    }

    /// <summary>
    /// Slots 0, 1 and 3 are filled with single tokens. Slot 2 lets the sequence fill the slot
    /// itself and returns its result, so the whole list sits behind one index. Index 4 or above
    /// throws ArgumentException.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(this.By);
        case 1:
          return slot.Fill(this.Lpar);
        case 2:
          return this.DistributedByBody.Fill(ref slot);
        case 3:
          return slot.Fill(this.Rpar);
      };
      throw new System.ArgumentException("Index out of bounds");
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public static Factory<GPDistributedBy, GPDistributedBy.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Keeps By, Lpar and Rpar from this node and swaps in the given list only when it is non-null,
    /// so passing null copies the current list.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public  GPDistributedBy Copy(Sequence<GPDistributedByBody, SqlComma> distributedByBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = GPEmit.Instance.CreateDistributedBy(this.By, this.Lpar, distributedByBody ?? this.DistributedByBody, this.Rpar);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    /// <summary>
    /// Passes each child through ctx.Apply, using the two-type overload for the separated list, and
    /// rebuilds the node via GPEmit.Instance.CreateDistributedBy.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return GPEmit.Instance.CreateDistributedBy(ctx.Apply<SqlKeyword>(this.By), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<GPDistributedByBody, SqlComma>(this.DistributedByBody), ctx.Apply<SqlPunctuator>(this.Rpar));
    }
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]

        private class NodeFactory : Zenletia.Common.AST.Factory<GPDistributedBy, GPDistributedBy.Builder>
    {
        protected override GPDistributedBy CreateErrorNode(ref LocationInfo location)
        {
            return new GPDistributedBy(ref location);
        }
        protected override GPDistributedBy CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new GPDistributedBy(text);
        }
        public override GPDistributedBy.Builder CreateBuilder(GPDistributedBy node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Writes By, Lpar, the list and Rpar in that order. The list serializes itself and is read
    /// back with Sequence.Read, so CreateObject must read in exactly the same order.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPDistributedBy>
    {
        public override long Key
        {
            get { return uniqueKey;}
        }

        protected override void WriteChildren(GPDistributedBy node, SerializerContext ctx)
        {
            ctx.Write(node.By);
            ctx.Write(node.Lpar);
            node.DistributedByBody.Serialize(ctx);
            ctx.Write(node.Rpar);
        }
        protected override GPDistributedBy CreateObject(SerializerContext ctx)
        {
            return new GPDistributedBy((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<GPDistributedByBody, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), default(int));
        }
    };
    /// <summary>
    /// Holds only the list. The keyword and punctuators are not stored, so a node built without an
    /// origin passes just the list and Comments to GPEmit.Instance.DistributedBy.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    [GenerateBuilderAttribute(true, false, new Type[]{})]
    public class Builder : CompoundBuilder<GPDistributedBy>
    {
        private Sequence<GPDistributedByBody, SqlComma> distributedByBody;

        public Builder (GPDistributedBy origin = default(GPDistributedBy))
          : base(origin)
        {
            // With an origin, starts from its list, so an untouched builder rebuilds with the same
            // items.
            if (origin != null)
            {
                this.distributedByBody = origin.DistributedByBody;
            }
        }

        public override int TypeId
        {
            get { return GPConstants.DistributedBy; }
        }

        // Created on first access to DistributedByBodyBuilder from the list current at that time.
        // While it is set, BuildImpl uses its output in place of distributedByBody.
        private SequenceBuilder<GPDistributedByBody, SqlComma> distributedByBodyBuilder;
        [Zenletia.Common.AST.GenerateBuilderIgnoreAttribute(Zenletia.Common.AST.GenerateBuilderIgnoreAttribute.Kind.BuilderOnly)]
        public SequenceBuilder<GPDistributedByBody, SqlComma> DistributedByBodyBuilder
        {
            get { return distributedByBodyBuilder ?? (distributedByBodyBuilder = (this.CreateSequenceBuilder<GPDistributedByBody, SqlComma>(this.distributedByBody))); }
        }

        public Sequence<GPDistributedByBody, SqlComma> DistributedByBody
        {
            get
            {
                return this.distributedByBody;
            }

            // Discards any sequence builder, so the next DistributedByBodyBuilder access starts
            // from the new list and BuildImpl does not prefer a builder made from the old one.
            // Null is accepted here.
            set
            {
                this.distributedByBody = value;
                SetModified();
                distributedByBodyBuilder = null;
            }
        }

        // Uses the sequence builder's result when one exists, otherwise the stored list. For
        // example, after assigning DistributedByBody with no later builder access, the assigned
        // list is used. With an origin, a null list makes Copy keep the origin's list. Without an
        // origin, an ArgumentNullException from GPEmit becomes the missing-member exception.
        protected override GPDistributedBy BuildImpl()
        {
          if (this.Origin != null)
            return this.Origin.Copy(this.distributedByBodyBuilder?.Build() ?? this.distributedByBody, this.CopyTrackerToken);
          try
          {
            return GPEmit.Instance.DistributedBy(this.distributedByBodyBuilder?.Build() ?? this.distributedByBody, this.Comments);
          }
          catch (System.ArgumentNullException err)
          {
            throw this.GetMissingMemberException(err);
          }
        }
    };
  };

}
