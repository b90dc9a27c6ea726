/*
 * Represents a syntax node with three children held in readonly fields: a punctuator, a compound
 * and a second punctuator. Nodes come from several sources: validating constructors, error
 * constructors that mark a location or raw text as invalid, the serializer, or a Builder that
 * edits only the compound child. The slot accessor, Replace and the serializer all visit the
 * children in the same order: LQuote1, Comp, LQuote2.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyEmbededExpr : PyExpr
    {
        public readonly Snowflake.SnowConvert.Python.AST.PyPunctuator LQuote1;
        public readonly Zenletia.Common.AST.ICompound Comp;
        public readonly Snowflake.SnowConvert.Python.AST.PyPunctuator LQuote2;
        public const string NodeName = "EmbededExpr";
        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property and reused
        /// afterwards.
        /// </summary>
        private static Factory359 factory;
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 638309936253226130L;

        /// <summary>
        /// This node reports no name of its own, so name lookups on it get null.
        /// </summary>
        public override string? GetName() => null;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes lQuote1
        /// through. Calling it in the initializer makes the null check run before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyEmbededExpr(Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote1, Zenletia.Common.AST.ICompound comp, Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote2) : this(MemberValidation(lQuote1, comp, lQuote2) ? lQuote1 : default!, comp, lQuote2, 0)
        {
        }

        /// <summary>
        /// Collects the field name of each null argument in declaration order and throws
        /// ArgumentNullException naming the first one. For example, with comp and lQuote2 both
        /// null, the parameter name is Comp. It returns true only so it can sit inside a
        /// constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote1, Zenletia.Common.AST.ICompound comp, Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote2)
        {
            string?[] nullMembers = [lQuote1 is null ? nameof(LQuote1) : null!, comp is null ? nameof(Comp) : null!, lQuote2 is null ? nameof(LQuote2) : null!];
            if (nullMembers.Any(memberName => memberName is not null))
            {
                throw new ArgumentNullException(nullMembers.First(memberName => memberName is not null), $"{nameof(PyEmbededExpr)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor: the unused int only distinguishes it from the validating
        /// overload. The serializer uses it to rebuild nodes without re-running the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote1, Zenletia.Common.AST.ICompound comp, Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote2, int __filler)
          : base(0)
        {
            this.LQuote1 = lQuote1;
            this.Comp = comp;
            this.LQuote2 = lQuote2;
        }

        /// <summary>
        /// Runs the same null checks as the overload above, then attaches the given source location
        /// instead of the default one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyEmbededExpr(Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote1, Zenletia.Common.AST.ICompound comp, Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lQuote1, comp, lQuote2) ? lQuote1 : default !, comp, lQuote2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(ref LocationInfo locationInfo, Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote1, Zenletia.Common.AST.ICompound comp, Snowflake.SnowConvert.Python.AST.PyPunctuator lQuote2)
          : base(ref locationInfo, false)
        {
            this.LQuote1 = lQuote1;
            this.Comp = comp;
            this.LQuote2 = lQuote2;
        }

        /// <summary>
        /// Error constructors never assign the three fields, so they stay null. The isError flag,
        /// or true in the location-only overload, marks the node as a parse error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyEmbededExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyEmbededExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.EmbededExpr;

        /// <summary>
        /// Maps slot index to child: 0 is LQuote1, 1 is Comp and 2 is LQuote2, matching SlotCount
        /// of 3. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.LQuote1);
                case 1:
                    return slot.Fill(this.Comp);
                case 2:
                    return slot.Fill(this.LQuote2);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<PyEmbededExpr, PyEmbededExpr.Builder> Factory => factory ?? (factory = new Factory359());

        /// <summary>
        /// Creates a new node with the same punctuators and either the given compound or the
        /// current one. Passing null keeps Comp, so Comp cannot be cleared this way. TrackCopy
        /// records the link between this node and the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyEmbededExpr Copy(Zenletia.Common.AST.ICompound comp = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateEmbededExpr(this.LQuote1, comp ?? (this.Comp), this.LQuote2);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and assembles a new node from
        /// the three results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateEmbededExpr(ctx.Apply(this.LQuote1), ctx.Apply(this.Comp), ctx.Apply(this.LQuote2));
        }

        [ExcludeFromCodeCoverage]
        private class Factory359 : Factory<PyEmbededExpr, PyEmbededExpr.Builder>
        {
            protected override PyEmbededExpr CreateErrorNode(ref LocationInfo location) => new PyEmbededExpr(ref location);

            protected override PyEmbededExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyEmbededExpr(text);

            public override PyEmbededExpr.Builder CreateBuilder(PyEmbededExpr node) => new PyEmbededExpr.Builder(node);
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate. WriteChildren and CreateObject must keep
        /// the same child order, because CreateObject reads the values back by position and casts
        /// each one to its field type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyEmbededExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyEmbededExpr node, SerializerContext ctx)
            {
                ctx.Write(node.LQuote1);
                ctx.Write(node.Comp);
                ctx.Write(node.LQuote2);
            }

            protected override PyEmbededExpr CreateObject(SerializerContext ctx)
            {
                return new PyEmbededExpr((Snowflake.SnowConvert.Python.AST.PyPunctuator)ctx.Read(), (Zenletia.Common.AST.ICompound)ctx.Read(), (Snowflake.SnowConvert.Python.AST.PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyEmbededExpr>
        {
            /// <summary>
            /// Only the compound is editable; the builder keeps no state for the two punctuators.
            /// </summary>
            private BaseBuilder.Member<Zenletia.Common.AST.ICompound> comp;
            public Builder(PyEmbededExpr origin = null) : base(origin)
            {
                // Seeds the compound from the node being edited, so an unchanged builder carries
                // the original child.
                if (origin is not null)
                {
                    this.comp.Value = origin.Comp;
                }
            }

            public override int TypeId => PyConstants.EmbededExpr;

            public Zenletia.Common.AST.ICompound Comp
            { 
                get => comp.Value;
                // Null is rejected here, so the compound can be missing only if it was never set.
                set => comp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Comp value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder of the caller's chosen node type for the compound slot,
            /// obtained through the supplied factory and the comp member.
            /// </summary>
            public TBuilder GetCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, Zenletia.Common.AST.ICompound
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Zenletia.Common.AST.ICompound, TNode, TBuilder>(factory, ref comp);
            }

            public void SetCompBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, Zenletia.Common.AST.ICompound
            {
                comp.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the comp member by reference so generic code can read or replace it through
            /// the proxy.
            /// </summary>
            public MemberProxy<Zenletia.Common.AST.ICompound> GetCompSlot() => CreateMemberProxy<Builder, Zenletia.Common.AST.ICompound>(this, member => ref member.comp);

            /// <summary>
            /// With an origin, copies it and keeps its punctuators; otherwise creates a node from
            /// the compound and the pending Comments. An ArgumentNullException from that creation
            /// is turned into the builder's missing-member exception.
            /// </summary>
            protected override PyEmbededExpr BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.comp.GetValue(), CopyTrackerToken);
                }

                try { return PyEmit.Instance.EmbededExpr(this.comp.GetValue(), Comments); }
                catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
            }
        }
    }
}
