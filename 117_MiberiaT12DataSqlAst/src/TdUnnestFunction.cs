/*
 * Defines an UNNEST call node that extends SqlUnnestFunction with an optional SysfnlibDot child
 * placed before the inherited Unnest keyword, ArgList and WithOrdinality children. The internal
 * constructors check that Unnest and ArgList are non-null, then chain to protected constructors
 * that store the fields. The other protected constructors only produce error or text nodes.
 * GetSlot, Serializer.WriteChildren and CreateObject all use the same four-child order:
 * SysfnlibDot, Unnest, ArgList, WithOrdinality. Copy, Replace and the nested Builder never change
 * a node in place; each one produces a new node through TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    
    #region Node definition
    public class TdUnnestFunction
        : SqlUnnestFunction
        , IT12DataAst
    {
        #region Class members
        /// <summary>
        /// Optional child held as an Option, so it may be empty, while Unnest and ArgList are
        /// required; it fills slot 0 and is the first child written by the serializer.
        /// </summary>
        [FirstAttribute]
        public readonly Option<TdSysFnLibDot> SysfnlibDot;
        /// <summary>
        /// "UnnestFunction"
        /// </summary>
        public new const string NodeName = "UnnestFunction";
        /// <summary>
        /// Copied from TdLanguageServices.InitToken by the static constructor, so
        /// TdLanguageServices is touched before any node of this type is created; each instance
        /// constructor also reads this field and discards the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// The constant the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723623648054L;

        static TdUnnestFunction()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion
        #region Validations
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword unnest, SqlArgumentList argList)
        {
            // Checks run in order, and the first null found gives the name in the exception; for
            // example, if both unnest and argList are null, the name is "Unnest". SysfnlibDot and
            // WithOrdinality are Options and are not checked here.
            string missingMember = null == unnest ? "Unnest"
                : null == argList ? "ArgList"
                : null;
            if (null != missingMember)
            {
                throw new ArgumentNullException(
                    missingMember, "TdUnnestFunction must not contain null members.");
            }
            // Either throws or returns true, so it can sit inside a conditional in a constructor
            // initializer; the `default` branch there is never taken.
            return true;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Validates unnest and argList first, then chains to the unvalidated filler constructor,
        /// which passes the three inherited children on to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUnnestFunction(Option<TdSysFnLibDot> sysfnlibDot, SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality) : this(MemberValidation(unnest, argList) ? sysfnlibDot : default, unnest, argList, withOrdinality, 0) { }

        /// <summary>
        /// Same check as the overload above, but chains to the constructor that also records
        /// locationInfo.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUnnestFunction(Option<TdSysFnLibDot> sysfnlibDot, SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unnest, argList) ? sysfnlibDot : default, unnest, argList, withOrdinality) { }

        /// <summary>
        /// Skips MemberValidation; the serializer's CreateObject uses this overload to rebuild a
        /// node from stored children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUnnestFunction(
            Option<TdSysFnLibDot> sysfnlibDot,
            SqlKeyword unnest,
            SqlArgumentList argList,
            Option<SqlWithOrdinality> withOrdinality,
            int __filler)
            : base(unnest, argList, withOrdinality, 0)
        {
            // Reads InitToken only to touch the static field; the value is discarded.
            _ = InitToken;
            this.SysfnlibDot = sysfnlibDot;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUnnestFunction(
            ref LocationInfo locationInfo,
            Option<TdSysFnLibDot> sysfnlibDot,
            SqlKeyword unnest,
            SqlArgumentList argList,
            Option<SqlWithOrdinality> withOrdinality
        ) : base(
            ref locationInfo,
            unnest,
            argList,
            withOrdinality
        )
        {
            _ = InitToken;
            this.SysfnlibDot = sysfnlibDot;
        }       
        /// <summary>
        /// Error constructor; no child fields are set, so SysfnlibDot keeps its default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUnnestFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text) to build a node from raw atoms with no child
        /// fields set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdUnnestFunction(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(ref location); isError is always passed to the base
        /// as true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdUnnestFunction(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUnnestFunction(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion
        #region IAst implementation
        /// <summary>
        /// Gives the same TdConstants value that Builder.TypeId returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.UnnestFunction;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        #endregion
        #region Child handling
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Optional children fill the slot through Option.Fill and required ones through
            // slot.Fill; any index outside 0 to 3 throws ArgumentException.
            switch (index)
            {
                case 0: return SysfnlibDot.Fill(ref slot);
                case 1: return slot.Fill(Unnest);
                case 2: return slot.Fill(ArgList);
                case 3: return WithOrdinality.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the number of cases handled in GetSlot.
                return 4;
            }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdUnnestFunction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates error nodes through the error and text constructors, and creates Builder
        /// instances bound to an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUnnestFunction, Builder>
        {
            protected override TdUnnestFunction CreateErrorNode(ref LocationInfo location)
            {
                return new TdUnnestFunction(ref location);
            }

            protected override TdUnnestFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUnnestFunction(text);
            }
        
            public override Builder CreateBuilder(TdUnnestFunction node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Copy
        /// <summary>
        /// A null argument keeps the current value. Because the Options are nullable here, passing
        /// null keeps the child, while passing an Option value, even an empty one, replaces it.
        /// Unnest cannot be replaced and is always taken from this node. For example, Copy(argList:
        /// x) keeps SysfnlibDot, Unnest and WithOrdinality and swaps only ArgList. TrackCopy then
        /// links the copy to the optional tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUnnestFunction Copy(
            Option<TdSysFnLibDot>? sysfnlibDot = null,
            SqlArgumentList argList = null,
            Option<SqlWithOrdinality>? withOrdinality = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdUnnestFunction copy = TdEmit.Instance.CreateUnnestFunction(
                sysfnlibDot ?? this.SysfnlibDot, this.Unnest, argList ?? this.ArgList, withOrdinality ?? this.WithOrdinality);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this runs ctx over all four children, including Unnest, and builds a new
        /// node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateUnnestFunction(
                ctx.Apply<TdSysFnLibDot>(this.SysfnlibDot),
                ctx.Apply<SqlKeyword>(this.Unnest),
                ctx.Apply<SqlArgumentList>(this.ArgList),
                ctx.Apply<SqlWithOrdinality>(this.WithOrdinality));
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Exported as ISerializerDelegate through System.ComponentModel.Composition, so it can be
        /// found by composition rather than referenced directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUnnestFunction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in this same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(
                TdUnnestFunction node, SerializerContext ctx)
            {
                node.SysfnlibDot.Serialize(ctx);
                ctx.Write(node.Unnest);
                ctx.Write(node.ArgList);
                node.WithOrdinality.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and uses the filler
            /// constructor, so no MemberValidation runs here.
            /// </summary>
            protected override TdUnnestFunction CreateObject(SerializerContext ctx)
            {
                return new TdUnnestFunction(
                    Option<TdSysFnLibDot>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlArgumentList)ctx.Read(),
                    Option<SqlWithOrdinality>.Read(ctx), 0);
            }
        }
        #endregion
        #region CopyBuilder
        /// <summary>
        /// Holds the three children that can be replaced (SysfnlibDot, ArgList, WithOrdinality) as
        /// Member fields. Each one stores either a finished value or a nested builder. Unnest is
        /// not held here: on the copy path it comes from Origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUnnestFunction>
        {
            private Member<TdSysFnLibDot> sysfnlibDot;
            private Member<SqlArgumentList> argList;
            private Member<SqlWithOrdinality> withOrdinality;

            /// <summary>
            /// When origin is given, its children are loaded into the members; an empty Option
            /// leaves the matching member unset.
            /// </summary>
            public Builder(TdUnnestFunction origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    if (origin.SysfnlibDot.HasValue)
                    {
                        sysfnlibDot.Value = origin.SysfnlibDot.Value;
                    }
                    this.argList.Value = origin.ArgList;
                    if (origin.WithOrdinality.HasValue)
                    {
                        this.withOrdinality.Value = origin.WithOrdinality.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.UnnestFunction;
                }
            }
    
            #region Members
            /// <summary>
            /// The setter does no null check, unlike the ArgList setter, and SetValue receives this
            /// builder along with the value.
            /// </summary>
            public TdSysFnLibDot SysfnlibDot
            {
                get
                {
                    return sysfnlibDot.Value;
                }
                set
                {
                    sysfnlibDot.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for this member, made through the given factory; BuildImpl
            /// prefers that builder's result over a stored value.
            /// </summary>
            public TBuilder GetSysfnlibDotBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdSysFnLibDot
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref sysfnlibDot);
            }

            public void SetSysfnlibDotBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdSysFnLibDot
            {
                this.sysfnlibDot.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member through a ref-returning lambda, so changes made through
            /// the proxy land in this builder's own field.
            /// </summary>
            public MemberProxy<TdSysFnLibDot> GetSysfnlibDotSlot()
            {
                return CreateMemberProxy<Builder, TdSysFnLibDot>(this, builder => ref builder.sysfnlibDot);
            }
            
            public SqlArgumentList ArgList
            {
                get
                {
                    return this.argList.Value;
                }
                set
                {
                    // Null is rejected whether or not the builder has an Origin.
                    if (null == value)
                    {
                        throw new ArgumentNullException("value", "ArgList value can't be null.");
                    }
                    this.argList.SetValue(value, this);
                }
            }

            public TBuilder GetArgListBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.argList);
            }

            /// <summary>
            /// Hides the inherited method with `new`; it uses SqlArgumentList.Factory to make the
            /// nested builder.
            /// </summary>
            public new SqlArgumentList.Builder GetArgListBuilder()
            {
                return this.GetArgListBuilder(SqlArgumentList.Factory);
            }

            public void SetArgListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                this.argList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgListSlot()
            {
                return CreateMemberProxy<Builder, SqlArgumentList>(this, builder => ref builder.argList);
            }
            /// <summary>
            /// Hides the inherited WithOrdinality with `new` so that reads and writes go to this
            /// builder's member field.
            /// </summary>
            public new SqlWithOrdinality WithOrdinality
            {
                get
                {
                    return withOrdinality.Value;
                }
                set
                {
                    withOrdinality.SetValue(value, this);
                }
            }

            public TBuilder GetWithOrdinalityBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWithOrdinality
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref withOrdinality);
            }

            public void SetWithOrdinalityBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWithOrdinality
            {
                this.withOrdinality.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWithOrdinality> GetWithOrdinalitySlot()
            {
                return CreateMemberProxy<Builder, SqlWithOrdinality>(this, builder => ref builder.withOrdinality);
            }
            #endregion

            #region  Build
            /// <summary>
            /// For each member, a nested builder's Build() result wins over the stored Value. With
            /// an Origin, the results are wrapped with Option.New where needed and passed to
            /// Origin.Copy with the tracker token, so Unnest is carried over from the original.
            /// </summary>
            protected override TdUnnestFunction BuildImpl()
            {
                if (null != Origin)
                {
                    return Origin.Copy(
                        Option.New(sysfnlibDot.Builder?.Build() ?? sysfnlibDot.Value),
                        argList.Builder?.Build() ?? argList.Value,
                        Option.New(withOrdinality.Builder?.Build() ?? withOrdinality.Value),
                        CopyTrackerToken
                    );
                }
                // Without an Origin, the node comes from TdEmit.Instance.UnnestFunction, which is
                // given the three members and Comments.
                try
                {
                    return TdEmit.Instance.UnnestFunction(
                        sysfnlibDot.Builder?.Build() ?? sysfnlibDot.Value,
                        argList.Builder?.Build() ?? argList.Value,
                        withOrdinality.Builder?.Build() ?? withOrdinality.Value,
                        this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Turns an ArgumentNullException from node creation into the exception that
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
