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
    /// TdWithDefaultAttribute: LITERAL_With LITERAL_Default
    /// SqlKeyword With
    /// SqlKeyword Default
    /// </summary>
    public class TdWithDefaultAttribute: TdDataTypeAttribute{
        /// <summary>
        /// The name used to generate the sources for this node.
        /// </summary>
        public const string NodeName = "WithDefaultAttribute";
        /// <summary>
        /// Automatically generated Factory, by the Acceso Framework Tools.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The unique key for this class.
        /// </summary>
        const long uniqueKey = 639276723623559633L;

        /// <summary>
        /// LITERAL_With
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;

        /// <summary>
        /// Keyword token that follows With.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Default;

        /// <summary>
        /// Validating constructor: both keywords are checked before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithDefaultAttribute(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @default)
            : this(MemberValidation(with, @default) ? with : default, @default, 0){
        }

        /// <summary>
        /// Throws ArgumentNullException for the first null member, With before Default; returns
        /// true only to fit the initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @default) {
            var parameterName = with is null ? "With" : @default is null ? "Default" : null;
            if (parameterName != null) {
                throw new ArgumentNullException(parameterName, "TdWithDefaultAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int parameter only picks this overload, and the
        /// deserializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdWithDefaultAttribute(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @default, int __filler)
            : base(0){
            With = with;
            Default = @default;
        }

        [ExcludeFromCodeCoverage]
        internal TdWithDefaultAttribute(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @default, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, @default) ? with : default, @default){
        }

        /// <summary>
        /// Location-aware constructor after validation; false marks a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdWithDefaultAttribute(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @default)
            : base(ref locationInfo, false) {
            With = with;
            Default = @default;
        }

        [ExcludeFromCodeCoverage]
        protected TdWithDefaultAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        /// <summary>
        /// Error node from raw text with both keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdWithDefaultAttribute(Sequence<PlainAtom> text)
            : base(text){
        }

        /// <summary>
        /// Error node at a location with the error flag true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdWithDefaultAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true){
        }

        [ExcludeFromCodeCoverage]
        protected TdWithDefaultAttribute(PlainAtom node) : base(node){
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdConstants.WithDefaultAttribute;
            }
        }

        /// <summary>
        /// Slot 0 is With and slot 1 is Default, matching the serializer's write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Default);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        /// <summary>
        /// Lazily created; an unlocked race may create two factories, and either result is usable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdWithDefaultAttribute, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Nothing can be swapped, so this rebuilds the same keywords and only adds copy tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithDefaultAttribute Copy(ICopyTrackerTokenSource trackerTokenSource = default){
            var result = TdEmit.Instance.CreateWithDefaultAttribute(
                With, Default);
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
            // Both keywords go through the replacer, so a matching entry can change either token.
            return TdEmit.Instance.CreateWithDefaultAttribute(
                ctx.Apply(With), ctx.Apply(Default));
        }

        /// <summary>
        /// Automatically generated class, that implements the factory interface for this class, by the 
        /// Acceso Framework Tools.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdWithDefaultAttribute, Builder> {
            /// <summary>
            /// Create the error node that represents this, with the received location information and tokens.
            /// </summary>
            /// <param name="location">The location information to use when creating the error node</param>
            /// <returns>The node created</returns>
            protected override TdWithDefaultAttribute CreateErrorNode(ref LocationInfo location) {
                return new TdWithDefaultAttribute(ref location);
            }
            
            /// <summary>
            /// Create the error node that represents this, with the received tokens.
            /// </summary>
            /// <param name="text">The collection of text pieces to use when creating the error node</param>
            /// <returns>The node created</returns>
            protected override TdWithDefaultAttribute CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdWithDefaultAttribute(text);
            }

            /// <summary>
            /// Create a Builder for the received node.
            /// </summary>
            /// <param name="node">The node from which the builder will be created</param>
            /// <returns>The builder created</returns>
            public override Builder CreateBuilder(TdWithDefaultAttribute node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Automatically generated class, that implements the serializer for this class, by the 
        /// Acceso Framework Tools.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdWithDefaultAttribute>{
            /// <summary>
            /// Stable key tying stored data to this serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdWithDefaultAttribute node, SerializerContext ctx) {
                ctx.Write(node.With);
                ctx.Write(node.Default);
            }
            
            /// <summary>
            /// Must read With then Default, mirroring WriteChildren, and skips null validation.
            /// </summary>
            protected override TdWithDefaultAttribute CreateObject(SerializerContext ctx) {
                var with = (SqlKeyword)ctx.Read();
                var @default = (SqlKeyword)ctx.Read();
                return new TdWithDefaultAttribute(with, @default, 0);
            }
        }

        /// <summary>
        /// Builder for TdWithDefaultAttribute node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdWithDefaultAttribute> {
            /// <summary>
            /// No members to seed; the attribute is fixed except for comments.
            /// </summary>
            public Builder(TdWithDefaultAttribute origin = default) : base(origin){
            }
            
            public override int TypeId {
                get {
                    return TdConstants.WithDefaultAttribute;
                }
            }
            
            /// <summary>
            /// With an origin, returns a tracked copy that keeps its keyword tokens, so comments
            /// set on this builder are not passed.
            /// </summary>
            protected override TdWithDefaultAttribute BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        CopyTrackerToken);
                    
                }
                
                // Without an origin the emitter supplies the keywords and only the builder's
                // comments are passed.
                try {
                    return TdEmit.Instance.WithDefaultAttribute(
                        Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
