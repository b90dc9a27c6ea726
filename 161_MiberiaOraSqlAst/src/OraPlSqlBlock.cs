/*
 * Represents a PL/SQL anonymous BEGIN...END block as an immutable AST node with an optional
 * declare section and a required body. Internal constructors validate the body and then chain to
 * protected constructors that assign the fields. The serializer and the factory's error paths call
 * the protected constructors directly. GetSlot, the serializer, Copy, Replace and the Builder all
 * handle the children in the same order: declare section, then body. The Builder starts from an
 * existing node or from scratch, and on Build it prefers a child builder over a stored child
 * value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Xml.XPath;

namespace Miberia.Ora.Sql.Ast
{
    [GrammarElement("BEGIN...END", true, false)]
    public class OraPlSqlBlock : SqlStat, ISqlTopLevelStatement, ISqlCompound
    {
        /// <summary>
        /// Empty when the block has no DECLARE part; this is slot 0 and is serialized first.
        /// </summary>
        public readonly Option<SqlDeclareStatement> DeclareSection;
        /// <summary>
        /// Not null in nodes made through the validating constructors; this is slot 1.
        /// </summary>
        public readonly OraPlBody Body;
        public const string NodeName = "PlSqlBlock";
        /// <summary>
        /// Set from OraLanguageServices in the static constructor and read by every instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;
        public string CodeUnitCategory => "ANONYMOUS BLOCK";

        public ElementKind GetElementKind()
        {
            return ElementKind.AnonymousBlock;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlBody body)
        {
            // Produces a member name for the exception only when body is null; the declare section
            // is an Option and is not checked.
            var parameterName = (body == null) ? nameof(Body) : null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, $"OraPlSqlBlock must not contain null members.");
            }

            return true;
        }

/// <summary>
/// MemberValidation runs inside the constructor chain, so a null body throws ArgumentNullException
/// before the base constructor runs. The conditional always passes declareSection through, because
/// validation either returns true or throws.
/// </summary>
[ExcludeFromCodeCoverage]
internal OraPlSqlBlock(Option<SqlDeclareStatement> declareSection, OraPlBody body) : this(MemberValidation(body) ? declareSection : default, body, 0) { }

/// <summary>
/// Applies the same validation as the constructor above, but keeps the source location and marks
/// the node as not an error.
/// </summary>
[ExcludeFromCodeCoverage]
internal OraPlSqlBlock(Option<SqlDeclareStatement> declareSection, OraPlBody body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(body) ? declareSection : default, body) { }

/// <summary>
/// Assigns the fields without validation. The int parameter only tells this overload apart from the
/// internal one, and callers here, including the serializer, pass 0.
/// </summary>
[ExcludeFromCodeCoverage]
        protected OraPlSqlBlock(Option<SqlDeclareStatement> declareSection, OraPlBody body, int __filler) : base(0)
        {
            _ = InitToken;
            this.DeclareSection = declareSection;
            this.Body = body;
        }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBlock(ref LocationInfo locationInfo, Option<SqlDeclareStatement> declareSection, OraPlBody body) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.DeclareSection = declareSection;
            this.Body = body;
        }
        /// <summary>
        /// This constructor and the error and text constructors below leave DeclareSection and Body
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal OraPlSqlBlock(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal OraPlSqlBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBlock(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlSqlBlock;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => this.DeclareSection.Fill(ref slot),
            1 => slot.Fill(this.Body),
            _ => throw new ArgumentException("Index out of bounds")
        };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlSqlBlock, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlSqlBlock, Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or raw text and have no children.
            /// </summary>
            protected override OraPlSqlBlock CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlSqlBlock(ref location);
            }
            protected override OraPlSqlBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlSqlBlock(text);
            }
            public override Builder CreateBuilder(OraPlSqlBlock node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public OraPlSqlBlock Copy(
Option<SqlDeclareStatement>? declareSection = null, OraPlBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's child. Because declareSection is a nullable
            // Option, an explicitly passed empty Option counts as given and replaces the current
            // declare section.
            var node = OraEmit.Instance.CreatePlSqlBlock(
                declareSection.HasValue ? declareSection.Value : this.DeclareSection, body ?? this.Body);
            // Records the new node as a copy of this one through the optional tracker source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Returned as the serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780486642L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal new class Serializer : Compound.CompoundSerializer<OraPlSqlBlock>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlSqlBlock node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                node.DeclareSection.Serialize(ctx);
                ctx.Write(node.Body);
            }

            protected override OraPlSqlBlock CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so this constructor does not reject a null
                // body read from the stream.
                return new OraPlSqlBlock(
                    Option<SqlDeclareStatement>.Read(ctx),
(OraPlBody)ctx.Read(),
                    0
                    );
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context before the block is rebuilt, so
            // replacements deeper in the tree reach the new node.
            var declareSection = ctx.Apply(this.DeclareSection);
            var body = ctx.Apply(this.Body);
            return OraEmit.Instance.CreatePlSqlBlock(declareSection, body);
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        static OraPlSqlBlock()
        {
            // Runs once, before the type is first used.
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlSqlBlock>
        {
            public Builder(OraPlSqlBlock origin = null) : base(origin)
            {
                // Seeds the members from origin; an empty declare section leaves the builder's
                // declareSection unset.
                if (origin != null)
                {
                    if (origin.DeclareSection.HasValue)
                    {
                        this.declareSection.Value = origin.DeclareSection.Value;
                    }
                    this.body.Value = origin.Body;
                }
            }

            public override int TypeId => OraConstants.PlSqlBlock;

            public SqlDeclareStatement DeclareSection
            {
                get => this.declareSection.Value;
                set => this.declareSection.SetValue(value, this);
            }

            public TBuilder GetDeclareSectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDeclareStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the declare section from the given factory, bound to this
                // builder's declareSection member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.declareSection);
            }

            public void SetDeclareSectionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDeclareStatement
            {
                this.declareSection.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDeclareStatement> GetDeclareSectionSlot()
            {
                return CreateMemberProxy(this, bld => ref bld.declareSection);
            }
            private Member<SqlDeclareStatement> declareSection = new Member<SqlDeclareStatement>();

            public OraPlBody Body
            {
                get => this.body.Value;
                set
                {
                    // Rejects null so the body can't be cleared through this property; the
                    // DeclareSection setter has no such check.
                    if (value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"Body value can't be null.");
                    }

this.body.SetValue(value, this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.body);
            }

            public OraPlBody.Builder GetBodyBuilder()
            {
		// Covers the common case by using OraPlBody's own factory.
		return this.GetBodyBuilder(OraPlBody.Factory);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlBody
            {
                this.body.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlBody> GetBodySlot()
            {
                return CreateMemberProxy(this, bld => ref bld.body);
            }
            private Member<OraPlBody> body = new Member<OraPlBody>();

            protected override OraPlSqlBlock BuildImpl()
            {
                // With an origin, the result is built through Copy, so copy tracking follows the
                // origin. The declare section is always wrapped in a non-null Option, so Copy uses
                // it instead of the origin's.
                if (this.Origin != null)
                {
                    return this.Origin.
                        Copy(Option.New<SqlDeclareStatement>(this.declareSection.Builder?.Build() ?? this.declareSection.Value),
this.body.Builder?.Build() ?? this.body.Value, this.CopyTrackerToken);
                }

                try
                {
                    // When building from scratch, a child builder wins over a stored value. Any
                    // ArgumentNullException raised here is rethrown as the builder's
                    // missing-member exception.
                    return OraEmit.Instance.PlSqlBlock(this.declareSection.Builder?.Build() ?? this.declareSection.Value, this.body.Builder?.Build() ?? this.body.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
