/*
 * Defines a syntax tree node pairing a Notify keyword with a Mode that is a Choice between a
 * TdsKeyword and a TdsTPumpNotifyMode node. The internal constructors validate both members,
 * treating a Choice whose Value is null as missing, then chain to protected constructors that only
 * store them. Mode is placed in its slot and serialized through the Choice's own Fill, Serialize
 * and Read. The Builder holds Mode either as a plain Choice or through a ChoiceBuilder created on
 * demand, and BuildImpl prefers the nested builder when one exists.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTPumpNotify : TdsCompound, ITPump
	{
		public readonly TdsKeyword Notify;
		public readonly Choice<TdsKeyword, TdsTPumpNotifyMode> Mode;
		public const string NodeName = "TPumpNotify";
		static NodeFactory? factory;
		const long uniqueKey = 639276723739322742L;
		[ExcludeFromCodeCoverage]
		internal TdsTPumpNotify(TdsKeyword notify, Choice<TdsKeyword, TdsTPumpNotifyMode> mode) : this(MemberValidation(notify, mode) ? notify : default!, mode, 0) {}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword notify, Choice<TdsKeyword, TdsTPumpNotifyMode> mode)
		{
			if(notify is null)
				throw new ArgumentNullException("Notify", "TdsTPumpNotify must not contain null members.");
			// The check is on mode.Value, so a Choice whose Value is null is rejected with the
			// parameter name Mode.
			if(!(mode.Value is {} modeValue))
				throw new ArgumentNullException("Mode", "TdsTPumpNotify must not contain null members.");
			return true;
		}
		/// <summary>
		/// The filler int marks this non-validating overload, which the Serializer uses to rebuild
		/// a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpNotify(TdsKeyword notify, Choice<TdsKeyword, TdsTPumpNotifyMode> mode, int __filler) : base(0)
		{
			this.Notify = notify;
			this.Mode = mode;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTPumpNotify(TdsKeyword notify, Choice<TdsKeyword, TdsTPumpNotifyMode> mode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(notify, mode) ? notify : default!, mode) {}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpNotify(ref LocationInfo locationInfo, TdsKeyword notify, Choice<TdsKeyword, TdsTPumpNotifyMode> mode) : base(ref locationInfo, false)
		{
			this.Notify = notify;
			this.Mode = mode;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpNotify(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpNotify(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpNotify(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpNotify(PlainAtom node) : base(node) {}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TdsConstants.TPumpNotify; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 1 delegates to the Choice's Fill, so either alternative can occupy it, and any
			// index other than 0 or 1 throws ArgumentException.
			return index switch
			{
				0 => slot.Fill(Notify) ,
				1 => this.Mode.Fill(ref slot) ,
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpNotify, Builder> Factory 
		{ 
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		public TdsTPumpNotify Copy(Choice<TdsKeyword, TdsTPumpNotifyMode> mode = default, ICopyTrackerTokenSource? trackerTokenSource = default)
		{
			// A mode whose Kind is ChoiceKind.Undefined keeps the current Mode, and any other kind
			// replaces it. Notify is reused from this node.
			var ret = TdsEmit.Instance.CreateTPumpNotify(this.Notify, mode.Kind == ChoiceKind.Undefined ? this.Mode : mode);
			this.TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The Choice overload of Apply is used with both alternative types, and Notify also
			// passes through the replacer context.
			return TdsEmit.Instance.CreateTPumpNotify(ctx.Apply(this.Notify), ctx.Apply<TdsKeyword, TdsTPumpNotifyMode>(this.Mode));
		}
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<TdsTPumpNotify, Builder>
		{
			protected override TdsTPumpNotify CreateErrorNode(ref LocationInfo location) {
				return new TdsTPumpNotify(ref location);
			}
			protected override TdsTPumpNotify CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdsTPumpNotify(text);
			}
			public override Builder CreateBuilder(TdsTPumpNotify node) {
				return new Builder(node);
			}		
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdsTPumpNotify>
		{
			public override long Key {
				get { return uniqueKey;	}
			}
			protected override void WriteChildren(TdsTPumpNotify node, SerializerContext ctx)
			{
				// Notify is written first and Mode after it, matching the left-to-right reads in
				// CreateObject.
				ctx.Write(node.Notify);
				node.Mode.Serialize(ctx);
			}
			protected override TdsTPumpNotify CreateObject(SerializerContext ctx)
			{
				return new TdsTPumpNotify((TdsKeyword)ctx.Read(), Choice<TdsKeyword, TdsTPumpNotifyMode>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpNotify>
		{
			public Builder(TdsTPumpNotify? origin = default)
				: base(origin)
			{
				if(!(origin is null))
				{
					// The origin's Mode is copied as a plain value, so no ChoiceBuilder exists
					// until ModeBuilder is first read.
					this.mode = origin.Mode;
				}
			}
			public override int TypeId 
			{
				get
				{ 
					return TdsConstants.TPumpNotify;
				}
			}
			/// <summary>
			/// The ChoiceBuilder is created on first access from the current mode. The Mode setter
			/// discards it, so a later assignment wins over edits made through an older nested
			/// builder.
			/// </summary>
			public ChoiceBuilder<TdsKeyword, TdsTPumpNotifyMode> ModeBuilder => modeBuilder ?? (modeBuilder = this.CreateChoiceBuilder<TdsKeyword, TdsTPumpNotifyMode>(this.mode));
			Choice<TdsKeyword, TdsTPumpNotifyMode> mode;
			ChoiceBuilder<TdsKeyword, TdsTPumpNotifyMode>? modeBuilder;
			public Choice<TdsKeyword, TdsTPumpNotifyMode> Mode 
			{
				get { return this.mode; }
				set 
				{
					// A Choice with a null Value is refused only when there is no origin; with an
					// origin it is accepted.
					if(this.Origin is null && !(value.Value is {}))
						throw new ArgumentNullException("value", "Mode value can't be null.");
					this.mode = value;
					this.SetModified();
					this.modeBuilder = null;
				}
			}
			protected override TdsTPumpNotify BuildImpl()
			{
				// When a nested builder exists, its result is built and stored back into mode
				// before use, so mode reflects the last build. With an origin the node comes from
				// Copy. Otherwise it comes from the emit call with Comments, and an
				// ArgumentNullException there becomes the builder's missing-member exception.
				if(!(this.Origin is null))
					return this.Origin.Copy(mode: this.modeBuilder is {} ? this.mode = this.modeBuilder.Build() : this.mode, trackerTokenSource: this.CopyTrackerToken);
				try 
				{
					return TdsEmit.Instance.TPumpNotify(
						mode: this.modeBuilder is {} ? this.mode = this.modeBuilder.Build() : this.mode,
						this.Comments
					);
				}
				catch(ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}
}
