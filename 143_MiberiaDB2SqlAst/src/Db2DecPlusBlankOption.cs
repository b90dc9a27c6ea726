using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// AST node class Db2DecPlusBlankOption.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Generated identifier.")]
    public class Db2DecPlusBlankOption : Db2ImportingOption
    {
        #region Node slots
        /// <summary>
        /// The AST value for the node's slot DECPLUSBLANK.
        /// Never null for a valid instance.
        /// </summary>
        public readonly Db2Keyword DECPLUSBLANK;
        
        /// <summary>
        /// The AST value for the node's slot Value.
        /// Never null for a valid instance.
        /// </summary>
        public readonly Db2NonePlusBlankKeyword Value;
        #endregion

        #region Node metadata
        /// <summary>
        /// Name of this node in the SQL metamodel.
        /// </summary>
        public new const string NodeName = "DecPlusBlankOption";
        #endregion

        #region Factory methods

        private static NodeFactory factory;

        /// <summary>
        /// Creates an instance of Db2DecPlusBlankOption with the given value.
        /// </summary>
        /// <param name="dECPLUSBLANK">The AST value for slot DECPLUSBLANK. Cannot be null.</param>
        /// <param name="value">The AST value for slot Value. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        internal Db2DecPlusBlankOption(Db2Keyword dECPLUSBLANK, Db2NonePlusBlankKeyword value) : this(MemberValidation(dECPLUSBLANK, value) ? dECPLUSBLANK : null, value, 0){}

        /// <summary>
        /// Verifies the given members are not null.
        /// </summary>
        /// <param name="dECPLUSBLANK">The AST value for slot DECPLUSBLANK. Cannot be null.</param>
        /// <param name="value">The AST value for slot Value. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword dECPLUSBLANK, Db2NonePlusBlankKeyword value)
        {
            // DECPLUSBLANK is checked before Value, so if both are null only DECPLUSBLANK is
            // reported.
            string arg = (dECPLUSBLANK is null ? "DECPLUSBLANK" : value is null ? "Value" : null);
            if (arg != null) {
                throw new ArgumentNullException(arg, "Db2DecPlusBlankOption must not contain null members.");
            }
            // Always true when it returns; used to force validation before the chained constructor
            // runs.
            return true;
        }

        /// <summary>
        /// Discriminates between constructors. Not meant to be called explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DecPlusBlankOption(Db2Keyword dECPLUSBLANK, Db2NonePlusBlankKeyword value, int __filler) : base(0)
        {
            // Unchecked assignment, also reached by deserialization.
            this.DECPLUSBLANK = dECPLUSBLANK;
            this.Value = value;
        }

        /// <summary>
        /// Creates an instance of Db2DecPlusBlankOption with the given values and location.
        /// </summary>
        /// <param name="dECPLUSBLANK">The AST value for slot DECPLUSBLANK. Cannot be null.</param>
        /// <param name="value">The AST value for slot Value. Cannot be null.</param>
        /// <param name="locationInfo">The location info to be given to this node.</param>
        [ExcludeFromCodeCoverage]
        internal Db2DecPlusBlankOption(Db2Keyword dECPLUSBLANK, Db2NonePlusBlankKeyword value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dECPLUSBLANK, value) ? dECPLUSBLANK : null, value){}
        
        /// <summary>
        /// Discriminates between constructors. Not meant to be called explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DecPlusBlankOption(ref LocationInfo locationInfo, Db2Keyword dECPLUSBLANK, Db2NonePlusBlankKeyword value) : base(ref locationInfo, false)
        {
            this.DECPLUSBLANK = dECPLUSBLANK;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2DecPlusBlankOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        [ExcludeFromCodeCoverage]
        protected internal Db2DecPlusBlankOption(Sequence<PlainAtom> text) : base(text){}

        [ExcludeFromCodeCoverage]
        protected internal Db2DecPlusBlankOption(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

        [ExcludeFromCodeCoverage]
        protected Db2DecPlusBlankOption(PlainAtom node) : base(node){}


        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Generated code.")]
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.DecPlusBlankOption;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) {
                return slot.Fill(this.DECPLUSBLANK);
            }
            if (index == 1) {
                return slot.Fill(this.Value);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Gets the factory for this AST node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<Db2DecPlusBlankOption, Db2DecPlusBlankOption.Builder> Factory
        {
            get
            {
                return factory ??
                    (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Returns a cloned copy of this instance, with all members optionally replaced.
        /// </summary>
        /// <param name="value">The value to replace the equivalent member, null to keep the original.</param>
        /// <returns>The copied instance.</returns>
        [ExcludeFromCodeCoverage]
        public Db2DecPlusBlankOption Copy(Db2NonePlusBlankKeyword value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null value keeps this.Value, and DECPLUSBLANK is carried over unchanged.
            Db2DecPlusBlankOption result = Db2Emit.Instance.CreateDecPlusBlankOption(this.DECPLUSBLANK, value is null ? this.Value : value);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces members using the given replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both slots go through the replacer.
            return Db2Emit.Instance.CreateDecPlusBlankOption(ctx.Apply(this.DECPLUSBLANK), ctx.Apply(this.Value));
        }

        #region Node factory class
        /// <summary>
        /// Manages initialization logic for Db2DecPlusBlankOption's AST node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DecPlusBlankOption, Db2DecPlusBlankOption.Builder>
        {
            protected override Db2DecPlusBlankOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DecPlusBlankOption(ref location);
            }

            protected override Db2DecPlusBlankOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DecPlusBlankOption(text);
            }

            public override Db2DecPlusBlankOption.Builder CreateBuilder(Db2DecPlusBlankOption node)
            {
                return new Db2DecPlusBlankOption.Builder(node);
            }
        }
        #endregion

        #region AST node serializer
        /// <summary>
        /// Defines serialization logic for AST node Db2DecPlusBlankOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DecPlusBlankOption>
        {
            public override long Key
            {
                get
                {
                    // The stable serialized type key; changing it breaks reading existing data.
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(Db2DecPlusBlankOption node, SerializerContext ctx)
            {
                // Order must match the reads in CreateObject.
                ctx.Write(node.DECPLUSBLANK);
                ctx.Write(node.Value);
            }

            protected override Db2DecPlusBlankOption CreateObject(SerializerContext ctx)
            {
                // Reads happen in argument order: the keyword first, then Value.
                return new Db2DecPlusBlankOption((Db2Keyword)ctx.Read(), (Db2NonePlusBlankKeyword)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Value uniquely identifying this node at runtime.
        /// </summary>
        private const long uniqueKey = 639276723740357594L;
        #endregion

        #region Builder class

        /// <summary>
        /// The type of this AST nodes' builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2DecPlusBlankOption>
        {
            /// <summary>
            /// Initializes a new instance of the Builder class with default values.
            /// </summary>
            public Builder(Db2DecPlusBlankOption origin = null) : base(origin)
            {
                if (origin is not null) {
                    // Assigns the field directly rather than through the setter, so a builder made
                    // from an origin does not start out marked as modified.
                    this.value = origin.Value;
                }
            }


            /// <summary>
            /// Returns AST type ID for this builder.
            /// </summary>
            public override System.Int32 TypeId
            {
                get
                {
                    return Db2Constants.DecPlusBlankOption;
                }
            }

            #region Member Value
            private Db2NonePlusBlankKeyword value;

            /// <summary>
            /// Gets the builder instance for the Value Node.
            /// Throws an exception if the instance has not been set and cannot be default constructed.
            /// </summary>
            public Db2NonePlusBlankKeyword Value
            {
                get { return value; }
                // Unlike Name in the sibling nodes, null is allowed once Origin is set and means
                // keep the origin's Value, because BuildImpl passes it to Copy, which treats null
                // as no change.
                set
                {
                    if (Origin is null && value is null) {
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    // Marks the builder as changed, including when the value is set back to null
                    // under an origin.
                    SetModified();
                }
            }
            #endregion

            #region Building & Copying
            protected override Db2DecPlusBlankOption BuildImpl()
            {
                if (this.Origin is not null) {
                    // With an origin, a null value produces a copy that keeps the original Value.
                    return this.Origin.Copy(value, this.CopyTrackerToken);
                }
                try {
                    // Without an origin, a null value, whether never set or set while Origin was
                    // null, surfaces as ArgumentNullException and is rethrown as a missing-member
                    // error.
                    return Db2Emit.Instance.DecPlusBlankOption(value, this.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
