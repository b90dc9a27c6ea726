/*
 * An immutable syntax-tree node for an invocation: a receiver expression, an operator token, a
 * method name and an optional argument list. The internal constructors check the three required
 * members with MemberValidation before any field is set, while the error and text constructors
 * leave every member unset. The four children are exposed by index through GetSlot and written and
 * read in that same order by the exported Serializer. Copy and Replace rebuild the node through
 * SqlEmit. The nested Builder gathers members, either directly or through child builders, and
 * builds either by copying its origin or by calling SqlEmit.
 */
using Zenletia.Common.AST;
using System;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlDirectInvocation :
        SqlExpr, ISqlNamedElement
    {
        /// <summary>
        /// Receiver of the invocation; it is slot 0 and the first child serialized.
        /// </summary>
        public readonly SqlExpr ValueExpressionPrimary;

        /// <summary>
        /// Operator token between receiver and name; the Builder has no member for it, so Copy
        /// always reuses the existing token.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:Identifier contains type name")]
        public readonly SqlOperator Dot;

        public readonly SqlName MethodName;

        /// <summary>
        /// Optional list; GetSlot delegates to the Option itself, which fills the slot whether or
        /// not a list is present.
        /// </summary>
        public readonly Option<SqlArgumentList> ArgumentList;
        /// <summary>
        /// Atomic precedence marks the whole invocation as a single unit when precedences are
        /// compared.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Atomic;
#pragma warning disable CA1506 // Avoid excessive class coupling
        /// <summary>
        /// Satisfies ISqlNamedElement by reporting the method name as the element's name.
        /// </summary>
        public ISqlName GetName()
#pragma warning restore CA1506 // Avoid excessive class coupling
        {
            return MethodName;
        }

        /// <summary>
        /// The validation runs inside the this(...) argument list, so nulls are rejected before any
        /// field is assigned; the null branch of the ternary is never taken because
        /// MemberValidation either returns true or throws. The trailing 0 selects the filler
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable CA1506
        internal SqlDirectInvocation(
            SqlExpr valueExpressionPrimary,
#pragma warning restore CA1506
            SqlOperator dot,
            SqlName methodName,
            Option<SqlArgumentList> argumentList)
            : this(
                      MemberValidation(valueExpressionPrimary, dot, methodName)
                      ? valueExpressionPrimary
                      : null,
            dot,
            methodName,
            argumentList,
            0)
        { }

        /// <summary>
        /// Checks receiver, then operator, then name, and reports only the first null found; for
        /// example, a non-null receiver with a null operator throws ArgumentNullException with
        /// parameter name "Dot". The argument list is not checked because it is an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlExpr valueExpressionPrimary,
            SqlOperator dot,
            SqlName methodName
            )
        {
            var nullMemberName =
                valueExpressionPrimary == null
                ? nameof(ValueExpressionPrimary)
                :    dot == null
                   ? nameof(Dot)
                   : methodName == null
                      ? nameof(MethodName)
                      : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(
                        nullMemberName,
                        $"{nameof(SqlDirectInvocation)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; fields are
        /// assigned as given, without MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDirectInvocation(
            SqlExpr valueExpressionPrimary,
            SqlOperator dot,
            SqlName methodName,
            Option<SqlArgumentList> argumentList,
#pragma warning disable RCS1163 // Unused parameter.
            int __filler)
#pragma warning restore RCS1163 // Unused parameter.
            : base(0)
        {
            ValueExpressionPrimary = valueExpressionPrimary;
            Dot = dot;
            MethodName = methodName;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Same validation as the constructor without location, but the location is passed on by
        /// reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDirectInvocation(
            SqlExpr valueExpressionPrimary,
            SqlOperator dot,
            SqlName methodName,
            Option<SqlArgumentList> argumentList,
            ref LocationInfo locationInfo)
            : this(
                   ref locationInfo,
            MemberValidation(valueExpressionPrimary, dot, methodName) ? valueExpressionPrimary : null,
            dot,
            methodName,
            argumentList)
        { }
        /// <summary>
        /// Passes isError false, so a node built here counts as a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDirectInvocation(
            ref LocationInfo locationInfo,
            SqlExpr valueExpressionPrimary,
            SqlOperator dot,
            SqlName methodName,
            Option<SqlArgumentList> argumentList)
            : base(ref locationInfo, false)
        {
            ValueExpressionPrimary = valueExpressionPrimary;
            Dot = dot;
            MethodName = methodName;
            ArgumentList = argumentList;
        }
        /// <summary>
        /// Lets subclasses set the error flag explicitly; all members stay null or default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDirectInvocation(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Error node built from raw atoms, used by NodeFactory for text that could not be parsed
        /// into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDirectInvocation(
            Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Location-only error node: isError is true and no member is set; NodeFactory creates it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDirectInvocation(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        /// <summary>
        /// Node wrapping a single atom; members remain unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDirectInvocation(
            PlainAtom node)
            : base(node)
        { }

        public const string NodeName = "DirectInvocation";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723486261382;
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DirectInvocation; }
        }

        /// <summary>
        /// Indices 0 to 3 follow the same order as WriteChildren; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ValueExpressionPrimary);
                case 1: return slot.Fill(Dot);
                case 2: return slot.Fill(MethodName);
                case 3: return ArgumentList.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDirectInvocation, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Supplies error nodes for both failure forms and wraps an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<SqlDirectInvocation, Builder>
        {
            protected override SqlDirectInvocation CreateErrorNode(
                ref LocationInfo location)
            {
                return new SqlDirectInvocation(ref location);
            }

            protected override SqlDirectInvocation CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SqlDirectInvocation(text);
            }
            public override Builder CreateBuilder(SqlDirectInvocation node)
            {
                return new Builder(node);
            }
        }

#pragma warning disable CA1506 // Avoid excessive class coupling
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
#pragma warning restore CA1506 // Avoid excessive class coupling
            : Compound.CompoundSerializer<SqlDirectInvocation>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The operator token is written too, although the Builder never sets it, so it
            /// round-trips unchanged.
            /// </summary>
            protected override void WriteChildren(
                SqlDirectInvocation node,
                SerializerContext ctx)
            {
                ctx.Write(node.ValueExpressionPrimary);
                ctx.Write(node.Dot);
                ctx.Write(node.MethodName);
                node.ArgumentList.Serialize(ctx);
            }
            /// <summary>
            /// Reads children in write order and casts each one, so a mismatched stream fails with
            /// InvalidCastException; it uses the filler constructor, which skips MemberValidation.
            /// </summary>
            protected override SqlDirectInvocation CreateObject(
                SerializerContext ctx)
            {
                return new SqlDirectInvocation(
                    (SqlExpr)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<SqlArgumentList>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// A null argument means keep the current value, so Copy cannot clear the receiver or name.
        /// The nullable Option separates an omitted list from a supplied one, and any supplied
        /// Option replaces the list. TrackCopy records the new node against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDirectInvocation Copy(
            SqlExpr valueExpressionPrimary = null,
            SqlName methodName = null,
            Option<SqlArgumentList>? argumentList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateDirectInvocation(
                valueExpressionPrimary ?? ValueExpressionPrimary,
                this.Dot,
                methodName ?? MethodName,
                argumentList.HasValue ? argumentList.Value : ArgumentList);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child, including the operator token, passes through the replacer before the node is
        /// rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDirectInvocation(
                ctx.Apply(ValueExpressionPrimary),
                ctx.Apply(Dot),
                ctx.Apply(MethodName),
                ctx.Apply(ArgumentList));
        }

        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<SqlDirectInvocation>
        {
            /// <summary>
            /// There is no member for the operator token; it comes from the origin or from SqlEmit.
            /// </summary>
            Member<SqlExpr> valueExpressionPrimary;
            Member<SqlName> methodName;
            Member<SqlArgumentList> argumentList;
#pragma warning disable CA1506 // Avoid excessive class coupling
            /// <summary>
            /// Seeds members from the origin; the argument-list member is left unset when the
            /// origin has no list.
            /// </summary>
            public Builder(SqlDirectInvocation origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    valueExpressionPrimary.Value = origin.ValueExpressionPrimary;
                    methodName.Value = origin.MethodName;
                    if (origin.ArgumentList.HasValue)
                        argumentList.Value = origin.ArgumentList.Value;
                }
            }
#pragma warning restore CA1506
            public override int TypeId
            {
                get
                {
                    return SqlConstants.DirectInvocation;
                }
            }

            public SqlExpr ValueExpressionPrimary
            {
                get { return valueExpressionPrimary.Value; }
                // Rejects null, because the receiver is required.
                set
                {
                    valueExpressionPrimary.SetValue(
                        value ?? throw new ArgumentNullException(
                            nameof(value),
                            $"{nameof(ValueExpressionPrimary)} value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Returns a child builder for the receiver made by the given factory, tied to this
            /// member.
            /// </summary>
            public TBuilder GetValueExpressionPrimaryBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref valueExpressionPrimary);
            }
            /// <summary>
            /// Attaches an existing child builder in place of a plain value.
            /// </summary>
            public void SetValueExpressionPrimaryBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                valueExpressionPrimary.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref lambda lets the proxy read and write the member field in place.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueExpressionPrimarySlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.valueExpressionPrimary);
            }
            public SqlName MethodName
            {
                get { return methodName.Value; }
                // Rejects null, because the name is required.
                set
                {
                    methodName.SetValue(
                        value ?? throw new ArgumentNullException(
                            nameof(value),
                            $"{nameof(MethodName)} value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Returns a child builder for the method name made by the given factory.
            /// </summary>
            public TBuilder GetMethodNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref methodName);
            }
            public void SetMethodNameBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                methodName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Exposes the name member as a proxy over its field.
            /// </summary>
            public MemberProxy<SqlName> GetMethodNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.methodName);
            }
            public SqlArgumentList ArgumentList
            {
                get
                {
                    return argumentList.Value;
                }
                // No null check here, since the list is optional.
                set
                {
                    argumentList.SetValue(value, this);
                }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(
                            IBuilderFactory<TNode, TBuilder> factory)
                            where TNode : SqlArgumentList
                            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
            }

            /// <summary>
            /// Shortcut that uses the default SqlArgumentList factory.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return CreateMemberProxy<Builder, SqlArgumentList>(this, b => ref b.argumentList);
            }
            /// <summary>
            /// With an origin, the builder copies it, and an argument-list child builder takes
            /// precedence over a stored list value. Without an origin, SqlEmit creates the node
            /// with the gathered Comments, and an ArgumentNullException for a missing member is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlDirectInvocation BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        valueExpressionPrimary: valueExpressionPrimary.GetValue(),
                        methodName: methodName.GetValue(),
                        argumentList: Option.New(argumentList.Builder?.Build() ?? argumentList.Value),
                        CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.DirectInvocation(
                        valueExpressionPrimary.GetValue(),
                        methodName.GetValue(),
                        argumentList.Builder?.Build() ?? argumentList.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
