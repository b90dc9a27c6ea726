// Added: the first commit uses this node class (SparkEmit.CreateSyncIdentity, SparkConstants.SyncIdentity, the delegate
// provider and the matchers take it) but does not hold it; written from its callers, in the form of the other generated
// node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// SYNC IDENTITY of ALTER TABLE ... ALTER COLUMN.
	/// </summary>
	public class SparkSyncIdentity : SqlAlterColumnAction, ISparkAst
	{
		public readonly SparkKeyword Sync;
		public readonly SparkKeyword Identity;

		public const string NodeName = "SyncIdentity";

		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799100002L;

		[ExcludeFromCodeCoverage]
		internal SparkSyncIdentity(SparkKeyword sync, SparkKeyword identity)
			: this(MemberValidation(sync, identity) ? sync : null, identity, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkKeyword sync, SparkKeyword identity)
		{
			string missing =
				sync == null ? "Sync" :
				identity == null ? "Identity" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SparkSyncIdentity must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SparkSyncIdentity(SparkKeyword sync, SparkKeyword identity, int __filler)
			: base(0)
		{
			_ = InitToken;
			Sync = sync;
			Identity = identity;
		}

		[ExcludeFromCodeCoverage]
		internal SparkSyncIdentity(SparkKeyword sync, SparkKeyword identity, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(sync, identity) ? sync : null, identity)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkSyncIdentity(ref LocationInfo locationInfo, SparkKeyword sync, SparkKeyword identity)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Sync = sync;
			Identity = identity;
		}

		[ExcludeFromCodeCoverage]
		protected SparkSyncIdentity(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkSyncIdentity(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkSyncIdentity(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkSyncIdentity(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.SyncIdentity;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Sync);
				case 1:
					return slot.Fill(Identity);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkSyncIdentity, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkSyncIdentity Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SparkEmit.Instance.CreateSyncIdentity(Sync, Identity);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateSyncIdentity(ctx.Apply(Sync), ctx.Apply(Identity));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkSyncIdentity, Builder>
		{
			protected override SparkSyncIdentity CreateErrorNode(ref LocationInfo location)
			{
				return new SparkSyncIdentity(ref location);
			}

			protected override SparkSyncIdentity CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkSyncIdentity(text);
			}

			public override Builder CreateBuilder(SparkSyncIdentity node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkSyncIdentity>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkSyncIdentity node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Sync);
				ctx.Write(node.Identity);
			}

			protected override SparkSyncIdentity CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SparkSyncIdentity((SparkKeyword)ctx.Read(), (SparkKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkSyncIdentity>
		{

			public Builder(SparkSyncIdentity origin = null) : base(origin)
			{
				if (origin != null)
				{
				}
			}

			public override int TypeId => SparkConstants.SyncIdentity;

			protected override SparkSyncIdentity BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.SyncIdentity(Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
