/*
 * Defines the syntax node for the SQL NULL statement, whose only child is the Null keyword.
 * Internal constructors reject a null keyword before chaining to protected constructors that only
 * assign it, while error constructors leave it unset. The child is exposed as slot 0, written and
 * read by the nested Serializer, and rebuilt by Copy and Replace through SqlEmit. The Builder
 * stores no child of its own: it either copies its origin or asks SqlEmit for a new statement
 * carrying only the builder's comments.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;

    /// <summary>
    /// Represents a null statement grammar element.
    /// </summary>
    [Category("Statement", true, false), GrammarElement("NULL", true, false)]
    public class SqlNullStatement : SqlStat, ISqlTopLevelStatement
    {
        public readonly SqlKeyword Null;

        public const string NodeName = "NullStatement";

        private const long uniqueKey = 639276723486317609L;

        #region Factory

        /// <summary>
        /// The conditional only runs MemberValidation first. That method returns true or throws, so
        /// the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNullStatement(SqlKeyword @null) : 
            this(MemberValidation(@null) ? @null : null, 0)
        {            
        }

        /// <summary>
        /// Throws ArgumentNullException with the parameter name "Null" when the keyword is missing;
        /// otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword @null)
        {
            var name =   @null == null                        ? "Null"
                       : null;
            if (name != null)
                throw new ArgumentNullException(name, $"SqlNullStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation; the int parameter only separates this overload from the
        /// others, and the Serializer reads through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullStatement(SqlKeyword @null, int __filler) : 
            base(0)
        {
            this.Null = @null;
        }

        /// <summary>
        /// Validates the keyword, then keeps the source location and marks the node as non-error
        /// through the protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNullStatement(SqlKeyword @null, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(@null) ? @null : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullStatement(ref LocationInfo locationInfo, SqlKeyword @null) : 
            base(ref locationInfo, false)
        {
            this.Null = @null;
        }

        /// <summary>
        /// This constructor and the following ones build error or base-only nodes and leave Null
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullStatement(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNullStatement(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNullStatement(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullStatement(PlainAtom node) : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NullStatement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, and any other index throws, which matches SlotCount 1.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Null);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNullStatement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNullStatement, Builder>
        {
            protected override SqlNullStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNullStatement(ref location);
            }

            protected override SqlNullStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNullStatement(text);
            }

            public override Builder CreateBuilder(SqlNullStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))] // make compositional
        new internal class Serializer : Compound.CompoundSerializer<SqlNullStatement>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the single child; CreateObject reads it back from the same position, without
            /// a null check.
            /// </summary>
            protected override void WriteChildren(SqlNullStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Null          );
            }
            protected override SqlNullStatement CreateObject(SerializerContext ctx)
            {
                return new SqlNullStatement(
                (SqlKeyword)ctx.Read(),
                0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Emits a new statement with the same keyword and registers it with TrackCopy. There is no
        /// child to replace, so only a tracker token source can be passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNullStatement Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateNullStatement(
                            this.Null);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to the keyword and emits a new statement from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNullStatement(
                    ctx.Apply(this.Null));
        }

        /// <summary>
        /// Represents the mutable version of SqlNullStatement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlNullStatement>
        {
            public Builder(SqlNullStatement origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.NullStatement; } }

            /// <summary>
            /// Creates a node from the current state of the builder.
            /// Does not perform child parent check.
            /// If the node had never been built before, then allocates a whole new node.
            /// If the node had been built before, then it performs a semantic copy using the given origin.
            /// </summary>
            protected override SqlNullStatement BuildImpl()
            {
                // With an origin, the build is a tracked copy of it, because the builder holds no
                // changed child to apply.
                if (this.Origin != null)
                {
                    var node = this.Origin;
                    return node.Copy(this.CopyTrackerToken);
                }
                try
                {
                    var env = SqlEmit.Instance;
                    // Without an origin, SqlEmit supplies the statement from the builder's
                    // comments alone, and a missing-member ArgumentNullException is rethrown
                    // through the base.
                    return env.NullStatement(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
