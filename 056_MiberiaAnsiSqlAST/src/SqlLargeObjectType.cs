/*
 * Represents a SQL large object data type as an immutable tree node with a type keyword, the LARGE
 * and OBJECT keywords and an optional size. The type keyword's kind picks which large object
 * SqlType the node reports and supplies the word that opens its name. Internal constructors reject
 * null keywords before delegating, while the filler constructor used by deserialization assigns
 * members directly. Four indexed slots expose the children, and the serializer writes and reads
 * them in that same order. Copy, Replace and the nested Builder create nodes through
 * SqlEmit.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The SqlLargeObjectType class.
    /// </summary>
	[Category("Data Type"), GrammarElement("BLOB")]
	public class SqlLargeObjectType : SqlDataType
	{
        /// <summary>
        /// Required keyword whose Kind decides the reported type; it fills slot 0.
        /// </summary>
        public readonly SqlTypeAliasKeywordBase LargeObjectType;
        /// <summary>
        /// LARGE and OBJECT are required keywords in slots 1 and 2, and Copy always carries them
        /// over unchanged.
        /// </summary>
        public readonly SqlKeyword Large;
        public readonly SqlKeyword Object;
        /// <summary>
        /// Optional size in slot 3.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Size;

		/// <summary>
        /// A string indicating the type name when creating a node.
        /// </summary>
        public const string NodeName = "LargeObjectType";
		/// <summary>
        /// Gets the Type value.
        /// </summary>
        public override SqlType Value
        {
            get
            {
                // Binary maps to BinaryLargeObject and Nchar to NcharLargeObject; every other kind
                // falls through to CharacterLargeObject.
                switch (LargeObjectType.Kind)
                {
                    case Keyword.Binary:
                        return SqlType.BinaryLargeObject;
                    case Keyword.Nchar:
                        return SqlType.NcharLargeObject;
                    default:
                        return SqlType.CharacterLargeObject;
                }
            }
        }

        /// <summary>
        /// Unwraps the size option and returns its value as the type size.
        /// </summary>
        public override ITypeSize GetSize()
        {
            return Size.Value;
        }

        /// <summary>
        /// Yields a single empty-string entry.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get { yield return string.Empty; }
        }

        /// <summary>
        /// Builds the name from the keyword kind's text followed by LARGE OBJECT, ignoring both the
        /// format and the size.
        /// </summary>
        public override string GetName(NameFormat format) => $"{EnumValues.ToText(LargeObjectType.Kind)} LARGE OBJECT";

        /// <summary>
        /// Creates a SqlLargeObjectType node. This constructor shouldn't be used to create instances,
        /// use SqlEmit.LargeObjectType instead.
        /// </summary>
        /// <param name="largeObjectType">The value of the LargeObjectType member.</param>
        /// <param name="large">The value of the Large member.</param>
        /// <param name="object">The value of the Object member.</param>
        /// <param name="size">The value of the Size member.</param>
        [ExcludeFromCodeCoverage]
        internal SqlLargeObjectType(SqlTypeAliasKeywordBase largeObjectType, SqlKeyword large, SqlKeyword @object, Option<SqlDataTypeSize> size) : this(MemberValidation(largeObjectType, large, @object) ? largeObjectType : null, large, @object, size, 0) { }
        /// <summary>
        /// Checks LargeObjectType, then Large, then Object, and reports only the first null; if
        /// both Large and Object are null, the exception names Large.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTypeAliasKeywordBase largeObjectType, SqlKeyword large, SqlKeyword @object)
        {
            var context = (largeObjectType == null) ? "LargeObjectType" : (large == null) ? "Large" : (@object == null) ? "Object" : null;
            if (context != null) throw new System.ArgumentNullException(context, "SqlLargeObjectType must not contain null members.");
            return true;
        }
		/// <summary>
		/// Assigns all four members without validation or location info. The int argument only
		/// separates this signature from the validating one, and the serializer uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlLargeObjectType(SqlTypeAliasKeywordBase largeObjectType, SqlKeyword large, SqlKeyword @object, Option<SqlDataTypeSize> size, int __filler) : base(0)
        {
            this.LargeObjectType = largeObjectType;
            this.Large = large;
            this.Object = @object;
            this.Size = size;
        }

        /// <summary>
        /// Performs the same three-way check as above but keeps the source location through the
        /// location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLargeObjectType(SqlTypeAliasKeywordBase largeObjectType, SqlKeyword large, SqlKeyword @object, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(largeObjectType, large, @object) ? largeObjectType : null, large, @object, size) { }
        [ExcludeFromCodeCoverage]
        protected SqlLargeObjectType(ref LocationInfo locationInfo, SqlTypeAliasKeywordBase largeObjectType, SqlKeyword large, SqlKeyword @object, Option<SqlDataTypeSize> size) : base(ref locationInfo, false)
        {
            this.LargeObjectType = largeObjectType;
            this.Large = large;
            this.Object = @object;
            this.Size = size;
        }

        /// <summary>
        /// The remaining constructors assign no members, so the keywords stay null and the size
        /// keeps its default; the factory's error nodes come from the text and location overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLargeObjectType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlLargeObjectType(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlLargeObjectType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlLargeObjectType(PlainAtom node) : base(node) { }
        #region Properties

		[ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.LargeObjectType;

		/// <summary>
		/// Indexes 0 to 3 follow the field declaration order and must stay in step with a SlotCount
		/// of 4; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LargeObjectType);
                case 1: return slot.Fill(Large);
                case 2: return slot.Fill(Object);
                case 3: return Size.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion Properties

        #region Factory

		/// <summary>
		/// The factory is created on first access, cached in the static field, and reused
		/// afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<SqlLargeObjectType, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLargeObjectType, Builder>
        {
            /// <summary>
            /// Error nodes keep only the failure location or raw text and hold no keywords or size.
            /// </summary>
            protected override SqlLargeObjectType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLargeObjectType(ref location);
            }

            protected override SqlLargeObjectType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLargeObjectType(text);
            }
            public override Builder CreateBuilder(SqlLargeObjectType node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Serialization

        /// <summary>
        /// Returned as the serializer's Key, which keeps this serializer apart from the other
        /// ISerializerDelegate exports.
        /// </summary>
        private const long uniqueKey = 639276723486540975L;

        /// <summary>
        /// Use this class by exporting it with MEF, in order to provide serialization support for this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLargeObjectType>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the type keyword, LARGE, OBJECT, then size. CreateObject reads and casts them
            /// back in exactly this order, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(SqlLargeObjectType node, SerializerContext ctx)
            {
				ctx.Write(node.LargeObjectType);
				ctx.Write(node.Large);
				ctx.Write(node.Object);
				node.Size.Serialize(ctx);
            }

            protected override SqlLargeObjectType CreateObject(SerializerContext ctx)
            {
                // The filler constructor used here leaves the deserialized node without location
                // info.
                return new SqlLargeObjectType((SqlTypeAliasKeywordBase) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        #endregion Serialization

        #region Copy Method

        /// <summary>
        /// Creates a new node equal to this one but replacing all its children with new ones.
        /// The children of the new node are the same of this one unless a different value is provided.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLargeObjectType Copy( SqlTypeAliasKeywordBase largeObjectType = null, Option<SqlDataTypeSize>? size = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null largeObjectType keeps the current keyword, so Copy cannot clear it. A null
            // size keeps the size, while an explicit Option replaces it; for example, copying a
            // Binary node with a new size keeps Binary, LARGE and OBJECT.
            var r = SqlEmit.Instance.CreateLargeObjectType(largeObjectType == null ? LargeObjectType : largeObjectType, Large, Object, size.HasValue ? size.Value : Size);
            TrackCopy(r, trackerTokenSource);
            return r;
        }
        #endregion Copy Method

        #region Replace

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to all four children in slot order and emits a new node
            // from the results.
            return SqlEmit.Instance.CreateLargeObjectType(
                ctx.Apply(LargeObjectType),
                ctx.Apply(Large),
                ctx.Apply(Object),
                ctx.Apply(Size)
            );
        }
        #endregion Replace

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLargeObjectType>
		{
			/// <summary>
			/// Preloads the type keyword, plus the size when present; LARGE and OBJECT are not held
			/// by the builder.
			/// </summary>
			public Builder(SqlLargeObjectType origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.largeObjectType = origin.LargeObjectType;
					if (origin.Size.HasValue)
						this.size.Value = origin.Size.Value;
				}
			}
			
		
			public override int TypeId => SqlConstants.LargeObjectType;
			SqlTypeAliasKeywordBase largeObjectType;
			private Member<SqlDataTypeSize> size;

			public SqlTypeAliasKeywordBase LargeObjectType
			{ 
				get 
				{
					return largeObjectType;
				}
				set 
				{ 
					// Null is rejected only when there is no origin. With an origin, null is
					// accepted because BuildImpl passes it to Copy, which then keeps the origin's
					// keyword.
					if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "LargeObjectType value can't be null.");
					largeObjectType = value;
					SetModified(); 
				}
			}

			public SqlDataTypeSize Size
			{ 
				get 
				{
					return size.Value;
				}
				set 
				{ 
					size.SetValue(value, this);
				}
			}

			/// <summary>
			/// Obtains a nested size builder from the given factory and ties it to the member, so
			/// BuildImpl builds the size from it.
			/// </summary>
			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataTypeSize
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref size);
			}

			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
			{
				size.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder, this);
			}

			public MemberProxy<SqlDataTypeSize> GetSizeSlot()
			{
				// Exposes the size member by reference so a proxy can read or replace it.
				return CreateMemberProxy<Builder, SqlDataTypeSize>(this, builder => ref builder.size);
			}

			protected override SqlLargeObjectType BuildImpl()
			{
				// A nested builder wins over a directly set size; with neither one, the built size
				// is null.
				var builtSize = ((IBuilder<SqlDataTypeSize>)size.Builder)?.Build() ?? size.Value;
				// With an origin the result is a copy, keeping the origin's LARGE and OBJECT and
				// always replacing the size with the value built here.
				if (Origin != null)
				    return Origin.Copy( largeObjectType : largeObjectType, size : Option.New(builtSize), trackerTokenSource : CopyTrackerToken);

				try
				{
					// Without an origin only the type keyword, the size and the builder's comments
					// reach the emitter.
					return SqlEmit.Instance.LargeObjectType(largeObjectType, builtSize, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// Rethrows any ArgumentNullException from the emitter as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
        }
        #endregion Builder
    }
}
