/*
 * Models an Oracle FOREIGN KEY construct as an AST node with two required keyword children,
 * Foreign and Key, held in readonly fields. The internal constructors check both keywords for
 * null, then chain to protected ones that store them, with or without a source location. The
 * serializer and the error-node constructors skip that check. GetSlot, WriteChildren, CreateObject
 * and Replace all handle the children in the same order, Foreign then Key. Copy takes no member
 * arguments, so a copy always carries this node's own two keywords.
 */
namespace Miberia.Ora.Sql.Ast {
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Generic = System.Collections.Generic;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
    public class OraForeignKey : OraCompound {
        /// <summary>
        /// Validation runs inside the initializer, so a null keyword throws before the protected
        /// constructor runs. The trailing 0 selects the location-less overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraForeignKey(SqlKeyword foreign, SqlKeyword key)
        : this(MemberValidation(foreign, key) ? foreign : null, key, 0) {
        }

        /// <summary>
        /// Checks Foreign before Key, so when both are null the exception names Foreign.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword foreign, SqlKeyword key)
        {
            var argumentNullExceptionMessage =
                foreign is null ? nameof(Foreign) :
                key is null ? nameof(Key) :
            null;
            if (argumentNullExceptionMessage is not null)
            {
                throw new ArgumentNullException(argumentNullExceptionMessage, $"{nameof(OraForeignKey)} must not contain null members.");
            }
            return true;
        }

        public readonly SqlKeyword Foreign;
        public readonly SqlKeyword Key;
        #region Constructors

        [ExcludeFromCodeCoverage]
        protected OraForeignKey(SqlKeyword foreign, SqlKeyword key, int __filler)
            : base(0) {
            this.Foreign = foreign;
            this.Key = key;
        }
        /// <summary>
        /// Location-aware variant with the same validation. It chains to the constructor that marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraForeignKey(SqlKeyword foreign, SqlKeyword key, ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(foreign, key) ? foreign : null,
            key
        ) { }

        [ExcludeFromCodeCoverage]
        protected OraForeignKey(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key)
            : base(ref locationInfo, false) {
            this.Foreign = foreign;
            this.Key = key;
        }
        [ExcludeFromCodeCoverage]
        protected OraForeignKey(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructors used by NodeFactory. They leave Foreign and Key unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraForeignKey(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraForeignKey(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraForeignKey(PlainAtom node) : base(node) { }

        #endregion

        public const string NodeName = "ForeignKey";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ForeignKey; } }

        /// <summary>
        /// Index 0 is Foreign and index 1 is Key, matching a SlotCount of 2. Any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Foreign);
                case 1: return slot.Fill(Key);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private class NodeFactory : Factory<OraForeignKey, Builder> {
            [ExcludeFromCodeCoverage]
            protected override OraForeignKey CreateErrorNode(ref LocationInfo location) {
                return new OraForeignKey(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override OraForeignKey CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraForeignKey(text);
            }

            public override Builder CreateBuilder(OraForeignKey node) {
                return new Builder(node);
            }
        }

        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<OraForeignKey, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraForeignKey> {
            private const long uniqueKey = 639276723778638556L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match CreateObject's read order. Each read is cast to
            /// SqlKeyword, so a non-null value of another type fails with an InvalidCastException.
            /// </summary>
            protected override void WriteChildren(OraForeignKey node, SerializerContext ctx) {
                ctx.Write(node.Foreign);
                ctx.Write(node.Key);
            }

            protected override OraForeignKey CreateObject(SerializerContext ctx) {
                return new OraForeignKey((SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                , 0);
            }
        }

        /// <summary>
        /// Passes this node's own two keywords to the emitter, then records the new node through
        /// TrackCopy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraForeignKey Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            OraForeignKey node = OraEmit.Instance.CreateForeignKey(this.Foreign, this.Key);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies ctx to Foreign, then Key, and rebuilds the node through OraEmit from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateForeignKey(
                ctx.Apply(Foreign),
                ctx.Apply(Key));
        }

        /// <summary>
        /// Exposes no member setters. With an origin, BuildImpl returns a tracked copy of it.
        /// Without one, it asks the emitter for a node from the builder's Comments and turns an
        /// ArgumentNullException into the builder's missing-member exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraForeignKey> {
            public Builder(OraForeignKey origin = null)
            : base(origin) { }

            public override int TypeId { get { return OraConstants.ForeignKey; } }

            protected override OraForeignKey BuildImpl() {
                if (this.Origin is not null) {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.ForeignKey(this.Comments);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
