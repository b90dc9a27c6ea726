using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Custom comment that best describes an EWI that breaks AST generation, therefore it contains specific reference
	/// to the exception that it caused.
	/// </summary>
	public class EwiBreakingComment : CustomComment
	{
		/// <summary>
		/// Text and location are stored by the CustomComment base.
		/// </summary>
		private EwiBreakingComment(string text, ref LocationInfo loc) : base(text, ref loc) { }

		EwiBreakingComment()
			: base() { }
		// Node type for EwiBreakingComment
		protected override int AstType { get { return 1073741832; } }

		/// <summary>
		/// The comment gets a default, empty location because it is not tied to source text.
		/// </summary>
		static public EwiBreakingComment New(string text)
		{
			var empty = new LocationInfo();
			return new EwiBreakingComment(text, ref empty);
		}

		/// <summary>
		/// Compares text only, so two comments at different locations are equal when their text
		/// matches.
		/// </summary>
		public override bool SEquals(IAst other)
		{
			var obj = other as EwiBreakingComment;
			return obj == null ? false : obj.Text.Equals(Text);
		}
	#region Serializer
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : CustomComment.Serializer<EwiBreakingComment>
		{
			/// <summary>
			/// Must stay the same so that serialized comments can be read back.
			/// </summary>
			public override long Key { get { return 638243191154848792L; } }
			protected override EwiBreakingComment CreateObject(SerializerContext ctx)
			{
				// The parameterless constructor is used here; this type sets no text during
				// CreateObject.
				return new EwiBreakingComment();
			}
		}
	#endregion
	}
}
