/*
 * Models a variable statement: a declaration keyword, a comma-separated sequence of declarators
 * and an optional semicolon. The two required children are checked for null on construction. The
 * exported Serializer writes keyword, declarators and semicolon in that order and reads them back
 * through the unvalidated filler constructor, while Copy and Replace rebuild nodes through
 * JSEmit.Instance. Builder keeps the keyword as an enum value and the semicolon as a nullable flag
 * rather than as tokens, and Copy turns them back into tokens. BuildImpl calls Copy when the
 * builder started from an existing node and JSEmit.Instance.VarStat otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST {
  /// <summary>
  /// Represents the non-terminal as a node in the syntax tree.
  /// </summary>
  /// <remarks>JSVarStat : JSStat</remarks>
  public class JSVarStat : JSStat {
    /// <summary>The name of this node type.</summary>
    public const string NodeName = "VarStat";

    /// <summary>
    /// Created on the first read of the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    #region NodeFactory
    /// <summary>
    /// Describes the node's creation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<JSVarStat, Builder> {
      /// <summary>Called when an error node is needed.</summary>
      protected override JSVarStat CreateErrorNode(ref LocationInfo location) {
        return new JSVarStat(ref location);
      }
      /// <summary>Called when an error node is needed.</summary>
      protected override JSVarStat CreateErrorNode(Sequence<PlainAtom> text) {
        return new JSVarStat(text);
      }
      /// <summary>Called to create a different builder for a given node.</summary>
      public override Builder CreateBuilder(JSVarStat node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Returned by Serializer.Key as a fixed compile-time constant.
    /// </summary>
    private const long uniqueKey = 635931956089008997L;
    #region Serializer
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSVarStat> {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// The keyword is written first, then the declarator sequence, then the semicolon option,
      /// matching the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(JSVarStat node, SerializerContext ctx) {
        ctx.Write(node.VarDeclarationKeyword);
        node.Declarators.Serialize(ctx);
        node.Semicolon.Serialize(ctx);
      }
      /// <summary>
      /// Uses the filler constructor, so nothing read here is checked for null.
      /// </summary>
      protected override JSVarStat CreateObject(SerializerContext ctx) {
        return new JSVarStat(
          (JSVarDeclarationKeyword) ctx.Read()
          , Sequence<JSVarDecl, JSComma>.Read(ctx)
          , Option<JSPunctuator>.Read(ctx)
          , 0
        );
      }
    }
    #endregion
    #endregion

    #region Children
    public readonly JSVarDeclarationKeyword VarDeclarationKeyword;
    public readonly Sequence<JSVarDecl, JSComma> Declarators;
    public readonly Option<JSPunctuator> Semicolon;
    #endregion

    #region Constructors
    /// <summary>
    /// The keyword is tested first, then declarators; Semicolon is an Option and may be empty,
    /// which covers a statement written without a semicolon.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal JSVarStat(JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators, Option<JSPunctuator> semicolon)
      : this(MemberValidation(varDeclarationKeyword, declarators) && true ? varDeclarationKeyword : null, declarators, semicolon, 0) {
    }
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators) {
      string name0 = varDeclarationKeyword == null ? "VarDeclarationKeyword" : declarators == null ? "Declarators" : null;
      if(name0 != null) throw new ArgumentNullException(name0, "JSVarStat must not contain null members.");
      return true;
    }
    /// <summary>
    /// The extra int only distinguishes this overload; it stores all three children without
    /// validation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected JSVarStat(JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators, Option<JSPunctuator> semicolon, int __filler)
      : base(0) {
      this.VarDeclarationKeyword = varDeclarationKeyword;
      Declarators = declarators;
      Semicolon = semicolon;
    }

    [ExcludeFromCodeCoverage()]
    internal JSVarStat(JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(varDeclarationKeyword, declarators) && true ? varDeclarationKeyword : null, declarators, semicolon) {
    }
    [ExcludeFromCodeCoverage()]
    protected JSVarStat(ref LocationInfo locationInfo, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators, Option<JSPunctuator> semicolon)
      : base(ref locationInfo, false) {
      this.VarDeclarationKeyword = varDeclarationKeyword;
      Declarators = declarators;
      Semicolon = semicolon;
    }
    /// <summary>
    /// Leaves the children unassigned and forwards only the location and error flag.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected JSVarStat(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage()]
    protected internal JSVarStat(Sequence<PlainAtom> text)
      : base(text) { }
    /// <summary>
    /// Location-only error node with the error flag set to true, created by NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal JSVarStat(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage()]
    protected JSVarStat(PlainAtom node)
      : base(node) { }
    #endregion

    #region Overrides
    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return JSConstants.VarStat; } }
    /// <summary>
    /// Slots 0 to 2 are keyword, declarators and semicolon, matching SlotCount of 3. The sequence
    /// and the option fill the slot themselves, and any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if(index == 0) return slot.Fill(VarDeclarationKeyword);
      else if(index == 1) return Declarators.Fill(ref slot);
      else if(index == 2) return Semicolon.Fill(ref slot);
      else throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 3; } }
    #endregion

    #region Extensions
    [ExcludeFromCodeCoverage()]
    public static Factory<JSVarStat, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Each null argument keeps the current child, and a keyword value becomes a new keyword token
    /// with default comments. For a statement ending in a semicolon, Copy(semicolon: false) gives
    /// an empty Semicolon, Copy(semicolon: true) gives a fresh semicolon punctuator, and Copy()
    /// keeps the existing token.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public JSVarStat Copy(VarDeclarationKeyword? varDeclarationKeyword = null, Sequence<JSVarDecl, JSComma> declarators = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = JSEmit.Instance.CreateVarStat((varDeclarationKeyword == null ? this.VarDeclarationKeyword : JSEmit.Instance.VarDeclarationKeyword(varDeclarationKeyword.Value, default(Common.AST.Comments))), declarators ?? Declarators, semicolon == null ? Semicolon : semicolon.Value ? (Option<JSPunctuator>) (JSPunctuator) Punctuator.Semicolon : Option.Empty);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
    #endregion

    /// <summary>
    /// Unlike Copy, Replace passes all three children, the keyword token included, through the
    /// context.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) =>
        JSEmit.Instance.CreateVarStat(ctx.Apply(this.VarDeclarationKeyword), ctx.Apply(Declarators), ctx.Apply(Semicolon));
    /// <summary>Builder class to create and modify abstract syntax trees.</summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<JSVarStat> {
      #region Members
      /// <summary>
      /// Nullable so BuildImpl can tell an unset keyword from the enum's default value.
      /// </summary>
      private VarDeclarationKeyword? varDeclarationKeyword;
      private Sequence<JSVarDecl, JSComma> declarators;
      /// <summary>
      /// Created on demand from declarators; once it exists, BuildImpl builds it instead of using
      /// declarators.
      /// </summary>
      private SequenceBuilder<JSVarDecl, JSComma> declaratorsBuilder;
      /// <summary>
      /// Null means no choice was made: with an origin the existing Semicolon is kept, while true
      /// adds a semicolon and false removes it.
      /// </summary>
      private bool? semicolon;
      #endregion

      #region Constructors
      public Builder(JSVarStat origin = null)
        : base(origin) {
        if(origin != null) {
          // The keyword token's Kind is cast back to the enum so that Copy can recreate the token
          // when building.
          this.varDeclarationKeyword = (VarDeclarationKeyword) origin.VarDeclarationKeyword.Kind;
          this.declarators = origin.Declarators;
          // semicolon is set to true only when the origin has one; otherwise it stays null and
          // Copy keeps the origin's empty Semicolon.
          if(origin.Semicolon.HasValue)
            this.semicolon = origin.Semicolon.HasValue;
        }
      }
      #endregion

      #region Overrides
      public override int TypeId { get { return JSConstants.VarStat; } }
      #endregion

      #region Properties
      public VarDeclarationKeyword VarDeclarationKeyword {
        // Returns the enum's default value when nothing was set, even though BuildImpl without an
        // origin still treats the keyword as missing.
        get { return varDeclarationKeyword.GetValueOrDefault(); }
        set { varDeclarationKeyword = value; base.SetModified(); }
      }
      public SequenceBuilder<JSVarDecl, JSComma> DeclaratorsBuilder {
        // The first read creates a builder seeded with the current declarators; from then on,
        // BuildImpl takes its result.
        get { return declaratorsBuilder ?? (declaratorsBuilder = CreateSequenceBuilder(declarators)); }
      }
      public Sequence<JSVarDecl, JSComma> Declarators {
        get { return declarators; }
        // Clearing the builder makes the assigned sequence the one BuildImpl uses and discards
        // edits made through DeclaratorsBuilder.
        set { declarators = value; SetModified(); declaratorsBuilder = null; }
      }
      public bool? Semicolon {
        get { return semicolon; }
        set { semicolon = value; base.SetModified(); }
      }
      #endregion

      #region Methods
      /// <summary>
      /// With an origin, all three values go to Copy, where any null keeps the origin's child.
      /// Without one, a missing keyword throws ArgumentNullException before VarStat is called.
      /// </summary>
      protected override JSVarStat BuildImpl() {
        if(Origin != null)
          return Origin.Copy(
            varDeclarationKeyword
            , declaratorsBuilder == null ? declarators : declaratorsBuilder.Build()
            , semicolon
            , trackerTokenSource:CopyTrackerToken
          );
        else {
          try {
            return JSEmit.Instance.VarStat(
              varDeclarationKeyword ?? throw new ArgumentNullException("VarDeclarationKeyword")
              , declaratorsBuilder == null ? declarators : declaratorsBuilder.Build()
              , semicolon
              , Comments
            );
          }
          catch(ArgumentNullException e) {
            // Converts the missing-keyword or other null-member failure into the builder's
            // missing-member exception.
            throw GetMissingMemberException(e);
          }
        }
      }
      #endregion
    }
  }
  #pragma warning restore
}
