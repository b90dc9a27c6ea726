/*
 * Represents an ALTER TYPE statement as a syntax-tree node made of the ALTER and TYPE keywords,
 * the type's name and a comma-separated sequence of alter actions. The internal constructors
 * reject null members through MemberValidation and then pass to protected constructors that only
 * assign fields; the remaining constructors create error nodes from a location or raw text, and
 * NodeFactory uses them. GetSlot and SlotCount expose the four children to tree walkers in
 * declaration order, and the nested Serializer writes and reads them in that same order. Builder
 * edits the name and actions, then produces a node either by copying its origin or by calling
 * SqlEmit.Instance. Replace and Copy also rebuild the node through SqlEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
namespace Miberia.AnsiSql.AST
{
	[CategoryAttribute("DDL",true,false)]
	[GrammarElement("ALTER TYPE",true,false)]
	public class SqlAlterTypeStatement:SqlAlterStatement,ISqlCodeUnit,IScriptTopLevelElement
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Type;
		public readonly SqlName Name;
		public readonly Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> AlterTypeActions;
		public const string NodeName = "AlterTypeStatement";
		private const long uniqueKey = 639276723485137868L;
		public string CodeUnitCategory { get { return "TYPE"; } }
		public override ElementKind GetElementKind ()
		{
			return ElementKind.AlterType;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal SqlAlterTypeStatement([ValidatedNotNull] SqlKeyword alter,[ValidatedNotNull] SqlKeyword type,[ValidatedNotNull] SqlName name,[ValidatedNotNull] Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions)
		: this(MemberValidation(alter, type, name, alterTypeActions) ? alter : null, type, name, alterTypeActions, 0)
		{
		}
		
		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @alter, SqlKeyword @type, SqlName @name, Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> @alterTypeActions)
		{
		// The chained conditional reports only the first null member in declaration order. For
		// example, if both type and name are null, the exception names "Type".
		string nullMember = @alter == null ? "Alter" : @type == null ? "Type" : @name == null ? "Name" : @alterTypeActions == null ? "AlterTypeActions" : null;
		if (nullMember != null)
		{
			throw new ArgumentNullException(nullMember, "SqlAlterTypeStatement must not contain null members.");
		}
			return true;
		}
		
		/// <summary>
		/// This constructor skips validation; the serializer's CreateObject calls it. The unused
		/// __filler argument keeps its signature distinct from the validating internal constructor
		/// with the same member parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected SqlAlterTypeStatement(SqlKeyword alter, SqlKeyword type, SqlName name, Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions, int __filler)
			: base(0)
		{
			this.Alter = alter;
			this.Type = type;
			this.Name = name;
			this.AlterTypeActions = alterTypeActions;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlAlterTypeStatement([ValidatedNotNull] SqlKeyword alter, [ValidatedNotNull] SqlKeyword type, [ValidatedNotNull] SqlName name, [ValidatedNotNull] Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions, ref LocationInfo 
		locationInfo)
			: this(ref locationInfo, MemberValidation(alter, type, name, alterTypeActions) ? alter : null, type, name, alterTypeActions)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlAlterTypeStatement(ref LocationInfo locationInfo, SqlKeyword alter,SqlKeyword type,SqlName name,Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions)
			:
			base(ref locationInfo, false)
		{
			this.Alter = alter;
			this.Type = type;
			this.Name = name;
			this.AlterTypeActions = alterTypeActions;
		}
		
		/// <summary>
		/// Passes isError through, so a subclass can create either a normal node or an error node
		/// at a given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlAlterTypeStatement(ref LocationInfo locationInfo, bool isError)
			:
			base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlAlterTypeStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlAlterTypeStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlAlterTypeStatement(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.AlterTypeStatement;
			}
		}
		
		/// <summary>
		/// Indexes 0 to 3 match SlotCount 4. The action sequence fills the slot through its own
		/// Fill, while single nodes use slot.Fill, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Alter);
				case 1: return slot.Fill(this.Type);
				case 2: return slot.Fill(this.Name);
				case 3: return this.AlterTypeActions.Fill(ref slot);
			}
			
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
		
		/// <summary>
		/// Created lazily on the first read of Factory and reused afterwards.
		/// </summary>
		static Factory<SqlAlterTypeStatement, Builder> factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlAlterTypeStatement, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlAlterTypeStatement, Builder>
		{
			protected override SqlAlterTypeStatement CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAlterTypeStatement(ref location);
			}
			protected override SqlAlterTypeStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAlterTypeStatement(text);
			}
			public override Builder CreateBuilder(SqlAlterTypeStatement node)
			{
				return new Builder(node);
			}
		}
		
		
		/// <summary>
		/// Exported as ISerializerDelegate so a MEF composition can discover it; Key identifies
		/// this node type in serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlAlterTypeStatement>
		{
			public override long Key
			{
				get { return SqlAlterTypeStatement.uniqueKey; }
			}
			
			protected override void WriteChildren(SqlAlterTypeStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Type);
				ctx.Write(node.Name);
				node.AlterTypeActions.Serialize(ctx);
			}
			
			/// <summary>
			/// The reads must follow WriteChildren's order exactly. C# evaluates arguments left to
			/// right, so the four reads happen as Alter, Type, Name, actions.
			/// </summary>
			protected override SqlAlterTypeStatement CreateObject(SerializerContext ctx)
			{
				return
					new SqlAlterTypeStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma>.Read(ctx), 0);
			}
		}
		
/// <summary>
/// Only Name and AlterTypeActions are editable. The Alter and Type keywords are kept from Origin
/// when copying and are not passed when building through SqlEmit.
/// </summary>
[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlAlterTypeStatement>
		{
			Member<SqlName> name;
			public SqlName Name
			{
				get { return this.name.Value; }
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			public B GetNameBuilder<N, B>(IBuilderFactory<N, B> factory) where N : SqlName where B : BaseBuilder, IAstBuilder<N>
			{
				return GetBuilder(factory, ref this.name);
			}
			public void SetNameBuilder<N>(IAstBuilder<N> builder) where N : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.name);
			}
			Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions;
			SequenceBuilder<ISqlAlterStatementAction, SqlComma> alterTypeActionsBuilder;
			/// <summary>
			/// Built lazily from the current alterTypeActions value. Once it exists, BuildImpl
			/// prefers its output over the stored sequence.
			/// </summary>
			public SequenceBuilder<ISqlAlterStatementAction, SqlComma> AlterTypeActionsBuilder { get { return alterTypeActionsBuilder ?? (alterTypeActionsBuilder = base.CreateSequenceBuilder(this.alterTypeActions)); } }
			public Sequence<ISqlAlterStatementAction, SqlComma> AlterTypeActions 
			{ 
				get 
				{ 
					return this.alterTypeActions; 
				}
				set 
				{ 
					this.alterTypeActions = value; 
					SetModified();
					// Dropping the builder makes BuildImpl use the newly assigned sequence instead
					// of output from a builder made for the old one.
					alterTypeActionsBuilder = null;
				} 
			}
			public Builder(SqlAlterTypeStatement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					this.alterTypeActions = origin.AlterTypeActions;
				}
			}
			
			public override int TypeId
			{
				get { return SqlConstants.AlterTypeStatement; }
			}
			
			protected override SqlAlterTypeStatement BuildImpl()
			{
				// With an origin, Copy keeps the original keywords and copy tracking, and replaces
				// only the name and actions.
				if (Origin != null)
				{
					return Origin.Copy(name.GetValue(), alterTypeActionsBuilder?.Build() ?? this.alterTypeActions, CopyTrackerToken);
				}
				
				try
				{
					// Without an origin, a missing member such as a Name never set surfaces from
					// SqlEmit as ArgumentNullException. GetMissingMemberException converts it into
					// the builder's own error.
					return SqlEmit.Instance.AlterTypeStatement(name.GetValue(), alterTypeActionsBuilder?.Build() ?? this.alterTypeActions, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to every child, including the keywords, and builds a
			// new node from the results.
			return SqlEmit.Instance.CreateAlterTypeStatement(ctx.Apply(Alter), ctx.Apply(Type), ctx.Apply(Name), ctx.Apply(AlterTypeActions));
		}
		
		/// <summary>
		/// A null argument keeps the current value, so Copy cannot clear a member; Alter and Type
		/// are always reused. TrackCopy then links the copy to this node, using trackerTokenSource
		/// when one is given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlAlterTypeStatement Copy(SqlName name = null, Zenletia.Common.AST.Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateAlterTypeStatement(Alter, Type, name ?? Name, alterTypeActions ?? AlterTypeActions);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
	}
}
