/*
 * Represents a Scala parameter list as an immutable syntax node: a comma-separated sequence of
 * parameters plus an optional trailing newline punctuator. The internal constructors reject a null
 * sequence and then chain to protected constructors that store the two children, while the error
 * constructors build nodes from a location or raw text. Traversal sees the children through two
 * slots in the order parameters then newline, and the nested Serializer writes and reads them in
 * that same order. Edits go through Copy, Replace or the Builder, each of which produces a new
 * node through SclEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclParams : SclCompound
    {
        public readonly Sequence<SclParam,SclComma> Params;
        public readonly Option<SclPunctuator> NewLine;

        public const string NodeName = "Params";

        public String[] GetParamTypes()
        {
            // Yields one entry per parameter, in sequence order, so the array length equals
            // GetCount; an entry is null when that parameter's ParamType holds no value.
            return Params.Select(param => param.ParamType.Value?.GetName()).ToArray();
        }
        public int GetCount()
        {
            return Params.Count;
        }
        [ExcludeFromCodeCoverage]
        internal SclParams(Sequence<SclParam,SclComma> @params, Option<SclPunctuator> newLine) :
            this(MemberValidation(@params) ? @params : null, newLine, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(Sequence<SclParam,SclComma> @params)
        {
            if (@params == null) throw new ArgumentNullException(NodeName, "SclParams must not contain null members.");
            return true;        
        }

        [ExcludeFromCodeCoverage]
        protected SclParams(Sequence<SclParam,SclComma> @params, Option<SclPunctuator> newLine, int __filler) : base(0)
        {
            this.Params = @params;
            this.NewLine = newLine;
        }

        [ExcludeFromCodeCoverage]
        internal SclParams(Sequence<SclParam,SclComma> @params, Option<SclPunctuator> newLine, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@params) ? @params : null, newLine)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclParams(ref LocationInfo locationInfo, Sequence<SclParam,SclComma> @params, Option<SclPunctuator> newLine) : base(ref locationInfo, false)
        {
            this.Params = @params;
            this.NewLine = newLine;
        }

        [ExcludeFromCodeCoverage]
        protected SclParams(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclParams(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclParams(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclParams(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.Params; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the parameter sequence and slot 1 the newline, matching SlotCount of 2;
            // any other index throws.
            if (index == 0) return Params.Fill(ref slot);
            if (index == 1) return NewLine.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SclParams, Builder> Factory
        {
            // The factory is created on first access and cached in the static field below.
            get { return factory ?? (factory = new Factory243()); }
        }

        [ExcludeFromCodeCoverage]
        public SclParams Copy(Sequence<SclParam,SclComma> @params = null, bool? newLine = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable flag has three outcomes: null keeps this node's NewLine, true
            // substitutes the newline punctuator, false clears it to Option.Empty; a null @params
            // likewise keeps the current sequence.
            var result = SclEmit.Instance.CreateParams(@params ?? this.Params, newLine.HasValue ? newLine.Value ? (Option<SclPunctuator>)(SclPunctuator)Punctuator.NewLine : Option.Empty : this.NewLine);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a fresh node is built from the
            // results.
            return SclEmit.Instance.CreateParams(ctx.Apply(Params), ctx.Apply(NewLine));
        }

        [ExcludeFromCodeCoverage]
        private class Factory243 : Factory<SclParams, Builder>
        {
            protected override SclParams CreateErrorNode(ref LocationInfo location)
            {
                return new SclParams(ref location);
            }

            protected override SclParams CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclParams(text);
            }
          
            public override Builder CreateBuilder(SclParams node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclParams>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(SclParams node, SerializerContext ctx)
            {
                // Children are written parameters first, then newline; CreateObject must read them
                // in that same order.
                node.Params.Serialize(ctx);
                node.NewLine.Serialize(ctx);
            }
            protected override SclParams CreateObject(SerializerContext ctx)
            {
                return new SclParams(Sequence<SclParam,SclComma>.Read(ctx), Option<SclPunctuator>.Read(ctx), 0);
            }
        }

        private static Factory243 factory;
        private const long uniqueKey = 637643010157708703L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclParams>
        {

            public Builder(SclParams origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.@params = origin.Params;
                    // Only true is ever copied in; for an origin without a newline the field stays
                    // null, which Copy treats as keep the origin's empty value.
                    if (origin.NewLine.HasValue) newLine = origin.NewLine.HasValue;
                }
            }

            public override int TypeId { get { return SclConstants.Params; } }

            /// <summary>
            /// Created on demand from the current sequence; assigning Params discards it so a stale
            /// builder cannot override the new value.
            /// </summary>
            public SequenceBuilder<SclParam,SclComma> ParamsBuilder { get { return paramsBuilder ?? (paramsBuilder = CreateSequenceBuilder(@params)); } }
            public Sequence<SclParam,SclComma> Params
            {
                get { return @params; }
                set { @params = value; SetModified(); paramsBuilder = null; }
            }

            public bool? NewLine
            {
                get { return newLine; }
                set { newLine = value; SetModified(); }
            }

            protected override SclParams BuildImpl()
            {
                // With an origin the node is rebuilt via Copy, so null fields keep the origin's
                // values and the copy is tracked; edits made through ParamsBuilder take precedence
                // over the Params field.
                if (Origin != null) return Origin.Copy(paramsBuilder?.Build() ?? @params, newLine, CopyTrackerToken);
                try
                {
                    // Without an origin the node is emitted from scratch along with the builder's
                    // comments.
                    return SclEmit.Instance.Params(paramsBuilder?.Build() ?? @params, newLine, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member surfaces from the emitter as ArgumentNullException and is
                    // translated into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

            private Sequence<SclParam,SclComma> @params;
            private SequenceBuilder<SclParam,SclComma> paramsBuilder;
            private bool? newLine;
        }
    }
}
