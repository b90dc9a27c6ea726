/*
 * Represents a PL/SQL reference made of a cursor name with an optional argument list, as an
 * immutable statement node. Construction works the same way as in similar nodes. Internal
 * constructors reject a null cursor name, protected ones skip that check for deserialization and
 * error nodes, and every constructor reads the shared InitToken. The nested Serializer writes the
 * name and then the optional arguments, and reads them back in that order. Copy, Replace and the
 * nested Builder produce new nodes through OraEmit, and the Builder either edits a copy of an
 * origin node or assembles a fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST; 
namespace Miberia.Ora.Sql.Ast
{
	public class OraPlNameParameters : SqlStat
	{
		#region Children
		public readonly SqlName CursorName;
		/// <summary>
		/// Empty when the reference has no argument list.
		/// </summary>
		public readonly Option<SqlArgumentList> ArgumentList;
		#endregion
		public const string NodeName = "PlNameParameters";
		private static readonly Nil InitToken;

		/// <summary>
		/// Reading OraLanguageServices.InitToken here touches OraLanguageServices before the first
		/// node of this type is constructed.
		/// </summary>
		static OraPlNameParameters()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Validates CursorName and then forwards to the unchecked overload; the trailing 0 only
		/// selects that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlNameParameters(SqlName cursorName, Option<SqlArgumentList> argumentList)
		: this(MemberValidation(cursorName) ? cursorName : null, argumentList, 0) { }

		/// <summary>
		/// Only CursorName is required; the argument list is an Option and is never checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName cursorName)
		{
			string missingMember =
				 cursorName == null ? "CursorName" :
				   null;
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "OraPlNameParameters must not contain null members.");
			return true;
		}

		/// <summary>
		/// Does no validation; the serializer's CreateObject relies on this so stored nodes are
		/// restored as written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlNameParameters(SqlName cursorName, Option<SqlArgumentList> argumentList, int __filler)
			: base(0)
		{
			var initTokenInit = InitToken;
			this.CursorName = cursorName;
			this.ArgumentList = argumentList;
		}

		[ExcludeFromCodeCoverage]
		internal OraPlNameParameters(
				SqlName cursorName, Option<SqlArgumentList> argumentList, 
				ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(cursorName) ? cursorName : null, argumentList)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraPlNameParameters(
				ref LocationInfo locationInfo,
				SqlName cursorName, Option<SqlArgumentList> argumentList
		) : base(ref locationInfo, false)
		{
			var initTokenInit = InitToken;
			this.CursorName = cursorName;
			this.ArgumentList = argumentList;
		}

		/// <summary>
		/// Error-node constructors: the children stay at their defaults and the node is built from
		/// a location, from raw text or from a single atom.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlNameParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var initTokenInit = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal OraPlNameParameters(Sequence<PlainAtom> text) : base(text) { var initTokenInit = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal OraPlNameParameters(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { var initTokenInit = InitToken; }

		[ExcludeFromCodeCoverage]
		protected OraPlNameParameters(PlainAtom node) : base(node) { var initTokenInit = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlNameParameters;

		/// <summary>
		/// Slot 0 is the cursor name and slot 1 the optional argument list; any other index,
		/// including a negative one, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index==0) return slot.Fill(CursorName);
			if(index==1) return ArgumentList.Fill(ref slot);
			throw new System.ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlNameParameters, OraPlNameParameters.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlNameParameters, OraPlNameParameters.Builder>
		{
			protected override OraPlNameParameters CreateErrorNode(ref LocationInfo location)
				=> new OraPlNameParameters(ref location);

			protected override OraPlNameParameters CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraPlNameParameters(text);

			public override Builder CreateBuilder(OraPlNameParameters node)
				=> new Builder(node);
		}

		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723780412312L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlNameParameters>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Must match the read order in CreateObject: name first, then the Option.
			/// </summary>
			protected override void WriteChildren(OraPlNameParameters node, SerializerContext ctx)
			{
				ctx.Write(node.CursorName);
				node.ArgumentList.Serialize(ctx);
			}

			protected override OraPlNameParameters CreateObject(SerializerContext ctx)
			{
				return new OraPlNameParameters(
					(SqlName)ctx.Read(),
					Option<SqlArgumentList>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// A null cursorName keeps the current name, so Copy cannot clear it. A null nullable
		/// Option keeps the argument list, while a supplied Option, even an empty one, replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlNameParameters Copy(
				SqlName cursorName = null, Option<SqlArgumentList>? argumentList = null,
				ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var copy = OraEmit.Instance.CreatePlNameParameters(cursorName ?? this.CursorName,
				argumentList != null ? argumentList.Value : this.ArgumentList
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from the replacer's result for each child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlNameParameters(
				ctx.Apply(CursorName),
				ctx.Apply(ArgumentList)
			);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlNameParameters>
		{

			/// <summary>
			/// Each Member holds either a value or a child builder for one child.
			/// </summary>
			private Member<SqlName> cursorName;
			private Member<SqlArgumentList> argumentList;
			public Builder(OraPlNameParameters origin = null) : base(origin)
			{
				if (origin != null)
				{
								// The argument list is copied only when the origin has one, so an
								// empty origin Option leaves the member unset.
								cursorName.Value = origin.CursorName;
								if (origin.ArgumentList.HasValue) argumentList.Value = origin.ArgumentList.Value;
				}
			}

			public override int TypeId => OraConstants.PlNameParameters;

			/// <summary>
			/// Null is rejected at assignment, so an unset name can only come from never assigning
			/// it.
			/// </summary>
			public SqlName CursorName{ get => cursorName.Value; set {
				cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
			}}

			public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref this.cursorName);
			public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
				=> this.cursorName.SetBuilder(builder, this);
			public MemberProxy<SqlName> GetCursorNameSlot()
				=> this.CreateMemberProxy(CursorNameAccess);
			private static MemberAccessor<SqlName, OraPlNameParameters.Builder> CursorNameAccess =
				new MemberAccessor<SqlName, Builder>(builder => ref builder.cursorName);
			public SqlArgumentList ArgumentList{ get => argumentList.Value; set {
				argumentList.SetValue(value, this);
			}}

			public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref this.argumentList);

			public SqlArgumentList.Builder GetArgumentListBuilder()
				=> this.GetArgumentListBuilder(SqlArgumentList.Factory);

			public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
				=> this.argumentList.SetBuilder(builder, this);

			public MemberProxy<SqlArgumentList> GetArgumentListSlot()
				=> this.CreateMemberProxy(ArgumentListAccess);
			private static MemberAccessor<SqlArgumentList, OraPlNameParameters.Builder> ArgumentListAccess =
				new MemberAccessor<SqlArgumentList, Builder>(builder => ref builder.argumentList);

			/// <summary>
			/// With an origin, the builder returns a Copy carrying the copy-tracker token, and it
			/// wraps the argument list in an Option. Without an origin, it calls OraEmit directly.
			/// In both cases a pending argument-list builder wins over a stored value.
			/// </summary>
			protected override OraPlNameParameters BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
				cursorName.GetValue(),
					Option.New<SqlArgumentList>(argumentList.Builder?.Build() ?? argumentList.Value),
										CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.PlNameParameters(cursorName.GetValue(),
							argumentList.Builder?.Build() ?? argumentList.Value);
					}
					catch(ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
