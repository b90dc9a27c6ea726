/*
 * Represents a CREATE PARTITION SCHEME statement as a syntax node with twelve children in source
 * order: keywords, the scheme name, the function name, an optional ALL, TO, parentheses and a
 * comma-separated list of file group names. The internal constructors null-check every required
 * child and then hand off to protected constructors that only bind fields; the error constructors
 * leave the children unset. GetSlot exposes the children by index for generic traversal, and Copy
 * and Replace produce new nodes through TSqlEmit instead of changing this one. The nested
 * Serializer writes and reads the children in one fixed order, and Builder edits only the name,
 * function name, ALL and file groups.
 */
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
	using System.ComponentModel.Composition;

	/**
	 * @class TSqlCreatePartitionScheme
	 * @extends SqlDataDefinitionLanguage
	 *
	 */
	public class TSqlCreatePartitionScheme
		: SqlDataDefinitionLanguage, ITSqlAst
	{		
		/// <summary>
		/// Field order matches the GetSlot indices 0 to 11 and the serializer order. All is the
		/// only optional child; every other child is required non-null on the validating
		/// constructor paths.
		/// </summary>
		public readonly SqlKeyword Create;
		public readonly SqlKeyword Partition;
		public readonly TSqlKeyword Scheme;
		public readonly SqlName Name;
		public readonly SqlKeyword Aas;
		public readonly SqlKeyword Partition2;
		public readonly SqlName FunctionName;
		public readonly Option<SqlKeyword> All;
		public readonly SqlKeyword To;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlName, SqlComma> FileGroups;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "CreatePartitionScheme";

		/// <summary>
		/// Assigned once in the static constructor from TSqlLanguageServices.InitToken, and read
		/// into a local by every instance constructor.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on first access of the Factory property, then reused.
		/// </summary>
		private static NodeFactory factory;
		/*Instance Constructors*/
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCreatePartitionScheme(SqlKeyword create, SqlKeyword partition, TSqlKeyword scheme, SqlName name, SqlKeyword aas, SqlKeyword partition2, SqlName functionName, Option<SqlKeyword> all, SqlKeyword to, SqlPunctuator lpar, Sequence<SqlName, SqlComma> fileGroups, SqlPunctuator rpar)
			: this((MemberValidation(create, partition, scheme, name, aas, partition2, functionName, to, lpar, fileGroups, rpar)) ? create : null, partition, scheme, name, aas, partition2, functionName, all, to, lpar, fileGroups, rpar, 0)
		{ }

		/// <summary>
		/// Returns true or throws, so it can sit inside the conditional of a constructor
		/// initializer, where no statement could run before the chained call; the null branch of
		/// that conditional is therefore never taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword partition, TSqlKeyword scheme, SqlName name, SqlKeyword aas, SqlKeyword partition2, SqlName functionName, SqlKeyword to, SqlPunctuator lpar, Sequence<SqlName, SqlComma> fileGroups, SqlPunctuator rpar)
		{
			// Checks run in declaration order, so only the first null is reported: with both name
			// and to null, the exception names "Name". All is not checked because it is an Option.
			var argName =
				create == null ? "Create" :
				partition == null ? "Partition" :
				scheme == null ? "Scheme" :
				name == null ? "Name" :
				aas == null ? "Aas" :
				partition2 == null ? "Partition2" :
				functionName == null ? "FunctionName" :
				to == null ? "To" :
				lpar == null ? "Lpar" :
				fileGroups == null ? "FileGroups" :
				rpar == null ? "Rpar" :
			null;
			if (argName != null)
			{
				throw new ArgumentNullException(argName, "TSqlCreatePartitionScheme must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int only makes this signature differ from the validating internal
		/// constructor, which has the same parameter list; this path skips MemberValidation, and
		/// the serializer reaches it by passing 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCreatePartitionScheme(SqlKeyword create, SqlKeyword partition, TSqlKeyword scheme, SqlName name, SqlKeyword aas, SqlKeyword partition2, SqlName functionName, Option<SqlKeyword> all, SqlKeyword to, SqlPunctuator lpar, Sequence<SqlName, SqlComma> fileGroups, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			var init = InitToken;
			/*Slot bindings*/
			this.Create = create;
			this.Partition = partition;
			this.Scheme = scheme;
			this.Name = name;
			this.Aas = aas;
			this.Partition2 = partition2;
			this.FunctionName = functionName;
			this.All = all;
			this.To = to;
			this.Lpar = lpar;
			this.FileGroups = fileGroups;
			this.Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCreatePartitionScheme(SqlKeyword create, SqlKeyword partition, TSqlKeyword scheme, SqlName name, SqlKeyword aas, SqlKeyword partition2, SqlName functionName, Option<SqlKeyword> all, SqlKeyword to, SqlPunctuator lpar, Sequence<SqlName, SqlComma> fileGroups, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(create, partition, scheme, name, aas, partition2, functionName, to, lpar, fileGroups, rpar)) ? create : null, partition, scheme, name, aas, partition2, functionName, all, to, lpar, fileGroups, rpar)
		{ }

		/// <summary>
		/// Binds the children along with a source location, passing false to the base as the error
		/// flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCreatePartitionScheme(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword partition, TSqlKeyword scheme, SqlName name, SqlKeyword aas, SqlKeyword partition2, SqlName functionName, Option<SqlKeyword> all, SqlKeyword to, SqlPunctuator lpar, Sequence<SqlName, SqlComma> fileGroups, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			var init = InitToken;
			/*Slot bindings*/
			this.Create = create;
			this.Partition = partition;
			this.Scheme = scheme;
			this.Name = name;
			this.Aas = aas;
			this.Partition2 = partition2;
			this.FunctionName = functionName;
			this.All = all;
			this.To = to;
			this.Lpar = lpar;
			this.FileGroups = fileGroups;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Error-flagged node whose child fields are all left at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCreatePartitionScheme(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var init = InitToken;
		}

		/// <summary>
		/// Error node built from raw text; NodeFactory uses this for text-based error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCreatePartitionScheme(Sequence<PlainAtom> text)
			: base(text)
		{
			var init = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error and binds no children; NodeFactory uses this for
		/// location-based error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCreatePartitionScheme(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var init = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCreatePartitionScheme(PlainAtom node)
			: base(node)
		{
			var init = InitToken;
		}

		/// <summary>
		/// Same constant that Builder.TypeId returns, so a node and its builder report one type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.CreatePartitionScheme; } }

		/// <summary>
		/// All and FileGroups fill the slot themselves because one is an Option and the other a
		/// sequence; every other case passes a single child to slot.Fill.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Create);
				case 1:
					return slot.Fill(this.Partition);
				case 2:
					return slot.Fill(this.Scheme);
				case 3:
					return slot.Fill(this.Name);
				case 4:
					return slot.Fill(this.Aas);
				case 5:
					return slot.Fill(this.Partition2);
				case 6:
					return slot.Fill(this.FunctionName);
				case 7:
					return this.All.Fill(ref slot);
				case 8:
					return slot.Fill(this.To);
				case 9:
					return slot.Fill(this.Lpar);
				case 10:
					return this.FileGroups.Fill(ref slot);
				case 11:
					return slot.Fill(this.Rpar);
				// Any index outside 0 to 11 lands here, matching SlotCount.
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 12; } }

		/// <summary>
		/// Hides the base Factory with a factory typed for this node and its Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TSqlCreatePartitionScheme, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// Null arguments keep the current child, so Copy can replace a child but never clear it.
		/// The all argument is three-way: null keeps All, true inserts the ALL keyword, and false
		/// empties it, so Copy(all: false) on a node with ALL yields one without it. The fixed
		/// keywords and punctuation are always reused.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlCreatePartitionScheme Copy(SqlName name = null, SqlName functionName = null, System.Nullable<bool> all = default, Sequence<SqlName, SqlComma> fileGroups = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateCreatePartitionScheme(
				Create,
				Partition,
				Scheme,
				name ?? Name,
				Aas,
				Partition2,
				functionName ?? FunctionName,
				all.HasValue ? (all.Value ? ((SqlKeyword)Miberia.AnsiSql.AST.Keyword.All) : Option.Empty) : All,
				To,
				Lpar,
				fileGroups ?? FileGroups,
				Rpar
			);
			// Links the new node to this one through the tracker token source, which may be null.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes every child through ctx.Apply with its static type, in slot order, and emits a
		/// new node from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateCreatePartitionScheme(ctx.Apply<SqlKeyword>(Create), ctx.Apply<SqlKeyword>(Partition), ctx.Apply<TSqlKeyword>(Scheme), ctx.Apply<SqlName>(Name), ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlKeyword>(Partition2), ctx.Apply<SqlName>(FunctionName), ctx.Apply<SqlKeyword>(All), ctx.Apply<SqlKeyword>(To), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlName, SqlComma>(FileGroups), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		/// <summary>
		/// Supplies error nodes and builders for the generic factory machinery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCreatePartitionScheme, Builder>
		{
			protected override TSqlCreatePartitionScheme CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCreatePartitionScheme(ref location);
			}

			protected override TSqlCreatePartitionScheme CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCreatePartitionScheme(text);
			}

			public override Builder CreateBuilder(TSqlCreatePartitionScheme node)
			{
				return new Builder(node);
			}
		}
		static TSqlCreatePartitionScheme()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so it can be discovered without being
		/// referenced directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCreatePartitionScheme>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject exactly, because reading
			/// is positional.
			/// </summary>
			protected override void WriteChildren(TSqlCreatePartitionScheme node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Partition);
				ctx.Write(node.Scheme);
				ctx.Write(node.Name);
				ctx.Write(node.Aas);
				ctx.Write(node.Partition2);
				ctx.Write(node.FunctionName);
				node.All.Serialize(ctx);
				ctx.Write(node.To);
				ctx.Write(node.Lpar);
				node.FileGroups.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override TSqlCreatePartitionScheme CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads follow the write order. The
				// filler constructor skips the null validation.
				return new TSqlCreatePartitionScheme((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}

		}
		/// <summary>
		/// Returned as the serializer Key. Changing it changes how data written earlier is matched
		/// when it is read.
		/// </summary>
		private const long uniqueKey = 639283858058616398L;
		/*Builder Class*/
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlCreatePartitionScheme>
		{
			/// <summary>
			/// Copies only the editable members from the origin. The keywords and punctuation stay
			/// reachable through Origin and are reused by Copy.
			/// </summary>
			public Builder(TSqlCreatePartitionScheme origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					this.functionName.Value = origin.FunctionName;
					// all stays null unless the origin has ALL, and null later tells Copy to keep
					// the origin's value. For an origin with ALL it becomes true.
					if (origin.All.HasValue)
					{
						this.all = origin.All.HasValue;
					}
					this.fileGroups = origin.FileGroups;
				}
			}

			public override int TypeId { get { return TSqlConstants.CreatePartitionScheme; } }

			/// <summary>
			/// With an origin, Copy keeps everything not edited here. Without one, the shorter emit
			/// overload gets only the four editable values plus Comments, and a null required value
			/// surfaces as a missing-member exception. In both branches, a file-group builder that
			/// has been created overrides the fileGroups field.
			/// </summary>
			protected override TSqlCreatePartitionScheme BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
					name.GetValue(),
					functionName.GetValue(),
					all,
					this.fileGroupsBuilder?.Build() ?? fileGroups,
					CopyTrackerToken
					);
				
				try
				{
					return TSqlEmit.Instance.CreatePartitionScheme(
					name.GetValue(),
					functionName.GetValue(),
					all,
					this.fileGroupsBuilder?.Build() ?? fileGroups,
					Comments
					);
				}
				catch (System.ArgumentNullException e)
				{
					// Turns the emitter's ArgumentNullException into the builder's missing-member
					// exception.
					throw GetMissingMemberException(e);
				}
			}

			/// <summary>
			/// Holds either a direct SqlName value or a nested builder, set through the members
			/// below.
			/// </summary>
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
			public Miberia.AnsiSql.AST.SqlName Name
			{
				get
				{
					return this.name.Value;
				}
				set
				{
					// Rejects null, so a name that has been set cannot be cleared through this
					// property.
					this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			/// <summary>
			/// The static ref lambda gives the proxy direct access to this builder's name field.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
			}

			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> functionName;
			public Miberia.AnsiSql.AST.SqlName FunctionName
			{
				get
				{
					return this.functionName.Value;
				}
				set
				{
					this.functionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FunctionName value can't be null."), this);
				}
			}
			public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.functionName);
			}
			public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.functionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetFunctionNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.functionName);
			}

			/// <summary>
			/// Three-way: null keeps the origin's ALL, or leaves the choice to the emitter when
			/// there is no origin; true adds ALL; false removes it.
			/// </summary>
			private System.Nullable<bool> all;
			public System.Nullable<bool> All
			{
				get
				{
					return all;
				}
				set
				{
					this.all = value;
					SetModified();
				}
			}
			/// <summary>
			/// Created on first access, seeded from the current fileGroups. Once created, it takes
			/// precedence in BuildImpl.
			/// </summary>
			private SequenceBuilder<SqlName, SqlComma> fileGroupsBuilder;
			public SequenceBuilder<SqlName, SqlComma> FileGroupsBuilder
			{
				get
				{
					return fileGroupsBuilder ?? (fileGroupsBuilder = CreateSequenceBuilder<SqlName, SqlComma>(fileGroups));
				}
			}
			private Sequence<SqlName, SqlComma> fileGroups;
			public Sequence<SqlName, SqlComma> FileGroups
			{
				get
				{
					return fileGroups;
				}
				set
				{
					this.fileGroups = value;
					SetModified();
					// Drops any existing sequence builder so the newly assigned sequence is not
					// overridden by stale builder contents in BuildImpl.
					fileGroupsBuilder = null;
				}
			}
		}
	}
}
