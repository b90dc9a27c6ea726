namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    /// <summary>
    /// HashbakampFunction
    ///  node
    /// </summary>
    public class TdHashbakampFunction : TdBaseHashFunction
    {
        public const string NodeName = "HashbakampFunction";
        
        /// <summary>
        /// Key that tags this node type in serialized data. It must stay stable and distinct from
        /// every other node's key, or stored trees will be read back as the wrong type.
        /// </summary>
        private const long uniqueKey = 639276723623622495L;
        
        public TdKeyword Hashbakamp
        {
            get
            {
                return this.Keyword;
            }
        }

        private static NodeFactory factory = null;
        
        /// <summary>
        /// Private constructor with all mandatory members
        /// </summary>
        /// <param name="keyword">TdKeyword inside of TdHashbakampFunction.Hashbakamp</param>
        /// <param name="lpar">SqlPunctuator inside of TdHashbakampFunction.Lpar</param>
        /// <param name="value">TdBaseHashFunction.Value (optional: if it is null, it will be ommited.</param>
        /// <param name="mapOption">TdBaseHashFunction.MapOption (optional: if it is null, it will be ommited.</param>
        /// <param name="rpar">SqlPunctuator inside of TdHashbakampFunction.Rpar</param>
        [ExcludeFromCodeCoverage]
        internal TdHashbakampFunction(TdKeyword keyword, SqlPunctuator lpar, Option<SqlExpr> value, Option<TdMapOption> mapOption, SqlPunctuator rpar) : this
        ((MemberValidation(keyword, lpar, rpar)
                ? keyword
            : null), lpar, value, mapOption, rpar, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword keyword, SqlPunctuator lpar, SqlPunctuator rpar)
        {
            // The first null in the order Keyword, Lpar, Rpar is the one reported. For example, if
            // both Keyword and Rpar are null, the exception names "Keyword".
            string errorMember =
                keyword == null
                    ? "Keyword"
                : lpar == null
                ? "Lpar"
                : rpar == null
                ? "Rpar"
                : null;
            if ((errorMember != null))
            {
                throw new global::System.ArgumentNullException(errorMember, ("TdHashbakampFunction must not contain null memb"
                                + "ers."));
            }
            // Always returns true on success so the call can sit in the constructor's conditional.
            // A failure throws instead of returning false.
            return true;
        }
        
        /// <summary>
        /// Protected constructor with all mandatory members
        /// Filler parameter is needed as base parameter should be placed before it
        /// </summary>
        /// <param name="keyword">TdKeyword inside of TdHashbakampFunction.Hashbakamp</param>
        /// <param name="lpar">SqlPunctuator inside of TdHashbakampFunction.Lpar</param>
        /// <param name="value">TdBaseHashFunction.Value (optional: if it is null, it will be ommited.</param>
        /// <param name="mapOption">TdBaseHashFunction.MapOption (optional: if it is null, it will be ommited.</param>
        /// <param name="rpar">SqlPunctuator inside of TdHashbakampFunction.Rpar</param>
        /// <param name="__filler">Messy parameter needed by factory. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        protected TdHashbakampFunction(TdKeyword keyword, SqlPunctuator lpar, Option<SqlExpr> value, Option<TdMapOption> mapOption, SqlPunctuator rpar, int __filler) : base(keyword, lpar, value, mapOption, rpar, 0)
        {
        }
        
        /// <summary>
        /// Private constructor with all members
        /// </summary>
        /// <param name="keyword">TdKeyword inside of TdHashbakampFunction.Hashbakamp</param>
        /// <param name="lpar">SqlPunctuator inside of TdHashbakampFunction.Lpar</param>
        /// <param name="value">TdBaseHashFunction.Value (optional: if it is null, it will be ommited.</param>
        /// <param name="mapOption">TdBaseHashFunction.MapOption (optional: if it is null, it will be ommited.</param>
        /// <param name="rpar">SqlPunctuator inside of TdHashbakampFunction.Rpar</param>
        /// <param name="locationInfo">Location information for this node</param>
        [ExcludeFromCodeCoverage]
        internal TdHashbakampFunction(TdKeyword keyword, SqlPunctuator lpar, Option<SqlExpr> value, Option<TdMapOption> mapOption, SqlPunctuator rpar, ref LocationInfo locationInfo) : this
        (ref locationInfo, (MemberValidation(keyword, lpar, rpar)
                ? keyword
            : null), lpar, value, mapOption, rpar)
        {
        }
        
        /// <summary>
        /// Protected constructor with all members
        /// </summary>
        /// <param name="keyword">TdKeyword inside of TdHashbakampFunction.Hashbakamp</param>
        /// <param name="lpar">SqlPunctuator inside of TdHashbakampFunction.Lpar</param>
        /// <param name="value">TdBaseHashFunction.Value (optional: if it is null, it will be ommited.</param>
        /// <param name="mapOption">TdBaseHashFunction.MapOption (optional: if it is null, it will be ommited.</param>
        /// <param name="rpar">SqlPunctuator inside of TdHashbakampFunction.Rpar</param>
        /// <param name="locationInfo">Location information for this node</param>
        [ExcludeFromCodeCoverage]
        protected TdHashbakampFunction(ref LocationInfo locationInfo, TdKeyword keyword, SqlPunctuator lpar, Option<SqlExpr> value, Option<TdMapOption> mapOption, SqlPunctuator rpar) : base(ref locationInfo, keyword, lpar, value, mapOption, rpar)
        {
        }
        
        /// <summary>
        /// Error constructor payload
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHashbakampFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Factory error constructor wrapper
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHashbakampFunction(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error constructor wrapper
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHashbakampFunction(ref LocationInfo locationInfo) : this(ref locationInfo, isError: true)
        {
        }
        
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHashbakampFunction(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.HashbakampFunction;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices 0 to 4 must agree with SlotCount. Slots 2 and 3 come from Options and
            // may be empty.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return this.Value.Fill(ref slot);
                case 3:
                    return this.MapOption.Fill(ref slot);
                case 4:
                    return slot.Fill(this.Rpar);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 5;
            }
        }
        
        /// <summary>
        /// HashbakampFunction Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdHashbakampFunction,Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override TdBaseHashFunction CopyBaseHashFunction(System.Nullable<Option<SqlExpr>> value, System.Nullable<Option<TdMapOption>> mapOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Copying through the TdBaseHashFunction API lands here, so the result keeps its
            // concrete TdHashbakampFunction type.
            return Copy(value, mapOption, trackerTokenSource);
        }
        /// <summary>
        /// Copy method for HashbakampFunction
        /// </summary>
        /// <param name="value">
        /// TdBaseHashFunction.Value (optional: you can omit this argument to leave unchanged, or to set to null if it is not an omittable node.)
        /// </param>
        /// <param name="mapOption">
        /// TdBaseHashFunction.MapOption (optional: you can omit this argument to leave unchanged, or to set to null if it is not an omittable node.)
        /// </param>
        /// <returns>Copy of HashbakampFunction with modified members as requested.</returns>
        [ExcludeFromCodeCoverage]
        public TdHashbakampFunction Copy(System.Nullable<Option<SqlExpr>> value = null, System.Nullable<Option<TdMapOption>> mapOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null Nullable argument keeps the current member. A supplied Option replaces it, so
            // passing an empty Option drops that member. Keyword, Lpar and Rpar are always carried
            // over from this node.
            var result = TdEmit.Instance.CreateHashbakampFunction(this.Keyword, this.Lpar, ((value == null)
                            ? this.Value
                            : value.Value), ((mapOption == null)
                            ? this.MapOption
                            : mapOption.Value), this.Rpar);
            // Registers the new node with the copy tracker, if one is given, so the copy can be
            // related back to this node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Replace method for HashbakampFunction
        /// </summary>
        /// <param name="ctx">ReplacerContext from previous visitor.</param>
        /// <returns>Replaced node if modified, same node if not.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional ones, is passed through ctx, and the node is
            // rebuilt through the emitter with the results.
            return TdEmit.Instance.CreateHashbakampFunction(ctx.Apply
            (this.Keyword), ctx.Apply
            (this.Lpar), ctx.Apply
            (this.Value), ctx.Apply
            (this.MapOption), ctx.Apply
            (this.Rpar));
        }
        
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHashbakampFunction,Builder>
        {
            protected override TdHashbakampFunction CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes are built through the error constructors, which skip member
                // validation.
                return new TdHashbakampFunction(ref location);
            }
            
            protected override TdHashbakampFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHashbakampFunction(text);
            }
            
            public override Builder CreateBuilder(TdHashbakampFunction node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHashbakampFunction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order matches the slot order in GetSlot (0 to 4), and CreateObject reads
            /// in this same order, so all three must change together.
            /// </summary>
            protected override void WriteChildren(TdHashbakampFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Lpar);
                // Value and MapOption are written through Option, so an absent member is recorded
                // as absent, not as null.
                node.Value.Serialize(ctx);
                node.MapOption.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            
            protected override TdHashbakampFunction CreateObject(SerializerContext ctx)
            {
                // Reads must follow the exact order of WriteChildren: Keyword, Lpar, Value,
                // MapOption, Rpar. Reordering either side corrupts round-tripping.
                return new TdHashbakampFunction(((TdKeyword)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), Option<SqlExpr>.Read(ctx), Option<TdMapOption>.Read(ctx), ((SqlPunctuator)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHashbakampFunction>
        {
            
            private Member<SqlExpr> value;
            
            private Member<TdMapOption> mapOption;
            
            /// <summary>
            /// Default constructor for an empty builder, or builds a builder with origin as a template.
            /// </summary>
            /// <param name="origin">If not null, builder will consider origin node as a template.</param>
            public Builder(TdHashbakampFunction origin = null) : base(origin)
            {
                // Only members present on the origin are loaded. An absent Value or MapOption
                // leaves the builder member unset.
                if ((origin != null))
                {
                    if (origin.Value.HasValue)
                    {
                        this.value.Value = origin.Value.Value;
                    }
                    if (origin.MapOption.HasValue)
                    {
                        this.mapOption.Value = origin.MapOption.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.HashbakampFunction;
                }
            }
            
            public SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }
                set
                {
                    // The setter goes through the member so the builder is told of the change.
                    this.value.SetValue(value, this);
                }
            }
            
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder
                (factory, ref this.value);
            }
            
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.value.SetBuilder
                (builder, this);
            }
            
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, (@this) => ref @this.value);
            }
            
            public TdMapOption MapOption
            {
                get
                {
                    return this.mapOption.Value;
                }
                set
                {
                    this.mapOption.SetValue(value, this);
                }
            }
            
            public TBuilder GetMapOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdMapOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder
                (factory, ref this.mapOption);
            }
            
            public void SetMapOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdMapOption
            {
                this.mapOption.SetBuilder
                (builder, this);
            }
            
            public MemberProxy<TdMapOption> GetMapOptionSlot()
            {
                return CreateMemberProxy(this, (@this) => ref @this.mapOption);
            }
            
            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so the origin's keyword and
            /// parentheses are kept. For each member, a nested builder's result wins over a plain
            /// value.
            /// </summary>
            protected override TdHashbakampFunction BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy
                    ((value.Builder
                                    ?.Build() ?? value.Value), (mapOption.Builder
                                    ?.Build() ?? mapOption.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emitter creates the node and attaches the
                        // builder's comments.
                        return TdEmit.Instance.HashbakampFunction
                        ((value.Builder
                                        ?.Build() ?? value.Value), (mapOption.Builder
                                        ?.Build() ?? mapOption.Value), this.Comments);
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        // An ArgumentNullException from construction is turned into the builder's
                        // missing-member error.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

    }
}
