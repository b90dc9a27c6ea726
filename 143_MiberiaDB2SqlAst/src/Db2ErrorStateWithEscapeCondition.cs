/*
 * An AST node for a DB2 error-state condition. It extends the ANSI SQL error-state condition,
 * which has an optional SQLSTATE keyword, an optional VALUE option keyword and a required
 * state-code expression, with an optional ESCAPE keyword and an optional escape-character
 * expression. Nodes come from the internal constructors, the Factory and Builder pair, the
 * serializer, or Copy and Replace, which delegate to Db2Emit. The five children keep one order
 * everywhere: sqlState, value, stateCode, escape, escapeCharacter. GetSlot, the serializer's write
 * and read, Replace and GetConditionValue all walk that order, so a change to one must be made to
 * all.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    #region Using directives
    
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    #endregion

    /// <content>
    /// This segment holds <see cref="Db2ErrorStateWithEscapeCondition"/> AST class.
    /// </content>
    public class Db2ErrorStateWithEscapeCondition : global::Miberia.AnsiSql.AST.SqlErrorStateCondition
    {
        #region Constants

        /// <summary>
        /// The name of the production.
        /// </summary>
        public const string NodeName = "ErrorStateWithEscapeCondition";

        /// <summary>
        /// The key the nested Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723740649843L;

        /// <summary>
        /// The static constructor fills this once from Db2LanguageServices.InitToken, so that
        /// class's static field is read before the first node of this type exists. Each instance
        /// constructor then reads it into a discard; the value itself is never used.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        #endregion

        #region Non-Empty Non-List Members

        /// <summary>
        /// Optional ESCAPE keyword, ordered directly after StateCode; it is empty when the
        /// condition has no escape clause.
        /// </summary>
        [After("StateCode")]
        public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> Escape;

        /// <summary>
        /// Optional escape-character expression, ordered after Escape. Nothing in this class
        /// requires it to be present only when Escape is, or the reverse.
        /// </summary>
        [After("Escape")]
        public readonly Option<global::Miberia.AnsiSql.AST.SqlExpr> EscapeCharacter;

        #endregion

        #region Public Methods (To Generate Script)

        /// <summary>
        /// Keywords contribute their Text and expressions contribute GetValue(). Because the method
        /// is virtual, a subclass can change the rendering without touching slot order.
        /// </summary>
        public virtual string GetConditionValue()
        {
            // The five parts are joined with single spaces in slot order. For example, SQLSTATE,
            // VALUE, '38001', ESCAPE and '!' give "SQLSTATE VALUE '38001' ESCAPE !", if GetValue
            // renders them that way. An absent optional member is left out with its space.
            string prefix = "";
            if (SqlState.HasValue) prefix += SqlState.Value.Text + " ";
            if (Value.HasValue) prefix += Value.Value.Text + " ";
            // StateCode is required, so it is rendered without a presence check, while the two
            // escape members add their leading space only when present.
            return prefix + StateCode.GetValue() + (Escape.HasValue ? " " + Escape.Value.Text : "") + (EscapeCharacter.HasValue ? " " + EscapeCharacter.Value.GetValue() : "");
        }

        #endregion

        #region Construction

        /// <summary>
        /// Runs once before the first use of the type and copies the language-services token
        /// described on the field.
        /// </summary>
        static Db2ErrorStateWithEscapeCondition()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Checks this node members for null-check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr stateCode)
        {
            
            // The exception names the member "StateCode" rather than the parameter. The method
            // returns true only so it can sit inside a constructor-initializer expression.
            if (stateCode is null)
            {
                throw new System.ArgumentNullException("StateCode", "Db2ErrorStateWithEscapeCondition must not contain null members.");
            }
            
            return true;
            
        }

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null state code throws
        /// before any base constructor runs. The ternary always yields sqlState, because validation
        /// either returns true or throws. The call then chains to the protected constructor that
        /// takes the filler argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ErrorStateWithEscapeCondition(Option<global::Miberia.AnsiSql.AST.SqlKeyword> sqlState, Option<global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, global::Miberia.AnsiSql.AST.SqlExpr stateCode, Option<global::Miberia.AnsiSql.AST.SqlKeyword> escape, Option<global::Miberia.AnsiSql.AST.SqlExpr> escapeCharacter) : this(MemberValidation(stateCode) ? sqlState : default, value, stateCode, escape, escapeCharacter, 0) { }

        /// <summary>
        /// Same check as the constructor above, but it keeps the caller's source location by
        /// chaining to the location-taking protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ErrorStateWithEscapeCondition(Option<global::Miberia.AnsiSql.AST.SqlKeyword> sqlState, Option<global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, global::Miberia.AnsiSql.AST.SqlExpr stateCode, Option<global::Miberia.AnsiSql.AST.SqlKeyword> escape, Option<global::Miberia.AnsiSql.AST.SqlExpr> escapeCharacter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stateCode) ? sqlState : default, value, stateCode, escape, escapeCharacter) { }

        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the internal
        /// one. It performs no null check on stateCode itself; the serializer builds nodes through
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ErrorStateWithEscapeCondition(Option<global::Miberia.AnsiSql.AST.SqlKeyword> sqlState, Option<global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, global::Miberia.AnsiSql.AST.SqlExpr stateCode, Option<global::Miberia.AnsiSql.AST.SqlKeyword> escape, Option<global::Miberia.AnsiSql.AST.SqlExpr> escapeCharacter, int __filler) : base(sqlState, value, stateCode, 0) 
        {
            Escape = escape;
            EscapeCharacter = escapeCharacter;
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ErrorStateWithEscapeCondition(ref LocationInfo locationInfo, Option<global::Miberia.AnsiSql.AST.SqlKeyword> sqlState, Option<global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, global::Miberia.AnsiSql.AST.SqlExpr stateCode, Option<global::Miberia.AnsiSql.AST.SqlKeyword> escape, Option<global::Miberia.AnsiSql.AST.SqlExpr> escapeCharacter) : base(ref locationInfo, sqlState, value, stateCode) 
        {
            Escape = escape;
            EscapeCharacter = escapeCharacter;
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node that carries only a location and an error flag; Escape and EscapeCharacter
        /// keep their default Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ErrorStateWithEscapeCondition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken;
        }

        #endregion
        #region Factory

        /// <summary>
        /// Created lazily on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Hides the inherited Factory so that callers get one typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2ErrorStateWithEscapeCondition, Db2ErrorStateWithEscapeCondition.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ErrorStateWithEscapeCondition, Db2ErrorStateWithEscapeCondition.Builder>
        {
            /// <summary>
            /// Error nodes built from a location go through the protected-internal constructor,
            /// which passes isError: true.
            /// </summary>
            protected override Db2ErrorStateWithEscapeCondition CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ErrorStateWithEscapeCondition(ref location);
            }

            /// <summary>
            /// Builds an error node from raw text atoms instead of parsed members.
            /// </summary>
            protected override Db2ErrorStateWithEscapeCondition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ErrorStateWithEscapeCondition(text);
            }

            /// <summary>
            /// Builder(node) copies the node's members into the builder, so editing starts from the
            /// existing node.
            /// </summary>
            public override Builder CreateBuilder(Db2ErrorStateWithEscapeCondition node)
            {
                return new Builder(node);
            }
        }
        
        #endregion
        #region Tree Traversal

        [ExcludeFromCodeCoverage]
        protected internal Db2ErrorStateWithEscapeCondition(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ErrorStateWithEscapeCondition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ErrorStateWithEscapeCondition(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Slot indexes 0 to 4 map to the five members in declaration order. Optional members fill
        /// the slot through Option.Fill, while StateCode is passed straight to slot.Fill. Any other
        /// index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return SqlState.Fill(ref slot);
                case 1: return Value.Fill(ref slot);
                case 2: return slot.Fill(StateCode);
                case 3: return Escape.Fill(ref slot);
                case 4: return EscapeCharacter.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases that GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ErrorStateWithEscapeCondition;

        #endregion
        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ErrorStateWithEscapeCondition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Options serialize themselves, presence included, while StateCode is written directly
            /// as a node. CreateObject reads back in exactly this order.
            /// </summary>
            protected override void WriteChildren(Db2ErrorStateWithEscapeCondition node, SerializerContext ctx)
            {
                node.SqlState.Serialize(ctx);
                node.Value.Serialize(ctx);
                ctx.Write(node.StateCode);
                node.Escape.Serialize(ctx);
                node.EscapeCharacter.Serialize(ctx);
            }

            /// <summary>
            /// Named arguments make the filler overload unambiguous; this path does not call
            /// MemberValidation.
            /// </summary>
            protected override Db2ErrorStateWithEscapeCondition CreateObject(SerializerContext ctx)
            {
                return new Db2ErrorStateWithEscapeCondition(
                    sqlState: Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    value: Option<global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword>.Read(ctx),
                    stateCode: (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    escape: Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    escapeCharacter: Option<global::Miberia.AnsiSql.AST.SqlExpr>.Read(ctx),
                    __filler:0
                );
            }
        }

        #endregion
        #region Replacement, CodeTransform, Equality

        /// <summary>
        /// A null argument keeps the current member. For sqlState and escape, true installs the
        /// standard keyword constant in place of any original keyword token, and false clears the
        /// member. For value and escapeCharacter, a non-null Option replaces the member, so passing
        /// an empty Option removes it. Example: Copy(escape: false) returns a node equal to this
        /// one except that Escape is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ErrorStateWithEscapeCondition Copy(
			bool? sqlState = null,
			Option<global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword>? value = null,
			global::Miberia.AnsiSql.AST.SqlExpr stateCode = null,
			bool? escape = null,
			Option<global::Miberia.AnsiSql.AST.SqlExpr>? escapeCharacter = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
            var newTree = Db2Emit.Instance.CreateErrorStateWithEscapeCondition(
                sqlState: sqlState.HasValue ? (sqlState.Value ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.SqlState : Option.Empty) : this.SqlState,
                value: value.HasValue ? value.Value : this.Value,
                stateCode: stateCode ?? this.StateCode,
                escape: escape.HasValue ? (escape.Value ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Escape : Option.Empty) : this.Escape,
                escapeCharacter: escapeCharacter.HasValue ? escapeCharacter.Value : this.EscapeCharacter);

            // Links the copy to this node, using the token source when one is given.
            TrackCopy(newTree, trackerTokenSource);

            return newTree;
		}

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateErrorStateWithEscapeCondition(
                sqlState: ctx.Apply(SqlState),
                value: ctx.Apply(Value),
                stateCode: ctx.Apply(StateCode),
                escape: ctx.Apply(Escape),
                escapeCharacter: ctx.Apply(EscapeCharacter)
            );
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        #region Builder

        /// <summary>
        /// Builder for the AST node <see cref="Db2ErrorStateWithEscapeCondition"/>. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ErrorStateWithEscapeCondition>
        {

            /// <summary>
            /// Null means the keyword is not set. The constructor stores true only when the origin
            /// has the keyword, and BuildImpl passes the value on as is.
            /// </summary>
            private bool? sqlState;
            private global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword value;
            /// <summary>
            /// Member slots hold either a finished node or a nested builder that is built on
            /// demand.
            /// </summary>
            private Member<global::Miberia.AnsiSql.AST.SqlExpr> stateCode;
            private bool? escape;
            private Member<global::Miberia.AnsiSql.AST.SqlExpr> escapeCharacter;

            public Builder(Db2ErrorStateWithEscapeCondition origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.SqlState.HasValue)
                    {
                        // Inside this branch HasValue is always true, so the field becomes true.
                        this.sqlState = origin.SqlState.HasValue;
                    }

                    if (origin.Value.HasValue)
                    {
                        this.value = origin.Value.Value;
                    }

                    // StateCode is always copied because the node requires it.
                    this.stateCode.Value = origin.StateCode;

                    if (origin.Escape.HasValue)
                    {
                        this.escape = origin.Escape.HasValue;
                    }

                    if (origin.EscapeCharacter.HasValue)
                    {
                        this.escapeCharacter.Value = origin.EscapeCharacter.Value;
                    }

                }
            }

            public override int TypeId => Db2Constants.ErrorStateWithEscapeCondition;

            /// <summary>
            /// Every setter calls SetModified so the builder records the change.
            /// </summary>
            public bool? SqlState
            {
                get => sqlState;
                set
                {
                    sqlState = value;
                    SetModified();
                }
            }

            public global::Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword Value
            {
                get => value;
                set
                {
                    this.value = value;
                    SetModified();
                }
            }

            public global::Miberia.AnsiSql.AST.SqlExpr StateCode
            {
                get => stateCode.Value;
                // Unlike EscapeCharacter, this setter rejects null with ArgumentNullException.
                set => stateCode.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StateCode value can\'t be null."), this);
            }
            
            /// <summary>
            /// Returns a nested builder for the state code made by the factory, stored in the slot
            /// so that BuildImpl can build it later.
            /// </summary>
            public TBuilder GetStateCodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.stateCode);
            }
            
            public void SetStateCodeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.stateCode.SetBuilder(builder, this);
            }
            
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetStateCodeSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own slot, not a copy.
                return CreateMemberProxy(this, static (builder) => ref builder.stateCode);
            }

            public bool? Escape
            {
                get => escape;
                set
                {
                    escape = value;
                    SetModified();
                }
            }

            public global::Miberia.AnsiSql.AST.SqlExpr EscapeCharacter
            {
                get => escapeCharacter.Value;
                // Null is accepted here because the escape character is optional.
                set => escapeCharacter.SetValue(value, this);
            }
            
            public TBuilder GetEscapeCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.escapeCharacter);
            }
            
            public void SetEscapeCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.escapeCharacter.SetBuilder(builder, this);
            }
            
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetEscapeCharacterSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.escapeCharacter);
            }

            #region Build

            /// <summary>
            /// With an origin, the builder's state becomes Copy arguments. A null bool leaves that
            /// keyword as it was in the origin. The escape character is always wrapped in
            /// Option.New, so Copy receives a non-null Option and the origin's escape character is
            /// replaced by whatever the builder holds, preferring a nested builder's result over a
            /// plain value.
            /// </summary>
            protected override Db2ErrorStateWithEscapeCondition BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        sqlState: sqlState,
                        value: value,
                        stateCode: stateCode.GetValue(),
                        escape: escape,
                        escapeCharacter: Option.New(escapeCharacter.Builder?.Build() ?? (escapeCharacter.Value)),
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                // Without an origin the node is emitted from scratch with the builder's comments.
                // An ArgumentNullException, for example from a state code that was never set, is
                // turned into the builder's missing-member exception.
                try
                {
                    return Db2Emit.Instance.ErrorStateWithEscapeCondition(
						stateCode: stateCode.GetValue(),
						sqlState: sqlState,
						value: value,
						escape: escape,
						escapeCharacter: escapeCharacter.Builder?.Build() ?? (escapeCharacter.Value),
						comments: Comments
                );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion
    }
}
