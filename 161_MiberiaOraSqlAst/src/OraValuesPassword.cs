/*
 * Defines the immutable OraValuesPassword node, which holds a Values keyword and a SqlExpr Value,
 * both required. The internal constructors reject a null in either member and then delegate to
 * protected constructors that only assign the readonly fields. The error-node constructors set
 * neither field. GetSlot exposes the two children by index, and Copy and Replace produce new nodes
 * through OraEmit.Instance.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public partial class OraValuesPassword : OraCompound
    {
        #region Node
        #region NodeDefinition
        public readonly SqlKeyword Values;

        public readonly SqlExpr Value;

        public const string NodeName = "ValuesPassword";

        static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723780854345L;
        #endregion
        #region Constructors
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes values
        /// through. The conditional puts the null check ahead of the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraValuesPassword(SqlKeyword values, SqlExpr value)
            : this (MemberValidation(values, value) ? values : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword values, SqlExpr value)
        {
            // Values is checked first, so when both members are null the exception names Values.
            var nullMember = values == null ? "Values" : value == null ? "Value" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "OraValuesPassword must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only marks this overload, which skips validation and is the one the
        /// Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraValuesPassword(SqlKeyword values, SqlExpr value, int __filler)
            : base ( 0 )
        {
            this.Values = values;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal OraValuesPassword(SqlKeyword values, SqlExpr value, ref LocationInfo locationInfo)
            : this ( ref locationInfo, MemberValidation(values, value) ? values : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraValuesPassword(ref LocationInfo locationInfo, SqlKeyword values, SqlExpr value)
            : base (ref locationInfo, false)
        {
            this.Values = values;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected OraValuesPassword(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraValuesPassword(Sequence<PlainAtom> text)
            : base (text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, and NodeFactory creates location-only error nodes with
        /// this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraValuesPassword(ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraValuesPassword(PlainAtom node)
            : base (node)
        {
        }
        #endregion

        #region NodeAbstractMembers
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ValuesPassword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Values and index 1 is Value, matching the SlotCount of 2; any other index
            // throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Values);
                case 1:
                    return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #region NodeInstanceAccessors
        [ExcludeFromCodeCoverage]
        public static Factory<OraValuesPassword, Builder> Factory
        {
            // Built on first use and then kept in the static field.
            get { return OraValuesPassword.factory ?? (OraValuesPassword.factory = new NodeFactory()); }
        }
        #endregion

        #region NodeMethods
        [ExcludeFromCodeCoverage]
        public OraValuesPassword Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null value keeps the current Value, and Values is never replaced. For example,
            // Copy() returns a new node with the same two children and records it through
            // TrackCopy.
            var result = OraEmit.Instance.CreateValuesPassword(Values, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply before a new node is created from the results.
            return OraEmit.Instance.CreateValuesPassword(ctx.Apply(this.Values), ctx.Apply(this.Value));
        }
        #endregion
        #endregion
        #endregion
    }
}
