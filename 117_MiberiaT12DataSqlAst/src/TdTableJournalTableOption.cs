/*
 * Models the table clause WITH JOURNAL TABLE = name as an immutable syntax node with five required
 * members: the WITH, JOURNAL and TABLE keywords, the assignment operator and the journal table's
 * name. The internal constructors check all five for null before chaining to protected
 * constructors that only assign fields; the serializer goes straight to the field-assigning
 * overload. GetSlot, Replace, WriteChildren and CreateObject keep the same member order. Copy and
 * the nested Builder change only Name, carrying the four fixed tokens over from the existing node.
 */
namespace Miberia.T12Data.Sql.Ast
{
	using System;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using Miberia.Assessment.AssessmentMode.Attributes;
	/// <summary> 
	/// Represents a TableJournalTableOption node.
	/// </summary>
	/// <remarks>
	/// tableJournalTableOption
	///	: WITH JOURNAL TABLE assign name
	///	;
	/// ast-file-node-references:
	/// journal (keyword)
	/// table (keyword)
	/// assign (operator)
	/// name (sqlName)
	/// </remarks>
	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content",true,false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("WITH JOURNAL TABLE = db.table",true,false)]
	public class TdTableJournalTableOption : TdTableOption
	{
	
		/// <summary>
		/// With member, can't be null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword With;

		/// <summary>
		/// Journal member, can't be null.
		/// </summary>
		public readonly Miberia.T12Data.Sql.Ast.TdKeyword Journal;

		/// <summary>
		/// Table member, can't be null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Table;

		/// <summary>
		/// Assign member, can't be null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlOperator Assign;

		/// <summary>
		/// Name member, can't be null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlName Name;

		/// <summary>
		/// TableJournalTableOption's node name.
		/// </summary>
		public const string NodeName = "TableJournalTableOption";

		/// <summary>
		/// Cached factory instance, created on the first read of the Factory property and reused
		/// afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723624211496L;

		/// <summary>
		/// Validation runs inside the chained call, so a null member throws before anything is
		/// assigned. MemberValidation either throws or returns true, so with always passes through
		/// unchanged, and the trailing 0 picks the field-assigning overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdTableJournalTableOption(
			  Miberia.AnsiSql.AST.SqlKeyword with
			, Miberia.T12Data.Sql.Ast.TdKeyword journal
			, Miberia.AnsiSql.AST.SqlKeyword table
			, Miberia.AnsiSql.AST.SqlOperator assign
			, Miberia.AnsiSql.AST.SqlName name
			):
			this(
				 MemberValidation(with, journal, table, assign, name)
				? with : null
				, journal, table, assign, name, 0)		
		{}

		/// <summary>
		/// Checks members in declaration order and reports only the first null one. For example, if
		/// both Table and Name are null, the exception names "Table"; once that is fixed, a second
		/// attempt would then report "Name".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			  Miberia.AnsiSql.AST.SqlKeyword with
			, Miberia.T12Data.Sql.Ast.TdKeyword journal
			, Miberia.AnsiSql.AST.SqlKeyword table
			, Miberia.AnsiSql.AST.SqlOperator assign
			, Miberia.AnsiSql.AST.SqlName name
			)
		{
			string errorString = null;
			if(with == null) errorString = "With";
			else if(journal == null) errorString = "Journal";
			else if(table == null) errorString = "Table";
			else if(assign == null) errorString = "Assign";
			else if(name == null) errorString = "Name";
			if(errorString != null)
			{
				throw new ArgumentNullException(errorString, "TdTableJournalTableOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members without validation; the int argument only distinguishes this overload,
		/// and the serializer's CreateObject relies on it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalTableOption(
			  Miberia.AnsiSql.AST.SqlKeyword with
			, Miberia.T12Data.Sql.Ast.TdKeyword journal
			, Miberia.AnsiSql.AST.SqlKeyword table
			, Miberia.AnsiSql.AST.SqlOperator assign
			, Miberia.AnsiSql.AST.SqlName name
			, int __filler): base(0)
		{
			this.With = with ;
			this.Journal = journal ;
			this.Table = table ;
			this.Assign = assign ;
			this.Name = name ;
		}

		/// <summary>
		/// Same validation as the constructor above, with the source location forwarded to the
		/// field-assigning overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdTableJournalTableOption(
			   Miberia.AnsiSql.AST.SqlKeyword with
			 , Miberia.T12Data.Sql.Ast.TdKeyword journal
			 , Miberia.AnsiSql.AST.SqlKeyword table
			 , Miberia.AnsiSql.AST.SqlOperator assign
			 , Miberia.AnsiSql.AST.SqlName name
			 , ref LocationInfo locationInfo
			):
			this(ref locationInfo, MemberValidation(with, journal, table, assign, name)
				? with : null
				, journal, table, assign, name)
		{}

		/// <summary>
		/// Passes false as the error flag, because the members reaching here have already been
		/// validated.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalTableOption(
			 ref LocationInfo locationInfo
			 , Miberia.AnsiSql.AST.SqlKeyword with
			 , Miberia.T12Data.Sql.Ast.TdKeyword journal
			 , Miberia.AnsiSql.AST.SqlKeyword table
			 , Miberia.AnsiSql.AST.SqlOperator assign
			 , Miberia.AnsiSql.AST.SqlName name
			):base(ref locationInfo, false)
		{
			this.With = with ;
			this.Journal = journal ;
			this.Table = table ;
			this.Assign = assign ;
			this.Name = name ;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalTableOption(
		  ref LocationInfo locationInfo
		  , bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory when only raw text is available; all five
		/// members stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdTableJournalTableOption(
			 Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			:base(text)
		{
		}

		/// <summary>
		/// Error-node constructor for a known location; it passes true as the error flag and leaves
		/// every member null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdTableJournalTableOption(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalTableOption(PlainAtom node):base(node)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.TableJournalTableOption;

		/// <summary>
		/// Exposes the members as ordered children: 0 is With, 1 Journal, 2 Table, 3 Assign and 4
		/// Name, matching SlotCount of 5. Any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(With);
				case 1: return slot.Fill(Journal);
				case 2: return slot.Fill(Table);
				case 3: return slot.Fill(Assign);
				case 4: return slot.Fill(Name);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary> 
		/// This factory is used to create and analyze <see cref="TdTableJournalTableOption"/> nodes.
		/// </summary>
		public static Factory<TdTableJournalTableOption, TdTableJournalTableOption.Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null name keeps the current Name, so this method cannot clear it; With, Journal, Table
		/// and Assign are always reused from this node. The new node is registered through
		/// TrackCopy with the given token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates a tracked copy of this <see cref="TdTableJournalTableOption"/>, replacing the specified values .
		/// </summary>
		public TdTableJournalTableOption Copy(
			  Miberia.AnsiSql.AST.SqlName name = null
			, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var result = TdEmit.Instance.CreateTableJournalTableOption(
				  with: With
				, journal: Journal
				, table: Table
				, assign: Assign
				, name: name ?? Name
				);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this applies the replacer context to all five members, so the fixed tokens
		/// can change here too.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateTableJournalTableOption(
				  with: ctx.Apply(With)
				, journal: ctx.Apply(Journal)
				, table: ctx.Apply(Table)
				, assign: ctx.Apply(Assign)
				, name: ctx.Apply(Name)
				);
		}

		/// <summary>
		/// Backs the public Factory property; both error paths use the constructors that flag the
		/// node as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTableJournalTableOption, TdTableJournalTableOption.Builder>
		{
			protected override TdTableJournalTableOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdTableJournalTableOption(ref location);
			}

			protected override TdTableJournalTableOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdTableJournalTableOption(text);
			}

			public override TdTableJournalTableOption.Builder CreateBuilder(TdTableJournalTableOption node) => new TdTableJournalTableOption.Builder(node);
		}

		/// <summary>
		/// Serializer for <see cref="TdTableJournalTableOption"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdTableJournalTableOption>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Members are read back positionally, so this write order must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(TdTableJournalTableOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Journal);
				ctx.Write(node.Table);
				ctx.Write(node.Assign);
				ctx.Write(node.Name);
			}

			/// <summary>
			/// Reads the five members in the order WriteChildren wrote them and passes them to the
			/// field-assigning overload, which skips MemberValidation.
			/// </summary>
			protected override TdTableJournalTableOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdTableJournalTableOption(
					   (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
					 , (Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read()
					 , (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
					 , (Miberia.AnsiSql.AST.SqlOperator)ctx.Read()
					 , (Miberia.AnsiSql.AST.SqlName)ctx.Read()
					 , 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Builder class for <see cref="TdTableJournalTableOption"/>.
		/// </summary>
		public class Builder: CompoundBuilder<TdTableJournalTableOption>
		{
			/// <summary>
			/// Holds either a finished name or a nested name builder, reached through the Get and
			/// Set builder methods below.
			/// </summary>
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
			

			public Builder(TdTableJournalTableOption origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Name is required on every validated node, so a builder made from an origin
					// always starts with its name.
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId => TdConstants.TableJournalTableOption;

			public Miberia.AnsiSql.AST.SqlName Name
			{
				get { return name.Value; }
				set
				{
					// Null is rejected here, so a name that has been set can be replaced but never
					// cleared through this property.
					this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<TdTableJournalTableOption.Builder, SqlName>( this, builder => ref builder.name);
			}

			/// <summary>
			/// With an origin, Copy reuses the origin's fixed tokens and tracks the result with
			/// CopyTrackerToken. Without one, the emitter receives only the name and the builder's
			/// comments. Any ArgumentNullException it raises is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdTableJournalTableOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						name.GetValue()
						, CopyTrackerToken
					);
				}
				try
				{
					return TdEmit.Instance.TableJournalTableOption(
						name.GetValue()
						, comments: Comments
					);
				} 
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
