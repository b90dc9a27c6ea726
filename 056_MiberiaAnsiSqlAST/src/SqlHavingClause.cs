/*
 * Defines the immutable syntax-tree node for a HAVING clause: the HAVING keyword followed by a
 * comma-separated sequence of expressions. Nodes come from validating constructors, from
 * non-validating constructors used by deserialization, or as error nodes from a location or raw
 * text. Its Builder edits only the conditions. It rebuilds an existing node through Copy, keeping
 * its keyword, or asks SqlEmit.Instance for a new one. Slot order, serializer write order and read
 * order are all Having, then Conditions.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;


    /// <summary>
    /// Provides a standard SqlHavingClause node implementation.
    /// </summary>
    [Category("Query", true, false)]
    [GrammarElement("HAVING", true, false)]
    public class SqlHavingClause : SqlSelectBodyClause, SnowFlake.Common.Script.Ast.IScriptLineageRelation
    {
        /// <summary>
        /// Reports this clause to lineage consumers as the SelectHaving relation.
        /// </summary>
        public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.SelectHaving;

        /// <summary>
        /// Calls MemberValidation inside the chaining expression, so a null member throws before
        /// any field is set. The trailing 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlHavingClause(
            SqlKeyword having,
            Sequence<SqlExpr, SqlComma> conditions)
            :this((MemberValidation(having, conditions)) ? having : null, conditions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword having,
            Sequence<SqlExpr, SqlComma> conditions)
        {
            // Checks Having before Conditions and names only the first null one. If both are null,
            // the exception names "Having".
            string _nullMember = (having == null) ? "Having" : ( (conditions == null) ? "Conditions" : null );
            if (_nullMember != null)
            {
                throw new ArgumentNullException(_nullMember, "SqlHavingClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload. It assigns without validation and is
        /// used by the serializer's CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlHavingClause(
            SqlKeyword having,
            Sequence<SqlExpr, SqlComma> conditions,
            int __filler)
            : base(0)
        {
            Having = having;
            Conditions = conditions;
        }

        [ExcludeFromCodeCoverage]
        internal SqlHavingClause(
            SqlKeyword having,
            Sequence<SqlExpr, SqlComma> conditions,
            ref LocationInfo locationInfo)
            :this(ref locationInfo, (MemberValidation(having, conditions)) ? having : null, conditions)
        {
        }

        /// <summary>
        /// Passes false as the error flag after validation by the public location-taking
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlHavingClause(
            ref LocationInfo locationInfo,
            SqlKeyword having,
            Sequence<SqlExpr, SqlComma> conditions)
            : base(ref locationInfo, false)
        {
            Having = having;
            Conditions = conditions;
        }

        /// <summary>
        /// Assigns no members; Having and Conditions keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlHavingClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlHavingClause(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node from a location with the error flag set; the factory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlHavingClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlHavingClause(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.HavingClause; } } 

        /// <summary>
        /// Index 0 is the keyword and index 1 is the conditions sequence, which fills the slot
        /// itself. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Having);
                case 1: return Conditions.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlHavingClause, SqlHavingClause.Builder>
        {
            protected override SqlHavingClause CreateErrorNode(ref LocationInfo location) { return new SqlHavingClause(ref location); }

            protected override SqlHavingClause CreateErrorNode(Sequence<PlainAtom> text) { return new SqlHavingClause(text); }

            public override Builder CreateBuilder(SqlHavingClause node) { return new Builder(node); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created lazily on first access without locking. NodeFactory has no fields, so a
        /// duplicate instance from a race behaves the same.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlHavingClause, SqlHavingClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data, so it must stay
        /// distinct from the other node keys.
        /// </summary>
        private const long uniqueKey = 639276723486285974L;

        /// <summary>
        /// Provides a SqlHavingClause builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlHavingClause>
        {
            /// <summary>
            /// Only Conditions is copied from the origin. The HAVING keyword is never edited
            /// through the builder.
            /// </summary>
            public Builder(SqlHavingClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.conditions = origin.Conditions;
                }
            }

            public override int TypeId { get { return SqlConstants.HavingClause; } }

            #region Optional member builders

            private Sequence<SqlExpr, SqlComma> conditions;
            private SequenceBuilder<SqlExpr, SqlComma> conditionsBuilder;

            public SequenceBuilder<SqlExpr, SqlComma> ConditionsBuilder
            {
                // Builds the sequence builder lazily from the current conditions. Once it exists,
                // its result wins at build time.
                get { return conditionsBuilder ?? (conditionsBuilder = this.CreateSequenceBuilder<SqlExpr, SqlComma>(conditions)); }
            }

            public Sequence<SqlExpr, SqlComma> Conditions
            {
                get { return conditions;}
                // Discards any existing sequence builder, so edits made through an earlier
                // ConditionsBuilder are lost in favour of the new value.
                set { conditions = value; SetModified(); conditionsBuilder = null; }
            }

            #endregion

            /// <summary>
            /// With an origin, Copy keeps the origin's keyword and replaces the conditions. Without
            /// one, SqlEmit.HavingClause gets the conditions and comments, and a null-member
            /// failure becomes a missing-member exception.
            /// </summary>
            protected override SqlHavingClause BuildImpl()
            {
                if (Origin != null)
                {
                    // If neither the builder nor the field holds conditions, null is passed and
                    // Copy keeps the origin's conditions.
                    return Origin.Copy(
                        conditions: conditionsBuilder?.Build() ?? conditions,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.HavingClause(
                        conditions: conditionsBuilder?.Build() ?? conditions,
                        comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #region Serializer

        /// <summary>
        /// Provides a serializer for SqlHavingClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlHavingClause>
        {
            public override long Key { get { return SqlHavingClause.uniqueKey; } }

            protected override void WriteChildren(SqlHavingClause node, SerializerContext ctx)
            {
                ctx.Write(node.Having);
                node.Conditions.Serialize(ctx);
            }

            protected override SqlHavingClause CreateObject(SerializerContext ctx)
            {
                // The keyword is read before the sequence, matching WriteChildren, and the
                // trailing 0 skips validation.
                return new SqlHavingClause((SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
            }
        }

        #endregion

        /// <summary>
        /// A null conditions argument keeps the current conditions. The keyword is always carried
        /// over, and the copy is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlHavingClause Copy(
            Sequence<SqlExpr, SqlComma> conditions = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateHavingClause(
                having: this.Having,
                conditions: conditions ?? this.Conditions);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes both children through the replacer context and creates a fresh node from the
            // results.
            return SqlEmit.Instance.CreateHavingClause(
                having: ctx.Apply<SqlKeyword>(Having),
                conditions: ctx.Apply<SqlExpr, SqlComma>(Conditions));
        }

        public const string NodeName = "HavingClause";

        public readonly SqlKeyword Having;

        /// <summary>
        /// Filter expressions with their comma separators, in source order.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Conditions;
    }
}
