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
  /// Represents the MaxErrorsOption rule.
  /// </summary>
  ///
  /// <remarks>
  /// This node contains the following children:
  /// <list type="table">
  /// <item> 1) Keyword: Db2MaxErrorsKeyword </item>
  /// </list>
  /// The grammar for this node is the following:
  /// <pre> maxErrorsOption : MAX_ERRORS ; </pre>
  /// </remarks>
  ///
  /// <seealso cref="Db2ImportingOption"/>
  /// <seealso cref="Db2MaxErrorsKeyword"/>
  public class Db2MaxErrorsOption : Db2ImportingOption {
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly Db2MaxErrorsKeyword Keyword;

    /// <summary>
    /// Name of the rule this node represents.
    /// </summary>
    public const string NodeName = "MaxErrorsOption";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723740412858L;
    
    /// <summary>
    /// Constructor for the node.
    /// </summary>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal Db2MaxErrorsOption(Db2MaxErrorsKeyword keyword) : this((MemberValidation(keyword) ? keyword:null), 0) { }
    /// <summary>Validates the values to be assigns to the <c>protected</c> field-like properties used in the seconday constructor.</summary>
    /// <remarks>Invoked in the <c>internal</c> constructors to validate the values assigned to the parameters of the <c>protected</c> constructors prior to invoking them.</remarks>
    ///
    /// <returns>Always returns true (value ignored).</returns>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2MaxErrorsKeyword keyword) {
      // With a single child, a null keyword is the only failure, and it is reported under the name
      // Keyword.
      string paramName;
      if (keyword == null) paramName = "Keyword";
      else return true; throw new ArgumentNullException(paramName, "Db2MaxErrorsOption must not contain null members.");
    }

    /// <summary>
    /// Constructor for the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2MaxErrorsOption(Db2MaxErrorsKeyword keyword, int __filler) : base(0) {
      // Assigns without a null check; the serializer and the validating internal constructor both
      // reach this path.
      this.Keyword = keyword;
    }

    /// <summary>
    /// Constructor for the node with its location.
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal Db2MaxErrorsOption(Db2MaxErrorsKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(keyword) ? keyword:null)) { }
    
    /// <summary>
    /// Protected initializer
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    [ExcludeFromCodeCoverage]
    protected Db2MaxErrorsOption(ref LocationInfo locationInfo, Db2MaxErrorsKeyword keyword) : base (ref locationInfo, false) {
      // Assigns without a null check; the internal location constructor validates before
      // delegating here.
      this.Keyword = keyword;
    }
    
    /// <summary>
    /// Delegated constructor for the node.
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    /// <param name="isError">Whether this node is a syntax error root.</param>
    [ExcludeFromCodeCoverage]
    protected Db2MaxErrorsOption(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

    /// <summary>
    /// Constructor used to represent a syntax error node with an associated text.
    /// </summary>
    ///
    /// <param name="text">The text this error node represents, representation depends on the output-oriented <c>ToString</c> method.</param>
    [ExcludeFromCodeCoverage]
    protected internal Db2MaxErrorsOption(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Constructor used to represent a syntax error node without an associated text.
    /// </summary>
    ///
    /// <param name="locationInfo">The location of the text this error node represents.</param>
    [ExcludeFromCodeCoverage]
    protected internal Db2MaxErrorsOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    /// <summary>
    /// Protected constructor for error nodes as parents of others. Used by the serialization system.
    /// </summary>
    ///
    /// <param name="node">An error node to use as a seed.</param>
    [ExcludeFromCodeCoverage]
    protected Db2MaxErrorsOption(PlainAtom node) : base(node) { }

    /// <summary>
    /// Generated getter.
    /// </summary>
    ///
    /// <returns> The <c>AstType</c> value that maps this concrete type.</returns>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      // The base type uses this constant to identify the concrete node, so it must match the
      // Builder TypeId.
      get { return Db2Constants.MaxErrorsOption; }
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
      // The node has one child, so only index 0 is valid, matching SlotCount of 1.
      switch(index) {
        case 0: return slot.Fill(this.Keyword);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// Gets number of children for Db2MaxErrorsOption.
    /// </summary>
    ///
    /// <returns>The number of children for the node.</returns>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Gets the factory for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory <Db2MaxErrorsOption, Db2MaxErrorsOption.Builder> Factory {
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
    public Db2MaxErrorsOption Copy(Db2MaxErrorsKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null argument keeps the current keyword; otherwise the given node replaces it as it is.
      Db2MaxErrorsOption newNode = Db2Emit.Instance.CreateMaxErrorsOption(keyword == null ? this.Keyword : keyword);
      // Registering the copy lets a shared tracker source detect cycles.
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
      // The keyword goes through the context so a registered replacement applies; the result is
      // always a new node.
      return Db2Emit.Instance.CreateMaxErrorsOption(ctx.Apply(this.Keyword));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2MaxErrorsOption, Db2MaxErrorsOption.Builder> {

      [ExcludeFromCodeCoverage]
      protected override Db2MaxErrorsOption CreateErrorNode(ref LocationInfo location) {
        return new Db2MaxErrorsOption(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override Db2MaxErrorsOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2MaxErrorsOption(text);
      }

      [ExcludeFromCodeCoverage]
      public override Db2MaxErrorsOption.Builder CreateBuilder(Db2MaxErrorsOption node) {
        return new Db2MaxErrorsOption.Builder(node);
      }
    }

    /// <summary>
    /// Serializer class for the Db2MaxErrorsOption node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2MaxErrorsOption> {

      /// <summary>
      /// Key for this serializer.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the children of a node.
      /// </summary>
      protected override void WriteChildren(Db2MaxErrorsOption node, SerializerContext ctx) {
        // The single write must match the single read in CreateObject.
        ctx.Write(node.Keyword);
      }

      /// <summary>
      /// Creates a node based on the children from the context.
      /// </summary>
      protected override Db2MaxErrorsOption CreateObject(SerializerContext ctx) {
        // Uses the unvalidated protected constructor, so a null child read from the stream is
        // stored as it is.
        return new Db2MaxErrorsOption(
          (Db2MaxErrorsKeyword)ctx.Read(),
          0
        );
      }
    }

    /// <summary>
    /// Mutable node builder class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2MaxErrorsOption> {
      /// <summary>
      /// Stays null until it is set or copied from an origin.
      /// </summary>
      private Db2MaxErrorsKeyword keyword;

      /// <summary>
      /// General Constructor.
      /// </summary>
      ///
      /// <param name="origin">The node to be built or null.</param>
      public Builder (Db2MaxErrorsOption origin = null) : base(origin) {
        if(!(origin is null)) {
          // Shares the origin's keyword node, so its comments are kept.
          keyword = origin.Keyword;
        }
      }

      /// <summary>
      /// <see cref="CompoundBuilder{T}.TypeId"/>
      /// </summary>
      public override int TypeId { get { return Db2Constants.MaxErrorsOption; } }
      /// <summary>
      /// Gets or sets the keyword of the node.
      /// </summary>
        public Db2MaxErrorsKeyword Keyword {
          get { return keyword; }
          set {
            // Null is rejected only without an origin; with an origin, null means keep the
            // origin's keyword.
            if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
            this.keyword = value;
            SetModified();
          }
        }
      
      /// <summary>
      /// Generated build method.
      /// </summary>
      protected override Db2MaxErrorsOption BuildImpl() {
        // With an origin, a null keyword falls back to the origin's keyword inside Copy.
        if (Origin != null)
          return Origin.Copy(keyword, CopyTrackerToken);

        try {
          // Unlike the other builders, no builder comments are passed here, so comments set on
          // this builder are not applied.
          return Db2Emit.Instance.MaxErrorsOption(this.keyword);
        } catch (ArgumentNullException anex) {
          // An unset keyword surfaces here as a missing-member error.
          throw GetMissingMemberException(anex);
        }
      }
        
    }
  }
}
