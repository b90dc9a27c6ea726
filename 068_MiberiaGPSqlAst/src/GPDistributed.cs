/*
 * Models a syntax node made of a keyword child and an options child, both held in readonly fields
 * that are set only in constructors. The internal constructors first run MemberValidation, which
 * throws for a null child, and then chain to protected constructors that store the fields. The
 * other constructors build error or text-backed nodes with no children, and NodeFactory uses them.
 * GetSlot and SlotCount expose the two children by index for generic traversal. Copy and Replace
 * make new nodes through GPEmit.Instance, the nested Serializer writes and reads the children in
 * slot order, and the nested Builder collects a replacement options child before producing a node.
 */
using Zenletia.Common;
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
    public class GPDistributed: Miberia.AnsiSql.AST.SqlCompound, Miberia.AnsiSql.AST.ISqlCreateTableOption, Miberia.AnsiSql.AST.ISqlCreateTableProperty, Miberia.AnsiSql.AST.ISqlDdlOption, Miberia.AnsiSql.AST.ISqlViewOption, IGPExternalTableOption, IGPCompound, IGPAst
  {
      public readonly GPKeyword Distributed;

      public readonly GPDistributedOptions DistributedOption;

    /// <summary>
    /// Every constructor reads this static field so that its initializer, which reads
    /// GPLanguageServices.InitToken, has run before any node exists. Without a static constructor,
    /// the runtime only guarantees field initializers once a static field is touched.
    /// </summary>
    private static readonly Nil InitToken = GPLanguageServices.InitToken;

    public new const string NodeName = "Distributed";

    private static NodeFactory factory;

    /// <summary>
    /// The nested Serializer returns this as its Key, so changing it changes how serialized
    /// instances of this node are identified.
    /// </summary>
    private const long uniqueKey = 639276723828060094L;

    /// <summary>
    /// Validation runs as a constructor-initializer argument, so a null child throws before any
    /// base constructor runs. The ternary always yields distributed, because MemberValidation
    /// either returns true or throws. The trailing default(int) only selects the storing overload.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal  GPDistributed(GPKeyword distributed, GPDistributedOptions distributedOption)
        : 
        this(MemberValidation(distributed, distributedOption)? distributed: default, distributedOption, default(int))
    {
    }


    /// <summary>
    /// Checks the children in declaration order and names only the first null one, so
    /// MemberValidation(null, null) throws ArgumentNullException with parameter name Distributed.
    /// It returns true otherwise, so that it can sit inside a conditional expression.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(GPKeyword distributed, GPDistributedOptions distributedOption)
    {
      string argumentName;
      if (distributed == null) argumentName = "Distributed";
      else if (distributedOption == null) argumentName = "DistributedOption";
      else argumentName = null;

      if (argumentName != null)
        throw new System.ArgumentNullException(argumentName, "GPDistributed must not contain null members.");

      return true;
    }

    /// <summary>
    /// Stores the children without checking them. The serializer's CreateObject calls this overload
    /// directly, so values read back are not validated here.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributed(GPKeyword distributed, GPDistributedOptions distributedOption, int __filler)
        :
        base(0)
    {
      _ = InitToken;
      this.Distributed = distributed;
      this.DistributedOption = distributedOption;
    }

    /// <summary>
    /// Does the same validation as the first constructor but keeps the source location. The chained
    /// constructor passes isError false to the base.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal  GPDistributed(GPKeyword distributed, GPDistributedOptions distributedOption, ref LocationInfo locationInfo)
        : 
        this(ref locationInfo, MemberValidation(distributed, distributedOption)? distributed: default, distributedOption)
    {
    }


    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributed(ref LocationInfo locationInfo, GPKeyword distributed, GPDistributedOptions distributedOption)
        : 
        base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Distributed = distributed;
      this.DistributedOption = distributedOption;
    }

    /// <summary>
    /// Lets a derived type choose the error flag. No children are assigned, so both fields stay
    /// null.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributed(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// NodeFactory.CreateErrorNode uses this to build a node from raw text. Both children remain
    /// null.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected internal GPDistributed(Sequence<PlainAtom> text)
        :
        base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Builds an error node at a location by passing isError true. Both children stay null, so code
    /// handling such nodes cannot assume Distributed or DistributedOption is set.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected internal GPDistributed(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected GPDistributed(PlainAtom node)
        :
        base(node)
    {
      _ = InitToken;
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return GPLanguageServices.Instance; }
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return GPConstants.Distributed; }
    }

    /// <summary>
    /// Maps slot indexes to children in source order: 0 fills the keyword and 1 fills the options.
    /// Any other index, for example 2, throws ArgumentException. This must stay in step with
    /// SlotCount.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(this.Distributed);
        case 1:
          return slot.Fill(this.DistributedOption);
      };
      throw new System.ArgumentException("Index out of bounds");
    }

    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    /// <summary>
    /// The factory is created on first access and cached in the static field, so later callers get
    /// the same NodeFactory.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public static Factory<GPDistributed, GPDistributed.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Reuses the original keyword and substitutes the options child only when one is given, so
    /// Copy() with no arguments produces a new node with the same two children. The new node and
    /// token source are then handed to TrackCopy.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    public  GPDistributed Copy(GPDistributedOptions distributedOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = GPEmit.Instance.CreateDistributed(this.Distributed, distributedOption ?? this.DistributedOption);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    /// <summary>
    /// Rebuilds the node from each child passed through ctx.Apply, keyword first and then options.
    /// The result comes from GPEmit.Instance.CreateDistributed, not from a constructor.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return GPEmit.Instance.CreateDistributed(ctx.Apply<GPKeyword>(this.Distributed), ctx.Apply<GPDistributedOptions>(this.DistributedOption));
    }
    /// <summary>
    /// Supplies the shared Factory property with error nodes, made either from a location or from
    /// raw text, and with builders for existing nodes.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]

        private class NodeFactory : Zenletia.Common.AST.Factory<GPDistributed, GPDistributed.Builder>
    {
        protected override GPDistributed CreateErrorNode(ref LocationInfo location)
        {
            return new GPDistributed(ref location);
        }
        protected override GPDistributed CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new GPDistributed(text);
        }
        public override GPDistributed.Builder CreateBuilder(GPDistributed node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Children are written keyword first, then
    /// options, and CreateObject casts the reads in that same order, so reordering one side alone
    /// would make a cast fail on read.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPDistributed>
    {
        public override long Key
        {
            get { return uniqueKey;}
        }

        protected override void WriteChildren(GPDistributed node, SerializerContext ctx)
        {
            ctx.Write(node.Distributed);
            ctx.Write(node.DistributedOption);
        }
        protected override GPDistributed CreateObject(SerializerContext ctx)
        {
            return new GPDistributed((GPKeyword)ctx.Read(), (GPDistributedOptions)ctx.Read(), default(int));
        }
    };
    /// <summary>
    /// Mutable builder that tracks only the options child. The keyword is not held here, so
    /// building without an origin passes only the options and Comments to
    /// GPEmit.Instance.Distributed.
    /// </summary>
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    [GenerateBuilderAttribute(true, false, new Type[]{})]
    public class Builder : CompoundBuilder<GPDistributed>
    {
        private Member<GPDistributedOptions> distributedOption;

        // With an origin, starts from that node's options child, so an unchanged builder
        // reproduces the same options.
        public Builder (GPDistributed origin = default(GPDistributed))
          : base(origin)
        {
            if (origin != null)
            {
                this.distributedOption.Value = origin.DistributedOption;
            }
        }

        public override int TypeId
        {
            get { return GPConstants.Distributed; }
        }

        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        [GenerateBuilderIgnoreAttribute(GenerateBuilderIgnoreAttribute.Kind.BuilderOnly)]
        public GPDistributedOptions DistributedOption
        {
            get
            {
                return this.distributedOption.Value;
            }
            // Null is rejected at assignment with ArgumentNullException, so a bad value surfaces
            // where it is set and not later.
            set
            {
                this.distributedOption.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DistributedOption value can't be null."), this);
            }
        }


        [GenerateBuilderIgnoreAttribute(GenerateBuilderIgnoreAttribute.Kind.BuilderOnly)]
        public TBuilder GetDistributedOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : GPDistributedOptions
            where TBuilder : BaseBuilder, IAstBuilder<TNode> 
        {
            return GetBuilder<GPDistributedOptions, TNode, TBuilder>(factory, ref this.distributedOption);
        }
        [GenerateBuilderIgnoreAttribute(GenerateBuilderIgnoreAttribute.Kind.BuilderOnly)]
        public void SetDistributedOptionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : GPDistributedOptions
        {
            this.distributedOption.SetBuilder(builder, this);
        }
        // The proxy is bound to the distributedOption field by reference, so writes through it
        // change this builder's own member.
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        public MemberProxy<GPDistributedOptions> GetDistributedOptionSlot()
        {
          return CreateMemberProxy<Builder, GPDistributedOptions>(this, _ => ref _.distributedOption);
        }

        // With an origin, copies it with the current options value; if that value is null, Copy
        // keeps the origin's options. Without an origin, it creates a fresh node and turns an
        // ArgumentNullException from GPEmit into the builder's missing-member exception.
        protected override GPDistributed BuildImpl()
        {
          if (this.Origin != null)
            return this.Origin.Copy(this.distributedOption.GetValue(), this.CopyTrackerToken);
          try
          {
            return GPEmit.Instance.Distributed(this.distributedOption.GetValue(), this.Comments);
          }
          catch (System.ArgumentNullException err)
          {
            throw this.GetMissingMemberException(err);
          }
        }
    };
  };

}
