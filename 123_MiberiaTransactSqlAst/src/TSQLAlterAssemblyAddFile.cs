/*
 * Models the ALTER ASSEMBLY ... ADD FILE FROM clause as an immutable syntax-tree node with three
 * keyword tokens and a comma-separated list of assembly files. Nodes come from the validating
 * internal constructors, from the serializer, from the error-node factory, or from Builder, which
 * goes through TSqlEmit. GetSlot, WriteChildren, CreateObject and the constructor parameters all
 * use the same child order: Add, File, From, then Files. Copy and Replace do not change the node
 * in place; each produces a new node through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using AltDataType = Miberia.AnsiSql.AST.SqlDataType;
using AltDeleteFrom = Miberia.AnsiSql.AST.SqlDelete;
using AltQueryStatement = Miberia.AnsiSql.AST.SqlQuery;


namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Representa una sentencia ALTER ASSEMBLY con la estructura ADD FILE FROM {file_to_add} [ ,...n ].
    /// </summary>
    public class TSqlAlterAssemblyAddFile : TSqlCompound
    {
        /// <summary>
        /// These are the ADD, FILE and FROM keyword tokens, in source order; they become slots 0 to
        /// 2.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Add;
        public readonly Miberia.AnsiSql.AST.SqlKeyword File;
        public readonly Miberia.AnsiSql.AST.SqlKeyword From;
        /// <summary>
        /// Holds the assembly file entries with their separating commas; this is slot 3 and the
        /// only child that Copy and Builder can replace.
        /// </summary>
        public readonly Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> Files;
        public const string NodeName = "AlterAssemblyAddFile";
        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639311132972081931L;

		/// <summary>
		/// Runs MemberValidation inside the chained argument, so a null member throws
		/// ArgumentNullException before any field is set. The trailing 0 selects the filler
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlAlterAssemblyAddFile(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword file, Miberia.AnsiSql.AST.SqlKeyword from, Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> files)
		: this( MemberValidation(add, file, from, files) ? add : null, file, from, files, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword file, Miberia.AnsiSql.AST.SqlKeyword from, Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> files)
		{
			// Checks run in declaration order and only the first null is named: if add and files
			// are both null, the exception names "Add".
			string _nullMemberName =
				add == null ? "Add" :
				file == null ? "File" :
				from == null ? "From" :
				files == null ? "Files" :
				null;
			if (_nullMemberName != null) {
				throw new ArgumentNullException(_nullMemberName, "TSqlAlterAssemblyAddFile must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation. The __filler argument only keeps this overload
		/// apart from the internal one; the serializer also uses this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyAddFile(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword file, Miberia.AnsiSql.AST.SqlKeyword from, Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> files, int __filler)
		: base(0)
		{
			this.Add = add;
			this.File = file;
			this.From = from;
			this.Files = files;
		}
		/// <summary>
		/// Same validation as the overload above, but records a source location and builds a
		/// non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlAlterAssemblyAddFile(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword file, Miberia.AnsiSql.AST.SqlKeyword from, Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> files, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(add, file, from, files) ? add : null, file, from, files)
		{}

		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyAddFile(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword file, Miberia.AnsiSql.AST.SqlKeyword from, Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> files)
		: base(ref locationInfo, false)
		{
			this.Add = add;
			this.File = file;
			this.From = from;
			this.Files = files;
		}
		/// <summary>
		/// Lets a subclass choose the error flag for a located node; the fields stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyAddFile(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAlterAssemblyAddFile(Sequence<PlainAtom> text)
		: base(text)
		{}

		/// <summary>
		/// Builds an error node at a location with no children; NodeFactory uses this when parsing
		/// fails.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlAlterAssemblyAddFile(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected TSqlAlterAssemblyAddFile(PlainAtom node)
		: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.AlterAssemblyAddFile; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index must be 0 to 3, matching SlotCount; any other index throws ArgumentException.
			switch(index)
			{
				case 0:
					return slot.Fill(Add);
				case 1:
					return slot.Fill(File);
				case 2:
					return slot.Fill(From);
				case 3:
					// The sequence fills the slot itself instead of being passed as a single node.
					return Files.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlAlterAssemblyAddFile, Builder> Factory
		{
			// Lazily creates the shared NodeFactory.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TSqlAlterAssemblyAddFile Copy(Sequence<TSqlAssemblyFile,
														Miberia.AnsiSql.AST.SqlComma> files = null,
														ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses the three keywords and replaces only Files when one is given; a null argument
			// keeps the current list.
			var result = TSqlEmit.Instance.CreateAlterAssemblyAddFile(Add, File, From, files ?? Files);
			// Links the new node to this one through the optional tracker token source.
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every child through the replacer context, keyword tokens included, and
			// rebuilds the node from the results.
			return TSqlEmit.Instance.CreateAlterAssemblyAddFile(
ctx.Apply(Add),
ctx.Apply(File),
ctx.Apply(From),
ctx.Apply(Files));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlAlterAssemblyAddFile, Builder>
		{
			protected override TSqlAlterAssemblyAddFile CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlAlterAssemblyAddFile(ref location);
			}

			protected override TSqlAlterAssemblyAddFile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlAlterAssemblyAddFile(text);
			}

			public override Builder CreateBuilder(TSqlAlterAssemblyAddFile node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported for MEF as an ISerializerDelegate so a composition container can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlAlterAssemblyAddFile>
		{
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlAlterAssemblyAddFile node, SerializerContext ctx)
			{
				ctx.Write(node.Add);
				ctx.Write(node.File);
				ctx.Write(node.From);
				node.Files.Serialize(ctx);
			}

			protected override TSqlAlterAssemblyAddFile CreateObject(SerializerContext ctx)
			{
				// Reads the children in the same order WriteChildren wrote them; the casts depend
				// on that order.
				return new TSqlAlterAssemblyAddFile(
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlAlterAssemblyAddFile>
		{
			/// <summary>
			/// Keeps both the plain list and an optional sequence builder; when the builder exists,
			/// it wins at build time.
			/// </summary>
			private Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> files;
			private SequenceBuilder<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> filesBuilder;

			public Builder(TSqlAlterAssemblyAddFile origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.files = origin.Files;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.AlterAssemblyAddFile; }
			}

			public SequenceBuilder<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> FilesBuilder
			{
				// Created on first use from the current files value, so edits made through it
				// start from that list.
				get { return filesBuilder ?? (filesBuilder = base.CreateSequenceBuilder(files)); }
			}

			public Sequence<TSqlAssemblyFile, Miberia.AnsiSql.AST.SqlComma> Files
			{
				get { return files; }
				// Setting a new list drops any existing sequence builder, so edits made through it
				// earlier are lost.
				set {
					files = value;
					SetModified();
					filesBuilder = null;
				}
			}

			protected override TSqlAlterAssemblyAddFile BuildImpl()
			{
				// With an origin, copies it so its keywords and copy tracking are kept.
				if (Origin != null)
					return Origin.Copy(
(filesBuilder?.Build() ?? files),
CopyTrackerToken);
				// Without an origin, TSqlEmit builds the node; a null member is reported as a
				// missing-member exception.
				try {
					return TSqlEmit.Instance.AlterAssemblyAddFile(
(filesBuilder?.Build() ?? files), Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
