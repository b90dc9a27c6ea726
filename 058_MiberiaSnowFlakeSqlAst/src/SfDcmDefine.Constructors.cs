namespace Miberia.SnowFlake.Sql.Ast
{
	#region Using Directives

	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using System;

	#endregion Using Directives

	/// <content>
	/// Contains the serialization constructor and other protected/internal constructors.
	/// for <see cref="SfDcmDefine" />.
	/// </content>
	public partial class SfDcmDefine
	{
		#region Private/Internal Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SfDcmDefine" /> class for
		/// serialization.
		/// </summary>
		/// <param name="define">The <see cref="SqlIdent" />; or null to set the value to
		/// its default.</param>
		/// <param name="kind">The <see cref="Sequence{SqlIdent}" />; or null to set the
		/// value to its default.</param>
		/// <param name="name">The <see cref="SqlName" />; or null to set the value to its
		/// default.</param>
		/// <param name="signature">Optional. The <see cref="SfDcmSignature" />.</param>
		/// <param name="clauses">The <see cref="Sequence{SfDcmClause}" />; or null to set the
		/// value to its default.</param>
		/// <param name="__filler">Unused.</param>
		[ExcludeFromCodeCoverage]
		protected SfDcmDefine(
			SqlIdent define,
			Sequence<SqlIdent> kind,
			SqlName name,
			Option<SfDcmSignature> signature,
			Sequence<SfDcmClause> clauses,
			int __filler)
			: base(0)
		{
			// Reading the static field makes the static constructor run, so language services are
			// initialized before the instance is used.
			_ = InitToken;
			Define = define;
			Kind = kind;
			Name = name;
			Signature = signature;
			Clauses = clauses;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfDcmDefine" /> class with the
		/// given arguments.
		/// </summary>
		/// <param name="define">The <see cref="SqlIdent" />.</param>
		/// <param name="kind">The <see cref="Sequence{SqlIdent}" />.</param>
		/// <param name="name">The <see cref="SqlName" />.</param>
		/// <param name="signature">Optional. The <see cref="SfDcmSignature" />.</param>
		/// <param name="clauses">The <see cref="Sequence{SfDcmClause}" />.</param>
		[ExcludeFromCodeCoverage]
		internal SfDcmDefine(
			SqlIdent define,
			Sequence<SqlIdent> kind,
			SqlName name,
			Option<SfDcmSignature> signature,
			Sequence<SfDcmClause> clauses)
			: this((MemberValidation(define, kind, name, clauses)) ? define : null, kind, name, signature, clauses, 0)
		{
		}

		/// <summary>
		/// Checks that none of the required members is null.
		/// </summary>
		[ExcludeFromCodeCoverage]

		private static bool MemberValidation(
			SqlIdent define,
			Sequence<SqlIdent> kind,
			SqlName name,
			Sequence<SfDcmClause> clauses)
		{
			// Only the first null member is reported, checked in the order Define, Kind, Name,
			// Clauses. Signature is optional and never checked.
			string nullMember =
				((define == null) ? "Define" :
				(kind == null) ? "Kind" :
				(name == null) ? "Name" :
				(clauses == null) ? "Clauses" : null);

			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "SfDcmDefine must not contain null members.");

			// True is being returned to shorten length of constructor call.
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfDcmDefine" /> class from
		/// the given parameters.
		/// </summary>
		/// <param name="define">The <see cref="SqlIdent" />.</param>
		/// <param name="kind">The <see cref="Sequence{SqlIdent}" />.</param>
		/// <param name="name">The <see cref="SqlName" />.</param>
		/// <param name="signature">Optional. The <see cref="SfDcmSignature" />.</param>
		/// <param name="clauses">The <see cref="Sequence{SfDcmClause}" />.</param>
		/// <param name="locationInfo">Location information captured from the parse.</param>
		[ExcludeFromCodeCoverage]
		internal SfDcmDefine(
			SqlIdent define,
			Sequence<SqlIdent> kind,
			SqlName name,
			Option<SfDcmSignature> signature,
			Sequence<SfDcmClause> clauses,
			ref LocationInfo locationInfo)
			// Evaluates MemberValidation() before any select constructor is called.
			: this(ref locationInfo, (MemberValidation(define, kind, name, clauses)) ? define : null, kind, name, signature, clauses)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfDcmDefine" /> class from
		/// the given parameters.
		/// </summary>
		/// <param name="locationInfo">Location information captured from the parse.</param>
		/// <param name="define">The <see cref="SqlIdent" />.</param>
		/// <param name="kind">The <see cref="Sequence{SqlIdent}" />.</param>
		/// <param name="name">The <see cref="SqlName" />.</param>
		/// <param name="signature">Optional. The <see cref="SfDcmSignature" />.</param>
		/// <param name="clauses">The <see cref="Sequence{SfDcmClause}" />.</param>
		[ExcludeFromCodeCoverage]
		protected SfDcmDefine(
			ref LocationInfo locationInfo,
			SqlIdent define,
			Sequence<SqlIdent> kind,
			SqlName name,
			Option<SfDcmSignature> signature,
			Sequence<SfDcmClause> clauses)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Define = define;
			Kind = kind;
			Name = name;
			Signature = signature;
			Clauses = clauses;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfDcmDefine" /> class from
		/// the given parameters.
		/// </summary>
		/// <param name="locationInfo">Location information captured from the parse.</param>
		/// <param name="isError">The error flag.</param>
		[ExcludeFromCodeCoverage]
		protected SfDcmDefine(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new erroneous instance of the <see cref="SfDcmDefine" />
		/// class from the given parameters.
		/// </summary>
		/// <param name="text">The sequence of recognized text.</param>
		[ExcludeFromCodeCoverage]
		protected internal SfDcmDefine(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new erroneous instance of the <see cref="SfDcmDefine" />
		/// class from the given parameters.
		/// </summary>
		/// <param name="locationInfo">The location information captured from the parse.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal SfDcmDefine(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new blank instance of the <see cref="SfDcmDefine" />.
		/// </summary>
		/// <param name="node">The <see cref="PlainAtom" />.</param>
		[ExcludeFromCodeCoverage]
		protected SfDcmDefine(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion Private/Internal Constructors
	}
}
