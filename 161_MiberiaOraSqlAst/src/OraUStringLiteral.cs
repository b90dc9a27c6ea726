/*
 * Defines the atom that carries a Unicode string literal's text and its kind. The kind is stored
 * here as a ushort, and SEquals compares it together with the text. A LiteralUnicodeValue converts
 * implicitly into such an atom, emitted through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the atomic textual unit of a Unicode string literal.
    /// </summary>
	public class OraUStringLiteral : SqlAtom, ISqlSynAtom, IAtomWithKind<LiteralKind>
	{
        static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Written only by SetKind, which truncates the int to 16 bits; Kind and IntKind read it
		/// back.
		/// </summary>
		private ushort kind;

		protected override Atom.Flag Flags { get { return Flag.Merge; } }
		/// <summary>
		/// Used by Serializer.CreateObject to make an empty instance.
		/// </summary>
		protected OraUStringLiteral() { }

		internal OraUStringLiteral(string value, LiteralKind kind, ref AtomMetadata md) : base(value, (int)kind, ref md) { }
		internal OraUStringLiteral(LiteralUnicodeValue value, ref EmitMetadata md) : base(value.Text, (int)value.Kind, ref md) { }

		/// <summary>
		/// C# applies at most one user-defined conversion, so a plain string needs an explicit
		/// LiteralUnicodeValue step before becoming an atom.
		/// </summary>
		public static implicit operator OraUStringLiteral(LiteralUnicodeValue value)
		{
			return OraEmit.Instance.UStringLiteral(value, default(Comments));
		}
		

        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.UStringLiteral; } }

        [ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

        [ExcludeFromCodeCoverage]
		public LiteralKind Kind { get { return (LiteralKind)kind; } }

		[ExcludeFromCodeCoverage]
		protected override int IntKind { get { return kind; } }

        [ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
        {
			kind = (ushort)value;
			return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
			// Only kind and text are compared; a null or a different type gives false.
			var at = other as OraUStringLiteral;
            return null != at && at.kind == kind && at.Text == this.Text;
        }


        [Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraUStringLiteral>
        {
            protected override OraUStringLiteral CreateObject(SerializerContext ctx) { return new OraUStringLiteral(); }
            public override long Key { get { return uniqueKey; } }
        }

        const long uniqueKey = 639276723781028466L;
    }
}
