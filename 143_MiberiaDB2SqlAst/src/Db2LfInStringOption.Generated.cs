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
  /// Represents the LfInStringOption rule.
  /// </summary>
  ///
  /// <remarks>
  /// This node contains the following children:
  /// <list type="table">
  /// <item> 1) LFINSTRING: Db2Keyword </item>
  /// <item> 2) Mode: Db2OnOffModeKeyword </item>
  /// </list>
  /// The grammar for this node is the following:
  /// <pre> lfInStringOption : LFINSTRING mode=onOffMode ; </pre>
  /// </remarks>
  ///
  /// <seealso cref="Db2ImportingOption"/>
  /// <seealso cref="Db2Keyword"/>
  /// <seealso cref="Db2OnOffModeKeyword"/>
  public class Db2LfInStringOption : Db2ImportingOption {
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly Db2Keyword LFINSTRING;
    
    /// <summary>
    /// Child node.
    /// </summary>
    public readonly Db2OnOffModeKeyword Mode;

    /// <summary>
    /// Name of the rule this node represents.
    /// </summary>
    public const string NodeName = "LfInStringOption";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723740408188L;
    
    /// <summary>
    /// Constructor for the node.
    /// </summary>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal Db2LfInStringOption(Db2Keyword lFINSTRING, Db2OnOffModeKeyword mode) : this((MemberValidation(lFINSTRING,mode) ? lFINSTRING:null), mode, 0) { }
    /// <summary>Validates the values to be assigns to the <c>protected</c> field-like properties used in the seconday constructor.</summary>
    /// <remarks>Invoked in the <c>internal</c> constructors to validate the values assigned to the parameters of the <c>protected</c> constructors prior to invoking them.</remarks>
    ///
    /// <returns>Always returns true (value ignored).</returns>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2Keyword lFINSTRING, Db2OnOffModeKeyword mode) {
      // Reports only the first null member, checked in declaration order, so with both children
      // null the exception names LFINSTRING.
      string paramName;
      if (lFINSTRING == null) paramName = "LFINSTRING";
      else if (mode == null) paramName = "Mode";
      else return true; throw new ArgumentNullException(paramName, "Db2LfInStringOption must not contain null members.");
    }

    /// <summary>
    /// Constructor for the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2LfInStringOption(Db2Keyword lFINSTRING, Db2OnOffModeKeyword mode, int __filler) : base(0) {
      // Assigns without a null check: the serializer and the internal constructor reach this path,
      // and only the internal one validates first.
      this.LFINSTRING = lFINSTRING;
      this.Mode = mode;
    }

    /// <summary>
    /// Constructor for the node with its location.
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    ///
    /// <exception cref="ArgumentNullException">When at least one of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal Db2LfInStringOption(Db2Keyword lFINSTRING, Db2OnOffModeKeyword mode, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lFINSTRING,mode) ? lFINSTRING:null), mode) { }
    
    /// <summary>
    /// Protected initializer
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    [ExcludeFromCodeCoverage]
    protected Db2LfInStringOption(ref LocationInfo locationInfo, Db2Keyword lFINSTRING, Db2OnOffModeKeyword mode) : base (ref locationInfo, false) {
      // Assigns without a null check; the internal location constructor runs MemberValidation
      // before delegating here.
      this.LFINSTRING = lFINSTRING;
      this.Mode = mode;
    }
    
    /// <summary>
    /// Delegated constructor for the node.
    /// </summary>
    ///
    /// <param name="locationInfo">Location of this node in the source text.</param>
    /// <param name="isError">Whether this node is a syntax error root.</param>
    [ExcludeFromCodeCoverage]
    protected Db2LfInStringOption(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

    /// <summary>
    /// Constructor used to represent a syntax error node with an associated text.
    /// </summary>
    ///
    /// <param name="text">The text this error node represents, representation depends on the output-oriented <c>ToString</c> method.</param>
    [ExcludeFromCodeCoverage]
    protected internal Db2LfInStringOption(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Constructor used to represent a syntax error node without an associated text.
    /// </summary>
    ///
    /// <param name="locationInfo">The location of the text this error node represents.</param>
    [ExcludeFromCodeCoverage]
    protected internal Db2LfInStringOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    /// <summary>
    /// Protected constructor for error nodes as parents of others. Used by the serialization system.
    /// </summary>
    ///
    /// <param name="node">An error node to use as a seed.</param>
    [ExcludeFromCodeCoverage]
    protected Db2LfInStringOption(PlainAtom node) : base(node) { }

    /// <summary>
    /// Generated getter.
    /// </summary>
    ///
    /// <returns> The <c>AstType</c> value that maps this concrete type.</returns>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      // The base type uses this constant to identify the concrete node, so it must match the
      // Builder TypeId.
      get { return Db2Constants.LfInStringOption; }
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
      // Slot indexes follow grammar order (LFINSTRING, then Mode) and must agree with SlotCount of
      // 2.
      switch(index) {
        case 0: return slot.Fill(this.LFINSTRING);
        case 1: return slot.Fill(this.Mode);
        // Any index other than 0 or 1 throws, so callers must stay below SlotCount.
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// Gets number of children for Db2LfInStringOption.
    /// </summary>
    ///
    /// <returns>The number of children for the node.</returns>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Gets the factory for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory <Db2LfInStringOption, Db2LfInStringOption.Builder> Factory {
      // Lazy creation without locking; two threads racing here may each build a factory, and the
      // last assignment wins.
      get { return factory ?? (factory = new NodeFactory ()); }
    }

    /// <summary>
    /// Copies this node.
    /// </summary>
    ///
    /// <param name="mode"> Supports copy-with-replacement.</param>
    /// <param name="trackerTokenSource">Track the copying process to detect cycles.</param>
    ///
    /// <returns>Copy of this node.</returns>
    [ExcludeFromCodeCoverage]
    public Db2LfInStringOption Copy(OnOffModeKeyword? mode = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null mode keeps the existing Mode node; a given mode builds a fresh keyword with empty
      // comments, so comments on the old mode node are not carried over.
      Db2LfInStringOption newNode = Db2Emit.Instance.CreateLfInStringOption(this.LFINSTRING,mode == null ? this.Mode : Db2Emit.Instance.OnOffModeKeyword(mode.Value, default(Comments)));
      // Registering the copy lets a shared tracker source detect cycles when several nodes are
      // copied together.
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
      // Every child goes through the context, so a replacement registered for either keyword is
      // picked up; the result is always a new node even if nothing changed.
      return Db2Emit.Instance.CreateLfInStringOption(ctx.Apply(this.LFINSTRING),ctx.Apply(this.Mode));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2LfInStringOption, Db2LfInStringOption.Builder> {

      [ExcludeFromCodeCoverage]
      protected override Db2LfInStringOption CreateErrorNode(ref LocationInfo location) {
        return new Db2LfInStringOption(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override Db2LfInStringOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2LfInStringOption(text);
      }

      [ExcludeFromCodeCoverage]
      public override Db2LfInStringOption.Builder CreateBuilder(Db2LfInStringOption node) {
        return new Db2LfInStringOption.Builder(node);
      }
    }

    /// <summary>
    /// Serializer class for the Db2LfInStringOption node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2LfInStringOption> {

      /// <summary>
      /// Key for this serializer.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the children of a node.
      /// </summary>
      protected override void WriteChildren(Db2LfInStringOption node, SerializerContext ctx) {
        // The write order must match the read order in CreateObject, or the casts there fail or
        // children are swapped.
        ctx.Write(node.LFINSTRING);
        ctx.Write(node.Mode);
      }

      /// <summary>
      /// Creates a node based on the children from the context.
      /// </summary>
      protected override Db2LfInStringOption CreateObject(SerializerContext ctx) {
        // Uses the unvalidated protected constructor, so null children read from the stream are
        // stored as they are.
        return new Db2LfInStringOption(
          (Db2Keyword)ctx.Read(),
          (Db2OnOffModeKeyword)ctx.Read(),
          0
        );
      }
    }

    /// <summary>
    /// Mutable node builder class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2LfInStringOption> {
      /// <summary>
      /// Holds the enum kind rather than the keyword node, so the builder never keeps the original
      /// node's comments.
      /// </summary>
      private OnOffModeKeyword mode;

      /// <summary>
      /// General Constructor.
      /// </summary>
      ///
      /// <param name="origin">The node to be built or null.</param>
      public Builder (Db2LfInStringOption origin = null) : base(origin) {
        if(!(origin is null)) {
          // The cast assumes the Mode keyword's Kind value maps onto OnOffModeKeyword.
          mode = (OnOffModeKeyword)origin.Mode.Kind;
        }
      }

      /// <summary>
      /// <see cref="CompoundBuilder{T}.TypeId"/>
      /// </summary>
      public override int TypeId { get { return Db2Constants.LfInStringOption; } }
      /// <summary>
      /// Gets or sets the mode of the node.
      /// </summary>
        public OnOffModeKeyword Mode {
          get { return mode; }
          set {
            // No null check is possible or needed here because the value is an enum.
            this.mode = value;
            SetModified();
          }
        }
      
      /// <summary>
      /// Generated build method.
      /// </summary>
      protected override Db2LfInStringOption BuildImpl() {
        // With an origin, the build copies it and replaces only the mode, keeping LFINSTRING from
        // the origin.
        if (Origin != null)
          return Origin.Copy(mode, CopyTrackerToken);

        // Without an origin the node is built from the stored mode and the builder comments; an
        // unset mode is the enum default.
        try {
          return Db2Emit.Instance.LfInStringOption(this.mode,
            this.Comments);
        } catch (ArgumentNullException anex) {
          // Turns the null-argument failure into the base builder's missing-member error.
          throw GetMissingMemberException(anex);
        }
      }
        
    }
  }
}
