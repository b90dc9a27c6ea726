/*
 * Defines an immutable syntax-tree node that holds a required TdRangeNExpression and an optional
 * TdEachRangeSize, together with its factory, copy, replacement, serializer and builder support.
 * Constructors that take members run MemberValidation, so a null Expression throws before any
 * field is set. The serializer instead uses the protected overload with the int filler, which
 * skips that check. Tree walkers reach the children through GetSlot, with Expression in slot 0 and
 * Each in slot 1. Copy, Replace and the Builder all produce their new nodes through
 * TdEmit.Instance rather than calling a constructor directly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using TdNode = Zenletia.Common.AST.ICompound;
using TdBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.T12Data.Sql.Ast.TdRangeExpressionStartEach>;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Both member fields are readonly and set only in constructors, so a changed node is obtained
    /// through Copy, Replace or Builder rather than by mutation.
    /// </summary>
    public class TdRangeExpressionStartEach : SqlCompound, IT12DataAst
    {
#pragma warning disable CA1802
        /// <summary>
        /// The new modifier hides the inherited NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "RangeExpressionStartEach";
#pragma warning restore CA1802

        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and read by every
        /// instance constructor, directly or through the constructor it chains to.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Gets the to represent start expression.
        /// </summary>
        public readonly TdRangeNExpression Expression;
        
        /// <summary>
        /// Gets the optional the eachBetweenToken.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<TdEachRangeSize> Each;
        
        /// <summary>
        /// Validating constructor: MemberValidation either returns true, so expression passes
        /// through unchanged, or throws ArgumentNullException naming Expression. Each is a struct
        /// Option and is not checked, so an Option without a value is accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionStartEach(TdRangeNExpression expression, global::Zenletia.Common.AST.Option<TdEachRangeSize> each): this(MemberValidation(expression) ? expression : null, each, 0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdRangeNExpression expression)
        {
            // paramName stays null unless a required member is null, and only Expression is
            // required here.
            string paramName = null;
            if (expression == null) paramName = "Expression";
            if (paramName != null) throw new ArgumentNullException(paramName, @"TdRangeExpressionStartEach must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The runtime runs this before the first instance is created or any static member is used,
        /// so InitToken is already set when a constructor reads it.
        /// </summary>
        static TdRangeExpressionStartEach()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Non-validating constructor. The unused int only tells this overload apart from the
        /// validating one with the same first two parameters. The serializer's CreateObject calls
        /// it, so deserialized members are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionStartEach(TdRangeNExpression expression, global::Zenletia.Common.AST.Option<TdEachRangeSize> each, int __filler): base(0)
        {
            _ = InitToken;
#pragma warning disable S2589, S2590
            this.Expression = expression;
            this.Each = each;
#pragma warning restore S2589, S2590
        }
        
        /// <summary>
        /// Validating constructor that also records a source location. The validation runs while
        /// the chained constructor's arguments are evaluated, so it throws before the base receives
        /// locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionStartEach(TdRangeNExpression expression, global::Zenletia.Common.AST.Option<TdEachRangeSize> each, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(expression) ? expression : null, each) { }
        
        /// <summary>
        /// Passes isError false to the base, marking a node built from real members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionStartEach(ref LocationInfo locationInfo, TdRangeNExpression expression, global::Zenletia.Common.AST.Option<TdEachRangeSize> each): base(ref locationInfo, false)
        {
            _ = InitToken;
#pragma warning disable S2589, S2590
            this.Expression = expression;
            this.Each = each;
#pragma warning restore S2589, S2590
        }
        
        /// <summary>
        /// Sets no members: Expression stays null and Each keeps its default; the caller chooses
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionStartEach(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error-node constructors used by NodeFactory, one from raw text atoms and one from a
        /// location with isError true. Neither sets Expression or Each.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionStartEach(Sequence<PlainAtom> text): base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionStartEach(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionStartEach(PlainAtom node): base(node)
        {
            _ = InitToken;
        }

        #region Base Members Overriden

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.RangeExpressionStartEach; }
        }

        /// <summary>
        /// Gives generic traversal indexed access to the children. Index 0 fills the slot from
        /// Expression. Index 1 lets the Option fill the slot itself, so an absent Each is handled
        /// by Option. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
				case 0: return slot.Fill(Expression);
				case 1: return this.Each.Fill(ref slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts, here 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion

        #region Static Construction Members

        /// <summary>
        /// Supplies the generic Factory with error nodes built from a location or from text, and
        /// with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRangeExpressionStartEach, Builder>
        {
            protected override TdRangeExpressionStartEach CreateErrorNode(ref LocationInfo location)
            {
                return new TdRangeExpressionStartEach(ref location);
            }
            protected override TdRangeExpressionStartEach CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRangeExpressionStartEach(text);
            }

            public override Builder CreateBuilder(TdRangeExpressionStartEach node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static TdRangeExpressionStartEach.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeExpressionStartEach, TdRangeExpressionStartEach.Builder> Factory { get { return factory ?? (factory = new TdRangeExpressionStartEach.NodeFactory()); } }
        #endregion
        
        #region Copy
        
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723623381435;

        /// <summary>Creates a copy of this node using the Td emitter and copy tokens. On the copy operation all tokens related to this node will also be created and tracked.</summary>
        [ExcludeFromCodeCoverage]
        public TdRangeExpressionStartEach Copy
        (
            global::Miberia.T12Data.Sql.Ast.TdRangeNExpression expression = null,
            global::Zenletia.Common.AST.Option<TdEachRangeSize>? each = default,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null expression argument keeps the current Expression. Because each is a nullable
            // Option, the default null keeps the current Each, while any passed Option replaces
            // it. For example, Copy(each: x) keeps Expression and uses x for Each.
            var copy = TdEmit.Instance.CreateRangeExpressionStartEach(expression ?? this.Expression, each.HasValue ? each.Value : this.Each);
            // Tracking runs after the emitter has built the copy, so the tracker source receives
            // the finished node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion Copy

        #region Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node through the emitter after ctx.Apply maps each child in slot order,
            // so a replacement anywhere below reaches the new node.
            return TdEmit.Instance.CreateRangeExpressionStartEach
            (
                ctx.Apply(this.Expression),
                ctx.Apply(this.Each)
            );
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRangeExpressionStartEach>
        {
            public override long Key { get { return TdRangeExpressionStartEach.uniqueKey; } }

            /// <summary>
            /// Writes Expression and then Each; CreateObject must read them in this same order.
            /// </summary>
            protected override void WriteChildren(TdRangeExpressionStartEach node, SerializerContext ctx)
            {
                ctx.Write(node.Expression);
                node.Each.Serialize(ctx);
            }

            protected override TdRangeExpressionStartEach CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them. It uses the filler
                // constructor, so a null Expression read from the stream is not rejected here.
                return new TdRangeExpressionStartEach
                (
                (global::Miberia.T12Data.Sql.Ast.TdRangeNExpression)ctx.Read(),
                global::Zenletia.Common.AST.Option<TdEachRangeSize>.Read(ctx),
                0);
            }
        }

        #endregion

        #region Base Properties

        /// <summary>
        /// Ties this node to the TdLanguageServices singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance; }
        }

        #endregion Base Properties

        #region Builder

        /// <summary>Defines the helper class to create new TdRangeExpressionStartEach instances.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdRangeExpressionStartEach>
        {
            BaseBuilder.Member<TdRangeNExpression> expression;
            BaseBuilder.Member<global::Miberia.T12Data.Sql.Ast.TdEachRangeSize> each;
            /// <summary>
            /// Seeds the members from origin. Each is copied only when the origin's Option has a
            /// value, so otherwise that member stays unset.
            /// </summary>
            public Builder(TdRangeExpressionStartEach origin = null): base(origin)
            {
                if (origin != null)
                {
                    expression.Value = origin.Expression;
                    if (origin.Each.HasValue)
                    {
                        each.Value = origin.Each.Value;
                    }
                }
            }
            /// <summary>
            /// Matches the AstType the node itself reports.
            /// </summary>
            public override int TypeId { get { return TdConstants.RangeExpressionStartEach; } }
            
            /// <summary>
            /// Gets or sets the value of the Expression slot.
            /// </summary>
            /// <value>
            /// The <see cref="TdRangeNExpression"/> to be assigned.
            /// </value>
            public TdRangeNExpression Expression { get { return expression.Value; } set { this.expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this); } }
            /// <summary>
            /// Gets the current Expression builder or creates a new one using the factory argument (if the current one is null).
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : T12Data.Sql.Ast.TdRangeNExpression where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression); }
            /// <summary>
            /// Shorthand that passes TdRangeNExpression.Factory and returns that factory's concrete
            /// Builder.
            /// </summary>
            public T12Data.Sql.Ast.TdRangeNExpression.Builder GetExpressionBuilder() { return this.GetExpressionBuilder(T12Data.Sql.Ast.TdRangeNExpression.Factory); }
            
            /// <summary>
            /// Sets the current Expression builder, if this member is set as well, the other one will be discarded.
            /// </summary>
            public void SetExpressionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : T12Data.Sql.Ast.TdRangeNExpression { expression.SetBuilder(builder, this); }
            /// <summary>
            /// Allows to get a smart Expression slot proxy that delegates the Get and Set methods to the current Expression builder.
            /// </summary>
            public MemberProxy<TdRangeNExpression> GetExpressionSlot() { return CreateMemberProxy<Builder, TdRangeNExpression>(this, static builder => ref builder.expression); }

            /// <summary>
            /// Gets or sets the value of the Each slot.
            /// </summary>
            /// <value>
            /// The <see cref="TdEachRangeSize"/> to be assigned.
            /// </value>
            public global::Miberia.T12Data.Sql.Ast.TdEachRangeSize Each { get { return each.Value; } set { this.each.SetValue(value, this); } }
            
            /// <summary>
            /// Gets the current Each builder or creates a new one using the factory argument (if the current one is null).
            /// </summary>
            public TBuilder GetEachBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Ast.TdEachRangeSize where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref each); }
            /// <summary>
            /// Sets the current Each builder, if this member is set as well, the other one will be discarded.
            /// </summary>
            public void SetEachBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Ast.TdEachRangeSize { each.SetBuilder(builder, this); }
            /// <summary>
            /// Allows to get a smart Each slot proxy that delegates the Get and Set methods to the current Each builder.
            /// </summary>
            public MemberProxy<TdEachRangeSize> GetEachSlot() { return CreateMemberProxy<Builder, TdEachRangeSize>(this, static builder => ref builder.each); }

            /// <summary>
            /// With an origin, the result is a tracked Copy of that origin using CopyTrackerToken;
            /// otherwise a new node is emitted. On both paths a pending Each builder is built
            /// first, and its result takes precedence over a stored Each value.
            /// </summary>
            protected override TdRangeExpressionStartEach BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expression.GetValue(),
                    Option.New(((global::Zenletia.Common.AST.IBuilder<global::Miberia.T12Data.Sql.Ast.TdEachRangeSize>)each.Builder)?.Build() ?? each.Value),
                    CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.RangeExpressionStartEach(expression.GetValue(), ((global::Zenletia.Common.AST.IBuilder<global::Miberia.T12Data.Sql.Ast.TdEachRangeSize>)each.Builder)?.Build() ?? each.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is rethrown through
                    // GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion

    }
}
