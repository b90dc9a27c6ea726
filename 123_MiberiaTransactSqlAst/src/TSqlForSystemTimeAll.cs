/*
 * Represents the T-SQL FOR SYSTEM_TIME ALL clause as an immutable syntax node built on the ANSI
 * FOR … TIME node. The base node holds the For and SystemTime children, and this class adds the
 * All keyword. The three children are exposed, serialized and deserialized in the fixed order For,
 * SystemTime, All. Copy and the nested Builder let only the system/business time keyword change:
 * Copy takes it as an enum value and keeps For and All, and the Builder stores only that enum.
 * Copy, Replace and the Builder all create new nodes through TSqlEmit.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Collections.Immutable;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast {
    using AnsiSql = Miberia.AnsiSql.AST;
	public class TSqlForSystemTimeAll
		: AnsiSql.SqlForKeywordTime {
		/// <summary>
		/// The ALL keyword child; For and SystemTime are inherited from the base node.
		/// </summary>
		public readonly AnsiSql.SqlKeyword All;
		public const string NodeName = "ForSystemTimeAll";
		static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
	//generated code
		static NodeFactory factory;
		/// <summary>
		/// Returned as Key by the nested Serializer to tag the data it writes for this node type.
		/// </summary>
		const long uniqueKey = 639276723842497723L;
		[ExcludeFromCodeCoverage]
		internal TSqlForSystemTimeAll(AnsiSql.SqlKeyword @for, AnsiSql.SqlSystemBusinessTimeKeyword systemTime, AnsiSql.SqlKeyword all)
			: this(
				MemberValidation(@for, systemTime, all) ? @for : null, systemTime, all, 0
			) {}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(AnsiSql.SqlKeyword @for, AnsiSql.SqlSystemBusinessTimeKeyword systemTime, AnsiSql.SqlKeyword all) {
			// Only the first null member is named, checked in the order For, SystemTime, All.
			var _result_ = @for == null ? "For" : systemTime == null ? "SystemTime" : all == null ? "All" : null;
			if (_result_ != null) {
				throw new System.ArgumentNullException(_result_, "TSqlForSystemTimeAll must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// This constructor does no null check. It hands For and SystemTime to the base and sets
		/// All itself; the serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlForSystemTimeAll(AnsiSql.SqlKeyword @for, AnsiSql.SqlSystemBusinessTimeKeyword systemTime, AnsiSql.SqlKeyword all, int __filler)
			: base(@for, systemTime, 0) {
			_ = InitToken;
			this.All = all;
		}
		[ExcludeFromCodeCoverage]
		internal TSqlForSystemTimeAll(AnsiSql.SqlKeyword @for, AnsiSql.SqlSystemBusinessTimeKeyword systemTime, AnsiSql.SqlKeyword all, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(@for, systemTime, all) ? @for : null, systemTime, all
			) {}
		[ExcludeFromCodeCoverage]
		protected TSqlForSystemTimeAll(ref LocationInfo locationInfo, AnsiSql.SqlKeyword @for, AnsiSql.SqlSystemBusinessTimeKeyword systemTime, AnsiSql.SqlKeyword all)
			: base(ref locationInfo, @for, systemTime) {
			_ = InitToken;
			this.All = all;
		}
		/// <summary>
		/// Error nodes built through constructors like this one leave All unassigned (null).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlForSystemTimeAll(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TSqlForSystemTimeAll(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TSqlForSystemTimeAll(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlForSystemTimeAll(PlainAtom node)
			: base(node) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForSystemTimeAll; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// The slot order For, SystemTime, All must stay in step with SlotCount of 3 and with
			// the serializer's order.
			switch (index) {
			case 0: return slot.Fill(this.For);
			case 1: return slot.Fill(this.SystemTime);
			case 2: return slot.Fill(this.All);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlForSystemTimeAll, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		protected override AnsiSql.SqlForKeywordTime CopyForKeywordTime(System.Nullable<AnsiSql.SystemBusinessTimeKeyword> systemTime, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(systemTime, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public TSqlForSystemTimeAll Copy(System.Nullable<AnsiSql.SystemBusinessTimeKeyword> systemTime = default, ICopyTrackerTokenSource trackerTokenSource = null) {
			var _result_ = TSqlEmit.Instance.CreateForSystemTimeAll(this.For, !systemTime.HasValue ? this.SystemTime : AnsiSql.SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime.Value), this.All);
			this.TrackCopy(_result_, trackerTokenSource);
			return _result_;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Unlike Copy, Replace applies ctx to all three children, including For and All.
			return TSqlEmit.Instance.CreateForSystemTimeAll(ctx.Apply(this.For), ctx.Apply(this.SystemTime), ctx.Apply(this.All));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TSqlForSystemTimeAll, TSqlForSystemTimeAll.Builder> {
			protected override TSqlForSystemTimeAll CreateErrorNode(ref LocationInfo location) {
				return new TSqlForSystemTimeAll(ref location);
			}
			protected override TSqlForSystemTimeAll CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlForSystemTimeAll(text);
			}
			public override Builder CreateBuilder(TSqlForSystemTimeAll node) {
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlForSystemTimeAll> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlForSystemTimeAll node, SerializerContext ctx) {
				ctx.Write(node.For);
				ctx.Write(node.SystemTime);
				ctx.Write(node.All);
			}
			protected override TSqlForSystemTimeAll CreateObject(SerializerContext ctx) {
				// Uses the unchecked constructor, so a deserialized node is not passed through
				// MemberValidation.
				return new TSqlForSystemTimeAll((AnsiSql.SqlKeyword)ctx.Read(), (AnsiSql.SqlSystemBusinessTimeKeyword)ctx.Read(), (AnsiSql.SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlForSystemTimeAll> {
			/// <summary>
			/// The only state held here is the enum; without an origin, it keeps the enum's default
			/// value until it is set.
			/// </summary>
			AnsiSql.SystemBusinessTimeKeyword systemTime;
			public Builder(TSqlForSystemTimeAll origin = default)
				: base(origin) {
				if (origin != null) {
					// The origin's SystemTime node is turned back into the enum by casting its
					// Kind.
					systemTime = (SystemBusinessTimeKeyword)origin.SystemTime.Kind;
				}
			}
			public override int TypeId { get { return TSqlConstants.ForSystemTimeAll; } }
			public AnsiSql.SystemBusinessTimeKeyword SystemTime {
				get { return systemTime; }
				set {
					var origin = Origin;
					systemTime = value;
					SetModified();
				}
			}
			/// <summary>
			/// systemTime always converts to a Nullable that has a value, so a build from an Origin
			/// always rebuilds the SystemTime keyword from the enum, even if it was never set.
			/// Without an Origin, the clause comes from ForSystemTimeAll together with the
			/// builder's Comments.
			/// </summary>
			protected override TSqlForSystemTimeAll BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(systemTime, CopyTrackerToken);
				} else {
					try {
						return TSqlEmit.Instance.ForSystemTimeAll(systemTime, Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
