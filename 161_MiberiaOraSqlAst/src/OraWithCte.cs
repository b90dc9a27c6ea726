/*
 * Defines the Ora WITH-statement node. It extends SqlWithCte with an optional Declarations child
 * that sits after the WITH keyword. Constructors that take members require With, CTEs and
 * Statement through MemberValidation; Lpar, Declarations and Rpar are Options and may be empty.
 * Six slots expose the children in source order (Lpar, With, Declarations, CTEs, Rpar, Statement),
 * and the Serializer writes and reads them in that same order. Copy lets callers override the
 * parentheses as booleans and replace the other members, while With is always kept. The nested
 * Builder mirrors those members, records edits with SetModified, and turns them into either a
 * tracked copy of its origin or a fresh node from OraEmit.Instance.
 */
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// These attributes place the node in the "Statement" category and associate it with the "WITH"
    /// grammar element.
    /// </summary>
    [CategoryAttribute("Statement", true, false)]
    [GrammarElementAttribute("WITH", true, false)]
    public class OraWithCte: SqlWithCte
    {

        /// <summary>
        /// Marked as following the With keyword, which matches its slot position right after With.
        /// </summary>
        [AfterAttribute("With")]
        public readonly Option<OraPlSqlDeclaration> Declarations;

        public const string NodeName = "WithCte";
        
        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken; each instance
        /// constructor reads it and discards the value.
        /// </summary>
        static readonly Nil InitToken;

        static NodeFactory factory;
        
        /// <summary>
        /// Returned as the serializer Key and must not collide with any other node type's key.
        /// </summary>
        private const long uniqueKey = 639276723780875619L;
                
        /// <summary>
        /// Only the required members are checked, in the order With, CTEs, Statement, and the first
        /// null one is named in the ArgumentNullException. The optional Lpar, Declarations and Rpar
        /// are never checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @with, Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs, ISqlStatement statement)
        {
            string memberInError = null;
            if (@with == null)
                memberInError = "With";
            else if (cTEs == null)
                memberInError = "CTEs";
            else if (statement == null)
                memberInError = "Statement";
            if (memberInError != null)
                throw new System.ArgumentNullException(memberInError, "OraWithCte must not contain null members.");
            
            return true;
        }
        
        // For internal use only.See Copy().
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraWithCte(Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Miberia.AnsiSql.AST.SqlKeyword @with, Option<OraPlSqlDeclaration> declarations, Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ISqlStatement statement) : this(MemberValidation(@with, cTEs, statement) ? lpar : default, @with, declarations, cTEs, rpar, statement, 0) { }

        /// <summary>
        /// Validates members in the same way as the plain internal constructor and also carries the
        /// source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraWithCte(Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Miberia.AnsiSql.AST.SqlKeyword @with, Option<OraPlSqlDeclaration> declarations, Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ISqlStatement statement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, cTEs, statement) ? lpar : default, @with, declarations, cTEs, rpar, statement) { }

        /// <summary>
        /// Skips validation. The base receives everything except Declarations, which only this
        /// class stores.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithCte(Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Miberia.AnsiSql.AST.SqlKeyword @with, Option<OraPlSqlDeclaration> declarations, Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ISqlStatement statement, int __filler) : 
                base(lpar, @with, cTEs, rpar, statement, 0)
        {
            _ = InitToken;
            
            // Assigned after the base constructor has stored the inherited members.
            this.Declarations = declarations;
        }
        
        /// <summary>
        /// Location-aware counterpart of the filler constructor, also without validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithCte(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Miberia.AnsiSql.AST.SqlKeyword @with, Option<OraPlSqlDeclaration> declarations, Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ISqlStatement statement) : 
                base(ref locationInfo, lpar, @with, cTEs, rpar, statement)
        {
            _ = InitToken;
            
            this.Declarations = declarations;
        }
        
        /// <summary>
        /// Error-node path; it sets no members, so Declarations keeps its default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithCte(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        { 
            _ = InitToken;
        }
        // For backwards compatibility.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraWithCte(Sequence<PlainAtom> text) : 
                base(text)
        { 
            _ = InitToken;
        }
        // For backwards compatibility.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraWithCte(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        { 
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithCte(PlainAtom node) : 
                base(node)
        { 
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.WithCte;
            }
        }

        /// <summary>
        /// Slot order is Lpar, With, Declarations, CTEs, Rpar, Statement. Optional and sequence
        /// members fill the slot through their own Fill, and any index outside 0–5 throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Lpar.Fill(ref slot);
                case 1:
                    return slot.Fill(this.With);
                case 2:
                    return this.Declarations.Fill(ref slot);
                case 3:
                    return this.CTEs.Fill(ref slot);
                case 4:
                    return this.Rpar.Fill(ref slot);
                case 5:
                    return slot.Fill(this.Statement);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the six cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraWithCte, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        // For internal use only. Use builders to create nodes.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraWithCte Copy(bool? lpar = null, Option<OraPlSqlDeclaration>? declarations = null, Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs = null, bool? rpar = null, ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lpar and Rpar follow the same rule. Null keeps the current value, true inserts the
            // standard punctuator, and false empties it; for example, Copy(lpar: false) drops the
            // opening parenthesis. Null for declarations, cTEs or statement keeps the existing
            // child, so this overload cannot clear them.
            var newNode = OraEmit.Instance.CreateWithCte(
                    lpar.HasValue ? (lpar.Value ? (Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Option.Empty) : this.Lpar,
                    this.With,
                    declarations ?? this.Declarations,
                    cTEs ?? this.CTEs,
                    rpar.HasValue ? (rpar.Value ? (Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Option.Empty) : this.Rpar,
                    statement ?? this.Statement);
            // Records the copy against the optional token source; the Builder passes
            // CopyTrackerToken here.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Every child, including the optional ones, goes through ctx.Apply before the node is
        /// rebuilt through OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateWithCte(
                    ctx.Apply(this.Lpar),
                    ctx.Apply(this.With),
                    ctx.Apply(this.Declarations),
                    ctx.Apply(this.CTEs),
                    ctx.Apply(this.Rpar),
                    ctx.Apply(this.Statement));
        }

        #region Services

        /// <summary>
        /// Reports the Ora language services as this node's services.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Copies the shared token once, before any instance of this type is constructed.
        /// </summary>
        static OraWithCte()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes come from the location-only constructor, which marks them as errors, or from
        /// raw text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraWithCte, Builder>
        {
            protected override OraWithCte CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraWithCte(ref location);
            }

            // For backwards compatibility.
            protected override OraWithCte CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWithCte(text);
            }
            
            public override Builder CreateBuilder(OraWithCte node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover it alongside the other
        /// node serializers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraWithCte>
        {
            public override long Key
            {
                get
                {
                    return OraWithCte.uniqueKey;
                }
            }
            /// <summary>
            /// Optional and sequence members serialize themselves, while required single nodes go
            /// through ctx.Write. The sequence must match CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(OraWithCte node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                ctx.Write(node.With);
                node.Declarations.Serialize(ctx);
                node.CTEs.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                ctx.Write(node.Statement);
            }
            
            /// <summary>
            /// Reads the six members back in write order and uses the filler constructor, so
            /// deserialized values skip MemberValidation.
            /// </summary>
            protected override OraWithCte CreateObject(SerializerContext ctx)
            {
                return new OraWithCte(
                        Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
                        (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                        Option<OraPlSqlDeclaration>.Read(ctx),
                        Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                        Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
                        (ISqlStatement)ctx.Read(),
                        0);
            }            
        }
        #endregion
	    
        /// <summary>
        /// Holds editable state for each member except With, which can only come from an origin
        /// through Copy or from OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Ora.Sql.Ast.OraWithCte>
        {
            /// <summary>
            /// The builder's fields are seeded from the origin. Lpar and Rpar become true only when
            /// the origin has them and otherwise stay null, which Copy treats as keeping the
            /// origin's value. Declarations is taken only when present, while CTEs and Statement
            /// are always taken.
            /// </summary>
            public Builder(Miberia.Ora.Sql.Ast.OraWithCte origin = null): base(origin)
            {
                if (origin != null)
                {
                    if ((origin.Lpar).HasValue)
                        this.lpar = (origin.Lpar).HasValue;
                    if ((origin.Declarations).HasValue)
                        this.declarations.Value = origin.Declarations.Value;
                    this.cTEs = origin.CTEs;
                    if ((origin.Rpar).HasValue)
                        this.rpar = (origin.Rpar).HasValue;
                    this.statement.Value = origin.Statement;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.WithCte;
                }
            }
            
            /// <summary>
            /// Null means unspecified, true means include the parenthesis, and false means remove
            /// it. These values are passed to Copy or WithCte unchanged.
            /// </summary>
            private bool? lpar;
            public bool? Lpar
            {
                get
                {
                    return this.lpar;
                }
                
                set
                {
                    this.lpar = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// Holds either a finished value or a nested builder; BuildImpl prefers the builder
            /// when one is set.
            /// </summary>
            private Member<OraPlSqlDeclaration> declarations;
            public OraPlSqlDeclaration Declarations
            {
                get
                {
                    return this.declarations.Value;
                }
                set
                {
                    this.declarations.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for Declarations created through the given factory and
            /// stored in the declarations member.
            /// </summary>
            public TBuilder GetDeclarationsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Ora.Sql.Ast.OraPlSqlDeclaration where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.declarations);
            }
            
            public void SetDeclarationsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.Ora.Sql.Ast.OraPlSqlDeclaration
            {
                this.declarations.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gives external code a proxy that reads and writes the declarations member by
            /// reference.
            /// </summary>
            public MemberProxy<Miberia.Ora.Sql.Ast.OraPlSqlDeclaration> GetDeclarationsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.Ora.Sql.Ast.OraPlSqlDeclaration>(this, (__builder) => ref __builder.declarations);
            }
            
            /// <summary>
            /// Created lazily from the current CTEs; when present, BuildImpl uses its result
            /// instead of the cTEs field.
            /// </summary>
            private SequenceBuilder<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEsBuilder;
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> CTEsBuilder
            {
                get
                {
                    if (this.cTEsBuilder == null)
                        this.cTEsBuilder = CreateSequenceBuilder(this.cTEs);
                    return this.cTEsBuilder;
                }
            }
            
            private Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> cTEs;
            public Sequence<Miberia.AnsiSql.AST.SqlWithElement, Miberia.AnsiSql.AST.SqlComma> CTEs
            {
                get
                {
                    return this.cTEs;
                }
                
                // Clearing the sequence builder keeps edits made through an earlier CTEsBuilder
                // from overriding the newly assigned value.
                set
                {
                    this.cTEs = value;
                    SetModified();
                    this.cTEsBuilder = null;
                }
            }
            
            private bool? rpar;
            public bool? Rpar
            {
                get
                {
                    return this.rpar;
                }
                
                set
                {
                    this.rpar = value;
                    SetModified();
                }
            }
            
            private Member<ISqlStatement> statement;
            public ISqlStatement Statement
            {
                get
                {
                    return this.statement.Value;
                }
                set
                {
                    // Statement is required, so null is rejected at once. Declarations, being
                    // optional, accepts null.
                    this.statement.SetValue(value ?? throw new System.ArgumentNullException("value", "Statement value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the statement; its result is picked up through
            /// statement.GetValue() in BuildImpl.
            /// </summary>
            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.statement);
            }
            
            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ISqlStatement
            {
                this.statement.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gives external code a proxy that reads and writes the statement member by reference.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.ISqlStatement> GetStatementSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.ISqlStatement>(this, (__builder) => ref __builder.statement);
            }
												
            /// <summary>
            /// In both branches a nested builder wins over a stored value for Declarations and
            /// CTEs.
            /// </summary>
            protected override Miberia.Ora.Sql.Ast.OraWithCte BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Declarations is always wrapped in an Option here. Because the wrapped value
                    // is never null, Copy's fallback to the origin's Declarations is never used,
                    // and the builder's value always replaces it.
                    return this.Origin.Copy(
                        lpar: this.lpar,
                        declarations: Option.New(this.declarations.Builder != null ? this.declarations.Builder.Build() : this.declarations.Value),
                        cTEs: this.cTEsBuilder != null ? this.cTEsBuilder.Build() : this.cTEs,
                        rpar: this.rpar,
                        statement: this.statement.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // A fresh node takes every member from the builder, and OraEmit decides
                        // how unset optional values are handled.
                        return OraEmit.Instance.WithCte(
                            statement: this.statement.GetValue(),
                            lpar: this.lpar,
                            declarations: this.declarations.Builder != null ? this.declarations.Builder.Build() : this.declarations.Value,
                            cTEs: this.cTEsBuilder != null ? this.cTEsBuilder.Build() : this.cTEs,
                            rpar: this.rpar,
                            comments: this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // A missing required member surfaces as the builder's missing-member
                        // exception instead of a raw ArgumentNullException.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
