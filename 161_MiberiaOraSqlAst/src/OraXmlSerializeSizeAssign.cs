/*
 * Holds an immutable syntax node for a size assignment made of a Size keyword, an Equal operator
 * and a SizeValue expression, all required, and exposes them as three numbered slots. The internal
 * constructors reject null members, while the protected and error constructors do not. Copy,
 * Replace and the nested Builder each produce a new node through OraEmit.Instance, and only
 * SizeValue can be changed that way. Every constructor reads InitToken, which the static
 * constructor takes from OraLanguageServices, and Services returns OraLanguageServices.Instance.
 */
#pragma warning disable

namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Runtime.CompilerServices;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;

    public class OraXmlSerializeSizeAssign: SqlCompound, IOraAst
    {
        /// <summary>
        /// MemberValidation runs in the chained argument list, so a null member throws
        /// ArgumentNullException before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlSerializeSizeAssign(SqlKeyword size, SqlOperator equal, SqlExpr sizeValue): this
		    (
		        (MemberValidation(size, equal, sizeValue) ? size : null), equal, sizeValue, 0)
		{
		}

        /// <summary>
        /// Checks in slot order, Size, Equal, SizeValue, and names only the first null one: with
        /// size and sizeValue both null, the exception names "Size".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword size, SqlOperator equal, SqlExpr sizeValue)
        {
            var truant = size == null ? "Size" : equal == null ? "Equal" : sizeValue == null ? "SizeValue" : null;
            if (truant != null)
            {
                throw new System.ArgumentNullException(truant, "OraXmlSerializeSizeAssign must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// __filler only tells this unvalidated overload apart from the internal one with the same
        /// first three parameter types; the Serializer passes 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSerializeSizeAssign(SqlKeyword size, SqlOperator equal, SqlExpr sizeValue, int __filler)
            : base(0)
        {
			// Discarding InitToken still reads the static field; every constructor repeats this
			// read before setting members.
			_ = InitToken;
			Size = size;
			Equal = equal;
			SizeValue = sizeValue;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlSerializeSizeAssign(SqlKeyword size, SqlOperator equal, SqlExpr sizeValue, ref LocationInfo locationInfo): this
            (
				ref locationInfo,
				(MemberValidation(size, equal, sizeValue) ? size : null), equal, sizeValue)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSerializeSizeAssign(ref LocationInfo locationInfo, 
			SqlKeyword size, SqlOperator equal, SqlExpr sizeValue)
            : base(ref locationInfo, false)
        {
			_ = InitToken;
			Size = size;
			Equal = equal;
			SizeValue = sizeValue;
        }

        /// <summary>
        /// The error constructors set no members, so Size, Equal and SizeValue stay null on error
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSerializeSizeAssign(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraXmlSerializeSizeAssign(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraXmlSerializeSizeAssign(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSerializeSizeAssign(PlainAtom node) : base(node)
        {
			_ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.XmlSerializeSizeAssign;
            }
        }

        /// <summary>
        /// Indexes follow declaration order, 0 Size, 1 Equal, 2 SizeValue, and must agree with
        /// SlotCount; any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Size);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return slot.Fill(SizeValue);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }


		public readonly SqlKeyword Size;

		public readonly SqlOperator Equal;

		public readonly SqlExpr SizeValue;

        public const string NodeName = "XmlSerializeSizeAssign";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraXmlSerializeSizeAssign, Builder> Factory
        {
            // Created on first access and cached in the static factory field; it makes error nodes
            // and Builders for this type.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null, the default, keeps the current SizeValue, so Copy cannot drop it; Size and Equal
        /// are reused unchanged, and TrackCopy links the copy to this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraXmlSerializeSizeAssign Copy(SqlExpr sizeValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateXmlSerializeSizeAssign(Size, Equal, sizeValue ?? SizeValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// All three members, including Size and Equal, go through the replacer context before a
        /// new node is built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateXmlSerializeSizeAssign(ctx.Apply(Size),ctx.Apply(Equal),ctx.Apply(SizeValue));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        #region NodeFactoryTypeMembers
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlSerializeSizeAssign, Builder>
        {
            protected override OraXmlSerializeSizeAssign CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlSerializeSizeAssign(ref location);
            }

            protected override OraXmlSerializeSizeAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlSerializeSizeAssign(text);
            }

            public override Builder CreateBuilder(OraXmlSerializeSizeAssign node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraXmlSerializeSizeAssign>
        {
            /// <summary>
            /// Only SizeValue is tracked; an origin's value is copied straight into the member,
            /// while Size and Equal come from Origin or OraEmit at build time.
            /// </summary>
            public Builder(OraXmlSerializeSizeAssign origin = null): base(origin)
            {
                if (origin != null)
					sizeValue.Value = origin.SizeValue;
            }

            public override int TypeId
            {
                get { return OraConstants.XmlSerializeSizeAssign; }
            }

			private BaseBuilder.Member<SqlExpr> sizeValue;

			/// <summary>
			/// The setter rejects null, so a value can be replaced through this property but never
			/// cleared.
			/// </summary>
			public SqlExpr SizeValue { 
	             get { return  sizeValue.Value; }
			     set { sizeValue.SetValue(value ?? throw new ArgumentNullException("value", "SizeValue value can't be null."), this); }
			}

			public
			    TBuilder
			    GetSizeValueBuilder<TNode, TBuilder>
			    (IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : SqlExpr
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>
				    (factory, ref sizeValue);
			}

			public
			    void 
			    SetSizeValueBuilder<TNode>
			    (IAstBuilder<TNode> builder)
			    where TNode : SqlExpr
			{
				sizeValue.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches the member field by reference, so edits made through it change
			/// this builder's stored value.
			/// </summary>
			public
			    MemberProxy<SqlExpr>
			    GetSizeValueSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>
				(this, builder => ref builder.sizeValue);
			}

            /// <summary>
            /// With an Origin, Copy keeps Origin's Size and Equal and swaps in the builder's value;
            /// otherwise OraEmit builds from the value plus Comments, and an ArgumentNullException
            /// from it is rethrown as a missing-member exception.
            /// </summary>
            protected override OraXmlSerializeSizeAssign BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(sizeValue.GetValue(), CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.XmlSerializeSizeAssign(sizeValue.GetValue(),Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
		#endregion

		#region ExportToken
		[Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraXmlSerializeSizeAssign>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes in slot order; CreateObject reads back left to right in this same order, so
			/// both must change together.
			/// </summary>
			protected override void WriteChildren(OraXmlSerializeSizeAssign node, SerializerContext ctx)
			{
				ctx.Write(node.Size);
				ctx.Write(node.Equal);
				ctx.Write(node.SizeValue);
			}

			protected override OraXmlSerializeSizeAssign CreateObject(SerializerContext ctx)
			{
				// The __filler constructor skips null checks and records no location.
				return new OraXmlSerializeSizeAssign((SqlKeyword)ctx.Read(),(SqlOperator)ctx.Read(),(SqlExpr)ctx.Read(), 0);
			}
		}

		#region UniqueKey
		private const long uniqueKey = 639276723779862051;
		#endregion
		#endregion
		/// <summary>
		/// Assigned once by the static constructor and read by every instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

        /// <summary>
        /// An explicit static constructor runs before the first instance is created or any static
        /// member is used, so OraLanguageServices.InitToken has been read by then.
        /// </summary>
        static OraXmlSerializeSizeAssign()
        {
            InitToken = OraLanguageServices.InitToken;
        }
    }
}
