/*
 * Represents a PostgreSQL index WITH parameter as a syntax-tree node holding one PgWithClause
 * child, and supplies the factory, serializer and builder that create, store and rebuild it. The
 * internal constructors check that the child is non-null before it reaches the field, while error
 * nodes keep only a location or raw text. Generic tree walkers reach the child through a single
 * slot at index 0. The serializer writes that child and reads it back in the same order. The
 * builder holds either a finished clause or a nested builder, and builds the nested one first.
 */
namespace Miberia.Pg.Sql.Ast
{
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  using System.Collections.Immutable;

  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  /// <summary>
  /// Name ValueExpression pairs
  /// </summary>
  /// <remarks>
  /// PG-SQL Syntax:
  /// <example>
  /// storage_parameter [ = value ] [, ... ]</example>
  /// </remarks>
  public partial class PgWithParameter : PgIndexParameters
  {
    public const string NodeName = @"WithParameter";
    public readonly PgWithClause With;
    private static PgWithParameter.NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to identify this node type among the exported serializer
    /// delegates.
    /// </summary>
    private const long uniqueKey = 639276723731753794L;
    /// <summary>
    /// MemberValidation runs inside the chained call, so it throws before the field is ever
    /// assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgWithParameter(PgWithClause @with)
      : this(MemberValidation(@with) ? @with : null, 0)
    { }

    /// <summary>
    /// Throws ArgumentNullException naming the With member on null, and otherwise returns true so
    /// it can sit inside the constructor-chaining conditional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(PgWithClause @with)
    {
      if (@with == null)
      { throw new ArgumentNullException("With", "PgWithParameter must not contain null members."); }

      return true;
    }

    /// <summary>
    /// The unused int only separates this overload from the validating one; the serializer uses it
    /// to rebuild nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgWithParameter(PgWithClause @with, int __filler)
      : base(0)
    {
      this.With = @with;
    }

    [ExcludeFromCodeCoverage]
    internal PgWithParameter(PgWithClause @with, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@with) ? @with : null)
    { }

    /// <summary>
    /// Passes isError false to the base, marking a well-formed node that also carries a source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgWithParameter(ref LocationInfo locationInfo, PgWithClause @with)
      : base(ref locationInfo, false)
    {
      this.With = @with;
    }

    [ExcludeFromCodeCoverage]
    protected PgWithParameter(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { }

    /// <summary>
    /// Error node built from raw text; With is left unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgWithParameter(Sequence<PlainAtom> text)
      : base(text)
    { }

    /// <summary>
    /// Error node with only a location: isError is true and With is left unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgWithParameter(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected PgWithParameter(PlainAtom node)
      : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PgConstants.WithParameter; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only slot, matching SlotCount of 1; any other index throws.
      switch (index)
      {
        case 0: return slot.Fill(this.With);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    new public static Factory<PgWithParameter, PgWithParameter.Builder> Factory
    {
      get
      {
        // Created on first access and cached in the static field for later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgWithParameter, PgWithParameter.Builder>
    {
      protected override PgWithParameter CreateErrorNode(ref LocationInfo location)
      {
        return new PgWithParameter(ref location);
      }

      protected override PgWithParameter CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgWithParameter(text);
      }

      public override PgWithParameter.Builder CreateBuilder(PgWithParameter node)
      {
        return new PgWithParameter.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgWithParameter>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The child is written in the same order CreateObject reads it back, here just the With
      /// clause.
      /// </summary>
      protected override void WriteChildren(PgWithParameter node, SerializerContext ctx)
      {
        ctx.Write(node.With);
      }

      protected override PgWithParameter CreateObject(SerializerContext ctx)
      {
        // Uses the overload without validation to rebuild the node from the single child that is
        // read.
        return new PgWithParameter((PgWithClause)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Copies this PgWithParameter
    /// </summary>
    /// <returns>The copy</returns>
    [ExcludeFromCodeCoverage]
    public PgWithParameter Copy(Sequence<SqlNameExprValue, SqlComma> storageParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // storageParameters and the tracker source are passed on to the With clause's own Copy, and
      // PgEmit builds the new node from the result.
      var result = PgEmit.Instance.CreateWithParameter(this.With.Copy(storageParameters, trackerTokenSource));
      // Passes the copy and the same token source to TrackCopy.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Builds a new node from the With clause after the replacer context has been applied to it.
      return PgEmit.Instance.CreateWithParameter(ctx.Apply(this.With));
    }

    /// <summary>
    /// PgWithParameter Builder
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgWithParameter>
    {
      [ExcludeFromCodeCoverage]
      public Builder(PgWithParameter origin = null)
        : base(origin)
      {
        // Without an origin, the builder starts with no With value.
        if (origin != null)
        {
          this.@with.Value = origin.With;
        }
      }

      public override int TypeId
      {
        get { return PgConstants.WithParameter; }
      }

      private Member<PgWithClause> @with;
      public PgWithClause With
      {
        get
        {
          return this.@with.Value;
        }
        set
        {
          // A null value is rejected here at assignment, not later at Build time.
          this.@with.SetValue(value ?? throw new ArgumentNullException("value", "With value can't be null."), this);
        }
      }

      public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgWithClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets a nested builder for the With member from the given factory, bound to this
        // builder's member storage.
        return this.GetBuilder<PgWithClause, TNode, TBuilder>(factory, ref this.@with);
      }

      public PgWithClause.Builder GetWithBuilder()
      {
        return this.GetWithBuilder<PgWithClause, PgWithClause.Builder>(PgWithClause.Factory);
      }

      [ExcludeFromCodeCoverage]
      public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgWithClause
      {
        this.@with.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<PgWithClause> GetWithSlot()
      {
        // The proxy reaches the @with member field through a lambda that returns it by ref.
        return CreateMemberProxy(this, builder => ref builder.@with);
      }

      protected override PgWithParameter BuildImpl()
      {
        try
        {
          // When a nested builder is present, its result takes precedence over a directly stored
          // value.
          return PgEmit.Instance.WithParameter(
              this.@with.Builder?.Build()
                  ?? this.@with.Value);
        }
        catch (ArgumentNullException exc)
        {
          // An ArgumentNullException thrown while building is turned into the builder's
          // missing-member exception.
          throw this.GetMissingMemberException(exc);
        }
      }
    }
  }
}
