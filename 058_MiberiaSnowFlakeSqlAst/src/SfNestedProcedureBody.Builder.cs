/*
 * Mutable builder that collects a statement list and turns it into an immutable
 * SfNestedProcedureBody. When it starts from an existing node, it takes that node's Stats, and
 * building copies the origin with the new statements, so the origin's Aas is kept. Without an
 * origin it asks SfEmit to emit a fresh node with the collected comments. A pending statsBuilder
 * always takes precedence over the stats field when building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfNestedProcedureBody
	{
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfNestedProcedureBody>
		{
			#region Members
			private Sequence<ISqlStatement> stats;
			private SequenceBuilder<ISqlStatement> statsBuilder;
			#endregion

			#region Constructors
			public Builder(SfNestedProcedureBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					stats = origin.Stats;
				}
			}
			#endregion

			#region Derivation
			public override int TypeId
				=> SfConstants.NestedProcedureBody;
			#endregion

			#region Property Stats
			/// <summary>
			/// 	Gets a builder for the node Stats.
			/// </summary>
			/// <remarks>
			/// 	If a builder already exists for the node, it's returned.
			/// 	Otherwise, and new builder is created.
			/// </remarks>
			public SequenceBuilder<ISqlStatement> StatsBuilder
				=> statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats));

			public Sequence<ISqlStatement> Stats
			{
				get { return stats; }
				// Dropping statsBuilder is required here; otherwise BuildImpl would build from the
				// stale builder and ignore the value just assigned.
				set
				{ stats = value; SetModified(); statsBuilder = null; }
			}
			#endregion

			#region Build method
			protected override SfNestedProcedureBody BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.NestedProcedureBody(statsBuilder?.Build() ?? stats, Comments);
				}
				catch (ArgumentNullException x)
				{
					// A null member rejected during emission is reported as the builder's
					// missing-member error instead of a bare ArgumentNullException.
					throw GetMissingMemberException(x);
				}
			}
			#endregion
		}
		#endregion
	}
}
