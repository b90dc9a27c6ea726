/*
 * Represents the fixed DROP DEFAULT clause of an alter-column action as an immutable AST node
 * holding its two keywords. Internal constructors throw ArgumentNullException when either keyword
 * is null, then chain to protected constructors that only assign fields; the serializer also calls
 * those directly. GetSlot and the serializer both handle the keywords in the order DROP then
 * DEFAULT. The Builder carries no members of its own, so a build either copies the origin or asks
 * SqlEmit for a new clause with only the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// SqlAlterDropColumnDefaultClause [internal]
    /// : DROP DEFAULT
    /// </summary>
    public class SqlAlterDropColumnDefaultClause: SqlCompound {
        /// <summary>
        /// Required, and checked before Default in MemberValidation.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Default;

        public const string NodeName = "AlterDropColumnDefaultClause";

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private static NodeFactory factory;

        /// <summary>
        /// The conditional only runs MemberValidation in the initializer; because it throws or
        /// returns true, the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterDropColumnDefaultClause(SqlKeyword drop, SqlKeyword @default):this(
                    MemberValidation(drop, @default)? drop: null, @default, 0) 
        {

        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword @default)
        {
            var  __memberValidationResult = drop == null? "Drop": @default == null? "Default": null;
            if (__memberValidationResult != null) {
                throw new ArgumentNullException(__memberValidationResult, "SqlAlterDropColumnDefaultClause must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterDropColumnDefaultClause(SqlKeyword drop, SqlKeyword @default, int __filler):base(0) {
            this.Drop = drop;
            this.Default = @default;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then records the source location
        /// through the protected overload with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterDropColumnDefaultClause(SqlKeyword drop, SqlKeyword @default, ref LocationInfo locationInfo):this(
                    ref locationInfo, MemberValidation(drop, @default)? drop: null, @default) 
        {

        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterDropColumnDefaultClause(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword @default):base(ref locationInfo, false){
            this.Drop = drop;
            this.Default = @default;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterDropColumnDefaultClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterDropColumnDefaultClause(Sequence<PlainAtom> text): base(text) 
        {

        }


        [ExcludeFromCodeCoverage]
        protected internal SqlAlterDropColumnDefaultClause(ref LocationInfo locationInfo): base(ref locationInfo, true) 
        {

        }


        [ExcludeFromCodeCoverage]
        protected SqlAlterDropColumnDefaultClause(PlainAtom node):base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterDropColumnDefaultClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only two slots: any index other than 0 or 1 throws, which matches SlotCount.
            switch (index) {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Default);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterDropColumnDefaultClause, Builder> Factory { 
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        class NodeFactory: Factory<SqlAlterDropColumnDefaultClause, Builder> { 
            protected override SqlAlterDropColumnDefaultClause CreateErrorNode(ref LocationInfo location) {
                return new SqlAlterDropColumnDefaultClause(ref location);
            }

            protected override SqlAlterDropColumnDefaultClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlAlterDropColumnDefaultClause(text);
            }

            public override Builder CreateBuilder(SqlAlterDropColumnDefaultClause node) { 
                return new Builder(node);
            }
        }

        const long uniqueKey = 639276723485084106L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        internal class Serializer: CompoundSerializer<SqlAlterDropColumnDefaultClause> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Drop is written before Default, and CreateObject reads them back in that same order.
            /// </summary>
            protected override void WriteChildren(SqlAlterDropColumnDefaultClause node, SerializerContext ctx){
                ctx.Write(node.Drop);
                ctx.Write(node.Default);
            }

            protected override SqlAlterDropColumnDefaultClause CreateObject(SerializerContext ctx){
                // Goes through the unvalidated constructor, so deserialized keywords get no null
                // check.
                return new SqlAlterDropColumnDefaultClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Builder class for SqlAlterDropColumnDefaultClause
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterDropColumnDefaultClause> {

            /// <summary>
            /// Takes no member values because both keywords are fixed by the grammar.
            /// </summary>
            public Builder(SqlAlterDropColumnDefaultClause origin = null) : base(origin) {
            }

            public override int TypeId { get { return SqlConstants.AlterDropColumnDefaultClause; } }

            protected override SqlAlterDropColumnDefaultClause BuildImpl() {
                if (this.Origin != null) {
                    // With an origin, the build is a plain copy that keeps both keyword instances.
                    return this.Origin.Copy(CopyTrackerToken);
                }
                
                try
                {
                    // Only the comments are passed; any ArgumentNullException raised here is
                    // rewrapped as a missing-member error.
                    return SqlEmit.Instance.AlterDropColumnDefaultClause(Comments
);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Copies the current SqlAlterDropColumnDefaultClause instance replacing members with the provided values and registering the copy with the source tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterDropColumnDefaultClause Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            // Reuses the existing keyword instances, then registers the new node with the tracker
            // source.
            var newNode = SqlEmit.Instance.CreateAlterDropColumnDefaultClause(this.Drop, this.Default);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs the replacer over each keyword and builds a new clause from the results.
            return SqlEmit.Instance.CreateAlterDropColumnDefaultClause(ctx.Apply(this.Drop), ctx.Apply(this.Default));
        }
    }
}
