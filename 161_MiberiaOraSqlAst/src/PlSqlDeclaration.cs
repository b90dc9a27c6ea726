/*
 * Defines an abstract base for PL/SQL declaration nodes and a concrete node that pairs a function
 * definition with its closing semicolon. The validating internal constructors reject a null
 * member, then chain to protected constructors that only assign fields. The serializer, Copy and
 * Replace all handle the two children in the order definition, then semicolon. Copy and the
 * Builder can change only the definition and carry the semicolon over from the existing node, and
 * without an origin the Builder passes only the definition and its comments to OraEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml.XPath;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Adds no members; each constructor forwards unchanged to OraCompound, so subclasses choose a
    /// normal, located, error or text-only node.
    /// </summary>
    public abstract class OraPlSqlDeclaration : OraCompound
    {
        public const string NodeName = "PlSqlDeclaration";
        [ExcludeFromCodeCoverage]
        protected OraPlSqlDeclaration(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlDeclaration(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlDeclaration(PlainAtom node) : base(node) { }
    }

    public class OraPlSqlFunctionDeclaration : OraPlSqlDeclaration
    {
        public readonly OraPlFunctionDefinition FunctionDeclaration;
        /// <summary>
        /// The terminating punctuator is kept as its own child: it fills slot 1 and is serialized
        /// second.
        /// </summary>
        public readonly SqlPunctuator Semicolon;
        public const string NodeName = "PlSqlFunctionDeclaration";
        /// <summary>
        /// Validation runs inside the constructor chain, before the base constructor. The
        /// conditional exists only to call it, since it returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlFunctionDeclaration(OraPlFunctionDefinition functionDeclaration, SqlPunctuator semicolon) : this(MemberValidation(functionDeclaration, semicolon) ? functionDeclaration : null, semicolon, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlFunctionDefinition functionDeclaration, SqlPunctuator semicolon)
        {
            // Checks the definition first, so when both members are null the exception names
            // FunctionDeclaration; only the first null member is reported.
            var parameterName = (functionDeclaration == null) ? nameof(FunctionDeclaration) : (semicolon == null) ? nameof(Semicolon) : null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, $"OraPlSqlFunctionDeclaration must not contain null members.");
            }

            return true;
        }

/// <summary>
/// Skips validation. Callers here pass 0 for the filler, including the serializer, so deserialized
/// nodes are not checked.
/// </summary>
[ExcludeFromCodeCoverage]
        protected OraPlSqlFunctionDeclaration(OraPlFunctionDefinition functionDeclaration, SqlPunctuator semicolon, int __filler) : base(0)
        {
            this.FunctionDeclaration = functionDeclaration;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// Applies the same validation as above, but keeps the source location and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlFunctionDeclaration(OraPlFunctionDefinition functionDeclaration, SqlPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(functionDeclaration, semicolon) ? functionDeclaration : null, semicolon) { }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlFunctionDeclaration(ref LocationInfo locationInfo, OraPlFunctionDefinition functionDeclaration, SqlPunctuator semicolon) : base(ref locationInfo, false)
        {
            this.FunctionDeclaration = functionDeclaration;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// This constructor and the error and text constructors below leave both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSqlFunctionDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraPlSqlFunctionDeclaration(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraPlSqlFunctionDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlFunctionDeclaration(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlSqlFunctionDeclaration;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.FunctionDeclaration),
            1 => slot.Fill(this.Semicolon),
            _ => throw new ArgumentException("Index out of bounds")
        };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlSqlFunctionDeclaration, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlSqlFunctionDeclaration, Builder>
        {
            /// <summary>
            /// Error nodes built by the factory have no children.
            /// </summary>
            protected override OraPlSqlFunctionDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlSqlFunctionDeclaration(ref location);
            }
            protected override OraPlSqlFunctionDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlSqlFunctionDeclaration(text);
            }
            public override Builder CreateBuilder(OraPlSqlFunctionDeclaration node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public OraPlSqlFunctionDeclaration Copy(OraPlFunctionDefinition functionDeclaration = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the definition can be swapped; a null argument keeps the current one, and the
            // semicolon is reused from this node.
            var node = OraEmit.Instance.
                CreatePlSqlFunctionDeclaration(functionDeclaration ?? this.FunctionDeclaration, this.Semicolon);
            // Links the new node to this one as a copy through the optional tracker source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Returned as the serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780489148L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal new class Serializer : Compound.CompoundSerializer<OraPlSqlFunctionDeclaration>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlSqlFunctionDeclaration node, SerializerContext ctx)
            {
                // Writes the definition, then the semicolon; CreateObject reads them back in this
                // order.
                ctx.Write(node.FunctionDeclaration);
                ctx.Write(node.Semicolon);
            }

            protected override OraPlSqlFunctionDeclaration CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so null members read from the stream are
                // not rejected.
                return new OraPlSqlFunctionDeclaration(
                    (OraPlFunctionDefinition)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0
                    );
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer, and the node is rebuilt even if neither
            // child changed.
            var functionDeclaration = ctx.Apply(this.FunctionDeclaration);
            var semicolon = ctx.Apply(this.Semicolon);
            return OraEmit.Instance.CreatePlSqlFunctionDeclaration(functionDeclaration, semicolon);
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlSqlFunctionDeclaration>
        {
            public Builder(OraPlSqlFunctionDeclaration origin = null) : base(origin)
            {
                // Copies only the definition from origin, because the builder holds no semicolon
                // member.
                if (origin != null)
                {
                    this.functionDeclaration.Value = origin.FunctionDeclaration;
                }
            }

            public override int TypeId => OraConstants.PlSqlFunctionDeclaration;

            public OraPlFunctionDefinition FunctionDeclaration
            {
                get => this.functionDeclaration.Value;
                set
                {
                    // Rejects null so the definition can't be cleared through this property.
                    if (value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"FunctionDeclaration value can't be null.");
                    }

this.functionDeclaration.SetValue(value, this);
                }
            }

            public TBuilder GetFunctionDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlFunctionDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder from the given factory, bound to the functionDeclaration
                // member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.functionDeclaration);
            }

            public OraPlFunctionDefinition.Builder GetFunctionDeclarationBuilder()
            {
		// Covers the common case by using OraPlFunctionDefinition's own factory.
		return this.GetFunctionDeclarationBuilder(OraPlFunctionDefinition.Factory);
            }

            public void SetFunctionDeclarationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlFunctionDefinition
            {
                this.functionDeclaration.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlFunctionDefinition> GetFunctionDeclarationSlot()
            {
                return CreateMemberProxy(this, bld => ref bld.functionDeclaration);
            }
            private Member<OraPlFunctionDefinition> functionDeclaration = new Member<OraPlFunctionDefinition>();

            protected override OraPlSqlFunctionDeclaration BuildImpl()
            {
                // With an origin, the result is built through Copy, so the origin's semicolon and
                // copy tracking carry over.
                if (this.Origin != null)
                {
                    return this.Origin.
                        Copy(this.functionDeclaration.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // When building from scratch, only the definition and the builder's Comments
                    // reach the emitter. An ArgumentNullException raised here is rethrown as the
                    // builder's missing-member exception.
                    return OraEmit.Instance.PlSqlFunctionDeclaration(
this.functionDeclaration.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
