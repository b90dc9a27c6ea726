/*
 * Models a JavaScript `for` loop whose first clause declares variables: a declaration keyword, a
 * comma-separated list of declarators, then an optional condition and an optional increment
 * between semicolons. Nodes carry readonly fields and come from three paths: the internal
 * constructors, which run MemberValidation and then chain to protected constructors that store the
 * fields; the Serializer, which reads children back in the order it writes them; and the nested
 * Builder. The Builder gathers edits and then either calls Copy on its Origin node or creates a
 * fresh node through JSEmit. GetSlot, SlotCount, Replace and the serializer all walk the same ten
 * children in source order.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// This is a compound class for the style of 'for'.
    /// </summary>
    public class JSForVar : JSBaseFor
    {
        /// <summary>
        /// Backing field for the varDeclarationKeyword.
        /// </summary>
        [After("Lpar")]
		public readonly JSVarDeclarationKeyword VarDeclarationKeyword;

		/// <summary>
        /// Backing field for the initDeclarators.
        /// </summary>
		public readonly Sequence<JSVarDecl, JSComma> InitDeclarators;

		/// <summary>
        /// Backing field for the semicolon1.
        /// </summary>
		public readonly JSPunctuator Semicolon1;

		/// <summary>
        /// Backing field for the condition.
        /// </summary>
		public readonly Option<JSExpr> Condition;

		/// <summary>
        /// Backing field for the semicolon2.
        /// </summary>
		public readonly JSPunctuator Semicolon2;

		/// <summary>
        /// Backing field for the increment.
        /// </summary>
		public readonly Option<JSExpr> Increment;

        /// <summary>
        /// Defines the node name for this type.
        /// </summary>
        public new const string NodeName = "ForVar";

        #region rule JSForVar : JSKeyword JSPunctuator JSVarDeclarationKeyword (JSVarDecl JSComma)* JSPunctuator JSExpr? JSPunctuator JSExpr? JSPunctuator JSStat;
        /// <summary>
        /// Shared factory instance, created on the first read of the Factory property and then
        /// reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 635931956085571507L;

        [ExcludeFromCodeCoverage]
        internal JSForVar( JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> initDeclarators, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body)
            : this( MemberValidation(@for, lpar, varDeclarationKeyword, initDeclarators, semicolon1, semicolon2, rpar, body) ? @for : null, lpar, varDeclarationKeyword, initDeclarators, semicolon1, condition, semicolon2, increment, rpar, body, 0 ) { }

        /// <summary>
        /// Checks only the required members, in source order. Condition and Increment are Option
        /// values that can be empty, so they are not passed in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> initDeclarators, JSPunctuator semicolon1, JSPunctuator semicolon2, JSPunctuator rpar, JSStat body)
        {
            // The first null member in the chain decides the name. For example, if both `lpar` and
            // `body` are null, the message is "Lpar" and later members are not examined.
            string message = @for == null ? "For" : lpar == null ? "Lpar" : varDeclarationKeyword == null ? "VarDeclarationKeyword" : initDeclarators == null ? "InitDeclarators" : semicolon1 == null ? "Semicolon1" : semicolon2 == null ? "Semicolon2" : rpar == null ? "Rpar" : body == null ? "Body" : null;
            // The cast to object makes this a plain reference comparison against null.
            if ( (object)message != null ) throw new System.ArgumentNullException( message, "JSForVar must not contain null members." );
            return true;
        }

        /// <summary>
        /// The extra int parameter keeps this signature distinct from the validating internal
        /// constructor with the same members. No null checks happen here, and
        /// Serializer.CreateObject builds nodes through this path. For, Lpar, Rpar and Body are
        /// stored by JSBaseFor, and the remaining members are stored below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSForVar( JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> initDeclarators, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body, int __filler)
            : base( @for, lpar, rpar, body, 0)
        {
            this.VarDeclarationKeyword = varDeclarationKeyword;
            this.InitDeclarators = initDeclarators;
            this.Semicolon1 = semicolon1;
            this.Condition = condition;
            this.Semicolon2 = semicolon2;
            this.Increment = increment;
        }

        /// <summary>
        /// Same as the first constructor, but it also records source location; validation still
        /// runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSForVar(JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> initDeclarators, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation(@for, lpar, varDeclarationKeyword, initDeclarators, semicolon1, semicolon2, rpar, body) ? @for : null, lpar, varDeclarationKeyword, initDeclarators, semicolon1, condition, semicolon2, increment, rpar, body) { }

        /// <summary>
        /// Unvalidated location-aware counterpart that assigns the fields specific to this node
        /// after the base stores the shared ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSForVar(ref LocationInfo locationInfo, JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> initDeclarators, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body)
            : base(ref locationInfo, @for, lpar, rpar, body)
        {
            this.VarDeclarationKeyword = varDeclarationKeyword;
            this.InitDeclarators = initDeclarators;
            this.Semicolon1 = semicolon1;
            this.Condition = condition;
            this.Semicolon2 = semicolon2;
            this.Increment = increment;
        }

        /// <summary>
        /// Creates a node flagged through `isError`, leaving all members specific to this type
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSForVar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node made from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSForVar(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location, always marked as an error by passing true; NodeFactory uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSForVar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Creates a node that wraps a single PlainAtom instead of structured members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSForVar(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must agree with Builder.TypeId, which returns the same constant.
            get { return JSConstants.ForVar; }
        }

        /// <summary>
        /// Index order follows the source text: keyword, parenthesis, declaration keyword,
        /// declarators, semicolon, condition, semicolon, increment, parenthesis, body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch ( index )
            {
                case 0: return slot.Fill( this.For );
                case 1: return slot.Fill( this.Lpar );
                case 2: return slot.Fill( this.VarDeclarationKeyword );
                // Sequence and Option members fill the slot through their own Fill method instead
                // of slot.Fill.
                case 3: return this.InitDeclarators.Fill( ref slot );
                case 4: return slot.Fill( this.Semicolon1 );
                case 5: return this.Condition.Fill( ref slot );
                case 6: return slot.Fill( this.Semicolon2 );
                case 7: return this.Increment.Fill( ref slot );
                case 8: return slot.Fill( this.Rpar );
                case 9: return slot.Fill( this.Body );
                // Any index outside 0 to 9 lands here.
                default: throw new System.ArgumentException( "Index out of bounds" );
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 10;
            }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<JSForVar, Builder> Factory
        {
            get { return factory ?? ( factory = new NodeFactory() ); }
        }
        #endregion

        /// <summary>
        /// Replaces only the body. Each other argument is passed as a null or empty Nullable, which
        /// Copy reads as "keep the current value".
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSBaseFor CopyBaseFor( JSStat body, ICopyTrackerTokenSource trackerTokenSource )
        {
            JSStat newBody = body; ICopyTrackerTokenSource tokenSource = trackerTokenSource; return this.Copy( default(System.Nullable<VarDeclarationKeyword>), default(Sequence<JSVarDecl, JSComma>), default(System.Nullable<Option<JSExpr>>), default(System.Nullable<Option<JSExpr>>), newBody, tokenSource );
        }

        /// <summary>
        /// An argument left as null or with no value keeps the existing member. For, Lpar, both
        /// semicolons and Rpar are always reused from this node. A keyword enum value is turned
        /// into a new keyword token with default comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSForVar Copy( System.Nullable<VarDeclarationKeyword> varDeclarationKeyword = default(System.Nullable<VarDeclarationKeyword>), Sequence<JSVarDecl, JSComma> initDeclarators = null, System.Nullable<Option<JSExpr>> condition = default(System.Nullable<Option<JSExpr>>), System.Nullable<Option<JSExpr>> increment = default(System.Nullable<Option<JSExpr>>), JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null )
        {
            JSVarDeclarationKeyword varDeclarationKeyword0 = varDeclarationKeyword.HasValue ? JSEmit.Instance.VarDeclarationKeyword( varDeclarationKeyword.Value, default(Comments) ) : this.VarDeclarationKeyword;
            Sequence<JSVarDecl, JSComma> initDeclarators0 = initDeclarators ?? this.InitDeclarators;
            // A null argument keeps the current condition, but a Nullable holding an empty Option
            // clears it. For example, `Copy(condition: new Option<JSExpr>())` produces a loop with
            // no condition.
            System.Nullable<Option<JSExpr>> condition0 = condition ?? (System.Nullable<Option<JSExpr>>)this.Condition;
            System.Nullable<Option<JSExpr>> increment0 = increment ?? (System.Nullable<Option<JSExpr>>)this.Increment;
            JSStat body0 = body ?? this.Body;
            // Creates the replacement node from the resolved values through JSEmit.CreateForVar.
            JSForVar varlatecopy = JSEmit.Instance.CreateForVar( this.For, this.Lpar, varDeclarationKeyword0, initDeclarators0, this.Semicolon1, condition0.HasValue ? condition0.Value : this.Condition, this.Semicolon2, increment0.HasValue ? increment0.Value : this.Increment, this.Rpar, body0 );
            #pragma warning disable 612, 618
            TrackCopy( varlatecopy, trackerTokenSource );
            #pragma warning restore 612, 618
            return varlatecopy;

        }
        #region Replacers
        /// <summary>
        /// Passes each of the ten children, in slot order, through the context and creates a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx ) => JSEmit.Instance.CreateForVar( ctx.Apply<JSKeyword>( this.For ), ctx.Apply<JSPunctuator>( this.Lpar ), ctx.Apply<JSVarDeclarationKeyword>( this.VarDeclarationKeyword ), ctx.Apply<JSVarDecl, JSComma>( this.InitDeclarators ), ctx.Apply<JSPunctuator>( this.Semicolon1 ), ctx.Apply<JSExpr>( this.Condition ), ctx.Apply<JSPunctuator>( this.Semicolon2 ), ctx.Apply<JSExpr>( this.Increment ), ctx.Apply<JSPunctuator>( this.Rpar ), ctx.Apply<JSStat>( this.Body ) );
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSForVar, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the error constructors, and CreateBuilder seeds a
            /// Builder with an existing node as Origin.
            /// </summary>
            protected override JSForVar CreateErrorNode(ref LocationInfo location) { return new JSForVar(ref location); }
            protected override JSForVar CreateErrorNode(Sequence<PlainAtom> text) { return new JSForVar(text); }
            public override Builder CreateBuilder(JSForVar node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSForVar>
        {
            /// <summary>
            /// Returns this node type's constant key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
                
            #pragma warning disable 612, 618
            /// <summary>
            /// The write order must match exactly the read order in CreateObject. Sequence and
            /// Option members serialize themselves.
            /// </summary>
            protected override void WriteChildren(JSForVar node, SerializerContext ctx)
            {
                ctx.Write( node.For );
                ctx.Write( node.Lpar );
                ctx.Write( node.VarDeclarationKeyword );
                node.InitDeclarators.Serialize( ctx );
                ctx.Write( node.Semicolon1 );
                node.Condition.Serialize( ctx );
                ctx.Write( node.Semicolon2 );
                node.Increment.Serialize( ctx );
                ctx.Write( node.Rpar );
                ctx.Write( node.Body );
            }

            protected override JSForVar CreateObject(SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them and passes 0 to reach the
                // constructor that skips MemberValidation.
                JSForVar obj = new JSForVar( (JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), (JSVarDeclarationKeyword)ctx.Read(), Sequence<JSVarDecl, JSComma>.Read( ctx ), (JSPunctuator)ctx.Read(), Option<JSExpr>.Read( ctx ), (JSPunctuator)ctx.Read(), Option<JSExpr>.Read( ctx ), (JSPunctuator)ctx.Read(), (JSStat)ctx.Read(), 0 );
                return obj;
            }
                
        }
        #pragma warning restore 612, 618

        /// <summary>
        /// Mutable builder for this node: it holds pending values or nested builders per member and
        /// turns them into a node in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<JSForVar>
        {
            /// <summary>
            /// Accessors are cached in static fields after first use, so all Builder instances
            /// share them.
            /// </summary>
            private static MemberAccessor<JSExpr, Builder> conditionAccessor;
            private static MemberAccessor<JSExpr, Builder> incrementAccessor;
            private static MemberAccessor<JSStat, Builder> bodyAccessor;

            /// <summary>
            /// Nullable so BuildImpl can detect that no keyword was chosen when there is no Origin.
            /// </summary>
            private VarDeclarationKeyword? varDeclarationKeyword;
            private Sequence<JSVarDecl, JSComma> initDeclarators;
            /// <summary>
            /// When this sequence builder exists, BuildImpl builds it and uses the result instead
            /// of `initDeclarators`.
            /// </summary>
            private SequenceBuilder<JSVarDecl, JSComma> initDeclaratorsBuilder;
            private Member<JSExpr> condition;
            private Member<JSExpr> increment;
            private Member<JSStat> body;

            public Builder(JSForVar origin = null)
                : base(origin)
            {
                if (origin != null )
                {
                    // Converts the existing token's Kind back into the enum form that Copy and
                    // JSEmit accept.
                    varDeclarationKeyword = (VarDeclarationKeyword)origin.VarDeclarationKeyword.Kind;
                    initDeclarators = origin.InitDeclarators;
                    // Assigned only when the Option has a value, so an absent condition stays
                    // unset in the builder.
                    if ( origin.Condition.HasValue ) this.condition.Value = origin.Condition.Value;
                    if ( origin.Increment.HasValue ) this.increment.Value = origin.Increment.Value;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.ForVar; }
            }

            public VarDeclarationKeyword VarDeclarationKeyword
            {
                get { return this.varDeclarationKeyword.GetValueOrDefault(); }
                set
                {
                    if ( (object)this.Origin == null && (object)value == null ) throw new System.ArgumentNullException("value", "VarDeclarationKeyword value can't be null.");
                    this.varDeclarationKeyword = value;
                    SetModified();
                }
            }

            public SequenceBuilder<JSVarDecl, JSComma> InitDeclaratorsBuilder
            {
                // Created lazily from the current declarators on first access.
                get { return this.initDeclaratorsBuilder ?? ( initDeclaratorsBuilder = CreateSequenceBuilder( initDeclarators ) ); }
            }

            public Sequence<JSVarDecl, JSComma> InitDeclarators
            {
                get { return this.initDeclarators; }
                set
                {
                    this.initDeclarators = value;
                    SetModified();
                    // Drops any pending sequence builder so the value just assigned is the one
                    // BuildImpl uses.
                    this.initDeclaratorsBuilder = null;
                }
            }

            public JSExpr Condition
            {
                get { return condition.Value; }
                // No null check, unlike Body, because the condition is optional.
                set { condition.SetValue( value, this ); }
            }

            /// <summary>
            /// Returns a nested builder of the requested type for the condition member, obtained
            /// through GetBuilder on the member's field.
            /// </summary>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder( factory, ref this.condition ); }
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr { this.condition.SetBuilder( builder, this ); }
            /// <summary>
            /// The proxy reaches the `condition` field by reference through the cached accessor.
            /// </summary>
            public MemberProxy<JSExpr> GetConditionSlot() { return CreateMemberProxy<Builder, JSExpr>( this, conditionAccessor ?? ( conditionAccessor = new MemberAccessor<JSExpr, Builder>( builder => ref builder.condition ) ) ); }

            public JSExpr Increment
            {
                get { return increment.Value; }
                // No null check, because the increment is optional.
                set { increment.SetValue( value, this ); }
            }

            /// <summary>
            /// Same as GetConditionBuilder, but for the increment member.
            /// </summary>
            public TBuilder GetIncrementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder( factory, ref this.increment ); }
            public void SetIncrementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr { this.increment.SetBuilder( builder, this ); }
            /// <summary>
            /// Like GetConditionSlot, but bound to the `increment` field.
            /// </summary>
            public MemberProxy<JSExpr> GetIncrementSlot() { return CreateMemberProxy<Builder, JSExpr>( this, incrementAccessor ?? ( incrementAccessor = new MemberAccessor<JSExpr, Builder>( builder => ref builder.increment ) ) ); }

            public JSStat Body
            {
                get { return body.Value; }
                // Body is required, so null is rejected here rather than at build time.
                set { body.SetValue( value ?? throw new System.ArgumentNullException("value", "Body value can't be null."), this ); }
            }

            /// <summary>
            /// Same pattern as the condition and increment builder accessors, but restricted to
            /// statement nodes.
            /// </summary>
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSStat where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder( factory, ref this.body ); }
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSStat { this.body.SetBuilder( builder, this ); }
            /// <summary>
            /// Proxy bound by reference to the `body` field through a cached accessor.
            /// </summary>
            public MemberProxy<JSStat> GetBodySlot() { return CreateMemberProxy<Builder, JSStat>( this, bodyAccessor ?? ( bodyAccessor = new MemberAccessor<JSStat, Builder>( builder => ref builder.body ) ) ); }

            [ExcludeFromCodeCoverage]
            protected override JSForVar BuildImpl()
            {
                // With an Origin, the work goes through Copy. Pending nested builders are built
                // first and win over stored values. A keyword left unset passes a Nullable without
                // a value, so the Origin's keyword is kept.
                if (Origin != null ) return Origin.Copy( varDeclarationKeyword, initDeclaratorsBuilder?.Build() ?? this.initDeclarators, Option.New<JSExpr>( ( ( IBuilder<JSExpr> )condition.Builder )?.Build() ?? this.condition.Value ), Option.New<JSExpr>( ( ( IBuilder<JSExpr> )increment.Builder )?.Build() ?? this.increment.Value ), this.body.GetValue(), this.CopyTrackerToken );
                else
                {
                    // Without an Origin, the keyword must have been set. Any ArgumentNullException
                    // raised here or inside JSEmit.ForVar is turned into the builder's
                    // missing-member exception.
                    try { return JSEmit.Instance.ForVar( varDeclarationKeyword ?? throw new System.ArgumentNullException("VarDeclarationKeyword"), body.GetValue(), initDeclaratorsBuilder?.Build() ?? this.initDeclarators, ( ( IBuilder<JSExpr> )condition.Builder )?.Build() ?? this.condition.Value, ( ( IBuilder<JSExpr> )increment.Builder )?.Build() ?? this.increment.Value, this.Comments ); }
                    catch ( System.ArgumentNullException exc ) { throw this.GetMissingMemberException(exc); }
                }
            }
        }
    }
}
