/*
 * Represents a parenthesised Scala class parameter clause as an immutable node: a left
 * parenthesis, an optional parameter list and a right parenthesis. GetParamTypes reports the
 * parameter type names, or an empty array for an empty clause. As in the other node types,
 * GetSlot, Replace and the serializer share one child order, and the nested Builder produces new
 * nodes through Copy or SclEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Scala.AST;
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclClassParamClause : SclCompound
    {
        #region Fields and properties

        public readonly SclPunctuator Lpar;
        public readonly Zenletia.Common.AST.Option<SclClassParams> ClassParams;
        public readonly SclPunctuator Rpar;
        /// <summary>
        /// An empty clause such as "()" has no ClassParams and gives a new empty array. Otherwise
        /// the work goes to the parameter list.
        /// </summary>
        public string[] GetParamTypes()
        {
            if(!ClassParams.HasValue)
            {
                return new string[]{};
            }
            return ClassParams.Value.GetParamTypes();
        }
        public const string NodeName = "ClassParamClause";
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.ClassParamClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The three slots are left parenthesis, optional parameter list and right parenthesis,
            // matching SlotCount.
            switch(index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return ClassParams.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Built on first access of Factory and then reused.
        /// </summary>
        private static Factory196 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclClassParamClause, SclClassParamClause.Builder> Factory
        {
            get { return factory = factory ?? new Factory196(); }
        }

        [ExcludeFromCodeCoverage]
        public SclClassParamClause Copy(
            System.Nullable<Zenletia.Common.AST.Option<SclClassParams>> classParams = default(System.Nullable<Zenletia.Common.AST.Option<SclClassParams>>), 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the parameter list can be replaced; both parentheses are always reused. Passing
            // an Option without a value yields an empty clause, whose GetParamTypes returns an
            // empty array.
            var node = SclEmit.Instance.CreateClassParamClause(
                this.Lpar, 
                classParams.HasValue ? classParams.Value : this.ClassParams, 
                this.Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs every child, the parentheses included, through the replacer context in slot
            // order.
            return SclEmit.Instance.CreateClassParamClause(
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.ClassParams), 
                ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class Factory196 : Factory<SclClassParamClause, Builder>
        {
            protected override SclClassParamClause CreateErrorNode(ref LocationInfo location)
            {
                return new SclClassParamClause(ref location);
            }
            protected override SclClassParamClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclClassParamClause(text);
            }
            public override Builder CreateBuilder(SclClassParamClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Validation runs in the constructor initializer and returns true or throws, so lpar
        /// passes through unchanged. ClassParams is an Option value type and needs no check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclClassParamClause(
                        SclPunctuator lpar, 
                        Zenletia.Common.AST.Option<SclClassParams> classParams, 
                        SclPunctuator rpar)
            : this(MemberValidation(lpar, rpar) ? lpar : null,
                classParams,
                rpar,
                0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator lpar, SclPunctuator rpar)
        {
            // Lpar is checked first. If both parentheses are null, the exception names "Lpar".
            var nullMemberName = 
                lpar == null ? "Lpar" : 
                rpar == null ? "Rpar" : 
                null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SclClassParamClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields with no checks. The serializer and the validating constructor reach it,
        /// and the int only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclClassParamClause(
                        SclPunctuator lpar, 
                        Zenletia.Common.AST.Option<SclClassParams> classParams, 
                        SclPunctuator rpar,
                        int __filler)
            : base(0)
        {
            Lpar = lpar;
            ClassParams = classParams;
            Rpar = rpar;
        }

        /// <summary>
        /// Validates the parentheses, then records the source location through the non-error base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclClassParamClause(
                        SclPunctuator lpar, 
                        Zenletia.Common.AST.Option<SclClassParams> classParams, 
                        SclPunctuator rpar,
                        ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, classParams, rpar) { }

        [ExcludeFromCodeCoverage]
        protected SclClassParamClause(
                        ref LocationInfo locationInfo, 
                        SclPunctuator lpar, 
                        Zenletia.Common.AST.Option<SclClassParams> classParams, 
                        SclPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            Lpar = lpar;
            ClassParams = classParams;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SclClassParamClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SclClassParamClause(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// Error node with only a location, created by Factory196, with no children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclClassParamClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {}

        [ExcludeFromCodeCoverage]
        protected SclClassParamClause(PlainAtom node)
            : base(node) {}
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key links stored data back to this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclClassParamClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SclClassParamClause node, SerializerContext ctx)
            {
                // The order must match CreateObject, because the reader has no field names.
                ctx.Write(node.Lpar);
                node.ClassParams.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SclClassParamClause CreateObject(SerializerContext ctx)
            {
                // Reads in write order and skips null validation by using the filler overload.
                return new SclClassParamClause(
                    (SclPunctuator)ctx.Read(), 
                    Zenletia.Common.AST.Option<SclClassParams>.Read(ctx), 
                    (SclPunctuator)ctx.Read(), 
                    0);
            }
        }

        /// <summary>
        /// Must stay unique among serializer keys and unchanged for stored data to read back as
        /// this type.
        /// </summary>
        private const long uniqueKey = 637654928056864382L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclClassParamClause>
        {
            /// <summary>
            /// Only the parameter list is kept. The parentheses come from the origin when BuildImpl
            /// calls Copy.
            /// </summary>
            public Builder(SclClassParamClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.ClassParams.HasValue)
                    {
                        this.classParams.Value = origin.ClassParams.Value;
                    }
                }
            }

            public override int TypeId { get { return SclConstants.ClassParamClause; } }

            private Member<SclClassParams> classParams;

            public SclClassParams ClassParams
            {
                get { return this.classParams.Value; }
                set { this.classParams.SetValue(value, this); }
            }

            public TBuilder GetClassParamsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclClassParams
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Hands out a nested builder for the parameter list. BuildImpl prefers its result
                // over a plain value.
                return GetBuilder<SclClassParams, TNode, TBuilder>(factory, ref this.classParams);
            }

            public SclClassParams.Builder GetClassParamsBuilder()
            {
                return GetClassParamsBuilder<SclClassParams, SclClassParams.Builder>(SclClassParams.Factory);
            }

            public void SetClassParamsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SclClassParams
            {
                this.classParams.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclClassParams> GetClassParamsSlot()
            {
                // Gives callers a proxy that reaches the classParams member of this builder by
                // reference.
                return CreateMemberProxy(this, (Builder builder) => ref builder.classParams);
            }

            protected override SclClassParamClause BuildImpl()
            {
                // With an origin, Copy keeps the original parentheses. A pending child builder
                // wins over the stored value.
                if (Origin != null)
                {
                    return Origin.Copy(
                        classParams: classParams.Builder?.Build() ?? classParams.Value,
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    // Without an origin, only the parameter list and comments are passed to the
                    // emitter. Any ArgumentNullException it raises is rethrown through
                    // GetMissingMemberException.
                    try
                    {
                        return SclEmit.Instance.ClassParamClause(
                            classParams.Builder?.Build() ?? classParams.Value,
                            comments: Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
