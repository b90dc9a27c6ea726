/*
 * Represents an immutable syntax tree node for an assignment built from a FileDDname keyword, an
 * operator and a path. Internal constructors reject any null child before storing it, while the
 * serializer rebuilds nodes through an unchecked constructor. Slot access, serialization and
 * replacement all visit the children in the same order: keyword, operator, path. New nodes come
 * from TdsEmit, either directly, through Copy with selective overrides, or through the nested
 * Builder, which edits the keyword and path and can defer the path to a child builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLFileDDnameAssign : TdsFLDefineAssign, IFLoadAst
	{
		public readonly TdsFLFileDDnameKeywords FileDDnameKeyword;
		/// <summary>
		/// Sits between keyword and path; Copy always reuses it, and the Builder has no member for
		/// it.
		/// </summary>
		public readonly TdsOperator Equals;
		public readonly TdsPath FiledID;

		public new const string NodeName = "FLFileDDnameAssign";

		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723738933322L;

		/// <summary>
		/// MemberValidation throws ArgumentNullException for any null child and otherwise returns
		/// true, so the conditional just passes the keyword on to the storing constructor; the
		/// trailing 0 only selects that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLFileDDnameAssign(TdsFLFileDDnameKeywords fileDDnameKeyword, TdsOperator equals, TdsPath filedID)
			: this(
				MemberValidation(fileDDnameKeyword, equals, filedID) ? fileDDnameKeyword : null,
				equals,
				filedID,
				0
			)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsFLFileDDnameKeywords fileDDnameKeyword, TdsOperator equals, TdsPath filedID)
		{
			if (fileDDnameKeyword == null) throw new ArgumentNullException("FileDDnameKeyword", "TdsFLFileDDnameAssign must not contain null members.");
			if (equals == null) throw new ArgumentNullException("Equals", "TdsFLFileDDnameAssign must not contain null members.");
			if (filedID == null) throw new ArgumentNullException("FiledID", "TdsFLFileDDnameAssign must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without checking them; the unused int only tells this overload
		/// apart, and the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLFileDDnameAssign(TdsFLFileDDnameKeywords fileDDnameKeyword, TdsOperator equals, TdsPath filedID, int __filler)
			: base(0)
		{
			FileDDnameKeyword = fileDDnameKeyword;
			Equals = equals;
			FiledID = filedID;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLFileDDnameAssign(TdsFLFileDDnameKeywords fileDDnameKeyword, TdsOperator equals, TdsPath filedID, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(fileDDnameKeyword, equals, filedID) ? fileDDnameKeyword : null, equals, filedID) { }

		[ExcludeFromCodeCoverage]
		protected TdsFLFileDDnameAssign(ref LocationInfo locationInfo, TdsFLFileDDnameKeywords fileDDnameKeyword, TdsOperator equals, TdsPath filedID)
			: base(ref locationInfo, false)
		{
			FileDDnameKeyword = fileDDnameKeyword;
			Equals = equals;
			FiledID = filedID;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLFileDDnameAssign(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// Creates an error node with the given text.
		/// </summary>
		/// <param name="text"></param>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLFileDDnameAssign(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Creates an error node with the given location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLFileDDnameAssign(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsFLFileDDnameAssign(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLFileDDnameAssign; } }

		/// <summary>
		/// Exposes the children by position for generic tree walking: 0 is the keyword, 1 the
		/// operator, 2 the path; any other index throws, so SlotCount must stay 3 to match this
		/// switch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(FileDDnameKeyword);
				case 1:
					return slot.Fill(Equals);
				case 2:
					return slot.Fill(FiledID);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLFileDDnameAssign, Builder>
		{
            protected override TdsFLFileDDnameAssign CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLFileDDnameAssign(ref location);
            }

            protected override TdsFLFileDDnameAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLFileDDnameAssign(text);
            }

            public override Builder CreateBuilder(TdsFLFileDDnameAssign node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Creates the NodeFactory on first access and returns that same instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLFileDDnameAssign, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		/// <summary>
		/// A null argument keeps the current child, so Copy(filedID: p) swaps only the path; the
		/// operator is always reused. TrackCopy then links the new node to this one, using
		/// trackerTokenSource when one is given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsFLFileDDnameAssign Copy(TdsFLFileDDnameKeywords fileDDnameKeyword = null, TdsPath filedID = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsFLFileDDnameAssign result = TdsEmit.Instance.CreateFLFileDDnameAssign(
				fileDDnameKeyword ?? this.FileDDnameKeyword,
				this.Equals,
				filedID ?? this.FiledID
			);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLFileDDnameAssign(
				ctx.Apply(this.FileDDnameKeyword),
				ctx.Apply(this.Equals),
				ctx.Apply(this.FiledID));
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLFileDDnameAssign>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order; CreateObject reads them back in exactly this
			/// order, so the two must change together.
			/// </summary>
			protected override void WriteChildren(TdsFLFileDDnameAssign node, SerializerContext ctx)
			{
				ctx.Write(node.FileDDnameKeyword);
				ctx.Write(node.Equals);
				ctx.Write(node.FiledID);
			}

			/// <summary>
			/// Goes through the unchecked constructor, so no null check is applied to the children
			/// read here.
			/// </summary>
			protected override TdsFLFileDDnameAssign CreateObject(SerializerContext ctx)
			{
				return new TdsFLFileDDnameAssign(
					(TdsFLFileDDnameKeywords)ctx.Read(),
					(TdsOperator)ctx.Read(),
					(TdsPath)ctx.Read(),
					0
				);
			}
		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLFileDDnameAssign>
		{
			/// <summary>
			/// When editing an existing node, the keyword and path start from its values.
			/// </summary>
			public Builder(TdsFLFileDDnameAssign origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.fileDDnameKeyword = origin.FileDDnameKeyword;
					this.filedID.Value = origin.FiledID;
				}
			}

			public override int TypeId { get { return TdsConstants.FLFileDDnameAssign; } }

			TdsFLFileDDnameKeywords fileDDnameKeyword;
			public TdsFLFileDDnameKeywords FileDDnameKeyword
			{
				get { return fileDDnameKeyword; }
				set
				{
					// Null is refused only for a fresh builder; with an origin, a null keyword
					// makes Copy keep the origin's keyword.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "FileDDnameKeyword value can't be null.");
					fileDDnameKeyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// Gets the child builder for the path through GetBuilder with the given factory; once
			/// one is held, BuildImpl builds the path from it instead of the stored value.
			/// </summary>
			public TBuilder GetFiledIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: TdsPath
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsPath, TNode, TBuilder>(factory, ref filedID);
			}

			public void SetFiledIDBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: TdsPath
			{
				filedID.SetBuilder(builder, this);
			}

			public TdsPath.Builder GetFiledIDBuilder()
			{
				return GetFiledIDBuilder(TdsPath.Factory);
			}

			BaseBuilder.Member<TdsPath> filedID = new BaseBuilder.Member<TdsPath>(
			);

			public TdsPath FiledID
			{
				get { return filedID.Value; }
				set
				{
					// Unlike the keyword, a null path is refused even when an origin exists.
					if (value == null)
						throw new ArgumentNullException("value", "FiledID value can't be null.");
					filedID.SetValue(value, this);
				}
			}

			public MemberProxy<TdsPath> GetFiledIDSlot()
			{
				// The static lambda returns a reference to the filedID field, so the proxy can
				// read and replace the member in place.
				return CreateMemberProxy(this, static(Builder builder) => ref builder.filedID);
			}

			/// <summary>
			/// With an origin, builds through Copy so unchanged members and copy tracking carry
			/// over. Otherwise it asks TdsEmit for a new node with the collected comments, and
			/// turns an ArgumentNullException from an unset member into the builder's
			/// missing-member error.
			/// </summary>
			protected override TdsFLFileDDnameAssign BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						fileDDnameKeyword,
						((IBuilder<TdsPath>)filedID.Builder)?.Build() ?? filedID.Value,
						CopyTrackerToken
					);
				try
				{
					return TdsEmit.Instance.FLFileDDnameAssign(
						fileDDnameKeyword,
						((IBuilder<TdsPath>)filedID.Builder)?.Build() ?? filedID.Value,
						Comments
					);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
		#endregion
	}
}
