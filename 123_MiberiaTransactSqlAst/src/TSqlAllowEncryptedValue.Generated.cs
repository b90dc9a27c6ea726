/*
 * Defines an immutable syntax-tree node with three children: a keyword, an operator and an on/off
 * keyword. They are held in readonly fields and exposed by index through GetSlot in that fixed
 * order. The internal constructors reject null children before a protected constructor assigns
 * them. Other constructors build error or text-based nodes whose children stay null. The nested
 * Serializer writes the children in slot order and reads them back in the same order, while Copy
 * and the Builder let callers change only the on/off value, producing a new node through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlAllowEncryptedValue : TSqlLimitedOptionsList
    {
        public readonly TSqlKeyword Allow_Encrypted_Value_Modifications;
        public readonly SqlOperator Equals;
        public readonly SqlOnOffKeyword OnOrOff;
        public const string NodeName = "AllowEncryptedValue";

        [ExcludeFromCodeCoverage]
        internal TSqlAllowEncryptedValue(TSqlKeyword allow_Encrypted_Value_Modifications, SqlOperator equals, SqlOnOffKeyword onOrOff)
            : this((MemberValidation(allow_Encrypted_Value_Modifications, equals, onOrOff) ? allow_Encrypted_Value_Modifications : null), equals, onOrOff, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword allow_Encrypted_Value_Modifications, SqlOperator equals, SqlOnOffKeyword onOrOff)
        {
            // Children are checked in declaration order and only the first null is reported. For
            // example, if both the keyword and onOrOff are null, the exception names
            // "Allow_Encrypted_Value_Modifications".
            var argumentMissingCheckResult =
                allow_Encrypted_Value_Modifications == null ? "Allow_Encrypted_Value_Modifications" :
                equals == null ? "Equals" :
                onOrOff == null ? "OnOrOff" : null;
            if (argumentMissingCheckResult != null)
                throw new System.ArgumentNullException(argumentMissingCheckResult, $"{nameof(TSqlAllowEncryptedValue)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAllowEncryptedValue(TSqlKeyword allow_Encrypted_Value_Modifications, SqlOperator equals, SqlOnOffKeyword onOrOff, int __filler) : base(0)
        {
            this.Allow_Encrypted_Value_Modifications = allow_Encrypted_Value_Modifications;
            this.Equals = equals;
            this.OnOrOff = onOrOff;
        }


        [ExcludeFromCodeCoverage]
        internal TSqlAllowEncryptedValue(TSqlKeyword allow_Encrypted_Value_Modifications, SqlOperator equals, SqlOnOffKeyword onOrOff, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(allow_Encrypted_Value_Modifications, equals, onOrOff) ? allow_Encrypted_Value_Modifications : null), equals, onOrOff)
        { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlAllowEncryptedValue(ref LocationInfo locationInfo, TSqlKeyword allow_Encrypted_Value_Modifications, SqlOperator equals, SqlOnOffKeyword onOrOff)
            : base(ref locationInfo, false)
        {
            this.Allow_Encrypted_Value_Modifications = allow_Encrypted_Value_Modifications;
            this.Equals = equals;
            this.OnOrOff = onOrOff;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAllowEncryptedValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAllowEncryptedValue(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAllowEncryptedValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlAllowEncryptedValue(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AllowEncryptedValue;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 2 match the order used by WriteChildren, CreateObject and Replace; any
            // other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Allow_Encrypted_Value_Modifications);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(OnOrOff);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        private static Factory<TSqlAllowEncryptedValue, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAllowEncryptedValue, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlAllowEncryptedValue>
        {
            private const long uniqueKey = 639276723842241020L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlAllowEncryptedValue node, SerializerContext ctx)
            {
                ctx.Write(node.Allow_Encrypted_Value_Modifications);
                ctx.Write(node.Equals);
                ctx.Write(node.OnOrOff);
            }

            protected override TSqlAllowEncryptedValue CreateObject(SerializerContext ctx)
            {
                // Reads the children in the exact order WriteChildren wrote them and uses the
                // non-validating constructor.
                return new TSqlAllowEncryptedValue((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlAllowEncryptedValue Copy(OnOffKeyword? onOrOff = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateAllowEncryptedValue(
                Allow_Encrypted_Value_Modifications,
                Equals,
                !onOrOff.HasValue ? OnOrOff : SqlEmit.Instance.OnOffKeyword(
                    onOrOff.Value));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order and emits a fresh node from
            // the results.
            return TSqlEmit.Instance.CreateAllowEncryptedValue(
                ctx.Apply(Allow_Encrypted_Value_Modifications),
                ctx.Apply(Equals),
                ctx.Apply(OnOrOff));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAllowEncryptedValue, Builder>
        {
            protected override TSqlAllowEncryptedValue CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAllowEncryptedValue(ref location);
            }

            protected override TSqlAllowEncryptedValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAllowEncryptedValue(text);
            }

            public override Builder CreateBuilder(TSqlAllowEncryptedValue node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAllowEncryptedValue>
        {
            /// <summary>
            /// Only the enum kind of the on/off child is kept here; the keyword and operator are
            /// not held by the builder.
            /// </summary>
            private OnOffKeyword onOrOff;

            public Builder(TSqlAllowEncryptedValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    {
                        // Seeds the builder from the origin by casting the existing child's Kind
                        // to OnOffKeyword.
                        onOrOff = (OnOffKeyword)origin.OnOrOff.Kind;
                    }
                }
            }

            public override int TypeId => TSqlConstants.AllowEncryptedValue;
            public OnOffKeyword OnOrOff
            {
                get => onOrOff;
                set
                {
                    onOrOff = value;
                    // Marks the builder as modified after every assignment, including one that
                    // sets the same value.
                    SetModified();
                }
            }
            protected override TSqlAllowEncryptedValue BuildImpl()
            {
                // Because onOrOff is a non-nullable enum, the nullable argument of Copy always has
                // a value. The on/off child is therefore always re-emitted, even when it is
                // unchanged.
                if (Origin != null)
                {
                    return Origin
                        .Copy(
                            onOrOff,
                            CopyTrackerToken);
                }

                // Without an origin, the node is emitted from the enum and the builder's Comments.
                // An ArgumentNullException from that call is rethrown as the exception returned by
                // GetMissingMemberException.
                try
                {
                    return TSqlEmit.Instance
                        .AllowEncryptedValue(
                            onOrOff,
                            Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
