using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
	using PlainToken = PlainAtom;

	/// <generated />
	public class SqlOfColumns : SqlCompound
	{
		public readonly SqlKeyword Of;

		public readonly Option<SqlPunctuator> Lpar;

		public readonly Sequence<SqlName, SqlComma> ColumnNames;

		public readonly Option<SqlPunctuator> Rpar;

		[ExcludeFromCodeCoverage]
		internal SqlOfColumns(SqlKeyword @of, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> columnNames, Option<SqlPunctuator> rpar)
			: this(MemberValidation(@of, columnNames) ? @of : null, lpar, columnNames, rpar, default) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @of, Sequence<SqlName, SqlComma> columnNames)
		{
			var __nullMember =
				@of == null ? "Of" :
				columnNames == null ? "ColumnNames" :
				default(string);
			if (__nullMember != null)
				throw new System.ArgumentNullException(__nullMember, "SqlOfColumns must not contain null members.");
			return true;
		}
		#region Node members

		public const string NodeName = "OfColumns";

		[ExcludeFromCodeCoverage]
		protected SqlOfColumns(SqlKeyword @of, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> columnNames, Option<SqlPunctuator> rpar, int __filler): base(0)
		{

			Of = @of;

			Lpar = lpar;

			ColumnNames = columnNames;

			Rpar = rpar;

		}

		[ExcludeFromCodeCoverage]
		internal SqlOfColumns(SqlKeyword @of, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> columnNames, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@of, columnNames) ? @of : null, lpar, columnNames, rpar) { }

		[ExcludeFromCodeCoverage]
		protected SqlOfColumns(ref LocationInfo locationInfo, SqlKeyword @of, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> columnNames, Option<SqlPunctuator> rpar): base(ref locationInfo, false)
		{

			Of = @of;

			Lpar = lpar;

			ColumnNames = columnNames;

			Rpar = rpar;

		}

		[ExcludeFromCodeCoverage]
		protected SqlOfColumns(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOfColumns(Sequence<PlainToken> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOfColumns(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOfColumns(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.OfColumns;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Of);
				case 1: return Lpar.Fill(ref slot);
				case 2: return ColumnNames.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723486323085L;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlOfColumns, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlOfColumns, Builder>
		{
			protected override SqlOfColumns CreateErrorNode(ref LocationInfo location)
			{
				return new SqlOfColumns(ref location);
			}

			protected override SqlOfColumns CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlOfColumns(text);
			}

			public override Builder CreateBuilder(SqlOfColumns node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SqlOfColumns>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlOfColumns node, SerializerContext ctx)
			{
				ctx.Write(node.Of);
				node.Lpar.Serialize(ctx);
				node.ColumnNames.Serialize(ctx);
				node.Rpar.Serialize(ctx);

			}

			protected override SqlOfColumns CreateObject(SerializerContext ctx)
			{
				return new SqlOfColumns((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), default);
			}
		}

		[ExcludeFromCodeCoverage]
		public SqlOfColumns Copy(bool? lpar = default, Sequence<SqlName, SqlComma> columnNames = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var __resolved = SqlEmit.Instance.CreateOfColumns(Of, lpar == null ? Lpar : lpar.Value ? Punctuator.Lpar : Option.Empty, columnNames ?? ColumnNames, rpar == null ? Rpar : rpar.Value ? Punctuator.Rpar : Option.Empty);
			TrackCopy(__resolved, trackerTokenSource);
			return __resolved;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateOfColumns(ctx.Apply(Of), ctx.Apply(Lpar), ctx.Apply(ColumnNames), ctx.Apply(Rpar));

		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlOfColumns>
		{
			public Builder(SqlOfColumns origin = default): base(origin)
			{
				if(origin != null)
				{
					if(origin.Lpar.HasValue)
						lpar = origin.Lpar.HasValue;

					columnNames = origin.ColumnNames;

					if(origin.Rpar.HasValue)
						rpar = origin.Rpar.HasValue;
				}
			}


			public override int TypeId => SqlConstants.OfColumns;

			bool? lpar;
			public bool? Lpar { get => lpar; set { lpar = value; SetModified(); } }

			Sequence<SqlName, SqlComma> columnNames;
			SequenceBuilder<SqlName, SqlComma> columnNamesBuilder;
			public SequenceBuilder<SqlName, SqlComma> ColumnNamesBuilder => columnNamesBuilder ?? (columnNamesBuilder = CreateSequenceBuilder(columnNames));
			public Sequence<SqlName, SqlComma> ColumnNames { get => columnNames; set { columnNames = value; SetModified(); columnNamesBuilder = null; } }

			bool? rpar;
			public bool? Rpar { get => rpar; set { rpar = value; SetModified(); } }

			protected override SqlOfColumns BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(lpar, columnNamesBuilder?.Build() ?? columnNames, rpar, CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.OfColumns(lpar, columnNamesBuilder?.Build() ?? columnNames, rpar, Comments);
				}
				catch(System.ArgumentNullException exn)
				{
					throw GetMissingMemberException(exn);
				}
			}
		}
		#endregion
	}

	/// <generated />
	[Category("DDL Content", true, false)]
	[GrammarElement("OR REPLACE", true, false)]
	public class SqlOrReplace : SqlStartOption
	{
		public readonly SqlKeyword Or;

		public readonly SqlKeyword REPLACE;

		[ExcludeFromCodeCoverage]
		internal SqlOrReplace(SqlKeyword @or, SqlKeyword rEPLACE)
			: this(MemberValidation(@or, rEPLACE) ? @or : null, rEPLACE, default) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @or, SqlKeyword rEPLACE)
		{
			var __nullMember =
				@or == null ? "Or" :
				rEPLACE == null ? "REPLACE" :
				default(string);
			if (__nullMember != null)
				throw new System.ArgumentNullException(__nullMember, "SqlOrReplace must not contain null members.");
			return true;
		}
		#region Node members

		public const string NodeName = "OrReplace";

		[ExcludeFromCodeCoverage]
		protected SqlOrReplace(SqlKeyword @or, SqlKeyword rEPLACE, int __filler): base(0)
		{

			Or = @or;

			REPLACE = rEPLACE;

		}

		[ExcludeFromCodeCoverage]
		internal SqlOrReplace(SqlKeyword @or, SqlKeyword rEPLACE, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@or, rEPLACE) ? @or : null, rEPLACE) { }

		[ExcludeFromCodeCoverage]
		protected SqlOrReplace(ref LocationInfo locationInfo, SqlKeyword @or, SqlKeyword rEPLACE): base(ref locationInfo, false)
		{

			Or = @or;

			REPLACE = rEPLACE;

		}

		[ExcludeFromCodeCoverage]
		protected SqlOrReplace(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOrReplace(Sequence<PlainToken> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOrReplace(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOrReplace(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.OrReplace;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Or);
			if(index == 1)
				return slot.Fill(REPLACE);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723486324156L;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlOrReplace, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlOrReplace, Builder>
		{
			protected override SqlOrReplace CreateErrorNode(ref LocationInfo location)
			{
				return new SqlOrReplace(ref location);
			}

			protected override SqlOrReplace CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlOrReplace(text);
			}

			public override Builder CreateBuilder(SqlOrReplace node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SqlOrReplace>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlOrReplace node, SerializerContext ctx)
			{
				ctx.Write(node.Or);
				ctx.Write(node.REPLACE);

			}

			protected override SqlOrReplace CreateObject(SerializerContext ctx)
			{
				return new SqlOrReplace((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default);
			}
		}

		[ExcludeFromCodeCoverage]
		public SqlOrReplace Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var __resolved = SqlEmit.Instance.CreateOrReplace(Or, REPLACE);
			TrackCopy(__resolved, trackerTokenSource);
			return __resolved;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateOrReplace(ctx.Apply(Or), ctx.Apply(REPLACE));

		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlOrReplace>
		{
			public Builder(SqlOrReplace origin = default): base(origin)

			{
			}


			public override int TypeId => SqlConstants.OrReplace;

			protected override SqlOrReplace BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.OrReplace(Comments);
				}
				catch(System.ArgumentNullException exn)
				{
					throw GetMissingMemberException(exn);
				}
			}
		}
		#endregion
	}

	/// <generated />
	public class SqlOverrideClause : SqlCompound
	{
		public readonly SqlKeyword Overriding;

		public readonly SqlUserSystemKeyword UserSystemKeyword;

		public readonly SqlKeyword Value;

		[ExcludeFromCodeCoverage]
		internal SqlOverrideClause(SqlKeyword overriding, SqlUserSystemKeyword userSystemKeyword, SqlKeyword value)
			: this(MemberValidation(overriding, userSystemKeyword, value) ? overriding : null, userSystemKeyword, value, default) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword overriding, SqlUserSystemKeyword userSystemKeyword, SqlKeyword value)
		{
			var __nullMember =
				overriding == null ? "Overriding" :
				userSystemKeyword == null ? "UserSystemKeyword" :
				value == null ? "Value" :
				default(string);
			if (__nullMember != null)
				throw new System.ArgumentNullException(__nullMember, "SqlOverrideClause must not contain null members.");
			return true;
		}
		#region Node members

		public const string NodeName = "OverrideClause";

		[ExcludeFromCodeCoverage]
		protected SqlOverrideClause(SqlKeyword overriding, SqlUserSystemKeyword userSystemKeyword, SqlKeyword value, int __filler): base(0)
		{

			Overriding = overriding;

			UserSystemKeyword = userSystemKeyword;

			Value = value;

		}

		[ExcludeFromCodeCoverage]
		internal SqlOverrideClause(SqlKeyword overriding, SqlUserSystemKeyword userSystemKeyword, SqlKeyword value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(overriding, userSystemKeyword, value) ? overriding : null, userSystemKeyword, value) { }

		[ExcludeFromCodeCoverage]
		protected SqlOverrideClause(ref LocationInfo locationInfo, SqlKeyword overriding, SqlUserSystemKeyword userSystemKeyword, SqlKeyword value): base(ref locationInfo, false)
		{

			Overriding = overriding;

			UserSystemKeyword = userSystemKeyword;

			Value = value;

		}

		[ExcludeFromCodeCoverage]
		protected SqlOverrideClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOverrideClause(Sequence<PlainToken> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOverrideClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOverrideClause(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.OverrideClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Overriding);
				case 1: return slot.Fill(UserSystemKeyword);
				case 2: return slot.Fill(Value);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723486325391L;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlOverrideClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlOverrideClause, Builder>
		{
			protected override SqlOverrideClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlOverrideClause(ref location);
			}

			protected override SqlOverrideClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlOverrideClause(text);
			}

			public override Builder CreateBuilder(SqlOverrideClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SqlOverrideClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlOverrideClause node, SerializerContext ctx)
			{
				ctx.Write(node.Overriding);
				ctx.Write(node.UserSystemKeyword);
				ctx.Write(node.Value);

			}

			protected override SqlOverrideClause CreateObject(SerializerContext ctx)
			{
				return new SqlOverrideClause((SqlKeyword)ctx.Read(), (SqlUserSystemKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default);
			}
		}

		[ExcludeFromCodeCoverage]
		public SqlOverrideClause Copy(UserSystemKeyword? userSystemKeyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var __resolved = SqlEmit.Instance.CreateOverrideClause(Overriding, userSystemKeyword == null ? UserSystemKeyword : SqlEmit.Instance.UserSystemKeyword(userSystemKeyword.Value), Value);
			TrackCopy(__resolved, trackerTokenSource);
			return __resolved;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateOverrideClause(ctx.Apply(Overriding), ctx.Apply(UserSystemKeyword), ctx.Apply(Value));

		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlOverrideClause>
		{
			public Builder(SqlOverrideClause origin = default): base(origin)
			{
				if(origin != null)
				{
					userSystemKeyword = (UserSystemKeyword)origin.UserSystemKeyword.Kind;
				}
			}


			public override int TypeId => SqlConstants.OverrideClause;

			UserSystemKeyword userSystemKeyword;
			public UserSystemKeyword UserSystemKeyword { get => userSystemKeyword; set { var __origin = Origin; userSystemKeyword = value; SetModified(); } }

			protected override SqlOverrideClause BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(userSystemKeyword, CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.OverrideClause(userSystemKeyword, Comments);
				}
				catch(System.ArgumentNullException exn)
				{
					throw GetMissingMemberException(exn);
				}
			}
		}
		#endregion
	}
}
