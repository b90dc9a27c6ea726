/*
 * Defines two immutable syntax-tree node types, each with its own serializer, builder and factory.
 * One node wraps a single SQL statement with an optional trailing semicolon; the other pairs an
 * ELSE keyword with an insert DML node. Nodes come from validated internal constructors, from
 * TdEmit, or from deserialization, and their fields are readonly, so changes produce new nodes
 * through Copy or Replace. Builders hold editable member state. A builder started from an existing
 * node builds by calling that node's Copy; otherwise it delegates to TdEmit and turns an
 * ArgumentNullException into its missing-member exception. Each serializer writes children in the
 * order its CreateObject reads them back.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using SnowFlake.Common.Script.Ast;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// TdStat class representation.
    /// </summary>
    public class TdStat 
     : SqlStat, IT12DataAst, ISqlStatementWithTermination, IScriptLineageRelation, ISqlStructuralWrapper
    {
        /// <summary>
        /// Serializer class for Miberia.T12Data.Sql.Ast.TdStat.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdStat>
        {
            /// <summary>
            /// Key property.
            /// </summary>
            public override long Key
            {
                get
                {
                    // Returns the class-level uniqueKey constant; the other node type in this
                    // namespace returns its own, different constant.
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Called when write children.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The ctx.</param>
            protected override void WriteChildren(TdStat node, SerializerContext ctx)
            {
                // Stat is written first, then the optional semicolon; CreateObject reads them back
                // in this same order, so the two methods must change together.
                ctx.Write<Miberia.AnsiSql.AST.ISqlStatement>(node.Stat);
                node.Semicolon.Serialize(ctx);
            }
            /// <summary>
            /// Called when create object.
            /// </summary>
            /// <param name="ctx">The ctx.</param>
            /// <returns>A TdStat.</returns>
            protected override TdStat CreateObject(SerializerContext ctx)
            {
                // Reads the statement, then the optional punctuator, and calls the constructor
                // with the int filler, which skips the MemberValidation null check.
                return new TdStat((Miberia.AnsiSql.AST.ISqlStatement)ctx.Read(), Option<global::Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// NodeBuilder class for Miberia.T12Data.Sql.Ast.TdStat.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdStat>
        {
            /// <summary>
            /// Holds either a statement value or a child builder for it; the Stat setter,
            /// SetStatBuilder and GetStatBuilder all write to this one member.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlStatement> stat;
            /// <summary>
            /// Three states: null keeps an origin's semicolon as it is, true adds one and false
            /// removes one, as Copy interprets them; without an origin the value goes straight to
            /// TdEmit.Stat.
            /// </summary>
            private bool? semicolon;
            /// <summary>
            /// Constructor for Miberia.T12Data.Sql.Ast.TdStat.Builder.
            /// </summary>
            public Builder(TdStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.stat.Value = origin.Stat;
                    // A semicolon is recorded only when one is present, and then as true; an
                    // origin without one leaves the field null, which Copy treats as keeping the
                    // existing empty value.
                    if (origin.Semicolon.HasValue)
                    {
                        this.semicolon = origin.Semicolon.HasValue;
                    }
                }
            }
            /// <summary>
            /// Property TypeId.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TdConstants.Stat;
                }
            }
            #region Sub-Builders
            /// <summary>
            /// Stat Property.
            /// </summary>
            public Miberia.AnsiSql.AST.ISqlStatement Stat
            {
                get
                {
                    return this.stat.Value;
                }
                set
                {
                    // A null statement is rejected here, at assignment, rather than later when the
                    // node is built.
                    this.stat.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Stat value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets the Stat builder.
            /// </summary>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the stat member by reference, so the factory-made child builder is stored
                // in the same member the Stat property reads.
                return GetBuilder(factory, ref this.stat);
            }
            /// <summary>
            /// Sets the Stat builder.
            /// </summary>
            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ISqlStatement
			{
				this.stat.SetBuilder(builder, this);
			}
            /// <summary>
            /// Gets the Stat slot.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.ISqlStatement> GetStatSlot()
            {
                // The lambda returns the stat field by reference, so the proxy reads and writes
                // the member on this builder instance.
                return CreateMemberProxy(this, _b => ref _b.stat);
            }
            #endregion
            /// <summary>
            /// Semicolon Property.
            /// </summary>
            public bool? Semicolon
            {
                get
                {
                    return this.semicolon;
                }
                set
                {
                    this.semicolon = value;
                    // The builder is marked modified explicitly because this field is a plain
                    // bool? and not a builder Member.
                    SetModified();
                }
            }
            /// <summary>
            /// Build implementation.
            /// </summary>
            /// <returns>A TdStat.</returns>
            protected override TdStat BuildImpl()
            {
                // An edited node is rebuilt through its origin's Copy, which keeps every member
                // that is not overridden and passes CopyTrackerToken; the builder's Comments are
                // not used on this path.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(stat.GetValue(), semicolon, this.CopyTrackerToken);
                }
                try
                {
                    // A fresh node is emitted together with the builder's comments; any
                    // ArgumentNullException raised while reading values or emitting is rethrown in
                    // the form GetMissingMemberException produces.
                    return TdEmit.Instance.Stat(this.stat.GetValue(), semicolon, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// NodeFactory class for Miberia.T12Data.Sql.Ast.TdStat.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdStat, TdStat.Builder>
        {
            /// <summary>
            /// Called when create error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>A TdStat.</returns>
            protected override TdStat CreateErrorNode(ref LocationInfo location)
            {
                // Error node tied to a source location; it has no statement and no semicolon.
                return new TdStat(ref location);
            }
            /// <summary>
            /// Called when create error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>A TdStat.</returns>
            protected override TdStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node that carries raw text atoms instead of parsed children.
                return new TdStat(text);
            }
            /// <summary>
            /// Creates the builder.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns>A Builder.</returns>
            public override TdStat.Builder CreateBuilder(TdStat node)
            {
                // The builder is seeded from the given node, so building it later goes through
                // that node's Copy.
                return new TdStat.Builder(node);
            }
        }
        /// <summary>
        /// Static token copied from TdLanguageServices; every instance constructor reads it through
        /// a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Constant returned as the serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723623906857L;
        static TdStat()
        {
            // Reading TdLanguageServices.InitToken here means the TdLanguageServices type is
            // initialised before any TdStat is used.
            InitToken = TdLanguageServices.InitToken;
        }
        /// <summary>
        /// Relation kind of the node.
        /// </summary>
        public RelationKind RelationKind
        {
            get
            {
                // The value is the same for every instance, whatever statement Stat holds.
                return RelationKind.SqlStatement;
            }
        }
        /// <summary>
        /// Gets the wrapped statement.
        /// </summary>
        /// <returns>The statement.</returns>
        public Miberia.AnsiSql.AST.ISqlStatement GetStatement()
        {
            // Unwraps the node and returns the inner statement, not this wrapper.
            return Stat;
        }
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes stat
        /// on; it only serves to run the null check before the chained constructor.
        /// </summary>
        internal TdStat(Miberia.AnsiSql.AST.ISqlStatement stat, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> semicolon) : this(MemberValidation(stat) ? stat : null, semicolon, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.ISqlStatement stat)
        {
            // Only Stat is checked, because the semicolon is an Option and may be empty.
            var paramName = stat == null ? "Stat" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdStat must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only tells this unchecked constructor apart from the validated
        /// internal one with the same first two parameters; it passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStat(Miberia.AnsiSql.AST.ISqlStatement stat, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> semicolon, int __filler) : base(0)
        {
            // Reads the static token, so every construction path touches it.
            _ = InitToken;
            this.Stat = stat; 
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// Uses the same validation trick as the other internal constructor, but the node also
        /// carries source location info.
        /// </summary>
        internal TdStat(Miberia.AnsiSql.AST.ISqlStatement stat, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
        {
        }
        /// <summary>
        /// isError is false here, which marks a well-formed node, unlike the error constructors
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStat(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.ISqlStatement stat, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> semicolon) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Stat = stat; 
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Leaves both members unset; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Text-based error path used by NodeFactory; both members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdStat(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory for location-based error nodes, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdStat(ref LocationInfo locationInfo) : base(ref locationInfo, isError:true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds the node from a single plain atom; both members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStat(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "Stat";
        /// <summary>
        /// The wrapped statement. It is non-null on the validated constructor paths but unset on
        /// the error paths.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.ISqlStatement Stat;
        /// <summary>
        /// Holds the terminating semicolon punctuator when one is present and is empty otherwise.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Semicolon;
        /// <summary>
        /// Gets the slot at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>An int.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the statement and slot 1 is the optional semicolon, which matches
            // SlotCount 2. The semicolon fills the slot through its Option instead of slot.Fill,
            // and any other index throws ArgumentException.
            return index == 0? slot.Fill(this.Stat) :
            index == 1? this.Semicolon.Fill(ref slot) :
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Slot count of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Ast type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
           get
           {
              // Same id the builder reports as TypeId, which ties builder and node to one type.
              return TdConstants.Stat;
           }
        }
        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdStat, TdStat.Builder> Factory
        {
            get
            {
                // The factory is created on first access and then cached in the static factory
                // field declared below.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public TdStat Copy(Miberia.AnsiSql.AST.ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Worked cases: semicolon null keeps this.Semicolon, true inserts Punctuator.Semicolon
            // and false gives Option.Empty. A null stat keeps the current statement, so Copy
            // cannot clear it.
            var result = TdEmit.Instance.CreateStat(stat?? this.Stat, semicolon != null? semicolon.Value?(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Semicolon:(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty : Semicolon);
            // TrackCopy receives the new node and the optional tracker source before the node is
            // returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        private static Factory<TdStat, TdStat.Builder> factory;
        /// <summary>
        /// Replace implementation.
        /// </summary>
        /// <param name="ctx">The ctx.</param>
        /// <returns>A Compound.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order and emits a fresh node from
            // the results, leaving this node unchanged.
            return TdEmit.Instance.CreateStat(ctx.Apply<Miberia.AnsiSql.AST.ISqlStatement>(this.Stat), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Semicolon));
        }
        /// <summary>
        /// Services property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Both node types in this namespace return the same TdLanguageServices instance.
                return TdLanguageServices.Instance;
            }
        }
	}

    /// <summary>
    /// TdUpdateElseInsertOption class representation.
    /// </summary>
    public class TdUpdateElseInsertOption 
     : SqlUpdateOption, IT12DataAst
    {
        /// <summary>
        /// Serializer class for Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdUpdateElseInsertOption>
        {
            /// <summary>
            /// Key property.
            /// </summary>
            public override long Key
            {
                get
                {
                    // Returns this type's own uniqueKey constant, which is different from the one
                    // TdStat uses.
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Called when write children.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The ctx.</param>
            protected override void WriteChildren(TdUpdateElseInsertOption node, SerializerContext ctx)
            {
                // Else is written before Insert, which matches the cast order in CreateObject.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Else);
                ctx.Write<Miberia.AnsiSql.AST.ISqlDml>(node.Insert);
            }
            /// <summary>
            /// Called when create object.
            /// </summary>
            /// <param name="ctx">The ctx.</param>
            /// <returns>A TdUpdateElseInsertOption.</returns>
            protected override TdUpdateElseInsertOption CreateObject(SerializerContext ctx)
            {
                // Casts each value read back to the expected child type in write order, then uses
                // the filler constructor, which skips validation.
                return new TdUpdateElseInsertOption((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.ISqlDml)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// NodeBuilder class for Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUpdateElseInsertOption>
        {
            /// <summary>
            /// Only Insert is editable; the builder has no member for Else.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlDml> insert;
            /// <summary>
            /// Constructor for Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption.Builder.
            /// </summary>
            public Builder(TdUpdateElseInsertOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Else is not copied into the builder; it survives an edit only because
                    // BuildImpl goes through the origin's Copy, which keeps it.
                    this.insert.Value = origin.Insert;
                }
            }
            /// <summary>
            /// Property TypeId.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TdConstants.UpdateElseInsertOption;
                }
            }
            #region Sub-Builders
            /// <summary>
            /// Insert Property.
            /// </summary>
            public Miberia.AnsiSql.AST.ISqlDml Insert
            {
                get
                {
                    return this.insert.Value;
                }
                set
                {
                    // A null insert is rejected at assignment rather than at build time.
                    this.insert.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Insert value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets the Insert builder.
            /// </summary>
            public TBuilder GetInsertBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlDml where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the insert member by reference, so a factory-made child builder replaces
                // it in place.
                return GetBuilder(factory, ref this.insert);
            }
            /// <summary>
            /// Sets the Insert builder.
            /// </summary>
            public void SetInsertBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ISqlDml
			{
				this.insert.SetBuilder(builder, this);
			}
            /// <summary>
            /// Gets the Insert slot.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.ISqlDml> GetInsertSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the insert member of
                // this builder.
                return CreateMemberProxy(this, _b => ref _b.insert);
            }
            #endregion
            /// <summary>
            /// Build implementation.
            /// </summary>
            /// <returns>A TdUpdateElseInsertOption.</returns>
            protected override TdUpdateElseInsertOption BuildImpl()
            {
                // With an origin, the rebuilt node reuses the origin's Else keyword through Copy,
                // along with the copy tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(insert.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the insert value and the comments are passed to
                    // TdEmit.
                    return TdEmit.Instance.UpdateElseInsertOption(this.insert.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised during building becomes the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// NodeFactory class for Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUpdateElseInsertOption, TdUpdateElseInsertOption.Builder>
        {
            /// <summary>
            /// Called when create error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>A TdUpdateElseInsertOption.</returns>
            protected override TdUpdateElseInsertOption CreateErrorNode(ref LocationInfo location)
            {
                // Location-based error node with both members unset.
                return new TdUpdateElseInsertOption(ref location);
            }
            /// <summary>
            /// Called when create error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>A TdUpdateElseInsertOption.</returns>
            protected override TdUpdateElseInsertOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node made from raw text atoms.
                return new TdUpdateElseInsertOption(text);
            }
            /// <summary>
            /// Creates the builder.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns>A Builder.</returns>
            public override TdUpdateElseInsertOption.Builder CreateBuilder(TdUpdateElseInsertOption node)
            {
                // The builder is seeded from the node, so building it goes through that node's
                // Copy.
                return new TdUpdateElseInsertOption.Builder(node);
            }
        }
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Constant returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723623907982L;
        static TdUpdateElseInsertOption()
        {
            // Touches TdLanguageServices before any instance exists, as TdStat's static
            // constructor does.
            InitToken = TdLanguageServices.InitToken;
        }
        internal TdUpdateElseInsertOption(Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.ISqlDml insert) : this(MemberValidation(@else, insert) ? @else : null, insert, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.ISqlDml insert)
        {
            // Else is checked first, so when both are null the exception names Else. For example,
            // (null, null) gives "Else" and (keyword, null) gives "Insert".
            var paramName = @else == null ? "Else" : insert == null ? "Insert" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdUpdateElseInsertOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int filler separates this unchecked constructor from the validated internal one with
        /// the same parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUpdateElseInsertOption(Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.ISqlDml insert, int __filler) : base(0)
        {
            _ = InitToken;
            this.Else = @else; 
            this.Insert = insert;
        }
        /// <summary>
        /// The validated variant that also records the source location.
        /// </summary>
        internal TdUpdateElseInsertOption(Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.ISqlDml insert, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@else, insert) ? @else : null, insert)
        {
        }
        /// <summary>
        /// Well-formed node with a location; isError is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUpdateElseInsertOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.ISqlDml insert) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Else = @else; 
            this.Insert = insert;
        }

        /// <summary>
        /// Leaves Else and Insert unset; the caller chooses the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUpdateElseInsertOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdUpdateElseInsertOption(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Location error node used by NodeFactory, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUpdateElseInsertOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError:true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Built from one plain atom with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUpdateElseInsertOption(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "UpdateElseInsertOption";
        /// <summary>
        /// The ELSE keyword node; Copy always keeps it as it is.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Else;
        /// <summary>
        /// The DML node that follows the ELSE keyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.ISqlDml Insert;
        /// <summary>
        /// Gets the slot at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>An int.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Else and slot 1 is Insert, both filled through slot.Fill; any other index
            // throws.
            return index == 0? slot.Fill(this.Else) :
            index == 1? slot.Fill(this.Insert) :
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Slot count of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Ast type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
           get
           {
              // Matches the builder's TypeId for this node type.
              return TdConstants.UpdateElseInsertOption;
           }
        }
        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdUpdateElseInsertOption, TdUpdateElseInsertOption.Builder> Factory
        {
            get
            {
                // The factory is created lazily on first access and cached in the static field
                // below.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public TdUpdateElseInsertOption Copy(Miberia.AnsiSql.AST.ISqlDml insert = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Else always comes from this node; a null insert keeps the current one, so Copy can
            // only swap the DML part.
            var result = TdEmit.Instance.CreateUpdateElseInsertOption(Else, insert?? this.Insert);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        private static Factory<TdUpdateElseInsertOption, TdUpdateElseInsertOption.Builder> factory;
        /// <summary>
        /// Replace implementation.
        /// </summary>
        /// <param name="ctx">The ctx.</param>
        /// <returns>A Compound.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace lets the context substitute the Else keyword as well as the
            // insert.
            return TdEmit.Instance.CreateUpdateElseInsertOption(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Else), ctx.Apply<Miberia.AnsiSql.AST.ISqlDml>(this.Insert));
        }
        /// <summary>
        /// Services property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Returns the same language services instance as TdStat.
                return TdLanguageServices.Instance;
            }
        }
	}
}
