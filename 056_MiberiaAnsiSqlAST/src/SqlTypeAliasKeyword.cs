/*
 * Represents a data type alias keyword as an atom node whose keyword kind comes from a
 * SqlTypeAlias value. Instances are made through SqlEmit, including by the implicit conversion
 * from SqlTypeAlias. The nested Serializer recreates a node from an empty instance and reports
 * uniqueKey as its Key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// Data type alias keyword
	/// </summary>
	public class SqlTypeAliasKeyword : SqlTypeAliasKeywordBase {
		#region Private Fields

		private const long uniqueKey = 639276723486653350L;

		#endregion

		#region Constructors

		protected SqlTypeAliasKeyword() {
		}

		/// <summary>
		/// The alias kind reaches the base as a Keyword through a plain enum cast, which keeps its
		/// underlying numeric value.
		/// </summary>
		internal SqlTypeAliasKeyword(SqlTypeAlias kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		internal SqlTypeAliasKeyword(string text, SqlTypeAlias kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Lets a SqlTypeAlias value be used wherever this keyword is expected; the node comes from
		/// SqlEmit.Instance, not from a constructor.
		/// </summary>
		public static implicit operator SqlTypeAliasKeyword(SqlTypeAlias kind)
		{
			return SqlEmit.Instance.TypeAliasKeyword(kind);
		}
		#endregion Constructors

		#region Overridden properties

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.TypeAliasKeyword; }
		}

		#endregion Overridden properties

		#region PLUMBING

		/// <summary>
		/// Assigned once, when the type is initialized, so every instance reports the same index
		/// through NodeIndex.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get { return nodeIndex; }
		}
		#endregion

		#region Serializer

		/// <exclude/>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<SqlTypeAliasKeyword> {
			protected override SqlTypeAliasKeyword CreateObject(SerializerContext ctx)
			{
				return new SqlTypeAliasKeyword();
			}
			
			public override long Key {
				get { return uniqueKey; }
			}
		}
		#endregion
	}
}
