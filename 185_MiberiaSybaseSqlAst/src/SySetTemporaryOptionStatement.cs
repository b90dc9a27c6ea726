/*
 * Represents a Sybase SET [TEMPORARY] OPTION name = value statement as an immutable syntax-tree
 * node derived from the T-SQL SET statement. The SET keyword lives in the base class and the other
 * five parts are readonly fields. Normal nodes come from internal constructors that run
 * MemberValidation first, while the serializer and error paths use protected constructors that
 * skip it. GetSlot and SlotCount expose the six children in source order for generic traversal,
 * and the Serializer writes and reads them in that same order. Changes go through Copy, Replace or
 * the nested Builder, each of which yields a new node rather than mutating this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    /// <summary>
    /// SetTemporaryOption statement.
    /// </summary>
    public class SySetTemporaryOptionStatement : global::Miberia.Transact.Sql.Ast.TSqlSetStatement
    {
        /// <summary>
        /// Represents the TEMPORARY keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Temporary;

        /// <summary>
        /// Represents the OPTION_ keyword.
        /// </summary>
        public readonly SqlKeyword Option_;

        /// <summary>
        /// Represents the option name.
        /// </summary>
        public readonly SqlName OptionName;

        /// <summary>
        /// Represents the "=" operator.
        /// </summary>
        public readonly SqlOperator Equals;

        /// <summary>
        /// Represents the option value.
        /// </summary>
        public readonly SqlExpr OptionValue;

        public const string NodeName = "SetTemporaryOptionStatement";

        /// <summary>
        /// Filled from SyLanguageServices.InitToken in the static constructor, and every instance
        /// constructor passes it to GC.KeepAlive, so each construction references this field.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723919736531L;

        static SySetTemporaryOptionStatement()
        {
            // Reading SyLanguageServices.InitToken here means the first use of this node type also
            // triggers SyLanguageServices' static initialization.
            InitToken = SyLanguageServices.InitToken;
        }

        /// <summary>
        /// Creates a new SqlAst node of type SetTemporaryOptionStatement.
        /// </summary>
        #region Factory Constructor
        [ExcludeFromCodeCoverage]
        internal SySetTemporaryOptionStatement(
            SqlKeyword set,
            Option<SqlKeyword> temporary,
            SqlKeyword option_,
            SqlName optionName,
            SqlOperator equals,
            SqlExpr optionValue
            ) : this(
                MemberValidation(set, option_, optionName, equals, optionValue) ? set : null,
                temporary,
                option_,
                optionName,
                equals,
                optionValue,
                0) {}
        
        /// <summary>
        /// Returns true or throws, so it can sit inside the argument list of the internal
        /// constructors' this(...) call and run before any field is assigned; Temporary is not
        /// checked because an empty Option stands for the absent keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword set, SqlKeyword option_, SqlName optionName, SqlOperator equals, SqlExpr optionValue)
        {
            // Checks run in member order and only the first null is reported: with option_ and
            // equals both null, the exception names Option_.
            string argName =
                set == null         ? "Set":
                option_ == null     ? "Option_":
                optionName == null  ? "OptionName":
                equals == null      ? "Equals":
                optionValue == null ? "OptionValue": null;

            if (argName != null)
                throw new ArgumentNullException(argName, "SySetTemporaryOptionStatement must not contain null members.");

            return true;
        }
 
        /// <summary>
        /// Assigns without validation; the extra __filler argument only gives this overload a
        /// signature distinct from the internal one taking the same six members, and the
        /// Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SySetTemporaryOptionStatement(
            SqlKeyword set,
            Option<SqlKeyword> temporary,
            SqlKeyword option_,
            SqlName optionName,
            SqlOperator equals,
            SqlExpr optionValue,
            int __filler
            ) : base(
                set,
                0)
        {
            GC.KeepAlive(InitToken);
            Temporary = temporary;
            Option_ = option_;
            OptionName = optionName;
            Equals = equals;
            OptionValue = optionValue;
        }
        #endregion
        #region Factory Constructor (with LocationInfo)
        /// <summary>
        /// Same validation as the plain factory constructor, but also forwards locationInfo by
        /// reference to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SySetTemporaryOptionStatement(
            SqlKeyword set,
            Option<SqlKeyword> temporary,
            SqlKeyword option_,
            SqlName optionName,
            SqlOperator equals,
            SqlExpr optionValue,
            ref LocationInfo locationInfo
            ) : this(
                ref locationInfo,
                MemberValidation(set, option_, optionName, equals, optionValue) ? set : null,
                temporary,
                option_,
                optionName,
                equals,
                optionValue) {}
 
        [ExcludeFromCodeCoverage]
        protected SySetTemporaryOptionStatement(
            ref LocationInfo locationInfo,
            SqlKeyword set,
            Option<SqlKeyword> temporary,
            SqlKeyword option_,
            SqlName optionName,
            SqlOperator equals,
            SqlExpr optionValue
            ) : base(
                ref locationInfo,
                set)
        {
            GC.KeepAlive(InitToken);
            Temporary = temporary;
            Option_ = option_;
            OptionName = optionName;
            Equals = equals;
            OptionValue = optionValue;
        }
        #endregion
        /// <summary>
        /// Creates a new Error SqlAst node of type SetTemporaryOptionStatement.
        /// </summary>
        #region Error Constructor (with LocationInfo)
        [ExcludeFromCodeCoverage]
        protected SySetTemporaryOptionStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Error nodes leave Temporary, Option_, OptionName, Equals and OptionValue unassigned,
            // so readers of an error node must allow for default values.
            GC.KeepAlive(InitToken);
        }
        #endregion
        #region Error Constructor (with token sequence)
        /// <summary>
        /// Constructs an AST node of type SetTemporaryOptionStatement, using the provided SqlText.
        /// </summary>
        /// <param name="text">Token sequence from the original source.</param>
        [ExcludeFromCodeCoverage]
        protected internal SySetTemporaryOptionStatement(Sequence<PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }
        #endregion

        #region Error Constructor (with location information, and unknown token sequence)
        /// <summary>
        /// Passes true as isError to the base, the same as the (locationInfo, isError) constructor
        /// called with true; NodeFactory uses it for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SySetTemporaryOptionStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }
        #endregion

        /// <summary>
        /// Built from a single PlainAtom; the member fields stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SySetTemporaryOptionStatement(PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Gets the AST type identifier of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.SetTemporaryOptionStatement; } }

        /// <summary>
        /// Obtains reference to a child using a slot index.
        /// </summary>
        /// <remarks>
        /// The index represents the position of a child node in the hierarchy.<br/><br/>
        /// If the requested slot is outside of the interval of slot indices of this node,
        /// this method will throw an ArgumentException.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches source order and the Serializer's write order; index 1 is filled
            // through the Option itself, so an absent TEMPORARY keyword is handled by Option.Fill
            // rather than slot.Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return Temporary.Fill(ref slot);
                case 2:
                    return slot.Fill(Option_);
                case 3:
                    return slot.Fill(OptionName);
                case 4:
                    return slot.Fill(Equals);
                case 5:
                    return slot.Fill(OptionValue);
                default:
                    // Any index outside 0 to 5, including negatives, is rejected, in line with
                    // SlotCount being 6.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Created on first access and cached in the static factory field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SySetTemporaryOptionStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies the generic Factory's hooks for this node type: two kinds of error node and a
        /// Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SySetTemporaryOptionStatement, Builder>
        {
            protected override SySetTemporaryOptionStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SySetTemporaryOptionStatement(ref location);
            }

            protected override SySetTemporaryOptionStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SySetTemporaryOptionStatement(text);
            }

            /// <summary>
            /// A builder created this way has an Origin, so its BuildImpl takes the Copy path.
            /// </summary>
            public override Builder CreateBuilder(SySetTemporaryOptionStatement node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SySetTemporaryOptionStatement>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here is the read order CreateObject relies on; adding or moving a
            /// member means changing both.
            /// </summary>
            protected override void WriteChildren(SySetTemporaryOptionStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                // The Option writes itself, matching Option<SqlKeyword>.Read in CreateObject.
                node.Temporary.Serialize(ctx);
                ctx.Write(node.Option_);
                ctx.Write(node.OptionName);
                ctx.Write(node.Equals);
                ctx.Write(node.OptionValue);
            }

            protected override SySetTemporaryOptionStatement CreateObject(SerializerContext ctx)
            {
                // Goes through the protected filler constructor, so values read from the stream
                // are assigned without MemberValidation.
                return new SySetTemporaryOptionStatement(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }
        #endregion

        /// <summary>
        /// Satisfies the base class's copy hook by copying with every member unchanged, passing
        /// only the tracker source along.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::Miberia.Transact.Sql.Ast.TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current value. For temporary, null keeps the existing
        /// Temporary, true inserts the TEMPORARY keyword and false drops it via an empty Option;
        /// Set, Option_ and Equals are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SySetTemporaryOptionStatement Copy(
            bool? temporary = null,
            SqlName optionName = null,
            SqlExpr optionValue = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(temporary: false) on SET TEMPORARY OPTION x = 1 gives a node whose
            // Temporary is Option.Empty, with x and 1 kept.
            var result = SyEmit.Instance.CreateSetTemporaryOptionStatement(
                Set,
                temporary.HasValue ? (temporary.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Temporary : (Option<SqlKeyword>)Option.Empty) : Temporary,
                Option_,
                optionName ?? OptionName,
                Equals,
                optionValue ?? OptionValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node after the replacer context has applied its substitutions to each
        /// child; unlike Copy, every member, including the keywords, can be replaced here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateSetTemporaryOptionStatement(
                ctx.Apply<SqlKeyword>(Set),
                ctx.Apply<SqlKeyword>(Temporary),
                ctx.Apply<SqlKeyword>(Option_),
                ctx.Apply<SqlName>(OptionName),
                ctx.Apply<SqlOperator>(Equals),
                ctx.Apply<SqlExpr>(OptionValue));
        }
        

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return SyLanguageServices.Instance; } }

            /// <summary>
            /// Mutable counterpart of the node in which only Temporary, OptionName and OptionValue
            /// can be set; with an origin, the SET, OPTION and = parts are taken from it by Copy,
            /// and without one only the three values and Comments reach SyEmit.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<SySetTemporaryOptionStatement>
            {
                public Builder(SySetTemporaryOptionStatement origin = null)
                    : base(origin)
                {
                    if (origin != null)
                    {
                        // temporary becomes true only when the origin has the keyword; otherwise
                        // it stays null, which Copy treats as keeping the origin's empty
                        // Temporary. The two assignments below run for every origin.
                        if (origin.Temporary.HasValue) temporary = origin.Temporary.HasValue;
                            optionName.Value = origin.OptionName;
                            optionValue.Value = origin.OptionValue;
                    }
                }

                [ExcludeFromCodeCoverage]
                public override int TypeId
                {
                    get
                    {
                        return SyConstants.SetTemporaryOptionStatement;
                    }
                }

                                #region Member: Temporary

                /// <summary>
                /// Three states: true adds the keyword, false removes it, and null leaves the
                /// choice to Copy (keep the origin's value) or to SyEmit.
                /// </summary>
                bool? temporary;
                public bool? Temporary
                {
                    get
                    {
                        return temporary;
                    }
                    set
                    {
                        temporary = value;
                        // Marks the builder modified on every assignment, even when the value is
                        // unchanged.
                        SetModified();
                    }
                }

                #endregion

                                #region Member: Option_

                                #endregion

                #region Member: OptionName

                /// <summary>
                /// Holds either a finished SqlName or a nested builder for one; BuildImpl reads it
                /// back with GetValue.
                /// </summary>
                Member<SqlName> optionName;

                public SqlName OptionName
                {
                    get { return optionName.Value; }
                    // Null is rejected here, so a builder without an origin can only leave
                    // OptionName unset by never assigning it.
                    set { optionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OptionName value can't be null."), this); }
                }

                /// <summary>
                /// Returns a nested builder made by the given factory and bound to this member
                /// through the ref, so its result becomes the option name at build time.
                /// </summary>
                public TBuilder GetOptionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return GetBuilder(factory, ref optionName);
                }

                public void SetOptionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode: SqlName
                {
                    // Stores a builder instead of a finished node for this member.
                    optionName.SetBuilder(builder, this);
                }

                public MemberProxy<SqlName> GetOptionNameSlot()
                {
                    // The ref-returning accessor lets the proxy read and write this builder's own
                    // optionName field directly.
                    return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(builder => ref builder.optionName));
                }
                #endregion
                #region Member: Equals
                                #endregion
                #region Member: OptionValue

                /// <summary>
                /// Same value-or-builder holder as optionName, for the option's value expression.
                /// </summary>
                Member<SqlExpr> optionValue;

                public SqlExpr OptionValue
                {
                    get { return optionValue.Value; }
                    // Null is rejected just as in OptionName.
                    set { optionValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OptionValue value can't be null."), this); }
                }

                public TBuilder GetOptionValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return GetBuilder(factory, ref optionValue);
                }

                public void SetOptionValueBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode: SqlExpr
                {
                    optionValue.SetBuilder(builder, this);
                }

                public MemberProxy<SqlExpr> GetOptionValueSlot()
                {
                    // The proxy reaches optionValue through a ref accessor, just like
                    // GetOptionNameSlot.
                    return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(builder => ref builder.optionValue));
                }
                #endregion
                [ExcludeFromCodeCoverage]
                protected override SySetTemporaryOptionStatement BuildImpl()
                {
                    // With an origin, building is a Copy of it, so members never set in the
                    // builder fall back to the origin's values through Copy's null handling.
                    if (Origin != null)
                        return Origin.Copy(
                            temporary, optionName.GetValue(), optionValue.GetValue(), CopyTrackerToken);


                    // Without an origin, SyEmit builds from the three values and Comments, and an
                    // ArgumentNullException from a missing member is rethrown as the builder's
                    // missing-member exception.
                    try {return SyEmit.Instance.SetTemporaryOptionStatement(optionName.GetValue(), optionValue.GetValue(), temporary, Comments); }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
                }
    }
}
