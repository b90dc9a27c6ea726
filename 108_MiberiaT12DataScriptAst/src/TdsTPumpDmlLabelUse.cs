/*
 * Defines a syntax-tree node made of a keyword, an opening punctuator, a comma-separated
 * identifier sequence and a closing punctuator. The internal constructors reject null children,
 * while the protected constructors and the serializer assign fields directly. GetSlot exposes the
 * children in source order, Replace and Copy rebuild the node through TdsEmit, and the nested
 * Serializer writes and reads the children in that same order. The nested Builder can change only
 * the identifier list, either from scratch or starting from an existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast {
	using Miberia.Assessment.AssessmentMode.Attributes;

	
	public class TdsTPumpDmlLabelUse : TdsTPumpDmlLabelAction {
		public readonly TdsKeyword Use;
		public readonly TdsPunctuator Lpar;
		/// <summary>
		/// GetSlot, Copy and the serializer each handle this list as a single child, even though it
		/// holds many tokens.
		/// </summary>
		public readonly Sequence<TdsIdent, TdsComma> UseField;
		public readonly TdsPunctuator Rpar;

		public new const string NodeName = "TPumpDmlLabelUse";
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723739458377L;

		
		/// <summary>
		/// Validation runs inside the chained this(...) call because a constructor initializer
		/// can't hold statements. MemberValidation throws before any field is set, and otherwise
		/// returns true so that use passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal TdsTPumpDmlLabelUse(TdsKeyword use, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> useField, TdsPunctuator rpar)
		: this(MemberValidation(use, lpar, useField, rpar) ? use : null, lpar, useField, rpar, 0)
		{}
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(TdsKeyword use, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> useField, TdsPunctuator rpar)
		{
			// Checks the children in field order and reports only the first null, so a node
			// missing both Lpar and Rpar throws with the parameter name "Lpar".
			var nullMember = 
				use == null ? "Use" :
				lpar == null ? "Lpar" :
				useField == null ? "UseField" :
				rpar == null ? "Rpar" :
                 null;
			if (null != nullMember)
				throw new ArgumentNullException(nullMember, "TdsTPumpDmlLabelUse must not contain null members.");
			return true;
		}
		/// <summary>
		/// Unvalidated path used by the serializer and the validating constructor. The int
		/// parameter only makes this signature distinct from the internal constructor with the same
		/// four children.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpDmlLabelUse(TdsKeyword use, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> useField, TdsPunctuator rpar, int __filler) // filler ignored
			: base(0)
		{
			this.Use = use;
			this.Lpar = lpar;
			this.UseField = useField;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage()]
		internal TdsTPumpDmlLabelUse(TdsKeyword use, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> useField, TdsPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(use, lpar, useField, rpar) ? use : null, lpar, useField, rpar)
		{}
		/// <summary>
		/// Passes false as the base error flag, unlike the single-LocationInfo error constructor
		/// below, which passes true.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpDmlLabelUse(ref LocationInfo locationInfo, TdsKeyword use, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> useField, TdsPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Use = use;
			this.Lpar = lpar;
			this.UseField = useField;
			this.Rpar = rpar;
		}

		// Error constructors
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpDmlLabelUse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage()]
		protected internal TdsTPumpDmlLabelUse(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage()]
		protected internal TdsTPumpDmlLabelUse(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		// Copy constructor
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpDmlLabelUse(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage()]
		protected override int AstType { get { return TdsConstants.TPumpDmlLabelUse; } }
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 follow source order and must stay in step with SlotCount. The
			// sequence fills the slot itself because it wraps several tokens.
			switch (index)
			{
				case 0: return slot.Fill(this.Use);
				case 1: return slot.Fill(this.Lpar);
				case 2: return this.UseField.Fill(ref slot);
				case 3: return slot.Fill(this.Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage()]
		public static new Factory<TdsTPumpDmlLabelUse, TdsTPumpDmlLabelUse.Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage()]
		public TdsTPumpDmlLabelUse Copy(Sequence<TdsIdent, TdsComma> useField = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null useField keeps the current list, and the keyword and both punctuators are
			// always reused from this node. So Copy() gives a node with the same four children,
			// registered through TrackCopy.
			var n = TdsEmit.Instance.CreateTPumpDmlLabelUse(
				this.Use,
				this.Lpar,
				useField ?? this.UseField,
				this.Rpar);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the context, so a replacement anywhere below produces a new
			// parent built by TdsEmit.
			return TdsEmit.Instance.CreateTPumpDmlLabelUse(
				ctx.Apply<TdsKeyword>(this.Use),
				ctx.Apply<TdsPunctuator>(this.Lpar),
				ctx.Apply<TdsIdent, TdsComma>(this.UseField),
				ctx.Apply<TdsPunctuator>(this.Rpar));
		}




		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<TdsTPumpDmlLabelUse, TdsTPumpDmlLabelUse.Builder> {
			protected override TdsTPumpDmlLabelUse CreateErrorNode(ref LocationInfo location) { return new TdsTPumpDmlLabelUse(ref location); }
			protected override TdsTPumpDmlLabelUse CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTPumpDmlLabelUse(text); }
			public override TdsTPumpDmlLabelUse.Builder CreateBuilder(TdsTPumpDmlLabelUse node) { return new TdsTPumpDmlLabelUse.Builder(node); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTPumpDmlLabelUse> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// This order must match the reads in CreateObject: keyword, opening punctuator,
			/// sequence, closing punctuator.
			/// </summary>
			protected override void WriteChildren(TdsTPumpDmlLabelUse node, SerializerContext ctx)
			{
				ctx.Write(node.Use);
				ctx.Write(node.Lpar);
				node.UseField.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			protected override TdsTPumpDmlLabelUse CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip null validation.
				return new TdsTPumpDmlLabelUse(
					(TdsKeyword) ctx.Read(),
					(TdsPunctuator) ctx.Read(),
					Sequence<TdsIdent, TdsComma>.Read(ctx),
					(TdsPunctuator) ctx.Read(),
					0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<TdsTPumpDmlLabelUse> {
			/// <summary>
			/// Raw list and lazily created builder. When the builder exists, BuildImpl uses its
			/// result instead of the raw list.
			/// </summary>
			Sequence<TdsIdent, TdsComma> useField;
			SequenceBuilder<TdsIdent, TdsComma> useFieldBuilder;

			public Builder(TdsTPumpDmlLabelUse origin = null)
				: base(origin)
			{
				if(null != origin)
				{
					this.useField = origin.UseField;
				}
			}

			public override int TypeId { get { return TdsConstants.TPumpDmlLabelUse; } }
			public SequenceBuilder<TdsIdent, TdsComma> UseFieldBuilder
			{
				// The sequence builder starts from whatever list is held when it is first
				// requested.
				get { return this.useFieldBuilder ?? (this.useFieldBuilder = this.CreateSequenceBuilder(this.useField)); }
			}
			public Sequence<TdsIdent, TdsComma> UseField
			{
				get { return this.useField; }
				// Dropping the pending sequence builder keeps its older edits from overriding the
				// newly assigned list.
				set { this.useField = value; SetModified(); this.useFieldBuilder = null; }
			}

			protected override TdsTPumpDmlLabelUse BuildImpl()
			{
				if (null != base.Origin)
				{
					// With an origin, only the list can differ, and the keyword and punctuators
					// come from the origin through Copy.
					return base.Origin.Copy(
						this.useFieldBuilder?.Build() ?? this.useField,
						this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the list and comments are passed. Any
					// ArgumentNullException from the emitter is rethrown as the builder's
					// missing-member exception.
					return TdsEmit.Instance.TPumpDmlLabelUse(
						this.useFieldBuilder?.Build() ?? this.useField,
						Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

}
