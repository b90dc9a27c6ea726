/*
 * Represents the RECOVER PARTITIONS action of an ALTER TABLE statement as an immutable node that
 * holds just the two keywords. The validating constructors reject a null keyword before the
 * assigning constructors run. The error-node constructors used by NodeFactory leave both keywords
 * null. The keywords are exposed as slots 0 Recover and 1 Partitions, and the Serializer writes
 * and reads them in that order. Builder has no editable members, so building either copies the
 * origin node or asks SparkEmit for a new node using only the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
	[Category("DDL Content", true, false)]
	[GrammarElement("RECOVER PARTITIONS", true, false)]
	public class SparkRecoverPartitions : SqlAlterTableAction
	{
		public readonly SparkKeyword Recover;

		public readonly SqlKeyword Partitions;

		/// <summary>
		/// MemberValidation runs in the constructor initializer and returns true, so recover passes
		/// through unchanged. A null keyword throws before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkRecoverPartitions(SparkKeyword recover, SqlKeyword partitions)
			: this(MemberValidation(recover, partitions) ? recover : null, partitions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkKeyword recover, SqlKeyword partitions)
		{
			// Recover is checked before Partitions, so when both are null the exception names
			// "Recover".
			string text = ((recover == null) ? "Recover" : ((partitions == null) ? "Partitions" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "SparkRecoverPartitions must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation. The int parameter is not read; it only separates
		/// this overload from the validating one, and the Serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkRecoverPartitions(SparkKeyword recover, SqlKeyword partitions, int __filler)
			: base(0)
		{
			object reservedInitToken = InitToken;
			Recover = recover;
			Partitions = partitions;
		}

		/// <summary>
		/// Validating variant that also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkRecoverPartitions(SparkKeyword recover, SqlKeyword partitions, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(recover, partitions) ? recover : null, partitions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkRecoverPartitions(ref LocationInfo locationInfo, SparkKeyword recover, SqlKeyword partitions)
			: base(ref locationInfo, false)
		{
			object reservedInitToken = InitToken;
			Recover = recover;
			Partitions = partitions;
		}

		[ExcludeFromCodeCoverage]
		protected SparkRecoverPartitions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			object reservedInitToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkRecoverPartitions(Sequence<PlainAtom> text)
			: base(text)
		{
			object reservedInitToken = InitToken;
		}

		/// <summary>
		/// Error node for a source location; isError is true and both keywords stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkRecoverPartitions(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			object reservedInitToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkRecoverPartitions(PlainAtom node)
			: base(node)
		{
			object reservedInitToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.RecoverPartitions;

		/// <summary>
		/// Slot 0 is Recover and slot 1 is Partitions, both as atoms. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((Atom)Recover);
			}
			if (index == 1)
			{
				return slot.Fill((Atom)Partitions);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Kept in step with the two indexes GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkRecoverPartitions, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Takes no replacements: the copy reuses both keywords and is registered through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkRecoverPartitions Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SparkRecoverPartitions sparkRecoverPartitions = SparkEmit.Instance.CreateRecoverPartitions(Recover, Partitions);
			TrackCopy(sparkRecoverPartitions, trackerTokenSource);
			return sparkRecoverPartitions;
		}

		/// <summary>
		/// Rebuilds the node from both keywords after the replacer context has transformed them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateRecoverPartitions(ctx.Apply(Recover), ctx.Apply(Partitions));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkRecoverPartitions>
		{
			public Builder(SparkRecoverPartitions origin = null)
				: base(origin)
			{
			}

			public override int TypeId => SparkConstants.RecoverPartitions;

			/// <summary>
			/// With an origin, returns a tracked copy of that node. Otherwise SparkEmit receives
			/// only the comments, and an ArgumentNullException for a missing member is rewrapped by
			/// GetMissingMemberException.
			/// </summary>
			protected override SparkRecoverPartitions BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(base.CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.RecoverPartitions(base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Supplies the base Factory with error nodes and with builders that start from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkRecoverPartitions, Builder>
		{
			protected override SparkRecoverPartitions CreateErrorNode(ref LocationInfo location)
			{
				return new SparkRecoverPartitions(ref location);
			}

			protected override SparkRecoverPartitions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkRecoverPartitions(text);
			}

			public override Builder CreateBuilder(SparkRecoverPartitions node)
			{
				return new Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SparkRecoverPartitions>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkRecoverPartitions node, SerializerContext ctx)
			{
				ctx.Write(node.Recover);
				ctx.Write(node.Partitions);
			}

			/// <summary>
			/// Reads the keywords left to right in the order WriteChildren wrote them, and skips
			/// validation by going through the filler constructor.
			/// </summary>
			protected override SparkRecoverPartitions CreateObject(SerializerContext ctx)
			{
				return new SparkRecoverPartitions((SparkKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723765204260L;

		public const string NodeName = "RecoverPartitions";

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Copies the shared init token from SparkLanguageServices once, before the type is first
		/// used.
		/// </summary>
		static SparkRecoverPartitions()
		{
			InitToken = SparkLanguageServices.InitToken;
		}
	}
}
