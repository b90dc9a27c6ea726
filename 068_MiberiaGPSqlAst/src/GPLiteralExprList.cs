/*
 * Immutable syntax tree node for a parenthesized, comma-separated list of SQL expressions, held as
 * Lpar, a Sequence of SqlExpr separated by SqlComma, and Rpar. Builder lets only the expression
 * list change. It either copies its origin or emits a fresh node through
 * GPEmit.Instance.LiteralExprList. Copy and Replace rebuild through
 * GPEmit.Instance.CreateLiteralExprList, and GetSlot and the nested Serializer expose and store
 * the three children in the same order. The public-facing constructors check all three children
 * for null before anything is assigned; the overload with a trailing int does not.
 */
namespace Miberia.GP.Sql.Ast
{
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using AstBaseBuilder = global::Zenletia.Common.AST.BaseBuilder;

    /// <content>
    /// Syntax tree node definition for: LiteralExprList.
    /// </content>
    public class GPLiteralExprList : GPCompound
    {
        /// <summary>Unique type name for this node type</summary>
        public const string NodeName = "LiteralExprList";

        /// <summary>
        /// Returned by the nested Serializer as Key for this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723827955915L;

        #region NodeMembers
        /// <summary>
        /// Direct children in this node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        /// <summary>
        /// Required. It holds the expressions together with the SqlComma separators between them.
        /// </summary>
        public readonly Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> LiteralList;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        #endregion

        #region FactoryAndBuilder
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPLiteralExprList, GPLiteralExprList.Builder>
        {
            /// <inheritdoc />
            protected override GPLiteralExprList CreateErrorNode(ref LocationInfo location)
            {
                // Error node from a location only. The base receives isError: true and no child is
                // assigned.
                return new GPLiteralExprList(ref location);
            }

            /// <inheritdoc />
            protected override GPLiteralExprList CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node that keeps the unparsed text atoms instead of children.
                return new GPLiteralExprList(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(GPLiteralExprList node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Gets the node factory instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<GPLiteralExprList, GPLiteralExprList.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Node class builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPLiteralExprList>
        {
            /// <summary>
            /// Last assigned list, or the origin's list. When literalListBuilder exists, BuildImpl
            /// builds from it instead.
            /// </summary>
            private Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList;
            private SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalListBuilder;

            /// <summary>
            /// Creates a new builder, optionally initialized with data from given node.
            /// </summary>
            public Builder(GPLiteralExprList origin = null)
                : base(origin)
            {
                // Lpar and Rpar are not held by the builder. With an origin they come back through
                // Origin.Copy.
                if (origin != null)
                {
                    this.literalList = origin.LiteralList;
                }
            }

            /// <inheritdoc />
            public override int TypeId
            {
                get { return GPConstants.LiteralExprList; }
            }

            /// <summary>
            /// Direct children in this node.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> LiteralListBuilder
            {
                // Created lazily from the current literalList, so edits start from that list
                // rather than from an empty one.
                get { return this.literalListBuilder ?? (this.literalListBuilder = base.CreateSequenceBuilder(this.literalList)); }
            }

            /// <summary>
            /// Direct children in this node.
            /// </summary>
            public Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> LiteralList
            {
                get { return this.literalList; }
                // Discarding the sequence builder makes the assigned list win. Otherwise BuildImpl
                // would still build from the earlier builder.
                set { this.literalList = value; base.SetModified(); this.literalListBuilder = null; }
            }

            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override GPLiteralExprList BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Rebuilds from the origin, keeping its parentheses and replacing only the
                    // list.
                    return Origin.Copy(literalList: literalListBuilder?.Build() ?? literalList, trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Only the list and comments are supplied for a fresh node. An
                    // ArgumentNullException from the emitter, for example for a list never set,
                    // becomes a missing-member exception.
                    return GPEmit.Instance.LiteralExprList(literalList: literalListBuilder?.Build() ?? literalList, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Validates before chaining to the unvalidated constructor. The null branch is never
        /// taken, because MemberValidation throws instead of returning false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPLiteralExprList(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(MemberValidation(lpar, literalList, rpar) ? lpar : null, literalList, rpar, 0)
        {
        }

        /// <summary>
        /// Verifies no child is null, throw <see cref="ArgumentNullException"/> otherwise.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Checks in order Lpar, LiteralList, Rpar and reports the first null. With LiteralList
            // and Rpar both null, the parameter name is LiteralList.
            string nullName =
                lpar == null ? "Lpar" :
                literalList == null ? "LiteralList" :
                rpar == null ? "Rpar" : null;

            if (nullName != null)
            {
                throw new ArgumentNullException(nullName, "GPLiteralExprList must not contain null members.");
            }
            // Returns true so constructor initializers can use it in a conditional expression.
            return true;
        }

        /// <summary>
        /// Assigns children with no null check. The trailing int only selects this overload, which
        /// the Serializer uses.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPLiteralExprList(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.LiteralList = literalList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the location-free overload, but it keeps location info.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPLiteralExprList(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, literalList, rpar) ? lpar : null, literalList, rpar)
        {
        }

        /// <summary>
        /// Non-error node with location; children are stored as passed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPLiteralExprList(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Lpar = lpar;
            this.LiteralList = literalList;
            this.Rpar = rpar;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPLiteralExprList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPLiteralExprList(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always an error node with no children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPLiteralExprList(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPLiteralExprList(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.LiteralExprList; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must agree with SlotCount and the Serializer. Index 1 fills from the
            // sequence, and index 3 or more throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return LiteralList.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 3; }
        }

        #region Copy
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPLiteralExprList Copy(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> literalList = default(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null, the default, keeps the current list. Lpar and Rpar are always reused
            // from this node.
            var res = GPEmit.Instance.CreateLiteralExprList(
                lpar: this.Lpar,
                literalList: literalList ?? this.LiteralList,
                rpar: this.Rpar
            );

            // Tracking runs after creation because it needs the new node res.
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, parentheses included, passes through ctx.Apply, so replacements inside
            // the list appear in the rebuilt node.
            return GPEmit.Instance.CreateLiteralExprList(
                lpar: ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar),
                literalList: ctx.Apply<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(this.LiteralList),
                rpar: ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar)
            );
        }

        #region Serialization
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<global::Miberia.GP.Sql.Ast.GPLiteralExprList>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(global::Miberia.GP.Sql.Ast.GPLiteralExprList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Lpar, list, Rpar.
                ctx.Write(node.Lpar);
                node.LiteralList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override global::Miberia.GP.Sql.Ast.GPLiteralExprList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the written order and uses the unvalidated constructor, so a stored
                // node is rebuilt as written.
                return new global::Miberia.GP.Sql.Ast.GPLiteralExprList((global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
    }
}
