/*
 * Represents a MAXEXTENTS storage-clause item as a tree node with two children: the keyword, and a
 * value that is either a literal or a keyword. Nodes come from validating constructors, from the
 * serializer's unchecked constructor, or from the error-node constructors that NodeFactory calls.
 * GetSlot and SlotCount expose the children in a fixed order, and WriteChildren and CreateObject
 * follow that same order. Copy and Replace create new nodes through OraEmit instead of changing
 * fields. Builder either copies an origin node with a changed value or emits a fresh node, and it
 * turns missing-member failures into its own exception.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraMaxextents : OraStorageClauseItem
	{
		public readonly OraKeyword Maxextents;
		/// <summary>
		/// Holds a SqlLiteral or an OraKeyword. A Choice whose Value is null counts as missing
		/// during validation, and a Choice whose Kind is 0 counts as not supplied in Copy.
		/// </summary>
		public readonly Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> IntegerOrKeyword;

		#region Name
		public const string NodeName = "Maxextents";
		#endregion

		#region Constructors
		/// <summary>
		/// MemberValidation runs inside the chained call, so it throws before the base constructor
		/// does anything. When it returns, it returns true, so maxextents is passed on unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMaxextents(OraKeyword maxextents, Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword)
			: this(MemberValidation(maxextents, integerOrKeyword) ? maxextents : null, integerOrKeyword, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword maxextents, Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword)
		{
			// The keyword is tested first, so if both are null the exception names only NodeName.
			var member = maxextents == null ? NodeName : integerOrKeyword.Value == null ? "IntegerOrKeyword" : null;

			if (member != null)
			{
				 throw new ArgumentNullException(member,"OraMaxextents must not contain null members.");
			}
			
			return true;
		}

		/// <summary>
		/// Performs no validation. The trailing 0 only selects this overload, and CreateObject uses
		/// it, so children read from a stream are not checked again.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaxextents(OraKeyword maxextents, Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword, int __filler )
			: base(                     0)
		{
			Maxextents = maxextents;
			IntegerOrKeyword = integerOrKeyword;
		}

		/// <summary>
		/// Applies the same null checks as the first constructor, and also hands locationInfo to
		/// the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMaxextents(OraKeyword maxextents, Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(maxextents, integerOrKeyword) ? maxextents : null, integerOrKeyword) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaxextents(ref LocationInfo locationInfo, OraKeyword maxextents, Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword)
			: base(ref locationInfo, false)
		{
			Maxextents = maxextents;
			IntegerOrKeyword = integerOrKeyword;
		}

		/// <summary>
		/// The constructors without children below create error nodes or wrap plain text, and they
		/// leave both fields at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaxextents(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMaxextents(Sequence<PlainAtom> text)
			: base( text) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMaxextents(ref LocationInfo locationInfo)
			: base( ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaxextents(PlainAtom node) : base(node) { }

		#endregion

		#region Node properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.Maxextents; } }

		#endregion
		#region Children access methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// offset goes up by one before each test, so index 0 yields Maxextents and index 1
			// yields IntegerOrKeyword. Adding a child means adding a test here and raising
			// SlotCount.
			var offset = -1;
			if (index == ++offset)
				return slot.Fill(Maxextents);
            if (index == ++offset)
				return IntegerOrKeyword.Fill(ref slot);

			// Reached by any index other than 0 or 1, including negative ones.
			throw new ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {return   2; }
		}
		#endregion

		#region Static

		private static NodeFactory factory;
		/// <summary>
		/// Key reported by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723778401383L;
		/// <summary>
		/// The NodeFactory is created on the first read of this property and reused after that.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraMaxextents, Builder> Factory { get { return factory ?? ( factory = new NodeFactory()); } }


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraMaxextents Copy(
Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default argument has Kind 0 and keeps the current value. For example, Copy() gives
			// a new node with the same two children, while passing a literal choice replaces only
			// the second child. The keyword is reused in every case.
			var retVal = OraEmit.Instance.CreateMaxextents(Maxextents, integerOrKeyword.Kind == 0 ? IntegerOrKeyword : integerOrKeyword);
			TrackCopy(retVal, trackerTokenSource);
			return retVal;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to each child, including the keyword, and rebuilds through the
			// same OraEmit method that Copy uses.
			return OraEmit.Instance.CreateMaxextents(ctx.Apply(Maxextents), ctx.Apply(IntegerOrKeyword));
		}
		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMaxextents, Builder>
		{
			protected override OraMaxextents CreateErrorNode(ref LocationInfo location) { return new OraMaxextents( ref location); }
			protected override OraMaxextents CreateErrorNode(Sequence<PlainAtom> text) { return new OraMaxextents( text); }
			public override Builder CreateBuilder(OraMaxextents node) { return new Builder( node); }
		}
		#endregion
		#region Serialification
		/// <summary>
		/// The Export attribute publishes this class as an ISerializerDelegate for MEF composition.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraMaxextents>
		{
			#region Methods

			protected override void WriteChildren(OraMaxextents node, SerializerContext ctx)
			{
				// The keyword is written first and the choice then serializes itself. CreateObject
				// reads them back in that order.
				ctx.Write(node.Maxextents);
				node.IntegerOrKeyword.Serialize(ctx);
			}

			protected override OraMaxextents CreateObject(SerializerContext ctx)
				=> new OraMaxextents((OraKeyword)ctx.Read(), Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword>.Read(ctx), 0);
			#endregion

			#region Properties

			public override long Key { get { return uniqueKey; } }
			#endregion
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMaxextents>
		{
			#region Members

			/// <summary>
			/// Holds the origin's value or the last assigned value. BuildImpl uses it directly only
			/// while no choice builder exists.
			/// </summary>
			Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeyword;
			ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> integerOrKeywordBuilder;
			#endregion

			#region Constructors



			public Builder(OraMaxextents origin = null) : base(origin) {
				if (origin != null) {
					integerOrKeyword = origin.IntegerOrKeyword;
				}
			}
			#endregion

			#region Properties

			public override int TypeId { get { return OraConstants.Maxextents; } }
			public ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> IntegerOrKeywordBuilder
			{
				// Created from the current value on first read. Once it exists, BuildImpl builds
				// from it and stores the result back in integerOrKeyword.
				get { return integerOrKeywordBuilder ?? (integerOrKeywordBuilder = CreateChoiceBuilder(integerOrKeyword)); }
			}
			public Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword> IntegerOrKeyword { 
				get { return integerOrKeyword; } 
				set { 
					// A null Value is rejected only for a fresh builder. With an origin present,
					// it is stored and later handed to Copy.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "IntegerOrKeyword value can't be null.");

					integerOrKeyword = value; 
					SetModified ();
					// Dropping the choice builder makes BuildImpl use the value just assigned
					// rather than an older builder.
					integerOrKeywordBuilder = null;
				} 
			}
			#endregion

			#region Methods

			#region Build

			protected override OraMaxextents BuildImpl()
			{
				if (Origin != null)
				{
					// Copies the origin, so its keyword is kept and only the built or assigned
					// choice changes.
					return Origin.Copy(integerOrKeywordBuilder != null ? integerOrKeyword = integerOrKeywordBuilder.Build() : integerOrKeyword, this.CopyTrackerToken);
				}
				else 
				{
					try
					{
						// Only the choice and the builder's Comments are passed here; no keyword
						// is supplied.
						return OraEmit.Instance.Maxextents(integerOrKeywordBuilder != null ? integerOrKeyword = integerOrKeywordBuilder.Build() : integerOrKeyword, Comments);
					}
                    catch (ArgumentNullException ex)
					{
						// An ArgumentNullException raised during emission is rethrown as the
						// builder's missing-member exception.
						throw GetMissingMemberException (ex);
					}
				}
			}
			#endregion

			#endregion
		}
		#endregion
		#endregion
	}
}
