namespace Miberia.Transact.Sql.Ast
{
	using Miberia.AnsiSql.AST;

	public class TSqlTableOptionMemoryOptimized : TSqlTableOption
	{
		public readonly TSqlKeyword Memory_Optimized;
		public readonly SqlOperator Equal;
		public readonly SqlOnOffKeyword OnOff;


		public const string NodeName = @"TableOptionMemoryOptimized";

		private const long uniqueKey = 639276723842224135L;

		#region Building

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal
			TSqlTableOptionMemoryOptimized(TSqlKeyword memory_Optimized, SqlOperator equal, SqlOnOffKeyword onOff) :
			this(MemberValidation(memory_Optimized, equal, onOff) ? memory_Optimized : (TSqlKeyword)null,
			equal,
			onOff,
			 0) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword memory_Optimized, SqlOperator equal, SqlOnOffKeyword onOff)
		{
			var nullMemberName =
				memory_Optimized == null ? "Memory_Optimized" :
				equal == null ? "Equal" :
				onOff == null ? "OnOff" :
				null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "TSqlTableOptionMemoryOptimized" + " must not contain null members.");

			return true;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected
			TSqlTableOptionMemoryOptimized(TSqlKeyword memory_Optimized, SqlOperator equal, SqlOnOffKeyword onOff, int __filler) : base(0)
		{
			this.Memory_Optimized = memory_Optimized;
			this.Equal = equal;
			this.OnOff = onOff;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal
			TSqlTableOptionMemoryOptimized(TSqlKeyword memory_Optimized, SqlOperator equal, SqlOnOffKeyword onOff, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo,
			 MemberValidation(memory_Optimized, equal, onOff) ? memory_Optimized : (TSqlKeyword)null,
			 equal,
			 onOff) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected
			TSqlTableOptionMemoryOptimized(ref Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword memory_Optimized, SqlOperator equal, SqlOnOffKeyword onOff) : base(ref locationInfo, false)
		{
			this.Memory_Optimized = memory_Optimized;
			this.Equal = equal;
			this.OnOff = onOff;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlTableOptionMemoryOptimized(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal
			TSqlTableOptionMemoryOptimized(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionMemoryOptimized(ref Zenletia.Common.AST.LocationInfo locationInfo) :
			base(ref locationInfo, true) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlTableOptionMemoryOptimized(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }
		#endregion

		#region AST Members

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return global::Miberia.Transact.Sql.Ast.TSqlConstants.TableOptionMemoryOptimized; } }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Memory_Optimized);
				case 1: return slot.Fill(this.Equal);
				case 2: return slot.Fill(this.OnOff);
				default: throw new global::System.ArgumentException(@"Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion

		#region Factory
		private static TSqlTableOptionMemoryOptimized.NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Zenletia.Common.AST.Factory<TSqlTableOptionMemoryOptimized, TSqlTableOptionMemoryOptimized.Builder> Factory
		{
			get
			{
				return TSqlTableOptionMemoryOptimized.factory ?? (TSqlTableOptionMemoryOptimized.factory = new TSqlTableOptionMemoryOptimized.NodeFactory());
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TSqlTableOptionMemoryOptimized, TSqlTableOptionMemoryOptimized.Builder>
		{
			protected override TSqlTableOptionMemoryOptimized CreateErrorNode(
				ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new TSqlTableOptionMemoryOptimized(ref location);
			}
			protected override TSqlTableOptionMemoryOptimized CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				return new TSqlTableOptionMemoryOptimized(text);
			}
			public override TSqlTableOptionMemoryOptimized.Builder CreateBuilder(
				TSqlTableOptionMemoryOptimized node)
			{
				return new TSqlTableOptionMemoryOptimized.Builder(node);
			}
		}
		#endregion

		#region Copy Members

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlTableOptionMemoryOptimized Copy(OnOffKeyword? onOff = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateTableOptionMemoryOptimized(Memory_Optimized, Equal, onOff == null ? OnOff : global::Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOff.Value));
			this.TrackCopy(replacement, trackerTokenSource);

			return replacement;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateTableOptionMemoryOptimized(ctx.Apply(this.Memory_Optimized), ctx.Apply(this.Equal), ctx.Apply(this.OnOff));
		}
		#endregion

		#region Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTableOptionMemoryOptimized>
		{
			public override long Key { get { return TSqlTableOptionMemoryOptimized.uniqueKey; } }

			protected override void WriteChildren(TSqlTableOptionMemoryOptimized node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Memory_Optimized);
				ctx.Write(node.Equal);
				ctx.Write(node.OnOff);
			}

			protected override TSqlTableOptionMemoryOptimized CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TSqlTableOptionMemoryOptimized((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<TSqlTableOptionMemoryOptimized>
		{
			global::Miberia.AnsiSql.AST.OnOffKeyword onOff;


			public Builder(TSqlTableOptionMemoryOptimized origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.onOff = (OnOffKeyword)origin.OnOff.Kind;
				}

			}

			public override int TypeId { get { return global::Miberia.Transact.Sql.Ast.TSqlConstants.TableOptionMemoryOptimized; } }

			public global::Miberia.AnsiSql.AST.OnOffKeyword OnOff
			{
				get { return onOff; }
				set
				{
					onOff = value;
					base.SetModified();
				}
			}

			protected override TSqlTableOptionMemoryOptimized BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.onOff, this.CopyTrackerToken);
				try
				{ return TSqlEmit.Instance.TableOptionMemoryOptimized(this.onOff, this.Comments); }
				catch (global::System.ArgumentNullException exc) { throw GetMissingMemberException(exc); }
			}
		}
		#endregion
	}

}
