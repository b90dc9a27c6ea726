/*
 * Represents an Oracle INSERT INTO body as an immutable syntax node that extends the ANSI insert
 * body with an optional table alias and an optional error-logging clause. Nodes come from OraEmit,
 * from Copy, Replace and the deserializer, or from the nested Builder, whose BuildImpl either
 * copies its origin node or emits a new one. The five children keep one fixed order: Into,
 * InsertionTarget, Alias, InsertBody, ErrorLogging. GetSlot, the serializer's write and read, Copy
 * and Replace all follow that order. Error nodes built from a location or from raw text leave
 * Alias and ErrorLogging at their default values.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    
    public class OraInsertIntoBody : SqlInsertIntoBody, IOraAst
    {
        /// <summary>
        /// Ties Alias to the inherited InsertionTarget member, matching GetSlot, where Alias sits
        /// at index 2 right after the target at index 1.
        /// </summary>
        [AfterAttribute("InsertionTarget")]
        public readonly Option<SqlName> Alias;

        /// <summary>
        /// Ties ErrorLogging to the inherited InsertBody member, so it comes last, as index 4 in
        /// GetSlot and as the last child the serializer writes.
        /// </summary>
        [AfterAttribute("InsertBody")]
        public readonly Option<OraErrorLoggingClause> ErrorLogging;

        public const string NodeName = "InsertIntoBody";

        /// <summary>
        /// Filled by the static constructor from OraLanguageServices.InitToken; each instance
        /// constructor reads it and discards the result.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Filled on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key to identify this node type among the exported
        /// serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723780172548L;

        /// <summary>
        /// Checks only the required insertion target; the optional members may legitimately be
        /// empty. A null target throws ArgumentNullException naming "InsertionTarget"; otherwise
        /// the method returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlInsertionTarget insertionTarget)
        {
            var error = insertionTarget == null ? "InsertionTarget" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "OraInsertIntoBody must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Adds the dummy 0 argument so the call resolves to the protected constructor without a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlName> alias, Option<SqlInsertIntoValues> insertBody, Option<OraErrorLoggingClause> errorLogging) : this(into, insertionTarget, alias, insertBody, errorLogging, 0) { }

        /// <summary>
        /// Forwards to the protected overload that takes the location first, moving the ref
        /// argument to the front.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlName> alias, Option<SqlInsertIntoValues> insertBody, Option<OraErrorLoggingClause> errorLogging, ref LocationInfo locationInfo) : this(ref locationInfo, into, insertionTarget, alias, insertBody, errorLogging) { }

        /// <summary>
        /// The unused __filler parameter only tells this overload apart from the others; the base
        /// call likewise passes 0 to pick the base overload that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInsertIntoBody(
            Option<SqlKeyword> into,
            SqlInsertionTarget insertionTarget,
            Option<SqlName> alias,
            Option<SqlInsertIntoValues> insertBody,
            Option<OraErrorLoggingClause> errorLogging,
            int __filler)
                : base(into, insertionTarget, insertBody, 0)
        {
            _ = InitToken;
            this.Alias = alias;
            this.ErrorLogging = errorLogging;
        }
        [ExcludeFromCodeCoverage]
        protected OraInsertIntoBody(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> into,
            SqlInsertionTarget insertionTarget,
            Option<SqlName> alias,
            Option<SqlInsertIntoValues> insertBody,
            Option<OraErrorLoggingClause> errorLogging)
                : base(ref locationInfo, into, insertionTarget, insertBody)
        {
            _ = InitToken;
            this.Alias = alias;
            this.ErrorLogging = errorLogging;
        }
        /// <summary>
        /// Builds an error node at a location. Alias and ErrorLogging keep their default values
        /// because only the base receives data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInsertIntoBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node from raw text atoms; the ANSI base handles the text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInsertIntoBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Shorthand error-node constructor that always passes isError as true;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInsertIntoBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraInsertIntoBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reports the Oracle type constant for this node, which is the same value the Builder
        /// returns as TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.InsertIntoBody;
            }
        }

        /// <summary>
        /// Maps a child index to its member in source order. Index 1 is the only required member,
        /// so it is filled from the node itself, while the Option members fill the slot themselves.
        /// For example, index 2 on a node without an alias goes through Alias.Fill on an empty
        /// Option. Any index outside 0–4 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Into.Fill(ref slot);
                case 1:
                    return slot.Fill(InsertionTarget);
                case 2:
                    return Alias.Fill(ref slot);
                case 3:
                    return InsertBody.Fill(ref slot);
                case 4:
                    return ErrorLogging.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Raising it without a new case would make the
        /// extra index throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Returns the shared NodeFactory, creating it on the first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraInsertIntoBody, OraInsertIntoBody.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Each null argument keeps the current member, and a non-null one replaces it. For into,
        /// true makes a fresh INTO keyword and false removes it. For example, Copy(into: false)
        /// keeps the target, alias, body and logging clause but drops INTO. A Nullable Option
        /// argument holding an empty Option clears that member. A null insertionTarget keeps the
        /// old target, so the target cannot be cleared here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraInsertIntoBody Copy(bool? into = null, SqlInsertionTarget insertionTarget = null, Option<SqlName>? alias = null, Option<SqlInsertIntoValues>? insertBody = null, Option<OraErrorLoggingClause>? errorLogging = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateInsertIntoBody(into == null ? Into : (into.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Into : Option.Empty), insertionTarget ?? InsertionTarget, alias == null ? Alias : alias.Value, insertBody == null ? InsertBody : insertBody.Value, errorLogging == null ? ErrorLogging : errorLogging.Value);
            // Records the new node as a copy of this one, using the optional tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
            return OraEmit.Instance.CreateInsertIntoBody(ctx.Apply(Into), ctx.Apply(InsertionTarget), ctx.Apply(Alias), ctx.Apply(InsertBody), ctx.Apply(ErrorLogging));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Runs before any instance constructor, so InitToken is set by the time a constructor
        /// reads it.
        /// </summary>
        static OraInsertIntoBody()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        /// <summary>
        /// Supplies error nodes and builders to the generic Factory; both CreateErrorNode overloads
        /// route to the error-node constructors above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInsertIntoBody, Builder>
        {
            protected override OraInsertIntoBody CreateErrorNode(ref LocationInfo location)
            {
                return new OraInsertIntoBody(ref location);
            }
            protected override OraInsertIntoBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInsertIntoBody(text);
            }
            public override Builder CreateBuilder(OraInsertIntoBody node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : OraInsertIntoBody.CompoundSerializer<OraInsertIntoBody>
        {
            public override long Key
            {
                get
                {
                    return OraInsertIntoBody.uniqueKey;
                }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, because
            /// children are read back by position. InsertionTarget is written directly since it is
            /// not an Option.
            /// </summary>
            protected override void WriteChildren(OraInsertIntoBody node, SerializerContext ctx)
            {
                node.Into.Serialize(ctx);
                ctx.Write(node.InsertionTarget);
                node.Alias.Serialize(ctx);
                node.InsertBody.Serialize(ctx);
                node.ErrorLogging.Serialize(ctx);
            }
            /// <summary>
            /// Reads the five children in the same order WriteChildren wrote them. It passes 0 to
            /// reach the constructor without a location.
            /// </summary>
            protected override OraInsertIntoBody CreateObject(SerializerContext ctx)
            {
                return new OraInsertIntoBody(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlInsertionTarget)ctx.Read(),
                    Option<SqlName>.Read(ctx),
                    Option<SqlInsertIntoValues>.Read(ctx),
                    Option<OraErrorLoggingClause>.Read(ctx),
                    0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraInsertIntoBody>
        {
            #region Builder fields

            /// <summary>
            /// Null means the INTO keyword was not set. Because Copy treats a null into as "keep",
            /// a builder made from an origin keeps the origin's choice until Into is assigned.
            /// </summary>
            private bool? into;
            private BaseBuilder.Member<SqlInsertionTarget> insertionTarget;
            private BaseBuilder.Member<SqlName> alias;
            private BaseBuilder.Member<SqlInsertIntoValues> insertBody;
            private BaseBuilder.Member<OraErrorLoggingClause> errorLogging;

            /// <summary>
            /// Shared by all builders and created lazily by the GetXSlot methods; each accessor
            /// returns a ref to the matching member field of a given builder.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlInsertionTarget, Builder> insertionTargetAccessor;
            private static BaseBuilder.MemberAccessor<SqlName, Builder> aliasAccessor;
            private static BaseBuilder.MemberAccessor<SqlInsertIntoValues, Builder> insertBodyAccessor;
            private static BaseBuilder.MemberAccessor<OraErrorLoggingClause, Builder> errorLoggingAccessor;

            #endregion

            #region Builder onstructors

            /// <summary>
            /// Copies the origin's members into the builder fields. Optional members that are empty
            /// are skipped and stay unset. Into becomes true only when the origin has the keyword;
            /// otherwise it stays null instead of false.
            /// </summary>
            public Builder(OraInsertIntoBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Into.HasValue)
                    {
                        this.into = origin.Into.HasValue;
                    }
                    this.insertionTarget.Value = origin.InsertionTarget;
                    if (origin.Alias.HasValue)
                    {
                        this.alias.Value = origin.Alias.Value;
                    }
                    if (origin.InsertBody.HasValue)
                    {
                        this.insertBody.Value = origin.InsertBody.Value;
                    }
                    if (origin.ErrorLogging.HasValue)
                    {
                        this.errorLogging.Value = origin.ErrorLogging.Value;
                    }
                }
            }
            #endregion

            #region Builder Properties

            /// <summary>
            /// Matches the node's AstType, so a builder and the node it builds report the same
            /// type.
            /// </summary>
            public override int TypeId { get { return OraConstants.InsertIntoBody; } }
            
            /// <summary>
            /// Setting any value, including null, marks the builder as modified. Null later means
            /// "keep the origin's keyword" when building from an origin, and no keyword otherwise.
            /// </summary>
            public bool? Into
            {
                get { return into; }
                set { into = value; SetModified(); }
            }
            
            /// <summary>
            /// Gets or sets the value of the InsertionTarget property for the node:
            /// SqlInsertIntoBody.
            /// </summary>
            public SqlInsertionTarget InsertionTarget
            {
                get { return insertionTarget.Value; }
                // Rejects null right away, because the node requires an insertion target. The
                // optional members below accept null.
                set { insertionTarget.SetValue(value ?? throw new ArgumentNullException("value", "InsertionTarget value can't be null."), this); }
            }
            /// <summary>
            /// Gets the builder's instance of the InsertionTarget property/field associated with the given factory.
            /// </summary>
            public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertionTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the child builder for the target from the given factory; BuildImpl calls
                // GetValue on the target member, unlike the optional members.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref insertionTarget);
            }
            /// <summary>
            /// Sets the builder to use for the property InsertionTarget
            /// </summary>
            /// <param name="builder"></param>
            public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInsertionTarget
            {
                insertionTarget.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the member slot of the InsertionTarget property for direct access.
            /// </summary>
            public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot()
            {
                // The accessor lambda returns a ref into the builder's own field, so the proxy
                // reads and writes the member in place.
                return CreateMemberProxy(this, insertionTargetAccessor ?? (insertionTargetAccessor = new MemberAccessor<SqlInsertionTarget, Builder>(m => ref m.insertionTarget)));
            }
            
            /// <summary>
            /// Gets or sets the value of the Alias property for the node:
            /// OraInsertIntoBody.
            /// </summary>
            public SqlName Alias
            {
                get { return alias.Value; }
                // Accepts null, which leaves the alias absent in the built node.
                set { alias.SetValue(value, this); }
            }
            /// <summary>
            /// Gets the builder's instance of the Alias property/field associated with the given factory.
            /// </summary>
            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref alias);
            }
            /// <summary>
            /// Sets the builder to use for the property Alias
            /// </summary>
            /// <param name="builder"></param>
            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                alias.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the member slot of the Alias property for direct access.
            /// </summary>
            public MemberProxy<SqlName> GetAliasSlot()
            {
                return CreateMemberProxy(this, aliasAccessor ?? (aliasAccessor = new MemberAccessor<SqlName, Builder>(m => ref m.alias)));
            }
            
            /// <summary>
            /// Accepts null, which leaves the insert body absent in the built node.
            /// </summary>
            public SqlInsertIntoValues InsertBody
            {
                get { return insertBody.Value; }
                set { insertBody.SetValue(value, this); }
            }
            /// <summary>
            /// Gets the builder's instance of the InsertBody property/field associated with the given factory.
            /// </summary>
            public TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertIntoValues
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref insertBody);
            }
            /// <summary>
            /// Sets the builder to use for the property InsertBody
            /// </summary>
            /// <param name="builder"></param>
            public void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInsertIntoValues
            {
                insertBody.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the member slot of the InsertBody property for direct access.
            /// </summary>
            public MemberProxy<SqlInsertIntoValues> GetInsertBodySlot()
            {
                return CreateMemberProxy(this, insertBodyAccessor ?? (insertBodyAccessor = new MemberAccessor<SqlInsertIntoValues, Builder>(m => ref m.insertBody)));
            }
            
            /// <summary>
            /// Accepts null, which leaves the error-logging clause absent in the built node.
            /// </summary>
            public OraErrorLoggingClause ErrorLogging
            {
                get { return errorLogging.Value; }
                set { errorLogging.SetValue(value, this); }
            }
            /// <summary>
            /// Gets the builder's instance of the ErrorLogging property/field associated with the given factory.
            /// </summary>
            public TBuilder GetErrorLoggingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraErrorLoggingClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref errorLogging);
            }
            /// <summary>
            /// Sets the builder to use for the property ErrorLogging
            /// </summary>
            /// <param name="builder"></param>
            public void SetErrorLoggingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraErrorLoggingClause
            {
                errorLogging.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the member slot of the ErrorLogging property for direct access.
            /// </summary>
            public MemberProxy<OraErrorLoggingClause> GetErrorLoggingSlot()
            {
                return CreateMemberProxy(this, errorLoggingAccessor ?? (errorLoggingAccessor = new MemberAccessor<OraErrorLoggingClause, Builder>(m => ref m.errorLogging)));
            }

            #endregion

            /// <summary>
            /// With an origin, every optional member is rebuilt from its child builder when one is
            /// set, or else from its stored value. Each member is wrapped in a non-null Option, so
            /// Copy takes it as a replacement. The target and into may still be null, in which case
            /// Copy keeps the origin's values.
            /// </summary>
            protected override OraInsertIntoBody BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        into,
                        insertionTarget.GetValue(),
                        Option.New<SqlName>(alias.Builder?.Build() ?? alias.Value),
                        Option.New<SqlInsertIntoValues>(insertBody.Builder?.Build() ?? insertBody.Value),
                        Option.New<OraErrorLoggingClause>(errorLogging.Builder?.Build() ?? errorLogging.Value),
                        CopyTrackerToken);
                }
                // Without an origin, OraEmit makes a fresh node with the collected comments. Note
                // that its argument order starts with the target and then into.
                try
                {
                    return OraEmit.Instance.InsertIntoBody(insertionTarget.GetValue(), this.into, alias.Builder?.Build() ?? alias.Value, insertBody.Builder?.Build() ?? insertBody.Value, errorLogging.Builder?.Build() ?? errorLogging.Value, Comments);
                }
                catch (System.ArgumentNullException noInit)
                {
                    // Turns a null-argument failure, such as an unset insertion target, into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(noInit);
                }
            }
        }
    }
}
