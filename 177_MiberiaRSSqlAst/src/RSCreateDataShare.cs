/*
 * Defines a syntax node with four children in fixed order: a Create keyword, a DataShare keyword,
 * a name and a comma-separated clause sequence. The internal constructors run MemberValidation
 * first and then chain to protected ones that only assign fields. Other constructors make error
 * nodes from a location or from raw text. GetSlot, Replace, Copy and the Serializer all handle the
 * children in the same order, and Copy and Replace build their result through RSEmit. The nested
 * Builder, reached through the lazily created NodeFactory, edits a node by copying it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
	public partial class RSCreateDataShare: SqlDataDefinitionLanguage, IRSAst
	{
		public readonly SqlKeyword Create;
		public readonly RSKeyword DataShare;
		public readonly SqlName Name;
		public Sequence<IRSDataShareClause, SqlComma> Clauses;
	
		public const string NodeName = "CreateDataShare"; 
		/// <summary>
		/// Holds RSLanguageServices.InitToken, so initializing this class also reads that token.
		/// </summary>
		private static readonly Nil InitToken = RSLanguageServices.InitToken;
		/// <summary>
		/// Returned as Serializer.Key to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723832752071L;
		
		/// <summary>
		/// Health check to avoid members be null.
		/// </summary>  
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		private static bool MemberValidation(SqlKeyword create, RSKeyword dataShare, SqlName name, Sequence<IRSDataShareClause, SqlComma> clauses)
		{
			// Members are checked in field order and only the first null is reported; for example,
			// a null name together with null clauses yields an ArgumentNullException naming
			// "Name".
			String __null = null;
			if(create == null) __null = "Create";
			else if(dataShare == null) __null = "DataShare";
			else if(name == null) __null = "Name";
			else if(clauses == null) __null = "Clauses";
			if(__null != null)
				throw new System.ArgumentNullException(__null, "RSCreateDataShare must not contain null members.");
			// The method returns true only so it can be called inside a constructor initializer;
			// failure is signalled by the exception.
			return true;
		}
		
		#region Constructors
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:RemoveUnusedParameters", MessageId = "__filler")]
		internal RSCreateDataShare(SqlKeyword create, RSKeyword dataShare, SqlName name, Sequence<IRSDataShareClause, SqlComma> clauses)
			: this(MemberValidation(create, dataShare, name, clauses)?create:null, dataShare, name, clauses, 0)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:RemoveUnusedParameters", MessageId = "__filler")]
	  	protected RSCreateDataShare(SqlKeyword create, RSKeyword dataShare, SqlName name, Sequence<IRSDataShareClause, SqlComma> clauses, int __filler)
			: base(0)
		{
			// Discarding the read still touches the static field, which ensures the type's static
			// initializers have run before the node is used.
			_ = InitToken;
			
			Create = create;
			DataShare = dataShare;
			Name = name;
			Clauses = clauses;
			
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSCreateDataShare(SqlKeyword create, RSKeyword dataShare, SqlName name, Sequence<IRSDataShareClause, SqlComma> clauses, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, dataShare, name, clauses)?create:null, dataShare, name, clauses)
		{}

		/// <summary>
		/// Like the filler overload, but it also hands the source location to the base and passes
		/// false for the flag that the isError constructor forwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSCreateDataShare(ref LocationInfo locationInfo, SqlKeyword create, RSKeyword dataShare, SqlName name, Sequence<IRSDataShareClause, SqlComma> clauses)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			
			this.Create = create;
			this.DataShare = dataShare;
			this.Name = name;
			this.Clauses = clauses;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSCreateDataShare(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
			
		}

		/// <summary>
		/// NodeFactory uses this to wrap unparsed text as an error node; all four children stay
		/// null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    protected internal RSCreateDataShare(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
			
		}

		/// <summary>
		/// NodeFactory uses this for an error node at a location; it passes true to the base and
		/// leaves every child null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSCreateDataShare(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
			
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSCreateDataShare(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
			
		}
		
		
		#endregion
	
	#region IVisitable
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return RSConstants.CreateDataShare; } }
	#endregion
	#region IAstSlots Members
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0 to 3 matches field order and the serializer's write order, and
			// SlotCount must stay equal to the number of cases.
			switch(index) {
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(DataShare);
				case 2: return slot.Fill(Name);
				// The clause sequence fills the slot itself instead of being passed to slot.Fill
				// as a single node.
				case 3: return Clauses.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		
	#endregion
	#region IFactorable
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSCreateDataShare, RSCreateDataShare.Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<RSCreateDataShare, RSCreateDataShare.Builder>
		{
			protected override RSCreateDataShare CreateErrorNode(ref LocationInfo location)
			{
				return new RSCreateDataShare(ref location);
			}

			protected override RSCreateDataShare CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSCreateDataShare(text);
			}

			public override RSCreateDataShare.Builder CreateBuilder(RSCreateDataShare node)
			{
				return new RSCreateDataShare.Builder(node);
			}
		}

		private static RSCreateDataShare.NodeFactory factory;
	#endregion
	#region Copy
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSCreateDataShare Copy(SqlName name = null, Sequence<IRSDataShareClause, SqlComma> clauses = null,    Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The two keywords always come from this node; only the name and clauses can be
			// replaced, and null for either keeps the current value.
			RSCreateDataShare theCopy = RSEmit.Instance.CreateCreateDataShare(Create, DataShare, name??(this.Name), clauses??(this.Clauses));
			// Hands the new node and the caller's token source to TrackCopy; BuildImpl supplies
			// its CopyTrackerToken here.
			TrackCopy(theCopy, trackerTokenSource);
			return theCopy;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child, keywords included, goes through the replacer context
			// before the node is rebuilt.
			return RSEmit.Instance.CreateCreateDataShare(ctx.Apply<SqlKeyword>(Create), ctx.Apply<RSKeyword>(DataShare), ctx.Apply<SqlName>(Name), ctx.Apply<IRSDataShareClause, SqlComma>(Clauses));
		}
	#endregion
	#region Overriden methods and properties
		#region Language Services
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
		#endregion
		
	#endregion
	#region Serialization
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<RSCreateDataShare>
		{
			public override long Key { get { return RSCreateDataShare.uniqueKey; } }

			protected override void WriteChildren(RSCreateDataShare node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				ctx.Write<RSKeyword>(node.DataShare);
				ctx.Write<SqlName>(node.Name);
				// SequenceExt writes the clause sequence and Sequence.Read reads it back, so it
				// must stay in the last position on both sides.
				SequenceExt.Serialize(node.Clauses, ctx);
			}

			protected override RSCreateDataShare CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads happen in the order
				// WriteChildren wrote them; the filler overload skips MemberValidation.
				return new RSCreateDataShare((SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<IRSDataShareClause, SqlComma>.Read(ctx), 0);
			}
		}
	#endregion
	}	
}
