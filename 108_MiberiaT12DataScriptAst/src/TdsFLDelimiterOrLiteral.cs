/*
 * Fast-load syntax-tree node with one child that is either a keyword or a literal expression, held
 * as a Choice. The checking constructors reject a Choice whose Value is null, while the filler
 * constructor used by the serializer does not check. The nested Builder can hold the choice
 * directly or through a lazily created ChoiceBuilder, whose result is used first when it exists.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLDelimiterOrLiteral : TdsCompound, IFLoadAst
	{
		/// <summary>
		/// Required, because the checking constructors throw when the Choice's Value is null, as it
		/// is for a default Choice.
		/// </summary>
		public readonly Choice<TdsKeyword, TdsLiteralExpr> DelimiterOrL;
		public const string NodeName = "FLDelimiterOrLiteral";

		/// <summary>
		/// Returns true so it can serve as the constructor ternary condition; a null value throws
		/// before that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL)
		{
			string paramName = (delimiterOrL.Value == null)? "DelimiterOrL":null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "TdsFLDelimiterOrLiteral must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLDelimiterOrLiteral(Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL) : this(MemberValidation(delimiterOrL) ? delimiterOrL : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsFLDelimiterOrLiteral(Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delimiterOrL) ? delimiterOrL : default) { }

		[ExcludeFromCodeCoverage]
		protected TdsFLDelimiterOrLiteral(Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL, int __filler) : base(0)
		{
			this.DelimiterOrL = delimiterOrL;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLDelimiterOrLiteral(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL) : base(ref locationInfo,/*isError*/false)
		{
			this.DelimiterOrL = delimiterOrL;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLDelimiterOrLiteral(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLDelimiterOrLiteral(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLDelimiterOrLiteral(ref LocationInfo locationInfo) : base(ref locationInfo ,true) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLDelimiterOrLiteral(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLDelimiterOrLiteral; } }

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.DelimiterOrL.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1;}}
		private const long uniqueKey = 639276723738924995L;


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLDelimiterOrLiteral, Builder>
		{
			protected override TdsFLDelimiterOrLiteral CreateErrorNode(ref LocationInfo location) { return new TdsFLDelimiterOrLiteral(ref location); }
			protected override TdsFLDelimiterOrLiteral CreateErrorNode(Sequence<PlainAtom> text) { return new TdsFLDelimiterOrLiteral(text); }
			public override Builder CreateBuilder(TdsFLDelimiterOrLiteral node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLDelimiterOrLiteral, Builder> Factory { get { return factory ?? (factory = new NodeFactory());}}
		private static NodeFactory factory;

		/// <summary>
		/// A Choice whose Kind is the default ChoiceKind counts as "not supplied", so calling
		/// Copy() with no argument keeps the current child, while any Choice with a set Kind
		/// replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsFLDelimiterOrLiteral Copy(Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL = default(Choice<TdsKeyword, TdsLiteralExpr>), ICopyTrackerTokenSource trackerTokenSource = null) 
        {
			var copyResult = TdsEmit.Instance.CreateFLDelimiterOrLiteral((delimiterOrL.Kind == default(ChoiceKind))? this.DelimiterOrL:delimiterOrL);
			TrackCopy(copyResult, trackerTokenSource);
			return copyResult;
		}

		/// <summary>
		/// Uses the choice as returned by the replacer context and creates a new node through
		/// TdsEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected  override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLDelimiterOrLiteral(ctx.Apply(this.DelimiterOrL));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLDelimiterOrLiteral>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdsFLDelimiterOrLiteral node, SerializerContext ctx)
			{
				node.DelimiterOrL.Serialize(ctx);
			}

			protected override TdsFLDelimiterOrLiteral CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so a deserialized Choice is not checked for a null
				// value.
				Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL = Choice<TdsKeyword, TdsLiteralExpr>.Read(ctx);
				return new TdsFLDelimiterOrLiteral(delimiterOrL, 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLDelimiterOrLiteral>
		{
            protected override TdsFLDelimiterOrLiteral BuildImpl()
			{
				// When a choice builder exists, its result is built and written back into
				// delimiterOrL before use, so the builder and the stored value agree after
				// building.
				if (Origin != null) return Origin.Copy((delimiterOrLBuilder==null)?(this.delimiterOrL):(this.delimiterOrL = this.delimiterOrLBuilder.Build()), base.CopyTrackerToken);
				try
				{
					// Without an origin, a null choice value makes TdsEmit throw
					// ArgumentNullException, which becomes the missing-member exception.
					return TdsEmit.Instance.FLDelimiterOrLiteral((delimiterOrLBuilder==null)?(this.delimiterOrL):(this.delimiterOrL = this.delimiterOrLBuilder.Build()));
				}
				catch (ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}

			private Choice<TdsKeyword, TdsLiteralExpr> delimiterOrL;
			private ChoiceBuilder<TdsKeyword, TdsLiteralExpr> delimiterOrLBuilder;

			public Builder(TdsFLDelimiterOrLiteral origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.delimiterOrL = origin.DelimiterOrL;
				}
			}
			public override int TypeId { get { return TdsConstants.FLDelimiterOrLiteral; } }
			/// <summary>
			/// Created on first access from the current delimiterOrL; from then on BuildImpl takes
			/// its value from this builder rather than from the field.
			/// </summary>
			public ChoiceBuilder<TdsKeyword, TdsLiteralExpr> DelimiterOrLBuilder { get { return delimiterOrLBuilder ?? (delimiterOrLBuilder = CreateChoiceBuilder(this.delimiterOrL)); } }

			public Choice<TdsKeyword, TdsLiteralExpr> DelimiterOrL
			{
				get { return this.delimiterOrL; }
				set
				{
					// Null values are accepted only when there is an origin.
					if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "DelimiterOrL value can't be null.");
					this.delimiterOrL = value;
					SetModified();
					// Drops any existing choice builder so that BuildImpl uses the value just set
					// instead of older builder state.
					this.delimiterOrLBuilder = null;
				}
			}
		}
	}
}
