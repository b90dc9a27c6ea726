/*
 * Holds an immutable syntax-tree node with three children, the inherited Aas keyword and
 * DefinitionBody plus its own Object keyword, along with the factory, serializer and builder
 * around it. Normal creation goes through the internal constructors, which null-check every child
 * before chaining to protected constructors that assign them, while the error constructors leave
 * the children unset. GetSlot and SlotCount expose the children by index in the same order the
 * Serializer writes and reads them. Copy, Replace and the Builder never change an existing node:
 * each builds a new one through OraEmit.Instance, and Copy links the two through TrackCopy.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast {
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    public class OraCreateTypeObjectDefinition : SqlCreateTypeDefinition {

        /// <summary>
        /// Own keyword child, marked After Aas; in slot order it sits between Aas (slot 0) and
        /// DefinitionBody (slot 2).
        /// </summary>
        [After("Aas")]
        public readonly SqlKeyword Object;
        public new const string NodeName = "CreateTypeObjectDefinition";
        /// <summary>
        /// Copied from OraLanguageServices.InitToken. Each constructor reads and discards it, so
        /// this static initializer, and with it that read, runs before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Filled by the Factory property on first use and reused afterwards.
        /// </summary>
        private static OraCreateTypeObjectDefinition.NodeFactory factory;

        /// <summary>
        /// The ternary exists only to call MemberValidation before chaining. That call either
        /// throws or returns true, so aas is always what gets passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeObjectDefinition(SqlKeyword aas, SqlKeyword @object, SqlCreateTypeDefinitionBody definitionBody) :
            this(MemberValidation(aas, @object, definitionBody) ? aas : default,
                @object,
                definitionBody,
                default) {
                }

        /// <summary>
        /// Reports only the first null child, checked in the order Aas, Object, DefinitionBody. For
        /// example, with Aas set and both Object and DefinitionBody null, the exception's parameter
        /// name is Object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlKeyword @object, SqlCreateTypeDefinitionBody definitionBody) {
            var template = aas == null ? "Aas" : @object == null ? "Object" : definitionBody == null ? "DefinitionBody" : null;
            if (template != null) {
                throw new ArgumentNullException(template, "OraCreateTypeObjectDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The unused int only separates its signature from the internal
        /// three-argument one; the base receives aas and the body, and Object is assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeObjectDefinition(SqlKeyword aas, SqlKeyword @object, SqlCreateTypeDefinitionBody definitionBody, int __filler) : base(aas, definitionBody, default) {
            _ = OraCreateTypeObjectDefinition.InitToken;
            Object = @object;
        }


        /// <summary>
        /// Runs the same validation as the constructor above but keeps the source location, passed
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeObjectDefinition(SqlKeyword aas, SqlKeyword @object, SqlCreateTypeDefinitionBody definitionBody, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(aas, @object, definitionBody) ? aas : default,
                @object,
                definitionBody) {
                }

        [ExcludeFromCodeCoverage]
        protected OraCreateTypeObjectDefinition(ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword @object, SqlCreateTypeDefinitionBody definitionBody) :
            base(ref locationInfo, aas, definitionBody) {
            _ = OraCreateTypeObjectDefinition.InitToken;
            Object = @object;
        }


        /// <summary>
        /// The error and raw-input constructors never assign Object, so it stays null; the base
        /// receives an error flag, raw text or a plain atom instead of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeObjectDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = OraCreateTypeObjectDefinition.InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeObjectDefinition(Sequence<PlainAtom> text) : base(text) { _ = OraCreateTypeObjectDefinition.InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeObjectDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = OraCreateTypeObjectDefinition.InitToken; }


        [ExcludeFromCodeCoverage]
        protected OraCreateTypeObjectDefinition(PlainAtom node) : base(node) { _ = OraCreateTypeObjectDefinition.InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateTypeObjectDefinition;

        /// <summary>
        /// Maps child indexes to members. The order must stay in step with SlotCount, WriteChildren
        /// and CreateObject, and any index outside 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Aas);
                case 1: return slot.Fill(Object);
                case 2: return slot.Fill(DefinitionBody);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        /// <summary>
        /// Created on first read and then reused to make error nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraCreateTypeObjectDefinition, OraCreateTypeObjectDefinition.Builder> Factory => factory ?? (factory = new OraCreateTypeObjectDefinition.NodeFactory());

        /// <summary>
        /// Supplies error nodes through the error constructors and wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateTypeObjectDefinition, OraCreateTypeObjectDefinition.Builder> {
            protected override OraCreateTypeObjectDefinition CreateErrorNode(ref LocationInfo location) { return new OraCreateTypeObjectDefinition(ref location); }
            protected override OraCreateTypeObjectDefinition CreateErrorNode(Sequence<PlainAtom> text) { return new OraCreateTypeObjectDefinition(text); }
            public override OraCreateTypeObjectDefinition.Builder CreateBuilder(OraCreateTypeObjectDefinition node) { return new OraCreateTypeObjectDefinition.Builder(node); }
        }

        /// <summary>
        /// Only the body can be swapped: a null argument keeps the current one, and Aas and Object
        /// are reused as they are. The result is a new node from OraEmit, tied to this one by
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateTypeObjectDefinition Copy(SqlCreateTypeDefinitionBody definitionBody = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var newNode = OraEmit.Instance.CreateCreateTypeObjectDefinition(Aas, Object, definitionBody ?? DefinitionBody);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Rebuilds the node from the context's result for each child, taken in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateCreateTypeObjectDefinition(ctx.Apply(Aas), ctx.Apply(Object), ctx.Apply(DefinitionBody));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// The MEF export as ISerializerDelegate lets composition find this serializer. Key returns
        /// uniqueKey for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeObjectDefinition> {
			public override long Key => uniqueKey;

            /// <summary>
            /// Writes the three children in slot order. CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraCreateTypeObjectDefinition node, SerializerContext ctx) {
                ctx.Write(node.Aas);
                ctx.Write(node.Object);
                ctx.Write(node.DefinitionBody);
            }

            /// <summary>
            /// Calls the protected constructor that takes the filler, so MemberValidation's null
            /// checks are not applied to data that has been read.
            /// </summary>
            protected override OraCreateTypeObjectDefinition CreateObject(SerializerContext ctx) {
                return new OraCreateTypeObjectDefinition((SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlCreateTypeDefinitionBody)ctx.Read(),
                    default);
            }

        }

        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779018112L;

        /// <summary>
        /// Mutable builder that exposes only the definition body; Aas and Object cannot be set
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateTypeObjectDefinition> {
            /// <summary>
            /// When given an existing node, the builder starts from that node's body, so building
            /// an unchanged builder copies the node with the same body.
            /// </summary>
            public Builder(OraCreateTypeObjectDefinition origin = null) : base(origin) { if (origin != null) { definitionBody.Value = origin.DefinitionBody; } }
            public override int TypeId => OraConstants.CreateTypeObjectDefinition;

            Member<SqlCreateTypeDefinitionBody> definitionBody;
            /// <summary>
            /// Rejects null in every case, whether or not an origin exists.
            /// </summary>
            public SqlCreateTypeDefinitionBody DefinitionBody {
                get => definitionBody.Value;
                set => definitionBody.SetValue(value ?? throw new ArgumentNullException("value", "DefinitionBody value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for the body, made through the given factory.
            /// SetDefinitionBodyBuilder attaches a builder instead, and GetDefinitionBodySlot
            /// returns a proxy bound to the same member by reference.
            /// </summary>
            public TBuilder GetDefinitionBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeDefinitionBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref definitionBody);
            public void SetDefinitionBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeDefinitionBody => definitionBody.SetBuilder(builder, this);
            public MemberProxy<SqlCreateTypeDefinitionBody> GetDefinitionBodySlot() => CreateMemberProxy(this, x => ref x.definitionBody);

            /// <summary>
            /// With an origin, copies it using the current body and the copy-tracker token. Without
            /// one, emits a fresh node from the body and the collected comments, turning an
            /// ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override OraCreateTypeObjectDefinition BuildImpl() {
                if (Origin != null) { return Origin.Copy(definitionBody.GetValue(), CopyTrackerToken); }
                try { return OraEmit.Instance.CreateTypeObjectDefinition(definitionBody.GetValue(), Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
