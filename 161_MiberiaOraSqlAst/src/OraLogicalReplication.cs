/*
 * Defines an Oracle SQL syntax-tree node for an ENABLE or DISABLE LOGICAL REPLICATION clause with
 * optional ALL and KEYS keywords. The internal constructors require the enable/disable, LOGICAL
 * and REPLICATION keywords to be non-null and accept empty options. The protected constructors
 * only assign the fields. Copy interprets nullable arguments as "keep" or "set/clear", and the
 * Builder stores the two optional keywords as nullable flags that feed into Copy or OraEmit. The
 * serializer writes and reads the five members in slot order.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraLogicalReplication : OraClause
	{
		public readonly SqlEnableDisableKeyword EnableDisable;

		public readonly OraKeyword Logical;

		public readonly OraKeyword Replication;

		public readonly Option< SqlKeyword > All;

		public readonly Option< SqlKeyword > Keys;

		public const string NodeName = "LogicalReplication";

		private static NodeFactory factory;

		#region "Construction"

		[ExcludeFromCodeCoverage]
		internal OraLogicalReplication (SqlEnableDisableKeyword enableDisable, OraKeyword logical, OraKeyword replication, Option< SqlKeyword > all, Option< SqlKeyword > keys)
			: this (MemberValidation(enableDisable, logical, replication) ? enableDisable : null, logical, replication, all, keys, __filler: 0)
		{
		}

		/// <summary>
		/// All and Keys are not checked because an empty Option is valid. Only the first null among
		/// the three required members is reported.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlEnableDisableKeyword enableDisable, OraKeyword logical, OraKeyword replication)
		{
			string memberName =
				  enableDisable == null ? nameof(EnableDisable)
				: logical == null ? nameof(Logical)
				: replication == null ? nameof(Replication)
				: null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, nameof(OraLogicalReplication) + " must not contain null members.");
			return true;
		}

		/// <summary>
		/// The __filler argument separates this non-validating overload from the internal one that
		/// has the same other parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		OraLogicalReplication (SqlEnableDisableKeyword enableDisable, OraKeyword logical, OraKeyword replication, Option< SqlKeyword > all, Option< SqlKeyword > keys, int __filler)
			: base (0)
		{
			EnableDisable = enableDisable;
			Logical = logical;
			Replication = replication;
			All = all;
			Keys = keys;
		}
		#endregion

		#region "Location Construction"

		[ExcludeFromCodeCoverage]
		internal OraLogicalReplication (
			SqlEnableDisableKeyword enableDisable, OraKeyword logical, OraKeyword replication, Option< SqlKeyword > all, Option< SqlKeyword > keys, ref LocationInfo locationInfo)
			: this (
				  ref locationInfo
				, MemberValidation(enableDisable, logical, replication) ? enableDisable : null, logical, replication, all, keys
			)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraLogicalReplication (
			ref LocationInfo locationInfo
			, SqlEnableDisableKeyword enableDisable, OraKeyword logical, OraKeyword replication, Option< SqlKeyword > all, Option< SqlKeyword > keys
		)
			: base (ref locationInfo, false)
		{
			EnableDisable = enableDisable;
			Logical = logical;
			Replication = replication;
			All = all;
			Keys = keys;
		}

		[ExcludeFromCodeCoverage]
		protected
		OraLogicalReplication (ref LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLogicalReplication (Sequence<PlainAtom> text)
			: base (text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLogicalReplication (ref LocationInfo locationInfo)
			: base (ref locationInfo, true)
		{
		}
		#endregion

		#region "Singleton Construction"

		[ExcludeFromCodeCoverage]
		protected OraLogicalReplication (PlainAtom node)
			: base (node)
		{
		}
		#endregion

		#region "AST Data Members"

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.LogicalReplication; } }

		/// <summary>
		/// Slots 0 to 2 are the required keywords, and 3 and 4 are the optional ALL and KEYS. Any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill (EnableDisable);
			case 1: return slot.Fill (Logical);
			case 2: return slot.Fill (Replication);
			case 3: return All.Fill(ref slot);
			case 4: return Keys.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		#endregion

		#region "Factory Creation"

		[ExcludeFromCodeCoverage]
		public static Factory<OraLogicalReplication, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region "Copy"

		/// <summary>
		/// A null argument keeps the current member. For all and keys, true sets the keyword and
		/// false clears it. For example, Copy(all: false) leaves All empty and keeps Keys and
		/// EnableDisable. Logical and Replication are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLogicalReplication Copy (SqlEnableDisableKeyword enableDisable  = null, bool? all = null, bool? keys = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateLogicalReplication(enableDisable == null ? EnableDisable : enableDisable, Logical, Replication, all.HasValue ? (all.Value ? (Option< SqlKeyword >)(SqlKeyword)AnsiSql.AST.Keyword.All : Option.Empty) : All, keys.HasValue ? (keys.Value ? (Option< SqlKeyword >)(SqlKeyword)AnsiSql.AST.Keyword.Keys : Option.Empty) : Keys);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes every member, including the optional ones, through the replacer context into a
		/// new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLogicalReplication(
				  ctx.Apply< SqlEnableDisableKeyword >(this.EnableDisable)
				, ctx.Apply< OraKeyword >(this.Logical)
				, ctx.Apply< OraKeyword >(this.Replication)
				, ctx.Apply< SqlKeyword >(this.All)
				, ctx.Apply< SqlKeyword >(this.Keys));
		}
		#endregion
		#region "Factory"

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory< OraLogicalReplication, Builder >
		{
			
			protected sealed override OraLogicalReplication CreateErrorNode (ref LocationInfo location)
			{
				return new OraLogicalReplication(ref location);
			}

			protected sealed override OraLogicalReplication CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new OraLogicalReplication(text);
			}

			public sealed override Builder CreateBuilder (OraLogicalReplication node)
			{
				return new Builder(node);
			}
		}

		private const long uniqueKey = 639276723778647060L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer< OraLogicalReplication >
		{
			public sealed override long Key { get { return OraLogicalReplication.uniqueKey; } }

			/// <summary>
			/// The write order must match CreateObject, which reads the values back positionally.
			/// </summary>
			protected sealed override void WriteChildren (OraLogicalReplication node, SerializerContext ctx)
			{
				ctx.Write<SqlEnableDisableKeyword>(node.EnableDisable);
				ctx.Write<OraKeyword>(node.Logical);
				ctx.Write<OraKeyword>(node.Replication);
				node.All.Serialize(ctx);
				node.Keys.Serialize(ctx);
			}

			protected sealed override OraLogicalReplication CreateObject (SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads return EnableDisable,
				// Logical, Replication, All and then Keys.
				return new OraLogicalReplication((SqlEnableDisableKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), __filler: 0);
			}
		}
		#endregion

		#region "Builder"

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< OraLogicalReplication >
		{
			// fields for each member
			private SqlEnableDisableKeyword enableDisable;

			/// <summary>
			/// Null means "not specified"; this is passed as is to Copy or OraEmit.
			/// </summary>
			private bool? all;

			private bool? keys;

			#region "Construction"

			/// <summary>
			/// The flags are set to true only when the origin has the keyword. Otherwise they stay
			/// null, and Copy then keeps the origin's empty option.
			/// </summary>
			public Builder (OraLogicalReplication origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					enableDisable = origin.EnableDisable;
					if (origin.All.HasValue)
					{
						all = origin.All.HasValue;
					}
					if (origin.Keys.HasValue)
					{
						keys = origin.Keys.HasValue;
					}
				}
			}
			#endregion

			public sealed override int TypeId { get { return OraConstants.LogicalReplication; } }

			public SqlEnableDisableKeyword EnableDisable
			{
				get { return enableDisable; }
				// Null is rejected only without an origin. With an origin, null makes Copy keep
				// the origin's value.
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "EnableDisable value can't be null.");
					enableDisable = value;
					SetModified();
				}
			}

			public bool? All
			{
				get { return all; }
				set
				{
					all = value;
					SetModified();
				}
			}

			public bool? Keys
			{
				get { return keys; }
				set
				{
					keys = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the stored values go to Copy together with the copy-tracker token.
			/// Without one, an ArgumentNullException from OraEmit is turned into a missing-member
			/// exception.
			/// </summary>
			protected sealed override OraLogicalReplication BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(enableDisable, all, keys, CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.LogicalReplication(enableDisable, all, keys, this.Comments);
					}
					catch (ArgumentNullException exc)
					{
						throw GetMissingMemberException(exc);
					}
				}
			}
		}
		#endregion
	}
}
