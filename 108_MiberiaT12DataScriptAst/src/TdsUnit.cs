/*
 * Represents a whole script unit as one ordered sequence of statements, and reports which script
 * grammar applies to it from the file extension. The sequence is the node's single child. It is
 * exposed through one slot, written and read as a sequence by the serializer, passed through the
 * replacer in Replace, and rebuilt by the Builder. The internal constructors reject a null
 * sequence, while the protected ones skip that check for deserialization and error nodes. Copies
 * and new nodes are created through TdsEmit.Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsUnit : TdsCompound, IScriptUnit, ICompound, IAst, IVisitable<IAst>, ILocatable, IDynamicGrammarElement
	{
		public readonly Sequence<IScriptStat> Stats;

		public const string NodeName = "Unit";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723739112643L;

		public System.Collections.Generic.IEnumerable<SnowFlake.Common.Script.Ast.IScriptStat> GetStatements()
		{
			return Stats;
		}

		public string GetGrammarElement(IElementsContext elementsContext)
		{
			// The table is rebuilt on every call and compares keys ignoring case, so the
			// extensions "ml" and "ML" both give "MLOAD". Several short forms map to one grammar
			// name.
			var grammarByExtension = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
			{
				{ "BTEQ", "BTEQ" },
				{ "BTQ", "BTEQ" },
				{ "FLOAD", "FLOAD" },
				{ "FL", "FLOAD" },
				{ "MLOAD", "MLOAD" },
				{ "MLD", "MLOAD" },
				{ "ML", "MLOAD" },
				{ "TPT", "TPT" },
				{ "TPUMP", "TPUMP" },
				{ "TP", "TPUMP" }
			};
			string grammar;
			// Extensions missing from the table give an empty string. A null FileExtension would
			// make TryGetValue throw ArgumentNullException.
			return grammarByExtension.TryGetValue(elementsContext.FileExtension, out grammar) ? grammar : string.Empty;
		}

		/// <summary>
		/// A null stats argument keeps the current Stats. The work is done in the virtual CopyUnit,
		/// so derived types can change how the copy is made.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsUnit Copy(Sequence<IScriptStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyUnit(stats, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected virtual TdsUnit CopyUnit(Sequence<IScriptStat> stats, ICopyTrackerTokenSource trackerTokenSource)
		{
			TdsUnit copy = TdsEmit.Instance.CreateUnit(stats ?? Stats);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		internal TdsUnit(Sequence<IScriptStat> stats)
			: this(MemberValidation(stats) ? stats : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<IScriptStat> stats)
		{
			string missing = stats is null ? "Stats" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdsUnit must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsUnit(Sequence<IScriptStat> stats, int __filler)
			: base(0)
		{
			Stats = stats;
		}

		[ExcludeFromCodeCoverage]
		internal TdsUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stats) ? stats : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats)
			: base(ref locationInfo, false)
		{
			Stats = stats;
		}

		/// <summary>
		/// The error-node constructors leave Stats null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsUnit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsUnit(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsUnit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsUnit(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.Unit; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				// The whole sequence fills the single slot, so SlotCount stays 1 however many
				// statements there are.
				return Stats.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsUnit, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsUnit, Builder>
		{
			protected override TdsUnit CreateErrorNode(ref LocationInfo location)
			{
				return new TdsUnit(ref location);
			}

			protected override TdsUnit CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsUnit(text);
			}

			public override Builder CreateBuilder(TdsUnit node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsUnit>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdsUnit node, SerializerContext ctx)
			{
				// Statements are written as one sequence, and CreateObject reads them back with
				// Sequence.Read in the same form.
				SequenceExt.Serialize<IScriptStat>(node.Stats, ctx);
			}

			protected override TdsUnit CreateObject(SerializerContext ctx)
			{
				return new TdsUnit(Sequence<IScriptStat>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsUnit>
		{
			/// <summary>
			/// Holds either the origin's statements or the value assigned through Stats. Once
			/// statsBuilder exists, its result takes precedence at build time.
			/// </summary>
			private Sequence<IScriptStat> stats;

			private SequenceBuilder<IScriptStat> statsBuilder;

			public Builder(TdsUnit origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					stats = origin.Stats;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.Unit; }
			}

			public SequenceBuilder<IScriptStat> StatsBuilder
			{
				// The sequence builder is created on first access and seeded from the current
				// stats, so later edits go through it.
				get { return statsBuilder ?? (statsBuilder = CreateSequenceBuilder<IScriptStat>(stats)); }
			}

			public Sequence<IScriptStat> Stats
			{
				get { return stats; }
				set
				{
					stats = value;
					SetModified();
					// Dropping the sequence builder lets the assigned value win at build time.
					// Edits made through an earlier StatsBuilder are discarded.
					statsBuilder = null;
				}
			}

			protected override TdsUnit BuildImpl()
			{
				if (Origin is not null)
				{
					// If both sources are null, Copy falls back to the origin's own Stats.
					return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from TdsEmit, for example when no statements were
					// ever supplied, becomes the exception built by GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
