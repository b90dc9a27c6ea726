namespace Miberia.Transact.Sql.Ast
{
	public class TSqlTableOptionHeap : TSqlTableOption
	{
		public readonly TSqlKeyword Heap;


		public const string NodeName = @"TableOptionHeap";

		private const long uniqueKey = 639276723842222924L;

		#region Building

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal
			TSqlTableOptionHeap(TSqlKeyword heap) :
			this(MemberValidation(heap) ? heap : (TSqlKeyword)null,
			 0) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword heap)
		{
			var nullMemberName =
				heap == null ? "Heap" :
				null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "TSqlTableOptionHeap" + " must not contain null members.");

			return true;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected
			TSqlTableOptionHeap(TSqlKeyword heap, int __filler) : base(0)
		{
			this.Heap = heap;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal
			TSqlTableOptionHeap(TSqlKeyword heap, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo,
			 MemberValidation(heap) ? heap : (TSqlKeyword)null) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected
			TSqlTableOptionHeap(ref Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword heap) : base(ref locationInfo, false)
		{
			this.Heap = heap;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlTableOptionHeap(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal
			TSqlTableOptionHeap(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionHeap(ref Zenletia.Common.AST.LocationInfo locationInfo) :
			base(ref locationInfo, true) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlTableOptionHeap(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }
		#endregion

		#region AST Members

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return global::Miberia.Transact.Sql.Ast.TSqlConstants.TableOptionHeap; } }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Heap);
				default: throw new global::System.ArgumentException(@"Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion

		#region Factory
		private static TSqlTableOptionHeap.NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Zenletia.Common.AST.Factory<TSqlTableOptionHeap, TSqlTableOptionHeap.Builder> Factory
		{
			get
			{
				return TSqlTableOptionHeap.factory ?? (TSqlTableOptionHeap.factory = new TSqlTableOptionHeap.NodeFactory());
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TSqlTableOptionHeap, TSqlTableOptionHeap.Builder>
		{
			protected override TSqlTableOptionHeap CreateErrorNode(
				ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new TSqlTableOptionHeap(ref location);
			}
			protected override TSqlTableOptionHeap CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				return new TSqlTableOptionHeap(text);
			}
			public override TSqlTableOptionHeap.Builder CreateBuilder(
				TSqlTableOptionHeap node)
			{
				return new TSqlTableOptionHeap.Builder(node);
			}
		}
		#endregion

		#region Copy Members

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlTableOptionHeap Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateTableOptionHeap(Heap);
			this.TrackCopy(replacement, trackerTokenSource);

			return replacement;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateTableOptionHeap(ctx.Apply(this.Heap));
		}
		#endregion

		#region Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTableOptionHeap>
		{
			public override long Key { get { return TSqlTableOptionHeap.uniqueKey; } }

			protected override void WriteChildren(TSqlTableOptionHeap node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Heap);
			}

			protected override TSqlTableOptionHeap CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TSqlTableOptionHeap((TSqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<TSqlTableOptionHeap>
		{
			public Builder(TSqlTableOptionHeap origin = null) : base(origin) { }

			public override int TypeId { get { return global::Miberia.Transact.Sql.Ast.TSqlConstants.TableOptionHeap; } }

			protected override TSqlTableOptionHeap BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);
				try
				{ return TSqlEmit.Instance.TableOptionHeap(this.Comments); }
				catch (global::System.ArgumentNullException exc) { throw GetMissingMemberException(exc); }
			}
		}
		#endregion
	}

}
