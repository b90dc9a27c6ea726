/*
 * Represents a query-capture INTO clause as a syntax-tree node holding an INTO keyword and a name.
 * Validating constructors reject null members, while the filler-argument constructor stores them
 * unchecked and is the one deserialization calls. GetSlot and SlotCount expose both members in a
 * fixed order to tree walkers. Copy, Replace and the Builder each build a new node through
 * TdEmit.Instance instead of altering this one, and Serializer writes and reads the two members in
 * matching order.
 */
using System;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Both members are readonly, so every change goes through Copy, Replace or Builder and yields
    /// a new node.
    /// </summary>
    public class TdQueryCaptureInto : TdCompound
    {
        /// <summary>
        /// Slot 0; the Builder cannot set it, so Copy and builder edits keep the existing keyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Into;
        /// <summary>
        /// Slot 1, and the only member Copy and the Builder let a caller replace.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName QcdName;

        public const string NodeName = "QueryCaptureInto";

        /// <summary>
        /// Created on the first read of Factory, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to tag the serialized form of this node type.
        /// </summary>
        private const long uniqueKey = 639276723623797779L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always forwards into
        /// unchanged; it exists only so the check can run inside the constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureInto(Miberia.AnsiSql.AST.SqlKeyword into, Miberia.AnsiSql.AST.SqlName qcdName) : 
                this(MemberValidation(into, qcdName) ? into : null, qcdName, 0)
        {
        }

        /// <summary>
        /// Reports the first null in field order: with both arguments null the exception names
        /// "Into", and with only qcdName null it names "QcdName".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword into, Miberia.AnsiSql.AST.SqlName qcdName)
        {
            string text = (into == null) ? "Into" : (qcdName == null) ? "QcdName" : null;
            if (text != null)
            {
                throw new ArgumentNullException(text, "TdQueryCaptureInto must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members with no null check; the int argument only separates this overload from
        /// the validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureInto(Miberia.AnsiSql.AST.SqlKeyword into, Miberia.AnsiSql.AST.SqlName qcdName, int __filler) : 
                base(0)
        {
            Into = into;
            QcdName = qcdName;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then records the location and passes
        /// isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureInto(Miberia.AnsiSql.AST.SqlKeyword into, Miberia.AnsiSql.AST.SqlName qcdName,
                ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(into, qcdName) ? into : null, qcdName)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureInto(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword into, 
                Miberia.AnsiSql.AST.SqlName qcdName) : base(ref locationInfo, false)
        {
            Into = into;
            QcdName = qcdName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureInto(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureInto(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node for a location: passes isError true and leaves both members unset, so such
        /// nodes carry null members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureInto(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureInto(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.QueryCaptureInto; }

        /// <summary>
        /// Index 0 yields Into, 1 yields QcdName, and anything else throws; keep this in step with
        /// SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Into);
            }
            if (index == 1)
            {
                return slot.Fill(QcdName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdQueryCaptureInto, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// A null qcdName means keep the current name, so Copy() duplicates both members; the name
        /// can be swapped here but never cleared. The new node and the token source go to TrackCopy
        /// before it is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdQueryCaptureInto Copy(Miberia.AnsiSql.AST.SqlName qcdName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdQueryCaptureInto tdQueryCaptureInto = TdEmit.Instance.CreateQueryCaptureInto(Into, qcdName ?? QcdName);
            this.TrackCopy(tdQueryCaptureInto, trackerTokenSource);
            return tdQueryCaptureInto;
        }

        /// <summary>
        /// Applies the context to each member separately and rebuilds through TdEmit.Instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateQueryCaptureInto(ctx.Apply(Into), ctx.Apply(QcdName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdQueryCaptureInto, Builder>
        {
            protected override TdQueryCaptureInto CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryCaptureInto(ref location);
            }

            protected override TdQueryCaptureInto CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdQueryCaptureInto(text);
            }

            public override Builder CreateBuilder(TdQueryCaptureInto node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Describes how to serialize and deserialize a node of this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryCaptureInto>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Into then QcdName; this order must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdQueryCaptureInto node, SerializerContext ctx)
            {
                ctx.Write(node.Into);
                ctx.Write(node.QcdName);
            }

            protected override TdQueryCaptureInto CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so a null read back is not rejected here.
                return new TdQueryCaptureInto((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdQueryCaptureInto>
        {
            /// <summary>
            /// Only the name is tracked; the builder holds no keyword.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> qcdName;

            /// <summary>
            /// Starting from the origin's name lets BuildImpl copy the origin with only the name
            /// changed.
            /// </summary>
            public Builder(TdQueryCaptureInto origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    qcdName.Value = origin.QcdName;
                }
            }

            public override int TypeId { get => TdConstants.QueryCaptureInto; }

            public Miberia.AnsiSql.AST.SqlName QcdName
            {
                get
                {
                    return this.qcdName.Value;
                }
                set
                {
                    // Null throws here, so the name cannot be cleared through this property.
                    this.qcdName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "QcdName value can't be null."), this);
                }
            }

            public TBuilder GetQcdNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.qcdName);
            }

            public void SetQcdNameBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlName
            {
                this.qcdName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetQcdNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<TdQueryCaptureInto.Builder, SqlName>(this, (building) => ref building.qcdName);
            }

            /// <summary>
            /// With an origin, copies it and keeps its Into keyword; otherwise creates a node from
            /// the name and the collected comments, turning an ArgumentNullException into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdQueryCaptureInto BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.qcdName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.QueryCaptureInto(this.qcdName.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
