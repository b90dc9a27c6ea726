using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
   #region OraObjViewClauseWithObject

	[ExcludeFromCodeCoverage]
	[GeneratedCodeAttribute("ASTLanguage", "1.0")]
	public class OraObjViewClauseWithObject: OraCompound
	{
		#region Data Members
		/// <summary>
		/// Gets the value of 'With'.
		/// </summary>
		public readonly SqlKeyword With;

		/// <summary>
		/// Gets the value of 'Object'.
		/// </summary>
		public readonly SqlKeyword Object;

		/// <summary>
		/// Gets the value of 'Keyword'.
		/// </summary>
		public readonly OraIdentifierOrIdKeyword Keyword;

		/// <summary>
		/// Gets the value of 'Options'.
		/// </summary>
		public readonly Choice<SqlKeyword, SqlColumnNameList> Options;
		#endregion

		/// <summary>
		///  The node name constant.
		/// </summary>
		public const string NodeName = "ObjViewClauseWithObject";

		private const long uniqueKey = 639276723779091613L;

		#region Constructors
		#region Primary Constructor
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope="member", Target="Miberia.Ora.Sql.Ast.OraObjViewClauseWithObject.#.ctor(Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraIdentifierOrIdKeyword,Zenletia.Common.AST.Choice`2<Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlColumnNameList>)", MessageId="0", Justification="The 'or' expression check makes sure we don't get here.")]
		internal OraObjViewClauseWithObject(SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options)
		: this(MemberValidation(with, @object, keyword, options) ? with : null, @object, keyword, options, 0)
		{}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Miberia.Ora.Sql.Ast.OraObjViewClauseWithObject.#.ctor(Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraIdentifierOrIdKeyword,Zenletia.Common.AST.Choice`2<Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlColumnNameList>)", MessageId = "0", Justification = "The 'or' expression check makes sure we don't get here.")]
		private static bool MemberValidation(SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options)
		{
			var param = with == null ? "With" : @object == null ? "Object" : keyword == null ? "Keyword" : options.Value == null ? "Options" : null;

			if (param != null)
				throw new ArgumentNullException(param, "OraObjViewClauseWithObject must not contain null members.");

			return true;
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope="member", Target="Miberia.Ora.Sql.Ast.OraObjViewClauseWithObject.#.ctor(Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraIdentifierOrIdKeyword,Zenletia.Common.AST.Choice`2<Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlColumnNameList>,System.Int32)", MessageId="0", Justification="The 'or' expression check makes sure we don't get here.")]
		protected OraObjViewClauseWithObject(SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options, int __filler)
		: base(0)
		{
			With = with;
			Object = @object;
			Keyword = keyword;
			Options = options;
		}
		#endregion

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope="member", Target="Miberia.Ora.Sql.Ast.OraObjViewClauseWithObject.#.ctor(Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraIdentifierOrIdKeyword,Zenletia.Common.AST.Choice`2<Miberia.AnsiSql.AST.SqlKeyword,Miberia.AnsiSql.AST.SqlColumnNameList>,Zenletia.Common.AST.LocationInfo@)", MessageId="0", Justification="The 'or' expression check makes sure we don't get here.")]
		internal OraObjViewClauseWithObject(SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(with, @object, keyword, options) ? with : null, @object, keyword, options)
		{}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OraObjViewClauseWithObject(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options)
		: base(ref locationInfo, false) // isError
		{
			With = with;
			Object = @object;
			Keyword = keyword;
			Options = options;
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OraObjViewClauseWithObject(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected internal OraObjViewClauseWithObject(Sequence<PlainAtom> text)
		: base(text)
		{}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected internal OraObjViewClauseWithObject(ref LocationInfo locationInfo)
		: base(ref locationInfo, true) // isError
		{}
		
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OraObjViewClauseWithObject(PlainAtom node)
		: base(node)
		{}
		#endregion

		/// <summary>
		/// Gets the value that determines the AST type of this node.
		/// </summary>
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override int AstType
		{
			get { return OraConstants.ObjViewClauseWithObject; }
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(With);
				case 1: return slot.Fill(Object);
				case 2: return slot.Fill(Keyword);
				case 3: return Options.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		protected override int SlotCount { get { return 4; } }

		#region Factory
		private static NodeFactory factory;
		public static Factory<OraObjViewClauseWithObject, OraObjViewClauseWithObject.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region Operations
		/// <summary>
		/// Returns a copy of this node with the changes specified by the nullable parameters unless otherwise specified.
		/// </summary>
		/// <param name="keyword">Value of the corresponding member in the copied node unless null is passed.</param>
		/// <param name="options">Value of the corresponding member in the copied node unless null is passed.</param>
		/// <param name="trackerTokenSource">
		/// Object used to track the copy operation. If provided, this instance is the result of
		/// this copy operation.
		/// </param>
		/// <returns>The copied instance of OraObjViewClauseWithObject.</returns>
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OraObjViewClauseWithObject Copy(
			OraIdentifierOrIdKeyword keyword = null,
			Choice<SqlKeyword, SqlColumnNameList> options = default(Choice<SqlKeyword, SqlColumnNameList>),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateObjViewClauseWithObject(
				With,
				Object,
				keyword != null ? keyword : Keyword,
				options.Kind != 0 ? options : Options);

			this.TrackCopy(result, trackerTokenSource);

			return result;
		}
		#endregion

		#region Replace
		/// <summary>
		/// Generates a new node with replaced members using the context provided.
		/// </summary>
		/// <param name="ctx">Replacer context with the map of nodes to be replaced.</param>
		/// <returns>A new instance of this node if it was necessary to replace any member.</returns>
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateObjViewClauseWithObject(
				ctx.Apply(With),
				ctx.Apply(Object),
				ctx.Apply(Keyword),
				ctx.Apply(Options));
		}
		#endregion

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraObjViewClauseWithObject, OraObjViewClauseWithObject.Builder>
		{
			protected override OraObjViewClauseWithObject CreateErrorNode(ref LocationInfo location)
			{
				return new OraObjViewClauseWithObject(ref location);
			}
			protected override OraObjViewClauseWithObject CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraObjViewClauseWithObject(text);
			}
			public override Builder CreateBuilder(OraObjViewClauseWithObject node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraObjViewClauseWithObject>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraObjViewClauseWithObject node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Object);
				ctx.Write(node.Keyword);
				node.Options.Serialize(ctx);
			}
			protected override OraObjViewClauseWithObject CreateObject(SerializerContext ctx)
			{
				return new OraObjViewClauseWithObject((SqlKeyword)(object)ctx.Read(), (SqlKeyword)(object)ctx.Read(), (OraIdentifierOrIdKeyword)(object)ctx.Read(), Choice<SqlKeyword, SqlColumnNameList>.Read(ctx), 0);
			}
		}

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder: Zenletia.Common.AST.CompoundBuilder<OraObjViewClauseWithObject>
		{
			#region Data Members
			private OraIdentifierOrIdKeyword keyword;
			private ChoiceBuilder<SqlKeyword, SqlColumnNameList> optionsBuilder;

			private Choice<SqlKeyword, SqlColumnNameList> options;
			#endregion
			#region Constructors
			public Builder(OraObjViewClauseWithObject origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
					options = origin.Options;
				}
			}
			#endregion

			#region Source AST Type ID Management
			public override int TypeId { get { return OraConstants.ObjViewClauseWithObject; } }
			#endregion

			#region Properties
			/// <summary>
			/// Keyword member.
			/// </summary>
			public OraIdentifierOrIdKeyword Keyword
			{
				get { return keyword; }
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Keyword value can't be null.");

					keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// Creator or getter of the ChoiceBuilder for Options member.
			/// </summary>
			public ChoiceBuilder<SqlKeyword, SqlColumnNameList> OptionsBuilder
			{
				get { return optionsBuilder ?? (optionsBuilder = CreateChoiceBuilder(options)); }
			}

			/// <summary>
			/// Options member.
			/// </summary>
			public Choice<SqlKeyword, SqlColumnNameList> Options
			{
				get { return options; }
				set
				{
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "Options value can't be null.");

					options = value;
					SetModified();
					optionsBuilder = null;
				}
			}
			#endregion

			#region Build
			/// <summary>
			/// Implementation of the build function.
			/// </summary>
			/// <returns>A instantiaton of the OraObjViewClauseWithObject node.</returns>
			[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
			[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
			protected override OraObjViewClauseWithObject BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						keyword: keyword,
						options: optionsBuilder != null ? (options = optionsBuilder.Build()) : options,
						trackerTokenSource: CopyTrackerToken);

				try
				{
					return OraEmit.Instance.ObjViewClauseWithObject(
						keyword: keyword,
						options: optionsBuilder != null ? (options = optionsBuilder.Build()) : options,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					// There was a problem because a required member is missing --> throw a missing member exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
