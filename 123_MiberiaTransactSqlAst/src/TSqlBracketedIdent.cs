/*
 * TSqlBracketedIdent is an identifier atom whose Text keeps its square brackets, while GetText
 * returns the text with them removed. Only the EmitMetadata constructor runs ValidateIdentifier;
 * the AtomMetadata and parameterless constructors accept Text unchecked. The implicit conversions
 * go through TSqlEmit.BracketedIdent in one direction and through GetText in the other.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlBracketedIdent : SqlIdent
	{
        #region Serialization

        [Export(typeof(ISerializerDelegate))]
		private new class Serializer: Zenletia.Common.AST.Atom.Serializer<TSqlBracketedIdent>
		{
			protected override TSqlBracketedIdent CreateObject(SerializerContext ctx)
			{
				return new TSqlBracketedIdent();
			}
			public override long Key { get { return TSqlBracketedIdent.uniqueKey; } }
		}

		#endregion

		#region Node members

		#endregion

		internal TSqlBracketedIdent()
        {

        }

		internal TSqlBracketedIdent(string value, ref AtomMetadata md)
			: base(value, ref md)
		{
		}

		internal TSqlBracketedIdent(string value, ref EmitMetadata md)
			: base(ValidateIdentifier(value), ref md, false)
        {
		}
		protected override Atom.Flag Flags
        {
			get
            {
				return Atom.Flag.Bracketed;
            }
        }
		public static implicit operator TSqlBracketedIdent(string name)
		{
			return TSqlEmit.Instance.BracketedIdent(name);
		}
		public static implicit operator string(TSqlBracketedIdent ident)
		{
			return ident.GetText();
		}

		/// <summary>
		/// The loop counts up to three leading '[' characters, and the same number must close at
		/// the end. Example: "[[a]]" gives start 2 and checks one character ("a") for
		/// stray brackets. The length check runs before indexing, so one-character input returns
		/// false.
		/// </summary>
		public static bool IsValidBracketIdent(string ident)
		{
			// For "[a]]", start and close are both 1, and the inner scan over "a]" finds ']', so
			// the result is false. For "[[[[a]]]]", start stops at 3, and the inner "[a]" holds
			// brackets, so the result is false.
			int start = 0, end = ident.Length;
			while (start < end && start < 3 && ident[start] == '[') ++start;
			int close = 0;
			while (close < start && close < end && ident[end - 1 - close] == ']') ++close;
			return
				end >= 2 &&
				end >= start * 2 && close == start &&
				ident[0] == '[' && ident[end - 1] == ']' &&
				ident.IndexOfAny(new char[] {'[', ']' }, start, end - (start * 2)) < 0;
		}
		public override string GetText()
        {
			// Unlike validation, this counts every leading '[' with no cap at three; "[[a]]" gives
			// start 2 and Substring(2, 1) = "a".
			int start = 0;
			while (start < this.Text.Length && this.Text[start] == '[') ++start;
			return this.Text.Substring(start, Text.Length - (start * 2));
        }
		public override bool SEquals(IAst other)
        {
			TSqlBracketedIdent otherBracketedIdent = other as TSqlBracketedIdent;

			// Compares the raw Text, so "[a]" and "[[a]]" differ even though GetText gives "a" for
			// both.
			return otherBracketedIdent != null && otherBracketedIdent.Text.Equals(this.Text);
        }

		private static string ValidateIdentifier(string ident)
		{
			// The null and empty checks run first, because IsValidBracketIdent reads Length
			// without a null check.
			if (ident != null && ident.Length > 0 && IsValidBracketIdent(ident))
				return ident;
			else throw new ArgumentException($"'{ident}' is not a valid identifier");
		}

		[ ExcludeFromCodeCoverage ]
		protected override int AstType { get { return TSqlConstants.BracketedIdent; } }
		[ ExcludeFromCodeCoverage ]
		protected override int NodeIndex { get { return nodeIndex; } }
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723842743420;
	}

}
