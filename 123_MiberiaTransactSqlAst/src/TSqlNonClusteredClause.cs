/*
 * Represents an optional NONCLUSTERED keyword as a syntax tree node with one slot, and supports
 * building, copying, rewriting and serializing it. Nodes come from constructors that either carry
 * the keyword option or mark an error. Copy and Replace produce new nodes through
 * TSqlEmit.Instance rather than by calling a constructor. The nested Builder collects a nullable
 * flag and turns it into a node, either by copying an origin node or by emitting a fresh one. The
 * nested Serializer writes the single child and reads it back in the same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlNonClusteredClause : TSqlCompound
  {

    /// <summary>
    /// Empty when the keyword is absent. The error-node constructors never assign it, so on error
    /// nodes it keeps its default.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<TSqlKeyword> Nonclustered;
    public const string NodeName = "NonClusteredClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation()
    {
      // argumentName starts as null and nothing sets it, so the check never throws and the method
      // returns true. The constructors that call it therefore pass their argument through
      // unchanged.
      string argumentName = null;
      if (argumentName != null)
      {
        throw new ArgumentNullException(argumentName, "TSqlNonClusteredClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Runs MemberValidation inside the conditional before delegating. The trailing 0 selects the
    /// protected constructor with the __filler parameter, whose different signature keeps this
    /// constructor from calling itself.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlNonClusteredClause(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered) : this(MemberValidation() ? nonclustered : default, 0) { }

    /// <summary>
    /// Location-carrying variant that forwards to the protected constructor, which hands the
    /// location to the base as a non-error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlNonClusteredClause(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? nonclustered : default) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredClause(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, int __filler) : base(0)
    {
      this.Nonclustered = nonclustered;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<TSqlKeyword> nonclustered) : base(ref locationInfo, false)
    {
      this.Nonclustered = nonclustered;
    }

    /// <summary>
    /// Takes an explicit error flag and never assigns Nonclustered. Subclasses reach the base
    /// through this constructor for both error and location-only nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlNonClusteredClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a location, with Nonclustered left at its default. NodeFactory uses it through
    /// CreateErrorNode.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlNonClusteredClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredClause(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.NonClusteredClause; } }

    /// <summary>
    /// Index 0 returns the keyword option. Any other index, including a negative one, throws
    /// ArgumentException, so this must stay in step with SlotCount.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0)
      {
        return this.Nonclustered.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Supplies this type's error nodes and builders to the generic Factory base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlNonClusteredClause, TSqlNonClusteredClause.Builder>
    {
      protected override TSqlNonClusteredClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new TSqlNonClusteredClause(ref location);
      }
      protected override TSqlNonClusteredClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new TSqlNonClusteredClause(text);
      }

      public override TSqlNonClusteredClause.Builder CreateBuilder(TSqlNonClusteredClause node)
      {
        return new TSqlNonClusteredClause.Builder(node);
      }
    }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static TSqlNonClusteredClause.NodeFactory factory = null;


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TSqlNonClusteredClause, Builder> Factory
    {
      get
      {
        if (factory == null)
        {
            factory = new NodeFactory();
        }
        return factory;
      }
    }

    /// <summary>
    /// A null nonclustered argument keeps the keyword as it is. See CopyNonClusteredClause for how
    /// true and false are mapped.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlNonClusteredClause Copy(bool? nonclustered = default(bool?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return this.CopyNonClusteredClause(nonclustered, trackerTokenSource);
    }

    /// <summary>
    /// Virtual so that a subclass can return its own type and keep its extra members when copied
    /// through the base Copy. For example, on a node holding the keyword, Copy(false) emits an
    /// empty option, Copy(true) emits Keyword.Nonclustered, and Copy() reuses the current option.
    /// The result and the token source are then passed to TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected virtual TSqlNonClusteredClause CopyNonClusteredClause(bool? nonclustered, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      var ret = TSqlEmit.Instance.CreateNonClusteredClause(nonclustered == null ? this.Nonclustered : (nonclustered.Value ? (TSqlKeyword)Keyword.Nonclustered : Zenletia.Common.AST.Option.Empty));
      base.TrackCopy(ret, trackerTokenSource);
      return ret;
    }

    /// <summary>
    /// Emits a new node whose keyword option has first gone through the replacer context.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateNonClusteredClause(ctx.Apply(this.Nonclustered));
    }




    /// <summary>
    /// Exported as an ISerializerDelegate. CreateObject reads the keyword option in the order
    /// WriteChildren writes it, so changing one means changing the other.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlNonClusteredClause>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(TSqlNonClusteredClause node, SerializerContext ctx)
      {
        node.Nonclustered.Serialize(ctx);
      }

      protected override TSqlNonClusteredClause CreateObject(SerializerContext ctx)
      {
        return new TSqlNonClusteredClause(Zenletia.Common.AST.Option<TSqlKeyword>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// The constructor copies only whether the keyword is present. The flag becomes true when
    /// origin has the keyword and otherwise stays null, which Copy treats as keeping the origin's
    /// value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlNonClusteredClause>
    {
      public Builder(TSqlNonClusteredClause origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Nonclustered.HasValue)
          {
            this.nonclustered = origin.Nonclustered.HasValue;
          }
        }
      }

      public override int TypeId { get { return TSqlConstants.NonClusteredClause; } }
      /// <summary>
      /// Every assignment, including one that sets the same value, calls SetModified.
      /// </summary>
      public bool? Nonclustered { get { return nonclustered; } set { nonclustered = value;
          this.SetModified();
        } }

      /// <summary>
      /// With an origin, the builder copies it so members it does not change survive. Otherwise it
      /// emits a fresh node with the builder's comments and turns an ArgumentNullException from
      /// emitting into the builder's missing-member exception.
      /// </summary>
      protected override TSqlNonClusteredClause BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.nonclustered, this.CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.NonClusteredClause(this.nonclustered, this.Comments);
        }
        catch (ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }

      private bool? nonclustered;
    }
    private const long uniqueKey = 639276723842035192;
  }
}
