/*
 * Represents a varchar attribute declaration node: a leading keyword, an attribute name held by
 * the base class, an optional operator and an optional value. Only the keyword and the name are
 * required; the internal constructors check them and forward to protected constructors that store
 * the fields, passing the name to the base. Slots 0 to 3 expose keyword, name, operator and value,
 * and the serializer writes and reads them in that order, with each option serializing itself.
 * Copy, Replace and the nested Builder create new nodes through TdsEmit; the builder models the
 * operator as a nullable flag rather than as a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptVarcharAttributeDeclaration : TdsTptAttributeDeclarationType
    {
        /// <summary>
        /// The attributes on these fields state their order: Varchar first, Equals after
        /// AttributeName, and Value after Equals.
        /// </summary>
        [Compound.FirstAttribute]
        public readonly TdsKeyword Varchar = null; 
        [Compound.AfterAttribute("AttributeName")]
        public readonly Option<TdsOperator> Equals = default(Option<TdsOperator>);
        [Compound.AfterAttribute("Equals")]
        public readonly Option<TdsTptExpressionOrQuotedQuery> Value = default(Option<TdsTptExpressionOrQuotedQuery>);
        public const string NodeName = "TptVarcharAttributeDeclaration";

        /// <summary>
        /// Validates only the keyword and the name; the two options are not checked. The ternary
        /// always yields varchar because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptVarcharAttributeDeclaration(TdsKeyword varchar, TdsSingleAccess attributeName, Zenletia.Common.AST.Option<TdsOperator> equals, Zenletia.Common.AST.Option<TdsTptExpressionOrQuotedQuery> value) : this(MemberValidation(varchar, attributeName) ? varchar : null, attributeName, equals, value, 0)
        {
        }
        /// <summary>
        /// Checks Varchar before AttributeName, so when both are null the exception names Varchar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword varchar, TdsSingleAccess attributeName)
        {
            string exceptionMemberName = null;
            if(varchar is null)
            {
                exceptionMemberName = "Varchar";
            }
            else if(attributeName is null)
            {
                exceptionMemberName = "AttributeName";
            }
            if(exceptionMemberName != null)
            {
                throw new System.ArgumentNullException(exceptionMemberName, "TdsTptVarcharAttributeDeclaration must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The name goes to the base constructor, which exposes it as AttributeName. The int
        /// argument only selects this overload, and the serializer calls it without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptVarcharAttributeDeclaration(TdsKeyword varchar, TdsSingleAccess attributeName, Zenletia.Common.AST.Option<TdsOperator> equals, Zenletia.Common.AST.Option<TdsTptExpressionOrQuotedQuery> value, int __filler) : base(attributeName, 0)
        {
            Varchar = varchar;
            Equals = equals;
            Value = value;
        }

        /// <summary>
        /// Validating overload that also records the node's source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptVarcharAttributeDeclaration(TdsKeyword varchar, TdsSingleAccess attributeName, Zenletia.Common.AST.Option<TdsOperator> equals, Zenletia.Common.AST.Option<TdsTptExpressionOrQuotedQuery> value, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(varchar, attributeName) ? varchar : null, attributeName, equals, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptVarcharAttributeDeclaration(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword varchar, TdsSingleAccess attributeName, Zenletia.Common.AST.Option<TdsOperator> equals, Zenletia.Common.AST.Option<TdsTptExpressionOrQuotedQuery> value) : base(ref locationInfo, attributeName)
        {
            Varchar = varchar;
            Equals = equals;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptVarcharAttributeDeclaration(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptVarcharAttributeDeclaration(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptVarcharAttributeDeclaration(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }



        [ExcludeFromCodeCoverage]
        protected TdsTptVarcharAttributeDeclaration(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.TptVarcharAttributeDeclaration;
            }
        }

        /// <summary>
        /// Slots 0 and 1 fill from the required members; slots 2 and 3 delegate to Option.Fill. Any
        /// index outside 0 to 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Varchar);
                case 1:
                    return slot.Fill(AttributeName);
                case 2:
                    return Equals.Fill(ref slot);
                case 3:
                    return Value.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTptVarcharAttributeDeclaration, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptVarcharAttributeDeclaration, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdsTptVarcharAttributeDeclaration CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptVarcharAttributeDeclaration(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptVarcharAttributeDeclaration CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTptVarcharAttributeDeclaration(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdsTptVarcharAttributeDeclaration node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723739311649L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptVarcharAttributeDeclaration>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must match CreateObject: keyword, then name, then each option writing itself.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdsTptVarcharAttributeDeclaration node, SerializerContext ctx)
            {
                ctx.Write(node.Varchar);
                ctx.Write(node.AttributeName);
                node.Equals.Serialize(ctx);
                node.Value.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptVarcharAttributeDeclaration CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so values are read back in the order
                // WriteChildren wrote them.
                return new TdsTptVarcharAttributeDeclaration((TdsKeyword)ctx.Read(), (TdsSingleAccess)ctx.Read(), Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), Zenletia.Common.AST.Option<TdsTptExpressionOrQuotedQuery>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The name argument is not passed on, so the copy keeps its own AttributeName, Equals and
        /// Value and only gains the tracker token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsTptAttributeDeclarationType CopyTptAttributeDeclarationType(TdsIdent name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, null, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member. For equals, null keeps the present operator,
        /// true sets a new Operator.Equals and false clears it; for example, Copy(equals: false)
        /// yields the same node without an operator but with the same Value. The keyword is always
        /// kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptVarcharAttributeDeclaration Copy(TdsSingleAccess attributeName = null, bool? equals = null, Zenletia.Common.AST.Option<TdsTptExpressionOrQuotedQuery>? value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = TdsEmit.Instance.CreateTptVarcharAttributeDeclaration(Varchar, attributeName ?? AttributeName, equals == null ? Equals : equals.Value ? (Zenletia.Common.AST.Option<TdsOperator>)(TdsOperator)Operator.Equals : Zenletia.Common.AST.Option.Empty, value ?? Value);

            TrackCopy(res, trackerTokenSource);

            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // All four children, both options included, pass through the replacer context.
            return TdsEmit.Instance.CreateTptVarcharAttributeDeclaration(ctx.Apply(Varchar), ctx.Apply(AttributeName), ctx.Apply(Equals), ctx.Apply(Value));
        }

        /// <summary>
        /// Mutable form of the node. It tracks the name, an equals flag and the value, but not the
        /// keyword, which BuildImpl takes from the origin or leaves to TdsEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptVarcharAttributeDeclaration>
        {
            public Builder(TdsTptVarcharAttributeDeclaration origin = null) : base(origin)
            {
                if(origin != null)
                {
                    attributeName.Value = origin.AttributeName;
                    // The flag becomes true only when the origin has an operator. Otherwise it
                    // stays null, which Copy reads as keeping the origin's current operator.
                    if(origin.Equals.HasValue)
                    {
                        equals = origin.Equals.HasValue;
                    }
                    // Value is copied only when present, so an origin without one leaves the
                    // member empty.
                    if(origin.Value.HasValue)
                    {
                        value.Value = origin.Value.Value;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return TdsConstants.TptVarcharAttributeDeclaration;
                }
            }

            Member<TdsSingleAccess> attributeName = default(Member<TdsSingleAccess>);

            [ExcludeFromCodeCoverage]
            public TdsSingleAccess AttributeName
            {
                get
                {
                    return attributeName.Value;
                }
                set
                {
                    attributeName.SetValue(value ?? throw new System.ArgumentNullException("value", "AttributeName value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetAttributeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref attributeName);
            }

            [ExcludeFromCodeCoverage]
            public void SetAttributeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess
            {
                attributeName.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdsSingleAccess> GetAttributeNameSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.attributeName);
            }

            /// <summary>
            /// On the origin path, Copy reads null as keep, true as add Operator.Equals, and false
            /// as remove.
            /// </summary>
            private bool? equals = default(bool?);

            [ExcludeFromCodeCoverage]
            public bool? Equals
            {
                get
                {
                    return equals;
                }
                set
                {
                    equals = value;
                    // The flag is a plain field without a Member wrapper, so the builder is marked
                    // modified explicitly.
                    SetModified();
                }
            }
            Member<TdsTptExpressionOrQuotedQuery> value = default(Member<TdsTptExpressionOrQuotedQuery>);

            [ExcludeFromCodeCoverage]
            public TdsTptExpressionOrQuotedQuery Value
            {
                get
                {
                    return value.Value;
                }
                set
                {
                    // Unlike AttributeName, this setter accepts null.
                    this.value.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptExpressionOrQuotedQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }

            /// <summary>
            /// Shortcut that uses the value node type's own factory.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TdsTptExpressionOrQuotedQuery.Builder GetValueBuilder()
            {
                return GetValueBuilder(TdsTptExpressionOrQuotedQuery.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptExpressionOrQuotedQuery
            {
                value.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdsTptExpressionOrQuotedQuery> GetValueSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.value);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptVarcharAttributeDeclaration BuildImpl()
            {
                if(Origin != null)
                {
                    // Builds any nested value builder first, otherwise takes the stored value, and
                    // wraps the result with Option.New. Because the wrapped argument is not null,
                    // Copy does not fall back to the origin's Value.
                    return Origin.Copy(attributeName.GetValue(), equals, Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<TdsTptExpressionOrQuotedQuery>)value.Builder)?.Build() ?? value.Value), CopyTrackerToken);
                }
                try
                {
                    // A new node takes the name, the flag, the resolved value and the comments;
                    // the keyword is left to TdsEmit.
                    return TdsEmit.Instance.TptVarcharAttributeDeclaration(attributeName.GetValue(), equals, ((Zenletia.Common.AST.IBuilder<TdsTptExpressionOrQuotedQuery>)value.Builder)?.Build() ?? value.Value, Comments);
                }
                catch(System.ArgumentNullException exception)
                {
                    // When TdsEmit reports a missing required member as ArgumentNullException, it
                    // is rethrown through GetMissingMemberException.
                    throw GetMissingMemberException(exception);
                }
            }
        }

    }
}
