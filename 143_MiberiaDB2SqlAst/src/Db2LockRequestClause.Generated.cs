using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.DB2.Sql.Ast {
  /// <summary>
  /// Represents the LockRequestClause rule.
  /// </summary>
  ///
  /// <remarks>
  /// This node contains the following children:
  /// <list type="table">
  /// <item> 1) Use: SqlKeyword </item>
  /// <item> 2) And: SqlKeyword </item>
  /// <item> 3) Keep: SqlKeyword </item>
  /// <item> 4) Keyword: Db2LockTypeKeyword </item>
  /// <item> 5) LOCKS: Db2Keyword </item>
  /// </list>
  /// The grammar for this node is the following:
  /// <pre> lockRequestClause : use=USE and=AND keep=KEEP lockTypeKeyword=lockTypeKeyword LOCKS ; </pre>
  /// </remarks>
  ///
  /// <seealso cref="Db2Compound"/>
  /// <seealso cref="SqlKeyword"/>
  /// <seealso cref="Db2LockTypeKeyword"/>
  /// <seealso cref="Db2Keyword"/>
  public class Db2LockRequestClause : Db2Compound {
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly SqlKeyword Use;
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly SqlKeyword And;
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly SqlKeyword Keep;
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly Db2LockTypeKeyword Keyword;
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly Db2Keyword LOCKS;

    /// <summary>
    /// Name of the rule this node represents.
    /// </summary>
    public const string NodeName = "LockRequestClause";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723740410667L;
    
    /// <summary>
    /// Constructor for the node.
    /// </summary>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal Db2LockRequestClause(SqlKeyword use, SqlKeyword and, SqlKeyword keep, Db2LockTypeKeyword keyword, Db2Keyword lOCKS) : this((MemberValidation(use,and,keep,keyword,lOCKS) ? use:null), and, keep, keyword, lOCKS, 0) { }
    /// <summary>Validates the values to be assigns to the <c>protected</c> field-like properties used in the seconday constructor.</summary>
    /// <remarks>Invoked in the <c>internal</c> constructors to validate the values assigned to the parameters of the <c>protected</c> constructors prior to invoking them.</remarks>
    ///
    /// <returns>Always returns true (value ignored).</returns>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword use, SqlKeyword and, SqlKeyword keep, Db2LockTypeKeyword keyword, Db2Keyword lOCKS) {
      // Reports only the first null member in grammar order; for example, with And and LOCKS both
      // null the exception names And.
      string paramName;
      if (use == null) paramName = "Use";
      else if (and == null) paramName = "And";
      else if (keep == null) paramName = "Keep";
      else if (keyword == null) paramName = "Keyword";
      else if (lOCKS == null) paramName = "LOCKS";
      else return true; throw new ArgumentNullException(paramName, "Db2LockRequestClause must not contain null members.");
    }

    /// <summary>
    /// Constructor for the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2LockRequestClause(SqlKeyword use, SqlKeyword and, SqlKeyword keep, Db2LockTypeKeyword keyword, Db2Keyword lOCKS, int __filler) : base(0) {
      // Assigns without a null check; the serializer and the validating internal constructor both
      // reach this path.
      this.Use = use;
      this.And = and;
      this.Keep = keep;
      this.Keyword = keyword;
      this.LOCKS = lOCKS;
    }

    /// <summary>
    /// Constructor for the node with its location.
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal Db2LockRequestClause(SqlKeyword use, SqlKeyword and, SqlKeyword keep, Db2LockTypeKeyword keyword, Db2Keyword lOCKS, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(use,and,keep,keyword,lOCKS) ? use:null), and, keep, keyword, lOCKS) { }
    
    /// <summary>
    /// Protected initializer
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    [ExcludeFromCodeCoverage]
    protected Db2LockRequestClause(ref LocationInfo locationInfo, SqlKeyword use, SqlKeyword and, SqlKeyword keep, Db2LockTypeKeyword keyword, Db2Keyword lOCKS) : base (ref locationInfo, false) {
      // Assigns without a null check; the internal location constructor validates before
      // delegating here.
      this.Use = use;
      this.And = and;
      this.Keep = keep;
      this.Keyword = keyword;
      this.LOCKS = lOCKS;
    }
    
    /// <summary>
    /// Delegated constructor for the node.
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    /// <param name="isError">Whether this node is a syntax error root.</param>
    [ExcludeFromCodeCoverage]
    protected Db2LockRequestClause(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

    /// <summary>
    /// Constructor used to represent a syntax error node with an associated text.
    /// </summary>
    ///
    /// <param name="text">The text this error node represents, representation depends on the output-oriented <c>ToString</c> method.</param>
    [ExcludeFromCodeCoverage]
    protected internal Db2LockRequestClause(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Constructor used to represent a syntax error node without an associated text.
    /// </summary>
    ///
    /// <param name="locationInfo">The location of the text this error node represents.</param>
    [ExcludeFromCodeCoverage]
    protected internal Db2LockRequestClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    /// <summary>
    /// Protected constructor for error nodes as parents of others. Used by the serialization system.
    /// </summary>
    ///
    /// <param name="node">An error node to use as a seed.</param>
    [ExcludeFromCodeCoverage]
    protected Db2LockRequestClause(PlainAtom node) : base(node) { }

    /// <summary>
    /// Generated getter.
    /// </summary>
    ///
    /// <returns> The <c>AstType</c> value that maps this concrete type.</returns>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      // The base type uses this constant to identify the concrete node, so it must match the
      // Builder TypeId.
      get { return Db2Constants.LockRequestClause; }
    }

    /// <summary>
    /// Fills the slot with the child at the given index.
    /// </summary>
    ///
    /// <param name="index"> Corresponds to the position of the child.</param>
    /// <param name="slot">  Definition of the node child associated with this specific index.</param>
    ///
    /// <returns>The new offset for the iteration, relative to this node alone.</returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Indexes 0 to 4 follow the grammar order USE AND KEEP type LOCKS and must agree with
      // SlotCount of 5.
      switch(index) {
        case 0: return slot.Fill(this.Use);
        case 1: return slot.Fill(this.And);
        case 2: return slot.Fill(this.Keep);
        case 3: return slot.Fill(this.Keyword);
        case 4: return slot.Fill(this.LOCKS);
        // Any index of 5 or more, or a negative index, throws.
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// Gets number of children for Db2LockRequestClause.
    /// </summary>
    ///
    /// <returns>The number of children for the node.</returns>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Gets the factory for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory <Db2LockRequestClause, Db2LockRequestClause.Builder> Factory {
      // Lazy creation without locking; racing threads may each create a factory, and the last
      // assignment wins.
      get { return factory ?? (factory = new NodeFactory ()); }
    }

    /// <summary>
    /// Copies this node.
    /// </summary>
    ///
    /// <param name="keyword">Supports copy-with-replacement.</param>
    /// <param name="trackerTokenSource">Track the copying process to detect cycles.</param>
    ///
    /// <returns>Copy of this node.</returns>
    [ExcludeFromCodeCoverage]
    public Db2LockRequestClause Copy(Db2LockTypeKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // Only the lock type can be replaced; a null argument keeps the current keyword, and the
      // other four children are reused as they are.
      Db2LockRequestClause newNode = Db2Emit.Instance.CreateLockRequestClause(this.Use,this.And,this.Keep,keyword == null ? this.Keyword : keyword,this.LOCKS);
      // Registering the copy lets a shared tracker source detect cycles across a group of copies.
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    
    /// <summary>
    /// Creates a copy of this node with its children replaced.
    /// </summary>
    ///
    /// <param name="ctx">The context applying the replacements.</param>
    ///
    /// <returns>A brand new node.</returns>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each child is routed through the context in slot order, and the result is always a new
      // node.
      return Db2Emit.Instance.CreateLockRequestClause(ctx.Apply(this.Use),ctx.Apply(this.And),ctx.Apply(this.Keep),ctx.Apply(this.Keyword),ctx.Apply(this.LOCKS));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2LockRequestClause, Db2LockRequestClause.Builder> {

      [ExcludeFromCodeCoverage]
      protected override Db2LockRequestClause CreateErrorNode(ref LocationInfo location) {
        return new Db2LockRequestClause(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override Db2LockRequestClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2LockRequestClause(text);
      }

      [ExcludeFromCodeCoverage]
      public override Db2LockRequestClause.Builder CreateBuilder(Db2LockRequestClause node) {
        return new Db2LockRequestClause.Builder(node);
      }
    }

    /// <summary>
    /// Serializer class for the Db2LockRequestClause node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2LockRequestClause> {

      /// <summary>
      /// Key for this serializer.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the children of a node.
      /// </summary>
      protected override void WriteChildren(Db2LockRequestClause node, SerializerContext ctx) {
        // The five writes must stay in the same order as the reads in CreateObject.
        ctx.Write(node.Use);
        ctx.Write(node.And);
        ctx.Write(node.Keep);
        ctx.Write(node.Keyword);
        ctx.Write(node.LOCKS);
      }

      /// <summary>
      /// Creates a node based on the children from the context.
      /// </summary>
      protected override Db2LockRequestClause CreateObject(SerializerContext ctx) {
        // Reads run in argument order, matching WriteChildren; the protected constructor skips
        // null validation.
        return new Db2LockRequestClause(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (Db2LockTypeKeyword)ctx.Read(),
          (Db2Keyword)ctx.Read(),
          0
        );
      }
    }

    /// <summary>
    /// Mutable node builder class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2LockRequestClause> {
      /// <summary>
      /// Stays null until it is set or copied from an origin.
      /// </summary>
      private Db2LockTypeKeyword keyword;

      /// <summary>
      /// General Constructor.
      /// </summary>
      ///
      /// <param name="origin">The node to be built or null.</param>
      public Builder (Db2LockRequestClause origin = null) : base(origin) {
        if(!(origin is null)) {
          // Shares the origin's keyword node rather than its kind, so its comments travel with it.
          keyword = origin.Keyword;
        }
      }

      /// <summary>
      /// <see cref="CompoundBuilder{T}.TypeId"/>
      /// </summary>
      public override int TypeId { get { return Db2Constants.LockRequestClause; } }
      /// <summary>
      /// Gets or sets the keyword of the node.
      /// </summary>
        public Db2LockTypeKeyword Keyword {
          get { return keyword; }
          set {
            // Null is rejected only without an origin; with an origin, null means keep the
            // origin's keyword when building.
            if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
            this.keyword = value;
            SetModified();
          }
        }
      
      /// <summary>
      /// Generated build method.
      /// </summary>
      protected override Db2LockRequestClause BuildImpl() {
        // With an origin, Copy treats a null keyword as no replacement, so the origin's keyword is
        // kept.
        if (Origin != null)
          return Origin.Copy(keyword, CopyTrackerToken);

        // Without an origin, the keyword and the builder comments go to the factory; Use, And,
        // Keep and LOCKS are not set here.
        try {
          return Db2Emit.Instance.LockRequestClause(this.keyword,
            this.Comments);
        } catch (ArgumentNullException anex) {
          // A keyword that was never set surfaces here and is reported as a missing member.
          throw GetMissingMemberException(anex);
        }
      }
        
    }
  }
}
