/*
 * Defines the syntax tree node for the ERRORTABLES option of a multi-load BEGIN: the keyword
 * followed by a comma-separated sequence of table-name nodes. Both members are required and are
 * checked on construction. Changes are made through Copy, Replace or the nested Builder, and each
 * yields a new node from TdsEmit. The builder holds the sequence either as a plain value or as a
 * lazily created sequence builder, and the sequence builder wins at build time. Serialization
 * writes the keyword and then the sequence, and reads them back in that order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// A class that represents the analysis of MLErrorTables.
	/// </summary>
	public class TdsMLErrorTables : TdsMLBeginOption
	{
		/// <summary>
		/// The ERRORTABLES keyword.
		/// </summary>
		public readonly TdsKeyword ErrorTables;

		/// <summary>
		/// A list of error tables.
		/// </summary>
		public readonly Sequence<TdsMLErrorTablesNames, TdsComma> TablesNames;

		/// <summary>
		/// The name associated with this node kind.
		/// </summary>
		public const string NodeName = "MLErrorTables";

		#region Predefined Children

		/// <summary>
		/// Created on first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		#endregion //Predefined Children

		/// <summary>
		/// Identifies this node kind to the serialization layer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723739010210L;

		[ExcludeFromCodeCoverage]
		internal TdsMLErrorTables(TdsKeyword errorTables, Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames)
			: this(MemberValidation(errorTables, tablesNames) ? errorTables : null, tablesNames, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword errorTables, Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames)
		{
			String argName = null;

			if (errorTables == null)
				argName = "ErrorTables";
			else if (tablesNames == null)
				argName = "TablesNames";

			if (argName != null)
				throw new ArgumentNullException(argName, "TdsMLErrorTables must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrorTables(TdsKeyword errorTables, Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames, int __filler)
			: base(0)

		{
			this.ErrorTables = errorTables;
			this.TablesNames = tablesNames;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMLErrorTables(TdsKeyword errorTables, Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(errorTables, tablesNames) ? errorTables : null, tablesNames)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrorTables(ref LocationInfo locationInfo, TdsKeyword errorTables, Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames)
			: base(ref locationInfo, false)
		{
			this.ErrorTables = errorTables;
			this.TablesNames = tablesNames;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrorTables(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLErrorTables(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLErrorTables(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrorTables(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLErrorTables;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.ErrorTables);
				case 1: return this.TablesNames.Fill(ref slot);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLErrorTables, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public TdsMLErrorTables Copy(Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames = default(Sequence<TdsMLErrorTablesNames, TdsComma>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// A null sequence keeps the current names; the keyword is always carried over.
			var comp = TdsEmit.Instance.CreateMLErrorTables(this.ErrorTables, tablesNames ?? this.TablesNames);
			TrackCopy(comp, trackerTokenSource);
			return comp;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Both the keyword and the whole name sequence are passed through the replacer.
			return TdsEmit.Instance.CreateMLErrorTables(ctx.Apply(this.ErrorTables), ctx.Apply(this.TablesNames));
		}

		/// <summary>
		/// A Factory for <see cref="TdsMLErrorTables"/>s and associated builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLErrorTables, Builder>
		{
			protected override TdsMLErrorTables CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLErrorTables(ref location);
			}

			protected override TdsMLErrorTables CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLErrorTables(text);
			}

			public override Builder CreateBuilder(TdsMLErrorTables node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The <see cref="TdsMLErrorTables"/> serializer delegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLErrorTables>
		{
			/// <summary>
			/// See <see cref="ISerializerDelegate.Key"/> for more information.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// See <see cref="CompoundSerializer.WriteChildren"/> for more information.
			/// </summary>
			protected override void WriteChildren(TdsMLErrorTables node, SerializerContext ctx)
			{
				ctx.Write(node.ErrorTables);
				// The sequence serializes itself after the keyword, matching the read order in
				// CreateObject.
				node.TablesNames.Serialize(ctx);
			}

			/// <summary>
			/// See <see cref="CompoundSerializer.CreateObject"/> for more information.
			/// </summary>
			protected override TdsMLErrorTables CreateObject(SerializerContext ctx)
			{
				return new TdsMLErrorTables((TdsKeyword)ctx.Read(), Sequence<TdsMLErrorTablesNames, TdsComma>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// A <see cref="TdsMLErrorTables"/> builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLErrorTables>
		{
			private Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames;
			/// <summary>
			/// Created only on demand by TablesNamesBuilder and discarded whenever TablesNames is
			/// assigned.
			/// </summary>
			private SequenceBuilder<TdsMLErrorTablesNames, TdsComma> tablesNamesBuilder;

			/// <summary>
			/// Builder initialization.
			/// </summary>
			/// <param name="origin">The node that will be updated.</param>
			public Builder(TdsMLErrorTables origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					this.tablesNames = origin.TablesNames;
				}
			}

			/// <summary>
			/// See <see cref="IBuilder.TypeId"/> for more information.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return TdsConstants.MLErrorTables;
				}
			}

			public SequenceBuilder<TdsMLErrorTablesNames, TdsComma> TablesNamesBuilder
			{
				get
				{
					// Starts the sequence builder from the current sequence the first time it is
					// requested, so later edits begin from the origin's names.
					return this.tablesNamesBuilder ?? (this.tablesNamesBuilder = CreateSequenceBuilder<TdsMLErrorTablesNames, TdsComma>(this.tablesNames));
				}
			}

			public Sequence<TdsMLErrorTablesNames, TdsComma> TablesNames
			{
				get
				{
					return this.tablesNames;
				}
				set
				{
					this.tablesNames = value;
					SetModified();
					// Dropping the old sequence builder keeps it from overriding the newly
					// assigned sequence in BuildImpl.
					this.tablesNamesBuilder = null;
				}
			}

			/// <summary>
			/// See <see cref="AstBuilder{T}.BuildImpl"/> for more information.
			/// </summary>
			protected override TdsMLErrorTables BuildImpl()
			{
				if (Origin != null)
				{
					// An existing sequence builder takes priority over the stored sequence; if
					// neither was touched, the origin's names are reused.
					return Origin.Copy(tablesNames: this.tablesNamesBuilder?.Build() ?? this.tablesNames, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.MLErrorTables(
							tablesNames: this.tablesNamesBuilder?.Build() ?? this.tablesNames,
							comments: Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// Converts a null-argument failure, such as no sequence being set on a
						// fresh builder, into the builder's missing-member error.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
