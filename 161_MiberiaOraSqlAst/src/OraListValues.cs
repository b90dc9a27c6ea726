/*
 * Represents a comma-separated list of list-value specifications as an immutable syntax-tree node
 * with a single required member. The internal constructors reject a null sequence before chaining
 * to protected constructors that only assign it. The serializer and error paths use the protected
 * and error constructors directly. The nested Builder holds either a plain sequence or a lazily
 * made sequence builder, and produces the node by copying its origin or through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    [ExcludeFromCodeCoverage]
public class OraListValues : OraCompound
    {
        /// <summary>
        /// The only slot, index 0; separators sit with the specifications in one sequence.
        /// </summary>
        public readonly Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> Values;

        #region Factory
        
        public const string NodeName = "ListValues";


        #endregion

        /// <summary>
        /// MemberValidation runs in the argument list, so a null sequence throws
        /// ArgumentNullException naming "Values" before the field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListValues(
            Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values
        )
          : this(
              MemberValidation(values) ? values : null,
              0
            )
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values
        ){
            string failedArg = values == null ? "Values" :
                        null;
            if( failedArg != null ) {
                throw new ArgumentNullException(failedArg, "OraListValues must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unvalidated; the int only separates this signature from the validating constructor. The
        /// Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraListValues(
            Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values,
            int __filler
        )
          : base(0)
        {
            Values = values;
        }

        /// <summary>
        /// Validates, then chains to the location-aware constructor, which passes false as the base
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListValues(
            Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values,
            ref LocationInfo locationInfo
        )
        : this(
            ref locationInfo,
            MemberValidation(values) ? values : null
            )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraListValues(
            ref LocationInfo locationInfo,
            Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values
        )
          : base(ref locationInfo, false)
        {
            Values = values;
        }

        [ExcludeFromCodeCoverage]
        protected OraListValues(
            ref LocationInfo locationInfo,
            bool isError
        )
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraListValues(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node: the base error flag is true and Values stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraListValues(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraListValues(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ListValues;

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                
                case 0:
                    return Values.Fill(ref slot);
                
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #region NodeFactory

        [ExcludeFromCodeCoverage]
        public static Factory<OraListValues, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passing null keeps the current Values, so a copy cannot clear it; the result is
        /// registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraListValues Copy(
            Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            OraListValues copy = OraEmit.Instance.CreateListValues(values ?? Values);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to the whole sequence at once; unlike Copy, no TrackCopy follows.
            return OraEmit.Instance.CreateListValues(ctx.Apply<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma>(Values));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraListValues, Builder>
        {
            protected override OraListValues CreateErrorNode(ref LocationInfo location)
            {
                return new OraListValues(ref location);
            }

            protected override OraListValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraListValues(text);
            }

            public override Builder CreateBuilder(OraListValues node)
            {
                return new Builder(node);
            }
        }
        
        private static NodeFactory factory = null;
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraListValues>
        {

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraListValues node, SerializerContext ctx)
            {
                node.Values.Serialize(ctx);
            }

            protected override OraListValues CreateObject(SerializerContext ctx)
            {
                // Reads back the single sequence WriteChildren wrote, through the protected
                // constructor that skips MemberValidation.
                return new OraListValues(Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }
        private const long uniqueKey = 639276723778833794;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraListValues>
        {
            /// <summary>
            /// Seeded from origin; at build time it is used only while valuesBuilder is null.
            /// </summary>
            private Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> values;
            private SequenceBuilder<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> valuesBuilder;

            public Builder(OraListValues origin = null) : base(origin)
            {
                // The following code will be executed only if origin is not null
                if(origin != null) {
                    this.values = origin.Values;
                }
            }
            
            public override int TypeId => OraConstants.ListValues;
            
            /// <summary>
            /// Created on first access from the current values and kept until Values is set again.
            /// </summary>
            public SequenceBuilder<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> ValuesBuilder {
                get {
                    return valuesBuilder ?? ( valuesBuilder = 
                        CreateSequenceBuilder<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma>(values));
                }
            }
            public Sequence<OraListValuesSpecification, Miberia.AnsiSql.AST.SqlComma> Values {
                get {
                    return values;
                }
                // Setting a sequence discards any sequence builder, so edits made through
                // ValuesBuilder are dropped. For example, if Values is set to s1, ValuesBuilder is
                // edited and Values is then set to s2, the build uses s2.
                set {
                    values = value;
                    SetModified();
                    valuesBuilder = null;
                }
            }

            /// <summary>
            /// A sequence builder, once created, wins over the plain sequence even if it was only
            /// read and never edited. With an origin, the result goes through Copy, where a null
            /// sequence falls back to the origin's Values.
            /// </summary>
            protected override OraListValues BuildImpl()
            {
                if(Origin != null) {
                    return Origin.Copy(

                        this.valuesBuilder?.Build() ?? this.values, 
                        base.CopyTrackerToken
                        );
                }

                // Turns an ArgumentNullException from OraEmit into the builder's missing-member
                // exception; the origin path is not wrapped.
                try {
                    return OraEmit.Instance.ListValues(

                        this.valuesBuilder?.Build() ?? this.values
                    );
                }
                catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
