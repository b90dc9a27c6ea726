#pragma warning disable
#region Usings
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
#endregion
#pragma warning restore
namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents an ORACLE <c>RowNoRowDependenciesClause</c> AST node.
    /// </summary>
    public class OraRowNoRowDependenciesClause : OraClause
    {
        /// <summary>
        /// Gets the <see cref="OraRowNoRowDependenciesKeyword"/>, a keyword representing the row dependency tracking preference of a table in ORACLE.
        /// </summary>
        public readonly OraRowNoRowDependenciesKeyword Keyword;

        /// <summary>
        /// Name under which this node type is known; it is separate from the numeric id returned by
        /// AstType.
        /// </summary>
        public const string NodeName = "RowNoRowDependenciesClause";

        /// <summary>
        /// Serializer key for this node type. It must stay the same for written data to remain
        /// readable.
        /// </summary>
        private const long uniqueKey = 639276723778368965L;

    #region AST Constructors
    #region No Location Constructors

        /// <summary>
        /// Constructs an instance of type <see cref="OraRowNoRowDependenciesClause"/>.
        /// </summary>
        /// <param name="keyword">The <see cref="OraRowNoRowDependenciesKeyword"/> instance that represents the row dependency tracking preference of a table in ORACLE.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraRowNoRowDependenciesClause(OraRowNoRowDependenciesKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Returns true only so it can be used inside a constructor initializer, where it throws
        /// before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraRowNoRowDependenciesKeyword keyword)
        {
            // The member name becomes the ArgumentNullException parameter name, which builders use
            // to say which member is missing.
            string propKeyword = keyword is null ? "Keyword" : null;

            if (propKeyword != null)
            {
                throw new System.ArgumentNullException(propKeyword,
                    "OraRowNoRowDependenciesClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the others. This path skips
        /// validation and is used by the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRowNoRowDependenciesClause(OraRowNoRowDependenciesKeyword keyword, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
        }
    #endregion
    #region With Location Constructors
        /// <summary>
        /// Constructs an instance of type <see cref="OraRowNoRowDependenciesClause"/>.
        /// </summary>
        /// <param name="keyword">The <see cref="OraRowNoRowDependenciesKeyword"/> instance that represents the row dependency tracking preference of a table in ORACLE.
        /// </param>
        /// <param name="locationInfo">Information relative to the location of
        /// the node in a source code document.</param>
        [ExcludeFromCodeCoverage]
        internal OraRowNoRowDependenciesClause(OraRowNoRowDependenciesKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        /// <summary>
        /// The parameter order differs from the internal overload, so this protected one skips
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRowNoRowDependenciesClause(ref LocationInfo locationInfo, OraRowNoRowDependenciesKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Lets derived types build a located node without a keyword, marked as an error or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRowNoRowDependenciesClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
    #endregion
    #region Error Constructors
        /// <summary>
        /// Error node made from unparsed text; Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRowNoRowDependenciesClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node with only a location; Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRowNoRowDependenciesClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
    #endregion

        [ExcludeFromCodeCoverage]
        protected OraRowNoRowDependenciesClause(PlainAtom node)
            : base(node)
        { }
    #endregion

        /// <summary>
        /// Numeric type id, which must match the Builder's TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return OraConstants.RowNoRowDependenciesClause;
        }}

        /// <summary>
        /// Exactly one child, in slot 0. Other indexes throw, matching a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Keyword);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
              get { return 1; }
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRowNoRowDependenciesClause, OraRowNoRowDependenciesClause.Builder>
        {
            protected override OraRowNoRowDependenciesClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraRowNoRowDependenciesClause(ref location);
            }

            protected override OraRowNoRowDependenciesClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRowNoRowDependenciesClause(text);
            }

            public override OraRowNoRowDependenciesClause.Builder CreateBuilder(OraRowNoRowDependenciesClause node)
            {
                return new OraRowNoRowDependenciesClause.Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Gets a <see cref="Factory"/> to <see cref="OraRowNoRowDependenciesClause">OraRowNoRowDependenciesClause</see> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraRowNoRowDependenciesClause, OraRowNoRowDependenciesClause.Builder> Factory
        {
            // Lazy creation without a lock. Concurrent first calls may each create a factory, and
            // the last one written is kept.
            get { return factory ?? (factory = new OraRowNoRowDependenciesClause.NodeFactory()); }
        }
        #endregion
        #region Duplication
        /// <summary>
        /// Gets a newly created <see cref="OraRowNoRowDependenciesClause"/> whose values match those of this node, but with
        ///  the possibility of being updated in different ways.
        /// </summary>
        /// <param name="keyword">A non-null <see cref="OraRowNoRowDependenciesKeyword"/>. If unspecified, this tree's <see cref="Keyword">Keyword</see> will be used.</param>
        /// <param name="trackerTokenSource">A optional token source for dynamic copy tracking.</param> <returns>A newly created <see cref="OraRowNoRowDependenciesClause"/>.</returns>/// <exception cref="ArgumentNullException"><paramref name="keyword"/> is <c>null</c>.</exception>
        [ExcludeFromCodeCoverage]
        public OraRowNoRowDependenciesClause Copy(OraRowNoRowDependenciesKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps the current one, so a copy can never drop it.
            OraRowNoRowDependenciesClause result = OraEmit.Instance.CreateRowNoRowDependenciesClause(
                (keyword is null ? this.Keyword : keyword)
            );
            // Copy tracking is recorded only once the new node exists.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        #region Context Persistence

        /// <summary>
        /// Exported through MEF so the serialization framework discovers this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<OraRowNoRowDependenciesClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraRowNoRowDependenciesClause node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override OraRowNoRowDependenciesClause CreateObject(SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them and uses the unvalidated
                // constructor.
                return new OraRowNoRowDependenciesClause((OraRowNoRowDependenciesKeyword) ctx.Read(), 0);
            }
        }
        #endregion

        #region Tree Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Builds a new node from the replaced keyword; this node itself is left unchanged.
            return OraEmit.Instance.CreateRowNoRowDependenciesClause(ctx.Apply(this.Keyword));
        }
        #endregion

        #region Builder
        /// <summary>
        /// Enables the creation of modified <see cref="OraRowNoRowDependenciesClause"/> instances via the <see cref="OraRowNoRowDependenciesClause.Builder.Build()"/> method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraRowNoRowDependenciesClause>
        {
            private OraRowNoRowDependenciesKeyword keyword;

            /// <summary>
            /// Creates a new <see cref="OraRowNoRowDependenciesClause.Builder"/> instance.
            /// </summary>
            /// <param name="origin">The node for which a builder must be created. If the argument is omited (or is <c>null</c>), then a new empty instance is created.</param>
            public Builder(OraRowNoRowDependenciesClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            #region Properties
            /// <summary>
            /// Gets the Id that helps identify the type of the node to build.
            /// </summary>
            public override int TypeId { get { return OraConstants.RowNoRowDependenciesClause; } }

            /// <summary>
            /// Gets or sets the value of the <see cref="OraRowNoRowDependenciesClause.Keyword">Keyword</see> member to be used when constructing the resulting instance.
            /// </summary>
            /// <remarks>The builders's <see cref="OraRowNoRowDependenciesClause.Builder.Keyword">Keyword</see> property must be non-null when <see cref="OraRowNoRowDependenciesClause.Builder.Build()"/> is called.</remarks>
            public OraRowNoRowDependenciesKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, null means
                    // "keep the origin's keyword".
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            #endregion

            protected override OraRowNoRowDependenciesClause BuildImpl()
            {
                if (Origin != null)
                {
                    // A null builder keyword makes Copy fall back to the origin's keyword.
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.RowNoRowDependenciesClause(
                            keyword
                        );
                    }
                    catch (ArgumentNullException x)
                    {
                        // Reports a missing keyword through the builder's own exception type.
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
        #endregion
    }
}
