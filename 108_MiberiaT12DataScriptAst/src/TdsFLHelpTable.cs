/*
 * Models a Fast Load HELP TABLE statement as an immutable syntax node with three children: a HELP
 * keyword, a TABLE keyword and a table name. It also supplies the pieces the tree framework needs
 * around that node. The internal constructors null-check the three children and then delegate to
 * protected constructors that assign them, while the other constructors build error or missing
 * nodes. GetSlot and SlotCount expose the children by position, Copy and Replace rebuild the node
 * through TdsEmit, and the nested Serializer writes and reads the children in one fixed order. The
 * Builder edits only the table name and either copies an origin node or emits a fresh one.
 */
namespace Miberia.T12Data.Script.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Immutable;
	using Miberia.T12Data.Sql.Ast;
	using System;
    using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
		using Miberia.Assessment.AssessmentMode.Attributes;
	/// <summary>
	/// TdsFLHelpTable <see cref="Zenletia.Common.AST.Tree"/>.
	/// </summary>
	/// <seealso cref="TdsStat" />
	/// <seealso cref="IFLoadAst" />
	[GrammarElement("HELP TABLE", true, false)]
	[Category("Fast Load", true, false)]
	public class TdsFLHelpTable : TdsStat, IFLoadAst
	{
		/// <summary>
		/// The Help <see cref="TdsKeyword"/> of this <see cref="TdsFLHelpTable"/>.
		/// </summary>
		public readonly TdsKeyword Help;
		/// <summary>
		/// The Table <see cref="TdsKeyword"/> of this <see cref="TdsFLHelpTable"/>.
		/// </summary>
		public readonly TdsKeyword Table;
		/// <summary>
		/// The TableName <see cref="TdsTableName"/> of this <see cref="TdsFLHelpTable"/>.
		/// </summary>
		public readonly TdsTableName TableName;
		/// <summary>
		/// Node name associated to this kind of <see cref="Compound"/>.
		/// </summary>
		public const string NodeName = "FLHelpTable";

		/// <summary>
		/// Calls MemberValidation inside the constructor initializer, because no statement can run
		/// before chaining. It either throws or returns true, so help is always the value that
		/// reaches the assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLHelpTable(TdsKeyword help, TdsKeyword table, TdsTableName tableName)
			: this(MemberValidation(help, table, tableName) ? help : null, table, tableName, 0)
		{
		}

		/// <summary>
		/// Checks the children in declaration order and reports only the first null one as the
		/// parameter name. For example, with both help and tableName null, the exception names Help
		/// only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword help, TdsKeyword table, TdsTableName tableName)
		{
			string nullMember =
				(help == null) ? "Help" :
				(table == null) ? "Table" :
				(tableName == null) ? "TableName" :
				null;
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "TdsFLHelpTable must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only separates this assigning overload from the validating internal one
		/// with the same three node parameters. It does no null check itself, and it is the
		/// overload the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLHelpTable(TdsKeyword help, TdsKeyword table, TdsTableName tableName, int __filler) : base(0)
		{
			this.Help = help;
			this.Table = table;
			this.TableName = tableName;
		}

		/// <summary>
		/// Runs the same validation as the three-argument overload, but also carries the source
		/// location through the location-taking constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLHelpTable(TdsKeyword help, TdsKeyword table, TdsTableName tableName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(help, table, tableName) ? help : null, table, tableName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLHelpTable(ref LocationInfo locationInfo, TdsKeyword help, TdsKeyword table, TdsTableName tableName)
			: base(ref locationInfo, false)
		{
			this.Help = help;
			this.Table = table;
			this.TableName = tableName;
		}

		/// <summary>
		/// Lets derived types set the error flag directly; none of the three children is assigned,
		/// so they stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLHelpTable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text, leaving Help, Table and TableName null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLHelpTable(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		// Needed for missing nodes
		[ExcludeFromCodeCoverage]
		protected internal TdsFLHelpTable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLHelpTable(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLHelpTable; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes run 0 for Help, 1 for Table and 2 for TableName, the same order the
			// Serializer uses. Any other index, including a negative one, throws.
			switch (index)
			{
				case 0: return slot.Fill(this.Help);
				case 1: return slot.Fill(this.Table);
				case 2: return slot.Fill(this.TableName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must stay equal to the number of cases GetSlot handles.
			get { return 3; }
		}

		private static NodeFactory factory;
		/// <summary>
		/// Gets the factory to create nodes of type <see cref="TdsFLHelpTable"/>.
		/// </summary>
		/// <value>
		/// The factory.
		/// </value>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLHelpTable, Builder> Factory
		{
			get
			{
				// Created on first access and reused on every later access.
				return factory ?? (factory = new NodeFactory());
			}
		}

		
/// <summary>
/// Clones this instance.
/// </summary>
[ExcludeFromCodeCoverage]
public TdsFLHelpTable Copy(TdsTableName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
	// A null tableName keeps the current one, so Copy() duplicates the node and Copy(other) swaps
	// only the table name. Both keywords are always reused as they are.
	var node = TdsEmit.Instance.CreateFLHelpTable(Help,this.Table,tableName!=null?tableName:this.TableName);
	// Links the new node to this one through the optional tracker source.
	TrackCopy(node, trackerTokenSource);
	return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx) {
	// Runs the context over every child and then emits a new node from the results, so
	// replacements anywhere below this node are picked up.
	return TdsEmit.Instance.
	CreateFLHelpTable(ctx.Apply(Help),ctx.Apply(Table),ctx.Apply(TableName));
}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLHelpTable, Builder>
		{
			/// <summary>
			/// Location-only error nodes use the constructor that passes isError true to the base.
			/// </summary>
			protected override TdsFLHelpTable CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLHelpTable(ref location);
			}
			protected override TdsFLHelpTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLHelpTable(text);
			}
			public override Builder CreateBuilder(TdsFLHelpTable node)
			{
				return new Builder(node);
			}
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLHelpTable>
		{
			public override long Key
			{
				get { return TdsFLHelpTable.uniqueKey; }
			}

			protected override void WriteChildren(TdsFLHelpTable node, SerializerContext ctx)
			{
			// This write order must match the argument order of CreateObject, whose reads happen
			// left to right.
			ctx.Write(node.Help);
			ctx.Write(node.Table);
			ctx.Write(node.TableName);
			}

			protected override TdsFLHelpTable CreateObject(SerializerContext ctx)
			{
			// Reads Help, Table, then TableName, and assigns them through the filler overload,
			// which bypasses MemberValidation.
			return new TdsFLHelpTable((TdsKeyword)ctx.Read(),(TdsKeyword)ctx.Read(),(TdsTableName)ctx.Read(), 0);
			}
		}

		#endregion

		// To ensure serializer key unicity.
		private const long uniqueKey = 639276723738935589L;

		/// <summary>
		/// The associated <see cref="Builder"/> to create instances of <see cref="TdsFLHelpTable"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLHelpTable>
		{
			
			/// <summary>
			/// Only the table name is editable in this builder; neither keyword is stored here.
			/// </summary>
			private Member<TdsTableName> tableName;

			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			public Builder(TdsFLHelpTable origin = null): base(origin)
			{
// Seeding from an origin means an untouched builder rebuilds with the origin's table name.
if (origin != null) {
	this.tableName.Value = origin.TableName;
}
			}

			public override int TypeId
			{
				get { return TdsConstants.FLHelpTable; }
			}
			
			/// <summary>
			/// Gets or sets the 'TableName'
			/// </summary>
			public TdsTableName TableName
			{
				get
				{
					return this.tableName.Value;
				}
				set
				{
					// A null value is rejected as soon as it is set, not at build time.
					this.tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."),this);
				}
			}

			/// <summary>
			/// Hands the tableName member to the base GetBuilder together with the given factory,
			/// with the node type restricted to TdsTableName.
			/// </summary>
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
					return GetBuilder(factory, ref this.tableName); 
			} 
			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName { 
				this.tableName.SetBuilder(builder, this); 
			} 
			public MemberProxy<TdsTableName> GetTableNameSlot() {
				return CreateMemberProxy(this, member => ref member.tableName);
			} 
			
			
			/// <summary>
			/// With an origin, the result is a Copy carrying the builder's current table name and
			/// copy tracker token. Without one, TdsEmit creates the node from the table name and
			/// the builder's comments.
			/// </summary>
			protected override TdsFLHelpTable BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.tableName.GetValue() ,CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.FLHelpTable(
					this.tableName.GetValue(),
					this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null argument reported while emitting is rethrown as the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
