using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraTableLock : OraCompound
	{
		public readonly SqlKeyword Table;
		public readonly OraKeyword Lock;
		public const string NodeName = "TableLock";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778217291;

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraTableLock(SqlKeyword table, OraKeyword @lock)
			:this(MemberValidation(table,@lock)
				? table
				: null,
				@lock,
				0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword table, OraKeyword @lock)
		{
			
			string __missingMember
				= table == null ? "Table"
				: @lock == null ? "Lock"
				: null;
			if (__missingMember != null) throw new System.ArgumentNullException(__missingMember, "OraTableLock must not contain null members.");
			
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraTableLock(SqlKeyword table, OraKeyword @lock, int __filler)
			:base(0)
		{
			
			Table = table;
			Lock = @lock;
		}

		[ExcludeFromCodeCoverage]
		internal OraTableLock(SqlKeyword table, OraKeyword @lock, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(table,@lock)
				? table
				: null,
				@lock)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraTableLock(ref LocationInfo locationInfo, SqlKeyword table, OraKeyword @lock)
			:base(ref locationInfo, false)
		{
			Table = table;
			Lock = @lock;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraTableLock(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraTableLock(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraTableLock(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraTableLock(PlainAtom node)
			: base(node)
		{ }

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.TableLock;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Table);
				case 1:
					return slot.Fill(Lock);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		
		#region Factory / Builder

		/// <summary>
		///  Auto generated factory instance for OraTableLock node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraTableLock, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraTableLock Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraTableLock res = OraEmit.Instance.CreateTableLock(this.Table,this.Lock);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> OraEmit.Instance.CreateTableLock(ctx.Apply(Table),ctx.Apply(Lock));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraTableLock, Builder>
		{
			protected override OraTableLock CreateErrorNode(ref LocationInfo location)
				=> new OraTableLock(ref location);
			
			protected override OraTableLock CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraTableLock(text);

			public override Builder CreateBuilder(OraTableLock node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraTableLock>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OraTableLock node, SerializerContext ctx)
			{
				ctx.Write(node.Table);
				ctx.Write(node.Lock);
			}
			protected override OraTableLock CreateObject(SerializerContext ctx)
				=> new OraTableLock((SqlKeyword)ctx.Read(),(OraKeyword)ctx.Read(),0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTableLock>
		{

			public Builder(OraTableLock origin = null)
				: base(origin)
			{
			}

			public override int TypeId => OraConstants.TableLock;

			protected override OraTableLock BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.TableLock(Comments);
				}
				catch (ArgumentNullException nx)
				{
					throw GetMissingMemberException(nx);
				}
			}
		}

		#endregion
	}
}
