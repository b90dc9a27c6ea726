/*
 * Defines the syntax-tree node for the LimitAll production, which holds one keyword child, All.
 * New trees go through the internal constructors, which reject a null child before handing off to
 * the unvalidated protected constructors. Parsing and error recovery use the Factory, whose
 * NodeFactory builds error nodes with no child. Copy, Replace and the Builder produce new nodes
 * through VtEmit.Instance instead of changing this one, since All is readonly. The nested
 * Serializer writes the single child and rebuilds the node through the unvalidated constructor.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents the LimitAll production
    /// </summary>
    /// <remarks>
    /// The default constructor <see cref="VtLimitAll(SqlKeyword)"/> validates that the constraints on <see cref="SqlCompound.Members"/> are respected.
    /// Use it to construct new trees. 
    /// <para/>
    /// The default factory <see cref="Factory"/> creates an instance of the class that doesn't validate the constraints. Use it to parse and deserialize nodes, when the constraints are not fully known, or may fail on valid cases.
    /// <para/>
    /// To change the way a node handles this constraints, simply overload relevant constructors. Avoid modifying this class, since it will not be regenerated after changes to the grammar.
    ///
    /// Node grammar:
    /// <code>
    /// LimitAll:
    ///     All
    /// </code>
    /// </remarks>
    public class VtLimitAll : SqlExpr, IVtAst
    {
        /// <summary>
        /// The only child, so any change means building a new node. It stays null on nodes made by
        /// the error, missing and atom-based constructors, which never assign it.
        /// </summary>
        public readonly SqlKeyword All;

        public const string NodeName = "LimitAll";
        /// <summary>
        /// Each constructor reads this field, so the class's static initializer, which evaluates
        /// VtLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        static readonly Nil InitToken = VtLanguageServices.InitToken;
        /// <summary>
        /// Created and cached by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;

        protected override Precedence Precedence { get { return Precedence.Primary; } }

        #region Constructors

        /// <summary>
        /// A this(...) chain allows no statements before it, so MemberValidation runs inside the
        /// initializer. It either throws ArgumentNullException for a null all or returns true, so
        /// the ternary always forwards all unchanged. The 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtLimitAll(SqlKeyword all)
            : this(MemberValidation(all) ? all : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword all)
        {
            // The reported name is the field name All, not the parameter name.
            if (all == null) throw new ArgumentNullException(nameof(All), "VtLimitAll must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns all without checks. The Serializer relies on this, so a null child read back is
        /// stored instead of causing a throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtLimitAll(SqlKeyword all, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.All = all;
        }

        #endregion

        #region Constructors with LocationInfo

        /// <summary>
        /// Same validation as the plain constructor, then hands the location to the base with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtLimitAll(SqlKeyword all, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all) ? all : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtLimitAll(ref LocationInfo locationInfo, SqlKeyword all)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.All = all;
        }

        #endregion

        #region Constructors for IsMissing

        /// <summary>
        /// Leaves All null. The caller decides through isError whether the missing node also counts
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtLimitAll(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        #endregion

        #region Constructors for Errors

        /// <summary>
        /// Error nodes built by NodeFactory from raw text. All is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtLimitAll(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-based error node: All stays null and the base always gets isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtLimitAll(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        #endregion

        #region Constructors for serialization

        [ExcludeFromCodeCoverage]
        protected VtLimitAll(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region AST implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.LimitAll; } }

        /// <summary>
        /// Slot 0 is All, matching SlotCount 1. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.All);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<VtLimitAll, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Builds a fresh node from the same All through VtEmit.Instance.CreateLimitAll. TrackCopy
        /// then links it to this node under the optional token source, and the Builder passes its
        /// CopyTrackerToken here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtLimitAll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = VtEmit.Instance.CreateLimitAll(this.All);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Passes All through ctx.Apply, typed as SqlKeyword, and wraps the result in a new node.
        /// This node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateLimitAll(
                ctx.Apply<SqlKeyword>(this.All));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtLimitAll, Builder>
        {
            /// <summary>
            /// Parser hooks: both error overloads produce nodes whose All is null.
            /// </summary>
            protected override VtLimitAll CreateErrorNode(ref LocationInfo location)
            {
                return new VtLimitAll(ref location);
            }

            protected override VtLimitAll CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtLimitAll(text);
            }

            public override Builder CreateBuilder(VtLimitAll node)
            {
                return new Builder(node);
            }
        }
        #endregion AST implementation

        #region Serialization

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate, so a composition container can discover it by
        /// that contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtLimitAll>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtLimitAll node, SerializerContext ctx)
            {
                ctx.Write(node.All);
            }
            protected override VtLimitAll CreateObject(SerializerContext ctx)
            {
                // Reads back the one child WriteChildren wrote and uses the unvalidated
                // constructor, so a null child is kept, not rejected.
                return new VtLimitAll(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key, and different from the keys of the other two node types in
        /// this document.
        /// </summary>
        private const long uniqueKey = 639276723730789589;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtLimitAll>
        {
            public Builder(VtLimitAll origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return VtConstants.LimitAll; } }


            /// <summary>
            /// With an Origin, building yields a tracked copy of it. Otherwise
            /// VtEmit.Instance.LimitAll creates a new node from only the builder's Comments, and
            /// any ArgumentNullException from that call is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override VtLimitAll BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return VtEmit.Instance.LimitAll(
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
