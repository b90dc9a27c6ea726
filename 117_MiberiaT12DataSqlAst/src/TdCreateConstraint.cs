/*
 * Represents one parsed constraint-creating statement as an immutable syntax node with nine
 * ordered children: two leading keywords, a name, a data type, two punctuators, two optional parts
 * and a comma-separated sequence of function-values options. The internal constructors reject null
 * required children, while the error and text constructors build placeholder nodes with no
 * children set. The same child order is used by GetSlot, Replace and the Serializer, which must
 * stay in step with one another. Changed copies are produced through TdEmit, either by Copy and
 * Replace or by the nested Builder, which holds only the editable members and rebuilds from its
 * origin node when it has one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdCreateConstraint
    /// </summary>
    public class TdCreateConstraint : SqlAlterStatement, IT12DataAst
    {
        public string CodeUnitCategory => "CONSTRAINT";

        /// <summary>
        /// Returns the Name field directly; nodes made by the error, text or PlainAtom constructors
        /// never assign it, so it is null for them.
        /// </summary>
        public ISqlName GetName() => Name;

        /// <summary>
        /// ElementKind
        /// </summary>
        public override ElementKind GetElementKind() => ElementKind.CreateConstraint;
        /// <summary>
        /// Create, Constraint, Comma and Comma1 are fixed tokens: Copy always reuses them from this
        /// node, and the Builder has no members for them.
        /// </summary>
        public readonly SqlKeyword Create;

        public readonly SqlKeyword Constraint;

        public readonly SqlName Name;

        public readonly SqlDataType ConstraintDataType;

        public readonly SqlPunctuator Comma;

        /// <summary>
        /// NotNull and AlterValues are optional parts, so MemberValidation does not check them.
        /// </summary>
        public readonly Option<TdConstraintNotNull> NotNull;

        public readonly Option<TdAlterOption> AlterValues;

        public readonly SqlPunctuator Comma1;

        /// <summary>
        /// Comma-separated list that is required to be non-null but may still hold no items.
        /// </summary>
        public readonly Sequence<TdAlterFunctionValuesOption, SqlComma> FunctionValuesOptions;

        public const string NodeName = "CreateConstraint";
        #region Constructors
        /// <summary>
        /// Every constructor reads this field, which ensures the static initializer, and with it
        /// the read of TdLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Validation runs inside the chained constructor's argument list because arguments are
        /// evaluated before the target constructor runs. MemberValidation either throws or returns
        /// true, so the ternary always passes create. The trailing 0 picks the unvalidated
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateConstraint(SqlKeyword create, SqlKeyword constraint, SqlName name, SqlDataType constraintDataType, SqlPunctuator comma, Option<TdConstraintNotNull> notNull, Option<TdAlterOption> alterValues, SqlPunctuator comma1, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions) :
            this(MemberValidation(create, constraint, name, constraintDataType, comma, comma1, functionValuesOptions) ? create : default, constraint, name, constraintDataType, comma, notNull, alterValues, comma1, functionValuesOptions, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one as the
        /// exception's parameter name. For example, if both name and comma are null, the error
        /// names "Name". It returns true only so that it can be used inside an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, SqlKeyword constraint, SqlName name, SqlDataType constraintDataType, SqlPunctuator comma, SqlPunctuator comma1, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions)
        {
            var emptyMember =
                create == null ? "Create" :
                constraint == null ? "Constraint" :
                name == null ? "Name" :
                constraintDataType == null ? "ConstraintDataType" :
                comma == null ? "Comma" :
                comma1 == null ? "Comma1" :
                functionValuesOptions == null ? "FunctionValuesOptions" :
                null;
            if(emptyMember != null) throw new ArgumentNullException(emptyMember, "TdCreateConstraint must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without any null checks. The __filler argument only keeps this
        /// signature apart from the validating internal overload. The Serializer calls it with 0,
        /// so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateConstraint(SqlKeyword create, SqlKeyword constraint, SqlName name, SqlDataType constraintDataType, SqlPunctuator comma, Option<TdConstraintNotNull> notNull, Option<TdAlterOption> alterValues, SqlPunctuator comma1, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions, int __filler) : base(0)
        {
            _ = InitToken;
            this.Create = create;
            this.Constraint = constraint;
            this.Name = name;
            this.ConstraintDataType = constraintDataType;
            this.Comma = comma;
            this.NotNull = notNull;
            this.AlterValues = alterValues;
            this.Comma1 = comma1;
            this.FunctionValuesOptions = functionValuesOptions;
        }

        /// <summary>
        /// Same validation as the plain overload, but the source location is forwarded, and the
        /// base is told the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateConstraint(SqlKeyword create, SqlKeyword constraint, SqlName name, SqlDataType constraintDataType, SqlPunctuator comma, Option<TdConstraintNotNull> notNull, Option<TdAlterOption> alterValues, SqlPunctuator comma1, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(create, constraint, name, constraintDataType, comma, comma1, functionValuesOptions) ? create : default, constraint, name, constraintDataType, comma, notNull, alterValues, comma1, functionValuesOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateConstraint(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword constraint, SqlName name, SqlDataType constraintDataType, SqlPunctuator comma, Option<TdConstraintNotNull> notNull, Option<TdAlterOption> alterValues, SqlPunctuator comma1, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Create = create;
            this.Constraint = constraint;
            this.Name = name;
            this.ConstraintDataType = constraintDataType;
            this.Comma = comma;
            this.NotNull = notNull;
            this.AlterValues = alterValues;
            this.Comma1 = comma1;
            this.FunctionValuesOptions = functionValuesOptions;
        }

        /// <summary>
        /// Leaves every child at its default, so fields are null and options are unset. Callers
        /// choose whether the node is marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms. It has no structured children, and the NodeFactory
        /// uses it for text-based error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateConstraint(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node, always flagged as an error. The NodeFactory creates it when
        /// parsing fails at a known location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateConstraint(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// The same constant is returned by Builder.TypeId, which links the builder to this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CreateConstraint;

        /// <summary>
        /// Maps child indexes 0 to 8 onto the fields in declaration order, the same order
        /// WriteChildren uses. The optional parts and the sequence fill the slot themselves, so an
        /// empty Option or an empty list is handled by their own Fill. Any index outside 0 to 8
        /// trips Debug.Fail in debug builds and then throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Constraint);
                case 2: return slot.Fill(Name);
                case 3: return slot.Fill(ConstraintDataType);
                case 4: return slot.Fill(Comma);
                case 5: return NotNull.Fill(ref slot);
                case 6: return AlterValues.Fill(ref slot);
                case 7: return slot.Fill(Comma1);
                case 8: return FunctionValuesOptions.Fill(ref slot);
                default: System.Diagnostics.Debug.Fail("Invalid slot id.");
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCreateConstraint, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateConstraint, Builder>
        {
            /// <summary>
            /// Error nodes made here come from the constructors that set no children, so their
            /// fields are null.
            /// </summary>
            protected override TdCreateConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new TdCreateConstraint(ref location);
            }

            protected override TdCreateConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCreateConstraint(text);
            }

            /// <summary>
            /// Wraps an existing node in a Builder seeded from it, so edits start from that node's
            /// children.
            /// </summary>
            public override TdCreateConstraint.Builder CreateBuilder(TdCreateConstraint node)
            {
                return new TdCreateConstraint.Builder(node);
            }

        }
        #region Location and Copy
        /// <summary>
        /// A default argument means "keep this node's value". The nullable wrappers on the two
        /// Option parameters separate "not passed" from "pass an empty Option", so an optional part
        /// can be explicitly removed. Only Name, ConstraintDataType, the two options and the
        /// sequence can change. The new node goes through TdEmit and is then registered with
        /// TrackCopy using the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateConstraint Copy(SqlName name = default, SqlDataType constraintDataType = default, Option<TdConstraintNotNull>? notNull = default, Option<TdAlterOption>? alterValues = default, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var newNode = TdEmit.Instance.CreateCreateConstraint(Create, Constraint, name ?? Name, constraintDataType ?? ConstraintDataType, Comma, notNull.HasValue ? notNull.Value : NotNull, alterValues.HasValue ? alterValues.Value : AlterValues, Comma1, functionValuesOptions ?? FunctionValuesOptions);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Unlike Copy, every child goes through the replacer, including the keywords and
        /// punctuators, so a context can swap any of the nine children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCreateConstraint(ctx.Apply(Create), ctx.Apply(Constraint), ctx.Apply(Name), ctx.Apply(ConstraintDataType), ctx.Apply(Comma), ctx.Apply(NotNull), ctx.Apply(AlterValues), ctx.Apply(Comma1), ctx.Apply<TdAlterFunctionValuesOption, SqlComma>(FunctionValuesOptions));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion


        #region Serialization
        /// <summary>
        /// Exported under ISerializerDelegate so it can be found through MEF composition. Key
        /// returns the constant below to identify this node type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdCreateConstraint>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Options and the
            /// sequence serialize themselves, so their empty state is kept.
            /// </summary>
            protected override void WriteChildren(TdCreateConstraint node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Constraint);
                ctx.Write(node.Name);
                ctx.Write(node.ConstraintDataType);
                ctx.Write(node.Comma);
                node.NotNull.Serialize(ctx);
                node.AlterValues.Serialize(ctx);
                ctx.Write(node.Comma1);
                node.FunctionValuesOptions.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in the order they were written and casts each to its field
            /// type. The final 0 selects the unvalidated constructor, so data that was written is
            /// restored without null checks.
            /// </summary>
            protected override TdCreateConstraint CreateObject(SerializerContext ctx)
            {
                return new TdCreateConstraint(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Option<TdConstraintNotNull>.Read(ctx),
                    Option<TdAlterOption>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<TdAlterFunctionValuesOption, SqlComma>.Read(ctx)
                    , 0);
            }
        }
        const long uniqueKey = 639276723623865327L;
        #endregion
        #region Builder

        /// <summary>
        /// Builder class for <see cref="TdCreateConstraint"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateConstraint>
        {
            /// <summary>
            /// Only the five editable members are held here. The fixed tokens come from Origin
            /// through Copy, or from TdEmit.CreateConstraint when there is no origin.
            /// </summary>
            Member<SqlName> name;
            Member<SqlDataType> constraintDataType;
            Member<TdConstraintNotNull> notNull; 
            Member<TdAlterOption> alterValues; 
            /// <summary>
            /// functionValuesOptions holds the plain sequence, while functionValuesOptionsBuilder,
            /// once created, takes precedence over it in BuildImpl.
            /// </summary>
            Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions; 
            SequenceBuilder<TdAlterFunctionValuesOption, SqlComma> functionValuesOptionsBuilder;

            /// <summary>
            /// Seeds the members from origin. Optional parts are copied only when present, so a
            /// missing part leaves its member unset rather than holding an empty value.
            /// </summary>
            public Builder(TdCreateConstraint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    constraintDataType.Value = origin.ConstraintDataType;
                    if (origin.NotNull.HasValue)
                    {
                        notNull.Value = origin.NotNull.Value;
                    }
                    if (origin.AlterValues.HasValue)
                    {
                        alterValues.Value = origin.AlterValues.Value;
                    }
                    functionValuesOptions = origin.FunctionValuesOptions;
                }
            }

            public override int TypeId => TdConstants.CreateConstraint;

            /// <summary>
            /// Name slot
            /// </summary>
            public SqlName Name
            {
                get { return name.Value; }
                // Required member, so null is rejected here instead of failing later in BuildImpl.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// For setting name members builders
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            /// <summary>
            /// For setting name members builders
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Retrieves the name slot
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes this builder's member directly without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            /// <summary>
            /// ConstraintDataType slot
            /// </summary>
            public SqlDataType ConstraintDataType
            {
                get { return constraintDataType.Value; }
                set { constraintDataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConstraintDataType value can't be null."), this); }
            }

            /// <summary>
            /// For setting constraintDataType members builders
            /// </summary>
            public TBuilder GetConstraintDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref constraintDataType);
            }

            /// <summary>
            /// For setting constraintDataType members builders
            /// </summary>
            public void SetConstraintDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                constraintDataType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Retrieves the constraintDataType slot
            /// </summary>
            public MemberProxy<SqlDataType> GetConstraintDataTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.constraintDataType);
            }
            /// <summary>
            /// NotNull slot
            /// </summary>
            public TdConstraintNotNull NotNull
            {
                get { return notNull.Value; }
                // Unlike Name, null is accepted because this part is optional.
                set { notNull.SetValue(value, this);}
            }

            /// <summary>
            /// For setting notNull members builders
            /// </summary>
            public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdConstraintNotNull where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref notNull);
            }

            /// <summary>
            /// For setting notNull members builders
            /// </summary>
            public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdConstraintNotNull
            {
                notNull.SetBuilder(builder, this);
            }

            /// <summary>
            /// Retrieves the notNull slot
            /// </summary>
            public MemberProxy<TdConstraintNotNull> GetNotNullSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.notNull);
            }
            /// <summary>
            /// AlterValues slot
            /// </summary>
            public TdAlterOption AlterValues
            {
                get { return alterValues.Value; }
                // Null is accepted for the same reason as NotNull.
                set { alterValues.SetValue(value, this);}
            }

            /// <summary>
            /// For setting alterValues members builders
            /// </summary>
            public TBuilder GetAlterValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAlterOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref alterValues);
            }

            /// <summary>
            /// For setting alterValues members builders
            /// </summary>
            public void SetAlterValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAlterOption
            {
                alterValues.SetBuilder(builder, this);
            }

            /// <summary>
            /// Retrieves the alterValues slot
            /// </summary>
            public MemberProxy<TdAlterOption> GetAlterValuesSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.alterValues);
            }
            /// <summary>
            /// FunctionValuesOptions slot
            /// </summary>
            public SequenceBuilder<TdAlterFunctionValuesOption, SqlComma> FunctionValuesOptionsBuilder => functionValuesOptionsBuilder ?? (functionValuesOptionsBuilder = CreateSequenceBuilder(functionValuesOptions));
            public Sequence<TdAlterFunctionValuesOption, SqlComma> FunctionValuesOptions
            {
                get { return functionValuesOptions; }
                set
                {
                    // Assigning a whole sequence marks the builder as modified and drops any
                    // sequence builder already created. Without that, BuildImpl would prefer the
                    // stale builder's result over the new value.
                    functionValuesOptions = value;
                    SetModified();
                    functionValuesOptionsBuilder = null;
                }
            }

            /// <summary>
            /// For each member, a nested builder's result wins over a directly stored value
            /// (Builder?.Build() ?? Value). With an origin the result is a Copy that keeps the
            /// origin's fixed tokens and tracks the copy. Without one, a fresh node is emitted with
            /// the builder's Comments. An ArgumentNullException from a missing required member,
            /// such as an unset Name, is rethrown as the exception from GetMissingMemberException.
            /// </summary>
            protected override TdCreateConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy
                    (
                        name: name.GetValue(),
                        constraintDataType: constraintDataType.GetValue(),
                        notNull: notNull.Builder?.Build() ?? notNull.Value,
                        alterValues: alterValues.Builder?.Build() ?? alterValues.Value,
                        functionValuesOptions: functionValuesOptionsBuilder?.Build() ?? functionValuesOptions,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    return TdEmit.Instance.CreateConstraint
                    (
                        name: name.GetValue(),
                        constraintDataType: constraintDataType.GetValue(),
                        notNull: notNull.Builder?.Build() ?? notNull.Value,
                        alterValues: alterValues.Builder?.Build() ?? alterValues.Value,
                        functionValuesOptions: functionValuesOptionsBuilder?.Build() ?? functionValuesOptions,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
