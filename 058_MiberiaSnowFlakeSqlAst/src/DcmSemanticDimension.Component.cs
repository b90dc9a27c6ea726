/*
 * Defines the syntax-tree node for one semantic dimension entry. The entry holds a name, a keyword
 * and a source name, in that order. Nodes built through the internal constructors are checked for
 * null members. Serialization, slot enumeration and replacement all visit the three members in the
 * same fixed order. Error nodes built from a location or raw text leave every member null. The
 * nested Builder edits only Name and Source. It produces a new node either by copying an origin
 * node or by asking SfEmit to emit a fresh one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using JsPunctuator = Zenletia.JavaScript.AST.Punctuator;
using JsOperator = Zenletia.JavaScript.AST.Operator;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmSemanticDimension: SfCompound
    {
        public readonly SqlName Name;
        /// <summary>
        /// Aas is carried over unchanged by Copy, and the Builder has no setter for it.
        /// </summary>
        public readonly SqlKeyword Aas;
        public readonly SqlName Source;

        public const string NodeName = "DcmSemanticDimension";



        /// <summary>
        /// The validation call sits inside the constructor initializer, so a null member throws
        /// before the protected constructor runs. The ternary always yields name when validation
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfDcmSemanticDimension(SqlName name, SqlKeyword aas, SqlName source) : this((MemberValidation(name, aas, source) ? name : null), aas, source, 0)
        {
        }

        /// <summary>
        /// Returns true only when all three members are non-null; otherwise it throws rather than
        /// returning false.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName name, SqlKeyword aas, SqlName source)
        {
            // Only the first null member is reported, checked as Name, then Aas, then Source. If
            // both name and source are null, the exception names Name.
            string paramMissing =
                (name is null ? nameof(Name) :
                aas is null ? nameof(Aas) :
                source is null ? nameof(Source) : null);

            return paramMissing is null ? true :
                throw new ArgumentNullException(paramMissing, $"{nameof(SfDcmSemanticDimension)} must not contain null members.");
        }

        /// <summary>
        /// The unused int parameter exists only to tell this constructor apart from the validating
        /// one with the same three members. Callers such as the serializer pass 0 and skip the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimension(
            SqlName name,
            SqlKeyword aas,
            SqlName source, int __filler): base(0)
        {
            Name = name;
            Aas = aas;
            Source = source;
                    }


        [ExcludeFromCodeCoverage()]
        internal SfDcmSemanticDimension(SqlName name, SqlKeyword aas, SqlName source, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(name, aas, source) ? name : null), aas, source)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimension(
            ref LocationInfo locationInfo,
            SqlName name,
            SqlKeyword aas,
            SqlName source): base(ref locationInfo, false)
        {
            Name = name;
            Aas = aas;
            Source = source;
                    }

        /// <summary>
        /// This constructor and the ones below build error nodes: members stay null and only the
        /// location, raw text or atom is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimension(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfDcmSemanticDimension(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfDcmSemanticDimension(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        
        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimension(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType => SfConstants.DcmSemanticDimension;

        /// <summary>
        /// Maps slot positions to members in declaration order, for example 0 gives Name and 2
        /// gives Source. Any index outside 0 to 2 throws, matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Aas);
                case 2: return slot.Fill(Source);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount => 3;


        /// <summary>
        /// The serializer is exported so it can be discovered as an ISerializerDelegate; Key ties
        /// the stored data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDcmSemanticDimension>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfDcmSemanticDimension node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, or members would
                // be cast to the wrong types on reading.
                ctx.Write(node.Name);
                ctx.Write(node.Aas);
                ctx.Write(node.Source);
            }

            protected override SfDcmSemanticDimension CreateObject(SerializerContext ctx)
            {
                // Passing 0 selects the non-validating constructor, so the stored members are
                // assigned as read.
                return new SfDcmSemanticDimension(
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639301963484092624L;

        [ExcludeFromCodeCoverage()]
        public static Factory<SfDcmSemanticDimension, Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get => factory ?? (factory = new NodeFactory());
        }


        private static NodeFactory factory;

        /// <summary>
        /// A null argument means keep the current member, so Copy cannot clear Name or Source. For
        /// example, Copy(source: s) keeps this.Name and this.Aas and uses s.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfDcmSemanticDimension Copy(
            SqlName name = null,
            SqlName source = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDcmSemanticDimension(
                name: name ?? this.Name,
                aas: this.Aas,
                source: source ?? this.Source);
            // The copy is registered with the optional tracker token source after creation.
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including Aas, goes through the replacer, in slot order.
            return SfEmit.Instance.CreateDcmSemanticDimension(ctx.Apply(Name), ctx.Apply(Aas), ctx.Apply(Source));
        }



        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfDcmSemanticDimension, Builder>
        {
            protected override SfDcmSemanticDimension CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmSemanticDimension(ref location);
            }

            protected override SfDcmSemanticDimension CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmSemanticDimension(text);
            }

            public override Builder CreateBuilder(SfDcmSemanticDimension node)
            {
                return new Builder(node);
            }
        }



        /// <summary>
        /// Builds new nodes: with an origin it starts from that node's Name and Source; without one
        /// both start unset.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder: CompoundBuilder<SfDcmSemanticDimension>
        {
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlName> source;
        



            public Builder(SfDcmSemanticDimension origin = null): base(origin)
            {
                if (origin is not null)
                {
                    name.Value = origin.Name;
                    source.Value = origin.Source;
                }
            }

            public override int TypeId => SfConstants.DcmSemanticDimension;



            public SqlName Name
            {
                get => name.Value;
                // Null is rejected here, so a member can be left unset but never explicitly set to
                // null.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot() =>
                CreateMemberProxy(this, static builder => ref builder.name);
            public SqlName Source
            {
                get => source.Value;
                set => source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this);
            }

            public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref source);
            }

            public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                source.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSourceSlot() =>
                CreateMemberProxy(this, static builder => ref builder.source);


            
            /// <summary>
            /// With an origin the result is a copy, and any member still holding null falls back to
            /// the origin's value inside Copy.
            /// </summary>
            protected override SfDcmSemanticDimension BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name.GetValue(), source.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only name, source and comments reach the emitter. An
                        // ArgumentNullException from it is rethrown in the form given by
                        // GetMissingMemberException.
                        return SfEmit.Instance.DcmSemanticDimension(name.GetValue(), source.GetValue(), Comments);
                    }
                    catch (ArgumentNullException x)
                    {
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
    }
}
