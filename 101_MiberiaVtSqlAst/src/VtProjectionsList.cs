/*
 * Defines an AST node that holds a keyword and a column name list, together with the parts the
 * node framework relies on: constructors for valid and error nodes, positional slot access, a
 * cached factory, a serializer, a mutable builder, and copy and replace operations. The internal
 * constructors reject null children and then hand off to protected constructors that only store
 * them. The serializer and the other protected overloads skip that check. The builder tracks only
 * the column list, so the keyword comes from the origin node when copying and is not passed at all
 * when a node is built from scratch.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using static System.String;
    using Miberia.Vt.Sql.Ast;

    /// <summary>
    /// VtProjectionsList
    /// </summary>
    public partial class VtProjectionsList : VtProjectionsOption
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "ProjectionsList";
        /// <summary>
        /// The Projections
        /// </summary>
        public readonly VtKeyword Projections;
        /// <summary>
        /// The ProjectionsList
        /// </summary>
        public readonly SqlColumnNameList ProjectionsList;
		#region Constructors
		/// <summary>
		/// Validation runs inside the constructor initializer, so a null child throws
		/// ArgumentNullException before the base constructor runs. MemberValidation either returns
		/// true or throws, so the conditional always passes projections through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtProjectionsList(VtKeyword projections, SqlColumnNameList projectionsList)
            : this(MemberValidation(projections, projectionsList) ? projections : null, projectionsList, 0)
        {
        }
		/// <summary>
		/// Projections is checked first, so when both children are null the exception names
		/// Projections. A null list is reported under NodeName, whose value here is
		/// "ProjectionsList".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword projections, SqlColumnNameList projectionsList)
        {
            var invalidMember = projections is null ? "Projections" : projectionsList is null ? NodeName : null;
            if (invalidMember != null)
                throw new ArgumentNullException(invalidMember, "VtProjectionsList must not contain null members.");
            return true;
        }

		/// <summary>
		/// Stores the children without checking them. The int parameter only selects this overload
		/// and its value is never read. The serializer uses this path, so deserialized nodes are
		/// not null-checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsList(VtKeyword projections, SqlColumnNameList projectionsList, int __filler)
            : base(0)
        {
            Projections = projections;
            ProjectionsList = projectionsList;
        }
		/// <summary>
		/// Applies the same validation as the plain internal overload but also records a source
		/// location, and the node is created with the error flag set to false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtProjectionsList(VtKeyword projections, SqlColumnNameList projectionsList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(projections, projectionsList) ? projections : null, projectionsList)
        {
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsList(ref LocationInfo locationInfo, VtKeyword projections, SqlColumnNameList projectionsList)
            : base(ref locationInfo, false)
        {
            Projections = projections;
            ProjectionsList = projectionsList;
        }
		/// <summary>
		/// Passes the caller's error flag to the base and leaves both children null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
		/// <summary>
		/// Used by the factory to make an error node from raw text; both children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtProjectionsList(Sequence<PlainAtom> text)
            : base(text)
        {
        }
		/// <summary>
		/// Creates an error node at a location: the error flag is always true and both children
		/// stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtProjectionsList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsList(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Queries
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.ProjectionsList;
		/// <summary>
		/// Exposes children by position for generic traversal: 0 is the keyword and 1 is the column
		/// list, and any other index throws. These cases must stay in step with SlotCount.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Projections);

                case 1:
                    return slot.Fill(ProjectionsList);
            }
            throw new ArgumentException("Index out of bounds");
        }
		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
		#endregion

        #region Factory
		/// <summary>
		/// Created on first access and then reused from the static field below.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<VtProjectionsList, VtProjectionsList.Builder> Factory => factory ??= new NodeFactory();
        private static NodeFactory factory;
		/// <summary>
		/// Gives generic code a way to create error nodes and builders for this node type without
		/// naming the constructors.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtProjectionsList, VtProjectionsList.Builder>
        {
            protected override VtProjectionsList CreateErrorNode(ref LocationInfo location)
            {
                return new VtProjectionsList(ref location);
            }

            protected override VtProjectionsList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtProjectionsList(text);
            }

            public override VtProjectionsList.Builder CreateBuilder(VtProjectionsList node)
            {
                return new VtProjectionsList.Builder(node);
            }
        }
		#endregion

        #region Serialization
		/// <summary>
		/// The MEF Export attribute publishes this class as an ISerializerDelegate, so composition
		/// can pick it up by that contract.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtProjectionsList>
        {
            /// <summary>
            /// Returned as Key; each serializer in this document uses a different value.
            /// </summary>
            const long uniqueKey = 639276723730796743L;

            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the keyword and then the list. CreateObject reads them back in that same
            /// order, so the two methods must always change together.
            /// </summary>
            protected override void WriteChildren(VtProjectionsList node, SerializerContext ctx)
            {
                ctx.Write(node.Projections);
                ctx.Write(node.ProjectionsList);
            }

            protected override VtProjectionsList CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler overload, so any value read back is stored as is,
                // including null.
                return new VtProjectionsList((VtKeyword)ctx.Read(), (SqlColumnNameList)ctx.Read(), 0);
            }
        }
		#endregion

        #region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtProjectionsList>
        {
            /// <summary>
            /// Only the column list can be edited; the builder has no member for the Projections
            /// keyword.
            /// </summary>
            private Member<SqlColumnNameList> projectionsList;

            /// <summary>
            /// When an origin is given, the builder starts from that node's list, so building
            /// without edits reproduces the same list.
            /// </summary>
            public Builder(VtProjectionsList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    projectionsList.Value = origin.ProjectionsList;
                }
            }
            public override int TypeId => VtConstants.ProjectionsList;
            public SqlColumnNameList ProjectionsList
            {
                get { return projectionsList.Value; }
                // Null is rejected when it is assigned rather than later at Build.
                set { projectionsList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ProjectionsList value can't be null."), this); }
            }
            public TBuilder GetProjectionsListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref projectionsList);
            /// <summary>
            /// Convenience overload that uses the list type's own factory.
            /// </summary>
            public SqlColumnNameList.Builder GetProjectionsListBuilder()
                => GetProjectionsListBuilder(SqlColumnNameList.Factory);
            public void SetProjectionsListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameList
                => projectionsList.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's own member.
            /// </summary>
            public MemberProxy<SqlColumnNameList> GetProjectionsListSlot()
                => CreateMemberProxy(this, static (VtProjectionsList.Builder builder) => ref builder.projectionsList);

            /// <summary>
            /// A pending child builder takes priority over a stored value. With an origin, Copy
            /// keeps the origin's keyword and replaces only the list. Without an origin, VtEmit
            /// creates the node from the list and the builder's Comments.
            /// </summary>
            protected override VtProjectionsList BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(projectionsList.Builder?.Build() ?? projectionsList.Value, CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.ProjectionsList(projectionsList.Builder?.Build() ?? projectionsList.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts a null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
		#endregion

        #region Copying
		/// <summary>
		/// A null argument means "keep the current list", so Copy cannot clear it, and the keyword
		/// is always the existing one. TrackCopy receives both the new node and the optional token
		/// source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public VtProjectionsList Copy(
            SqlColumnNameList projectionsList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = VtEmit.Instance.CreateProjectionsList(Projections, projectionsList ?? ProjectionsList);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
		/// <summary>
		/// Applies the replacer to each child in turn and builds a new node from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateProjectionsList(ctx.Apply(Projections), ctx.Apply(ProjectionsList));
        }
        #endregion
    }
}
