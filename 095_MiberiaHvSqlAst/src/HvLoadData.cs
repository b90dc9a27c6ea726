/*
 * Represents a parsed LOAD DATA statement as an immutable syntax-tree node. It holds the LOAD,
 * DATA, INPATH, INTO and TABLE keywords, optional LOCAL and OVERWRITE keywords, a source path
 * expression and a destination table name. The public constructors validate the required members
 * and then chain to protected constructors that only assign fields. GetSlot, WriteChildren and
 * CreateObject all walk the same nine members in one fixed order. Copy, Replace and the nested
 * Builder produce changed nodes through HvEmit rather than mutating this one.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	// Abstract syntax tree class for the production: LoadData
	// Base class: HvCompound
	[GrammarElement("LOAD DATA")]
	[Category("Statement")]
	public class HvLoadData: HvCompound, ISqlDml, ISqlTopLevelStatement, SnowFlake.Common.Script.Ast.IScriptLineageRelation
	{
		public const string NodeName = "LoadData";
		public readonly HvKeyword @Load;
		public readonly SqlKeyword @Data;
		public readonly Option<SqlKeyword> @Local;
		public readonly HvKeyword @Inpath;
		public readonly SqlExpr @SourcePath;
		public readonly Option<SqlKeyword> @Overwrite;
		public readonly SqlKeyword @Into;
		public readonly SqlKeyword @Table;
		public readonly SqlName @DestinationTable;
		/// <summary>
		/// Validation runs inside the this(...) argument list so that it happens before chaining.
		/// The ternary always yields load, because MemberValidation either returns true or throws.
		/// The trailing 0 selects the overload that only assigns fields.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvLoadData(HvKeyword load, SqlKeyword data, Option<SqlKeyword> local, HvKeyword inpath, SqlExpr sourcePath, Option<SqlKeyword> overwrite, SqlKeyword into, SqlKeyword table, SqlName destinationTable):
			this(MemberValidation(load, data, inpath, sourcePath, into, table, destinationTable)? load: null, data, local, inpath, sourcePath, overwrite, into, table, destinationTable, 0)
		{
		}

		/// <summary>
		/// Reports only the first null member, checked in declaration order, so a node missing both
		/// Data and Table names only "Data". Local and Overwrite are Option values and are not
		/// checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvKeyword load, SqlKeyword data, HvKeyword inpath, SqlExpr sourcePath, SqlKeyword into, SqlKeyword table, SqlName destinationTable)
		{
			string name = null;
			if(load == null)
				name = "Load";
			else if(data == null)
				name = "Data";
			else if(inpath == null)
				name = "Inpath";
			else if(sourcePath == null)
				name = "SourcePath";
			else if(into == null)
				name = "Into";
			else if(table == null)
				name = "Table";
			else if(destinationTable == null)
				name = "DestinationTable";
			if(name != null)
				throw new ArgumentNullException(name, "HvLoadData must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns members without any null check; the Serializer reaches this overload through the
		/// __filler argument.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvLoadData(HvKeyword load, SqlKeyword data, Option<SqlKeyword> local, HvKeyword inpath, SqlExpr sourcePath, Option<SqlKeyword> overwrite, SqlKeyword into, SqlKeyword table, SqlName destinationTable, int __filler) : base(0)
		{
			this.Load = load;
			this.Data = data;
			this.Local = local;
			this.Inpath = inpath;
			this.SourcePath = sourcePath;
			this.Overwrite = overwrite;
			this.Into = into;
			this.Table = table;
			this.DestinationTable = destinationTable;
		}

		/// <summary>
		/// The location-aware counterpart of the validating constructor; it runs the same
		/// MemberValidation before chaining to the protected overload that takes a location first.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvLoadData(HvKeyword load, SqlKeyword data, Option<SqlKeyword> local, HvKeyword inpath, SqlExpr sourcePath, Option<SqlKeyword> overwrite, SqlKeyword into, SqlKeyword table, SqlName destinationTable, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(load, data, inpath, sourcePath, into, table, destinationTable)?load:null, data, local, inpath, sourcePath, overwrite, into, table, destinationTable)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvLoadData(ref LocationInfo locationInfo, HvKeyword load, SqlKeyword data, Option<SqlKeyword> local, HvKeyword inpath, SqlExpr sourcePath, Option<SqlKeyword> overwrite, SqlKeyword into, SqlKeyword table, SqlName destinationTable) : base(ref locationInfo, false)
		{
			this.Load = load;
			this.Data = data;
			this.Local = local;
			this.Inpath = inpath;
			this.SourcePath = sourcePath;
			this.Overwrite = overwrite;
			this.Into = into;
			this.Table = table;
			this.DestinationTable = destinationTable;
		}

		/// <summary>
		/// Creates a node with location only and no members assigned; isError is forwarded to the
		/// base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvLoadData(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal HvLoadData(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory to make an error node at a location, always passing isError as true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal HvLoadData(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvLoadData(PlainAtom node): base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return HvConstants.LoadData; }
		}

		/// <summary>
		/// Slot indexes follow source order and must agree with SlotCount (9) and with the
		/// Serializer's write order. The optional members fill through Option.Fill, and any index
		/// outside 0–8 throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Load);
				case 1:
					return slot.Fill(Data);
				case 2:
					return Local.Fill(ref slot);
				case 3:
					return slot.Fill(Inpath);
				case 4:
					return slot.Fill(SourcePath);
				case 5:
					return Overwrite.Fill(ref slot);
				case 6:
					return slot.Fill(Into);
				case 7:
					return slot.Fill(Table);
				case 8:
					return slot.Fill(DestinationTable);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 9; }
		}

		/// <summary>
		/// Supplies error nodes built from a location or from raw atom text, and builders for
		/// existing nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory:Factory<HvLoadData, Builder>
		{
			protected override HvLoadData CreateErrorNode(ref LocationInfo location)
			{
				return new HvLoadData(ref location);
			}

			protected override HvLoadData CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvLoadData(text);
			}

			public override Builder CreateBuilder(HvLoadData node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723729521065L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvLoadData>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject exactly, including
			/// where the two Option values fall, or deserialization misassigns members.
			/// </summary>
			protected override void WriteChildren(HvLoadData node, SerializerContext ctx)
			{
				ctx.Write(node.Load);
				ctx.Write(node.Data);
				node.Local.Serialize(ctx);
				ctx.Write(node.Inpath);
				ctx.Write(node.SourcePath);
				node.Overwrite.Serialize(ctx);
				ctx.Write(node.Into);
				ctx.Write(node.Table);
				ctx.Write(node.DestinationTable);
			}

			protected override HvLoadData CreateObject(SerializerContext ctx)
			{
				// Calls the __filler constructor, so deserialized members skip MemberValidation.
				return new HvLoadData((HvKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), (HvKeyword) ctx.Read(), (SqlExpr) ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Fixed classifications of this node, independent of its contents; CodeUnitCategory is
		/// always "TABLE".
		/// </summary>
		public Miberia.AnsiSql.AST.ElementKind GetElementKind()
		{
			return Miberia.AnsiSql.AST.ElementKind.LoadData;
		}

		public string CodeUnitCategory { get { return "TABLE"; } }

		public RelationKind RelationKind
		{
			get { return RelationKind.LoadData; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		public static Factory<HvLoadData, Builder> Factory
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvLoadData Copy(bool? local = null, SqlExpr sourcePath = null, bool? overwrite = null, SqlName destinationTable = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For each bool?, null keeps the current Option, true puts in a fresh LOCAL or
			// OVERWRITE keyword, and false empties it. For example, Copy(overwrite: false) on
			// "LOAD DATA INPATH p OVERWRITE INTO TABLE t" gives the same statement without
			// OVERWRITE. A null sourcePath or destinationTable keeps the existing value, so Copy
			// cannot clear those required members.
			var copy = HvEmit.Instance.CreateLoadData(Load, Data, local.HasValue ? (local.Value ? (Option<SqlKeyword>) (SqlKeyword) AnsiSql.AST.Keyword.Local : Option.Empty) : Local, Inpath, sourcePath ?? SourcePath, overwrite.HasValue ? (overwrite.Value ? (Option<SqlKeyword>) (SqlKeyword) AnsiSql.AST.Keyword.Overwrite : Option.Empty) : Overwrite, Into, Table, destinationTable ?? DestinationTable);
			// Records the original-to-copy link, using trackerTokenSource when one is given.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies ctx to every child, keywords and options included, and rebuilds the node
			// from the results.
			return HvEmit.Instance.CreateLoadData(ctx.Apply(this.Load), ctx.Apply(this.Data), ctx.Apply(this.Local), ctx.Apply(this.Inpath), ctx.Apply(this.SourcePath), ctx.Apply(this.Overwrite), ctx.Apply(this.Into), ctx.Apply(this.Table), ctx.Apply(this.DestinationTable));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public
		class Builder : CompoundBuilder<HvLoadData>
		{
			/// <summary>
			/// The flags are copied only when present, so for an origin without LOCAL the flag
			/// stays null. BuildImpl then passes null to Copy, which keeps the origin's empty
			/// Option, the same outcome as false.
			/// </summary>
			public Builder(HvLoadData origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.Local.HasValue) this.@local = origin.Local.HasValue;
					this.@sourcePath.Value = origin.SourcePath;
					if(origin.Overwrite.HasValue) this.@overwrite = origin.Overwrite.HasValue;
					this.@destinationTable.Value = origin.DestinationTable;
				}
			}

			public override int TypeId { get { return HvConstants.LoadData; } }
			/// <summary>
			/// Null means "leave as is" when built from an origin; otherwise it is passed straight
			/// to HvEmit.LoadData.
			/// </summary>
			private bool? @local;

			public bool? @Local
			{
				get { return @local; }
				set
				{
					@local = value;
					this.SetModified();
				}
			}

			private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> @sourcePath;

			public SqlExpr @SourcePath
			{
				get { return @sourcePath.Value; }
				set
				{
					// Null is rejected because SourcePath is a required member of the node.
					@sourcePath.SetValue(value ?? throw new System.ArgumentNullException("value", "SourcePath value can't be null."), this);
				}
			}

			public TBuilder GetSourcePathBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : Zenletia.Common.@AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.@sourcePath);
			}

			public void SetSourcePathBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				@sourcePath.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetSourcePathSlot()
			{
				// The ref lambda lets the proxy read and write this builder's own field rather
				// than a copy of it.
				return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.@sourcePath);
			}
			private bool? @overwrite;

			public bool? @Overwrite
			{
				get { return @overwrite; }
				set
				{
					@overwrite = value;
					this.SetModified();
				}
			}

			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> @destinationTable;

			public SqlName @DestinationTable
			{
				get { return @destinationTable.Value; }
				set
				{
					// Null is rejected for the same reason as SourcePath.
					@destinationTable.SetValue(value ?? throw new System.ArgumentNullException("value", "DestinationTable value can't be null."), this);
				}
			}

			public TBuilder GetDestinationTableBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : Zenletia.Common.@AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.@destinationTable);
			}

			public void SetDestinationTableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				@destinationTable.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetDestinationTableSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.@destinationTable);
			}
			/// <summary>
			/// With an origin, building is a Copy of it, so unchanged members and tracking carry
			/// over. Without one, the node is made from scratch together with the builder's
			/// comments.
			/// </summary>
			protected override HvLoadData BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(local, sourcePath.GetValue(), overwrite, destinationTable.GetValue(), this.CopyTrackerToken);
				try
				{
					return (HvEmit.Instance.LoadData(sourcePath.GetValue(), destinationTable.GetValue(), @local, @overwrite, this.Comments));
				}
				catch(ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
