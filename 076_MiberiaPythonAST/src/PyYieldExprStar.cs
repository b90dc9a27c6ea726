/*
 * Models a `yield` expression node whose operand, a starred-expression list, is optional, so only
 * the Yield keyword must be non-null. An empty StarExprs option means the yield has no operand.
 * Constructors, slots, copying, serialization and the builder follow the same pattern as
 * PyYieldExprFrom. The difference is that StarExprs is an Option and goes through its own Fill,
 * Serialize and Read helpers. The Builder also lets a nested PyStarExprs builder take precedence
 * over a directly assigned value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    public partial class PyYieldExprStar : PyYieldExpr
    {
        
        public readonly PyKeyword Yield;
        /// <summary>
        /// Absence is stored as an empty Option rather than a null reference, which is why
        /// MemberValidation does not check this member.
        /// </summary>
        public readonly Option<PyStarExprs> StarExprs;
        
        public const string NodeName = "YieldExprStar";
        
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 637782754637907326;
        
        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes yield
        /// through after the check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldExprStar(PyKeyword yield, Option<PyStarExprs> starExprs) : 
                
                this(MemberValidation(yield) ? yield : null, starExprs, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword yield)
        {
            string missing;
            // Only Yield is checked, because an empty StarExprs is a valid node.
            if ((missing = yield == null ? "Yield" : null) != null)
                throw new ArgumentNullException(missing, "PyYieldExprStar must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this unchecked overload, which deserialization
        /// uses, from the validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyYieldExprStar(PyKeyword yield, Option<PyStarExprs> starExprs, int __filler) : base(0)
        {
            this.Yield = yield;
            this.StarExprs = starExprs;
        }
        
        [ExcludeFromCodeCoverage]
        internal PyYieldExprStar(PyKeyword yield, Option<PyStarExprs> starExprs, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(yield) ? yield : null, starExprs)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyYieldExprStar(ref LocationInfo locationInfo, PyKeyword yield, Option<PyStarExprs> starExprs) : base(ref locationInfo, false)
        {
            this.Yield = yield;
            this.StarExprs = starExprs;
        }

        [ExcludeFromCodeCoverage]
        protected PyYieldExprStar(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal PyYieldExprStar(Sequence<PlainAtom> text) : base(text)
        {

        }

        /// <summary>
        /// Passes isError true to the base and leaves Yield and StarExprs at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyYieldExprStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected PyYieldExprStar(PlainAtom node) : base(node)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.YieldExprStar; } }
        
        /// <summary>
        /// Fills slot 1 through the Option's own Fill method, which handles an empty StarExprs
        /// rather than passing a null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            if(index == 0)
                return slot.Fill(this.Yield);
            else if(index == 1)
                return this.StarExprs.Fill(ref slot);
            else 
                throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #region Copy
        
        /// <summary>
        /// Creates the factory on first access and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyYieldExprStar, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The parameter is a nullable Option so that "not given" and "given but empty" can be told
        /// apart. Null keeps the current StarExprs, while an empty Option removes the operand. For
        /// example, Copy() keeps the operand, but passing an empty Option produces a yield without
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyYieldExprStar Copy(Option<PyStarExprs>? starExprs = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var compound = PyEmit.Instance.CreateYieldExprStar(this.Yield, starExprs == null ? this.StarExprs : starExprs.Value);
            this.TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        /// <summary>
        /// Sends both the keyword and the optional operand through ctx.Apply, so the replacer can
        /// substitute either one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateYieldExprStar(ctx.Apply(this.Yield), ctx.Apply(this.StarExprs));
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyYieldExprStar, Builder>
        {
            protected override PyYieldExprStar CreateErrorNode(ref LocationInfo location) => new PyYieldExprStar(ref location);

            protected override PyYieldExprStar CreateErrorNode(Sequence<PlainAtom> text) => new PyYieldExprStar(text);

            public override Builder CreateBuilder(PyYieldExprStar node) => new Builder(node);
        }
        #endregion
        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyYieldExprStar>
        {
            public override long Key { get { return PyYieldExprStar.uniqueKey; } }
            /// <summary>
            /// The Option serializes itself. CreateObject reads it back with
            /// Option&lt;PyStarExprs&gt;.Read right after the keyword, which matches this order.
            /// </summary>
            protected override void WriteChildren(PyYieldExprStar node, SerializerContext ctx)
            {
                ctx.Write(node.Yield);
                node.StarExprs.Serialize(ctx);
            }
            
            protected override PyYieldExprStar CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the keyword is read before the option,
                // as they were written.
                var compound  = new PyYieldExprStar((PyKeyword)ctx.Read(),Option<PyStarExprs>.Read(ctx), 0);
                return compound;
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyYieldExprStar>
        {
            /// <summary>
            /// Copies StarExprs only when the origin has one, so an empty option leaves the builder
            /// member unset.
            /// </summary>
            public Builder(PyYieldExprStar origin = null) : base(origin)
            {
                if(origin != null)
                {
                    if(origin.StarExprs.HasValue)     this.starExprs.Value = origin.StarExprs.Value;
                }
            }
            
            public override int TypeId { get { return PyConstants.YieldExprStar; } }
            
            private BaseBuilder.Member<PyStarExprs> starExprs;

            public PyStarExprs StarExprs
            {
                get { return this.starExprs.Value; }
                // Unlike Expr in PyYieldExprFrom's builder, null is accepted here, because the
                // member is optional.
                set { this.starExprs.SetValue(value, this); }
            }

            public TBuilder GetStarExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref this.starExprs);

            /// <summary>
            /// Shortcut that uses PyStarExprs.Factory to create the nested builder.
            /// </summary>
            public PyStarExprs.Builder GetStarExprsBuilder() =>
                GetStarExprsBuilder<PyStarExprs, PyStarExprs.Builder>(PyStarExprs.Factory);

            public void SetStarExprsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarExprs => this.starExprs.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the member by ref, so the proxy acts on this builder's own
            /// starExprs field.
            /// </summary>
            public MemberProxy<PyStarExprs> GetStarExprsSlot() =>
                BaseBuilder.CreateMemberProxy(this,
                    this2 => ref this2.starExprs);
            /// <summary>
            /// Builds the nested builder if there is one and otherwise uses the assigned value.
            /// With an origin, the result is wrapped with Option.New and passed explicitly, so
            /// Copy's keep-current branch is never taken from here. Without an origin, PyEmit
            /// builds a new node, and an ArgumentNullException is rethrown as the missing-member
            /// exception.
            /// </summary>
            protected override PyYieldExprStar BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        starExprs: Option.New(this.starExprs.Builder?.Build() ?? this.starExprs.Value)
                        , trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.YieldExprStar(this.starExprs.Builder?.Build() ?? this.starExprs.Value
                        , comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
