/*
 * Defines a syntax-tree node for an importing option made of a keyword and an on/off mode keyword,
 * stored in a fixed order. That order is shared by slot access, the serializer and Replace.
 * Validating internal constructors reject null children, while protected ones skip the check for
 * deserialization and error nodes. The Builder holds the mode as a plain enum value and turns it
 * back into a keyword node through Copy or Db2Emit when it builds.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2RequiredQuotesOption : Db2ImportingOption
	{
		public readonly Db2Keyword REQUIREQUOTES;
		public readonly Db2OnOffModeKeyword Mode;

		public const string NodeName = "RequiredQuotesOption";
		private static NodeFactory factory;

		/// <summary>
		/// The validation call runs before the base constructor and either throws or returns true,
		/// so rEQUIREQUOTES is always passed on; 0 only selects the overload without location.
		/// </summary>
		internal Db2RequiredQuotesOption(Db2Keyword rEQUIREQUOTES, Db2OnOffModeKeyword mode) : this((MemberValidation(rEQUIREQUOTES, mode) ? rEQUIREQUOTES : null), mode, 0)
		{
		}
		/// <summary>
		/// The keyword is checked before Mode, so when both are null the exception names
		/// REQUIREQUOTES.
		/// </summary>
		private static bool MemberValidation(Db2Keyword rEQUIREQUOTES, Db2OnOffModeKeyword mode)
		{
			string message = (rEQUIREQUOTES == null) ? "REQUIREQUOTES" : ((mode == null) ? "Mode" : null);
			if (message != null)
				throw new System.ArgumentNullException(message, "Db2RequiredQuotesOption must not contain null members.");
			return true;
		}
		/// <summary>
		/// No null check here; the serializer relies on this to store children as read.
		/// </summary>
		protected Db2RequiredQuotesOption(Db2Keyword rEQUIREQUOTES, Db2OnOffModeKeyword mode, int __filler) : base(0)
		{
			REQUIREQUOTES = rEQUIREQUOTES;
			Mode = mode;
		}

		internal Db2RequiredQuotesOption(Db2Keyword rEQUIREQUOTES, Db2OnOffModeKeyword mode, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(rEQUIREQUOTES, mode) ? rEQUIREQUOTES : null), mode)
		{
		}
		protected Db2RequiredQuotesOption(ref LocationInfo locationInfo, Db2Keyword rEQUIREQUOTES, Db2OnOffModeKeyword mode) : base(ref locationInfo, false)
		{
			REQUIREQUOTES = rEQUIREQUOTES;
			Mode = mode;
		}

		protected Db2RequiredQuotesOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal Db2RequiredQuotesOption(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node carrying only a location, with both fields left null.
		/// </summary>
		protected internal Db2RequiredQuotesOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected Db2RequiredQuotesOption(PlainAtom node) : base(node)
		{
		}


		protected override int AstType
		{
			get
			{
				return Db2Constants.RequiredQuotesOption;
			}
		}

		/// <summary>
		/// Index 0 is the keyword and 1 is Mode; any other index throws, in line with SlotCount of
		/// 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(REQUIREQUOTES);
				case 1:
					return slot.Fill(Mode);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		public static Factory<Db2RequiredQuotesOption, Db2RequiredQuotesOption.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// A null mode keeps the existing Mode node, while a value is turned into a new keyword
		/// node by Db2Emit.OnOffModeKeyword. The REQUIREQUOTES keyword always comes from this node.
		/// </summary>
		public Db2RequiredQuotesOption Copy(System.Nullable<OnOffModeKeyword> mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateRequiredQuotesOption(
				rEQUIREQUOTES: REQUIREQUOTES, 
				mode: (mode == null) ? Mode : Db2Emit.Instance.OnOffModeKeyword(mode.Value));
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Both children go through ctx.Apply before the node is rebuilt.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateRequiredQuotesOption(
				ctx.Apply(REQUIREQUOTES), 
				ctx.Apply(Mode));
		}

		private class NodeFactory : Factory<Db2RequiredQuotesOption, Db2RequiredQuotesOption.Builder>
		{
			protected override Db2RequiredQuotesOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2RequiredQuotesOption(ref location);
			}
			protected override Db2RequiredQuotesOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2RequiredQuotesOption(text);
			}
			public override Builder CreateBuilder(Db2RequiredQuotesOption node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2RequiredQuotesOption>
		{
			private const System.Int64 uniqueKey = 639276723740463184;
			public override System.Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Db2RequiredQuotesOption node, SerializerContext ctx)
			{
				ctx.Write(node.REQUIREQUOTES);
				ctx.Write(node.Mode);
			}
			protected override Db2RequiredQuotesOption CreateObject(SerializerContext ctx)
			{
				// Casts follow the order in which WriteChildren wrote the children; 0 picks the
				// unvalidated constructor.
				return new Db2RequiredQuotesOption(
					(Db2Keyword)ctx.Read(), 
					(Db2OnOffModeKeyword)ctx.Read(), 
					0);
			}
		}

		public class Builder : CompoundBuilder<Db2RequiredQuotesOption>
		{
			/// <summary>
			/// Kept as an enum, not a node. Without an origin it stays at the enum's default value
			/// until Mode is set.
			/// </summary>
			private OnOffModeKeyword mode;

			public Builder(Db2RequiredQuotesOption origin = null) : base(origin)
			{
				if(origin != null)
				{
					// Takes the kind of the origin's mode keyword and casts it to the enum, so a
					// later build rebuilds the keyword from this value.
					mode = (OnOffModeKeyword)origin.Mode.Kind;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.RequiredQuotesOption;
				}
			}

			public OnOffModeKeyword Mode
			{
				get
				{
					return mode;
				}
				set
				{
					mode = value;
					// SetModified marks the builder as changed whenever Mode is assigned.
					SetModified();
				}
			}

			protected override Db2RequiredQuotesOption BuildImpl()
			{
				if(Origin != null)
				{
					// mode converts to a nullable that always has a value, so Copy always rebuilds
					// Mode from the enum and never keeps the origin's node as is.
					return Origin.Copy(mode, CopyTrackerToken);
				}
				try
				{
					// Without an origin, Db2Emit builds the node from the enum and comments; a
					// null-argument failure is reported as a missing member of this builder.
					return Db2Emit.Instance.RequiredQuotesOption(
						mode: mode, 
						comments: Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
