using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdUpperCaseAttribute
    /// TdUppercasePhrase UppercasePhrase
    /// </summary>
    public class TdUpperCaseAttribute: TdDataTypeAttribute, Miberia.AnsiSql.AST.IUppercaseColumnOption{
        /// <summary>
        /// The name used to generate the sources for this node.
        /// </summary>
        public const string NodeName = "UpperCaseAttribute";
        /// <summary>
        /// Automatically generated Factory, by the Acceso Framework Tools.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The unique key for this class.
        /// </summary>
        const long uniqueKey = 639276723623557989L;

        /// <summary>
        /// The upper case attribute first element
        /// </summary>
        public readonly Miberia.T12Data.Sql.Ast.TdUppercasePhrase UppercasePhrase;

        /// <summary>
        /// Validating constructor: the null check runs in the chained call before the field is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUpperCaseAttribute(Miberia.T12Data.Sql.Ast.TdUppercasePhrase uppercasePhrase)
            : this(MemberValidation(uppercasePhrase) ? uppercasePhrase : default, 0){
        }

        /// <summary>
        /// Throws ArgumentNullException naming UppercasePhrase when it is null; returns true only
        /// to fit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.T12Data.Sql.Ast.TdUppercasePhrase uppercasePhrase) {
            var parameterName = uppercasePhrase is null ? "UppercasePhrase" : null;
            if (parameterName != null) {
                throw new ArgumentNullException(parameterName, "TdUpperCaseAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int parameter only separates this overload from the
        /// validating one and is used by the deserializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUpperCaseAttribute(Miberia.T12Data.Sql.Ast.TdUppercasePhrase uppercasePhrase, int __filler)
            : base(0){
            UppercasePhrase = uppercasePhrase;
        }

        [ExcludeFromCodeCoverage]
        internal TdUpperCaseAttribute(Miberia.T12Data.Sql.Ast.TdUppercasePhrase uppercasePhrase, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(uppercasePhrase) ? uppercasePhrase : default){
        }

        /// <summary>
        /// Location-aware constructor reached after validation; false marks the node as a normal
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUpperCaseAttribute(ref LocationInfo locationInfo, Miberia.T12Data.Sql.Ast.TdUppercasePhrase uppercasePhrase)
            : base(ref locationInfo, false) {
            UppercasePhrase = uppercasePhrase;
        }

        [ExcludeFromCodeCoverage]
        protected TdUpperCaseAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        /// <summary>
        /// Error node from raw text; UppercasePhrase stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUpperCaseAttribute(Sequence<PlainAtom> text)
            : base(text){
        }

        /// <summary>
        /// Error node at a location with the error flag true and no phrase.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUpperCaseAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true){
        }

        [ExcludeFromCodeCoverage]
        protected TdUpperCaseAttribute(PlainAtom node) : base(node){
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdConstants.UpperCaseAttribute;
            }
        }

        /// <summary>
        /// The single slot 0 is UppercasePhrase; every other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(UppercasePhrase);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                // Must agree with GetSlot and with the one value the serializer writes.
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdUpperCaseAttribute, Builder> Factory {
            get {
                // Lazy creation without locking; a race may build two factories, and either result
                // is usable.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Delegates to the phrase's own Copy so a new keyword replaces only the phrase's keyword;
        /// the same tracker source is passed to both copies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUpperCaseAttribute Copy(Miberia.T12Data.Sql.Ast.TdUppercaseKeywordAbstract keyword = default, ICopyTrackerTokenSource trackerTokenSource = default){
            // A null phrase, as in an error node, throws NullReferenceException here.
            var result = TdEmit.Instance.CreateUpperCaseAttribute(
                UppercasePhrase.Copy(keyword, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Copies the current instance and replaces the direct children and tokens with the matching entries
        /// in the received dictionaries.
        /// </summary>
        /// <param name="ctx">The context used to replace the current children</param>
        /// <returns>The new node generated after the replacement</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // The phrase goes through the replacer; a new wrapper node is always built.
            return TdEmit.Instance.CreateUpperCaseAttribute(
                ctx.Apply(UppercasePhrase));
        }

        /// <summary>
        /// Automatically generated class, that implements the factory interface for this class, by the 
        /// Acceso Framework Tools.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdUpperCaseAttribute, Builder> {
            /// <summary>
            /// Create the error node that represents this, with the received location information and tokens.
            /// </summary>
            /// <param name="location">The location information to use when creating the error node</param>
            /// <returns>The node created</returns>
            protected override TdUpperCaseAttribute CreateErrorNode(ref LocationInfo location) {
                return new TdUpperCaseAttribute(ref location);
            }
            
            /// <summary>
            /// Create the error node that represents this, with the received tokens.
            /// </summary>
            /// <param name="text">The collection of text pieces to use when creating the error node</param>
            /// <returns>The node created</returns>
            protected override TdUpperCaseAttribute CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdUpperCaseAttribute(text);
            }

            /// <summary>
            /// Create a Builder for the received node.
            /// </summary>
            /// <param name="node">The node from which the builder will be created</param>
            /// <returns>The builder created</returns>
            public override Builder CreateBuilder(TdUpperCaseAttribute node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Automatically generated class, that implements the serializer for this class, by the 
        /// Acceso Framework Tools.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdUpperCaseAttribute>{
            /// <summary>
            /// Stable key linking stored data to this serializer; changing it breaks reading stored
            /// trees.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdUpperCaseAttribute node, SerializerContext ctx) {
                ctx.Write(node.UppercasePhrase);
            }
            
            /// <summary>
            /// Reads the one child written by WriteChildren and bypasses null validation.
            /// </summary>
            protected override TdUpperCaseAttribute CreateObject(SerializerContext ctx) {
                var uppercasePhrase = (TdUppercasePhrase)ctx.Read();
                return new TdUpperCaseAttribute(uppercasePhrase, 0);
            }
        }

        /// <summary>
        /// Builder for TdUpperCaseAttribute node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUpperCaseAttribute> {
            /// <summary>
            /// Holds either a phrase value or a child builder for it.
            /// </summary>
            private BaseBuilder.Member<TdUppercasePhrase> uppercasePhrase;

            /// <summary>
            /// Seeds the phrase from an existing node so a build with no changes reproduces its
            /// content.
            /// </summary>
            public Builder(TdUpperCaseAttribute origin = default) : base(origin){
                if (origin != null) {
                    this.uppercasePhrase.Value = origin.UppercasePhrase;
                }    
            }
            
            public override int TypeId {
                get {
                    return TdConstants.UpperCaseAttribute;
                }
            }
            public TdUppercasePhrase UppercasePhrase {
                get {
                    return this.uppercasePhrase.Value;
                }
                set {
                    // Null is rejected at assignment, so an empty member only means it was never
                    // set.
                    this.uppercasePhrase.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UppercasePhrase value can't be null."), this);
                }
            }
            public TBuilder GetUppercasePhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdUppercasePhrase where TBuilder: BaseBuilder, IAstBuilder<TNode>{
                return GetBuilder(factory, ref this.uppercasePhrase);
            }
            public void SetUppercasePhraseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdUppercasePhrase {
                this.uppercasePhrase.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the TdUpperCaseAttribute member exposing underlying builders
            /// so they can be released, allowing the backing tree and its entries to be garbage collected.
            /// </summary>
            /// <returns>A proxy object backed by this builder.</returns>
            public MemberProxy<TdUppercasePhrase> GetUppercasePhraseSlot() {
                // Static lambda returns a ref to the live field so the proxy can release the
                // underlying builder.
                return CreateMemberProxy<Builder, TdUppercasePhrase>(this, static builder => ref builder.uppercasePhrase);
            }
            
            /// <summary>
            /// Unlike the other attribute builders, there is no Origin branch: it always builds a
            /// new node and does no copy tracking.
            /// </summary>
            protected override TdUpperCaseAttribute BuildImpl() {
                // An unset phrase surfaces as ArgumentNullException and is rewrapped as a
                // missing-member error.
                try {
                    return TdEmit.Instance.UpperCaseAttribute(
                        uppercasePhrase.GetValue());
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
