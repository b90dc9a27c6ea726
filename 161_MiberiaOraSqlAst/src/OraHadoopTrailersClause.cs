/*
 * Defines the syntax-tree node for an Oracle HADOOP_TRAILERS clause: a required keyword followed
 * by an optional ENABLED/DISABLED keyword. Public constructors check the keyword and then chain to
 * protected constructors that only assign fields, and the serializer also uses one of those.
 * Visitors see the two children through numbered slots. New or changed nodes come from OraEmit,
 * either directly, through Copy and Replace, or through the Builder, which edits only the optional
 * keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	using Miberia.AnsiSql.AST;

	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

	public class OraHadoopTrailersClause : OraCompound, IOraOpaqueFormat
	{
		/// <summary>
		/// Returns true or throws, so the check can run inside a constructor-initializer expression
		/// before chaining; the ternary that calls it therefore always passes the keyword through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword hadoop_Trailers)
		{
			if (hadoop_Trailers == null) throw new ArgumentNullException("Hadoop_Trailers", "OraHadoopTrailersClause must not contain null members.");
			return true;
		}
		/// <summary>
		/// Required child; slot 0 and the first value written by the serializer.
		/// </summary>
		public readonly OraKeyword Hadoop_Trailers;
		/// <summary>
		/// Optional child; slot 1 and written second.
		/// </summary>
		public readonly Option<SqlEnabledDisabledKeyword> EnabledDisabled;
		public const string NodeName = "HadoopTrailersClause";
		/// <summary>
		/// Validates the keyword, then passes the otherwise unused 0 to pick the assigning overload
		/// instead of recursing into this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraHadoopTrailersClause(OraKeyword hadoop_Trailers, Option<SqlEnabledDisabledKeyword> enabledDisabled)
			: this(
				MemberValidation(hadoop_Trailers) ? hadoop_Trailers : null,
			enabledDisabled, 0) { }

		/// <summary>
		/// Assigns without checking; callers that skip MemberValidation, such as the serializer,
		/// can store a null keyword here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraHadoopTrailersClause(OraKeyword hadoop_Trailers, Option<SqlEnabledDisabledKeyword> enabledDisabled, int __filler)
			: base(0)
		{
			Hadoop_Trailers = hadoop_Trailers;
			EnabledDisabled = enabledDisabled;
		}
		[ExcludeFromCodeCoverage]
		internal OraHadoopTrailersClause(OraKeyword hadoop_Trailers, Option<SqlEnabledDisabledKeyword> enabledDisabled, ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(hadoop_Trailers) ? hadoop_Trailers : null, enabledDisabled) { }

		/// <summary>
		/// Same as the filler overload, but records source location and marks the node as not an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraHadoopTrailersClause(ref LocationInfo locationInfo, OraKeyword hadoop_Trailers, Option<SqlEnabledDisabledKeyword> enabledDisabled)
			: base(ref locationInfo, false)
		{
			Hadoop_Trailers = hadoop_Trailers;
			EnabledDisabled = enabledDisabled;
		}
		[ExcludeFromCodeCoverage]
		protected OraHadoopTrailersClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		#region Error constructors.
		/// <summary>
		/// Error nodes built from raw text or a location leave both children unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraHadoopTrailersClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraHadoopTrailersClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		#endregion

		#region Visitor pattern

		[ExcludeFromCodeCoverage]
		protected OraHadoopTrailersClause(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.HadoopTrailersClause; }
		}
		/// <summary>
		/// Index 0 yields the keyword and 1 the optional keyword; any index outside 0..1 throws,
		/// matching SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Hadoop_Trailers);
				case 1: return EnabledDisabled.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		#endregion // Visitor pattern

		#region Serialization.

		#region Factory.
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraHadoopTrailersClause, Builder>
		{
			protected override OraHadoopTrailersClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraHadoopTrailersClause(ref location);
			}
			protected override OraHadoopTrailersClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraHadoopTrailersClause(text);
			}
			public override Builder CreateBuilder(OraHadoopTrailersClause node)
			{
				return new Builder(node);
			}
		} // ~NodeFactory

		private static NodeFactory factory;
		private const long uniqueKey = 639276723778569816;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraHadoopTrailersClause, Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current EnabledDisabled, because the parameter is a nullable
		/// Option; the keyword is always reused from this node. The result is registered through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraHadoopTrailersClause Copy(Option<SqlEnabledDisabledKeyword>? enabledDisabled = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = OraEmit.Instance.CreateHadoopTrailersClause(Hadoop_Trailers, enabledDisabled ?? EnabledDisabled);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds through OraEmit with each child passed through the replacer, so a replaced
			// child yields a new node.
			return OraEmit.Instance.CreateHadoopTrailersClause(ctx.Apply(Hadoop_Trailers), ctx.Apply(EnabledDisabled));
		}

		#region Serializer.
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraHadoopTrailersClause>
		{
			public override long Key { get { return OraHadoopTrailersClause.uniqueKey; } }
			/// <summary>
			/// The order here, keyword then option, must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraHadoopTrailersClause node, SerializerContext ctx)
			{
				ctx.Write(node.Hadoop_Trailers);
				node.EnabledDisabled.Serialize(ctx);
			}
			protected override OraHadoopTrailersClause CreateObject(SerializerContext ctx)
			{
				return new OraHadoopTrailersClause((OraKeyword)ctx.Read(), Option<SqlEnabledDisabledKeyword>.Read(ctx), 0);
			}
		} // ~Serializer

		#endregion // Serializer
		#endregion // Serialization.

		#region Builder.

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraHadoopTrailersClause>
		{
			/// <summary>
			/// Seeds the builder from an existing node's optional keyword; when that keyword is
			/// absent, the field stays at its default.
			/// </summary>
			public Builder(OraHadoopTrailersClause origin = null): base(origin)
			{
				if (origin != null)
				{
					{
						if (origin.EnabledDisabled.HasValue)
						{
							enabledDisabled = origin.EnabledDisabled.Value;
						}
					}
				}
			}
			public override int TypeId { get { return OraConstants.HadoopTrailersClause; } }
			private SqlEnabledDisabledKeyword enabledDisabled;
			public SqlEnabledDisabledKeyword EnabledDisabled
			{
				get { return enabledDisabled; }
				set { enabledDisabled = value; SetModified(); }
			}
			/// <summary>
			/// With an origin, only EnabledDisabled is changed, by copying. Without one, OraEmit
			/// builds the node, and a null-argument failure is rethrown as a missing-member error.
			/// </summary>
			protected override OraHadoopTrailersClause BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(enabledDisabled, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.HadoopTrailersClause(enabledDisabled, Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		} // ~Builder
		#endregion // Builder

	} // ~OraHadoopTrailersClause
}
