/*
 * Represents a collation option in the syntax tree as three child tokens: a keyword, an operator
 * and the collation value keyword. The internal constructors reject null children before storing
 * them. The protected constructor that takes a filler int stores them unchecked, and the
 * serializer uses it to rebuild nodes. Tree code reads the children through GetSlot and SlotCount,
 * and Copy and Replace rebuild nodes through the TdEmit emitter. The nested Builder lets callers
 * change only the collation value, either by copying an existing node or by asking the emitter for
 * a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    public class TdCollation : TdOption
    {
        public readonly SqlKeyword Collation;
        public readonly SqlOperator Equal;
        public readonly TdCollationValueKeyword CollationSequence;
        public const string NodeName = "Collation";
        /// <summary>
        /// Returned by Serializer.Key to tag this node type when it is serialized.
        /// </summary>
        private const long uniqueKey = 639276723624396817L;

        /// <summary>
        /// Validation runs inside the constructor initializer. MemberValidation either throws or
        /// returns true, so the ternary always passes collation through unchanged before the filler
        /// overload stores the children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollation(SqlKeyword collation, SqlOperator equal, TdCollationValueKeyword collationSequence)
            : this((MemberValidation(collation, equal, collationSequence) ? collation : null), equal, collationSequence, 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and reports only the first null one. For
        /// example, with Equal and CollationSequence both null, the exception's parameter name is
        /// "Equal".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword collation, SqlOperator equal, TdCollationValueKeyword collationSequence)
        {
            var nullMember = collation == null ? "Collation" :
                                  equal == null ? "Equal" :
                                  collationSequence == null ? "CollationSequence" :
                                  default(string);
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdCollation must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children with no null check. The unused int exists only to set this overload
        /// apart from the validating internal one with the same three parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollation(SqlKeyword collation, SqlOperator equal, TdCollationValueKeyword collationSequence, int __filler) 
            : base(0)
        {
            this.Collation = collation;
            this.Equal = equal;
            this.CollationSequence = collationSequence;
        }
    
        /// <summary>
        /// Validates like the first constructor, then records the source location and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollation(SqlKeyword collation, SqlOperator equal, TdCollationValueKeyword collationSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(collation, equal, collationSequence) ? collation : null), equal, collationSequence)
        {
    
        }

        [ExcludeFromCodeCoverage]
        protected TdCollation(ref LocationInfo locationInfo, SqlKeyword collation, SqlOperator equal, TdCollationValueKeyword collationSequence)
            : base(ref locationInfo, false)
        {
            this.Collation = collation;
            this.Equal = equal;
            this.CollationSequence = collationSequence;
        }
        [ExcludeFromCodeCoverage]
        protected TdCollation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollation(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }
        /// <summary>
        /// Builds an error node with no children at the given location, always passing isError
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdCollation(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.Collation; } }

        /// <summary>
        /// Maps a child index to a slot: 0 is the keyword, 1 the operator and 2 the collation
        /// value. The cases must stay in step with SlotCount, which is 3; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Collation);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.CollationSequence);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lets shared tree code obtain error nodes and builders for this type without knowing its
        /// constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdCollation, TdCollation.Builder>
        {
            protected override TdCollation CreateErrorNode(ref LocationInfo location)
            {
                return new TdCollation(ref location);
            }

            protected override TdCollation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCollation(text);
            }

            public override Builder CreateBuilder(TdCollation node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory;

        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCollation, TdCollation.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Reuses Collation and Equal from this node. A null collationSequence means "keep the
        /// current one", so Copy cannot clear the value. TrackCopy links the new node to this one
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCollation Copy(TdCollationValueKeyword collationSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = TdEmit.Instance.CreateCollation(Collation, Equal, collationSequence == null ? CollationSequence : collationSequence);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Runs each child through the replacer context and rebuilds the node with the emitter, so
        /// a replacement in any child yields a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollation(ctx.Apply<SqlKeyword>(this.Collation), ctx.Apply<SqlOperator>(this.Equal), ctx.Apply<TdCollationValueKeyword>(this.CollationSequence));

        }

        /// <summary>
        /// Exported through MEF as a serializer delegate so that the serialization layer can
        /// discover it.
        /// </summary>
        [
            ExcludeFromCodeCoverage,
            Export(typeof(ISerializerDelegate))
        ]
        internal class Serializer : CompoundSerializer<TdCollation>
        {
            public override long Key { get { return TdCollation.uniqueKey; } }

            /// <summary>
            /// The write order Collation, Equal, CollationSequence must match the read order in
            /// CreateObject. C# evaluates the three ctx.Read() arguments left to right, so they
            /// line up.
            /// </summary>
            protected override void WriteChildren(TdCollation node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Collation);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<TdCollationValueKeyword>(node.CollationSequence);
            }

            protected override TdCollation CreateObject(SerializerContext ctx)
            {
                return new TdCollation((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdCollationValueKeyword)ctx.Read(), 0);
            

            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCollation>
        {
            /// <summary>
            /// Only the collation value is editable. On copy, the keyword and operator come from
            /// Origin.
            /// </summary>
            private TdCollationValueKeyword collationSequence;
			
            public Builder(TdCollation origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    collationSequence = origin.CollationSequence;
                }
            }

            public override int TypeId { get { return TdConstants.Collation; } }
        

            public TdCollationValueKeyword CollationSequence
            {
                get { return this.collationSequence; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null value
                    // later tells Copy to keep the origin's value.
                    if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "CollationSequence value can't be null.");
                    this.collationSequence = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy that carries the builder's value. Otherwise the
            /// emitter builds a fresh node with the collected comments. If the emitter throws
            /// ArgumentNullException, it is converted into the base class's missing-member
            /// exception.
            /// </summary>
            protected override TdCollation BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(collationSequence, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.Collation(collationSequence, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            
        }
    }
}
