/*
 * Represents a Snowflake exception handler clause as an immutable syntax node. It extends the ANSI
 * handler with an optional continue-or-exit action, placed between the conditions and the optional
 * THEN keyword. Nodes come from the validating constructors, the serializer, Copy, Replace or the
 * nested Builder. All of these pass the five children in the order GetSlot exposes them: WHEN,
 * conditions, continue-or-exit, THEN, statements. A Builder created from an existing node produces
 * its result through Copy; otherwise it goes through SfEmit and turns a missing required member
 * into the framework's missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast
{
    // SfExceptionHandler
    //
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Case based on owner metalanguage naming")]

    public class SfExceptionHandler : SqlExceptionHandler
    {

        // NodeName
        //
        public new const string NodeName = "ExceptionHandler";


        // InitToken
        //
        private static readonly Nil InitToken = SfLanguageServices.InitToken;


        // ContinueOrExit
        //
        [After(nameof(@Condition))]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", 
            Justification = "Case based on owner metalanguage naming")]

        public readonly Option<ISqlExceptionActionHandler> ContinueOrExit;


        //==========================================================================================
        // Constructors
        //==========================================================================================


        // MemberValidation
        //
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlExceptionCondition, SqlComma> condition, Sequence<ISqlStatement> statements)
        {
            // Condition is checked before Statements, so when both are null the exception names
            // Condition. The method either returns true or throws, which lets the constructors run
            // it inside their this(...) argument list before any base constructor executes.
            var arg = condition == null ? nameof(Condition) : statements == null ? nameof(Statements) : null;
            if (arg != null) 
                throw new ArgumentNullException(arg, $"{nameof(SfExceptionHandler)} must not contain null members.");
            return true;
        }


        // $exceptionHandler --> [[ ... when? ... ]] Condition ... continueOrExit? ... then? ... statements 
        // Filler for tail
        //
        [ExcludeFromCodeCoverage]
        internal SfExceptionHandler(Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<ISqlExceptionActionHandler> continueOrExit, Option<SqlKeyword> then, Sequence<ISqlStatement> statements) : this(MemberValidation(condition, statements) ? when : default, condition, continueOrExit, then, statements, 0) { }

        /// <summary>
        /// Does the same null checks as the constructor above, but carries the parser's location
        /// into the located constructor instead of going through the filler path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfExceptionHandler(Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<ISqlExceptionActionHandler> continueOrExit, Option<SqlKeyword> then, Sequence<ISqlStatement> statements, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(condition, statements) ? when : default, condition, continueOrExit, then, statements) { }

        /// <summary>
        /// The int parameter only tells this overload apart from the others. It performs no null
        /// checks, so the serializer, which calls it directly, can build a node whose Condition or
        /// Statements are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfExceptionHandler(
            Option<SqlKeyword> when,
            Sequence<SqlExceptionCondition, SqlComma> condition,
            Option<ISqlExceptionActionHandler> continueOrExit,
            Option<SqlKeyword> then,
            Sequence<ISqlStatement> statements,
            int __filler
        ) 
            : base (when, condition, then, statements, 0)
        {
            // Reading the static field makes sure this class's static initializer, which reads
            // SfLanguageServices.InitToken, has run before the instance is used.
            _ = InitToken;
            // Only this class stores ContinueOrExit; the other four children are passed to and
            // kept by the base handler.
            ContinueOrExit = continueOrExit;
        }


        // Initial
        //
        [ExcludeFromCodeCoverage]
        protected SfExceptionHandler(
                ref LocationInfo locationInfo,
                Option<SqlKeyword> when,
                Sequence<SqlExceptionCondition, SqlComma> condition,
                Option<ISqlExceptionActionHandler> continueOrExit,
                Option<SqlKeyword> then,
                Sequence<ISqlStatement> statements
            )
           : base(ref locationInfo, when, condition, then, statements)
        {
            _ = InitToken;
            ContinueOrExit = continueOrExit;
        }


        // Constructor for error nodes with parse errors.
        //
        [ExcludeFromCodeCoverage]
        protected SfExceptionHandler(ref LocationInfo locationInfo, bool isError)
                : base (ref locationInfo, isError)
        {
            // Error-node constructors don't assign ContinueOrExit.
            _ = InitToken;
        }


        // Constructor for error nodes.
        //
        [ExcludeFromCodeCoverage]
        internal protected SfExceptionHandler(Sequence<PlainAtom> text)
                : base (text)
        {
            _ = InitToken;
        }


        // Constructor for error nodes with parse errors.
        //
        [ExcludeFromCodeCoverage]
        internal protected SfExceptionHandler(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            _ = InitToken;
        }


        // Constructor for singleton for symbol
        //
        [ExcludeFromCodeCoverage]
        protected SfExceptionHandler(PlainAtom node)
                : base (node)
        {
            _ = InitToken;
        }


        //==========================================================================================
        // AST
        //==========================================================================================


        // AstType
        //
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ExceptionHandler; } }


        // GetSlot
        //
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order must match SlotCount, WriteChildren, CreateObject and the argument
            // order of CreateExceptionHandler; reordering any one of them shifts children into the
            // wrong positions.
            switch (index)
            {
                case 0: return When.Fill(ref slot);
                case 1: return Condition.Fill(ref slot);
                // Index 2 is the Snowflake-specific child, so indexes 3 and 4 are one higher than
                // the positions of Then and Statements among the base handler's four children.
                case 2: return ContinueOrExit.Fill(ref slot);
                case 3: return Then.Fill(ref slot);
                case 4: return Statements.Fill(ref slot);
                // Any index outside 0 to 4 is rejected, negative ones included.
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        // SlotCount
        //
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }


        //==========================================================================================
        // Miscellaneous
        //==========================================================================================


        // Factory
        //
        static NodeFactory factory = null;

        /// <summary>
        /// The factory is created on first access and reused afterwards; it supplies error nodes
        /// and builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfExceptionHandler, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }


        //class NodeFactory
        //
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfExceptionHandler, Builder>
        {
            /// <summary>
            /// A location-only error node is built through the constructor that passes isError as
            /// true to the base.
            /// </summary>
            protected override SfExceptionHandler CreateErrorNode(ref LocationInfo location) { return new SfExceptionHandler(ref location); }
            protected override SfExceptionHandler CreateErrorNode(Sequence<PlainAtom> text) { return new SfExceptionHandler(text); }
            public override Builder CreateBuilder(SfExceptionHandler node) { return new Builder(node); }
        }


        // Serialization
        //
        private const long uniqueKey = 639276724023015543L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfExceptionHandler>
        {
            /// <summary>
            /// The key tags serialized data as this node type, so it has to stay distinct from
            /// every other node's key, such as the one in SfExceptionOther.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfExceptionHandler node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject reads them back in exactly
                // this order.
                node.When.Serialize(ctx);
                node.Condition.Serialize(ctx);
                node.ContinueOrExit.Serialize(ctx);
                node.Then.Serialize(ctx);
                node.Statements.Serialize(ctx);
            }

            protected override SfExceptionHandler CreateObject(SerializerContext ctx)
            {
                // This goes through the filler constructor, so deserialized data isn't rechecked
                // for null members.
                return new SfExceptionHandler
                (
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<SqlExceptionCondition, SqlComma>.Read(ctx),
                    Option<ISqlExceptionActionHandler>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<ISqlStatement>.Read(ctx),
                    0
                );
            }
        }


        // Modifier (Copy)
        //
        [ExcludeFromCodeCoverage]
        public SfExceptionHandler Copy(
            bool? when = null,
            Sequence<SqlExceptionCondition, SqlComma> condition = null,
            Option<ISqlExceptionActionHandler>? continueOrExit = null,
            bool? then = null,
            Sequence<ISqlStatement> statements = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For when and then, null keeps the current keyword, true inserts a fresh WHEN or THEN
            // keyword and false removes it; for example, Copy(when: false) yields the same handler
            // without WHEN. A null condition or statements keeps the existing sequence, while any
            // continueOrExit value given, even an empty option, replaces the current one.
            var copy = SfEmit.Instance.CreateExceptionHandler(
                when.HasValue ? (when.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.When : Option.Empty) : When, 
                condition ?? Condition, 
                continueOrExit.HasValue ? continueOrExit.Value : ContinueOrExit, 
                then.HasValue ? (then.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Then : Option.Empty) : Then, 
                statements ?? Statements 
            );

            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }


        // Replace - Template
        //
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer in slot order, and a new node is emitted
            // from the results.
            return SfEmit.Instance.CreateExceptionHandler(
                ctx.Apply(When), 
                ctx.Apply(Condition), 
                ctx.Apply(ContinueOrExit), 
                ctx.Apply(Then), 
                ctx.Apply(Statements) 
            );
        }


        // Service Provider
        //
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }


        // ====== Builder

        [ExcludeFromCodeCoverage]
        public class Builder :  CompoundBuilder<SfExceptionHandler>
        {
            /// <summary>
            /// The origin's When and Then are reduced to true when present. When absent they stay
            /// null, which BuildImpl later passes to Copy, where null means keep the origin's
            /// value.
            /// </summary>
            public Builder(SfExceptionHandler origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.When.HasValue)
                        this.when = origin.When.HasValue;
                    this.condition = origin.Condition;
                    // Only a present action is copied; otherwise the member stays empty.
                    if (origin.ContinueOrExit.HasValue)
                        this.continueOrExit.Value = origin.ContinueOrExit.Value;
                    if (origin.Then.HasValue)
                        this.then = origin.Then.HasValue;
                    this.statements = origin.Statements;
                }
            }

            public override int TypeId => SfConstants.ExceptionHandler;
            
            
            private bool? when;
            public bool? When { get { return this.when; } set { this.when = value; SetModified(); } }
            
            
            private SequenceBuilder<SqlExceptionCondition, SqlComma> conditionBuilder;
            /// <summary>
            /// The sequence builder is created lazily from the current Condition. Once it exists,
            /// BuildImpl uses its output instead of Condition.
            /// </summary>
            public SequenceBuilder<SqlExceptionCondition, SqlComma> ConditionBuilder { get { return this.conditionBuilder ?? (this.conditionBuilder = CreateSequenceBuilder(this.condition)); } }
            
            private Sequence<SqlExceptionCondition, SqlComma> condition;
            /// <summary>
            /// Assigning Condition discards any sequence builder, so later edits must go through a
            /// newly created ConditionBuilder.
            /// </summary>
            public Sequence<SqlExceptionCondition, SqlComma> Condition { get { return this.condition; } set { this.condition = value; SetModified(); this.conditionBuilder = null; } }
            
            private Member<ISqlExceptionActionHandler> continueOrExit;
            public ISqlExceptionActionHandler ContinueOrExit { get { return this.continueOrExit.Value; } set { this.continueOrExit.SetValue(value, this); } }
            /// <summary>
            /// Returns a builder for the action node through the shared member slot. When a builder
            /// is set there, BuildImpl builds it in preference to the stored value.
            /// </summary>
            public TBuilder GetContinueOrExitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlExceptionActionHandler where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<ISqlExceptionActionHandler, TNode, TBuilder>(factory, ref this.continueOrExit); }
            public void SetContinueOrExitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlExceptionActionHandler { this.continueOrExit.SetBuilder((IAstBuilder<ISqlExceptionActionHandler>)builder, this); }
            public MemberProxy<ISqlExceptionActionHandler> GetContinueOrExitSlot() { return CreateMemberProxy<Builder, ISqlExceptionActionHandler>(this, builder => ref builder.continueOrExit); }
        
            private bool? then;
            public bool? Then { get { return this.then; } set { this.then = value; SetModified(); } }
            
            
            private SequenceBuilder<ISqlStatement> statementsBuilder;
            /// <summary>
            /// Works like ConditionBuilder: it is created from the current Statements on first use
            /// and dropped when Statements is assigned.
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatementsBuilder { get { return this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder(this.statements)); } }
            
            private Sequence<ISqlStatement> statements;
            public Sequence<ISqlStatement> Statements { get { return this.statements; } set { this.statements = value; SetModified(); this.statementsBuilder = null; } }
            

            protected override SfExceptionHandler BuildImpl()
            {
                // With an origin, the builder edits by copying. Null flags and unset sequences
                // keep the origin's values, and copy tracking links the result to the origin.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.when, 
                        this.conditionBuilder?.Build() ?? this.condition,
                        Option.New(this.continueOrExit.Builder?.Build() ?? this.continueOrExit.Value),
                        this.then, 
                        this.statementsBuilder?.Build() ?? this.statements,
                        CopyTrackerToken 
                    );
                }

                // Without an origin, every required member must have been set. The emitter's
                // ArgumentNullException is converted so that the error names the missing builder
                // member.
                try
                {
                    return SfEmit.Instance.ExceptionHandler(
                        this.when, 
                        this.conditionBuilder?.Build() ?? this.condition,
                        this.continueOrExit.Builder?.Build() ?? this.continueOrExit.Value,
                        this.then, 
                        this.statementsBuilder?.Build() ?? this.statements,
                        this.Comments 
                    );
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
