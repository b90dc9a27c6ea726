/*
 * Defines a column-option syntax node with two required children, the Null keyword and a
 * literal-expression Text, together with its constructors, slot access, serialization, copying and
 * a builder. The validating internal constructors reject a null child, then chain to protected
 * constructors that only assign fields. Error-node constructors leave both children unset. The
 * keyword-then-Text order is shared by GetSlot, the serializer's write and read steps, and the
 * emit calls. Copy and Builder.BuildImpl keep the keyword and can replace Text, which the Builder
 * holds as a member that can be a node or a nested builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Script.Ast
{
	public class OrasNullClause : OrasColumnOption
	{
		/// <summary>
		/// The name of the node type of OrasNullClause.
		/// </summary>
		public const string NodeName = "NullClause";

		/// <summary>
		/// Cached factory instance, created on the first read of Factory and reused after that.
		/// </summary>
		private static OrasNullClause.NodeFactory factory;
		public readonly OrasKeyword Null;
		public readonly OrasLiteralExpr Text;

		#region Constructors

		/// <summary>
		/// The @ prefix lets the C# keyword null be used as a parameter name; validation runs in
		/// the initializer, so a null child throws before the base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasNullClause(OrasKeyword @null, OrasLiteralExpr text)
			: this(MemberValidation(@null, text) ? @null : null, text, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OrasKeyword @null, OrasLiteralExpr text)
		{
			// The checks run in order: with @null and text both null the exception names Null, and
			// with only text null it names Text.
			string noNullAllowedStaticErrorMessageArg;
			if(@null == null) noNullAllowedStaticErrorMessageArg = "Null";
			else if(text == null) noNullAllowedStaticErrorMessageArg = "Text";
			else noNullAllowedStaticErrorMessageArg = null;
			if (noNullAllowedStaticErrorMessageArg != null) throw new ArgumentNullException(noNullAllowedStaticErrorMessageArg, "OrasNullClause must not contain null members.");
			return true;
		}
		#endregion
		#region Constructors for abstract base classes

		/// <summary>
		/// The unused int parameter only separates this storing constructor from the validating
		/// one; it performs no null check, and the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasNullClause(OrasKeyword @null, OrasLiteralExpr text, int __filler)
			: base(0)
		{
			Null = @null;
			Text = text;
		}

		#endregion
		#region Constructors with LocationInfo

		/// <summary>
		/// Here locationInfo comes last while the protected overload takes it first, which keeps
		/// the two signatures distinct.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasNullClause(OrasKeyword @null, OrasLiteralExpr text, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@null, text) ? @null : null, text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OrasNullClause(ref LocationInfo locationInfo, OrasKeyword @null, OrasLiteralExpr text)
			: base(ref locationInfo, false)
		{
			Null = @null;
			Text = text;
		}

		#endregion
		#region Constructors for error nodes

		/// <summary>
		/// The constructors in this region build error nodes and never assign Null or Text, so both
		/// stay null on them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasNullClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasNullClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasNullClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		#endregion
		#region Constructors w/PlainAtom

		[ExcludeFromCodeCoverage]
		protected OrasNullClause(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.NullClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 is Text, matching a SlotCount of 2; any other index
			// throws ArgumentException.
			if (index == 0) return slot.Fill(Null);
			if (index == 1) return slot.Fill(Text);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<OrasNullClause, OrasNullClause.Builder> Factory
			=> factory ?? (factory = new OrasNullClause.NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasNullClause, OrasNullClause.Builder>
		{
			protected override OrasNullClause CreateErrorNode(ref LocationInfo location)
				=> new OrasNullClause(ref location);
			protected override OrasNullClause CreateErrorNode(Sequence<PlainAtom> text)
				=> new OrasNullClause(text);
			
			public override Builder CreateBuilder(OrasNullClause node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OrasNullClause>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Children are written keyword first, then Text, and CreateObject must read them back
			/// in that same order.
			/// </summary>
			protected override void WriteChildren(OrasNullClause node, SerializerContext ctx)
			{
				ctx.Write(node.Null);
				ctx.Write(node.Text);
			}

			protected override OrasNullClause CreateObject(SerializerContext ctx)
			{
				// The Read calls run left to right, so the first value becomes the keyword; this
				// constructor performs no null check.
				return new OrasNullClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Per-class constant returned as the serializer's Key; it differs from the other two
		/// classes' values.
		/// </summary>
		private const long uniqueKey = 639276724017974258L;

		[ExcludeFromCodeCoverage]
		public OrasNullClause Copy(OrasLiteralExpr text = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null text argument keeps the current Text: Copy() duplicates the node, while
			// Copy(t) keeps the same keyword with t as Text.
			OrasNullClause result = OrasEmit.Instance.CreateNullClause(Null, text ?? Text);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply and a new node is emitted from the results,
			// because the readonly fields can't be reassigned.
			return OrasEmit.Instance.CreateNullClause(ctx.Apply(Null), ctx.Apply(Text));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasNullClause>
		{
			/// <summary>
			/// Builder-side state for Text; it is set through the Text setter or through
			/// SetTextBuilder.
			/// </summary>
			Member<OrasLiteralExpr> text;
			public Builder(OrasNullClause origin = null) : base(origin)
			{
				if(origin != null)
				{
					// Seeding from the origin means an untouched builder rebuilds with the
					// origin's Text.
					text.Value = origin.Text;
				}
			}

			public override int TypeId => OrasConstants.NullClause;

			public OrasLiteralExpr Text
			{
				get { return text.Value; }
				set
				{
					// The throw expression rejects null before SetValue runs, so Text can't be
					// cleared through this setter.
					text.SetValue(value ?? throw new ArgumentNullException("value", "Text value can't be null."), this);
				}
			}
			public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OrasLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref text);
			}
			public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OrasLiteralExpr
			{
				text.SetBuilder(builder, this);
			}
			public MemberProxy<OrasLiteralExpr> GetTextSlot()
			{
				// The static lambda returns a ref to the text field, so the proxy reaches the
				// member of whichever builder it is given.
				return CreateMemberProxy(this, static builder => ref builder.text);
			}

			protected override OrasNullClause BuildImpl()
			{
				if(Origin != null)
				{
					// Copying keeps the origin's keyword and uses the member's current value as
					// Text.
					return Origin.Copy(text.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Without an origin, a node is emitted from Text and the comments only; any
					// ArgumentNullException is rethrown as the builder's missing-member exception.
					return OrasEmit.Instance.NullClause(
						text.GetValue(), 
						Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
