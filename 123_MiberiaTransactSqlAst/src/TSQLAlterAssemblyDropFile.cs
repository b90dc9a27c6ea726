/*
 * Models the ALTER ASSEMBLY ... DROP FILE clause as an immutable syntax-tree node with DROP and
 * FILE keywords, an optional ALL keyword and a comma-separated list of file-name expressions.
 * Validation covers Drop, File and FileNames but not All, which is held as an Option. The
 * constructor parameters, GetSlot, WriteChildren and CreateObject share one child order: Drop,
 * File, All, FileNames. Builder and Copy expose All as a nullable bool that is turned into the
 * keyword token or an empty Option, and new nodes are produced through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using AltDataType = Miberia.AnsiSql.AST.SqlDataType;
using AltDeleteFrom = Miberia.AnsiSql.AST.SqlDelete;
using AltExpression = Miberia.AnsiSql.AST.SqlExpr;
using AltQueryStatement = Miberia.AnsiSql.AST.SqlQuery;


namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Representa una sentencia ALTER ASSEMBLY con la estructura DROP FILE { { file_name } [ ,...n ] | ALL }.
    /// </summary>
    public class TSqlAlterAssemblyDropFile : TSqlCompound
    {
        /// <summary>
        /// These are the DROP and FILE keyword tokens, slots 0 and 1.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Drop;
        public readonly Miberia.AnsiSql.AST.SqlKeyword File;
        /// <summary>
        /// Holds the ALL keyword when present; Copy sets it to Option.Empty when ALL is turned off.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> All;
        /// <summary>
        /// Holds the file-name expressions with their separating commas; this is slot 3.
        /// </summary>
        public readonly Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> FileNames;
        public const string NodeName = "AlterAssemblyDropFile";
        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639311132972083391L;

		/// <summary>
		/// Validates before chaining, so a null Drop, File or FileNames throws before any field is
		/// set; All is passed through without a check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlAlterAssemblyDropFile(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword file, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames)
		: this( MemberValidation(drop, file, fileNames) ? drop : null, file, all, fileNames, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword file, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames)
		{
			// Checks run in order and only the first null is named: if file and fileNames are both
			// null, the exception names "File".
			string _nullMemberName =
				drop == null ? "Drop" :
				file == null ? "File" :
				fileNames == null ? "FileNames" :
				null;
			if (_nullMemberName != null) {
				throw new ArgumentNullException(_nullMemberName, "TSqlAlterAssemblyDropFile must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation; the serializer calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyDropFile(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword file, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames, int __filler)
		: base(0)
		{
			this.Drop = drop;
			this.File = file;
			this.All = all;
			this.FileNames = fileNames;
		}
		[ExcludeFromCodeCoverage]
		internal TSqlAlterAssemblyDropFile(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword file, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(drop, file, fileNames) ? drop : null, file, all, fileNames)
		{}

		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyDropFile(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword file, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames)
		: base(ref locationInfo, false)
		{
			this.Drop = drop;
			this.File = file;
			this.All = all;
			this.FileNames = fileNames;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyDropFile(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAlterAssemblyDropFile(Sequence<PlainAtom> text)
		: base(text)
		{}

		/// <summary>
		/// Builds an error node at a location with no children; NodeFactory uses this on parse
		/// failure.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlAlterAssemblyDropFile(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyDropFile(PlainAtom node)
		: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.AlterAssemblyDropFile; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Valid indexes are 0 to 3, as SlotCount states; anything else throws
			// ArgumentException.
			switch(index)
			{
				case 0:
					return slot.Fill(Drop);
				case 1:
					return slot.Fill(File);
				case 2:
					// The Option fills the slot itself, so an empty All is handled by Option.Fill
					// rather than here.
					return All.Fill(ref slot);
				case 3:
					return FileNames.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlAlterAssemblyDropFile, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TSqlAlterAssemblyDropFile Copy( bool? all = null , 
														Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames = null,
														ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Maps the nullable flag in three ways: null keeps the current All, true puts in the
			// shared ALL keyword token, and false stores Option.Empty. A null fileNames keeps the
			// current list.
			var result = TSqlEmit.Instance.CreateAlterAssemblyDropFile(Drop, File, all.HasValue ? all.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.All : (Option<Miberia.AnsiSql.AST.SqlKeyword>)Option.Empty : All, fileNames ?? FileNames);
			// Links the new node to this one through the optional tracker token source.
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every child through the replacer context, including the Option, and rebuilds
			// the node.
			return TSqlEmit.Instance.CreateAlterAssemblyDropFile(
ctx.Apply(Drop),
ctx.Apply(File),
ctx.Apply(All),
ctx.Apply(FileNames));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlAlterAssemblyDropFile, Builder>
		{
			protected override TSqlAlterAssemblyDropFile CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlAlterAssemblyDropFile(ref location);
			}

			protected override TSqlAlterAssemblyDropFile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlAlterAssemblyDropFile(text);
			}

			public override Builder CreateBuilder(TSqlAlterAssemblyDropFile node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported for MEF as an ISerializerDelegate so a composition container can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlAlterAssemblyDropFile>
		{
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlAlterAssemblyDropFile node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.File);
				// The Option writes its own presence, so CreateObject must read it with
				// Option.Read in this same position.
				node.All.Serialize(ctx);
				node.FileNames.Serialize(ctx);
			}

			protected override TSqlAlterAssemblyDropFile CreateObject(SerializerContext ctx)
			{
				// Reads in the order WriteChildren wrote; this goes through the unvalidated filler
				// constructor.
				return new TSqlAlterAssemblyDropFile(
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlAlterAssemblyDropFile>
		{
			/// <summary>
			/// A null value means no choice was made. Copy then keeps the origin's All, and
			/// no-origin builds hand the null to TSqlEmit.
			/// </summary>
			private bool? all;
			private Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNames;
			private SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> fileNamesBuilder;

			public Builder(TSqlAlterAssemblyDropFile origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Only an origin that has ALL sets the flag, and it becomes true. Without ALL
					// the flag stays null rather than false, so rebuilding keeps the origin's
					// empty All.
					if (origin.All.HasValue)
					{
						this.all = origin.All.HasValue;
					}
					this.fileNames = origin.FileNames;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.AlterAssemblyDropFile; }
			}

			public bool? All
			{
				get { return all; }
				// Changing All does not touch the file-name builder; only the FileNames setter
				// discards it.
				set {
					all = value;
					SetModified();
				}
			}

			public SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> FileNamesBuilder
			{
				// Created on first use from the current fileNames value.
				get { return fileNamesBuilder ?? (fileNamesBuilder = base.CreateSequenceBuilder(fileNames)); }
			}

			public Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> FileNames
			{
				get { return fileNames; }
				// A new list drops any sequence builder, so earlier edits made through it are
				// lost.
				set {
					fileNames = value;
					SetModified();
					fileNamesBuilder = null;
				}
			}

			protected override TSqlAlterAssemblyDropFile BuildImpl()
			{
				// With an origin, copies it with the flag. For example, all == false removes ALL,
				// and null leaves the origin's All as it was.
				if (Origin != null)
					return Origin.Copy(
all,
(fileNamesBuilder?.Build() ?? fileNames),
CopyTrackerToken);
				// Without an origin, TSqlEmit builds from the flag and names; a null member is
				// reported as a missing-member exception.
				try {
					return TSqlEmit.Instance.AlterAssemblyDropFile(
all,
(fileNamesBuilder?.Build() ?? fileNames), Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
