/*
 * Defines an immutable syntax-tree node for a chain made of one leading SqlAsteriskedIdentifier
 * followed by a sequence of SqlPeriodAsteriskedIdentifier parts. Constructors check both members
 * for null, and GetSlot exposes them as two slots. Copy and Replace rebuild the node through
 * SqlEmit, and a nested serializer writes and reads the head and then the sequence, in that order.
 * The nested Builder holds the head in a Member that can carry either a node or a nested builder.
 * It holds the tail either as a plain sequence or as a lazily created sequence builder, and the
 * sequence builder's result wins at build time.
 */
using Zenletia.Common.AST;
using System;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

#pragma warning disable 162

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  ///  Definition of SqlAsteriskedIdentifierChain : represents a single atom
  /// <code>
  /// Grammar:
  /// 
  /// asterisked_identifier_chain:
  ///     asterisked_identifier
  ///     | asterisked_identifier period_asterisked_identifier+
  ///   ;
  /// </code>
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
  public class SqlAsteriskedIdentifierChain : SqlCompound 
  {
    /// <summary>
    /// Head of the chain. It is non-null on validated paths and null on error nodes.
    /// </summary>
    public readonly SqlAsteriskedIdentifier AsteristkedIdentifier;
    /// <summary>
    /// Parts after the head. Validation requires only that the sequence itself be non-null; its
    /// length is not checked, so an empty sequence passes.
    /// </summary>
    public readonly Sequence<SqlPeriodAsteriskedIdentifier> PeriodAsterisked;

    public const string NodeName = @"AsteriskedIdentifierChain";
    static private SqlAsteriskedIdentifierChain.NodeFactory factory = null;
    const long uniqueKey = 639276723486215236L;

    #region vanilla constructors

    /// <summary>
    /// MemberValidation either throws or returns true, so the chained constructor always receives
    /// the caller's head on this path.
    /// </summary>
    internal SqlAsteriskedIdentifierChain(SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked)
      : this(MemberValidation(asteristkedIdentifier, periodAsterisked) ? asteristkedIdentifier : null, periodAsterisked, 0)
    {
    }

    static private bool MemberValidation(SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked)
    {
      string name = null;
      // Checks happen in order and only the first null is reported: if both members are null, the
      // exception names AsteristkedIdentifier.
      if(asteristkedIdentifier == null) name = "AsteristkedIdentifier";
      else if(periodAsterisked == null) name = "PeriodAsterisked";
      if( name != null )
      {
          throw new System.ArgumentNullException(name, "SqlAsteriskedIdentifierChain must not contain null members.");
      }
      return true;
    }
    // special constructor to disambiguate from the LocationInfo one.
    protected SqlAsteriskedIdentifierChain(SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked, int __filler)
      : base(0)
    {
        // Assigns without checks. The serializer's CreateObject reaches this constructor directly.
        AsteristkedIdentifier = asteristkedIdentifier;
        PeriodAsterisked = periodAsterisked;
    }

    #endregion vanilla constructors

    #region constructors with locationInfo

    /// <summary>
    /// Validates, then reorders the arguments so the call binds to the (ref LocationInfo, ...)
    /// overload with the error flag false.
    /// </summary>
    internal SqlAsteriskedIdentifierChain(SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(asteristkedIdentifier, periodAsterisked) ? asteristkedIdentifier : null, periodAsterisked)
    {
    }
    
    protected SqlAsteriskedIdentifierChain(ref LocationInfo locationInfo, SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked)
      : base(ref locationInfo, false)
    {
        AsteristkedIdentifier = asteristkedIdentifier;
        PeriodAsterisked = periodAsterisked;
    }

    /// <summary>
    /// This and the following constructors build error nodes or atom-based nodes and leave both
    /// members null.
    /// </summary>
    protected SqlAsteriskedIdentifierChain(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    protected internal SqlAsteriskedIdentifierChain(Sequence<PlainAtom> text) : base(text)
    {
    }

    protected internal SqlAsteriskedIdentifierChain(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    protected SqlAsteriskedIdentifierChain(PlainAtom node)
      : base(node)
    {
    }

    #endregion constructors with locationInfo

    #region Node interface

    
    protected override int AstType
    {
      get { return SqlConstants.@AsteriskedIdentifierChain; }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the head node. Slot 1 is the whole sequence, filled by the sequence itself
        // rather than by slot.Fill, so the tail counts as one slot, which matches SlotCount 2.
        if (index == 0)
            return slot.Fill(AsteristkedIdentifier);

        if (index == 1)
            return PeriodAsterisked.Fill(ref slot);

      throw new ArgumentException("Index out of bounds");
    }

    protected override int SlotCount
    {
      get { return 2; }
    }

    /// <summary>
    /// Static factory for the Miberia.AnsiSql.AST.SqlAsteriskedIdentifierChain node class.
    /// </summary>
    /// <value>
    /// The factory instance used to create nodes of type Miberia.AnsiSql.AST.SqlAsteriskedIdentifierChain.
    /// </value>
    public static Factory<SqlAsteriskedIdentifierChain, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Copy factory method for Miberia.AnsiSql.AST.SqlAsteriskedIdentifierChain
    /// </summary>
    /// <param name="asteristkedIdentifier">The value to replace the child on the same position.</param>
    /// <param name="periodAsterisked">The value to replace the child on the same position.</param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    /// <returns>A new Miberia.AnsiSql.AST.SqlAsteriskedIdentifierChain instance that is copy of this instance.</returns>
    public SqlAsteriskedIdentifierChain Copy(SqlAsteriskedIdentifier asteristkedIdentifier = null, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Each ?? keeps the current member when its argument is null. For example,
        // Copy(periodAsterisked: s) keeps the head and swaps in s as the tail. Neither member can
        // be cleared through Copy.
        var copy = SqlEmit.Instance.CreateAsteriskedIdentifierChain(asteristkedIdentifier ?? this.AsteristkedIdentifier, periodAsterisked ?? this.PeriodAsterisked);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Replace delegate that allow to replace itself for the node attached to the Miberia.AnsiSql.AST.SqlAsteriskedIdentifierChain
    /// </summary>
    /// <param name="ctx">Replace context that generate to do the replacement</param>
    protected override Compound Replace(ReplacerContext ctx)
    {
            // Applies the replacer to both members and builds a new node, because both fields are
            // readonly.
            return SqlEmit.Instance.CreateAsteriskedIdentifierChain(ctx.Apply(AsteristkedIdentifier), ctx.Apply(PeriodAsterisked));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    class NodeFactory : Factory<SqlAsteriskedIdentifierChain, Builder>
    {
      /// <summary>
      /// Error nodes from this factory carry null members.
      /// </summary>
      protected override SqlAsteriskedIdentifierChain CreateErrorNode(ref LocationInfo location)
      {
        return new SqlAsteriskedIdentifierChain(ref location);
      }

      protected override SqlAsteriskedIdentifierChain CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlAsteriskedIdentifierChain(text);
      }

      public override Builder CreateBuilder(SqlAsteriskedIdentifierChain node) { return new Builder(node); }    

    }
    #endregion Node interface
  
    #region CompoundSerializer

    #endregion CompoundSerializer
    /// <summary>
    /// Serializer delegate for the AST node
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlAsteriskedIdentifierChain>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SqlAsteriskedIdentifierChain node, SerializerContext ctx) 
      {
        // Writes the head and then the sequence. CreateObject must read them in this same order or
        // the stream becomes misaligned.
        ctx.Write(node.AsteristkedIdentifier);
        node.PeriodAsterisked.Serialize(ctx);
      }

      protected override SqlAsteriskedIdentifierChain CreateObject(SerializerContext ctx) 
      {
        // Reads the head, then the tail, and passes them to the unchecked constructor.
        return new SqlAsteriskedIdentifierChain((SqlAsteriskedIdentifier)ctx.Read(), Sequence<SqlPeriodAsteriskedIdentifier>.Read(ctx), 0);
      }
    }
    /// <summary>
    /// Builder for the AST node
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public new class Builder : CompoundBuilder<SqlAsteriskedIdentifierChain>
    {
      /// <summary>
      /// Holds the head either as a direct node or as a nested builder set through
      /// SetAsteristkedIdentifierBuilder. BuildImpl resolves it with GetValue.
      /// </summary>
      Member<SqlAsteriskedIdentifier> asteristkedIdentifier;
      Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked;
      /// <summary>
      /// Created only on demand. Once it exists, BuildImpl uses its built result instead of the
      /// plain periodAsterisked field.
      /// </summary>
      SequenceBuilder<SqlPeriodAsteriskedIdentifier> periodAsteriskedBuilder;

      public Builder(SqlAsteriskedIdentifierChain origin = null) : base(origin)
      {
        if(origin != null) {
          // Seeds the Member's Value directly rather than through the SetValue call the setter
          // uses, and leaves the sequence builder unset.
          this.asteristkedIdentifier.Value = origin.AsteristkedIdentifier;
          this.periodAsterisked = origin.PeriodAsterisked;
        }
      }

      #region CompoundBuilder

      public override int TypeId { get { return SqlConstants.@AsteriskedIdentifierChain; } }

      public SqlAsteriskedIdentifier AsteristkedIdentifier
      {
        get { return this.asteristkedIdentifier.Value; }
        // Unlike the single-identifier builder, this setter refuses null even when an origin
        // exists. The throw happens before SetValue, so a rejected value leaves the member
        // unchanged.
        set { this.asteristkedIdentifier.SetValue((value != null ? value : throw new System.ArgumentNullException("value", "AsteristkedIdentifier value can't be null.")), this); }
      }

      /// <summary>
      /// Builder accessor member for field
      /// <code>Member<SqlAsteriskedIdentifier> asteristkedIdentifier;</code>
      /// </summary>
      /// <typeparam name="TNode">The type of the node to be build.</typeparam>
      /// <typeparam name="TBuilder">The type of the builder for the would be built node.</typeparam>
      /// <param name="factory">The factory needed to creat the node builder and to create a node from the builder</param>
      /// <returns>Nested builder instance.</returns>
      public TBuilder GetAsteristkedIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsteriskedIdentifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Passes the field by ref, so the nested builder that GetBuilder obtains is stored in this
        // builder's own Member.
        return GetBuilder(factory, ref asteristkedIdentifier);
      }

      public void SetAsteristkedIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsteriskedIdentifier
      {
        asteristkedIdentifier.SetBuilder(builder, this);
      }

      /// <summary>
      /// Method to retrieve the AST member slot of the  node
      /// </summary>
      /// <returns>MemberProxy for the requested AST member</returns>
      public MemberProxy<SqlAsteriskedIdentifier> GetAsteristkedIdentifierSlot()
      {
        // The ref-returning lambda lets the proxy act on this builder's Member field itself.
        return CreateMemberProxy(this, (builder) => ref builder.asteristkedIdentifier );
      }

      public SequenceBuilder<SqlPeriodAsteriskedIdentifier> PeriodAsteriskedBuilder 
      {
        // Created from the current periodAsterisked on first access. From then on, BuildImpl uses
        // this builder's output, so later edits belong here.
        get { return periodAsteriskedBuilder ?? (periodAsteriskedBuilder = CreateSequenceBuilder(periodAsterisked)); }
      }

      public Sequence<SqlPeriodAsteriskedIdentifier> PeriodAsterisked
      {
        get { return periodAsterisked; }
        // Setting a new sequence discards any existing sequence builder. Edits made through an
        // earlier PeriodAsteriskedBuilder are then lost, and the new value is used at build time.
        set { periodAsterisked = value; SetModified(); periodAsteriskedBuilder = null; }
      }
      protected override SqlAsteriskedIdentifierChain BuildImpl()
      {
        // With an origin, any member that resolves to null falls back to the origin's member
        // through the ?? operators in Copy.
        if (this.Origin != null)
          return this.Origin.Copy( 
            asteristkedIdentifier.GetValue(),
            periodAsteriskedBuilder?.Build() ?? periodAsterisked,
            CopyTrackerToken);
        try
        {
          return SqlEmit.Instance.AsteriskedIdentifierChain( 
            asteristkedIdentifier.GetValue(),
            periodAsteriskedBuilder?.Build() ?? periodAsterisked
            );
        }
        catch(ArgumentNullException ex)
        {
          // A null member reported by SqlEmit through ArgumentNullException is rewrapped by
          // GetMissingMemberException.
          throw this.GetMissingMemberException(ex);
        }
      }
      #endregion CompoundBuilder
    
      
    }
  }
}


#pragma warning restore 162
#pragma warning restore 219
