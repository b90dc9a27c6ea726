/*
 * Represents a trigger REFERENCING clause node: a keyword followed by a sequence of transition
 * table or variable nodes, exposed as two slots. Internal constructors check that both members are
 * non-null before protected constructors assign them, while error constructors leave them
 * unassigned. Copy keeps this node's keyword and swaps only the sequence, whereas Replace applies
 * the replacer to both members. The Serializer writes the keyword and then the sequence, and reads
 * them back in the same order. The Builder edits the sequence either wholesale through Transition
 * or through a lazily created SequenceBuilder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
  [ExcludeFromCodeCoverage]
  public class SqlTriggerReferencing : SqlCompound, ISqlTriggerClause
  {
    public readonly SqlKeyword Referencing;

    /// <summary>
    /// The transition entries fill slot 1 through the sequence's own Fill.
    /// </summary>
    public readonly Sequence<SqlTransitionTableOrVariable> Transition;

    public const string NodeName = "TriggerReferencing";

    static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723486519528L;

    #region Constructors Build based

    /// <summary>
    /// Validation runs in the argument list before any base constructor. It either throws or yields
    /// true, so referencing always passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTriggerReferencing (SqlKeyword referencing, Sequence<SqlTransitionTableOrVariable > transition)
      : this(MemberValidation(referencing, transition) ? referencing : null, transition, 0)
    {
    }

    /// <summary>
    /// Referencing is checked before Transition, so if both are null the exception names
    /// Referencing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword referencing, Sequence<SqlTransitionTableOrVariable > transition)
    {
      string argumentName =
        referencing == null ? "Referencing" :
        transition == null ? "Transition" :
        null;
      
      if (argumentName != null)
        throw new ArgumentNullException(argumentName, "SqlTriggerReferencing must not contain null members.");
      
      return true;
    }

    /// <summary>
    /// The int parameter only separates this unvalidated overload from the internal one, and the
    /// serializer rebuilds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggerReferencing (SqlKeyword referencing, Sequence<SqlTransitionTableOrVariable> transition, int __filler)
      : base(0)
    {
      Referencing = referencing;
      Transition = transition;
    }

    #endregion

    #region Constructors LocationInfo based

    [ExcludeFromCodeCoverage]
    internal SqlTriggerReferencing (SqlKeyword referencing, Sequence<SqlTransitionTableOrVariable> transition, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(referencing, transition) ? referencing : null, transition)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTriggerReferencing (ref LocationInfo locationInfo, SqlKeyword referencing, Sequence<SqlTransitionTableOrVariable> transition)
      : base(ref locationInfo, false)
    {
      Referencing = referencing;
      Transition = transition;
    }

    /// <summary>
    /// Leaves Referencing and Transition unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggerReferencing (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    #endregion

    #region Constructors from plain tokens

    [ExcludeFromCodeCoverage]
    protected internal SqlTriggerReferencing(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: the base receives isError as true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlTriggerReferencing(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTriggerReferencing(PlainAtom node)
      : base(node)
    {
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SqlConstants.TriggerReferencing; }
    }

    /// <summary>
    /// Slot 0 is the keyword and slot 1 is the sequence. Any other index throws, matching SlotCount
    /// of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Referencing);
        case 1: return Transition.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    /// <summary>
    /// Creates the shared NodeFactory on first access and reuses it afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlTriggerReferencing, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Only the sequence can be replaced and the Referencing keyword is reused. A null transition
    /// keeps the current sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTriggerReferencing Copy(Sequence<SqlTransitionTableOrVariable> transition = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SqlEmit.Instance.CreateTriggerReferencing(Referencing, transition ?? Transition);

      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Unlike Copy, this also passes the keyword through ctx.Apply before rebuilding.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateTriggerReferencing(ctx.Apply(Referencing), (ctx.Apply(Transition)));
    }

    #region NodeFactory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlTriggerReferencing, Builder>
    {
      protected override SqlTriggerReferencing CreateErrorNode(ref LocationInfo location)
      {
        return new SqlTriggerReferencing(ref location);
      }

      protected override SqlTriggerReferencing CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlTriggerReferencing(text);
      }

      public override Builder CreateBuilder(SqlTriggerReferencing node)
      {
        return new Builder(node);
      }
    }

    #endregion

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlTriggerReferencing>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order of keyword then sequence must match the reads in CreateObject.
      /// </summary>
      protected override void WriteChildren(SqlTriggerReferencing node, SerializerContext ctx)
      {
        ctx.Write(node.Referencing);
        
        node.Transition.Serialize(ctx);
        
      }

      protected override SqlTriggerReferencing CreateObject(SerializerContext ctx)
      {
        // Arguments are read left to right, in the same order they were written, and the 0
        // overload skips validation.
        return new SqlTriggerReferencing((SqlKeyword)(object)ctx.Read(), Sequence<SqlTransitionTableOrVariable>.Read(ctx), 0);
      }
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlTriggerReferencing>
    {
      #region Constructors

      /// <summary>
      /// Only the sequence is carried over from the origin. The keyword is not held by the builder,
      /// and a build without an origin passes only the sequence to SqlEmit.
      /// </summary>
      public Builder(SqlTriggerReferencing origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          transition = origin.Transition;
        }
      }

      #endregion

      public override int TypeId
      {
        get { return SqlConstants.TriggerReferencing; }
      }
      
      private Sequence<SqlTransitionTableOrVariable> transition;
      /// <summary>
      /// Once created, this builder's output is used at build time in place of the transition
      /// field.
      /// </summary>
      private SequenceBuilder<SqlTransitionTableOrVariable> transitionBuilder;
      
      /// <summary>
      /// Created on first access from whatever sequence is current at that moment.
      /// </summary>
      public SequenceBuilder<SqlTransitionTableOrVariable> TransitionBuilder
      {
        get { return transitionBuilder ?? (transitionBuilder = CreateSequenceBuilder(transition)); }
      }

      public Sequence<SqlTransitionTableOrVariable> Transition
      {
        get { return transition; }
        set
        {
          transition = value;
          SetModified();
          // Clearing the sequence builder makes a newly assigned sequence take effect. Otherwise a
          // builder created earlier would override it at build time.
          transitionBuilder = null;
        }
      }

      /// <summary>
      /// The sequence builder's result is used when one exists, and the stored sequence otherwise.
      /// With an origin, the node is copied; without one, SqlEmit creates it, and any
      /// ArgumentNullException it throws is converted by GetMissingMemberException.
      /// </summary>
      protected override SqlTriggerReferencing BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(transitionBuilder?.Build() ?? transition, CopyTrackerToken);
        }
        
        try
        {
          return SqlEmit.Instance.TriggerReferencing(transitionBuilder?.Build() ?? transition, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
