/*
 * Holds one parsed BEGIN MLOAD statement as an immutable AST node: an optional point operator,
 * BEGIN, optional IMPORT, MLOAD, optional NODROP, TABLES, comma-separated table names and a
 * sequence of begin options. Internal constructors check the required members before chaining to
 * protected constructors that store them, while error constructors leave the members unset.
 * GetSlot exposes the eight children in source order, and Serializer writes and reads them in that
 * same order. Copy and Replace build new nodes through TdsEmit, and Builder collects edits as
 * nullable flags and sequences that BuildImpl passes to Copy or to TdsEmit.
 */
using System;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	[CategoryAttribute("Multi Load", true, false), GrammarElementAttribute("BEGIN MLOAD", true, false)]
	public class TdsMLBeginMLoad: TdsStatWithPoint, IMLoadAst
	{
	    #region Members
		public readonly TdsKeyword Begin;
		/// <summary>
		/// Optional members are Option values; MemberValidation does not check them, and Copy turns
		/// them on or off through bool? arguments.
		/// </summary>
		public readonly Option<TdsKeyword> Import;
		public readonly TdsKeyword Mload;
		public readonly Option<TdsKeyword> NoDrop;
		public readonly TdsKeyword Tables;
		/// <summary>
		/// Table names are kept together with their separating comma tokens.
		/// </summary>
		public readonly Sequence<TdsTableName,TdsComma> TableNames;
		public readonly Sequence<TdsMLBeginOption> BeginOption;
		#endregion
		
		/// <summary>
		/// Reports the first null required member, checked in the order Begin, Mload, Tables,
		/// TableNames, BeginOption; with both mload and tables null, the exception names Mload. It
		/// returns true so it can run inside a constructor-chaining expression before the chained
		/// constructor stores anything.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword begin, TdsKeyword mload,
		   TdsKeyword tables, Sequence<TdsTableName,TdsComma> tableNames, Sequence<TdsMLBeginOption> beginOption)
		{
			string nullName =
				begin == null ? "Begin" :
				mload == null ? "Mload" :
				tables == null ? "Tables" :
				tableNames == null ? "TableNames" :
				beginOption == null ? "BeginOption" :
				null;
			if (nullName != null)
				throw new ArgumentNullException(nullName, "TdsMLBeginMLoad must not contain null members.");
			return true;
		}
		/// <summary>
		/// The trailing 0 selects the protected storing overload, whose extra int parameter is all
		/// that separates the two signatures.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLBeginMLoad(Option<TdsOperator> point, TdsKeyword begin, Option<TdsKeyword> import, TdsKeyword mload, Option<TdsKeyword> noDrop, TdsKeyword tables, Sequence<TdsTableName,TdsComma> tableNames, Sequence<TdsMLBeginOption> beginOption) : this(MemberValidation(begin, mload, tables, tableNames, beginOption) ? point : default, begin, import, mload, noDrop, tables, tableNames, beginOption, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLBeginMLoad(Option<TdsOperator> point, TdsKeyword begin, Option<TdsKeyword> import, TdsKeyword mload, Option<TdsKeyword> noDrop, TdsKeyword tables, Sequence<TdsTableName,TdsComma> tableNames, Sequence<TdsMLBeginOption> beginOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(begin, mload, tables, tableNames, beginOption) ? point : default, begin, import, mload, noDrop, tables, tableNames, beginOption) { }

		/// <summary>
		/// Stores the members with no null check; the serializer's CreateObject reaches this
		/// overload directly, so deserialized nodes are not validated.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginMLoad(Option<TdsOperator> point, TdsKeyword begin,
		   Option<TdsKeyword> import, TdsKeyword mload, Option<TdsKeyword> noDrop,
		   TdsKeyword tables, Sequence<TdsTableName,TdsComma> tableNames, Sequence<TdsMLBeginOption> beginOption, int __filler): base(point, 0)
		{
			this.Begin = begin;
			this.Import = import;
			this.Mload = mload;
			this.NoDrop = noDrop;
			this.Tables = tables;
			this.TableNames = tableNames;
			this.BeginOption = beginOption;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginMLoad(ref LocationInfo locationInfo, Option<TdsOperator> point,
		   TdsKeyword begin, Option<TdsKeyword> import, TdsKeyword mload, Option<TdsKeyword> noDrop,
		   TdsKeyword tables, Sequence<TdsTableName,TdsComma> tableNames, Sequence<TdsMLBeginOption> beginOption): base(ref locationInfo, point)
		{
			this.Begin = begin;
			this.Import = import;
			this.Mload = mload;
			this.NoDrop = noDrop;
			this.Tables = tables;
			this.TableNames = tableNames;
			this.BeginOption = beginOption;
		}
		/// <summary>
		/// Error-node constructors: every member keeps its default value, so code reading an error
		/// node's members must expect that.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginMLoad(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLBeginMLoad(Sequence<PlainAtom> text) : base(text)
		{
			
		}
		/// <summary>
		/// Passes true to the base, so the node is always marked as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLBeginMLoad(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginMLoad(PlainAtom node) : base(node)
		{

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
			get { return TdsConstants.MLBeginMLoad; } 
		}
		/// <summary>
		/// Maps child indexes to members in source order, from 0 for the point operator to 7 for
		/// the begin options. Optional and sequence members fill the slot themselves. Any other
		/// index throws, and SlotCount must stay equal to the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.Point.Fill(ref slot);
				case 1: return slot.Fill((Atom)this.Begin);
				case 2: return this.Import.Fill(ref slot);
				case 3: return slot.Fill((Atom)this.Mload);
				case 4: return this.NoDrop.Fill(ref slot);
				case 5: return slot.Fill((Atom)this.Tables);
				case 6: return this.TableNames.Fill(ref slot);
				case 7: return this.BeginOption.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{ 
			get { return 8; } 
		}
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Supplies error nodes from a location or from raw text, and creates a Builder for an
		/// existing node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLBeginMLoad, Builder>
		{
			protected override TdsMLBeginMLoad CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLBeginMLoad(ref location);
			}
			protected override TdsMLBeginMLoad CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLBeginMLoad(text);
			}
			public override Builder CreateBuilder(TdsMLBeginMLoad node)
			{
				return new Builder(node);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsMLBeginMLoad, Builder> Factory 
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#region Copy / Builder support
		/// <summary>
		/// Lets point-toggling code on the base type reach this type's Copy, which leaves every
		/// other member unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point: point, trackerTokenSource: trackerTokenSource);
		}
		/// <summary>
		/// Each bool? argument follows one rule: null keeps the current member, true puts in a new
		/// operator or keyword, and false empties it. For example, Copy(noDrop: false) on a node
		/// that has NODROP returns a node without it and reuses everything else. A null sequence
		/// keeps the current one. Begin, Mload and Tables always come from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsMLBeginMLoad Copy(
			bool? point = null,
			bool? import = null,
			bool? noDrop = null,
			Sequence<TdsTableName,TdsComma> tableNames = null,
			Sequence<TdsMLBeginOption> beginOption = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r = TdsEmit.Instance.CreateMLBeginMLoad(
				(point != null ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : this.Point),
				this.Begin,
				(import != null ? (import.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Import : Option.Empty) : this.Import),
				this.Mload,
				(noDrop != null ? (noDrop.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.NoDrop : Option.Empty) : this.NoDrop),
				this.Tables,
				(tableNames ?? this.TableNames),
				(beginOption ?? this.BeginOption)
			);
			TrackCopy(r, trackerTokenSource);
			return r;
		}
		/// <summary>
		/// Rebuilds the node with every member, optional ones included, passed through the replacer
		/// context in slot order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLBeginMLoad(
				ctx.Apply<TdsOperator>(this.Point),
				ctx.Apply<TdsKeyword>(this.Begin),
				ctx.Apply<TdsKeyword>(this.Import),
				ctx.Apply<TdsKeyword>(this.Mload),
				ctx.Apply<TdsKeyword>(this.NoDrop),
				ctx.Apply<TdsKeyword>(this.Tables),
				ctx.Apply<TdsTableName, TdsComma>(this.TableNames),
				ctx.Apply<TdsMLBeginOption>(this.BeginOption)
			);
			}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLBeginMLoad>
		{
			/// <summary>
			/// Records only that an optional member is present, as true. An absent one stays null,
			/// which Copy treats as keep-as-is. The two sequences are taken over directly.
			/// </summary>
			public Builder(TdsMLBeginMLoad origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Point.HasValue)
					{
						this.point = origin.Point.HasValue;
					}
					if (origin.Import.HasValue)
					{
						this.import = origin.Import.HasValue;
					}
					if (origin.NoDrop.HasValue)
					{
						this.noDrop = origin.NoDrop.HasValue;
					}
					this.tableNames = origin.TableNames;
					this.beginOption = origin.BeginOption;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.MLBeginMLoad; } 
			}
			#region Members
			/// <summary>
			/// When building from an origin, null here means the origin's point stays as it is.
			/// </summary>
			private bool? point;
			public bool? Point
			{
				get { return point; }
				set { point = value; SetModified(); }
			}
			private bool? import;
			public bool? Import
			{
				get { return import; }
				set { import = value; SetModified(); }
			}
			private bool? noDrop;
			public bool? NoDrop
			{
				get { return noDrop; }
				set { noDrop = value; SetModified(); }
			}
			private Sequence<TdsTableName,TdsComma> tableNames;
			
			/// <summary>
			/// Created from the current tableNames on first access; once it exists, BuildImpl uses
			/// its result instead of tableNames.
			/// </summary>
			private SequenceBuilder<TdsTableName,TdsComma> tableNamesBuilder;
			public SequenceBuilder<TdsTableName,TdsComma> TableNamesBuilder { get { return tableNamesBuilder ?? (tableNamesBuilder = CreateSequenceBuilder(tableNames)); } }
			public Sequence<TdsTableName,TdsComma> TableNames
			{
				get { return tableNames; }
				// Dropping the builder makes a later build use the assigned sequence rather than
				// edits held by the old builder.
				set { tableNames = value; SetModified(); tableNamesBuilder = null; }
			}
			private Sequence<TdsMLBeginOption> beginOption;
			
			private SequenceBuilder<TdsMLBeginOption> beginOptionBuilder;
			public SequenceBuilder<TdsMLBeginOption> BeginOptionBuilder { get { return beginOptionBuilder ?? (beginOptionBuilder = CreateSequenceBuilder(beginOption)); } }
			public Sequence<TdsMLBeginOption> BeginOption
			{
				get { return beginOption; }
				set { beginOption = value; SetModified(); beginOptionBuilder = null; }
			}
			#endregion
			#region IBuilder methods
			/// <summary>
			/// With an origin, the collected values go to Copy and the copy is tracked with
			/// CopyTrackerToken. Without an origin, the node is emitted from scratch together with
			/// the collected comments.
			/// </summary>
			protected override TdsMLBeginMLoad BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						point,
						import,
						noDrop,
						tableNamesBuilder?.Build() ?? tableNames,
						beginOptionBuilder?.Build() ?? beginOption,
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.MLBeginMLoad(
							point,
							import,
							noDrop,
							tableNamesBuilder?.Build() ?? tableNames,
							beginOptionBuilder?.Build() ?? beginOption,
							Comments);
					}
					catch (ArgumentNullException ex)
					{
						// An ArgumentNullException raised while emitting reaches callers as the
						// builder's missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
			#endregion
		}
		#endregion
		#region Serialization support
		/// <summary>
		/// Exported through MEF as a serializer delegate, identified by uniqueKey.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdsMLBeginMLoad>
		{
			public override long Key
			{
				get
				{
					return TdsMLBeginMLoad.uniqueKey;
				}
			}
			/// <summary>
			/// The write order must match the read order in CreateObject exactly, or stored nodes
			/// are read into the wrong members.
			/// </summary>
			protected override void WriteChildren(TdsMLBeginMLoad node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.Begin);
				node.Import.Serialize(ctx);
				ctx.Write(node.Mload);
				node.NoDrop.Serialize(ctx);
				ctx.Write(node.Tables);
				node.TableNames.Serialize(ctx);
				node.BeginOption.Serialize(ctx);
			}
			protected override TdsMLBeginMLoad CreateObject(SerializerContext ctx)
			{
				// The 0 selects the non-validating storing constructor, so rebuilt nodes get no
				// null checks and no location argument.
				return new TdsMLBeginMLoad(
					Option<TdsOperator>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Sequence<TdsTableName,TdsComma>.Read(ctx),
					Sequence<TdsMLBeginOption>.Read(ctx),
					0);
			}
		}
		private const long uniqueKey = 639276723738986813L;
		#endregion
		public const string NodeName = "MLBeginMLoad";
	}
}
