/*
 * Models a DB2 ALTER COLUMN action made of a SET keyword and a generated clause as an immutable
 * syntax-tree node. The internal constructors reject null children and then delegate to protected
 * constructors that only assign the fields. Error nodes are built from a location or from raw atom
 * text and have no children. The two children appear to tree walkers as slots 0 and 1, the
 * serializer writes and reads them in that same order, and Copy and Replace rebuild the node
 * through Db2Emit. The nested Builder edits only the generated clause.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2ColumnAlterationSetGeneratedClause : SqlAlterColumnAction, IDb2Ast
	{

		public readonly SqlKeyword Set;
		public readonly SqlGeneratedClause GeneratedClause;
		public new const string NodeName = "ColumnAlterationSetGeneratedClause";

		/// <summary>
		/// The conditional only runs MemberValidation before chaining. That method returns true or
		/// throws, so set passes through unchanged, and the trailing 0 selects the protected
		/// assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ColumnAlterationSetGeneratedClause(SqlKeyword set, SqlGeneratedClause generatedClause) : this(
			MemberValidation((set), (generatedClause)) ? (set) : null, (generatedClause), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword set, SqlGeneratedClause generatedClause)
		{
			// Names the first null member in declaration order, so if both are null the exception
			// names Set.
			var paramName = (set == null) ? "Set" : (generatedClause == null) ? "GeneratedClause" : null;
			if (paramName != null) {
				throw new System.ArgumentNullException(paramName, "Db2ColumnAlterationSetGeneratedClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns without checking for null. It is reached after MemberValidation and directly
		/// from deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetGeneratedClause(SqlKeyword set, SqlGeneratedClause generatedClause, int __filler) : base(0)
		{
			// Reads the InitToken that the static constructor copied from Db2LanguageServices. The
			// local is not used further.
			var init = InitToken;
			// Set:
			Set = set;
			// GeneratedClause:
			GeneratedClause = generatedClause;
		}


		/// <summary>
		/// Same null check as above, but keeps the source location and passes false as the base
		/// error flag, which the error constructors set to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ColumnAlterationSetGeneratedClause(SqlKeyword set, SqlGeneratedClause generatedClause, ref LocationInfo locationInfo) : this(ref locationInfo,
			MemberValidation((set), (generatedClause)) ? (set) : null, (generatedClause))
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetGeneratedClause(ref LocationInfo locationInfo, SqlKeyword set, SqlGeneratedClause generatedClause) : base(ref locationInfo, false)
		{
			var init = InitToken;

			// Set:
			Set = set;
			// GeneratedClause:
			GeneratedClause = generatedClause;
		}

		/// <summary>
		/// This constructor and the ones below leave Set and GeneratedClause null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetGeneratedClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var init = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ColumnAlterationSetGeneratedClause(Sequence<PlainAtom> text) : base(text)
		{
			var init = InitToken;
		}
		/// <summary>
		/// NodeFactory uses this for error nodes made from a location. It passes true as the error
		/// flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ColumnAlterationSetGeneratedClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var init = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetGeneratedClause(PlainAtom node) : base(node)
		{
			var init = InitToken;
		}

		protected override int AstType {
			[ExcludeFromCodeCoverage]
			get {
				return Db2Constants.ColumnAlterationSetGeneratedClause;
			}
		}
		/// <summary>
		/// Index 0 is Set and 1 is GeneratedClause, matching SlotCount of 2. Any other index,
		/// including a negative one, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				// Set:
			case 0:
				return slot.Fill(Set);
				// GeneratedClause:
			case 1:
				return slot.Fill(GeneratedClause);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on first access to Factory and then reused from this static field.
		/// </summary>
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Db2ColumnAlterationSetGeneratedClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		private class NodeFactory : Zenletia.Common.AST.Factory<Db2ColumnAlterationSetGeneratedClause, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override Db2ColumnAlterationSetGeneratedClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ColumnAlterationSetGeneratedClause(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override Db2ColumnAlterationSetGeneratedClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ColumnAlterationSetGeneratedClause(text);
			}
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(Db2ColumnAlterationSetGeneratedClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		// Generated for serialization and deserialization capabilities.
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ColumnAlterationSetGeneratedClause>
		{
			public override long Key => Db2ColumnAlterationSetGeneratedClause.uniqueKey;

			protected override void WriteChildren(Db2ColumnAlterationSetGeneratedClause node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.GeneratedClause);
			}

			/// <summary>
			/// Reads the children back in the order WriteChildren wrote them, Set then
			/// GeneratedClause. It uses the constructor that skips the null check.
			/// </summary>
			protected override Db2ColumnAlterationSetGeneratedClause CreateObject(SerializerContext ctx)
			{
				return new Db2ColumnAlterationSetGeneratedClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlGeneratedClause)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// A null generatedClause keeps the current one, and Set is reused in every case. TrackCopy
		/// links the new node to this one, using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ColumnAlterationSetGeneratedClause Copy(Miberia.AnsiSql.AST.SqlGeneratedClause generatedClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var _replacement = Db2Emit.Instance.CreateColumnAlterationSetGeneratedClause(Set, generatedClause ?? GeneratedClause);
			this.TrackCopy(_replacement, trackerTokenSource);
			return _replacement;
		}

		/// <summary>
		/// Runs the replacer context over each child and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateColumnAlterationSetGeneratedClause(ctx.Apply(Set), ctx.Apply(GeneratedClause));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ColumnAlterationSetGeneratedClause>
		{
			/// <summary>
			/// Only the generated clause is held here. The builder has no member for the Set
			/// keyword.
			/// </summary>
			BaseBuilder.Member<SqlGeneratedClause> generatedClause;

			public Builder(Db2ColumnAlterationSetGeneratedClause origin = null) : base(origin)
			{
				if (origin != null) {
					this.generatedClause.Value = origin.GeneratedClause;
				}
			}

			public override int TypeId {
				get { return Db2Constants.ColumnAlterationSetGeneratedClause; }
			}

			public SqlGeneratedClause GeneratedClause {
				get { return generatedClause.Value; }
				set { generatedClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "GeneratedClause value can't be null."), this); }
			}
			public TBuilder GetGeneratedClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlGeneratedClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlGeneratedClause, TNode, TBuilder>(factory, ref this.generatedClause);
			}

			public void SetGeneratedClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlGeneratedClause
			{
				this.generatedClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlGeneratedClause> GetGeneratedClauseSlot()
			{
				// The proxy reaches the generatedClause field by reference, so writes through it
				// change this builder's member.
				return BaseBuilder.CreateMemberProxy(this, static aa => ref aa.generatedClause);
			}
			/// <summary>
			/// With an origin, the node comes from Copy, which reuses the origin's keyword and
			/// passes the copy tracker token. Without one, Db2Emit builds it from the clause and
			/// the builder's comments, and an ArgumentNullException there is turned into a
			/// missing-member exception.
			/// </summary>
			protected override Db2ColumnAlterationSetGeneratedClause BuildImpl()
			{
				if (base.Origin != null) {
					return base.Origin.Copy(this.generatedClause.GetValue(), this.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.ColumnAlterationSetGeneratedClause(this.generatedClause.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException x) {
					throw this.GetMissingMemberException(x);
				}
			}
		}

		public override LanguageServices Services => Db2LanguageServices.Instance;
		/// <summary>
		/// uniqueKey is the key the serializer reports for this type. InitToken is assigned once by
		/// the static constructor below.
		/// </summary>
		private const long uniqueKey = 639276723739929926L; static readonly Nil InitToken;
		static Db2ColumnAlterationSetGeneratedClause()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
