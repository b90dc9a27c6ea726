using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents SQLType Metaload script WORKTABLE stament.
	/// </summary>
	public class TdsMLWorkTables : TdsMLBeginOption
	{
		/// <summary>
		/// This is the constant value for the unique key. 
		/// </summary>
		private const long uniqueKey = 639276723739073763;

		/// <summary>
		/// This is the constant value for Node name.
		/// </summary>
		public const string NodeName = "MLWorkTables";

		/// <summary>
		/// raw node.
		/// </summary>
		public readonly TdsKeyword WorkTables;
		/// <summary>
		/// raw node.
		/// </summary>
		public readonly Sequence<TdsTableName, TdsComma> TablesName;

		#region Factory methods and entities.

		/// <summary>
		/// Protected constructor, initilizes all the members but those ones assigned to Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLWorkTables(TdsKeyword workTables, Sequence<TdsTableName, TdsComma> tablesName)
			: this(MemberValidation(workTables, tablesName) ? workTables : null, tablesName, 0)
		{
		}

		/// <summary>
		/// A null sequence throws, but an empty sequence with no table names is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword workTables, Sequence<TdsTableName, TdsComma> tablesName)
		{
			if(workTables == null)
			{
				throw new System.ArgumentNullException("WorkTables", "TdsMLWorkTables must not contain null members.");
			}
			else if(tablesName == null)
			{
				throw new System.ArgumentNullException("TablesName", "TdsMLWorkTables must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Protected constructor, that includes an extra parameter to differenciate the signature of previous one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLWorkTables(TdsKeyword workTables, Sequence<TdsTableName, TdsComma> tablesName, int __filler): base(0)
		{
			this.WorkTables = workTables; // initial value;
			// This serializer path takes no validation, so nulls read from the stream are stored
			// as they are.
			this.TablesName = tablesName; // initial value;
		}

		/// <summary>
		/// Protected constructor, initilizes all the members but those ones assigned to Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLWorkTables(TdsKeyword workTables, Sequence<TdsTableName, TdsComma> tablesName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(workTables, tablesName) ? workTables : null, tablesName)
		{
		}

		/// <summary>
		/// Protected constructor, that includes an extra parameter to differenciate the signature of previous one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLWorkTables(ref LocationInfo locationInfo, TdsKeyword workTables, Sequence<TdsTableName, TdsComma> tablesName): base(ref locationInfo, false)
		{
			this.WorkTables = workTables;
			this.TablesName = tablesName;
		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLWorkTables(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{

		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLWorkTables(Sequence<PlainAtom> text): base(text)
		{

		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLWorkTables(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{

		}

		/// <summary>
		/// Protected constructor for Virtual nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLWorkTables(PlainAtom node) :base(node)
		{
		}


		/// <summary>
		/// Node type Id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLWorkTables;
			}
		}

		/// <summary>
		/// Returns a slot by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.WorkTables );

				case 1:
					// Slot 1 is the whole comma-separated sequence of table names, and the
					// sequence fills the slot itself.
					return this.TablesName.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Returns the number of slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get{ return 2;}
		}

		/// <summary>
		/// Lazily created with no lock; a race can only produce a second, equivalent NodeFactory.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Gets a Factory for TdsMLWorkTables.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLWorkTables, TdsMLWorkTables.Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new NodeFactory();

				return factory;
			}
		}

		/// <summary>
		/// A factory for TdsMLWorkTables.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory :
			Factory<TdsMLWorkTables, TdsMLWorkTables.Builder>
		{
			protected override TdsMLWorkTables CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLWorkTables(ref location);
			}

			protected override TdsMLWorkTables CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLWorkTables(text);
			}

			public override TdsMLWorkTables.Builder CreateBuilder(TdsMLWorkTables node)
			{
				return new TdsMLWorkTables.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdsMLWorkTables>
		{
			/// <summary>
			/// Unique key used to serialize instances of this type.
			/// </summary>
			public override long Key
			{
				// This key tags stored MLWorkTables instances, so changing it makes earlier binary
				// data unreadable.
				get { return TdsMLWorkTables.uniqueKey; }
			}

			protected override void WriteChildren(TdsMLWorkTables node, SerializerContext ctx)
			{
				ctx.Write(node.WorkTables);
				// WorkTables is written before TablesName; CreateObject must read them back in the
				// same order.
				node.TablesName.Serialize(ctx);
			}

			protected override TdsMLWorkTables CreateObject(SerializerContext ctx)
			{
				return new TdsMLWorkTables((TdsKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<TdsTableName, TdsComma>.Read(ctx), 0);
			}
		}
		#endregion

		/// <summary>
		/// Copies the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsMLWorkTables Copy(Sequence<TdsTableName, TdsComma> tablesName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null tablesName keeps the current list; the WorkTables keyword is always reused.
			TdsMLWorkTables copy = TdsEmit.Instance.CreateMLWorkTables(this.WorkTables , (tablesName == null) ? this.TablesName : tablesName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLWorkTables(ctx.Apply<TdsKeyword>(this.WorkTables), ctx.Apply<TdsTableName, TdsComma>(this.TablesName));
		}

		/// <summary>
		/// A builder to modify the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLWorkTables>
		{
			Sequence<TdsTableName, TdsComma> tablesName;
			SequenceBuilder<TdsTableName, TdsComma> tablesNameBuilder;

			public Builder(TdsMLWorkTables origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.tablesName = origin.TablesName;
				}

			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.MLWorkTables;
				}
			}

			public SequenceBuilder<TdsTableName, TdsComma> TablesNameBuilder
			{
				// Created on first access, seeded with the current tablesName.
				get { return this.tablesNameBuilder ?? (this.tablesNameBuilder = base.CreateSequenceBuilder<TdsTableName, TdsComma>(this.tablesName)); }
			}

			/// <summary>
			/// The raw member.
			/// </summary>
			public Sequence<TdsTableName, TdsComma> TablesName
			{
				get { return this.tablesName; }
				set
				{
					this.tablesName = value;
					this.SetModified();
					// The builder is dropped so that the newly assigned sequence is not overridden
					// at build time by a builder seeded from the old one.
					this.tablesNameBuilder = null;
				}
			}

			/// <summary>
			/// .
			/// </summary>
			protected override TdsMLWorkTables BuildImpl()
			{
				if (this.Origin != null)
				{
					// Edits made through TablesNameBuilder win over tablesName; if neither is set,
					// null makes Copy keep the origin's list.
					return this.Origin.Copy(tablesName: ((this.tablesNameBuilder != null) ? this.tablesNameBuilder.Build() : null) ?? this.tablesName, trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					// With no origin, a null result here reaches the emitter, and its
					// ArgumentNullException becomes a missing-member error.
					return TdsEmit.Instance.MLWorkTables(tablesName: ((this.tablesNameBuilder != null) ? this.tablesNameBuilder.Build() : null) ?? this.tablesName, comments: this.Comments);
				}
				catch(System.ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
