using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node for a parenthesized plus sign, kept as three terminal children in source order: left
    /// parenthesis, plus operator, right parenthesis. All three are required; only the
    /// error-recovery constructors leave them unset.
    /// </summary>
    public class OraParenthesizedPlus : OraCompound, ISqlTableFactorOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        #region Fields

        public readonly SqlPunctuator Lpar;
        public readonly SqlOperator Plus;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Created lazily on first access to Factory. The null check and the assignment are not
        /// synchronized, so two threads can each build a NodeFactory; the last one assigned wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized streams. Changing it would stop earlier
        /// serialized trees from mapping back to this class.
        /// </summary>
        private const long uniqueKey = 639276723780248031L;

        #endregion

        #region Constants

        /// <summary>
        ///   Provides a means of accessing the class name that generates this instance through reflection.
        /// </summary>
        public const string NodeName = "ParenthesizedPlus";

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="lpar">NodeAssigMethod</param>
        /// <param name="plus">NodeAssigMethod</param>
        /// <param name="rpar">NodeAssigMethod</param>
        [ExcludeFromCodeCoverage]
        internal OraParenthesizedPlus(SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar)
            : this(
                MemberValidation(lpar, plus, rpar) ? lpar : null,
                plus,
                rpar,
                0)
        { }

        /// <summary>
        /// Runs inside the public constructor's chained arguments, so the null check happens before
        /// any base constructor runs. It reports the first null member in declaration order: Lpar,
        /// then Plus, then Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar)
        {
            // Stays null when every member is present, so reaching the throw means exactly one
            // name was chosen.
            string argumentName =
                lpar == null ? "Lpar":
                plus == null ? "Plus":
                rpar == null ? "Rpar":
                null;
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "OraParenthesizedPlus must not contain null members.");
            // Always true when it returns, so the ternary in the caller always passes lpar
            // through; the result exists only to let the check run in an initializer expression.
            return true;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="lpar">CustomizedFieldNoNameMethod</param>
        /// <param name="plus">CustomizedFieldNoNameMethod</param>
        /// <param name="rpar">CustomizedFieldNoNameMethod</param>
        /// <param name="__filler">Identifier for differentiating constructor overloads.</param>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedPlus(SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar, int __filler): base(0)
        {
            // Assigns without validation. The serializer and the validating overload both reach
            // this constructor, so a null here comes from a stream or from a caller that skipped
            // MemberValidation.
            this.Lpar = lpar;
            this.Plus = plus;
            this.Rpar = rpar;
        }
        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="lpar">NodeAssigMethod</param>
        /// <param name="plus">NodeAssigMethod</param>
        /// <param name="rpar">NodeAssigMethod</param>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraParenthesizedPlus(SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar, ref LocationInfo locationInfo): this(
            ref locationInfo,
            MemberValidation(lpar, plus, rpar) ? lpar : null,
            plus,
            rpar)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="lpar">CustomizedFieldNoNameMethod</param>
        /// <param name="plus">CustomizedFieldNoNameMethod</param>
        /// <param name="rpar">CustomizedFieldNoNameMethod</param>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedPlus(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            // Same unvalidated assignment as the filler overload, but the node also keeps its
            // source location and is marked as error-free.
            this.Lpar = lpar;
            this.Plus = plus;
            this.Rpar = rpar;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="locationInfo">Original location information.</param>
        /// <param name="isError">Whether or not this node contains syntax errors.</param>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedPlus(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="text">Text from error recovery.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizedPlus(Sequence<PlainAtom> text): base(text)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizedPlus(ref LocationInfo locationInfo): base(ref locationInfo, true)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraParenthesizedPlus"/> class.
        /// </summary>
        /// <param name="node">Multiple purpose node from which this instance is created</param>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedPlus(PlainAtom node): base(node)
        { }

        #endregion

        #region Node Properties

        /// <summary>
        ///   Gets the numerical representation of the class type that derives from
        ///   <see cref="OraParenthesizedPlus"/>; this belongs to the set defined in the
        ///   <see cref="OraConstants"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ParenthesizedPlus;

        #endregion

        #region Slots

        /// <summary>
        ///   Gets one of the underlying children of this instance.
        /// </summary>
        /// <param name="index">
        ///   The index of the child; it varies from <c>0</c> to <see cref="Compound.SlotCount"> - 1</see>.
        /// </param>
        /// <param name="slot">Contains the child whose index is specified.</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order and must match SlotCount, WriteChildren and
            // CreateObject. Any index outside 0 to 2 throws.
            return index switch {
                0 => slot.Fill(Lpar),
                1 => slot.Fill(Plus),
                2 => slot.Fill(Rpar),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        /// <summary>
        ///   Gets the number of underlying children this instance has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Node Factory

        /// <summary>
        ///   Gets an object that knows how to produce nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraParenthesizedPlus, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copier

        /// <summary>
        ///   Returns a copy of this <see cref="OraParenthesizedPlus"/> instance, replacing
        ///   child nodes and properties with the corresponding specified parameters when needed.
        /// </summary>
        /// <param name="trackerTokenSource">A source for creating copy tracker tokens.
        ///   Can be null.</param>
        /// <returns>A copy of this <see cref="OraParenthesizedPlus"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        public OraParenthesizedPlus Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Children are passed as they are, not copied. The copy shares the same terminal
            // nodes, and only TrackCopy links it back to this instance.
            var copy = OraEmit.Instance.CreateParenthesizedPlus(
                Lpar,
                Plus,
                Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        ///   Returns a transformed copy of this <see cref="OraParenthesizedPlus"/> instance,
        ///   with each "non-terminal" child being processed by a transformation map, allowing child nodes
        ///   to be replaced, changed or deleted.
        /// </summary>
        /// <param name="ctx">The ReplacerContext to use.</param>
        /// <returns>A transformed copy of this <see cref="OraParenthesizedPlus"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child passes through the replacer, so a transformation map can swap or drop
            // any of the three tokens.
            return OraEmit.Instance.CreateParenthesizedPlus(
                ctx.Apply(Lpar),
                ctx.Apply(Plus),
                ctx.Apply(Rpar));
        }

        #endregion

        #region Builder Factory

        /// <summary>
        /// Hands out error nodes and builders for this type. Error nodes come from the constructors
        /// that leave all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraParenthesizedPlus, Builder>
        {
            /// <summary>
            ///   Instatiates a new error-node from AST parts and location
            /// </summary>
            /// <param name="location">Location information to recover from original source</param>
            protected override OraParenthesizedPlus CreateErrorNode(ref LocationInfo location)
            {
                // Produces a node flagged as an error, through the constructor that passes true to
                // the base.
                return new OraParenthesizedPlus(ref location);
            }

            /// <summary>
            ///   Instatiates a new error-node from atoms (with no source location info)
            /// </summary>
            /// <param name="text">Text to recover from original source</param>
            protected override OraParenthesizedPlus CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraParenthesizedPlus(text);
            }
            /// <summary>
            ///    Gets a new AST Builder from node
            /// </summary>
            /// <param name="node">Node copy-from</param>
            public override Builder CreateBuilder(OraParenthesizedPlus node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization infrastructure finds
        /// it by composition; nothing constructs it directly in the code here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraParenthesizedPlus>
        {
            #region CompoundSerializer Members

            /// <summary>
            ///   Gets the value that is the unique identifier
            ///   for the node type that derives <see cref="OraParenthesizedPlus"/>.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            ///   Writes the children of an object of type <see cref="OraParenthesizedPlus"/>
            ///   to the specified context.
            /// </summary>
            /// <param name="node">The node to be serialized.</param>
            /// <param name="ctx">The serialization context to be used.</param>
            protected override void WriteChildren(OraParenthesizedPlus node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly, because
                // children are read back by position.
                ctx.Write(node.Lpar);
                ctx.Write(node.Plus);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            ///   Reads the specified context to recreate an AST node
            ///   corresponding to a <see cref="OraParenthesizedPlus"/> instance.
            /// </summary>
            /// <param name="ctx">The serialization context to be used.</param>
            /// <returns>An AST node corresponding to the specified deserialization context.</returns>
            protected override OraParenthesizedPlus CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume children in the
                // order they were written. The filler overload skips the null check, so nulls in
                // the stream come through as they are.
                return new OraParenthesizedPlus((SqlPunctuator)ctx.Read(), (SqlOperator)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }

            #endregion
        }

        #endregion

        #region Builder

        /// <summary>
        ///   Provides means to construct <see cref="OraParenthesizedPlus"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraParenthesizedPlus>
        {
            /// <summary>
            ///   Initializes a new <see cref="Builder"/> instance.
            /// </summary>
            /// <param name="origin">The node to use as base.</param>
            public Builder(OraParenthesizedPlus origin = null) : base(origin)  
            { }

            /// <summary>
            ///   Gets the typeID for OraParenthesizedPlus.
            /// </summary>
            public override int TypeId => OraConstants.ParenthesizedPlus;

            /// <summary>
            ///   Builds the node in this instance.
            /// </summary>
            /// <returns>A new instance (or a copy) of <see cref="OraParenthesizedPlus"/>.</returns>
            protected override OraParenthesizedPlus BuildImpl()
            {
                // With an origin the builder only copies it. This class exposes no settable
                // members, so Comments apply only to a builder with no origin.
                if (Origin != null)
                    return Origin.Copy(
                        CopyTrackerToken);
                try {
                    // Without an origin no tokens are supplied, so OraEmit must supply all three
                    // tokens itself.
                    return OraEmit.Instance.ParenthesizedPlus(
                        Comments);
                } catch (ArgumentNullException ex) {
                    // A missing member surfaces as an ArgumentNullException; it is converted so
                    // the caller sees which member the builder lacked.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
