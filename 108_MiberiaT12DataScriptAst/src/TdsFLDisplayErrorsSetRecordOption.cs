/*
 * Represents a set-record option node that holds two required keywords, Display and Errors, and an
 * optional literal, Efilename, and exposes them to the tree machinery as three ordered slots. The
 * validating constructors reject null keywords before any field is stored. The error constructors,
 * which the nested NodeFactory uses, leave the members unset and mark the node as an error.
 * Because all members are readonly, Copy and Replace build new nodes through TdsEmit instead of
 * changing this one. The nested Serializer writes and reads the members in one fixed order, and
 * the nested Builder lets only Efilename change before it produces a node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
	[ExcludeFromCodeCoverage]
	public class TdsFLDisplayErrorsSetRecordOption : TdsFLSetRecordOption, IFLoadAst
	{
		public readonly TdsKeyword Display;
		public readonly TdsKeyword Errors;
		public readonly global::Zenletia.Common.AST.Option<TdsLiteralExpr> Efilename;

		public const string NodeName = "FLDisplayErrorsSetRecordOption";
		static NodeFactory factory;
		private const long uniqueKey = 639276723738904617;
		/// <summary>
		/// MemberValidation runs inside the initializer, so a null keyword throws before any field
		/// is set. Because validation either throws or returns true, display is always the value
		/// passed on. Efilename is an Option and is not checked.
		/// </summary>
		internal TdsFLDisplayErrorsSetRecordOption(TdsKeyword display, TdsKeyword errors, global::Zenletia.Common.AST.Option<TdsLiteralExpr> efilename)
			: this(
			MemberValidation(
				display, errors)
			? display : default(TdsKeyword),
					 errors,
			efilename, 0)
		{ }
		/// <summary>
		/// Display is checked before Errors, so when both are null the exception names only
		/// Display. It returns true only so that it can be used in a constructor initializer
		/// expression.
		/// </summary>
		static bool MemberValidation(TdsKeyword display, TdsKeyword errors)
		{
			string parameter =
				display is null
					? nameof(Display)
					: errors is null
						? nameof(Errors)
						: null;
			if (parameter != null)
				throw new ArgumentNullException(parameter, "TdsFLDisplayErrorsSetRecordOption must not contain null members.");

			return true;
		}
		/// <summary>
		/// The __filler argument only tells this overload apart from the internal one. The
		/// deserializer calls this constructor directly, so keywords read from a stream are not
		/// null-checked.
		/// </summary>
		protected TdsFLDisplayErrorsSetRecordOption(TdsKeyword display, TdsKeyword errors, global::Zenletia.Common.AST.Option<TdsLiteralExpr> efilename, int __filler)
		: base(0)
		{
			Display = display;
			Errors = errors;
			Efilename = efilename;
		}

		/// <summary>
		/// Validates like the plain constructor, but also records the source location and passes
		/// isError false to the base.
		/// </summary>
		internal TdsFLDisplayErrorsSetRecordOption(TdsKeyword display, TdsKeyword errors, global::Zenletia.Common.AST.Option<TdsLiteralExpr> efilename, ref LocationInfo locationInfo)
			: this(ref locationInfo,
			MemberValidation(
				display, errors)
			? display : default(TdsKeyword),
					 errors,
			efilename)
		{ }

		protected TdsFLDisplayErrorsSetRecordOption(ref LocationInfo locationInfo, TdsKeyword display, TdsKeyword errors, global::Zenletia.Common.AST.Option<TdsLiteralExpr> efilename)
			: base(ref locationInfo, false)
		{
			Display = display;
			Errors = errors;
			Efilename = efilename;
		}
		protected TdsFLDisplayErrorsSetRecordOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		protected internal TdsFLDisplayErrorsSetRecordOption(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node from a location only: Display and Errors stay null and Efilename
		/// keeps its default. NodeFactory.CreateErrorNode uses this constructor.
		/// </summary>
		protected internal TdsFLDisplayErrorsSetRecordOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		protected TdsFLDisplayErrorsSetRecordOption(Zenletia.Common.AST.PlainAtom node) : base(node) { }
		protected override int AstType
		{
			get { return TdsConstants.FLDisplayErrorsSetRecordOption; }
		}

		/// <summary>
		/// Slot indexes follow declaration order (0 Display, 1 Errors, 2 Efilename) and must stay
		/// in step with SlotCount. The optional Efilename fills the slot through its own Fill, and
		/// any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Display);
				case 1: return slot.Fill(Errors);
				case 2: return Efilename.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		protected override int SlotCount
		{
			get { return 3; }
		}

		public static global::Zenletia.Common.AST.Factory<TdsFLDisplayErrorsSetRecordOption, Builder> Factory
		{
			// The factory is created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Display and Errors are always reused. Passing null for efilename keeps the current
		/// Efilename, while any supplied Option, even an empty one, replaces it. The new node and
		/// the token source then go to TrackCopy.
		/// </summary>
		public TdsFLDisplayErrorsSetRecordOption Copy(
			global::Zenletia.Common.AST.Option<TdsLiteralExpr>? efilename = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = TdsEmit.Instance.CreateFLDisplayErrorsSetRecordOption(Display, Errors, efilename ?? Efilename);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		/// <summary>
		/// Each member passes through ctx.Apply in constructor order, and the result is a fresh
		/// node.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLDisplayErrorsSetRecordOption
				( ctx.Apply(Display)
				, ctx.Apply(Errors)
				, ctx.Apply(Efilename)
				);
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsFLDisplayErrorsSetRecordOption, Builder>
		{
			protected override TdsFLDisplayErrorsSetRecordOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdsFLDisplayErrorsSetRecordOption(ref location);
			}
			protected override TdsFLDisplayErrorsSetRecordOption CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsFLDisplayErrorsSetRecordOption(text);
			}
			public override Builder CreateBuilder(TdsFLDisplayErrorsSetRecordOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLDisplayErrorsSetRecordOption>
		{
			/// <summary>
			/// Identifies this node type's records in serialized data.
			/// </summary>
			public override long Key
			{
				get { return TdsFLDisplayErrorsSetRecordOption.uniqueKey; }

			}
			/// <summary>
			/// The write order Display, Errors, Efilename must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsFLDisplayErrorsSetRecordOption node, SerializerContext ctx)
			{
				ctx.Write(node.Display);
				ctx.Write(node.Errors);
				node.Efilename.Serialize(ctx);
			}
			/// <summary>
			/// Uses the filler constructor, so no null check or location is applied. The three
			/// reads run left to right, matching WriteChildren.
			/// </summary>
			protected override TdsFLDisplayErrorsSetRecordOption CreateObject(SerializerContext ctx)
			{
				return new TdsFLDisplayErrorsSetRecordOption
					((TdsKeyword)ctx.Read()
					, (TdsKeyword)ctx.Read()
					, Option<TdsLiteralExpr>.Read(ctx)
					, 0
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLDisplayErrorsSetRecordOption>
		{
			/// <summary>
			/// Holds either a plain value or a child builder for Efilename. Display and Errors have
			/// no builder member and come from the origin or from TdsEmit.
			/// </summary>
			private BaseBuilder.Member<TdsLiteralExpr> efilename;

			/// <summary>
			/// With an origin, Efilename is copied in only when it is present; an absent one leaves
			/// the member empty.
			/// </summary>
			public Builder(TdsFLDisplayErrorsSetRecordOption origin = null) : base(origin)
			{
				if (origin is null) return;

				if (origin.Efilename.HasValue)
					efilename.Value = origin.Efilename.Value;
			}
			public override int TypeId { get { return TdsConstants.FLDisplayErrorsSetRecordOption; } }

			public TdsLiteralExpr Efilename
			{
				set { this.efilename.SetValue(value, this); }
				get { return this.efilename.Value; }
			}

			public TBuilder GetEfilenameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.efilename);
			}

			public void SetEfilenameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode
				: TdsLiteralExpr
			{
				this.efilename.SetBuilder(builder, this);
			}
			public MemberProxy<TdsLiteralExpr> GetEfilenameSlot()
			{
				return CreateMemberProxy<Builder, TdsLiteralExpr>(this, @this => ref @this.efilename);
			}
			/// <summary>
			/// A pending child builder takes precedence over a stored value. With an origin, the
			/// result is a copy that keeps the origin's keywords. Without one, TdsEmit creates the
			/// node with the builder's comments, and a null-argument failure is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override TdsFLDisplayErrorsSetRecordOption BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(Option.New(efilename.Builder?.Build() ?? efilename.Value), CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.FLDisplayErrorsSetRecordOption(efilename.Builder?.Build() ?? efilename.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
