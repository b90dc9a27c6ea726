/*
 * Models a parenthesised, comma-separated list of names as an immutable syntax-tree node. Its
 * three children are the left parenthesis, the name sequence and the right parenthesis. Validated
 * constructors refuse null members, error constructors back the factory when input cannot be
 * parsed, and the serializer writes and reads the children in slot order. Its Builder edits only
 * the parameter list, either copying an origin node with its parentheses intact or requesting a
 * new node from the emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST {
	public partial class SMapParamClause : SMapCompound {
		public const string NodeName = "ParamClause";

		/// <summary>
		/// Filled on the first read of Factory and shared afterwards.
		/// </summary>
		private static Factory3 factory = null;
		private const long uniqueKey = 638272758323039210;

		public readonly SMapPunctuator LPar;
		public readonly Sequence<SMapName, SMapComma> Params;
		public readonly SMapPunctuator RPar;

		/// <summary>
		/// The @ prefix lets the C# keyword params serve as a name. Validation runs first and
		/// throws on any null member, so the ternary always yields lPar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SMapParamClause(SMapPunctuator lPar, Sequence<SMapName, SMapComma> @params, SMapPunctuator rPar) : this(MemberValidation(lPar, @params, rPar) ? lPar : null, @params, rPar, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SMapPunctuator lPar, Sequence<SMapName, SMapComma> @params, SMapPunctuator rPar) {
			var _missing_descriptor = lPar == null ? "LPar" : @params == null ? "Params" : rPar == null ? "RPar" : null;
			if (_missing_descriptor != null)
				throw new System.ArgumentNullException(_missing_descriptor, "SMapParamClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns without validation and is used by the serializer when recreating a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SMapParamClause(SMapPunctuator lPar, Sequence<SMapName, SMapComma> @params, SMapPunctuator rPar, int __filler) : base(0) {
			LPar = lPar;
			Params = @params;
			RPar = rPar;
		}

		/// <summary>
		/// Checks members as the unlocated constructor does, then hands the location to the base
		/// with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SMapParamClause(SMapPunctuator lPar, Sequence<SMapName, SMapComma> @params, SMapPunctuator rPar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lPar, @params, rPar) ? lPar : null, @params, rPar) { }

		[ExcludeFromCodeCoverage]
		protected SMapParamClause(ref LocationInfo locationInfo, SMapPunctuator lPar, Sequence<SMapName, SMapComma> @params, SMapPunctuator rPar) : base(ref locationInfo, false) {
			LPar = lPar;
			Params = @params;
			RPar = rPar;
		}

		[ExcludeFromCodeCoverage]
		protected SMapParamClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SMapParamClause(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Factory error path: the base is told isError true and LPar, Params and RPar remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SMapParamClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SMapParamClause(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SMapConstants.ParamClause; }
		}

		/// <summary>
		/// Slots 0 to 2 follow the field order that SlotCount and WriteChildren also use. The
		/// Params sequence fills its own slot, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(LPar);
				case 1: return Params.Fill(ref slot);
				case 2: return slot.Fill(RPar);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SMapParamClause, Builder> Factory {
			get {
				return factory ?? (factory = new Factory3());
			}
		}

		/// <summary>
		/// Passing null keeps the current Params. LPar and RPar are reused in the emitted node
		/// before TrackCopy receives it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SMapParamClause Copy(Sequence<SMapName, SMapComma> @params = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			SMapParamClause newNode = SMapEmit.Instance.CreateParamClause(LPar, @params ?? Params, RPar);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Rebuilds the clause from the replacer's result for each child, so a replacement in any
		/// child yields a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SMapEmit.Instance.CreateParamClause(ctx.Apply(LPar), ctx.Apply(Params), ctx.Apply(RPar));
		}

		[ExcludeFromCodeCoverage]
		private class Factory3 : Factory<SMapParamClause, Builder> {
			protected override SMapParamClause CreateErrorNode(ref LocationInfo location) {
				return new SMapParamClause(ref location);
			}

			protected override SMapParamClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new SMapParamClause(text);
			}

			public override Builder CreateBuilder(SMapParamClause node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SMapParamClause> {
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SMapParamClause node, SerializerContext ctx) {
				ctx.Write(node.LPar);
				node.Params.Serialize(ctx);
				ctx.Write(node.RPar);
			}

			/// <summary>
			/// Arguments are evaluated left to right, matching the LPar, Params, RPar order written
			/// by WriteChildren.
			/// </summary>
			protected override SMapParamClause CreateObject(SerializerContext ctx) {
				return new SMapParamClause((SMapPunctuator)ctx.Read(), Sequence<SMapName, SMapComma>.Read(ctx), (SMapPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SMapParamClause> {
			private Sequence<SMapName, SMapComma> @params;

			private SequenceBuilder<SMapName, SMapComma> paramsBuilder;

			public Builder(SMapParamClause origin = null) : base(origin) {
				if (origin != null) {
					@params = origin.Params;
				}
			}

			public override int TypeId {
				get { return SMapConstants.ParamClause; }
			}

			public SequenceBuilder<SMapName, SMapComma> ParamsBuilder {
				get { return paramsBuilder ?? (paramsBuilder = CreateSequenceBuilder(@params)); }
			}

			public Sequence<SMapName, SMapComma> Params {
				get { return @params; }
				// Clearing paramsBuilder makes this assignment authoritative over any earlier
				// edits made through ParamsBuilder.
				set {
					@params = value;
					SetModified();
					paramsBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, Copy keeps its parentheses and copy tracking. Without one, the
			/// emitter builds the clause with Comments, and a missing-argument exception is
			/// translated by GetMissingMemberException.
			/// </summary>
			protected override SMapParamClause BuildImpl() {
				if (Origin != null) {
					return Origin.Copy((paramsBuilder?.Build() ?? @params), CopyTrackerToken);
				}
				try {
					return SMapEmit.Instance.ParamClause((paramsBuilder?.Build() ?? @params), Comments);
				} catch (System.ArgumentNullException _missing_argument_exc) {
					throw GetMissingMemberException(_missing_argument_exc);
				}
			}
		}
	}
}
