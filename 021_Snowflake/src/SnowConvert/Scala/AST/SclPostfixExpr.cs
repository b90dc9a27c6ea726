/*
 * Represents one parsed postfix expression: a required infix expression optionally followed by an
 * identifier, stored as an immutable tree node. Nodes come from four routes: the validating
 * internal constructors, the error-node constructors used by the nested factory, the serializer's
 * unvalidated constructor, and the emitter calls made by Copy, Replace and the Builder. Child
 * access goes through GetSlot and SlotCount, which must agree on the two slots. The Builder holds
 * editable copies of both members and turns them back into a node through Copy when it has an
 * origin node, or through the emitter when it does not.
 */
using Zenletia.Common.AST;
using static Snowflake.SnowConvert.Scala.AST.SclConstants;
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPostfixExpr : SclCompound
    {
        /// <summary>
        /// Required child; the validating constructors reject null, but the error-node constructors
        /// leave it null.
        /// </summary>
        public readonly SclInfixExpr InfixExpr;
        /// <summary>
        /// Optional trailing identifier; an Option with no value means the expression has none.
        /// </summary>
        public readonly Option<SclIdent> Id;
        /// <summary>
        /// Validation runs while the constructor arguments are evaluated, so a null infix
        /// expression throws before any base constructor runs; the trailing 0 selects the protected
        /// overload.
        /// </summary>
        internal SclPostfixExpr(SclInfixExpr infixExpr, Option<SclIdent> id) : this(MemberValidation(infixExpr) ? infixExpr : null, id, 0)
        {
        }
        /// <summary>
        /// Either returns true or throws, so callers' ternaries never reach their null branch; on
        /// success the argument passes through unchanged.
        /// </summary>
        static bool MemberValidation(SclInfixExpr infixExpr)
        {
            string memberName = infixExpr == null ? "InfixExpr" : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "SclPostfixExpr must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only gives this overload a signature distinct from the internal one; it
        /// skips validation, which the serializer relies on, and builds the base without location
        /// info.
        /// </summary>
        protected SclPostfixExpr(SclInfixExpr infixExpr, Option<SclIdent> id, int __filler) : base(0)
        {
            this.InfixExpr = infixExpr;
            this.Id = id;
        }
        internal SclPostfixExpr(SclInfixExpr infixExpr, Option<SclIdent> id, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(infixExpr) ? infixExpr : null, id)
        {
        }
        /// <summary>
        /// Same member assignment as the filler overload, but carries source location and marks the
        /// node as not an error.
        /// </summary>
        protected SclPostfixExpr(ref LocationInfo locationInfo, SclInfixExpr infixExpr, Option<SclIdent> id) : base(ref locationInfo, false)
        {
            this.InfixExpr = infixExpr;
            this.Id = id;
        }
        /// <summary>
        /// This and the following three constructors build error nodes from a location, a text
        /// sequence or a single atom, leaving both members at their defaults.
        /// </summary>
        protected SclPostfixExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        protected internal SclPostfixExpr(Sequence<PlainAtom> text) : base(text)
        {
        }
        protected internal SclPostfixExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        protected SclPostfixExpr(PlainAtom node) : base(node)
        {
        }
        protected override int AstType => PostfixExpr;
        /// <summary>
        /// Slot 0 is the infix expression and slot 1 the optional identifier; any other index
        /// throws, matching SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                return slot.Fill(this.InfixExpr);
                case 1:
                // The Option fills the slot itself, so an absent identifier is handled there
                // rather than here.
                return this.Id.Fill(ref slot);
                default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount => 2;
        public const string NodeName = "PostfixExpr";
        static Factory164 factory;
        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        public static new Factory<SclPostfixExpr, Builder> Factory => factory ?? (factory = new Factory164());
        /// <summary>
        /// A null argument keeps the current member; because id is a nullable Option, passing an
        /// empty Option clears the identifier while passing nothing keeps it, whereas InfixExpr can
        /// only be replaced, never cleared.
        /// </summary>
        public SclPostfixExpr Copy(SclInfixExpr infixExpr = null, Option<SclIdent>? id = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreatePostfixExpr(infixExpr ?? this.InfixExpr, id != null ? id.Value : this.Id);
            // Records the new node as a copy of this one, using the given token source if any.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Rebuilds the node from the replacement context's result for each member, so unchanged
        /// children are reused as returned by Apply.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreatePostfixExpr(ctx.Apply<SclInfixExpr>(this.InfixExpr), ctx.Apply<SclIdent>(this.Id));
        }
        class Factory164 : Factory<SclPostfixExpr, Builder>
        {
            protected override SclPostfixExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SclPostfixExpr(ref location);
            }
            protected override SclPostfixExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPostfixExpr(text);
            }
            public override Builder CreateBuilder(SclPostfixExpr node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The export attribute lets composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))][System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclPostfixExpr>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the infix expression first and the identifier second; CreateObject must read
            /// them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SclPostfixExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SclInfixExpr>(node.InfixExpr);
                node.Id.Serialize(ctx);
            }
            protected override SclPostfixExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so no null check is repeated on deserialized data.
                return new SclPostfixExpr((SclInfixExpr)ctx.Read(), Option<SclIdent>.Read(ctx), 0);
            }
        }[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclPostfixExpr>
        {
            BaseBuilder.Member<SclInfixExpr> infixExpr;
            /// <summary>
            /// Plain field rather than a builder member; null here stands for an absent identifier.
            /// </summary>
            SclIdent id;
            public Builder(SclPostfixExpr origin = null) : base(origin)
            {
                // An empty origin Id leaves the field null, which later builds as no identifier.
                if (origin != null)
                {
                    this.infixExpr.Value = origin.InfixExpr;
                    if (origin.Id.HasValue)
                        this.id = origin.Id.Value;
                }
            }
            public override int TypeId => PostfixExpr;
            public SclInfixExpr InfixExpr
            {
                get
                {
                    return infixExpr.Value;
                }
                set
                {
                    // Rejects null so the builder can never be left with a missing required member
                    // through this setter.
                    infixExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "InfixExpr value can't be null."), this);
                }
            }
            public TBuilder GetInfixExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclInfixExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclInfixExpr, TNode, TBuilder>(factory, ref this.infixExpr);
            }
            public void SetInfixExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclInfixExpr
            {
                this.infixExpr.SetBuilder(builder, this);
            }
            public MemberProxy<SclInfixExpr> GetInfixExprSlot()
            {
                // The proxy reaches the member by reference, so edits through it change this
                // builder's field.
                return CreateMemberProxy<Builder, SclInfixExpr>(this, members => ref members.infixExpr);
            }
            public SclIdent Id
            {
                get
                {
                    return id;
                }
                set
                {
                    // No null check here: assigning null is how a caller removes the identifier.
                    id = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, builds through Copy so the result is tracked as a copy; otherwise
            /// creates a fresh node through the emitter.
            /// </summary>
            protected override SclPostfixExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        infixExpr.GetValue(),
                        id,
                        this.CopyTrackerToken
                    );
                try
                {
                    return SclEmit.Instance.PostfixExpr(
                        infixExpr.GetValue(),
                        id
                    );
                }
                catch (System.ArgumentNullException argEx)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // error.
                    throw this.GetMissingMemberException(argEx);
                }
            }
        }
        /// <summary>
        /// Serialization key returned by Serializer.Key; it must stay distinct from other node
        /// types' keys.
        /// </summary>
        const long uniqueKey = 637641870547401252L;
    }
    #nullable restore
}
