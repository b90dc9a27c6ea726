/*
 * Defines two syntax tree node classes with readonly children. The first is a max-batch-rows
 * clause, made of a keyword and a literal count. The second is a max-batch-size clause, made of a
 * keyword, a literal size and an optional data unit keyword. Each class has a mutable Builder that
 * either copies an origin node with its edited members or asks RSEmit for a new node. Validating
 * constructors reject null required members. GetSlot exposes the children by index. Copy and
 * Replace rebuild nodes through RSEmit. A MEF-exported serializer writes the children in slot
 * order and reads them back through an unvalidated constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
#region [RSMaxBatchRowsClause]

	#region /** CLASS **/

    public partial class RSMaxBatchRowsClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption
    {
        #region Members

		/// <summary>
		/// Keyword child at slot 0, written first by the serializer; Copy always carries it over,
		/// so the Builder never changes it.
		/// </summary>
		public readonly RSKeyword MaxBatchRows;
		/// <summary>
		/// Literal child at slot 1; the validating constructors reject null here, and so does the
		/// Builder's Count setter.
		/// </summary>
		public readonly SqlLiteralExpr Count;

		public const string NodeName = "MaxBatchRowsClause";

		/// <summary>
		/// Set in the static constructor, and read by every instance constructor through `_ =
		/// InitToken`.
		/// </summary>
		static readonly Nil InitToken;

		/// <summary>
		/// Returned as the serializer Key; the other clause class in this file uses a different
		/// constant.
		/// </summary>
		const long uniqueKey = 639276723832793992L;

        #endregion
    }

	#endregion

	#region /** BUILDER **/

    partial class RSMaxBatchRowsClause
    {
        /// <summary>
        /// <see cref="Builder"/> for <see cref="RSMaxBatchRowsClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSMaxBatchRowsClause>
        {
            #region Members

            /// <summary>
            /// Slot for the count literal that holds either a value or a child builder (see
            /// GetCountBuilder and SetCountBuilder); BuildImpl resolves it with GetValue.
            /// </summary>
            BaseBuilder.Member<SqlLiteralExpr> count;

            #endregion

            #region Constructors

            /// <summary>
            /// With an origin, the builder starts from that node's Count so BuildImpl can copy it;
            /// without one it starts empty and Count must be supplied before building.
            /// </summary>
            public Builder(RSMaxBatchRowsClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    count.Value = origin.Count;
                }
            }

            #endregion

            public override int TypeId { get { return RSConstants.MaxBatchRowsClause; } }

			public SqlLiteralExpr Count {
				get {
					return count.Value;
				}

				set {
					// Null is refused here, so the count can only be missing if it was never set,
					// and BuildImpl reports that case.
					count.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Count)} value can't be null."), this);
				}
			}

			public TBuilder GetCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The slot is passed by ref so the shared GetBuilder helper can update the
				// builder's own field.
				return GetBuilder(factory, ref count);
			}

			public void SetCountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr {
				count.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetCountSlot() {
				// The lambda returns a ref to the field, so the proxy works on this builder's slot
				// and not on a copy of it.
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, self => ref self.count);
			}

            protected override RSMaxBatchRowsClause BuildImpl()
            {
                // An origin node is copied, which keeps its keyword and hands CopyTrackerToken to
                // Copy; Comments are passed only on the fresh-node path below.
                if (Origin != null)
                {
                    return Origin.Copy(
                        count: count.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    return RSEmit.Instance.MaxBatchRowsClause(
                        count: count.GetValue(),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // A null member that surfaces as ArgumentNullException from the emitter is
                    // rethrown as the base builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

	#endregion

	#region /** CONSTRUCTORS **/

    partial class RSMaxBatchRowsClause
    {
        static RSMaxBatchRowsClause()
        {
            // Reading RSLanguageServices.InitToken makes the runtime initialize RSLanguageServices
            // before the first node of this class is used.
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// maxBatchRows on; this lets the null check run inside the constructor initializer before
        /// chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSMaxBatchRowsClause(RSKeyword maxBatchRows, SqlLiteralExpr count)
			: this(
			(MemberValidation(maxBatchRows, count)) ? maxBatchRows : null, count, 0
			)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword maxBatchRows, SqlLiteralExpr count)
        {
            // MaxBatchRows is checked before Count, so when both are null the exception names
            // MaxBatchRows.
            var failed = maxBatchRows == null ? nameof(MaxBatchRows) : count == null ? nameof(Count) : null;
            if (failed != null)
            {
                throw new ArgumentNullException(failed, $"{nameof(RSMaxBatchRowsClause)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the extra int only gives it a signature distinct from the
        /// internal one. The serializer calls it with __filler: 0, so deserialized nodes skip the
        /// null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchRowsClause(RSKeyword maxBatchRows, SqlLiteralExpr count, int __filler)
            : base(0)
        {
            _ = InitToken;
            MaxBatchRows = maxBatchRows;
            Count = count;
        }

        /// <summary>
        /// Runs the same check as above but also records a source location, chaining to the located
        /// constructor with false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSMaxBatchRowsClause(RSKeyword maxBatchRows, SqlLiteralExpr count, ref LocationInfo locationInfo)
			: this(
			ref locationInfo, (MemberValidation(maxBatchRows, count)) ? maxBatchRows : null, count
			)
        {}

        [ExcludeFromCodeCoverage]
        protected RSMaxBatchRowsClause(ref LocationInfo locationInfo, RSKeyword maxBatchRows, SqlLiteralExpr count)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            MaxBatchRows = maxBatchRows;
            Count = count;
        }

        // This one takes no node members, and its only here to mark the node as an error node
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchRowsClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { _ = InitToken; }

        /// <summary>
        /// Error-node constructor from raw text, used by NodeFactory; MaxBatchRows and Count stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSMaxBatchRowsClause(Sequence<PlainAtom> text)
            : base(text)
        { _ = InitToken; }
        /// <summary>
        /// Error-node constructor for a location alone; it passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSMaxBatchRowsClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchRowsClause(PlainAtom node)
            : base(node)
        { _ = InitToken; }
    }

	#endregion

	#region /** ACTIONS **/

    partial class RSMaxBatchRowsClause
    {
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.MaxBatchRowsClause; } }

        /// <summary>
        /// Slot order is MaxBatchRows then Count; it must agree with SlotCount and with the
        /// serializer's write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(MaxBatchRows);
                case 1: return slot.Fill(Count);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
    }

	#endregion

	#region /** NODE FACTORY **/

    partial class RSMaxBatchRowsClause
    {
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// <see cref="Factory"/> for internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSMaxBatchRowsClause, Builder>
        {
            protected override RSMaxBatchRowsClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSMaxBatchRowsClause(ref location);
            }

            protected override RSMaxBatchRowsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSMaxBatchRowsClause(text);
            }

            /// <summary>
            /// Builders from the factory start from the given node, so building them yields an
            /// edited copy through Copy.
            /// </summary>
            public override Builder CreateBuilder(RSMaxBatchRowsClause node)
            {
                return new Builder(node);
            }
        }

        #region Create

        /// <summary>
        /// <see cref="RSMaxBatchRowsClause"/> factory entry point. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSMaxBatchRowsClause, Builder> Factory { 
			get { 
				return factory ?? (factory = new NodeFactory()); 
			} 
		}
        #endregion
    }

	#endregion

	#region /** COPY AND REPLACE **/

    partial class RSMaxBatchRowsClause
    {
        /// <summary>
        /// A null count keeps the current Count, so Copy can replace the literal but never clear
        /// it; the keyword is always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSMaxBatchRowsClause Copy(
			SqlLiteralExpr count = null,
			ICopyTrackerTokenSource trackerTokenSource = null
			)
        {
			var node = RSEmit.Instance.CreateMaxBatchRowsClause(
				MaxBatchRows, count ?? Count
			);
            // Hands the new node and the token source to TrackCopy; the Builder passes its
            // CopyTrackerToken here.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, every child goes through the replacer context, so the keyword can
            // change too.
            return RSEmit.Instance.CreateMaxBatchRowsClause(
				ctx.Apply(MaxBatchRows), ctx.Apply(Count)
				);
        }
    }

	#endregion

	#region /** LANGUAGE SERVICES **/

    partial class RSMaxBatchRowsClause
    {
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
    }

	#endregion

	#region /** SERIALIZER **/

	partial class RSMaxBatchRowsClause
	{
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSMaxBatchRowsClause> {
			/// <summary>
			/// The serializer is identified by the class's uniqueKey constant.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Children are written in slot order; CreateObject must read them back in the same
			/// order with matching casts.
			/// </summary>
			protected override void WriteChildren(RSMaxBatchRowsClause node, SerializerContext ctx)
			{
				ctx.Write(node.MaxBatchRows);
				ctx.Write(node.Count);
			}

			protected override RSMaxBatchRowsClause CreateObject(SerializerContext ctx)
			{
				// The named __filler argument selects the unvalidated constructor, so no null
				// check runs on the values that were read.
				return new RSMaxBatchRowsClause(
					(RSKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(),
					__filler: 0
				);
			}
		}
	}

	#endregion

#endregion

#region [RSMaxBatchSizeClause]

	#region /** CLASS **/

    public partial class RSMaxBatchSizeClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption
    {
        #region Members

		public readonly RSKeyword MaxBatchSize;
		public readonly SqlLiteralExpr Size;
		/// <summary>
		/// Optional unit keyword at slot 2; it is written and read through Option's own Serialize
		/// and Read, not through ctx directly.
		/// </summary>
		public readonly Option<RSDataUnitKeyword> DataUnit;

		public const string NodeName = "MaxBatchSizeClause";

		static readonly Nil InitToken;

		/// <summary>
		/// Serializer Key for this class, distinct from the one used by RSMaxBatchRowsClause.
		/// </summary>
		const long uniqueKey = 639276723832796294L;

        #endregion
    }

	#endregion

	#region /** BUILDER **/

    partial class RSMaxBatchSizeClause
    {
        /// <summary>
        /// <see cref="Builder"/> for <see cref="RSMaxBatchSizeClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSMaxBatchSizeClause>
        {
            #region Members

            /// <summary>
            /// Slot for the size literal, resolved with GetValue when the builder builds.
            /// </summary>
            BaseBuilder.Member<SqlLiteralExpr> size;

            /// <summary>
            /// A plain field rather than a Member slot, so the unit has no child-builder form; null
            /// means the builder holds no unit.
            /// </summary>
            RSDataUnitKeyword dataUnit;

            #endregion

            #region Constructors

            public Builder(RSMaxBatchSizeClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    size.Value = origin.Size;

                    // An origin without a unit leaves dataUnit null.
                    if (origin.DataUnit.HasValue)
                    {
                        dataUnit = origin.DataUnit.Value;
                    }
                }
            }

            #endregion

            public override int TypeId { get { return RSConstants.MaxBatchSizeClause; } }

			public SqlLiteralExpr Size {
				get {
					return size.Value;
				}

				set {
					size.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Size)} value can't be null."), this);
				}
			}

			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref size);
			}

			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr {
				size.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetSizeSlot() {
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, self => ref self.size);
			}

            /// <remarks>
            /// This is an optional member.
            /// </remarks>
            public RSDataUnitKeyword DataUnit
            {
                get
                {
                    return dataUnit;
                }
                set
                {
                    dataUnit = value;
                    // Assigning the unit goes through SetModified, so it counts as a change to the
                    // builder.
                    SetModified();
                }
            }

            protected override RSMaxBatchSizeClause BuildImpl()
            {
                if (Origin != null)
                {
                    // A dataUnit value is always passed here, so Copy's `?? DataUnit` fallback
                    // never applies: the origin's unit is replaced by what the builder holds.
                    return Origin.Copy(
                        size: size.GetValue(),
                        dataUnit: (Option<RSDataUnitKeyword>)dataUnit,
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    // The fresh-node path passes the builder's dataUnit field to the emitter as it
                    // stands.
                    return RSEmit.Instance.MaxBatchSizeClause(
                        size: size.GetValue(),
                        dataUnit: dataUnit,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

	#endregion

	#region /** CONSTRUCTORS **/

    partial class RSMaxBatchSizeClause
    {
        static RSMaxBatchSizeClause()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal RSMaxBatchSizeClause(RSKeyword maxBatchSize, SqlLiteralExpr size, Option<RSDataUnitKeyword> dataUnit)
			: this(
			(MemberValidation(maxBatchSize, size)) ? maxBatchSize : null, size, dataUnit, 0
			)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword maxBatchSize, SqlLiteralExpr size)
        {
            // Only MaxBatchSize and Size are checked, MaxBatchSize first; DataUnit is never
            // validated, because it is optional.
            var failed = maxBatchSize == null ? nameof(MaxBatchSize) : size == null ? nameof(Size) : null;
            if (failed != null)
            {
                throw new ArgumentNullException(failed, $"{nameof(RSMaxBatchSizeClause)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor reached by the serializer through __filler: 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchSizeClause(RSKeyword maxBatchSize, SqlLiteralExpr size, Option<RSDataUnitKeyword> dataUnit, int __filler)
            : base(0)
        {
            _ = InitToken;
            MaxBatchSize = maxBatchSize;
            Size = size;
            DataUnit = dataUnit;
        }

        [ExcludeFromCodeCoverage]
        internal RSMaxBatchSizeClause(RSKeyword maxBatchSize, SqlLiteralExpr size, Option<RSDataUnitKeyword> dataUnit, ref LocationInfo locationInfo)
			: this(
			ref locationInfo, (MemberValidation(maxBatchSize, size)) ? maxBatchSize : null, size, dataUnit
			)
        {}

        /// <summary>
        /// Located constructor; it takes members that were already checked and passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchSizeClause(ref LocationInfo locationInfo, RSKeyword maxBatchSize, SqlLiteralExpr size, Option<RSDataUnitKeyword> dataUnit)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            MaxBatchSize = maxBatchSize;
            Size = size;
            DataUnit = dataUnit;
        }

        // This one takes no node members, and its only here to mark the node as an error node
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchSizeClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { _ = InitToken; }

        /// <summary>
        /// Error-node constructor from raw text, used by NodeFactory; all three members keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSMaxBatchSizeClause(Sequence<PlainAtom> text)
            : base(text)
        { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSMaxBatchSizeClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected RSMaxBatchSizeClause(PlainAtom node)
            : base(node)
        { _ = InitToken; }
    }

	#endregion

	#region /** ACTIONS **/

    partial class RSMaxBatchSizeClause
    {
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.MaxBatchSizeClause; } }

        /// <summary>
        /// Slot order is MaxBatchSize, Size, DataUnit; it must agree with SlotCount of 3 and with
        /// the serializer's write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(MaxBatchSize);
                case 1: return slot.Fill(Size);
                // The optional unit fills the slot through Option's Fill rather than through
                // slot.Fill.
                case 2: return DataUnit.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
    }

	#endregion

	#region /** NODE FACTORY **/

    partial class RSMaxBatchSizeClause
    {
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// <see cref="Factory"/> for internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSMaxBatchSizeClause, Builder>
        {
            protected override RSMaxBatchSizeClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSMaxBatchSizeClause(ref location);
            }

            protected override RSMaxBatchSizeClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSMaxBatchSizeClause(text);
            }

            public override Builder CreateBuilder(RSMaxBatchSizeClause node)
            {
                return new Builder(node);
            }
        }

        #region Create

        /// <summary>
        /// <see cref="RSMaxBatchSizeClause"/> factory entry point. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSMaxBatchSizeClause, Builder> Factory { 
			get { 
				return factory ?? (factory = new NodeFactory()); 
			} 
		}
        #endregion
    }

	#endregion

	#region /** COPY AND REPLACE **/

    partial class RSMaxBatchSizeClause
    {
        /// <summary>
        /// A null dataUnit keeps the current DataUnit; any non-null Option replaces it, whatever it
        /// holds. A null size likewise keeps Size.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSMaxBatchSizeClause Copy(
			SqlLiteralExpr size = null,
			Option<RSDataUnitKeyword>? dataUnit = null,
			ICopyTrackerTokenSource trackerTokenSource = null
			)
        {
			var node = RSEmit.Instance.CreateMaxBatchSizeClause(
				MaxBatchSize, size ?? Size, dataUnit ?? DataUnit
			);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All three children go through the replacer context, the optional unit included.
            return RSEmit.Instance.CreateMaxBatchSizeClause(
				ctx.Apply(MaxBatchSize), ctx.Apply(Size), ctx.Apply(DataUnit)
				);
        }
    }

	#endregion

	#region /** LANGUAGE SERVICES **/

    partial class RSMaxBatchSizeClause
    {
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
    }

	#endregion

	#region /** SERIALIZER **/

	partial class RSMaxBatchSizeClause
	{
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSMaxBatchSizeClause> {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// DataUnit is written last, after the keyword and the size, matching the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(RSMaxBatchSizeClause node, SerializerContext ctx)
			{
				ctx.Write(node.MaxBatchSize);
				ctx.Write(node.Size);
				node.DataUnit.Serialize(ctx);
			}

			protected override RSMaxBatchSizeClause CreateObject(SerializerContext ctx)
			{
				// Reads the keyword, the size and then the Option, in write order, and uses the
				// unvalidated constructor.
				return new RSMaxBatchSizeClause(
					(RSKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<RSDataUnitKeyword>.Read(ctx),
					__filler: 0
				);
			}
		}
	}

	#endregion

#endregion

}
