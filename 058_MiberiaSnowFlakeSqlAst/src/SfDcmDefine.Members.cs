namespace Miberia.SnowFlake.Sql.Ast
{
	#region Using Directives

	using System.Collections.Immutable;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;
	using System;

	#endregion Using Directives

	/// <content>
	/// Contains the members and the protected overrides of
	/// <see cref="SfDcmDefine" />.
	/// </content>
	public partial class SfDcmDefine : SqlDataDefinitionLanguage
	{
		#region Public Fields

		/// <summary>
		/// The <see cref="SqlIdent" /> that introduces the definition.
		/// </summary>
		public readonly SqlIdent Define;

		/// <summary>
		/// The <see cref="Sequence{SqlIdent}" /> that gives the kind of the definition.
		/// </summary>
		public readonly Sequence<SqlIdent> Kind;

		/// <summary>
		/// The <see cref="SqlName" /> of the defined object.
		/// </summary>
		public readonly SqlName Name;

		/// <summary>
		/// The optional <see cref="SfDcmSignature" />.
		/// </summary>
		public readonly Option<SfDcmSignature> Signature;

		/// <summary>
		/// The <see cref="Sequence{SfDcmClause}" /> of the definition.
		/// </summary>
		public readonly Sequence<SfDcmClause> Clauses;

		/// <summary>
		/// The name of this node kind.
		/// </summary>
		public const string NodeName = "DcmDefine";

		#endregion Public Fields

		#region Private Fields

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Key of this node type in the serialized stream. Changing it makes earlier serialized
		/// data unreadable as this type.
		/// </summary>
		private const long uniqueKey = 639300328274188833L;

		#endregion Private Fields

		#region Static Constructor

		/// <summary>
		/// Initializes the static members of <see cref="SfDcmDefine" />.
		/// </summary>
		static SfDcmDefine()
		{
			// Reading SfLanguageServices.InitToken makes the language services type initialize
			// before any node of this type exists.
			InitToken = SfLanguageServices.InitToken;
		}

		#endregion Static Constructor

		#region Public Properties

		/// <summary>
		/// Gets the node's <see cref="AstType" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.DcmDefine;

		/// <summary>
		/// Returns one child node by its index, filling the given location (if
		/// possible), and returning the next unconsumed index.
		/// </summary>
		/// <param name="index">The index of the node to return.</param>
		/// <param name="slot">The <see cref="Slot" /> whose location we wish to
		/// fill.</param>
		/// <exception cref="ArgumentException">Index out of bounds.</exception>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order matches the field order and the serialization order. SlotCount must stay
			// equal to the number of cases.
			switch (index)
			{
				case 0: return slot.Fill(Define);
				case 1: return Kind.Fill(ref slot);
				case 2: return slot.Fill(Name);
				case 3: return Signature.Fill(ref slot);
				case 4: return Clauses.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of child slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Gets the language services of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion Public Properties

		#region Protected Methods

		/// <summary>
		/// Returns a new <see cref="SfDcmDefine" /> whose children are replaced as
		/// given by the replacer context.
		/// </summary>
		/// <param name="ctx">The replacer context.</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Creates a fresh node from the replaced children. Unlike Copy, this does not record
			// the new node with a copy tracker.
			return SfEmit.Instance.CreateDcmDefine(
				ctx.Apply<SqlIdent>(Define),
				ctx.Apply<SqlIdent>(Kind),
				ctx.Apply<SqlName>(Name),
				ctx.Apply<SfDcmSignature>(Signature),
				ctx.Apply<SfDcmClause>(Clauses));
		}

		#endregion Protected Methods
	}
}
