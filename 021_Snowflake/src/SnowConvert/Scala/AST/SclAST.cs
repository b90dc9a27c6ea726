using SCG = System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    #region SclGenerator

    /// <summary>
    /// SclGenerator
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
    public partial class SclGenerator: SclCompound
    {
        #region members and le Const
    
        public readonly SclPattern1 Pattern1 ;
        public readonly SclOperator LeftArrow ;
        public readonly SclExpr Expr ;
        public readonly Sequence< SclGeneratorClause > GeneratorClause ;

        public const string NodeName = "Generator";

        private const long uniqueKey = 637649934911370382L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer so a null member throws before
        /// any base constructor runs. It always returns true, so the ternary always passes pattern1
        /// through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        internal SclGenerator(SclPattern1 pattern1, SclOperator leftArrow, SclExpr expr, Sequence< SclGeneratorClause > generatorClause) : this ( MemberValidation( pattern1, leftArrow, expr, generatorClause )?pattern1:default , leftArrow, expr, generatorClause , default (int))
        {
        }
    
    
        /// <summary>
        /// Validates that no members are null
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        private static bool MemberValidation(SclPattern1 pattern1, SclOperator leftArrow, SclExpr expr, Sequence< SclGeneratorClause > generatorClause)
        {
            // Members are checked in declaration order and only the first null is reported, so
            // with both Pattern1 and Expr null the exception names "Pattern1".
            string message = 
                pattern1 == null ? "Pattern1" : 
                leftArrow == null ? "LeftArrow" : 
                expr == null ? "Expr" : 
                generatorClause == null ? "GeneratorClause" : 
                null 
            ;
    
            if (message != null)
            {
                // The member name goes in as the parameter name. The builders catch
                // ArgumentNullException and hand it to GetMissingMemberException, so this type and
                // its ParamName are part of that contract.
                throw new ArgumentNullException(
                    message,
                    "SclGenerator must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// This is a Singleton factory to create tokens. Use it as in "SclGenerator.Factory.CreateAtom()"
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        public static new Factory<SclGenerator, Builder> Factory { get { return factory ?? (factory= new Factory162()); } }
        
        private static Factory162 factory = null;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        private class Factory162 : Factory<SclGenerator, Builder>
        {
            protected override SclGenerator CreateErrorNode(ref LocationInfo location)
            {
                return new SclGenerator(ref location);
            }

            protected override SclGenerator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclGenerator(text);
            }

            public override Builder CreateBuilder(SclGenerator node)
            {
                return new Builder(node);
            }

            public Factory162() : base()
            {
            }
        }
        #endregion
        
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGenerator (SclPattern1 pattern1, SclOperator leftArrow, SclExpr expr, Sequence< SclGeneratorClause > generatorClause, int __filler) : base(0)
        {    
            // This constructor does no null checks. Callers such as the serializer's CreateObject
            // reach it directly, so a null child read from a stream is stored as is.
            this.Pattern1 = pattern1;
            this.LeftArrow = leftArrow;
            this.Expr = expr;
            this.GeneratorClause = generatorClause;
        }
        #endregion

        /// <summary>
        /// Same validation as the constructor above, but this overload also records a source
        /// location and goes through the non-error base constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        internal SclGenerator(SclPattern1 pattern1, SclOperator leftArrow, SclExpr expr, Sequence< SclGeneratorClause > generatorClause, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(pattern1, leftArrow, expr, generatorClause)?pattern1:default , leftArrow, expr, generatorClause )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGenerator(ref LocationInfo locationInfo, SclPattern1 pattern1, SclOperator leftArrow, SclExpr expr, Sequence< SclGeneratorClause > generatorClause) : base(ref locationInfo, false)
        {    
            this.Pattern1 = pattern1;
            this.LeftArrow = leftArrow;
            this.Expr = expr;
            // GeneratorClause is assigned without a null check here, so it must be validated
            // before this constructor runs; the internal overload above does that through
            // MemberValidation.
            this.GeneratorClause = generatorClause ;
        }

        /// <summary>
        /// Constructor with error
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGenerator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor is for error handling only. Never attempt to construct a normal node with it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected internal SclGenerator (Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This constructor is for error handling only. Never attempt to construct a normal node with it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected internal SclGenerator (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom and sets none of the four members, so all of them stay null on
        /// a node built this way.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGenerator(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override int AstType 
        { 
            get 
            {
                return SclConstants.Generator;
            } 
        }

        /// <summary>
        /// Slot indexes follow the source order: pattern, arrow, expression, clauses. They must
        /// stay in step with SlotCount, WriteChildren and Replace.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Pattern1);
                case 1: return slot.Fill(LeftArrow);
                case 2: return slot.Fill(Expr);
                // The clause sequence fills the slot itself rather than going through slot.Fill,
                // so the sequence can report its own slot value.
                case 3: return GeneratorClause.Fill(ref slot);
                default:
                    // Any index outside 0..3 throws, so callers must stay below SlotCount.
                    throw new ArgumentException("Index out of bounds"); 
            }
        }

        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override int SlotCount
        {
            get
            {
                // Four slots, matching cases 0 to 3 in GetSlot. Change both together.
                return 4;
            }
        }

        #region Copy/Rebuilding methods

        /// <summary>
        /// Returns a new object copy of this object containing the provided changes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        public SclGenerator Copy(SclPattern1 pattern1 = default, SclExpr expr = default, Sequence< SclGeneratorClause > generatorClause = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Null means "keep the current value", so Copy cannot set a member to null. The arrow
            // operator cannot be passed in and is always carried over from this node.
            SclGenerator copy = SclEmit.Instance.CreateGenerator(pattern1 ?? this.Pattern1, this.LeftArrow, (expr ?? this.Expr), (generatorClause ?? this.GeneratorClause));
            // Records the new node as a copy of this one so the link can be followed when a
            // tracker token source is supplied.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
    
            
        /// <summary>
        /// Copies only this node while making replacements
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Every child goes through ctx.Apply, including the arrow, so Replace can swap any of
            // the four members, unlike Copy.
            SclGenerator copy = SclEmit.Instance.CreateGenerator( 
                ctx.Apply<SclPattern1>(Pattern1),
                ctx.Apply<SclOperator>(LeftArrow),
                ctx.Apply<SclExpr>(Expr),
                ctx.Apply<SclGeneratorClause >(GeneratorClause)
            );
            return copy;
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF so the serializer can be found by discovery. The Key identifies
        /// this node type in a serialized stream and must be unique and stable.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        internal class Serializer : CompoundSerializer<SclGenerator> 
        {
            /// <summary>
            /// Changing this key stops streams written with the old key from being matched to this
            /// serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the read order in CreateObject: pattern, arrow, expression,
            /// then the clause sequence.
            /// </summary>
            protected override void WriteChildren(SclGenerator node, SerializerContext ctx)
            {
                ctx.Write<SclPattern1>(node.Pattern1);
                ctx.Write<SclOperator>(node.LeftArrow);
                ctx.Write<SclExpr>(node.Expr);
                node.GeneratorClause.Serialize<SclGeneratorClause>(ctx);
            }

            protected override SclGenerator CreateObject(SerializerContext ctx) 
            {
                // Reads come back in the order WriteChildren wrote them. The trailing 0 selects
                // the unchecked constructor, so deserialization skips MemberValidation.
                return new SclGenerator(
                    (SclPattern1)ctx.Read(),
                    (SclOperator)ctx.Read(),
                    (SclExpr)ctx.Read(),
                    Sequence<SclGeneratorClause>.Read(ctx),
                    0);
            }
        }
        #endregion

        ///<summary> Non terminal builder class for building instances of SclGenerator. (Use SclGenerator.Builder to create a new builder.)</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        public class Builder : CompoundBuilder<SclGenerator>
        {
            /// <summary>
            /// The builder holds no field for the arrow operator. A built node gets it from Origin
            /// through Copy, or from SclEmit when there is no origin.
            /// </summary>
            private Member< SclPattern1 > pattern1;
            private Member< SclExpr > expr;
            private Sequence< SclGeneratorClause > generatorClause;
            /// <summary>
            /// Created lazily from generatorClause. When present, it takes priority over the raw
            /// sequence at build time.
            /// </summary>
            private SequenceBuilder< SclGeneratorClause > generatorClauseBuilder;

            /// <summary>
            /// Initializes a new builder from an specific origin to 
            /// build it using any changes made to the builder.
            /// </summary>
            public Builder(SclGenerator origin = default) : base(origin)
            {      
                // With no origin every member starts empty, so Build fails on the required members
                // unless they are set first.
                if (origin != null)
                {
                    this.pattern1.Value = origin.Pattern1;
                    this.expr.Value = origin.Expr;
                    this.generatorClause  = origin.GeneratorClause;
                }
            }

            /// <summary>
            /// TypeId of the type built by this builder: SclGenerator .
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public override int TypeId { get { return SclConstants.Generator; } }
    
            #region slot: Pattern1

            ///<summary>
            /// The required Pattern1 slot
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public SclPattern1 Pattern1 
            {
                get { return this.pattern1.Value; }
                // Null is rejected when set, so an empty slot can only come from never assigning
                // it.
                set { this.pattern1.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pattern1 value can't be null.") , this); }
            }
            
            /// <summary>
            /// This is used to inject a concrete builder.
            /// This builder can and will be used to keep refining the object being built. Whatever is refined in the builder will be also internally built.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public TBuilder GetPattern1Builder< TNode, TBuilder > (Zenletia.Common.AST.IBuilderFactory< TNode, TBuilder > factory) where TNode : SclPattern1 where TBuilder : Zenletia.Common.AST.BaseBuilder , Zenletia.Common.AST.IAstBuilder< TNode >
            {
                // Passed by ref because Member is stored in this field and GetBuilder updates it
                // in place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder< SclPattern1, TNode, TBuilder >(factory, ref this.pattern1); // Ugly ref needed for previous field
            }

            /// <summary>
            /// Use this method to discard the current value of the Pattern1 and set a new builder. If this builder were to be invalid when the build operation is executed an exception would be thrown.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public void SetPattern1Builder<TNode> (Zenletia.Common.AST.IAstBuilder< TNode > builder) where TNode : SclPattern1
            {
                this.pattern1.SetBuilder(builder, this);
            }

            /// <summary>
            /// A proxy object for the Pattern1 slot that allows to invoke several methods at once
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public MemberProxy< SclPattern1 > GetPattern1Slot()
            {
                return CreateMemberProxy(this, m => ref m.pattern1);
            }
            #endregion
            #region slot: Expr

            ///<summary>
            /// The required Expr slot
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public SclExpr Expr 
            {
                get { return this.expr.Value; }
                set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null.") , this); }
            }
            
            /// <summary>
            /// This is used to inject a concrete builder.
            /// This builder can and will be used to keep refining the object being built. Whatever is refined in the builder will be also internally built.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public TBuilder GetExprBuilder< TNode, TBuilder > (Zenletia.Common.AST.IBuilderFactory< TNode, TBuilder > factory) where TNode : SclExpr where TBuilder : Zenletia.Common.AST.BaseBuilder , Zenletia.Common.AST.IAstBuilder< TNode >
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder< SclExpr, TNode, TBuilder >(factory, ref this.expr); // Ugly ref needed for previous field
            }

            /// <summary>
            /// Use this method to discard the current value of the Expr and set a new builder. If this builder were to be invalid when the build operation is executed an exception would be thrown.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public void SetExprBuilder<TNode> (Zenletia.Common.AST.IAstBuilder< TNode > builder) where TNode : SclExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// A proxy object for the Expr slot that allows to invoke several methods at once
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public MemberProxy< SclExpr > GetExprSlot()
            {
                return CreateMemberProxy(this, m => ref m.expr);
            }
            #endregion
            #region Sequences

            ///<summary>
            /// The GeneratorClauseBuilder sequence builder
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public Zenletia.Common.AST.SequenceBuilder< SclGeneratorClause > GeneratorClauseBuilder
            {
                get
                {
                    // The first access snapshots the current generatorClause. Later edits go
                    // through this builder until the property setter is used again.
                    return generatorClauseBuilder ?? (generatorClauseBuilder = CreateSequenceBuilder< SclGeneratorClause > (generatorClause));
                }
            }

            ///<summary>
            /// The original GeneratorClause sequence. Setting this property will indicate that the sequence has change and a new sequence must be built.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public Sequence< SclGeneratorClause > GeneratorClause
            {
                get
                {
                    return generatorClause;
                }
                set
                {
                    // Replacing the sequence drops any sequence builder, so earlier edits made
                    // through GeneratorClauseBuilder are discarded.
                    generatorClause = value;
                    SetModified();
                    generatorClauseBuilder = null;
                    
                }
            }
            #endregion

            /// <summary>
            /// Builds the SclGenerator instance.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            protected override SclGenerator  BuildImpl()
            {
                // With an origin the build goes through Copy, so empty members fall back to the
                // origin's values and the origin's arrow is kept.
                if (Origin != null)
                {
                    return 
                    Origin.Copy(pattern1.GetValue(), expr.GetValue(), generatorClauseBuilder?.Build() ?? generatorClause, CopyTrackerToken)
                    ;
                }
                else
                {
                    try
                    {
                        // Without an origin, the builder's Comments are passed on. A missing
                        // required member surfaces as ArgumentNullException.
                        return SclEmit.Instance.Generator(pattern1.GetValue(), expr.GetValue(), generatorClauseBuilder?.Build() ?? generatorClause, Comments)
                        ;
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Turns the null-argument failure into the base builder's missing-member
                        // error, which names the member that was not set.
                        throw GetMissingMemberException(ex);
                    }
                    
                }
            }
        }

        
    }

    #endregion
    
    #region SclGuard

    /// <summary>
    /// SclGuard
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
    public partial class SclGuard: SclCompound
    {
        #region members and le Const
    
        public readonly SclKeyword If ;
        public readonly SclPostfixExpr PostfixExpr ;

        public const string NodeName = "Guard";

        private const long uniqueKey = 637649894508639443L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        internal SclGuard(SclKeyword @if, SclPostfixExpr postfixExpr) : this ( MemberValidation( @if, postfixExpr )?@if:default , postfixExpr , default (int))
        {
        }
    
    
        /// <summary>
        /// Validates that no members are null
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        private static bool MemberValidation(SclKeyword @if, SclPostfixExpr postfixExpr)
        {
            // Checks If first, so when both are null only "If" is reported.
            string message = 
                @if == null ? "If" : 
                postfixExpr == null ? "PostfixExpr" : 
                null 
            ;
    
            if (message != null)
            {
                throw new ArgumentNullException(
                    message,
                    "SclGuard must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// This is a Singleton factory to create tokens. Use it as in "SclGuard.Factory.CreateAtom()"
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        public static new Factory<SclGuard, Builder> Factory { get { return factory ?? (factory= new Factory163()); } }
        
        private static Factory163 factory = null;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        private class Factory163 : Factory<SclGuard, Builder>
        {
            protected override SclGuard CreateErrorNode(ref LocationInfo location)
            {
                return new SclGuard(ref location);
            }

            protected override SclGuard CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclGuard(text);
            }

            public override Builder CreateBuilder(SclGuard node)
            {
                return new Builder(node);
            }

            public Factory163() : base()
            {
            }
        }
        #endregion
        
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGuard (SclKeyword @if, SclPostfixExpr postfixExpr, int __filler) : base(0)
        {    
            // No null checks here; the serializer reaches this constructor directly.
            this.If = @if;
            this.PostfixExpr = postfixExpr;
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        internal SclGuard(SclKeyword @if, SclPostfixExpr postfixExpr, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(@if, postfixExpr)?@if:default , postfixExpr )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGuard(ref LocationInfo locationInfo, SclKeyword @if, SclPostfixExpr postfixExpr) : base(ref locationInfo, false)
        {    
            this.If = @if;
            this.PostfixExpr = postfixExpr ;
        }

        /// <summary>
        /// Constructor with error
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGuard(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor is for error handling only. Never attempt to construct a normal node with it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected internal SclGuard (Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This constructor is for error handling only. Never attempt to construct a normal node with it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected internal SclGuard (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected SclGuard(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override int AstType 
        { 
            get 
            {
                return SclConstants.Guard;
            } 
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 is the keyword, index 1 the condition. This order is shared with
                // SlotCount, WriteChildren and Replace.
                case 0: return slot.Fill(If);
                case 1: return slot.Fill(PostfixExpr);
                default:
                    throw new ArgumentException("Index out of bounds"); 
            }
        }

        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override int SlotCount
        {
            get
            {
                // Two slots, matching cases 0 and 1 in GetSlot.
                return 2;
            }
        }

        #region Copy/Rebuilding methods

        /// <summary>
        /// Returns a new object copy of this object containing the provided changes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        public SclGuard Copy(SclPostfixExpr postfixExpr = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The If keyword is always kept from this node. A null postfixExpr keeps the current
            // condition.
            SclGuard copy = SclEmit.Instance.CreateGuard(this.If, (postfixExpr ?? this.PostfixExpr));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
    
            
        /// <summary>
        /// Copies only this node while making replacements
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Unlike Copy, Replace can also swap the keyword through ctx.Apply.
            SclGuard copy = SclEmit.Instance.CreateGuard( 
                ctx.Apply<SclKeyword>(If),
                ctx.Apply<SclPostfixExpr>(PostfixExpr)
            );
            return copy;
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The key must be unique among exported serializers and stable across stored streams.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        internal class Serializer : CompoundSerializer<SclGuard> 
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SclGuard node, SerializerContext ctx)
            {
                // Write order, keyword then condition, must match the read order in CreateObject.
                ctx.Write<SclKeyword>(node.If);
                ctx.Write<SclPostfixExpr>(node.PostfixExpr);
            }

            protected override SclGuard CreateObject(SerializerContext ctx) 
            {
                // The trailing 0 picks the unchecked constructor, so null children from the stream
                // are not rejected here.
                return new SclGuard(
                    (SclKeyword)ctx.Read(),
                    (SclPostfixExpr)ctx.Read(),
                    0);
            }
        }
        #endregion

        ///<summary> Non terminal builder class for building instances of SclGuard. (Use SclGuard.Builder to create a new builder.)</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
        public class Builder : CompoundBuilder<SclGuard>
        {
            /// <summary>
            /// The builder has no keyword field. The keyword comes from Origin, or from SclEmit
            /// when there is no origin.
            /// </summary>
            private Member< SclPostfixExpr > postfixExpr;

            /// <summary>
            /// Initializes a new builder from an specific origin to 
            /// build it using any changes made to the builder.
            /// </summary>
            public Builder(SclGuard origin = default) : base(origin)
            {      
                if (origin != null)
                {
                    this.postfixExpr.Value = origin.PostfixExpr;
                }
            }

            /// <summary>
            /// TypeId of the type built by this builder: SclGuard .
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public override int TypeId { get { return SclConstants.Guard; } }
    
            #region slot: PostfixExpr

            ///<summary>
            /// The required PostfixExpr slot
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public SclPostfixExpr PostfixExpr 
            {
                get { return this.postfixExpr.Value; }
                set { this.postfixExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PostfixExpr value can't be null.") , this); }
            }
            
            /// <summary>
            /// This is used to inject a concrete builder.
            /// This builder can and will be used to keep refining the object being built. Whatever is refined in the builder will be also internally built.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public TBuilder GetPostfixExprBuilder< TNode, TBuilder > (Zenletia.Common.AST.IBuilderFactory< TNode, TBuilder > factory) where TNode : SclPostfixExpr where TBuilder : Zenletia.Common.AST.BaseBuilder , Zenletia.Common.AST.IAstBuilder< TNode >
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder< SclPostfixExpr, TNode, TBuilder >(factory, ref this.postfixExpr); // Ugly ref needed for previous field
            }

            /// <summary>
            /// Use this method to discard the current value of the PostfixExpr and set a new builder. If this builder were to be invalid when the build operation is executed an exception would be thrown.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public void SetPostfixExprBuilder<TNode> (Zenletia.Common.AST.IAstBuilder< TNode > builder) where TNode : SclPostfixExpr
            {
                this.postfixExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// A proxy object for the PostfixExpr slot that allows to invoke several methods at once
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            public MemberProxy< SclPostfixExpr > GetPostfixExprSlot()
            {
                return CreateMemberProxy(this, m => ref m.postfixExpr);
            }
            #endregion

            /// <summary>
            /// Builds the SclGuard instance.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] 
            protected override SclGuard  BuildImpl()
            {
                // With an origin, an unset condition falls back to the origin's value through
                // Copy's null handling.
                if (Origin != null)
                {
                    return 
                    Origin.Copy(postfixExpr.GetValue(), CopyTrackerToken)
                    ;
                }
                else
                {
                    try
                    {
                        // Without an origin the condition is required; a null value ends in the
                        // missing-member exception below.
                        return SclEmit.Instance.Guard(postfixExpr.GetValue(), Comments)
                        ;
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                    
                }
            }
        }

        
    }

    #endregion
}
