/*
 * Represents the T-SQL IF EXISTS node of the syntax tree, holding If and Exists as immutable
 * keyword children. Its constructors, slot table, serializer, Copy and Replace follow one pattern:
 * the internal constructors reject null keywords, the protected ones assign directly, and every
 * walk visits If and then Exists. The nested Builder has no editable members, so building either
 * copies the origin or asks TSqlEmit for a fresh node carrying only the collected comments.
 */
namespace Miberia.Transact.Sql.Ast {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
#region Non-terminals
#region DefaultTypes
    public class TSqlIfExists: TSqlCompound {
        public readonly SqlKeyword If;
        public readonly SqlKeyword Exists;
        public const string NodeName = "IfExists";
        [ExcludeFromCodeCoverage]
        internal TSqlIfExists(SqlKeyword @if, SqlKeyword exists) : this(MemberValidation(@if, exists) ? @if : null, exists, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @if, SqlKeyword exists) {
            // If is checked first, so when both are null the exception names "If".
            var wrongMember =
#region DefaultMemberValidation
#region Members
                @if == null ? "If" : 
                exists == null ? "Exists" :
            #endregion
                null;
#endregion
#region Throw
            if(wrongMember != null) {
                throw new ArgumentNullException(wrongMember, "TSqlIfExists must not contain null members.");
            }
#endregion
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlIfExists(SqlKeyword @if, SqlKeyword exists, int __filler) : base(0){
            this.If = @if;
            this.Exists = exists;
            #region CustomConstructorAssignments
            #endregion
        }
        /// <summary>
        /// Validating variant that also takes a source location; the protected location constructor
        /// it calls passes false, so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIfExists(SqlKeyword @if, SqlKeyword exists, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, exists) ? @if : null, exists) { }
        [ExcludeFromCodeCoverage]
        protected TSqlIfExists(ref LocationInfo locationInfo, SqlKeyword @if, SqlKeyword exists) : base(ref locationInfo, false) {
            this.If = @if;
            this.Exists = exists;
            #region CustomConstructorAssignments
            #endregion
        }
        /// <summary>
        /// Error constructors leave If and Exists null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIfExists(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlIfExists(Sequence<PlainAtom> text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlIfExists(ref LocationInfo locationInfo) : base(ref locationInfo, true) {

        }
        [ExcludeFromCodeCoverage]
        protected TSqlIfExists(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.IfExists; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(this.If);
                case 1: return slot.Fill(this.Exists);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        //Serializer ID
        const long uniqueKey = 639276723842501998;
        /// <summary>
        /// Exported for MEF discovery; Key ties written data to this node type, and WriteChildren
        /// and CreateObject must keep the same order.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlIfExists> {
            public override long Key { get { return TSqlIfExists.uniqueKey; } }
            protected override void WriteChildren(TSqlIfExists node, SerializerContext ctx) {
                ctx.Write(node.If);
                ctx.Write(node.Exists);
            }
            protected override TSqlIfExists CreateObject(SerializerContext ctx) {
                return new TSqlIfExists((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
       [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIfExists> {
            /// <summary>
            /// There are no members to track: the builder only carries Origin and the comments from
            /// its base.
            /// </summary>
            public Builder(TSqlIfExists origin = null) : base(origin) {
            }
            public override int TypeId { get { return TSqlConstants.IfExists; } }
            protected override TSqlIfExists BuildImpl() {
                // Copy takes no child arguments, so a build from an origin yields a node from the
                // same keywords; without an origin, TSqlEmit.IfExists builds it from the comments
                // alone.
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                else {
                    try {
                        return TSqlEmit.Instance.IfExists(Comments);
                    } catch(ArgumentNullException inner) {
                        throw GetMissingMemberException(inner);
                    }
                }
            }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIfExists, TSqlIfExists.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlIfExists, Builder> {
            protected override TSqlIfExists CreateErrorNode(ref LocationInfo location) {
                return new TSqlIfExists(ref location);
            }
            protected override TSqlIfExists CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlIfExists(text);
            }
            public override TSqlIfExists.Builder CreateBuilder(TSqlIfExists node) {
                return new TSqlIfExists.Builder(node);
            }
        }
        #region Copy
        /// <summary>
        /// Only the tracker can be chosen; the new node is created from the current If and Exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIfExists
        Copy(
            ICopyTrackerTokenSource trackerTokenSource = default ) {
            var result = TSqlEmit.Instance.CreateIfExists(
                If,
                Exists
                #region AdditionalCopyArgs
                #endregion
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TSqlEmit.Instance.CreateIfExists(  
                ctx.Apply(this.If),
                ctx.Apply(this.Exists)
                #region AdditionalReplacements
                #endregion
            );
        #endregion
#region Infrastructure
#endregion
    } //TSqlIfExists
#endregion
#endregion
}
