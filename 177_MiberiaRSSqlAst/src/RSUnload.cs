/*
 * Represents an UNLOAD statement as an immutable syntax node with eight children, held in fixed
 * slot order: the keyword, parentheses around a select literal, the TO keyword, an object path
 * literal, an IamRoleClause and a sequence of unload options. Public construction goes through the
 * internal constructors, which run MemberValidation before any field is set, or through the nested
 * Builder, whose BuildImpl calls either Copy on an existing node or RSEmit.Instance.Unload for a
 * new one. Copy and Replace both rebuild through RSEmit rather than mutating, and the nested
 * Serializer writes and reads the children in the same order GetSlot exposes them.
 */
namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [CategoryAttribute("Statement", true, false)]
    [GrammarElementAttribute("UNLOAD", true, false)]
    public class RSUnload : SqlStat, IRSAst, ISqlCodeUnit
    {
        /// <summary>
        /// Fields are declared in the same order as the GetSlot indices 0 to 7 and the Serializer's
        /// write order; the three token fields (Unload, Lpar, Rpar, To) cannot be changed through
        /// Copy or the Builder.
        /// </summary>
        public readonly RSKeyword Unload;
        public readonly SqlPunctuator Lpar;
        public readonly SqlLiteral SelectLiteral;
        public readonly SqlPunctuator Rpar;
        public readonly SqlKeyword To;
        public readonly SqlLiteral ObjectPath;
        public readonly RSIamRoleClause IamRoleClause;
        public readonly Sequence<IRSUnloadOption> UnloadOptions;

        /// <summary>
        /// Also used by MemberValidation as the reported parameter name when the unload keyword is
        /// null.
        /// </summary>
        public const string NodeName = "Unload";

        /// <summary>
        /// Always reports ElementKind.Unload, regardless of which constructor produced the node,
        /// including error nodes.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.Unload;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor or any field assignment runs; its true result just passes unload
        /// through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSUnload(
            RSKeyword unload,
            SqlPunctuator lpar,
            SqlLiteral selectLiteral,
            SqlPunctuator rpar,
            SqlKeyword to,
            SqlLiteral objectPath,
            RSIamRoleClause iamRoleClause,
            Sequence<IRSUnloadOption> unloadOptions)
                : this(
                    MemberValidation(unload, lpar, selectLiteral, rpar, to, objectPath, iamRoleClause, unloadOptions) ? unload : default

                    , lpar
                    , selectLiteral
                    , rpar
                    , to
                    , objectPath
                    , iamRoleClause
                    , unloadOptions
                    , 0
                )
        { }

        /// <summary>
        /// Returns true or throws; it never returns false, which is why callers can use it in a
        /// conditional expression without an else path mattering.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            RSKeyword unload,
            SqlPunctuator lpar,
            SqlLiteral selectLiteral,
            SqlPunctuator rpar,
            SqlKeyword to,
            SqlLiteral objectPath,
            RSIamRoleClause iamRoleClause,
            Sequence<IRSUnloadOption> unloadOptions
        )
        {
            // Checks children in declaration order and reports only the first null one, e.g. with
            // lpar and to both null the exception names Lpar.
            string nullChildName = unload is null ? NodeName : lpar is null ? nameof(Lpar) : selectLiteral is null ? nameof(SelectLiteral) : rpar is null ? nameof(Rpar) : to is null ? nameof(To) : objectPath is null ? nameof(ObjectPath) : iamRoleClause is null ? nameof(IamRoleClause) : unloadOptions is null ? nameof(UnloadOptions) : null;
            if (nullChildName != null) { throw new System.ArgumentNullException(nullChildName, $"{nameof(RSUnload)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Fixed to "OTHER" for every RSUnload instance; nothing in this type changes it.
        /// </summary>
        public string CodeUnitCategory { get; } = "OTHER";

        /// <summary>
        /// The trailing int only distinguishes this overload from the internal one with the same
        /// eight parameters; it skips MemberValidation, so callers such as the Serializer must
        /// supply non-null children themselves.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnload(
            RSKeyword unload,
            SqlPunctuator lpar,
            SqlLiteral selectLiteral,
            SqlPunctuator rpar,
            SqlKeyword to,
            SqlLiteral objectPath,
            RSIamRoleClause iamRoleClause,
            Sequence<IRSUnloadOption> unloadOptions, int __filler)
            : base(0)
        {
            // These restate the non-null rule that MemberValidation enforces on the internal path.
            System.Diagnostics.Contracts.Contract.Requires(unload != null);
            System.Diagnostics.Contracts.Contract.Requires(lpar != null);
            System.Diagnostics.Contracts.Contract.Requires(selectLiteral != null);
            System.Diagnostics.Contracts.Contract.Requires(rpar != null);
            System.Diagnostics.Contracts.Contract.Requires(to != null);
            System.Diagnostics.Contracts.Contract.Requires(objectPath != null);
            System.Diagnostics.Contracts.Contract.Requires(iamRoleClause != null);
            System.Diagnostics.Contracts.Contract.Requires(unloadOptions != null);
            // The discarded read touches the static field, whose static constructor copies
            // RSLanguageServices.InitToken, so RSLanguageServices is initialised before any
            // RSUnload is built.
            _ = InitToken;

            this.Unload = unload;
            this.Lpar = lpar;
            this.SelectLiteral = selectLiteral;
            this.Rpar = rpar;
            this.To = to;
            this.ObjectPath = objectPath;
            this.IamRoleClause = iamRoleClause;
            this.UnloadOptions = unloadOptions;

        }

        /// <summary>
        /// Same validation as the location-free internal constructor, but forwards the source
        /// location so the node is tied to a position in the parsed text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSUnload(
            RSKeyword unload,
            SqlPunctuator lpar,
            SqlLiteral selectLiteral,
            SqlPunctuator rpar,
            SqlKeyword to,
            SqlLiteral objectPath,
            RSIamRoleClause iamRoleClause,
            Sequence<IRSUnloadOption> unloadOptions,
            ref LocationInfo locationInfo)
                : this(
                    ref locationInfo,

                    MemberValidation(unload, lpar, selectLiteral, rpar, to, objectPath, iamRoleClause, unloadOptions) ? unload : default

                    , lpar
                    , selectLiteral
                    , rpar
                    , to
                    , objectPath
                    , iamRoleClause
                    , unloadOptions
                )
        { }

        /// <summary>
        /// Passes false as the error flag, marking a well-formed node with location; the error-node
        /// constructors below pass true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnload(
            ref LocationInfo locationInfo,
            RSKeyword unload,
            SqlPunctuator lpar,
            SqlLiteral selectLiteral,
            SqlPunctuator rpar,
            SqlKeyword to,
            SqlLiteral objectPath,
            RSIamRoleClause iamRoleClause,
            Sequence<IRSUnloadOption> unloadOptions)
            : base(ref locationInfo, false)
        {
            System.Diagnostics.Contracts.Contract.Requires(unload != null);
            System.Diagnostics.Contracts.Contract.Requires(lpar != null);
            System.Diagnostics.Contracts.Contract.Requires(selectLiteral != null);
            System.Diagnostics.Contracts.Contract.Requires(rpar != null);
            System.Diagnostics.Contracts.Contract.Requires(to != null);
            System.Diagnostics.Contracts.Contract.Requires(objectPath != null);
            System.Diagnostics.Contracts.Contract.Requires(iamRoleClause != null);
            System.Diagnostics.Contracts.Contract.Requires(unloadOptions != null);
            _ = InitToken;

            this.Unload = unload;
            this.Lpar = lpar;
            this.SelectLiteral = selectLiteral;
            this.Rpar = rpar;
            this.To = to;
            this.ObjectPath = objectPath;
            this.IamRoleClause = iamRoleClause;
            this.UnloadOptions = unloadOptions;

        }

        /// <summary>
        /// Leaves all child fields null; only the location and the caller's error flag are
        /// recorded.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnload(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node from raw text atoms; child fields stay null, so GetSlot and Copy
        /// must not be relied on for such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSUnload(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node created by NodeFactory from a location alone; the base receives true as the
        /// error flag and children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSUnload(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnload(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Numeric node type shared with Builder.TypeId, so built nodes and their builders report
        /// the same identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.Unload; } }

        /// <summary>
        /// Maps a child index to its slot in declaration order; any index outside 0 to 7 throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Unload);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(SelectLiteral);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(To);
                case 5: return slot.Fill(ObjectPath);
                case 6: return slot.Fill(IamRoleClause);
                // The options sequence fills the slot itself instead of being passed to slot.Fill
                // as one child.
                case 7: return UnloadOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a child means changing both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Created on first access of Factory and then reused by every caller.
        /// </summary>
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSUnload, RSUnload.Builder> Factory
        {
            get { return factory ?? ( factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the select literal, object path, IamRoleClause and options can be replaced; a null
        /// argument keeps the current child, so Copy cannot clear a member, e.g. Copy(objectPath:
        /// p) keeps this node's other seven children and swaps only the path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSUnload Copy(
            SqlLiteral selectLiteral = default,
            SqlLiteral objectPath = default,
            RSIamRoleClause iamRoleClause = default,
            Sequence<IRSUnloadOption> unloadOptions = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            RSUnload copy = RSEmit.Instance.CreateUnload(
                this.Unload,
                this.Lpar,
                selectLiteral == null ? this.SelectLiteral : selectLiteral,
                this.Rpar,
                this.To,
                objectPath == null ? this.ObjectPath : objectPath,
                iamRoleClause ?? this.IamRoleClause,
                unloadOptions ?? this.UnloadOptions);
            // Records the new node as a copy of this one, using the optional token source from the
            // caller.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, every child including the keyword and punctuator tokens goes through the
        /// replacer context before the node is rebuilt.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateUnload(
                ctx.Apply(this.Unload),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.SelectLiteral),
                ctx.Apply(this.Rpar),
                ctx.Apply(this.To),
                ctx.Apply(this.ObjectPath),
                ctx.Apply(this.IamRoleClause),
                ctx.Apply(this.UnloadOptions));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        /// <summary>
        /// Runs once before the first RSUnload is created or any static member is used, fixing
        /// InitToken for all instances.
        /// </summary>
        static RSUnload()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes for a location or raw text and creates builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<RSUnload, RSUnload.Builder>
        {
            protected override RSUnload CreateErrorNode(ref LocationInfo location)
            {
                return new RSUnload(ref location);
            }
            protected override RSUnload CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSUnload(text);
            }
            public override RSUnload.Builder CreateBuilder(RSUnload node)
            {
                return new RSUnload.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate and identified by uniqueKey; WriteChildren and
        /// CreateObject must keep exactly the same child order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSUnload>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                RSUnload node,
                SerializerContext ctx)
            {
                // Writes the seven single children in slot order before the options sequence.
                ctx.Write<RSKeyword>(node.Unload);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlLiteral>(node.SelectLiteral);
                ctx.Write<SqlPunctuator>(node.Rpar);
                ctx.Write<SqlKeyword>(node.To);
                ctx.Write<SqlLiteral>(node.ObjectPath);
                ctx.Write<RSIamRoleClause>(node.IamRoleClause);
                // The sequence serializes itself, matching Sequence.Read in CreateObject.
                node.UnloadOptions.Serialize(ctx);

            }

            /// <summary>
            /// Reads children in the order WriteChildren wrote them and uses the filler
            /// constructor, so deserialisation skips MemberValidation.
            /// </summary>
            protected override RSUnload
                CreateObject(SerializerContext ctx)
            {
                return new RSUnload(
                    (RSKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    (RSIamRoleClause)ctx.Read(),
                    Zenletia.Common.AST.Sequence<Miberia.RS.Sql.Ast.IRSUnloadOption>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Serializer key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723833030712L;
        static readonly Nil InitToken;

        /// <summary>
        /// Mutable builder holding only the four editable members; tokens are not stored, and with
        /// an origin they come from that origin through Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSUnload>
        {
            Miberia.AnsiSql.AST.SqlLiteral selectLiteral;
            Miberia.AnsiSql.AST.SqlLiteral objectPath;
            Zenletia.Common.AST.BaseBuilder.Member<RSIamRoleClause> iamRoleClause;
            Zenletia.Common.AST.Sequence<IRSUnloadOption> unloadOptions;
            Zenletia.Common.AST.SequenceBuilder<IRSUnloadOption> unloadOptionsBuilder;

            /// <summary>
            /// With an origin, members start as the origin's children; without one they start null
            /// and must be set before BuildImpl.
            /// </summary>
            public Builder(RSUnload origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.selectLiteral = origin.SelectLiteral;
                    this.objectPath = origin.ObjectPath;
                    // Assigned through Value rather than the IamRoleClause setter, so seeding from
                    // an origin does not go through SetValue.
                    this.iamRoleClause.Value = origin.IamRoleClause;
                    this.unloadOptions = origin.UnloadOptions;
                }
            }







            public override int TypeId { get { return RSConstants.Unload; } }

            public Miberia.AnsiSql.AST.SqlLiteral SelectLiteral
            {
                get
                {
                    return this.selectLiteral;
                }
                set
                {
                    // Null is accepted only when there is an origin, because BuildImpl then passes
                    // it to Copy, where null means keep the origin's value.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "SelectLiteral value can't be null.");
                    this.selectLiteral = value;
                    SetModified();
                }
            }


            public Miberia.AnsiSql.AST.SqlLiteral ObjectPath
            {
                get
                {
                    return this.objectPath;
                }
                set
                {
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "ObjectPath value can't be null.");
                    this.objectPath = value;
                    SetModified();
                }
            }


            public Miberia.RS.Sql.Ast.RSIamRoleClause IamRoleClause
            {
                get
                {
                    return this.iamRoleClause.Value;
                }
                set
                {
                    // Null is rejected even with an origin; SetValue stores the node in the member
                    // wrapper together with this builder.
                    this.iamRoleClause.SetValue(value ?? throw new ArgumentNullException("value", "IamRoleClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands out a nested builder for the IamRoleClause member, created from the given
            /// factory and kept in the member wrapper.
            /// </summary>
            public TBuilder GetIamRoleClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSIamRoleClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.iamRoleClause);
            }

            /// <summary>
            /// Lets the IamRoleClause be supplied as an unbuilt nested builder instead of a
            /// finished node.
            /// </summary>
            public void SetIamRoleClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : RSIamRoleClause
            {
                this.iamRoleClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the iamRoleClause field by reference, so changes through it
            /// reach this builder.
            /// </summary>
            public MemberProxy<RSIamRoleClause> GetIamRoleClauseSlot()
            {
                return CreateMemberProxy<Builder, RSIamRoleClause>(this, b => ref b.iamRoleClause);
            }



            public Zenletia.Common.AST.SequenceBuilder<Miberia.RS.Sql.Ast.IRSUnloadOption> UnloadOptionsBuilder
            {
                // Created on first access from the current options sequence; once it exists,
                // BuildImpl uses its Build result instead of unloadOptions.
                get { return this.unloadOptionsBuilder ?? (this.unloadOptionsBuilder = CreateSequenceBuilder(this.unloadOptions)); }
            }
            public Zenletia.Common.AST.Sequence<Miberia.RS.Sql.Ast.IRSUnloadOption> UnloadOptions
            {
                get
                {
                    return this.unloadOptions;
                }
                set
                {
                    this.unloadOptions = value;
                    this.SetModified();
                    // Discards any existing sequence builder so that BuildImpl picks up the newly
                    // assigned sequence rather than a stale builder's contents.
                    this.unloadOptionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, builds by Copy, where nulls keep the origin's children; without one,
            /// creates a fresh node through RSEmit.Instance.Unload, also passing the builder's
            /// Comments.
            /// </summary>
            protected override RSUnload BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.selectLiteral,
                        this.objectPath,
                        this.iamRoleClause.GetValue(),
                        this.unloadOptionsBuilder?.Build() ?? this.unloadOptions,
                        CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.Unload(
                        this.selectLiteral,
                        this.objectPath,
                        this.iamRoleClause.GetValue(),
                        this.unloadOptionsBuilder?.Build() ?? this.unloadOptions,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member on the fresh path surfaces from RSEmit as
                    // ArgumentNullException and is rethrown as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
