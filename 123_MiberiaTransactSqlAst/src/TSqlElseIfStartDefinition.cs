/*
 * Models a syntax-tree node with two keyword children, Else and If, which can be used wherever an
 * ISqlElseIfStart is expected. The internal constructors reject a missing keyword through
 * MemberValidation before the protected constructors store the fields; error-node constructors
 * leave both at their defaults. Slots, serialization, Copy and Replace all handle the children in
 * the order Else, If. Copy, Replace and the Builder each produce a new node through
 * TSqlEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlElseIfStartDefinition : TSqlCompound, ISqlElseIfStart
    {
        /// <summary>
        /// Else and If are assigned only by the constructors that take keywords, and they stay at
        /// their defaults in error nodes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Else;

        public readonly Miberia.AnsiSql.AST.SqlKeyword If;

        public const string NodeName = "ElseIfStartDefinition";

        static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to identify the node type when serializing.
        /// </summary>
        const long uniqueKey = 639276723842390215L;

        [ExcludeFromCodeCoverage]
        internal TSqlElseIfStartDefinition(
            Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.SqlKeyword @if) 
            : 
                this(MemberValidation(@else, @if) ? @else : default, @if, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.SqlKeyword @if)
        {
            // Else is checked first, so when both keywords are missing the exception names "Else";
            // "If" is reported only when Else is present.
            var argName = @else == default(Miberia.AnsiSql.AST.SqlKeyword) ? "Else" : @if == default(Miberia.AnsiSql.AST.SqlKeyword) ? "If" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "TSqlElseIfStartDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload from the validating one.
        /// The Serializer uses it, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlElseIfStartDefinition(
            Miberia.AnsiSql.AST.SqlKeyword @else, 
            Miberia.AnsiSql.AST.SqlKeyword @if, int __filler) : base(0)
        {
            Else = @else;
            If = @if;
        }

        /// <summary>
        /// Validates both keywords before delegating to the location-aware protected constructor,
        /// which passes false for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlElseIfStartDefinition(Miberia.AnsiSql.AST.SqlKeyword @else, Miberia.AnsiSql.AST.SqlKeyword @if, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(@else, @if) ? @else : default, @if)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlElseIfStartDefinition(
            ref LocationInfo locationInfo, 
            Miberia.AnsiSql.AST.SqlKeyword @else, 
            Miberia.AnsiSql.AST.SqlKeyword @if) : base(ref locationInfo, false)
        {
            Else = @else;
            If = @if;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlElseIfStartDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlElseIfStartDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node: isError is true and neither keyword is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlElseIfStartDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlElseIfStartDefinition(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ElseIfStartDefinition; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Else and slot 1 is If. Any other index throws ArgumentException, so this
            // switch must stay in step with SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(Else);
                case 1: return slot.Fill(If);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and reused from the static field after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlElseIfStartDefinition, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public TSqlElseIfStartDefinition 
            Copy(
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Reuses the same Else and If references in the new node, then records the copy;
            // trackerTokenSource may be null.
            var node = TSqlEmit.Instance.CreateElseIfStartDefinition(Else, If);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and the results form a new node.
            return TSqlEmit.Instance.
                CreateElseIfStartDefinition(
                    ctx.Apply(Else), ctx.Apply(If));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlElseIfStartDefinition, Builder>
        {
            /// <summary>
            /// Error nodes come either from a location or from raw text; neither overload supplies
            /// keywords.
            /// </summary>
            protected override TSqlElseIfStartDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlElseIfStartDefinition(ref location);
            }

            protected override TSqlElseIfStartDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlElseIfStartDefinition(text);
            }

            public override Builder CreateBuilder(TSqlElseIfStartDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlElseIfStartDefinition>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Else is written before If, and CreateObject must read them back in that order.
            /// </summary>
            protected override void WriteChildren(TSqlElseIfStartDefinition node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Else);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.If);
            }

            protected override TSqlElseIfStartDefinition CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read returns Else and the
                // second returns If.
                return new TSqlElseIfStartDefinition((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlElseIfStartDefinition>
        {
            public Builder(TSqlElseIfStartDefinition origin = default(TSqlElseIfStartDefinition)) : base(origin)
            {
            }

            public override int TypeId { get { return TSqlConstants.ElseIfStartDefinition; } }

            /// <summary>
            /// A builder with an Origin returns a tracked copy of it. Without one, the node is
            /// built from Comments, and an ArgumentNullException for a missing keyword is rethrown
            /// as the exception from GetMissingMemberException.
            /// </summary>
            protected override TSqlElseIfStartDefinition BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TSqlEmit.Instance.ElseIfStartDefinition(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
