using System;
using System.Globalization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents an identifier.
    /// </summary>
    [Category("Statement", true, false), 
      GrammarElement("CHARACTER CONSTANT EXPRESSION")]
    public class SqlIdent : SqlAtom, ISqlSynAtom
    {
        /// <summary>
        /// Each node type takes its own index once, when the type is first initialized; NodeIndex
        /// returns it for every instance.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static implicit operator SqlIdent(string name)
        {
            // Building goes through SqlEmit, so assigning a string runs the same construction path
            // as the emitter itself.
            return SqlEmit.Instance.Ident(name);
        }

        /// <summary>
        /// A null ident throws NullReferenceException here; it is not converted to a null string.
        /// </summary>
        public static implicit operator string(SqlIdent ident)
        {
            return ident.Text;
        }

		public static implicit operator SqlSimpleName(SqlIdent ident)
		{
			return SqlEmit.Instance.SimpleName(ident);
		}

		/// <summary>
		/// Serialization key for this node type. It must stay unique among the serializers and
		/// stable, or data written earlier will no longer map back to this type.
		/// </summary>
		private const long uniqueKey = 639276723486650407L;

		/// <summary>
		/// Protected, required.
		/// </summary>
		protected SqlIdent()
		{
		}

        /// <summary>
        /// A constructor invoked by the transform process to create replacement nodes.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="md"></param>
        public SqlIdent(string value, ref Zenletia.Common.AST.AtomMetadata md)
            : base(value, ref md)
        {
        }

		/// <summary>
		/// Only this constructor validates: an invalid value throws ArgumentException before the
		/// base constructor runs. The AtomMetadata and filler overloads accept any text.
		/// </summary>
		internal SqlIdent(string value, ref Zenletia.Common.AST.EmitMetadata md)
			: base(ValidateIdentifier(value), ref md)
		{
		}

		/// <summary>
		/// Internal constructor used by the untrusted emiter <see cref="SqlEmit_.Ident(string,Comments)"/>
		/// </summary>
		/// <param name="value"></param>
		/// <param name="md"></param>
		/// <param name="filler">Ignored.</param>
		protected SqlIdent(string value, ref Zenletia.Common.AST.EmitMetadata md, bool filler)
			: base(value, ref md)
		{
		}

		#region ISqlIdent Members

		/// <summary>
		/// Returns the raw text as stored, quotes included; subclasses may strip delimiters.
		/// </summary>
		public virtual string GetText()
		{
			return base.Text;
		}

        #endregion ISqlIdent Members

        /// <summary>
        /// Structural equality compares only type compatibility and exact, case-sensitive text;
        /// metadata and location are ignored.
        /// </summary>
        public override bool SEquals(Zenletia.Common.AST.IAst other)
        {
            SqlIdent ident = other as SqlIdent;
            return ident != null && ident.Text == this.Text;
        }

        #region Static API

        /// <summary>
        /// Returns True if ident is a valid sql identifier. This could be an alphanumeric 
        /// identifier or a quoted identifier.
        /// </summary>
        /// <param name="ident"></param>
        /// <returns></returns>
        public static bool IsValidIdentifier(string ident)
        {
            int length;
            // Null and empty strings fail at once, and so does an invalid first character.
            if (ident != null && (length = ident.Length) > 0 && ValidFirstLetter(ident[0])) 
			{
				// Spaces are allowed after the first character only when the identifier opens with
				// a double quote, e.g. "my col" passes but my col does not.
				bool allowSpace = ident[0].Equals('"');
                int i = 1;
                // Stops at the first character that is not allowed; the identifier is valid only
                // if the scan reaches the end.
                while (i < length && ValidNextLetter(ident[i], allowSpace))
                    i++;
                if (i == length)
                    return true;
            }
            return false;
        }

		private static string ValidateIdentifier(string ident)
		{
            if (IsValidIdentifier(ident))
                return ident;
            throw new ArgumentException("'" + ident + "' is not a valid identifier");
        }

        /// <summary>
        /// Tests whether char is a valid first letter for a sql identifier.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
		private static bool ValidFirstLetter(char c)
		{
			// These characters may open an identifier even though they are not letters, so quoted,
			// variable, wildcard and bracketed forms get through.
			if (c == '_' || c == '@' || c == '*' || c == '"' || c == '`' || c == '<')
				return true;

			// Digits and some punctuation are also accepted first, so "1abc" and "(x" count as
			// valid.
			return char.GetUnicodeCategory(c) switch
			{
				UnicodeCategory.UppercaseLetter or
				UnicodeCategory.LowercaseLetter or
				UnicodeCategory.TitlecaseLetter or
				UnicodeCategory.ModifierLetter or
				UnicodeCategory.OtherLetter or
				UnicodeCategory.DecimalDigitNumber or
				UnicodeCategory.LetterNumber or
				UnicodeCategory.CurrencySymbol or
				UnicodeCategory.OpenPunctuation or 
				UnicodeCategory.OtherPunctuation => true,
				_ => false,
			};
		}

		/// <summary>
		/// Tests whether char is a valid nonfirst letter for a sql identifier.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="allowSpace">Whether the next letter is allowed to be a space or not</param>
		/// <returns></returns>
		private static bool ValidNextLetter(char c, bool allowSpace)
        {
            // The when guard covers both Control and SpaceSeparator, so control characters such as
            // newlines are accepted only inside a double-quoted identifier.
            return char.GetUnicodeCategory(c) switch
            {
                UnicodeCategory.Control or
                UnicodeCategory.SpaceSeparator when allowSpace => true,
                UnicodeCategory.ClosePunctuation or
                UnicodeCategory.ConnectorPunctuation or
                UnicodeCategory.CurrencySymbol or
                UnicodeCategory.DashPunctuation or
                UnicodeCategory.DecimalDigitNumber or
                UnicodeCategory.FinalQuotePunctuation or
                UnicodeCategory.Format or
                UnicodeCategory.LetterNumber or
                UnicodeCategory.LowercaseLetter or
                UnicodeCategory.MathSymbol or
                UnicodeCategory.ModifierLetter or
                UnicodeCategory.ModifierSymbol or
                UnicodeCategory.NonSpacingMark or
                UnicodeCategory.OpenPunctuation or
                UnicodeCategory.OtherLetter or
                UnicodeCategory.OtherPunctuation or
                UnicodeCategory.SpacingCombiningMark or
                UnicodeCategory.TitlecaseLetter or
                UnicodeCategory.UppercaseLetter or
                UnicodeCategory.OtherSymbol or
                UnicodeCategory.OtherNumber => true,
                _ => false,
            };
        }
        #endregion


        #region Node hooks

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Ident;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Exported through MEF so the serializer registry finds it by its Key.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<SqlIdent>
        {
            protected override SqlIdent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the empty constructor; the serializer base sets the content afterwards.
                return new SqlIdent();
            }

            public override long Key => uniqueKey;
        }
        #endregion
	}
}
