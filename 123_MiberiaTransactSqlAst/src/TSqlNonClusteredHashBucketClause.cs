/*
 * Extends the NONCLUSTERED clause node with an optional hash bucket clause, giving a syntax tree
 * node with two slots. Construction, slot access, rewriting and serialization mirror the base
 * clause, each handling the keyword option first and the hash bucket option second.
 * CopyNonClusteredClause is overridden, so a copy made through the base Copy keeps this type and
 * its hash bucket clause. The nested Builder holds the keyword as a nullable flag and the hash
 * bucket clause as a member that can hold either a finished node or a nested builder. When
 * building, it prefers the nested builder's result.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlNonClusteredHashBucketClause : Miberia.Transact.Sql.Ast.TSqlNonClusteredClause
  {

    /// <summary>
    /// Empty when no hash bucket clause is present. Error nodes leave it at its default.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<TSqlHashBucketClause> HashBucketClause;
    public const string NodeName = "NonClusteredHashBucketClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation()
    {
      // argumentName is never set, so this always returns true and the calling constructors pass
      // the keyword through unchanged.
      string argumentName = null;
      if (argumentName != null)
      {
        throw new ArgumentNullException(argumentName, "TSqlNonClusteredHashBucketClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// After MemberValidation, the trailing 0 picks the protected constructor with __filler. That
    /// constructor hands the keyword to the base and stores the hash bucket option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlNonClusteredHashBucketClause(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Zenletia.Common.AST.Option<TSqlHashBucketClause> hashBucketClause) : this(MemberValidation() ? nonclustered : default, hashBucketClause, 0) { }

    /// <summary>
    /// Location-carrying variant. The protected constructor it reaches passes the keyword to the
    /// base as a non-error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlNonClusteredHashBucketClause(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Zenletia.Common.AST.Option<TSqlHashBucketClause> hashBucketClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? nonclustered : default, hashBucketClause) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredHashBucketClause(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Zenletia.Common.AST.Option<TSqlHashBucketClause> hashBucketClause, int __filler) : base(nonclustered, 0)
    {
      this.HashBucketClause = hashBucketClause;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredHashBucketClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Zenletia.Common.AST.Option<TSqlHashBucketClause> hashBucketClause) : base(ref locationInfo, nonclustered)
    {
      this.HashBucketClause = hashBucketClause;
    }

    /// <summary>
    /// Leaves both members at their defaults and forwards the error flag to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredHashBucketClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlNonClusteredHashBucketClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a location, which NodeFactory creates through CreateErrorNode.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlNonClusteredHashBucketClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlNonClusteredHashBucketClause(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.NonClusteredHashBucketClause; } }

    /// <summary>
    /// Slot 0 is the keyword and slot 1 is the hash bucket clause, matching SlotCount of 2. Any
    /// other index throws ArgumentException; a caller asking for index 2, for example, gets the
    /// exception.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0)
      {
        return this.Nonclustered.Fill(ref slot);
      }
      if (index == 1)
      {
        return this.HashBucketClause.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Supplies this type's error nodes and builders to the generic Factory base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlNonClusteredHashBucketClause, TSqlNonClusteredHashBucketClause.Builder>
    {
      protected override TSqlNonClusteredHashBucketClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new TSqlNonClusteredHashBucketClause(ref location);
      }
      protected override TSqlNonClusteredHashBucketClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new TSqlNonClusteredHashBucketClause(text);
      }

      public override TSqlNonClusteredHashBucketClause.Builder CreateBuilder(TSqlNonClusteredHashBucketClause node)
      {
        return new TSqlNonClusteredHashBucketClause.Builder(node);
      }
    }

    /// <summary>
    /// Created on the first read of Factory and reused after that. It is separate from the base
    /// class's factory field.
    /// </summary>
    private static TSqlNonClusteredHashBucketClause.NodeFactory factory = null;


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TSqlNonClusteredHashBucketClause, Builder> Factory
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
    /// A Copy(bool?) call made through the base type ends up here. Passing null for
    /// hashBucketClause keeps this node's hash bucket clause, and the result stays a
    /// TSqlNonClusteredHashBucketClause.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TSqlNonClusteredClause CopyNonClusteredClause(bool? nonclustered, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(nonclustered, null, trackerTokenSource);
    }

    /// <summary>
    /// Each argument left null keeps the current value. For example, Copy(true) on a node without
    /// the keyword yields one with Keyword.Nonclustered and the same hash bucket clause, while
    /// passing an empty option as hashBucketClause drops that clause. The copy is then passed to
    /// TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlNonClusteredHashBucketClause Copy(bool? nonclustered = default(bool?), Zenletia.Common.AST.Option<TSqlHashBucketClause>? hashBucketClause = default(Zenletia.Common.AST.Option<TSqlHashBucketClause>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var ret = TSqlEmit.Instance.CreateNonClusteredHashBucketClause(nonclustered == null ? this.Nonclustered : (nonclustered.Value ? (TSqlKeyword)Keyword.Nonclustered : Zenletia.Common.AST.Option.Empty), hashBucketClause == null ? this.HashBucketClause : hashBucketClause.Value);
      base.TrackCopy(ret, trackerTokenSource);
      return ret;
    }

    /// <summary>
    /// Both children go through the replacer context, keyword first, and the results build a new
    /// node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateNonClusteredHashBucketClause(ctx.Apply(this.Nonclustered), ctx.Apply(this.HashBucketClause));
    }




    /// <summary>
    /// Exported as an ISerializerDelegate. CreateObject reads the keyword option and then the hash
    /// bucket option, in the order WriteChildren writes them, so the two methods must change
    /// together.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlNonClusteredHashBucketClause>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(TSqlNonClusteredHashBucketClause node, SerializerContext ctx)
      {
        node.Nonclustered.Serialize(ctx);
        node.HashBucketClause.Serialize(ctx);
      }

      protected override TSqlNonClusteredHashBucketClause CreateObject(SerializerContext ctx)
      {
        return new TSqlNonClusteredHashBucketClause(Zenletia.Common.AST.Option<TSqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<TSqlHashBucketClause>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// The constructor takes the keyword's presence as a flag, true or else null, and stores the
    /// origin's hash bucket node directly, with no nested builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlNonClusteredHashBucketClause>
    {
      public Builder(TSqlNonClusteredHashBucketClause origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Nonclustered.HasValue)
          {
            this.nonclustered = origin.Nonclustered.HasValue;
          }
          if (origin.HashBucketClause.HasValue)
          {
            // Because only the value is set here, BuildImpl falls back to this node unless a
            // nested builder is attached later.
            this.hashBucketClause.Value = origin.HashBucketClause.Value;
          }
        }
      }

      public override int TypeId { get { return TSqlConstants.NonClusteredHashBucketClause; } }
      public bool? Nonclustered { get { return nonclustered; } set { nonclustered = value;
          this.SetModified();
        } }
      /// <summary>
      /// Setting passes this builder to the member's SetValue, unlike the Nonclustered setter,
      /// which calls SetModified itself.
      /// </summary>
      public TSqlHashBucketClause HashBucketClause { get { return this.hashBucketClause.Value; } set { this.hashBucketClause.SetValue(value, this); } }

      /// <summary>
      /// Works on the member field by reference, and BuildImpl builds whatever nested builder that
      /// field holds at build time.
      /// </summary>
      public TBuilder GetHashBucketClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlHashBucketClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.hashBucketClause);
      }

      public void SetHashBucketClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlHashBucketClause
      {
        this.hashBucketClause.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the field through a ref-returning lambda, so it reads and writes this
      /// builder's own member rather than a copy of it.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<TSqlHashBucketClause> GetHashBucketClauseSlot()
      {
        return CreateMemberProxy<Builder, TSqlHashBucketClause>(this, (Builder builder) => ref builder.hashBucketClause);
      }

      /// <summary>
      /// A nested builder takes precedence: its Build result is used, and the stored Value is used
      /// only when there is no builder. With an origin, this result feeds Copy, where a null
      /// nonclustered flag keeps the origin's keyword.
      /// </summary>
      protected override TSqlNonClusteredHashBucketClause BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.nonclustered, ((IBuilder<TSqlHashBucketClause>)this.hashBucketClause.Builder)?.Build() ?? this.hashBucketClause.Value, this.CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.NonClusteredHashBucketClause(this.nonclustered, ((IBuilder<TSqlHashBucketClause>)this.hashBucketClause.Builder)?.Build() ?? this.hashBucketClause.Value, this.Comments);
        }
        catch (ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }

      private System.Nullable<bool> nonclustered;
      private Zenletia.Common.AST.BaseBuilder.Member<TSqlHashBucketClause> hashBucketClause;
    }
    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723842042847;
  }
}
