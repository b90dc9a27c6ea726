/*
 * Holds one immutable syntax node: a left punctuator, a count that is either a literal expression
 * or a single-access node, and a right punctuator. The internal constructors check that all three
 * children are present before any field is set. The protected constructors store their arguments
 * without that check, and the serializer rebuilds nodes through one of them. GetSlot exposes the
 * children as slots 0 to 2, in the same order the Serializer writes and reads them. Builder can
 * change only the count; it either copies an existing node, keeping its brackets, or asks TdsEmit
 * for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using ArgumentNullException = System.ArgumentNullException;
using CultureInfo = System.Globalization.CultureInfo;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Error nodes share this type; they come from the location- or text-based constructors and
    /// carry none of the three children.
    /// </summary>
    public class TdsTptBracketCount : TdsCompound, ITptAst, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Opening bracket token, slot 0; non-null on every node built through a validating
        /// constructor.
        /// </summary>
        public readonly TdsPunctuator Lbrack;
        /// <summary>
        /// Slot 1 holds exactly one of the two alternatives, and the null check applies to its
        /// Value rather than to the choice itself.
        /// </summary>
        public readonly Choice<
            Miberia.T12Data.Script.Ast.TdsLiteralExpr
            ,
            Miberia.T12Data.Script.Ast.TdsSingleAccess
        > InstanceCount;
        public readonly TdsPunctuator Rbrack;
        public const string NodeName = "TptBracketCount";
        /// <summary>
        /// Created on first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Holds the same number that Serializer.Key returns.
        /// </summary>
        private const long uniqueKey = 639276723739133678L;
    
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes lbrack
        /// through unchanged; putting the call inside the argument list makes the check run before
        /// the chained constructor assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptBracketCount(
            TdsPunctuator lbrack
            ,
            Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr
                ,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount
            ,
            TdsPunctuator rbrack
        )
          : this((MemberValidation(lbrack,instanceCount,rbrack)) ? lbrack : null, instanceCount, rbrack, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsPunctuator lbrack
            ,
            Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr
                ,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount
            ,
            TdsPunctuator rbrack
        )
        {
            // Only the first missing member is reported: if both brackets are null, the exception
            // names Lbrack alone.
            string __nullMember = null;
            if (lbrack == null) __nullMember = "Lbrack";
            else if (instanceCount.Value == null) __nullMember = "InstanceCount";
            else if (rbrack == null) __nullMember = "Rbrack";
            if (__nullMember != null)
                throw new System.ArgumentNullException(__nullMember, $"TdsTptBracketCount must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Stores the children without validation; the trailing int only separates this overload
        /// from the internal three-argument one, and callers pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptBracketCount(
            TdsPunctuator lbrack
            ,
            Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr
                ,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount
            ,
            TdsPunctuator rbrack
            ,
            int __filler
        )
          : base(0)
        {
            Lbrack = lbrack;
            InstanceCount = instanceCount;
            Rbrack = rbrack;
        }
    
        /// <summary>
        /// Same validation trick as the first constructor, but the location is handed on to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptBracketCount(
            TdsPunctuator lbrack
            ,
            Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr
                ,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount
            ,
            TdsPunctuator rbrack
            ,
            ref LocationInfo locationInfo
        )
          : this(ref locationInfo, (MemberValidation(lbrack,instanceCount,rbrack)) ? lbrack : null, instanceCount, rbrack)
        {
        }
    
        /// <summary>
        /// Passing false as the base's isError argument marks this as a normal node with a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptBracketCount(
            ref LocationInfo locationInfo
            ,
            TdsPunctuator lbrack
            ,
            Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr
                ,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount
            ,
            TdsPunctuator rbrack
        )
          : base(ref locationInfo, false)
        {
            Lbrack = lbrack;
            InstanceCount = instanceCount;
            Rbrack = rbrack;
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsTptBracketCount(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdsTptBracketCount(Sequence<PlainAtom> text)
          : base(text)
        {
        }
    
        /// <summary>
        /// Passes isError as true, so this builds an error node at a location with all three fields
        /// left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptBracketCount(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsTptBracketCount(PlainAtom node)
          : base(node)
        {
        }
    
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptBracketCount; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 1 is filled by the choice itself, because it knows which alternative it holds.
            switch (index)
            {
                case 0: return slot.Fill(Lbrack);
                case 1: return InstanceCount.Fill(ref slot);
                case 2: return slot.Fill(Rbrack);
            }
            // Any index outside 0 to 2 throws, which matches SlotCount.
            throw new ArgumentException("Index out of bounds");
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
    
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptBracketCount, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
        /// <summary>
        /// A choice whose Kind is 0, which is what the default argument has, means keep the current
        /// count; the brackets are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptBracketCount Copy(
            Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount = default(Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                Miberia.T12Data.Script.Ast.TdsSingleAccess>), ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var newNode = TdsEmit.Instance.CreateTptBracketCount(Lbrack, (instanceCount.Kind == 0) ? InstanceCount : instanceCount, Rbrack);
            // Records the copy against the token source, if one is given, before the new node is
            // returned.
            TrackCopy(newNode, trackerTokenSource);return newNode;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the context, and the three results are handed to TdsEmit to
            // make a new node.
            return TdsEmit.Instance.CreateTptBracketCount(
                ctx.Apply(Lbrack), ctx.Apply(InstanceCount), ctx.Apply(Rbrack)
            );
        }
    
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdsTptBracketCount, Builder>
        {
            protected override TdsTptBracketCount CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptBracketCount(ref location);
            }
    
            protected override TdsTptBracketCount CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptBracketCount(text);
            }
    
            public override Builder CreateBuilder(TdsTptBracketCount node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TdsTptBracketCount>
        {
            /// <summary>
            /// Must stay in step with uniqueKey.
            /// </summary>
            public override long Key { get { return 639276723739133678L; } }
    
            protected override void WriteChildren(TdsTptBracketCount node, SerializerContext ctx)
            {
                // The write order (Lbrack, InstanceCount, Rbrack) must match the read order in
                // CreateObject, or the values would be read into the wrong children.
                ctx.Write(node.Lbrack);
                node.InstanceCount.Serialize(ctx);
                ctx.Write(node.Rbrack);
            }
    
            protected override TdsTptBracketCount CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check.
                return new TdsTptBracketCount(
                    (TdsPunctuator)ctx.Read(),
                    Choice<
                        Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                        Miberia.T12Data.Script.Ast.TdsSingleAccess
                    >.Read(ctx),
                    (TdsPunctuator)ctx.Read()
                    , 0
                );
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptBracketCount>
        {
            /// <summary>
            /// Only InstanceCount is copied from origin, because the brackets cannot be edited
            /// through the builder.
            /// </summary>
            public Builder(TdsTptBracketCount origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    instanceCount = origin.InstanceCount;
                }
            }
    
            public override int TypeId { get { return TdsConstants.TptBracketCount; } }
    
            private Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCount;
    
            private ChoiceBuilder<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > instanceCountBuilder;
    
            /// <summary>
            /// Made on first access, starting from whatever choice is current at that moment.
            /// </summary>
            public ChoiceBuilder<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > InstanceCountBuilder
            { get { return instanceCountBuilder ?? (instanceCountBuilder = CreateChoiceBuilder(instanceCount)); } }
    
            public Choice<
                Miberia.T12Data.Script.Ast.TdsLiteralExpr,
                Miberia.T12Data.Script.Ast.TdsSingleAccess
            > InstanceCount
            {
                get { return instanceCount; }
                set
                {
                    // The null value is rejected only when there is no origin. With an origin, a
                    // choice whose Kind is 0 makes BuildImpl's Copy keep the origin's count.
                    if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), $"{nameof(InstanceCount)} value can't be null.");
                    instanceCount = value;
                    SetModified();
                    // Dropping the sub-builder stops a stale builder from replacing the new value
                    // at build time.
                    instanceCountBuilder = null;
                }
            }
    
            protected override TdsTptBracketCount BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    return origin.Copy(
                        (instanceCountBuilder != null) ? instanceCount = instanceCountBuilder.Build() : instanceCount
                        , this.CopyTrackerToken
                    );
                }
                try
                {
                    // This TdsEmit call takes no bracket arguments; the builder's Comments are
                    // passed along with the count.
                    return TdsEmit.Instance.TptBracketCount(
                        (instanceCountBuilder != null) ? instanceCount = instanceCountBuilder.Build() : instanceCount
                        , Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // A missing count surfaces as an ArgumentNullException, which is converted
                    // here into the builder's missing-member error.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
