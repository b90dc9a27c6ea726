/*
 * Defines two syntax-tree node types, an ABORT statement and an ADD-constant clause, each holding
 * its children in readonly fields. Each node lists its children by position through GetSlot and
 * SlotCount, rebuilds itself through the TdEmit emitter in Copy and Replace, and has a nested
 * Serializer that writes and reads the children in one fixed order. A nested Builder starts from
 * an existing node or from nothing, holds editable members or sub-builders, and in BuildImpl
 * either copies its origin with the edited values or asks the emitter for a new node. Each type's
 * NodeFactory creates error nodes and builders for it.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    #region TdCompounds

    #region TdAbort

    /// <summary>
    ///  Recognizer
    ///   'ABORT' 
    /// Abort_Literal [ COMMA_SYMBOL Comment_Literal( string ) ] 
    /// [ 'FROM' TABLE SYSLIB . ( 'TD_LOGPENDINGOPS' ) ] 
    /// [ 'WHERE' ( ( 'MACRONAME' '=' COMMA_SYMBOL C_STRING_LITERAL ) | ( 'CURRENT_TABLE' '=' CURRENT_DBYTEMP ) )  ]
    /// 
    /// BNF
    /// &lt;abort statement&gt; ::=
    /// ABORT [ &lt;comma&gt; &lt;message&gt; ]
    /// 
    /// &lt;message&gt; ::=
    ///   &lt;string&gt;
    /// </summary>
    public class TdAbort 
        : SqlStat
        , ISqlTopLevelStatement, ISqlCompound, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, IT12DataAst
    {
        /// <summary>
        /// Required keyword; the validating constructors reject null here. Copy always reuses it,
        /// and the Builder has no member for it.
        /// </summary>
        public readonly TdKeyword Abort;

        /// <summary>
        /// Passed as the parameter name of the ArgumentNullException that MemberValidation throws
        /// when the keyword is missing.
        /// </summary>
        public const string NodeName = "Abort";
        /// <summary>
        /// Cached NodeFactory; the Factory property creates it on first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The three optional parts are Option values, so a node with no message, FROM or WHERE
        /// carries empty Options rather than nulls.
        /// </summary>
        public readonly Option<SqlLiteral> Message;
        public readonly Option<SqlFromClause> FromOption;
        public readonly Option<SqlWhereClause> Where;

        #region Constructors

        /// <summary>
        /// Validation has to run inside the constructor initializer, because no statement can come
        /// before ": this(...)". The ternary always yields abort: MemberValidation either throws or
        /// returns true. The trailing 0 picks the overload that assigns the fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAbort(TdKeyword abort, Option<SqlLiteral> message, Option<SqlFromClause> fromOption, Option<SqlWhereClause> where)
            : this(TdAbort.MemberValidation(abort) ? abort : null, message, fromOption, where, 0)
        {
        }

        /// <summary>
        /// Same check as the constructor above. It then chains to the located constructor, which
        /// tells the base the node is not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAbort(TdKeyword abort, Option<SqlLiteral> message, Option<SqlFromClause> fromOption, Option<SqlWhereClause> where, ref LocationInfo locationInfo)
            : this(ref locationInfo, TdAbort.MemberValidation(abort) ? abort : null, message, fromOption, where)
        {
        }

        /// <summary>
        /// Checks only the keyword; the Options are structs and are not checked. It returns true so
        /// it can be used inside a ternary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(TdKeyword abort)
        {
            var __node = abort == null ? NodeName : null;
            if (__node != null)
            {
                throw new System.ArgumentNullException(__node, "TdAbort must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler exists only to tell this signature apart from the validating internal
        /// constructor. This constructor assigns the fields without any null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbort(TdKeyword abort, Option<SqlLiteral> message, Option<SqlFromClause> fromOption, Option<SqlWhereClause> where, int __filler)
            : base(0)
        {
            // Reading the static field makes sure its initializer, which reads
            // TdLanguageServices.InitToken, has run before any instance is built. Every TdAbort
            // constructor does this.
            _ = InitToken;
            Abort =  abort;
            Message =  message;
            FromOption =  fromOption;
            Where =  where;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbort(ref LocationInfo locationInfo, TdKeyword abort, Option<SqlLiteral> message, Option<SqlFromClause> fromOption, Option<SqlWhereClause> where)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Abort =  abort;
            Message =  message;
            FromOption =  fromOption;
            Where =  where;
        }

        /// <summary>
        /// Sets no children: Abort stays null and the Options keep their default struct value,
        /// whatever isError the caller passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbort(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAbort(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node that has only a location; it passes isError true to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAbort(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Node built from a single PlainAtom, with no children assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbort(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Returns the same constant that Builder.TypeId returns, so a node and its builder report
        /// one type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.Abort;
            }
        }

        /// <summary>
        /// Slot order is Abort, Message, FromOption, Where, the same order the Serializer writes.
        /// Optional members fill the slot through Option.Fill. Any index outside 0 to 3 throws
        /// ArgumentException, so SlotCount has to change together with this switch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Abort);
                case 1:
                    return Message.Fill(ref slot);
                case 2:
                    return FromOption.Fill(ref slot);
                case 3:
                    return Where.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // One keyword plus three optional children.
            get { return 4; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdAbort, Builder> Factory
        {
            // Lazy creation: the first read stores a NodeFactory in the static field and later
            // reads reuse it.
            get { return TdAbort.factory ?? (TdAbort.factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAbort, Builder>
        {
            /// <summary>
            /// The error-node overloads map to the location-only and text constructors;
            /// CreateBuilder wraps an existing node in a Builder seeded from it.
            /// </summary>
            protected override TdAbort CreateErrorNode(ref LocationInfo location)
            {
                return new TdAbort(ref location);
            }

            protected override TdAbort CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAbort(text);
            }

            public override  Builder CreateBuilder(TdAbort node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Each nullable parameter means "keep" when null and "replace" when given, even if the
        /// Option given is empty. For example, Copy(fromOption: f) keeps Message and Where and
        /// takes f. The Abort keyword cannot be changed through Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAbort Copy(
            Option<SqlLiteral>? message = null
            , Option<SqlFromClause>? fromOption = null
            , Option<SqlWhereClause>? where = null
, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateAbort(
                Abort,
                message ?? this.Message,
                fromOption ?? this.FromOption,
                where ?? this.Where
            );
            // Records the copy against the optional token source; a null source is passed through
            // as is.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAbort(
                ctx.Apply<TdKeyword>(this.Abort),
                ctx.Apply(this.Message),
                ctx.Apply(this.FromOption),
                ctx.Apply(this.Where)
);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Reports the shared TdLanguageServices instance for this node's language.
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Read by every TdAbort constructor to force static initialization; the value itself is
        /// never used.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;
        
        /// <summary>
        /// The Key this node's Serializer reports. The two serializers shown each use their own
        /// class's constant, and the constants differ.
        /// </summary>
        private const long uniqueKey = 639276723623918696L;
        /// <summary>
        /// The MEF Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdAbort>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword and then the three Options, in slot order. CreateObject reads
            /// them back in this exact order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdAbort node, SerializerContext ctx)
            {
                ctx.Write(node.Abort);
                node.Message.Serialize(ctx);
                node.FromOption.Serialize(ctx);
                node.Where.Serialize(ctx);
            }

            /// <summary>
            /// Casts the first read to TdKeyword and reads each Option through its static Read. It
            /// calls the filler constructor, so a deserialized node skips MemberValidation.
            /// </summary>
            protected override TdAbort CreateObject(SerializerContext ctx)
            {
                return new TdAbort(
(TdKeyword)ctx.Read()
, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral>.Read(ctx)
, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlFromClause>.Read(ctx)
, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWhereClause>.Read(ctx)
                , 0
);
            }
        }

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdAbort>
        {
            /// <summary>
            /// Copies only the parts the origin actually has. Message goes into a plain field,
            /// while FromOption and Where go into Member values; absent parts stay empty or null.
            /// </summary>
            public Builder(TdAbort origin = null): base(origin)
            {
                
                if (origin !=  null)
                {
                    if (origin.Message.HasValue)
                    {
                        message =  origin.Message.Value;
                    }
                    if (origin.FromOption.HasValue)
                    {
                        fromOption.Value =  origin.FromOption.Value;
                    }
                    if (origin.Where.HasValue)
                    {
                        where.Value =  origin.Where.Value;
                    }

                }
            }

            public override Int32 TypeId { get { return TdConstants.Abort; } }

            /// <summary>
            /// Message is a plain field rather than a Member, so it has no sub-builder accessors.
            /// Its setter calls SetModified itself.
            /// </summary>
            private SqlLiteral message;
            public SqlLiteral Message
            {
                get { return message; }
                set { 
                    message =  value; 
                SetModified();
                }
            }

            /// <summary>
            /// A Member can hold either a finished FROM clause or a sub-builder. BuildImpl prefers
            /// the built result of the sub-builder over the stored value.
            /// </summary>
            Member<SqlFromClause> fromOption;
            public SqlFromClause FromOption
            {
                get { return fromOption.Value; }
                set { fromOption.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a sub-builder for the FROM clause that the supplied factory produces, held
            /// inside the fromOption member.
            /// </summary>
            public TBuilder GetFromOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref fromOption);
            }

            /// <summary>
            /// Shortcut that uses SqlFromClause.Factory. The WHERE member has no such parameterless
            /// overload.
            /// </summary>
            public SqlFromClause.Builder GetFromOptionBuilder()
            {
                return GetFromOptionBuilder(SqlFromClause.Factory);
            }

            public void SetFromOptionBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : SqlFromClause
            {
                fromOption.SetBuilder(builder, this);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlFromClause> GetFromOptionSlot()
            {
                // The static lambda returns a ref to the field, so the proxy can read and write
                // the member slot without capturing state.
                return CreateMemberProxy<Builder, SqlFromClause>(this,  static builder => ref builder.fromOption);
            }

            Member<SqlWhereClause> where;
            public SqlWhereClause Where
            {
                get { return where.Value; }
                set { where.SetValue(value, this); }
            }

            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref where);
            }

            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : SqlWhereClause
            {
                where.SetBuilder(builder, this);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlWhereClause> GetWhereSlot()
            {
                return CreateMemberProxy<Builder, SqlWhereClause>(this,  static builder => ref builder.where);
            }

            #region Build Methods

            /// <summary>
            /// With an origin, BuildImpl copies it; otherwise it asks the emitter for a new node.
            /// For each Member, a sub-builder's Build() result wins over the stored Value.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdAbort BuildImpl()
            {
                if (Origin !=  null)
                {
                    // All three Options are passed non-null, so Copy replaces every optional part
                    // with the builder's current state and keeps only the origin's keyword.
                    // Because the constructor seeded these values from the origin, untouched parts
                    // come through unchanged.
                    return Origin.Copy(
                            (Zenletia.Common.AST.Option<SqlLiteral>) message,
                            Zenletia.Common.AST.Option.New<SqlFromClause>(this.fromOption.Builder?.Build() ?? this.fromOption.Value),
                            Zenletia.Common.AST.Option.New<SqlWhereClause>(this.@where.Builder?.Build() ?? this.@where.Value),
                            CopyTrackerToken
                    );
                }
                try
                {
                    // The builder supplies no keyword; this call receives only the message, the
                    // clauses and the collected Comments.
                    return TdEmit.Instance.Abort(
                        this.message,
                        this.fromOption.Builder?.Build() ?? this.fromOption.Value,
                        this.@where.Builder?.Build() ?? this.@where.Value,
                        Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException from the emitter is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion
    }
    #endregion
    #region TdAddConstant

    /// <summary>
    /// Ex:
    /// ADD
    /// 'tiff'
    /// </summary>
    public class TdAddConstant 
        : TdCompound
    {
        /// <summary>
        /// Both children are required; the validating constructors reject null for either one.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Add;
        public readonly Miberia.AnsiSql.AST.SqlLiteralExpr Constant;

        public const string NodeName = "AddConstant";
        private static NodeFactory factory;

        #region Constructors

        /// <summary>
        /// Same validate-then-chain pattern as TdAbort. The ternary always yields add, and the 0
        /// selects the assigning overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAddConstant(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlLiteralExpr constant)
            : this(TdAddConstant.MemberValidation(add, constant) ? add : null, constant, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAddConstant(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlLiteralExpr constant, ref LocationInfo locationInfo)
            : this(ref locationInfo, TdAddConstant.MemberValidation(add, constant) ? add : null, constant)
        {
        }

        /// <summary>
        /// Add is checked before Constant. If both are null the exception names "Add"; if only
        /// constant is null it names "Constant".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlLiteralExpr constant)
        {
            var __node = add == null ? "Add" : constant == null ? "Constant" : null;
            if (__node != null)
            {
                throw new System.ArgumentNullException(__node, "TdAddConstant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation. Unlike TdAbort, none of these constructors reads
        /// an init token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAddConstant(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlLiteralExpr constant, int __filler)
            : base(0)
        {
            Add =  add;
            Constant =  constant;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAddConstant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlLiteralExpr constant)
            : base(ref locationInfo, false)
        {
            Add =  add;
            Constant =  constant;
        }

        /// <summary>
        /// The remaining constructors build error or atom-based nodes and leave both children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAddConstant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAddConstant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAddConstant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAddConstant(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.AddConstant;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the literal, the same order the Serializer writes.
        /// Any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return slot.Fill(Constant);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the number of cases handled in GetSlot.
            get { return 2; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdAddConstant, Builder> Factory
        {
            // Lazy creation: the first read stores a NodeFactory in the static field and later
            // reads reuse it.
            get { return TdAddConstant.factory ?? (TdAddConstant.factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAddConstant, Builder>
        {
            protected override TdAddConstant CreateErrorNode(ref LocationInfo location)
            {
                return new TdAddConstant(ref location);
            }

            protected override TdAddConstant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAddConstant(text);
            }

            public override  Builder CreateBuilder(TdAddConstant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Passing null keeps the current constant, so Copy can replace the literal but never
        /// remove it. The Add keyword is always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAddConstant Copy(
            Miberia.AnsiSql.AST.SqlLiteralExpr constant = null
, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateAddConstant(
                Add,
                constant ?? this.Constant
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both children and rebuilds the node through the
            // emitter.
            return TdEmit.Instance.CreateAddConstant(
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Add),
                ctx.Apply<Miberia.AnsiSql.AST.SqlLiteralExpr>(this.Constant)
);
        }

        /// <summary>
        /// Key reported by this node's Serializer; it differs from TdAbort's constant.
        /// </summary>
        private const long uniqueKey = 639276723623919778L;
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdAddConstant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Add and then Constant; CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(TdAddConstant node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.Constant);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node is not checked for null
            /// children.
            /// </summary>
            protected override TdAddConstant CreateObject(SerializerContext ctx)
            {
                return new TdAddConstant(
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
, (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read()
                , 0
);
            }
        }

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdAddConstant>
        {
            /// <summary>
            /// The origin's Constant is copied unconditionally, because a validated node always has
            /// one.
            /// </summary>
            public Builder(TdAddConstant origin = null): base(origin)
            {
                
                if (origin !=  null)
                {
                    constant.Value =  origin.Constant;

                }
            }

            public override Int32 TypeId { get { return TdConstants.AddConstant; } }

            Member<Miberia.AnsiSql.AST.SqlLiteralExpr> constant;
            public Miberia.AnsiSql.AST.SqlLiteralExpr Constant
            {
                get { return constant.Value; }
                set { 
                    // A null assignment throws at once with parameter name "value". Only a builder
                    // created without an origin starts with an empty constant.
                    constant.SetValue(value ?? throw new System.ArgumentNullException("value", "Constant value can't be null."), this);
                
                }
            }

            /// <summary>
            /// Returns a sub-builder for the literal that the supplied factory produces, held
            /// inside the constant member.
            /// </summary>
            public TBuilder GetConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref constant);
            }

            public void SetConstantBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
            {
                constant.SetBuilder(builder, this);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetConstantSlot()
            {
                // The static lambda returns a ref to the field, so the proxy can reach the member
                // slot without capturing state.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this,  static builder => ref builder.constant);
            }

            #region Build Methods

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdAddConstant BuildImpl()
            {
                if (Origin !=  null)
                {
                    // If GetValue yields null, Copy treats it as "keep" and the origin's constant
                    // survives. Otherwise the new literal replaces it.
                    return Origin.Copy(
                            constant.GetValue(),
                            CopyTrackerToken
                    );
                }
                try
                {
                    // For a builder with no origin, the emitter gets the literal and the Comments;
                    // any ArgumentNullException it raises is mapped below.
                    return TdEmit.Instance.AddConstant(
                        this.constant.GetValue(),
                        Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    // The emitter's null-argument failure is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion
    }
    #endregion
    #endregion
}
