/*
 * An immutable syntax-tree node for a FOR body that loops over a named cursor, holding a keyword,
 * a cursor name and an optional argument list. Internal constructors null-check the keyword and
 * name, then chain to protected constructors; error nodes are made instead from a location or from
 * raw text through the factory. The base class reads the children by position through GetSlot.
 * Copy and Replace rebuild the node through VtEmit, and the nested Builder edits it. The
 * Serializer writes the three children in slot order and reads them back in that same order.
 */
namespace Miberia.Vt.Sql.Ast {
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;

	public class VtForCursorBody : SqlBaseForBody {

		public readonly SqlKeyword Cursor;

		public readonly SqlName CursorName;

		public readonly Option<VtCursorArgList> Arguments;

		public const string NodeName = "ForCursorBody";

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtForCursorBody(SqlKeyword cursor, SqlName cursorName, Option<VtCursorArgList> arguments)
			: this(MemberValidation(cursor, cursorName)? cursor: default(SqlKeyword), cursorName, arguments, 0) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @cursor, SqlName @cursorName) {
			// Cursor is checked before CursorName, so if both are null the exception names Cursor.
			var __whichParam__ = (@cursor == null) ? "Cursor" : ((@cursorName == null) ? "CursorName" : default(string));
			if(__whichParam__ != null)
				throw new System.ArgumentNullException(__whichParam__, "VtForCursorBody must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtForCursorBody(SqlKeyword @cursor, SqlName @cursorName, Option<VtCursorArgList> @arguments, int __filler)
			: base(0) {
			_ = InitToken;

			this.Cursor = cursor;
			this.CursorName = cursorName;
			this.Arguments = arguments;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtForCursorBody(SqlKeyword @cursor, SqlName @cursorName, Option<VtCursorArgList> @arguments, ref LocationInfo @locationInfo)
			: this(ref  @locationInfo, MemberValidation(cursor, cursorName)? cursor: default(SqlKeyword), cursorName, arguments) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtForCursorBody(ref LocationInfo @locationInfo, SqlKeyword @cursor, SqlName @cursorName, Option<VtCursorArgList> @arguments)
			: base(ref  @locationInfo, false) {
			_ = InitToken;

			this.Cursor = cursor;
			this.CursorName = cursorName;
			this.Arguments = arguments;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtForCursorBody(ref LocationInfo @locationInfo, bool isError)
			: base(ref  @locationInfo, isError) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtForCursorBody(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtForCursorBody(ref LocationInfo @locationInfo)
			: base(ref  @locationInfo, true) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtForCursorBody(PlainAtom node)
			: base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.ForCursorBody; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// The slot order is 0 Cursor, 1 CursorName, 2 Arguments, which matches SlotCount of 3.
			// Index 2 lets the Option fill the slot itself, so an absent argument list is handled
			// there.
			switch(index) {
				case 0: return slot.Fill(this.Cursor);
				case 1: return slot.Fill(this.CursorName);
				case 2: return this.Arguments.Fill(ref  slot);
				default: throw new System.ArgumentException("Index out of bounds" );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// The factory is created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<VtForCursorBody, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtForCursorBody, Builder> {
			protected override VtForCursorBody CreateErrorNode(ref LocationInfo @location) {
				return new VtForCursorBody(ref  @location);
			}

			protected override VtForCursorBody CreateErrorNode(Sequence<PlainAtom> text) {
				return new VtForCursorBody(text);
			}

			public override Builder CreateBuilder(VtForCursorBody node) {
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public VtForCursorBody Copy(SqlName @cursorName = default(SqlName), Option<VtCursorArgList>? @arguments = default(Option<VtCursorArgList>?), ICopyTrackerTokenSource trackerTokenSource = null) {
			VtForCursorBody result = VtEmit.Instance.CreateForCursorBody(Cursor, cursorName ?? CursorName, arguments ?? Arguments);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The context is applied to each child in slot order, and a new node is emitted from
			// the results.
			return VtEmit.Instance.CreateForCursorBody(ctx.Apply(this.Cursor), ctx.Apply(this.CursorName), ctx.Apply(this.Arguments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtForCursorBody> {

			/// <summary>
			/// The builder holds no Cursor member. A copy keeps the origin's keyword, and a fresh
			/// node comes from VtEmit.ForCursorBody, which is not given one.
			/// </summary>
			private Member<SqlName> cursorName;

			private Member<VtCursorArgList> arguments;

			public Builder(VtForCursorBody origin = null)
				: base(origin) {
				if(origin == null)
					return;
				this.cursorName.Value = origin.CursorName;
				if(origin.Arguments.HasValue)
					this.arguments.Value = origin.Arguments.Value;
			}

			public override int TypeId { get { return VtConstants.ForCursorBody; } }

			public SqlName CursorName {
				get { return this.cursorName.Value; }
				// A throw expression rejects null here, while the Arguments setter accepts any
				// value.
				set { this.cursorName.SetValue(value ?? throw new System.ArgumentNullException("value", "CursorName value can't be null." ), this); } 
			}

			public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.cursorName); }

			public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName { this.cursorName.SetBuilder(builder, this); }

			public MemberProxy<SqlName> GetCursorNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, new MemberAccessor<SqlName, Builder>(static builder => ref builder.cursorName)); }

			public VtCursorArgList Arguments {
				get { return this.arguments.Value; }
				set { this.arguments.SetValue(value, this); } 
			}

			public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : VtCursorArgList
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.arguments); }
			public VtCursorArgList.Builder GetArgumentsBuilder() { return this.GetArgumentsBuilder(VtCursorArgList.Factory); }

			public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : VtCursorArgList { this.arguments.SetBuilder(builder, this); }

			public MemberProxy<VtCursorArgList> GetArgumentsSlot() { return CreateMemberProxy<Builder, VtCursorArgList>(this, new MemberAccessor<VtCursorArgList, Builder>(static builder => ref builder.arguments)); }

			protected override VtForCursorBody BuildImpl() {
				// When editing an existing node, Copy is used. For arguments, a nested builder's
				// result takes precedence over a stored value.
				if((object)this.Origin != null)
					return Origin.Copy(cursorName.GetValue(), Zenletia.Common.AST.Option.New(((IBuilder<VtCursorArgList>)arguments.Builder)?.Build() ?? arguments.Value), this.CopyTrackerToken);
				try {
					// A missing cursor name surfaces as ArgumentNullException and is rethrown as
					// this builder's missing-member exception.
					return VtEmit.Instance.ForCursorBody(cursorName.GetValue(), ((IBuilder<VtCursorArgList>)arguments.Builder)?.Build() ?? arguments.Value, this.Comments);
				} catch(System.ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtForCursorBody> {

			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(VtForCursorBody node, SerializerContext ctx) {
				ctx.Write(node.Cursor);
				ctx.Write(node.CursorName);
				// The write order must match the read order in CreateObject.
				node.Arguments.Serialize(ctx); }

			protected override VtForCursorBody CreateObject(SerializerContext ctx) {
				// This uses the filler constructor, so deserialized nodes skip the null-member
				// validation.
				return new VtForCursorBody((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<VtCursorArgList>.Read(ctx), 0); }
		}

		/// <summary>
		/// Serializer.Key returns this value to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723730686367L;
		private static new readonly Nil InitToken;

		static VtForCursorBody() {
			// Because of this assignment, the first use of this type reads
			// VtLanguageServices.InitToken, which forces that class's static initialization.
			VtForCursorBody.InitToken = VtLanguageServices.InitToken;
		}
	}
}
