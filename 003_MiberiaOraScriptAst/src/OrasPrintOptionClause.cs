/*
 * An immutable syntax-tree column-option node with a single child, the print keyword stored as
 * PrintOrNoPrint. Its internal constructors reject a null keyword, the error constructors leave it
 * null, and the Serializer writes and reads it as the only child. The nested Builder holds the
 * keyword. When it has an origin it builds through Copy, which keeps the origin's keyword if the
 * builder's value is null. Without an origin it calls OrasEmit.Instance.PrintOptionClause.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Script.Ast
{
	public class OrasPrintOptionClause : OrasColumnOption
	{
		public readonly OrasPrintKeyword PrintOrNoPrint;
		/// <summary>
		/// Name of Abstract Syntax Tree node OrasPrintOptionClause
		/// </summary>
		public new const string NodeName = "PrintOptionClause";
		/// <summary>
		/// Created lazily by the Factory getter and then reused.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// The Serializer exposes this as its Key to identify this node type.
		/// </summary>
		const long uniqueKey = 639276724017977236L;
		/// <summary>
		/// The validation runs in the constructor initializer, so a null keyword throws
		/// ArgumentNullException with "PrintOrNoPrint" as the parameter name before the object is
		/// set up.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasPrintOptionClause(OrasPrintKeyword printOrNoPrint) : this(MemberValidation(printOrNoPrint) ? printOrNoPrint : null, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OrasPrintKeyword printOrNoPrint)
		{
    		var errorMember = printOrNoPrint == null ? "PrintOrNoPrint" : null;
    		if (errorMember != null) {
    			throw new ArgumentNullException(errorMember, "OrasPrintOptionClause must not contain null members.");
    		}
    		return true;
		}
		/// <summary>
		/// This constructor does no null check, and the int parameter only tells the overloads
		/// apart; CreateObject in the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasPrintOptionClause(OrasPrintKeyword printOrNoPrint, int __filler) : base(0)
		{
			PrintOrNoPrint = printOrNoPrint;
		}
		[ExcludeFromCodeCoverage]
		internal OrasPrintOptionClause(OrasPrintKeyword printOrNoPrint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(printOrNoPrint) ? printOrNoPrint : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OrasPrintOptionClause(ref LocationInfo locationInfo, OrasPrintKeyword printOrNoPrint) : base(ref locationInfo, false)
		{
			PrintOrNoPrint = printOrNoPrint;
		}
		[ExcludeFromCodeCoverage]
		protected OrasPrintOptionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}
		[ExcludeFromCodeCoverage]
		protected internal OrasPrintOptionClause(Sequence<PlainAtom> text) : base(text)
        {
		}
		/// <summary>
		/// This builds an error node, and PrintOrNoPrint stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasPrintOptionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
		}
		[ExcludeFromCodeCoverage]
		protected OrasPrintOptionClause(PlainAtom node) : base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OrasConstants.PrintOptionClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The single slot at index 0 matches SlotCount 1, and any other index throws.
			switch (index) {
				case 0: return slot.Fill(PrintOrNoPrint);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		/// <summary>
		/// Provides access to the Factory for node OrasPrintOptionClause
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OrasPrintOptionClause, Builder> Factory
		{
    		get {
    			return factory ?? (factory = new NodeFactory());
    		}
		}
		[ExcludeFromCodeCoverage]
		public OrasPrintOptionClause Copy(OrasPrintKeyword printOrNoPrint = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep the current keyword", so passing null gives a copy with
			// the same PrintOrNoPrint.
			var copy = OrasEmit.Instance.CreatePrintOptionClause(printOrNoPrint == null ? PrintOrNoPrint : printOrNoPrint);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// This rebuilds the node from its keyword after the replacer context applies to it.
			return OrasEmit.Instance.CreatePrintOptionClause(ctx.Apply(PrintOrNoPrint));
		}
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<OrasPrintOptionClause, Builder>
		{
			protected override OrasPrintOptionClause CreateErrorNode(ref LocationInfo location)
			{
				return new OrasPrintOptionClause(ref location);
			}
			protected override OrasPrintOptionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OrasPrintOptionClause(text);
			}
			public override Builder CreateBuilder(OrasPrintOptionClause node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<OrasPrintOptionClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OrasPrintOptionClause node, SerializerContext ctx)
			{
				ctx.Write(node.PrintOrNoPrint);
			}
			protected override OrasPrintOptionClause CreateObject(SerializerContext ctx)
			{
				// The keyword is read back in the same single position WriteChildren wrote it.
				return new OrasPrintOptionClause((OrasPrintKeyword) ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OrasPrintOptionClause>
		{
			OrasPrintKeyword printOrNoPrint;
			/// <summary>
			/// With an origin, the builder starts from that node's keyword; without one, the field
			/// starts null until it is set.
			/// </summary>
			public Builder(OrasPrintOptionClause origin = null) : base(origin)
            {
            	if (origin != null) {
					printOrNoPrint = origin.PrintOrNoPrint;
            	}
			}
			public override int TypeId
			{
				get {
					return OrasConstants.PrintOptionClause;
				}
			}
			public OrasPrintKeyword PrintOrNoPrint
			{
	    		get {
	    			return printOrNoPrint;
	    		}
	    		set {
	    			// Null is allowed only when an origin exists, because BuildImpl then passes it
	    			// to Copy, which falls back to the origin's keyword. For example, setting null
	    			// on a builder made from an existing node builds a copy that still has that
	    			// node's keyword.
	    			if (Origin == null && value == null) {
	    				throw new ArgumentNullException("value", "PrintOrNoPrint value can't be null.");
	    			}
	    			printOrNoPrint = value;
	    			// This runs after every accepted assignment, even when the value is unchanged.
	    			SetModified();
	    		}
			}
			protected override OrasPrintOptionClause BuildImpl()
			{
				if (Origin != null) {
					// CopyTrackerToken is passed so TrackCopy can record the new node against the
					// builder's token.
					return Origin.Copy(printOrNoPrint, CopyTrackerToken);
				}
	    		try {
	    			// With no origin and no keyword set, a null argument here is expected to
	    			// surface as an ArgumentNullException, which is rethrown as the builder's
	    			// missing-member exception.
	    			return OrasEmit.Instance.PrintOptionClause(printOrNoPrint);
	    		} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
