/*
 * Represents a relational table's default collation as an immutable AST node that holds one
 * OraDefaultCollationClause child. A node can come from several places: validating constructors
 * that reject a null child, error constructors that keep only a location or raw text, the
 * serializer, or the nested Builder, which passes the child to OraEmit.Instance. Generic tree code
 * reads the child through GetSlot and SlotCount, rebuilds the node in Replace and clones it in
 * Copy, so these members must agree on the single slot. The static Factory and the serializer key
 * let shared code make error nodes, builders and serialized forms for this type.
 */
namespace Miberia.Ora.Sql.Ast {
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;


    /// <summary>
    /// Defines a class to represent nodes of type RelationalTableDefaultCollation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraRelationalTableDefaultCollation : OraCompound {
        #region Public Fields

        /// <summary>
        /// The only child, assigned once in a constructor; the error constructors never assign it,
        /// so it stays null on error nodes.
        /// </summary>
        public readonly OraDefaultCollationClause DefaultCollation;

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child is rejected
        /// before the base constructor runs. MemberValidation either returns true or throws, so the
        /// conditional always passes defaultCollation through unchanged. The trailing 0 only
        /// selects the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRelationalTableDefaultCollation(OraDefaultCollationClause defaultCollation)
              : this(MemberValidation(defaultCollation) ? defaultCollation : null, 0) {
        }
        /// <summary>
        /// Throws ArgumentNullException with the member name "DefaultCollation" as parameter name
        /// when the child is null, and otherwise returns true so the call can sit in a conditional
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraDefaultCollationClause defaultCollation) {
            string reason = defaultCollation == null ? "DefaultCollation" : null;
            if (reason != null) {
                throw new System.ArgumentNullException(reason, "OraRelationalTableDefaultCollation must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the child without any null check; the serializer's CreateObject builds nodes
        /// through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRelationalTableDefaultCollation(OraDefaultCollationClause defaultCollation, int __filler)
                : base(0) {
            this.DefaultCollation = defaultCollation;
        }
        /// <summary>
        /// Same validation as the first constructor, but the node also keeps a source location; the
        /// protected target puts the location first to tell the overloads apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRelationalTableDefaultCollation(OraDefaultCollationClause defaultCollation, ref LocationInfo locationInfo)
              : this(ref locationInfo, MemberValidation(defaultCollation) ? defaultCollation : null) {
        }
        /// <summary>
        /// Location-bearing node marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRelationalTableDefaultCollation(ref LocationInfo locationInfo, OraDefaultCollationClause defaultCollation)
                : base(ref locationInfo, false) {
            this.DefaultCollation = defaultCollation;
        }
        /// <summary>
        /// Lets derived types pick the error flag themselves; the child is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRelationalTableDefaultCollation(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error node made from raw text atoms, used by NodeFactory; it has no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRelationalTableDefaultCollation(Zenletia.Common.AST.Sequence<PlainAtom> text)
                : base(text) {
        }
        /// <summary>
        /// Error node with only a location, flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRelationalTableDefaultCollation(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected OraRelationalTableDefaultCollation(PlainAtom node)
                : base(node) {
        }

        #endregion

        #region Protected Properties And Methods

        /// <summary>
        /// Same constant as Builder.TypeId, so node and builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.RelationalTableDefaultCollation;
            }
        }
        /// <summary>
        /// Exposes the child as slot 0; any other index throws, which matches SlotCount returning
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill(this.DefaultCollation);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Creates the NodeFactory on first access and then reuses the instance held in the static
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRelationalTableDefaultCollation, OraRelationalTableDefaultCollation.Builder> Factory {
            get {
                return factory ?? ( factory = new NodeFactory() );
            }
        }
        /// <summary>
        /// Copies the child deeply through its own Copy, passing collattion and the token source
        /// down. It wraps the result in a new node via OraEmit.Instance, then calls TrackCopy with
        /// the token source before returning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRelationalTableDefaultCollation Copy(OraCollation collattion = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            OraRelationalTableDefaultCollation result = OraEmit.Instance.CreateRelationalTableDefaultCollation(DefaultCollation.Copy(collattion, trackerTokenSource));
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Rebuilds the node from what the replacer context yields for the one child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateRelationalTableDefaultCollation(ctx.Apply(DefaultCollation));
        }

        #endregion
        /// <summary>
        /// Gives generic factory code error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRelationalTableDefaultCollation, OraRelationalTableDefaultCollation.Builder> {
            protected override OraRelationalTableDefaultCollation CreateErrorNode(ref LocationInfo location) {
                return new OraRelationalTableDefaultCollation(ref location);
            }
            protected override OraRelationalTableDefaultCollation CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRelationalTableDefaultCollation(text);
            }
            public override Builder CreateBuilder(OraRelationalTableDefaultCollation node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key reports the constant uniqueKey for
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRelationalTableDefaultCollation> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the single child; CreateObject has to read in the same order.
            /// </summary>
            protected override void WriteChildren(OraRelationalTableDefaultCollation node, SerializerContext ctx) {
                ctx.Write<OraDefaultCollationClause>(node.DefaultCollation);
            }
            /// <summary>
            /// Reads the child back and uses the unvalidated constructor, so MemberValidation is
            /// not applied to stored data.
            /// </summary>
            protected override OraRelationalTableDefaultCollation CreateObject(SerializerContext ctx) {
                return new OraRelationalTableDefaultCollation((OraDefaultCollationClause)( ctx.Read() ), 0);
            }
        }

        #region Static Fields
        public const string NodeName = "RelationalTableDefaultCollation";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723778662007L;

        #endregion
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRelationalTableDefaultCollation> {
            /// <summary>
            /// Holds the child value, or a child builder set through SetDefaultCollationBuilder or
            /// GetDefaultCollationBuilder.
            /// </summary>
            private BaseBuilder.Member<OraDefaultCollationClause> defaultCollation;
            /// <summary>
            /// Seeds the member from origin, so building without changes yields a node with the
            /// same child.
            /// </summary>
            public Builder(OraRelationalTableDefaultCollation origin = null)
                    : base(origin) {
                if (origin != null) {
                    this.defaultCollation.Value = origin.DefaultCollation;
                }
            }
            public override int TypeId {
                get {
                    return OraConstants.RelationalTableDefaultCollation;
                }
            }

            public OraDefaultCollationClause DefaultCollation {
                get {
                    return this.defaultCollation.Value;
                }
                set {
                    // Null is rejected here, so a builder only lacks a child if none was ever set;
                    // BuildImpl reports that case.
                    this.defaultCollation.SetValue(value ?? throw new ArgumentNullException("value", "DefaultCollation value can't be null."), this);
                }
            }



            /// <summary>
            /// Obtains a builder of the requested node and builder types from the factory, handing
            /// the member by reference to the base GetBuilder helper.
            /// </summary>
            public TBuilder GetDefaultCollationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDefaultCollationClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<OraDefaultCollationClause, TNode, TBuilder>(factory, ref this.defaultCollation);
            }
            public void SetDefaultCollationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDefaultCollationClause {
                this.defaultCollation.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's own field rather than
            /// on a copy of it.
            /// </summary>
            public MemberProxy<OraDefaultCollationClause> GetDefaultCollationSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, OraDefaultCollationClause>(this, builder => ref builder.defaultCollation);
            }

            /// <summary>
            /// Always builds a fresh node through OraEmit, even when an origin exists. An
            /// ArgumentNullException is rethrown as the base class's missing-member exception.
            /// </summary>
            protected override OraRelationalTableDefaultCollation BuildImpl() {
                try {
                    return OraEmit.Instance.RelationalTableDefaultCollation(this.defaultCollation.GetValue());
                }
                catch (ArgumentNullException exc) {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
