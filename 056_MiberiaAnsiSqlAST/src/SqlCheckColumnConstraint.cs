/*
 * Represents a column-level CHECK constraint as an immutable syntax-tree node. The node holds an
 * optional constraint name, the CHECK keyword and an optional body whose search condition is the
 * predicate. Nodes come from the validating internal constructors, from the nested Serializer, or
 * from the Builder, which either copies an existing node through Copy or asks SqlEmit for a new
 * one. GetSlot, WriteChildren and CreateObject all handle the children in the same order (name,
 * keyword, body), so slot walks and serialized data line up. Copy and Replace never change the
 * node; they return a fresh one made by SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    [Category("DDL Content", true, false)]
    [GrammarElement("[Create Table] CHECK", true, false)]
    public class SqlCheckColumnConstraint : SqlColumnConstraint
    {
        /// <summary>
        /// Required child: the validating constructors throw ArgumentNullException when it is null,
        /// and Copy carries it over unchanged because Copy has no parameter for it.
        /// </summary>
        public readonly SqlKeyword Check;
        /// <summary>
        /// Optional child; when it is empty, RenderPredicate and GetCondition both return null.
        /// </summary>
        public readonly Option<SqlCheckBody> Body;

        public const string NodeName = "CheckColumnConstraint";

        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the nested Serializer's Key, the value the serialization framework uses to
        /// pair stored data with this serializer.
        /// </summary>
        private const long uniqueKey = 639276723485265384l;

        public override SqlConstraintType GetConstraintType()
        {
            return SqlConstraintType.Check;
        }

        /// <summary>
        /// Returns the inline rendering of the SEARCH_CONDITION expression.
        /// Returns null when the body or its condition is absent.
        /// </summary>
        public string RenderPredicate()
        {
            // Both checks are needed because a body that is present can still carry a null
            // condition.
            if (!Body.HasValue || Body.Value.SeachCondition == null)
            {
                return null;
            }

            return Body.Value.SeachCondition.RenderInline();
        }

        /// <summary>
        /// Returns the raw SEARCH_CONDITION expression of the constraint body,
        /// or null when the body is absent.
        /// </summary>
        public SqlExpr GetCondition()
        {
            // The result can be null even when a body is present, since the condition is returned
            // as stored without a check.
            return !Body.HasValue ? null : Body.Value.SeachCondition;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword check)
        {
            var name = check == null ?"Check" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlCheckColumnConstraint must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal SqlCheckColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<SqlCheckBody> body) : this(MemberValidation(check) ? nameDefinition : default, check, body, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlCheckColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<SqlCheckBody> body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(check) ? nameDefinition : default, check, body) { }

        [ExcludeFromCodeCoverage]
        protected SqlCheckColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<SqlCheckBody> body, int __filler) : base(nameDefinition, 0)
        {
            this.Check = check;
            this.Body = body;
        }

        // Constructor For Error Nodes
        [ExcludeFromCodeCoverage]
        protected SqlCheckColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<SqlCheckBody> body) : base(ref locationInfo, nameDefinition)
        {
            this.Check = check;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCheckColumnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCheckColumnConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCheckColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCheckColumnConstraint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CheckColumnConstraint;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return this.NameDefinition.Fill(ref slot);
            case 1:
                return slot.Fill(this.Check);
            case 2:
                return this.Body.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlCheckColumnConstraint, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(nameDefinition, default, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlCheckColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = default, Option<SqlCheckBody>? body = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCheckColumnConstraint(
                nameDefinition == null ? this.NameDefinition : nameDefinition.Value,
                Check,
                body == null ? this.Body : body.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCheckColumnConstraint(
                ctx.Apply(this.NameDefinition),
                ctx.Apply(this.Check),
                ctx.Apply(this.Body));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCheckColumnConstraint, Builder>
        {
            protected override SqlCheckColumnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCheckColumnConstraint(ref location);
            }

            protected override SqlCheckColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCheckColumnConstraint(text);
            }

            public override Builder CreateBuilder(SqlCheckColumnConstraint node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCheckColumnConstraint>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlCheckColumnConstraint node, SerializerContext ctx)
            {
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.Check);
                node.Body.Serialize(ctx);
            }

            protected override SqlCheckColumnConstraint CreateObject(SerializerContext ctx)
            {
                return new SqlCheckColumnConstraint(Zenletia.Common.AST.Option<SqlConstraintNameDefinition>.Read(ctx), (SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlCheckBody>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCheckColumnConstraint>
        {
            /// <summary>
            /// Only the name and body are held here. The CHECK keyword is not, so a build without
            /// an origin calls SqlEmit with just the name, the body and the comments.
            /// </summary>
            private Member<SqlConstraintNameDefinition> nameDefinition;

            private Member<SqlCheckBody> body;

            /// <summary>
            /// With an origin, only optional children that are present are copied in, so an empty
            /// name or body leaves its member unset.
            /// </summary>
            public Builder(SqlCheckColumnConstraint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue)
                    {
                        this.nameDefinition.Value = origin.NameDefinition.Value;
                    }
                    if (origin.Body.HasValue)
                    {
                        this.body.Value = origin.Body.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.CheckColumnConstraint;
                }
            }

            public SqlConstraintNameDefinition NameDefinition
            {
                get
                {
                    return nameDefinition.Value;
                }
                set
                {
                    nameDefinition.SetValue(value, this);
                }
            }

            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.nameDefinition);
            }

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition
            {
                this.nameDefinition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                return CreateMemberProxy(this, obj => ref obj.nameDefinition);
            }

            public SqlCheckBody Body
            {
                get
                {
                    return body.Value;
                }
                set
                {
                    body.SetValue(value, this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCheckBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCheckBody
            {
                this.body.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCheckBody> GetBodySlot()
            {
                return CreateMemberProxy(this, obj => ref obj.body);
            }

            protected override SqlCheckColumnConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    // Both arguments are wrapped in non-null Option? values, so Copy replaces the
                    // name and body with the builder's state instead of keeping the origin's. The
                    // keyword still comes from the origin.
                    return Origin.Copy(new Option<SqlConstraintNameDefinition>?(Zenletia.Common.AST.Option.New(this.nameDefinition.Builder?.Build() ?? nameDefinition.Value)), new Option<SqlCheckBody>?(Zenletia.Common.AST.Option.New(this.body.Builder?.Build() ?? body.Value)), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, an ArgumentNullException thrown while creating the node
                    // is rethrown as the builder's missing-member exception.
                    return SqlEmit.Instance.CheckColumnConstraint(this.nameDefinition.Builder?.Build() ?? nameDefinition.Value, this.body.Builder?.Build() ?? body.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
