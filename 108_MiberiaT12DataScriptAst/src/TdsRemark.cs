using System;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
    
    /// <summary>The grammar node for the rule Remark.</summary>
    /// <remarks>As defined here:
    /// Remark
    ///  : Point TdsKeyword Literal {SemiColon}
    ///  ;
    /// </remarks>
    [GrammarElement("REMARK", true, false)]
    [Category("BTEQ", true, false)]
    public partial class TdsRemark : TdsStatWithPoint, IBteqAst
    {
        #region Members

        /// <summary>The Remark member.</summary>
        public readonly TdsKeyword Remark;

        /// <summary>The RemarkParameters member.</summary>
        public readonly TdsLiteral RemarkParameters;

        /// <summary>The name of this node.</summary>
        public const string NodeName = "Remark";

        private static NodeFactory factory;

        /// <summary>
        /// Key of the serializer below. Stored streams find the reader for this node type by this
        /// number, so it must stay stable for data already written and must differ from every other
        /// node's key.
        /// </summary>
        private const long uniqueKey = 639276723738701519L;
        #endregion Members

        #region Constructors

        #region Documentation
        /// <summary>The validation method for this node.</summary>
        /// <param name="remark">The value for the Remark member. Must not be null.</param>
        /// <param name="remarkParameters">The value for the RemarkParameters member. Must not be null.</param>
        /// <returns><c>true</c>.</returns>
        /// <exception cref="System.ArgumentNullException">If any of the passed values is null.</exception>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword remark, TdsLiteral remarkParameters)
        {
            // Only the first null member is reported, checked in member order. Point is left out
            // because it is optional.
            string failedArg =
                remark == null ? NodeName :
                remarkParameters == null ? "RemarkParameters" :
                null;

            // Returns true so the check can sit inside an expression. Any null member throws
            // instead of returning false.
            if (failedArg != null)
                throw new System.ArgumentNullException(failedArg, "TdsRemark must not contain null members.");
            return true;
        }
        #region Documentation
        /// <summary>Creates a new TdsRemark instance.</summary>
        /// <param name="point">The value for the Point member. May be null.</param>
        /// <param name="remark">The value for the Remark member. Must not be null.</param>
        /// <param name="remarkParameters">The value for the RemarkParameters member. Must not be null.</param>
        /// <returns>The newly created TdsRemark instance.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="remark"/> is <c>null</c>.
        /// <para>-or-</para>
        /// <para>If <paramref name="remarkParameters"/> is <c>null</c>.</para></exception>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRemark(Option<TdsOperator> point, TdsKeyword remark, TdsLiteral remarkParameters) : this(MemberValidation(remark, remarkParameters) ? point : default, remark, remarkParameters, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRemark(Option<TdsOperator> point, TdsKeyword remark, TdsLiteral remarkParameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(remark, remarkParameters) ? point : default, remark, remarkParameters) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRemark(Option<TdsOperator> point, TdsKeyword remark, TdsLiteral remarkParameters, int __filler)
            : base(point, 0)
        {
            // This constructor assigns the members exactly as given and checks none of them. The
            // serializer uses it, and the unused int only picks this overload over the one that
            // takes a location.
            Remark = remark;
            RemarkParameters = remarkParameters;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRemark(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword remark, TdsLiteral remarkParameters)
            : base(ref locationInfo, point)
        {
            // Members are stored without validation; callers pass parsed or emitted values.
            Remark = remark;
            RemarkParameters = remarkParameters;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRemark(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRemark(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at the given location: the base constructor gets isError set to
        /// true, and the members are left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRemark(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRemark(PlainAtom node) : base(node)
        {
        }
        #endregion Constructors

        #region Node properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Remark; } }


        #region Documentation
        /// <summary>Gets the slot with the given index.</summary>
        /// <param name="index">The index of the member to return.</param>
        /// <param name="slot">On return will contain the slot with the requested member.</param>
        /// <returns>-1 or an index for a sub-node of <paramref name="slot"/> if member is an
        /// <see cref="SnowFlake.Common.Script.Ast.AstNode"/> instance and has children, 0 otherwise.</returns>
        /// <exception cref="System.ArgumentException">If index is out of bounds.</exception>
        /// <remarks>This method is primarily intended for internal AST use only, do not use this method directly.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot indices follow grammar order: 0 Point, 1 Remark, 2 RemarkParameters.
                // SlotCount must stay equal to the number of cases.
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Remark);
                case 2: return slot.Fill(RemarkParameters);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion Node properties

        /// <summary>Gets an instance of the factory for this node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsRemark, TdsRemark.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(System.Nullable<bool> point, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the Point choice and the tracker are passed on; every other member is kept from
            // this instance.
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }

        #region Documentation
        /// <summary>Creates a copy of this TdsRemark instance.</summary>
        /// <param name="point">The value for the Point member. May be null. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <param name="remarkParameters">The value for the RemarkParameters member. Must not be null. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <returns>A new instance of TdsRemark that is a copy of this instance.</returns>
        /// <remarks>Default values for parameters that are not specified are read from the corresponding fields this instance.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsRemark Copy(System.Nullable<bool> point = default(System.Nullable<bool>), TdsLiteral remarkParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // point works as a three-way switch. null keeps the current Point, true sets the Point
            // operator, and false removes it. The Remark keyword is always taken from this
            // instance because Copy has no parameter to change it.
            TdsRemark result = TdsEmit.Instance.CreateRemark(
                point == null ? Point : point.Value ? Operator.Point : Option.Empty,
                Remark,
                remarkParameters ?? RemarkParameters);
            // The copy is linked to this node only after it exists, so the tracker never sees a
            // half-built node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Documentation
        /// <summary>Gets a copy of this instance with the supplied values replaced as specified.</summary>
        /// <param name="ctx">An instance of ReplacerContext containing the replacements to make in the node attributes and children.</param>
        /// <returns>A copy of this TdsRemark instance, with the replacements performed.</returns>
        /// <remarks>If present, the children are processed first, and then the current instance is replaced by the result of
        /// calling the Replace method the replacement is applied on.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer in slot order, and the node is rebuilt through
            // TdsEmit so a replaced child gets a new parent node.
            return TdsEmit.Instance.CreateRemark(
                ctx.Apply(Point),
                ctx.Apply(Remark),
                ctx.Apply(RemarkParameters));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsRemark, TdsRemark.Builder>
        {
            protected override TdsRemark CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes made by the factory carry only a location or raw text; their members
                // stay null.
                return new TdsRemark(ref location);
            }

            protected override TdsRemark CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsRemark(text);
            }

            public override TdsRemark.Builder CreateBuilder(TdsRemark node)
            {
                return new TdsRemark.Builder(node);
            }
        }

        #region Documentation
        /// <summary>The serializer for TdsRemark.</summary>
        /// <remarks>This class provides the logic for serializing and deserializing TdsRemark
        /// instances to a data stream.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsRemark>
        {
            #region Documentation
            /// <summary>Gets a unique integer ID that identifies the type serialized by this delegate.</summary>
            /// <remarks>The key is queried at initialization time and repeating key values will cause an exception to be raised.</remarks>
            #endregion Documentation
            public override long Key { get { return uniqueKey; } }

            #region Documentation
            /// <summary>Serializes the members of a <typeparamref name="TdsRemark"/> instance to a byte stream.</summary>
            /// <param name="node">The node to serialize.</param>
            /// <param name="ctx">The context to use for the serialization.</param>
            #endregion Documentation
            protected override void WriteChildren(TdsRemark node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Point, Remark,
                // RemarkParameters. Reordering either side breaks reading of stored data.
                node.Point.Serialize(ctx);
                ctx.Write<TdsKeyword>(node.Remark);
                ctx.Write<TdsLiteral>(node.RemarkParameters);
            }

            #region Documentation
            /// <summary>Deserializes an instance of <typeparamref name="TdsRemark"/> from a byte stream.</summary>
            /// <param name="ctx">The context to use for the deserialization.</param>
            /// <returns>The deserialized TdsRemark instance.</returns>
            #endregion Documentation
            protected override TdsRemark CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads back in the order written. The trailing 0 selects the location-less
                // constructor, which skips member validation.
                return new TdsRemark(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    (TdsLiteral)ctx.Read(), 0 );
            }
        }

        #region Documentation
        /// <summary>Provides a builder class that is used to construct new instances of TdsRemark.</summary>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsRemark>
        {
            public Builder(TdsRemark origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Point stays null when the origin has no Point. On build, null means "keep
                    // the origin's Point", so the missing Point is kept.
                    if (origin.Point.HasValue)
                        point = origin.Point.HasValue;
                    // The Remark keyword is not copied into the builder; Copy always takes it from
                    // the origin.
                    remarkParameters = origin.RemarkParameters;
                }
            }

            #region Documentation
            /// <summary>Gets the type ID of this node type.</summary>
            #endregion
            public override int TypeId { get { return TdsConstants.Remark; } }

            System.Nullable<bool> point;

            public System.Nullable<bool> Point
            {
                get { return point; }
                set { point = value; SetModified(); }
            }

            TdsLiteral remarkParameters;

            public TdsLiteral RemarkParameters
            {
                get { return remarkParameters; }
                set
                {
                    // null is refused only when building from scratch. With an origin, null makes
                    // Copy fall back to the origin's RemarkParameters.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "RemarkParameters value can't be null.");
                    remarkParameters = value;
                    SetModified();
                }
            }

            protected override TdsRemark BuildImpl()
            {
                // With an origin the node is copied, so unset builder fields keep the origin's
                // values and the copy stays tracked to it.
                if (Origin != null)
                    return Origin.Copy(point, remarkParameters, CopyTrackerToken);

                try
                {
                    // Without an origin, TdsEmit supplies the Remark keyword. A null
                    // remarkParameters reaches it as an ArgumentNullException.
                    return TdsEmit.Instance.Remark(remarkParameters, point, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the null-argument failure into the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
