/*
 * Models a syntax-tree node with three keyword children, All, Symmetric and Keys, which can be
 * used wherever an ITSqlCloseSymmetricOption is expected. The validating internal constructors
 * reject a missing keyword before the protected constructors store the fields. GetSlot, the nested
 * Serializer and the Copy and Replace methods all handle the children in the same order: All,
 * Symmetric, Keys. Copy, Replace and Builder each produce a new node through TSqlEmit.Instance and
 * never change an existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlAllSymmetricKeys : TSqlCompound, ITSqlCloseSymmetricOption
    {
        /// <summary>
        /// The keyword fields are set only by the constructors that take keywords; the error-node
        /// constructors leave all three at their default values.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword All;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Symmetric;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Keys;

        public const string NodeName = "AllSymmetricKeys";

        static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to identify the node type to the serialization layer.
        /// </summary>
        const long uniqueKey = 639276723842391710L;

        /// <summary>
        /// C# cannot run statements before a chained constructor call, so MemberValidation runs
        /// inside the argument list. It either throws or returns true, so the conditional passes
        /// all through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAllSymmetricKeys(
            Miberia.AnsiSql.AST.SqlKeyword all, 
            Miberia.AnsiSql.AST.SqlKeyword symmetric, 
            Miberia.AnsiSql.AST.SqlKeyword keys) 
            : 
                this(MemberValidation(all, symmetric, keys) ? all : default, symmetric, keys, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword all, 
            Miberia.AnsiSql.AST.SqlKeyword symmetric, 
            Miberia.AnsiSql.AST.SqlKeyword keys)
        {
            // The keywords are checked in the order All, Symmetric, Keys, and only the first
            // missing one is named. For example, if symmetric and keys are both missing, the
            // exception carries the parameter name "Symmetric".
            var argName = all == default(Miberia.AnsiSql.AST.SqlKeyword) ? "All" : symmetric == default(Miberia.AnsiSql.AST.SqlKeyword) ? "Symmetric" : keys == default(Miberia.AnsiSql.AST.SqlKeyword) ? "Keys" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "TSqlAllSymmetricKeys must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this unchecked overload apart from the validating one with
        /// the same keyword parameters. The Serializer calls this overload directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAllSymmetricKeys(
            Miberia.AnsiSql.AST.SqlKeyword all, 
            Miberia.AnsiSql.AST.SqlKeyword symmetric, 
            Miberia.AnsiSql.AST.SqlKeyword keys, int __filler) : base(0)
        {
            All = all;
            Symmetric = symmetric;
            Keys = keys;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAllSymmetricKeys(
            Miberia.AnsiSql.AST.SqlKeyword all, 
            Miberia.AnsiSql.AST.SqlKeyword symmetric, 
            Miberia.AnsiSql.AST.SqlKeyword keys, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(all, symmetric, keys) ? all : default, symmetric, keys)
        {
        }

        /// <summary>
        /// Passes false for isError; the internal overload above has already validated the keywords
        /// before this runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAllSymmetricKeys(
            ref LocationInfo locationInfo, 
            Miberia.AnsiSql.AST.SqlKeyword all, 
            Miberia.AnsiSql.AST.SqlKeyword symmetric, 
            Miberia.AnsiSql.AST.SqlKeyword keys) : base(ref locationInfo, false)
        {
            All = all;
            Symmetric = symmetric;
            Keys = keys;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAllSymmetricKeys(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAllSymmetricKeys(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node: it passes true for isError and sets no keyword fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAllSymmetricKeys(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAllSymmetricKeys(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.AllSymmetricKeys; } }

        /// <summary>
        /// Index 0 maps to All, 1 to Symmetric and 2 to Keys. Any other index, negative ones
        /// included, throws ArgumentException, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(All);
                case 1: return slot.Fill(Symmetric);
                case 2: return slot.Fill(Keys);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAllSymmetricKeys, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public TSqlAllSymmetricKeys 
            Copy(
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the same child references to TSqlEmit, then records the copy against
            // trackerTokenSource, which may be null.
            var node = TSqlEmit.Instance.CreateAllSymmetricKeys(All, Symmetric, Keys);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and a new node is built from the results.
            return TSqlEmit.Instance.
                CreateAllSymmetricKeys(
                    ctx.Apply(All), ctx.Apply(Symmetric), ctx.Apply(Keys));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlAllSymmetricKeys, Builder>
        {
            protected override TSqlAllSymmetricKeys CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAllSymmetricKeys(ref location);
            }

            protected override TSqlAllSymmetricKeys CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAllSymmetricKeys(text);
            }

            public override Builder CreateBuilder(TSqlAllSymmetricKeys node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlAllSymmetricKeys>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlAllSymmetricKeys node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.All);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Symmetric);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Keys);
            }

            protected override TSqlAllSymmetricKeys CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls return All,
                // Symmetric and Keys in the order WriteChildren wrote them.
                return new TSqlAllSymmetricKeys((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAllSymmetricKeys>
        {
            public Builder(TSqlAllSymmetricKeys origin = default(TSqlAllSymmetricKeys)) : base(origin)
            {
            }

            public override int TypeId { get { return TSqlConstants.AllSymmetricKeys; } }

            /// <summary>
            /// When an Origin is set, the builder returns a copy of it carrying this builder's
            /// copy-tracker token. Otherwise it builds from Comments, and any ArgumentNullException
            /// raised for a missing member is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlAllSymmetricKeys BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TSqlEmit.Instance.AllSymmetricKeys(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
