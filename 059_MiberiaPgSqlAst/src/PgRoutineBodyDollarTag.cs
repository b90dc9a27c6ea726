/*
 * Defines a syntax-tree node for a routine body made of an opening dollar-tag punctuator, a
 * sequence of SQL statements and a closing dollar-tag punctuator. Nodes built from members first
 * pass MemberValidation, which throws ArgumentNullException naming the first null member. Other
 * constructors create error nodes from a location or from raw text. Generic tree walkers see the
 * three members through GetSlot in the order 0, 1, 2, and the serializer writes and reads them in
 * that same order. Copy, Replace and the nested Builder never change this node: each produces a
 * new one through PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;





namespace Miberia.Pg.Sql.Ast {
  public class PgRoutineBodyDollarTag : SqlRoutineBodyOptions,
    ISqlRoutineBodyBoundary {
    
    /// <summary>
    /// Implicit constant storing the name of the node.
    /// </summary>
    public new const string NodeName = "RoutineBodyDollarTag";
    
    /// <summary>
    /// Opening tag. It is slot 0 and the first value serialized, and Copy reuses it unchanged.
    /// </summary>
    public readonly PgPunctuator DollarTag;
    
    public readonly Sequence<ISqlStatement> Statements;
    
    /// <summary>
    /// Closing tag. It is slot 2 and the last value serialized, and like the opening tag it is
    /// never replaced by Copy.
    /// </summary>
    public readonly PgPunctuator DollarTag2;
    
    /// <summary>
    /// Every instance constructor reads and discards this field. It is assigned from
    /// PgLanguageServices.InitToken in the static constructor, so PgLanguageServices is initialized
    /// before any node of this type is used.
    /// </summary>
    private static readonly Nil InitToken;
    
    /// <summary>
    /// Created on first access to the Factory property and cached for later calls.
    /// </summary>
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as Serializer.Key to identify this node type to the serialization framework.
    /// </summary>
    private const long uniqueKey = 639276723731692093L;
    
    
    public Sequence<ISqlStatement> GetStatements() {
      return this.Statements;
    }
    
    #region Construction
    
    /// <summary>
    /// The conditional exists only so that MemberValidation runs before chaining. Because
    /// MemberValidation either returns true or throws, dollarTag is passed through unchanged. The
    /// trailing 0 selects the overload that takes no location.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal PgRoutineBodyDollarTag(PgPunctuator dollarTag, Sequence<ISqlStatement> statements, PgPunctuator dollarTag2) : 
        this(((MemberValidation(dollarTag, statements, dollarTag2)
            ? dollarTag
            : null)), statements, dollarTag2, 0) {
    }
    
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(PgPunctuator dollarTag, Sequence<ISqlStatement> statements, PgPunctuator dollarTag2) {
      // Members are checked in declaration order and only the first null is reported. For example,
      // if DollarTag is set but Statements and DollarTag2 are both null, the exception names
      // Statements.
      string nullField = ((dollarTag == null)
          ? "DollarTag"
          : ((statements == null)
              ? "Statements"
              : ((dollarTag2 == null)
                  ? "DollarTag2"
                  : null)));
      if ((nullField != null)) {
        throw new System.ArgumentNullException(nullField, "PgRoutineBodyDollarTag must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Assigns the fields without null checks. The serializer calls this constructor directly, so
    /// deserialized nodes skip MemberValidation. The __filler argument only tells this overload
    /// apart from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected PgRoutineBodyDollarTag(PgPunctuator dollarTag, Sequence<ISqlStatement> statements, PgPunctuator dollarTag2, int __filler) : 
        base(0) {
      _ = InitToken;
      this.DollarTag = dollarTag;
      this.Statements = statements;
      this.DollarTag2 = dollarTag2;
    }
    
    /// <summary>
    /// Follows the same validate-then-chain pattern as the constructor without a location, but
    /// passes the location through by reference.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal PgRoutineBodyDollarTag(PgPunctuator dollarTag, Sequence<ISqlStatement> statements, PgPunctuator dollarTag2, ref LocationInfo locationInfo) : 
        this(ref locationInfo, ((MemberValidation(dollarTag, statements, dollarTag2)
            ? dollarTag
            : null)), statements, dollarTag2) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected PgRoutineBodyDollarTag(ref LocationInfo locationInfo, PgPunctuator dollarTag, Sequence<ISqlStatement> statements, PgPunctuator dollarTag2) : 
        base(ref locationInfo, false) {
      _ = InitToken;
      this.DollarTag = dollarTag;
      this.Statements = statements;
      this.DollarTag2 = dollarTag2;
    }
    
    /// <summary>
    /// Creates a node with no members, marked as an error or not according to isError.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected PgRoutineBodyDollarTag(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
      _ = InitToken;
    }
    
    /// <summary>
    /// Creates an error node that holds raw text atoms in place of parsed members. NodeFactory uses
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal PgRoutineBodyDollarTag(Sequence<PlainAtom> text) : 
        base(text) {
      _ = InitToken;
    }
    
    
    /// <summary>
    /// Creates an error node at a location by passing true as the error flag. NodeFactory uses it.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal PgRoutineBodyDollarTag(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
      _ = InitToken;
    }
    
    #endregion
    
    #region Copy & replace
    
    [ExcludeFromCodeCoverage()]
    protected PgRoutineBodyDollarTag(PlainAtom node) : 
        base(node) {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return PgConstants.RoutineBodyDollarTag;
      }
    }
    
    /// <summary>
    /// Valid indexes are 0 to SlotCount minus 1, that is 0 to 2. The statement sequence fills slot
    /// 1 itself, while the punctuators go through slot.Fill. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.DollarTag);
        case 1:
          return this.Statements.Fill(ref slot);
        case 2:
          return slot.Fill(this.DollarTag2);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 3;
      }
    }
    
    #endregion
    
    #region Factory
    
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<PgRoutineBodyDollarTag, Builder> {
      
      protected override PgRoutineBodyDollarTag CreateErrorNode(ref LocationInfo location) {
        return new PgRoutineBodyDollarTag(ref location);
      }
      
      protected override PgRoutineBodyDollarTag CreateErrorNode(Sequence<PlainAtom> text) {
        return new PgRoutineBodyDollarTag(text);
      }
      
      public override Builder CreateBuilder(PgRoutineBodyDollarTag node) {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Implicit factory.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<PgRoutineBodyDollarTag, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    #endregion
    
    #region Copy
    
    /// <summary>
    /// Node copy method
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public PgRoutineBodyDollarTag Copy(Sequence<ISqlStatement> statements = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // Only Statements can be replaced. A null argument keeps the current sequence, so passing
      // null cannot clear it.
      PgRoutineBodyDollarTag copy = PgEmit.Instance.CreateRoutineBodyDollarTag(this.DollarTag, (statements ?? this.Statements), this.DollarTag2);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Replacer method used during tree rewriting.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      // Every member is passed through ctx.Apply and a new node is built from the results, even
      // when no child changed.
      return PgEmit.Instance.CreateRoutineBodyDollarTag(ctx.Apply(this.DollarTag), ctx.Apply(this.Statements), ctx.Apply(this.DollarTag2));
    }
    
    #endregion
    
    #region Services
    
    /// <summary>
    /// 'Language services' contract.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services {
      get {
        return PgLanguageServices.Instance;
      }
    }
    
    #endregion
    
    static PgRoutineBodyDollarTag() {
      InitToken = PgLanguageServices.InitToken;
    }
    
    #region Serialization
    
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage()]
    internal class Serializer : Compound.CompoundSerializer<PgRoutineBodyDollarTag> {
      
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      /// <summary>
      /// This order must match the read order in CreateObject: opening tag, statements, closing
      /// tag.
      /// </summary>
      protected override void WriteChildren(PgRoutineBodyDollarTag node, SerializerContext ctx) {
        ctx.Write(node.DollarTag);
        node.Statements.Serialize(ctx);
        ctx.Write(node.DollarTag2);
      }
      
      protected override PgRoutineBodyDollarTag CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the three reads happen in the order they were
        // written. The constructor used here does not validate, so null members read from the
        // stream are not rejected.
        return new PgRoutineBodyDollarTag(((PgPunctuator)(ctx.Read())), Sequence<ISqlStatement>.Read(ctx), ((PgPunctuator)(ctx.Read())), 0);
      }
    }
    #endregion
    #region Builder
    
    /// <summary>
    /// Builder for <see cref="PgRoutineBodyDollarTag"/> AST Node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<PgRoutineBodyDollarTag> {
      
      /// <summary>
      /// The builder holds Statements either as a finished sequence or as a sequence builder. When
      /// the sequence builder exists, BuildImpl uses its output instead.
      /// </summary>
      private Sequence<ISqlStatement> statements;
      
      private SequenceBuilder<ISqlStatement> statementsBuilder;
      
      /// <summary>
      /// Default constructor.
      /// </summary>
      public Builder(PgRoutineBodyDollarTag origin = null) : 
          base(origin) {
        // Only Statements is taken from the origin. The dollar tags come from the origin at build
        // time through Copy.
        if ((origin != null)) {
          this.statements = origin.Statements;
        }
      }
      
      /// <summary>
      /// Id of newly built nodes.
      /// </summary>
      public override int TypeId {
        get {
          return PgConstants.RoutineBodyDollarTag;
        }
      }
      
      /// <summary>
      /// Builder for property 'Statements'.
      /// </summary>
      /// <value>Sequence node that needs to be of type ISqlStatement.</value>
      public SequenceBuilder<ISqlStatement> StatementsBuilder {
        get {
          // On first access the sequence builder is seeded with the current statements value.
          return this.statementsBuilder ?? (this.statementsBuilder = base.CreateSequenceBuilder(this.statements));
        }
      }
      
      /// <summary>
      /// Gets or sets the value of the 'Statements' child of the node being built.
      /// </summary>
      public Sequence<ISqlStatement> Statements {
        get {
          return this.statements;
        }
        set {
          this.statements = value;
          base.SetModified();
          // Dropping the sequence builder lets the newly assigned sequence take effect, because
          // BuildImpl would otherwise prefer the builder's output.
          this.statementsBuilder = null;
        }
      }
      
      protected override PgRoutineBodyDollarTag BuildImpl() {
        if ((this.Origin != null)) {
          // With an origin, the node is built through Copy so both dollar tags are kept. If
          // neither a sequence nor a sequence builder is set, Copy falls back to the origin's
          // statements.
          return this.Origin.Copy(this.statementsBuilder?.Build() ?? this.statements, this.CopyTrackerToken);
        }
        try {
          // Without an origin, only statements and comments are passed to PgEmit. An
          // ArgumentNullException for a missing member is rethrown as the builder's missing-member
          // exception.
          return PgEmit.Instance.RoutineBodyDollarTag(this.statementsBuilder?.Build() ?? this.statements, this.Comments);
        }
        catch (System.ArgumentNullException e) {
          throw base.GetMissingMemberException(e);
        }
      }
    }
    #endregion
  }
}
