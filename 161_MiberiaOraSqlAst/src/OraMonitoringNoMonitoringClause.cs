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
    /// Represents an ORACLE <c>MonitoringNoMonitoringClause</c> AST node.
    /// </summary>
    public class OraMonitoringNoMonitoringClause : OraClause
    {
        /// <summary>
        /// Gets the <see cref="OraMonitoringNoMonitoringKeyword"/>, a keyword representing the monitoring preference of a table in ORACLE.
        /// </summary>
        public readonly OraMonitoringNoMonitoringKeyword Keyword;

        /// <summary>
        /// Name under which this node type is known; it is separate from the numeric id returned by
        /// AstType.
        /// </summary>
        public const string NodeName = "MonitoringNoMonitoringClause";

        /// <summary>
        /// Serializer key for this node type. Each node type has its own value, and written data
        /// can only be read back if the key stays the same.
        /// </summary>
        private const long uniqueKey = 639276723778367837L;

    #region AST Constructors
    #region No Location Constructors

        /// <summary>
        /// Constructs an instance of type <see cref="OraMonitoringNoMonitoringClause"/>.
        /// </summary>
        /// <param name="keyword">The <see cref="OraMonitoringNoMonitoringKeyword"/> instance that represents the monitoring preference of a table in ORACLE.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraMonitoringNoMonitoringClause(OraMonitoringNoMonitoringKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Returns true only so it can sit inside a constructor initializer. Its real job is to
        /// throw before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraMonitoringNoMonitoringKeyword keyword)
        {
            // The member's name is passed to ArgumentNullException as the parameter name, so
            // builders can report which member is missing.
            string propKeyword = keyword is null ? "Keyword" : null;

            if (propKeyword != null)
            {
                throw new System.ArgumentNullException(propKeyword,
                    "OraMonitoringNoMonitoringClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int exists only to tell this overload apart from the public one. It skips
        /// validation, which lets the serializer and error paths assign the keyword without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMonitoringNoMonitoringClause(OraMonitoringNoMonitoringKeyword keyword, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
        }
    #endregion
    #region With Location Constructors
        /// <summary>
        /// Constructs an instance of type <see cref="OraMonitoringNoMonitoringClause"/>.
        /// </summary>
        /// <param name="keyword">The <see cref="OraMonitoringNoMonitoringKeyword"/> instance that represents the monitoring preference of a table in ORACLE.
        /// </param>
        /// <param name="locationInfo">Information relative to the location of
        /// the node in a source code document.</param>
        [ExcludeFromCodeCoverage]
        internal OraMonitoringNoMonitoringClause(OraMonitoringNoMonitoringKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        /// <summary>
        /// The parameter order is swapped relative to the internal overload, so this protected one
        /// bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMonitoringNoMonitoringClause(ref LocationInfo locationInfo, OraMonitoringNoMonitoringKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Lets derived types build a located node with no keyword, either marked as an error or
        /// not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMonitoringNoMonitoringClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
    #endregion
    #region Error Constructors
        /// <summary>
        /// Error node made from raw text that could not be parsed; Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraMonitoringNoMonitoringClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node that has only a location; Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraMonitoringNoMonitoringClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
    #endregion

        [ExcludeFromCodeCoverage]
        protected OraMonitoringNoMonitoringClause(PlainAtom node)
            : base(node)
        { }
    #endregion

        /// <summary>
        /// Numeric type id. It must match the Builder's TypeId so factories and builders agree on
        /// the node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return OraConstants.MonitoringNoMonitoringClause;
        }}

        /// <summary>
        /// Slot 0 is the only child. Any other index throws, which matches the SlotCount of 1.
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

        /// <summary>
        /// Factory used by the framework to produce error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraMonitoringNoMonitoringClause, OraMonitoringNoMonitoringClause.Builder>
        {
            protected override OraMonitoringNoMonitoringClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraMonitoringNoMonitoringClause(ref location);
            }

            protected override OraMonitoringNoMonitoringClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraMonitoringNoMonitoringClause(text);
            }

            public override OraMonitoringNoMonitoringClause.Builder CreateBuilder(OraMonitoringNoMonitoringClause node)
            {
                return new OraMonitoringNoMonitoringClause.Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Gets a <see cref="Factory"/> to <see cref="OraMonitoringNoMonitoringClause">OraMonitoringNoMonitoringClause</see> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraMonitoringNoMonitoringClause, OraMonitoringNoMonitoringClause.Builder> Factory
        {
            // Lazy creation without a lock. A race can build two factories, and the last one
            // written is kept.
            get { return factory ?? (factory = new OraMonitoringNoMonitoringClause.NodeFactory()); }
        }
        #endregion
        #region Duplication
        /// <summary>
        /// Gets a newly created <see cref="OraMonitoringNoMonitoringClause"/> whose values match those of this node, but with
        ///  the possibility of being updated in different ways.
        /// </summary>
        /// <param name="keyword">A non-null <see cref="OraMonitoringNoMonitoringKeyword"/>. If unspecified, this tree's <see cref="Keyword">Keyword</see> will be used.</param>
        /// <param name="trackerTokenSource">A optional token source for dynamic copy tracking.</param> <returns>A newly created <see cref="OraMonitoringNoMonitoringClause"/>.</returns>/// <exception cref="ArgumentNullException"><paramref name="keyword"/> is <c>null</c>.</exception>
        [ExcludeFromCodeCoverage]
        public OraMonitoringNoMonitoringClause Copy(OraMonitoringNoMonitoringKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current keyword", so Copy can never clear it.
            // Validation happens inside the emitter call.
            OraMonitoringNoMonitoringClause result = OraEmit.Instance.CreateMonitoringNoMonitoringClause(
                (keyword is null ? this.Keyword : keyword)
            );
            // Copy tracking is recorded only after construction has succeeded.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        #region Context Persistence

        /// <summary>
        /// Exported through MEF so the serialization framework finds it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<OraMonitoringNoMonitoringClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraMonitoringNoMonitoringClause node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in that
                // same order.
                ctx.Write(node.Keyword);
            }

            protected override OraMonitoringNoMonitoringClause CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so whatever value was read is assigned without
                // a null check.
                return new OraMonitoringNoMonitoringClause((OraMonitoringNoMonitoringKeyword) ctx.Read(), 0);
            }
        }
        #endregion

        #region Tree Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The keyword is passed through the replacer context and a new node is emitted, so
            // this node is never changed in place.
            return OraEmit.Instance.CreateMonitoringNoMonitoringClause(ctx.Apply(this.Keyword));
        }
        #endregion

        #region Builder
        /// <summary>
        /// Enables the creation of modified <see cref="OraMonitoringNoMonitoringClause"/> instances via the <see cref="OraMonitoringNoMonitoringClause.Builder.Build()"/> method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraMonitoringNoMonitoringClause>
        {
            /// <summary>
            /// Starts as null for a builder with no origin, and Build fails until it is set.
            /// </summary>
            private OraMonitoringNoMonitoringKeyword keyword;

            /// <summary>
            /// Creates a new <see cref="OraMonitoringNoMonitoringClause.Builder"/> instance.
            /// </summary>
            /// <param name="origin">The node for which a builder must be created. If the argument is omited (or is <c>null</c>), then a new empty instance is created.</param>
            public Builder(OraMonitoringNoMonitoringClause origin = null) : base(origin)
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
            public override int TypeId { get { return OraConstants.MonitoringNoMonitoringClause; } }

            /// <summary>
            /// Gets or sets the value of the <see cref="OraMonitoringNoMonitoringClause.Keyword">Keyword</see> member to be used when constructing the resulting instance.
            /// </summary>
            /// <remarks>The builders's <see cref="OraMonitoringNoMonitoringClause.Builder.Keyword">Keyword</see> property must be non-null when <see cref="OraMonitoringNoMonitoringClause.Builder.Build()"/> is called.</remarks>
            public OraMonitoringNoMonitoringKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // allowed and means "keep the origin's keyword" when Copy runs.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    // Marks the builder dirty even when the value is unchanged.
                    SetModified();
                }
            }

            #endregion

            protected override OraMonitoringNoMonitoringClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the builder's keyword, which may be null, to Copy; null makes Copy
                    // fall back to the origin's keyword.
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.MonitoringNoMonitoringClause(
                            keyword
                        );
                    }
                    catch (ArgumentNullException x)
                    {
                        // Turns the emitter's null-argument error into the builder's
                        // missing-member error.
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
        #endregion
    }
}
