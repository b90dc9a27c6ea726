/*
 * Holds a keyword, a left punctuator, a comma-separated expression sequence and a right punctuator
 * as one node. The internal constructors reject any null member, while the filler constructor used
 * when deserializing does not check. The expression list is the only child handled as a Sequence,
 * so GetSlot, the serializer and Replace each use sequence-specific calls for it. The nested
 * Builder lets callers edit just that list, by assignment or through a lazily created sequence
 * builder. BuildImpl then folds that edit into a copy of the origin or into a freshly emitted
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql;


//<code>
namespace Miberia.T12Data.Sql.Ast
{
	[ExcludeFromCodeCoverage]
    public class TdXmlAttributes: SqlCompound, IT12DataAst, ISqlPreArgument
    {
		public readonly TdKeyword XmlAttributes;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlExpr, SqlComma> AttributesElement;
		public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Validation runs before the constructor chains and either throws or returns true, so
        /// xmlAttributes always reaches the filler constructor unchanged.
        /// </summary>
        internal TdXmlAttributes(TdKeyword xmlAttributes, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> attributesElement, SqlPunctuator rpar): 
            this ( MemberValidation( xmlAttributes, lpar, attributesElement, rpar) ? xmlAttributes : null, lpar, attributesElement, rpar, 0){}

        private static bool MemberValidation(TdKeyword xmlAttributes, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> attributesElement, SqlPunctuator rpar) {
		    // The first null in declaration order wins: with lpar and rpar both null, the
		    // exception names Lpar.
		    string nullMember = (xmlAttributes == null) ? nameof(XmlAttributes)
		    : (lpar == null) ? nameof(Lpar)
		    : (attributesElement == null) ? nameof(AttributesElement)
		    : (rpar == null) ? nameof(Rpar)
		    : null;
		    if(nullMember != null) throw new ArgumentNullException(nullMember, "TdXmlAttributes must not contain null members.");
		    return true;
	    }

	    /// <summary>
	    /// This constructor skips MemberValidation; CreateObject relies on it to rebuild a node
	    /// from stored children.
	    /// </summary>
	    protected TdXmlAttributes(TdKeyword xmlAttributes, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> attributesElement, SqlPunctuator rpar, int __filler):
		    base(0) {
		    _ = TdXmlAttributes.InitToken;
		    this.XmlAttributes = xmlAttributes;
		    this.Lpar = lpar;
		    this.AttributesElement = attributesElement;
		    this.Rpar = rpar;
	    }

	    internal TdXmlAttributes(TdKeyword xmlAttributes, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> attributesElement, SqlPunctuator rpar, ref LocationInfo locationInfo): 
		    this (ref locationInfo, MemberValidation( xmlAttributes, lpar, attributesElement, rpar) ? xmlAttributes : null, lpar, attributesElement, rpar) { }

	    /// <summary>
	    /// Passing isError: false marks the node as well formed, unlike the location-only
	    /// constructor, which passes true.
	    /// </summary>
	    protected TdXmlAttributes(ref LocationInfo locationInfo, TdKeyword xmlAttributes, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> attributesElement, SqlPunctuator rpar):
		    base(ref locationInfo, isError: false) {
		    _ = TdXmlAttributes.InitToken;
		    this.XmlAttributes = xmlAttributes;
		    this.Lpar = lpar;
		    this.AttributesElement = attributesElement;
		    this.Rpar = rpar;
	    }

	    protected TdXmlAttributes(ref LocationInfo locationInfo, bool isError):
		    base(ref locationInfo, isError) {
		    _ = TdXmlAttributes.InitToken;
	    }

    	protected internal TdXmlAttributes(Sequence<PlainAtom> text):
	    	base(text) {
		    _ = TdXmlAttributes.InitToken;
	    }

	    protected internal TdXmlAttributes(ref LocationInfo locationInfo):
        	base(ref locationInfo, true) {
		    _ = TdXmlAttributes.InitToken;
        }

	    protected TdXmlAttributes(PlainAtom node):
	    	base(node) {
		    _ = TdXmlAttributes.InitToken;
	    }

	    public const string NodeName = "XmlAttributes";
	    protected override int AstType { get { return TdConstants.XmlAttributes; } }

    	protected override int GetSlot(int index, ref Slot slot) {
	  		switch(index) {
				case 0: return slot.Fill(this.XmlAttributes);
				case 1: return slot.Fill(this.Lpar);
				// The sequence's own Fill handles this slot, while the keyword and punctuators use
				// slot.Fill; SlotCount stays 4 however long the list is.
				case 2: return this.AttributesElement.Fill(ref slot);
				case 3: return slot.Fill(this.Rpar);
				default: throw new ArgumentException("Index out of bounds");
	  	   }
	    }

        protected override int SlotCount { get { return 4; } }

		private static readonly Nil InitToken;

		private const long uniqueKey = 639276723624355894L;

		static TdXmlAttributes() {
			InitToken = TdLanguageServices.InitToken;
		}

		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

		private static NodeFactory factory;
		public static Factory<TdXmlAttributes, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		private class NodeFactory : Factory<TdXmlAttributes, Builder> 
		{
			protected override TdXmlAttributes CreateErrorNode(ref LocationInfo location) { 			
				return new TdXmlAttributes(ref location); 
			}

			protected override TdXmlAttributes CreateErrorNode(Sequence<PlainAtom> text) { 
				return new TdXmlAttributes(text); 
			}

			public override Builder CreateBuilder(TdXmlAttributes node) {
				return new Builder(node);
			}
		}

#region Serialization
        [ExcludeFromCodeCoverage, Export(typeof (ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdXmlAttributes> 
		{
            public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdXmlAttributes node, SerializerContext ctx) {
		       ctx.Write(node.XmlAttributes);
		       ctx.Write(node.Lpar);
				// The sequence writes itself, so CreateObject must read it back with Sequence.Read
				// at the same position, between the two punctuators.
				node.AttributesElement.Serialize(ctx);
                ctx.Write(node.Rpar);
			}

			protected override TdXmlAttributes CreateObject(SerializerContext ctx) { 
				// Arguments are evaluated left to right, which matches the write order of keyword,
				// Lpar, list and Rpar.
				return new TdXmlAttributes((TdKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
#endregion

        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdXmlAttributes>
		{
			public Builder(TdXmlAttributes origin = null) : base(origin) {
			    // Seeding the list from the origin lets BuildImpl pass the unchanged list when no
			    // edit was made.
			    if (origin != null) {                    
					this.attributesElement = origin.AttributesElement;
                }
            }

			public override int TypeId { get { return TdConstants.XmlAttributes; } }

			private Sequence<SqlExpr, SqlComma> attributesElement;
			private SequenceBuilder<SqlExpr, SqlComma> attributesElementBuilder;
            public SequenceBuilder<SqlExpr, SqlComma> AttributesElementBuilder {
			 	get {
			 		// The sequence builder is built on first access from the current
			 		// attributesElement, so edits made through it start from the origin's list.
			 		return attributesElementBuilder ?? (attributesElementBuilder = CreateSequenceBuilder(attributesElement));
				}
            }

            public Sequence<SqlExpr, SqlComma> AttributesElement {
                get { return this.attributesElement; }
                // Dropping the cached sequence builder makes the assigned sequence win in
                // BuildImpl; otherwise a builder opened earlier would override it.
                set { this.attributesElement = value; this.SetModified(); this.attributesElementBuilder = null; }
            }

		    protected override TdXmlAttributes BuildImpl() { 
		    	// If a sequence builder was opened, its result takes precedence over the stored
		    	// list. Only the list changes in the origin copy; the keyword and punctuators come
		    	// from the origin. Example: reading new Builder(node).AttributesElementBuilder and
		    	// then calling Build gives a copy whose list is that builder's output.
		    	if(this.Origin != null) return this.Origin.Copy(attributesElementBuilder?.Build() ?? this.attributesElement, this.CopyTrackerToken);
		    	try {  
            		// Without an origin, only the list and the comments are handed to TdEmit; any
            		// ArgumentNullException from it is rethrown through GetMissingMemberException.
            		return TdEmit.Instance.XmlAttributes(attributesElementBuilder?.Build() ?? this.attributesElement, Comments);
            	}
		    	catch (System.ArgumentNullException e) {
		    		throw base.GetMissingMemberException(e);
		    	}
			}
        }

		public TdXmlAttributes Copy(Sequence<SqlExpr, SqlComma> attributesElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current list, so calling Copy() with no arguments passes
            // all four current children unchanged.
            var node = TdEmit.Instance.CreateXmlAttributes(XmlAttributes, Lpar, attributesElement ?? AttributesElement, Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		protected override Compound Replace(ReplacerContext ctx)
		{
			// Uses the two-type-argument Apply overload for the sequence and the
			// single-type-argument one for the keyword and punctuators.
			return TdEmit.Instance.CreateXmlAttributes(ctx.Apply<TdKeyword>(XmlAttributes), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr, SqlComma>(AttributesElement), ctx.Apply<SqlPunctuator>(Rpar));
		}
    }
}
//</code>
