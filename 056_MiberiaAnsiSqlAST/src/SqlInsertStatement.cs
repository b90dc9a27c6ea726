/*
 * Models a complete SQL INSERT statement as a tree node with two required children, the statement
 * start and the statement body. Constant properties report it as a DML code unit that writes a
 * table, with matching relation, element and coverage kinds. Validating constructors reject null
 * children, while the filler and error constructors serve deserialization and parse-error
 * recovery. Copy, Replace and the Serializer all handle the children in the same order, start then
 * body. The Builder collects both children, or seeds them from an existing node, before building
 * through SqlEmit.Instance.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    [Category("DML", true, false)]
    [GrammarElement("INSERT", true, false)]
    public class SqlInsertStatement : SqlDataManipulationLanguage, ISqlCodeUnit, IScriptTopLevelElement, ISqlCoverableElement
    {
        /// <summary>
        /// Each of these interface members returns a fixed value, so every insert statement reports
        /// the same category, relation, element, coverage kind and traits.
        /// </summary>
        public string CodeUnitCategory
        {
            get
            {
                return "DML";
            }
        }

        public RelationKind RelationKind
        {
            get
            {
                return RelationKind.Insert;
            }
        }

        public ElementKind GetElementKind()
        {
            return ElementKind.Insert;
        }

        public CoverageKind? CoverageKind
        {
            get
            {
                return Miberia.AnsiSql.AST.CoverageKind.DML_INSERT;
            }
        }

        public CoverageTraits CoverageTraits
        {
            get
            {
                return CoverageTraits.WritesTable;
            }
        }

        public readonly SqlInsertStatementStart InsertStart;
        public readonly SqlInsertStatementBody Body;
        public const string NodeName = "InsertStatement";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485945991L;

        /// <summary>
        /// Validation checks both children before chaining. Only its true result reaches the
        /// ternary, so insertStart is passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body)
            : this(MemberValidation(insertStart, body) ? insertStart : null, body, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlInsertStatementStart insertStart, SqlInsertStatementBody body)
        {
            // Start is checked before body, so when both are null the exception names InsertStart.
            var argumentsNull = insertStart is null ? nameof(InsertStart)
                : body is null ? nameof(Body)
                : null;
            if (!(argumentsNull is null))
            {
                throw new ArgumentNullException(argumentsNull, "SqlInsertStatement must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int argument only separates this overload from the validating one. The Serializer's
        /// CreateObject uses it, so children read from a stream are stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body, int __filler)
            : base(0)
        {
            this.InsertStart = insertStart;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        internal SqlInsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insertStart, body) ? insertStart : null, body) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatement(ref LocationInfo locationInfo, SqlInsertStatementStart insertStart, SqlInsertStatementBody body)
            : base(ref locationInfo, false)
        {
            this.InsertStart = insertStart;
            this.Body = body;
        }

        /// <summary>
        /// isError comes from the caller. The location-only constructor below passes true, and
        /// NodeFactory uses that constructor for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertStatement(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatement(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.InsertStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the start and slot 1 the body, matching SlotCount of 2; other indices
            // throw ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.InsertStart);
                case 1:
                    return slot.Fill(this.Body);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        public static new Factory<SqlInsertStatement, SqlInsertStatement.Builder> Factory
        {
            // Created on first access and then reused from the static field.
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInsertStatement, SqlInsertStatement.Builder>
        {
            protected override SqlInsertStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertStatement(ref location);
            }

            protected override SqlInsertStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertStatement(text);
            }

            public override Builder CreateBuilder(SqlInsertStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlInsertStatement Copy(SqlInsertStatementStart insertStart = null, SqlInsertStatementBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, so Copy(body: b) yields a node with the
            // same start and body b. Passing null cannot clear a child.
            var result = SqlEmit.Instance.CreateInsertStatement(insertStart ?? InsertStart, body ?? Body);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, start before body, and a new node is
            // built from the two results.
            return
                SqlEmit.Instance.CreateInsertStatement(
                    ctx.Apply(this.InsertStart),
                    ctx.Apply(this.Body));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertStatement>
        {
            public override long Key
            {
                get { return SqlInsertStatement.uniqueKey; }
            }

            protected override void WriteChildren(SqlInsertStatement node, SerializerContext ctx)
            {
                ctx.Write(node.InsertStart);
                ctx.Write(node.Body);
            }

            protected override SqlInsertStatement CreateObject(SerializerContext ctx)
            {
                // Reads must follow the WriteChildren order, start first and then body; swapping
                // them on either side would cast the wrong child.
                var insertStart = (SqlInsertStatementStart)ctx.Read();
                var body = (SqlInsertStatementBody)ctx.Read();
                return new SqlInsertStatement(insertStart, body, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlInsertStatement>
        {
            private Member<SqlInsertStatementStart> insertStart;
            private Member<SqlInsertStatementBody> body;

            public Builder(SqlInsertStatement origin = null) : base(origin)
            {
                // Seeding the members from an existing node lets a caller change one child and
                // keep the other when building.
                if (!(origin is null))
                {
                    this.insertStart.Value = origin.InsertStart;
                    this.body.Value = origin.Body;
                }
            }

            public override int TypeId => SqlConstants.InsertStatement;

            public SqlInsertStatementStart InsertStart
            {
                get { return this.insertStart.Value; }
                set
                {
                    // The setter rejects null outright, so a child can be left unset but never
                    // explicitly set to null.
                    var useValue = value ?? throw new ArgumentNullException(nameof(value), $"{nameof(InsertStart)} value can't be null.");

                    this.insertStart.SetValue(useValue, this);
                }
            }

            public TBuilder GetInsertStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertStatementStart where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the start child from the given factory via the base
                // GetBuilder, which works on the insertStart member by reference.
                return GetBuilder(factory, ref this.insertStart);
            }

            public void SetInsertStartBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInsertStatementStart
            {
                this.insertStart.SetBuilder(builder, this);
            }

            public MemberProxy<SqlInsertStatementStart> GetInsertStartSlot()
            {
                // Returns a proxy bound to the insertStart member by reference, so writes through
                // it reach this builder's member.
                return CreateMemberProxy(this, builder => ref builder.insertStart);
            }

            public SqlInsertStatementBody Body
            {
                get { return this.body.Value; }
                set
                {
                    var useValue = value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Body)} value can't be null.");

                    this.body.SetValue(useValue, this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertStatementBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInsertStatementBody
            {
                this.body.SetBuilder(builder, this);
            }

            public MemberProxy<SqlInsertStatementBody> GetBodySlot()
            {
                return CreateMemberProxy(this, builder => ref builder.body);
            }

            protected override SqlInsertStatement BuildImpl()
            {
                // With an origin, the member values go to Copy, where any that are null fall back
                // to the origin's children. The tracker token links the result to the origin.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(insertStart 
                                        .GetValue(), body
                                        .GetValue(), base.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, both children must be present. An ArgumentNullException
                    // from SqlEmit becomes the base builder's missing-member exception.
                    return SqlEmit.Instance.InsertStatement(insertStart 
                                        .GetValue(), body
                                        .GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
