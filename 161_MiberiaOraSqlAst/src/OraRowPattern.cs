/*
 * Defines an AST node that wraps exactly one OraRowPatternClause and can serve as a table factor
 * option. Nodes come from three places: the internal constructors, which reject a null element,
 * the serializer, which reads the element back through an unvalidated constructor, and the
 * Builder, which passes a built or stored element to OraEmit.Instance.RowPattern. Copy and Replace
 * never change this node; both return a new one made by OraEmit.Instance.CreateRowPattern. Generic
 * traversal reaches the single child through slot 0, and a lazily created NodeFactory supplies
 * error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
    {
    public class OraRowPattern : OraCompound, ISqlTableFactorOption
      {
        /// <summary>
        /// The only child; error nodes made from location info or text never assign it, so it stays
        /// null there.
        /// </summary>
        public readonly OraRowPatternClause Element;
        public const string NodeName = "RowPattern";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static OraRowPattern.NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780810500L;
        /// <summary>
        /// MemberValidation either returns true or throws, so the element always passes through
        /// unchanged, and the null check runs before any base constructor work; the 0 only selects
        /// the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRowPattern(OraRowPatternClause element)
          : this(OraRowPattern.MemberValidation(element) ? element : null, 0)
          {
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraRowPatternClause element)
          {
            // Holds the parameter name only when the element is missing, so the exception can name
            // it.
            string str = element == null ? "Element" : null;
            if (str != null)
              throw new ArgumentNullException(str, "OraRowPattern must not contain null members.");
            return true;
          }
        /// <summary>
        /// Unvalidated path; the serializer uses it, and the int parameter exists only to keep its
        /// signature apart from the internal constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraRowPattern(OraRowPatternClause element, int __filler)
          : base(0)
          {
            this.Element = element;
          }
        /// <summary>
        /// Same validation as the first constructor, for nodes carrying source location; the
        /// swapped parameter order picks the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRowPattern(OraRowPatternClause element, ref LocationInfo locationInfo)
          : this(ref locationInfo, OraRowPattern.MemberValidation(element) ? element : null)
          {
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraRowPattern(ref LocationInfo locationInfo, OraRowPatternClause element)
          : base(ref locationInfo, false)
          {
            this.Element = element;
          }
        /// <summary>
        /// Builds a node with an explicit error flag and no element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraRowPattern(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
          {
          }
        /// <summary>
        /// Error node built from raw text; NodeFactory uses it when recovery only has the token
        /// text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraRowPattern(Sequence<PlainAtom> text)
          : base(text)
          {
          }
        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for error nodes at a source
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraRowPattern(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
          {
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraRowPattern(PlainAtom node)
          : base(node)
          {
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
          {
            get
              {
                return OraConstants.RowPattern;
              }
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
          {
            // Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0)
              return slot.Fill((ICompound) this.Element);
            throw new ArgumentException("Index out of bounds");
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
          {
            get
              {
                return 1;
              }
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraRowPattern, OraRowPattern.Builder> Factory
          {
            get
              {
                if (OraRowPattern.factory == null)
                  OraRowPattern.factory = new OraRowPattern.NodeFactory();
                return OraRowPattern.factory;
              }
          }
        /// <summary>
        /// Every argument is forwarded to Element.Copy, because this node has no fields of its own
        /// to override; the result is wrapped in a new node and recorded with TrackCopy. Element
        /// must be set, so this cannot run on an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRowPattern Copy(
          Option<SqlWindowPartitionClause>? partitionBy = null,
          Option<SqlOrderBy>? orderBy = null,
          Option<OraRowPatternMeasures>? measures = null,
          Option<OraRowPatternRowsPerMatch>? rowsPerMatch = null,
          OraRowPatternPattern pattern = null,
          OraRowPatternDefine define = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
          {
            OraRowPattern oraRowPattern = OraEmit.Instance.CreateRowPattern(this.Element.Copy(partitionBy, orderBy, measures, rowsPerMatch, pattern, define, trackerTokenSource));
            this.TrackCopy(oraRowPattern, trackerTokenSource);
            return oraRowPattern;
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
          {
            // Lets the context rewrite the single child, then wraps the result in a new node.
            return OraEmit.Instance.CreateRowPattern(ctx.Apply<OraRowPatternClause>(this.Element));
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRowPattern, OraRowPattern.Builder>
          {
            protected override OraRowPattern CreateErrorNode(ref LocationInfo location)
              {
                return new OraRowPattern(ref location);
              }
            protected override OraRowPattern CreateErrorNode(Sequence<PlainAtom> text)
              {
                return new OraRowPattern(text);
              }
            public override OraRowPattern.Builder CreateBuilder(OraRowPattern node)
              {
                return new OraRowPattern.Builder(node);
              }
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : 
          Compound.CompoundSerializer<OraRowPattern>
          {
            public override long Key
              {
                get
                  {
                    return OraRowPattern.uniqueKey;
                  }
              }
            protected override void WriteChildren(
              OraRowPattern node,
              Zenletia.Common.Serialization.SerializerContext ctx)
              {
                ctx.Write<OraRowPatternClause>(node.Element);
              }
            protected override OraRowPattern CreateObject(
              Zenletia.Common.Serialization.SerializerContext ctx)
              {
                // Reads back the one child that WriteChildren wrote, in the same order, and skips
                // null validation by using the filler constructor.
                return new OraRowPattern((OraRowPatternClause) ctx.Read(), 0);
              }
          }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRowPattern>
          {
            private BaseBuilder.Member<OraRowPatternClause> element;
            /// <summary>
            /// Seeds the builder from an existing node; with a null origin the element member
            /// starts unset.
            /// </summary>
            public Builder(OraRowPattern origin = null)
              : base(origin)
              {
                if (origin == null)
                  return;
                this.element.Value = origin.Element;
              }
            public override int TypeId
              {
                get
                  {
                    return OraConstants.RowPattern;
                  }
              }
            public OraRowPatternClause Element
              {
                get
                  {
                    return this.element.Value;
                  }
                set
                  {
                    // The throw expression rejects null before SetValue runs, so the member never
                    // holds null through this setter.
                    this.element.SetValue(value ?? throw new ArgumentNullException(nameof(value),
                    "Element value can't be null."), this);
                  }
              }
            public TBuilder GetElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRowPatternClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
              {
                // Returns the builder already stored in the element member, or creates one there
                // through the given factory, so later edits go through it.
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraRowPatternClause, TNode, TBuilder>(factory, ref this.element);
              }
            public OraRowPatternClause.Builder GetElementBuilder()
              {
                return this.GetElementBuilder<OraRowPatternClause, OraRowPatternClause.Builder>(OraRowPatternClause.Factory);
              }
            /// <summary>
            /// Stores a child builder in place of a plain value; BuildImpl builds it when this
            /// builder is built.
            /// </summary>
            public void SetElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRowPatternClause
              {
                this.element.SetBuilder((IAstBuilder<OraRowPatternClause>)builder, this);
              }
            public MemberProxy<OraRowPatternClause> GetElementSlot()
              {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member rather than a copy.
                return BaseBuilder.CreateMemberProxy<OraRowPattern.Builder, OraRowPatternClause>(this, builder => ref builder.element);
              }
            protected override OraRowPattern BuildImpl()
              {
                try
                  {
                    // A child builder wins over a stored value: its Build result is used, and the
                    // stored Value is taken only when there is no builder or it builds null.
                    return OraEmit.Instance.RowPattern(((IBuilder<OraRowPatternClause>) this.element.Builder)?.Build() ?? this.element.Value);
                  }
                catch (ArgumentNullException ex)
                  {
                    // Turns an ArgumentNullException raised while building into this builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                  }
              }
          }
      }
    }
