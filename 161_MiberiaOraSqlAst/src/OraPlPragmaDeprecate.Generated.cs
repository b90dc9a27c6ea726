using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
    [Category("Statement")]
    [GrammarElement("DEPRECATE PRAGMA")]
    
    public class OraPlPragmaDeprecate: OraPlPragma {
    #region Properties

    public readonly OraKeyword Deprecate;
    public readonly SqlPunctuator Lpar;
    public readonly SqlName PlsIdentifier;
    /// <summary>
    /// Comma and CharacterLiteral are Option values that may be empty, while the other tokens are
    /// required to be non-null by the validating constructors.
    /// </summary>
    public readonly Option<SqlPunctuator> Comma;
    public readonly Option<SqlLiteralExpr> CharacterLiteral;
    public readonly SqlPunctuator Rpar;
    #endregion
    public const String NodeName = "PlPragmaDeprecate";
    private static NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value, which ties serialized nodes of this type to this class.
    /// </summary>
    private const long uniqueKey = 639276723780627840L;
    #region Constructors
    
    [ExcludeFromCodeCoverage]
    internal OraPlPragmaDeprecate(OraKeyword pragma, OraKeyword deprecate, SqlPunctuator lpar, SqlName plsIdentifier, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> characterLiteral, SqlPunctuator rpar) :
        this((MemberValidation(pragma, deprecate, lpar, plsIdentifier, rpar) ? pragma : null), deprecate, lpar, plsIdentifier, comma, characterLiteral, rpar, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword pragma, OraKeyword deprecate, SqlPunctuator lpar, SqlName plsIdentifier, SqlPunctuator rpar) {
        // The chained conditional names the first null argument in parameter order. For example,
        // if both lpar and rpar are null, the exception reports "Lpar". Comma and characterLiteral
        // are not checked because they are Options.
        string argName = pragma == null ? "Pragma" : deprecate == null ? "Deprecate" : lpar == null ? "Lpar" : plsIdentifier == null ? "PlsIdentifier" : rpar == null ? "Rpar" : null;
        if (argName != null) {
            throw new ArgumentNullException(argName, "OraPlPragmaDeprecate must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The __filler parameter only separates this signature from the otherwise identical internal
    /// one. This overload skips validation, so a caller such as the Serializer's CreateObject hands
    /// tokens straight in.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaDeprecate(OraKeyword pragma, OraKeyword deprecate, SqlPunctuator lpar, SqlName plsIdentifier, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> characterLiteral, SqlPunctuator rpar, int __filler) :
        base(pragma, 0) {
        this.Deprecate = deprecate;
        this.Lpar = lpar;
        this.PlsIdentifier = plsIdentifier;
        this.Comma = comma;
        this.CharacterLiteral = characterLiteral;
        this.Rpar = rpar;
    }

    /// <summary>
    /// This applies the same null check as the first internal constructor, then forwards the
    /// caller's location info by reference to the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlPragmaDeprecate(OraKeyword pragma, OraKeyword deprecate, SqlPunctuator lpar, SqlName plsIdentifier, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> characterLiteral, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
        this(ref locationInfo, (MemberValidation(pragma, deprecate, lpar, plsIdentifier, rpar) ? pragma : null), deprecate, lpar, plsIdentifier, comma, characterLiteral, rpar) {}

    [ExcludeFromCodeCoverage]
    protected OraPlPragmaDeprecate(ref LocationInfo locationInfo, OraKeyword pragma, OraKeyword deprecate, SqlPunctuator lpar, SqlName plsIdentifier, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> characterLiteral, SqlPunctuator rpar) : 
        base(ref locationInfo, pragma)  {
        this.Deprecate = deprecate;
        this.Lpar = lpar;
        this.PlsIdentifier = plsIdentifier;
        this.Comma = comma;
        this.CharacterLiteral = characterLiteral;
        this.Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaDeprecate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage]
    protected internal OraPlPragmaDeprecate(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// This is the location-only error constructor that NodeFactory uses; it passes true as the
    /// base error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlPragmaDeprecate(ref LocationInfo locationInfo): base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaDeprecate(PlainAtom node) : base(node) {}
    #endregion
    
    #region Overrides
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType { get { return OraConstants.PlPragmaDeprecate; } }
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot) {
        switch (index) {
            case 0 : return slot.Fill(Pragma);
            case 1 : return slot.Fill(Deprecate);
            case 2 : return slot.Fill(Lpar);
            case 3 : return slot.Fill(PlsIdentifier);
            case 4 : return Comma.Fill(ref slot);
            case 5 : return CharacterLiteral.Fill(ref slot);
            case 6 : return slot.Fill(Rpar);
            default : throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 7; } }

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlPragmaDeprecate, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    #endregion

    /// <summary>
    /// Passing nulls keeps every member from this node, so only the tracking token source is
    /// forwarded.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override OraPlPragma CopyPlPragma(ICopyTrackerTokenSource trackerTokenSource) { var tts = trackerTokenSource; return Copy(null, null, null, tts); }
    [ExcludeFromCodeCoverage]
    public OraPlPragmaDeprecate Copy(
            SqlName plsIdentifier = null,
            bool? comma = default,
            Option<SqlLiteralExpr>? characterLiteral = default,
            ICopyTrackerTokenSource trackerTokenSource = null) {
        var result = OraEmit.Instance.CreatePlPragmaDeprecate(
            Pragma,
            Deprecate,
            Lpar,
            plsIdentifier ?? PlsIdentifier,
            comma.HasValue ? comma.Value ?  (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty : Comma,
            characterLiteral.HasValue ? characterLiteral.Value : CharacterLiteral,
            Rpar);
        // This records the copy relationship between this node and the result through the given
        // token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// This passes each of the seven children through the context in slot order and emits a new
    /// node. Unlike Copy, it does no copy tracking.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return OraEmit.Instance.CreatePlPragmaDeprecate(
            ctx.Apply(Pragma),
            ctx.Apply(Deprecate),
            ctx.Apply(Lpar),
            ctx.Apply(PlsIdentifier),
            ctx.Apply(Comma),
            ctx.Apply(CharacterLiteral),
            ctx.Apply(Rpar));
    }
    /// <summary>
    /// Only the error-node and builder hooks are supplied here, covering error nodes from a
    /// location or from raw text and builders seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlPragmaDeprecate, Builder> {

        protected override OraPlPragmaDeprecate CreateErrorNode(ref LocationInfo location) { return new OraPlPragmaDeprecate(ref location); }
        
        protected override OraPlPragmaDeprecate CreateErrorNode(Sequence<PlainAtom> text) { return new OraPlPragmaDeprecate(text); }
        public override Builder CreateBuilder(OraPlPragmaDeprecate node) { return new Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraPlPragmaDeprecate> {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order must match the read order in CreateObject. Each Option serializes
        /// itself, so an absent comma or literal is recorded by the Option.
        /// </summary>
        protected override void WriteChildren(OraPlPragmaDeprecate node, SerializerContext ctx) {
            ctx.Write<OraKeyword>(node.Pragma);
            ctx.Write<OraKeyword>(node.Deprecate);
            ctx.Write<SqlPunctuator>(node.Lpar);
            ctx.Write<SqlName>(node.PlsIdentifier);
            node.Comma.Serialize(ctx);
            node.CharacterLiteral.Serialize(ctx);
            ctx.Write<SqlPunctuator>(node.Rpar);
    }

    /// <summary>
    /// Children are read back in write order and passed to the unvalidated protected constructor
    /// through the filler argument 0.
    /// </summary>
    protected override OraPlPragmaDeprecate CreateObject(SerializerContext ctx) {
        return new OraPlPragmaDeprecate(
            (OraKeyword)ctx.Read(),
            (OraKeyword)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            (SqlName)ctx.Read(),
            Option<SqlPunctuator>.Read(ctx),
            Option<SqlLiteralExpr>.Read(ctx),
            (SqlPunctuator)ctx.Read(),
            0);
    }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlPragmaDeprecate> {
        /// <summary>
        /// The builder starts from the origin's values. Comma becomes true only when the origin has
        /// one; otherwise it stays null, which Copy treats as keeping the origin's comma. The
        /// literal is copied only when present.
        /// </summary>
        public Builder(OraPlPragmaDeprecate origin = null) : 
                base(origin) {
            if (origin != null) {
                this.plsIdentifier.Value = origin.PlsIdentifier;
                if (origin.Comma.HasValue) {
                    this.comma = origin.Comma.HasValue;
                }
                if (origin.CharacterLiteral.HasValue) {
                    this.characterLiteral.Value = origin.CharacterLiteral.Value;
                }
            }
        }

        public override Int32 TypeId { get { return OraConstants.PlPragmaDeprecate; } }

        public SqlName PlsIdentifier { 
            get { 
                return this.plsIdentifier.Value;
            } 
            set { 
                // The identifier is a required member, so null is rejected here rather than at
                // build time.
                if (value == null) {
                    throw new ArgumentNullException("value", "PlsIdentifier value can't be null.");
                }
                this.plsIdentifier.SetValue(value, this);
            } 
        }
        public TBuilder GetPlsIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref this.plsIdentifier);
        public void SetPlsIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
                this.plsIdentifier.SetBuilder(builder, this);
       public MemberProxy<SqlName> GetPlsIdentifierSlot() {
            return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(m => ref m.plsIdentifier));
        }
        /// <summary>
        /// Comma is a plain field rather than a Member, so the setter must call SetModified itself
        /// to mark the builder as changed. Its true, false and null values mean add, remove or
        /// keep, as in Copy.
        /// </summary>
        public bool? Comma { 
            get { 
                return this.comma;
            } 
            set { 
                    this.comma= value;
                    SetModified();
            } 
        }
       
        public SqlLiteralExpr CharacterLiteral { 
            get { 
                return this.characterLiteral.Value;
            } 
            set { 
                    this.characterLiteral.SetValue(value, this);
            } 
        }
        public TBuilder GetCharacterLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref this.characterLiteral);
        public void SetCharacterLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr =>
                this.characterLiteral.SetBuilder(builder, this);
       /// <summary>
       /// The proxy reaches the literal member by reference, so edits through the slot change this
       /// builder's field directly.
       /// </summary>
       public MemberProxy<SqlLiteralExpr> GetCharacterLiteralSlot() {
            return CreateMemberProxy(this, new MemberAccessor<SqlLiteralExpr, Builder>(m => ref m.characterLiteral));
        }
        private Member<SqlName> plsIdentifier;
        private bool? comma;
        private Member<SqlLiteralExpr> characterLiteral;
        /// <summary>
        /// With an origin, the build goes through Copy. A nested literal builder's result takes
        /// precedence over the stored literal value, and it is wrapped in an Option because Copy
        /// expects one. Without an origin, a fresh node is emitted with the builder's comments.
        /// </summary>
        protected override OraPlPragmaDeprecate BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(
                    plsIdentifier:this.plsIdentifier.GetValue(),
                    comma:this.comma,
                    characterLiteral:Option.New(this.characterLiteral.Builder?.Build() ?? this.characterLiteral.Value),
                    trackerTokenSource: CopyTrackerToken);
            }
            try {
                return OraEmit.Instance.PlPragmaDeprecate(
                    plsIdentifier:this.plsIdentifier.GetValue(),
                    comma:this.comma,
                    characterLiteral:this.characterLiteral.Builder?.Build() ?? this.characterLiteral.Value,
                    comments: this.Comments);
            } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
        }
    }
    }
}
